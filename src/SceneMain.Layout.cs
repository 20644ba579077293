/*
 * Keeps a two-player (front and rear) video screen's layout and readouts in step with playback,
 * and handles SD-card, folder, playlist and dialog actions. UpdateLayout2 is the layout routine:
 * while the front player plays, it fits the front image to the controls area at the current zoom,
 * mirrors the view into the minimap, lays out the rear image and side panel, refreshes the speed,
 * time and G-sensor texts, and keeps ProgressSlider and both players' Volume in step. When the
 * front player is not playing, it restores a fixed 16:9 idle layout. In UpdateLayout2, every
 * RectTransform write is guarded by IsSizeChanged, so unchanged values are never reassigned.
 * OpenSelectedFolder loads the databases and list for a chosen path and can start playback, while
 * the smaller handlers answer dialogs, toggles and player events.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public partial class SceneMain : MonoBehaviour
    , IPlaybackControls
    , IPanelVisibility
    , IClickSink
    , IBrowserScriptHost
    , IBrowserHandler
    , IButtonClickHandler
    , IDialogResponder
    , IBookmarkStore
    , IBrowserCommandSink
    , IAudioControl
    , IButtonStateSink
    , IAudioCues
{
    /// <summary>
    /// Returns at once until the front player exists. Both branches recompute sizes from
    /// ControlsRect and ContainerRect2 on every call, so the layout follows those containers when
    /// they resize.
    /// </summary>
    private void UpdateLayout2(bool bForceUpdate=false)
    {
        if (m_pMediaPlayerFront == null)
        {
            return;
        }
        if (m_pMediaPlayerFront.IsPlaying == true)
        {
            if (LanguageScroll.gameObject.active == false)
            {
                LanguageScroll.gameObject.SetActive(true);
            }
            // Both ratios divide a width by the other dimension, so they can be compared directly
            // to pick which side of the panel the image is fitted to.
            float ratioPanel = ControlsRect.sizeDelta.x / ControlsRect.sizeDelta.y;
            float ratioMovie = (float)m_pMediaPlayerFront.VideoWidth / (float)m_pMediaPlayerFront.ChannelCount;
            float sizeDeltaX, sizeDeltaY;
            float sizeX, sizeY;

            RectTransform rect = FrontImage.GetComponent<RectTransform>();
            // Example with a 1280x720 panel (ratio 1.778), ratioMovie 2.0 and a PlaybackSpeeds
            // factor of 1: the first branch gives 1280x640. With a factor of 2 it gives 2560x1280.
            // With ratioMovie 1.5, the else branch gives 1080x720.
            if (ratioMovie > ratioPanel)
            {
                // image width is bigger than panel width
                sizeDeltaX = ControlsRect.sizeDelta.x * PlaybackSpeeds[zoomIndex];
                sizeDeltaY = (ControlsRect.sizeDelta.x / ratioMovie) * PlaybackSpeeds[zoomIndex];
                if (IsSizeChanged(rect.sizeDelta, sizeDeltaX, sizeDeltaY))
                {
                    rect.sizeDelta = new Vector2(sizeDeltaX, sizeDeltaY);
                }
            }
            else
            {
                // image height is bigger than panel height
                sizeDeltaX = ControlsRect.sizeDelta.y * ratioMovie * PlaybackSpeeds[zoomIndex];
                sizeDeltaY = ControlsRect.sizeDelta.y * PlaybackSpeeds[zoomIndex];
                if (IsSizeChanged(rect.sizeDelta, sizeDeltaX, sizeDeltaY))
                {
                    rect.sizeDelta = new Vector2(sizeDeltaX, sizeDeltaY);
                }
            }

            // The minimap is only updated when it is visible and zoomIndex is above 0.
            if (MiniMapRect.gameObject.activeSelf == true && zoomIndex>0)
            {
                // The view box is the fraction of the zoomed image that the panel shows, scaled to
                // the minimap. Example: a 2560-wide image in a 1280 panel gives widthRatio 0.5, so
                // a 200-wide minimap gets a 100-wide box.
                float widthRatio = ControlsRect.sizeDelta.x / rect.sizeDelta.x;
                float heightRatio = ControlsRect.sizeDelta.y / rect.sizeDelta.y;
                // The image offset is expressed as a fraction of its scrollable range (image size
                // minus panel size). Example: x 640 over (2560-1280) gives 0.5.
                float posXRatio = rect.anchoredPosition.x / (rect.sizeDelta.x - ControlsRect.sizeDelta.x);
                float posYRatio = rect.anchoredPosition.y / (rect.sizeDelta.y - ControlsRect.sizeDelta.y);
                sizeDeltaX = widthRatio * MiniMapRect.sizeDelta.x;
                sizeDeltaY = heightRatio * MiniMapRect.sizeDelta.y;
                if (IsSizeChanged(MiniMapViewRect.sizeDelta, sizeDeltaX, sizeDeltaY))
                {
                    MiniMapViewRect.sizeDelta = new Vector2(sizeDeltaX, sizeDeltaY);
                }

                // The same fraction is mapped onto the box's range inside the minimap (box minus
                // minimap). Example: 0.5 × (100-200) gives -50.
                sizeDeltaX = posXRatio * (MiniMapViewRect.sizeDelta.x-MiniMapRect.sizeDelta.x);
                sizeDeltaY = posYRatio * (MiniMapViewRect.sizeDelta.y-MiniMapRect.sizeDelta.y);
                if (IsSizeChanged(MiniMapViewRect.anchoredPosition, sizeDeltaX, sizeDeltaY))
                {
                    MiniMapViewRect.anchoredPosition = new Vector2(sizeDeltaX, sizeDeltaY);
                }
            }

            // When ModeDropdown is on index 1 (the one SetUnitMode picks for isOn false), the
            // value is scaled by 0.621371. Example: 100 becomes 62.1371 and is shown as 62.
            float fSpedd = AviStreamIndex.GetScaleValue(CurrentFrame);
            if (ModeDropdown.value==1)
            {
                fSpedd = fSpedd * 0.621371f;
            }
            // DefaultVolume caches the last shown integer, so FrameCountText is rewritten only
            // when the truncated value changes.
            if (DefaultVolume != (int)fSpedd)
            {
                FrameCountText.text = ((int)fSpedd).ToString();
                DefaultVolume = (int)fSpedd;
            }
            // volume control
            if (m_pMediaPlayerFront.Volume2!=VolumeSlider.value)
            {
                m_pMediaPlayerFront.Volume2 = VolumeSlider.value;
            }

            // While the rear player plays, the rear image fills ContainerRect2's height at its own
            // ratio. RearPanelRect is collapsed to 0x0 and hidden, and RangeRect takes the
            // leftover width.
            if (m_pMediaPlayerRear.IsPlaying == true)
            {
                ratioMovie = (float)m_pMediaPlayerRear.VideoWidth / (float)m_pMediaPlayerRear.ChannelCount;
                RectTransform rearRect = DeleteImage.GetComponent<RectTransform>();


                sizeX = ContainerRect2.sizeDelta.y * ratioMovie;
                sizeY = ContainerRect2.sizeDelta.y;
                if (IsSizeChanged(rearRect.sizeDelta, sizeX, sizeY))
                {
                    rearRect.sizeDelta = new Vector2(sizeX, sizeY);
                }

                sizeX = 0;
                sizeY = 0;
                if (IsSizeChanged(RearPanelRect.sizeDelta, sizeX, sizeY))
                {
                    RearPanelRect.sizeDelta = new Vector2(sizeX, sizeY);
                }

                float groupsizeX = RangeRect.sizeDelta.x;
                float groupsizeY = RangeRect.sizeDelta.y;
                float futurePanelX = ContainerRect2.sizeDelta.x - rearRect.sizeDelta.x;
                // RangeRect's height is 260/321 of the container height, and it is anchored at
                // half that height. Example: a 1000x321 container with a 16:9 rear image gives a
                // rear width of 570.7 and RangeRect 429.3x260 at y 130.
                float panelToggleHeight = 260.0f * ContainerRect2.sizeDelta.y / 321.0f;

                sizeX = futurePanelX;
                sizeY = panelToggleHeight;
                if (IsSizeChanged(RangeRect.sizeDelta, sizeX, sizeY))
                {
                    RangeRect.sizeDelta = new Vector2(sizeX, sizeY);
                }

                sizeX = 0;
                sizeY = panelToggleHeight / 2;
                if (IsSizeChanged(RangeRect.anchoredPosition, sizeX, sizeY))
                {
                    RangeRect.anchoredPosition = new Vector2(sizeX, sizeY);
                }


                if (RearPanelRect.gameObject.active == true)
                {
                    RearPanelRect.gameObject.SetActive(false);
                }
            }
            else
            {
                // With no rear playback, the rear panel is shown again.
                if (RearPanelRect.gameObject.active == false)
                {
                    RearPanelRect.gameObject.SetActive(true);
                }
            }
            // posY is only positive when the image is shorter than the panel; otherwise it clamps
            // to 0. Example: image 640 in panel 720 gives 40, while image 1280 gives -280, clamped
            // to 0.
            float posY = -(rect.sizeDelta.y - ControlsRect.sizeDelta.y) / 2f;
            if (posY < 0)
            {
                posY = 0;
            }
            float maxPosY = rect.sizeDelta.y - RateBypassRect.sizeDelta.y;
            if (maxPosY > ControlsRect.sizeDelta.y - RateBypassRect.sizeDelta.y)
            {
                maxPosY = ControlsRect.sizeDelta.y - RateBypassRect.sizeDelta.y;
            }
            sizeX = RateBypassRect.anchoredPosition.x;
            sizeY = posY;
            if (IsSizeChanged(RateBypassRect.anchoredPosition, sizeX, sizeY))
            {
                RateBypassRect.anchoredPosition = new Vector2(sizeX, sizeY);
            }

            sizeX = ControlsRect.sizeDelta.x;
            sizeY = ControlsRect.sizeDelta.y;
            if (IsSizeChanged(PlayPanel.sizeDelta, sizeX, sizeY))
            {
                PlayPanel.sizeDelta = new Vector2(sizeX, sizeY);
            }

            // Time
            int sec = (int)(m_pMediaPlayerFront.Time / 1000L);
            // The front player's Time is divided by 1000 and shown as mm:ss. Minutes do not wrap:
            // 125000 gives "02:05" and 3725000 gives "62:05".
            string strText = (sec / 60).ToString("D2") + ":" + (sec % 60).ToString("D2");
            if (m_pTextTotalTime.text.Equals(strText) == false)
            {
                m_pTextTotalTime.text = strText;
                // At zero seconds, the current time, the slider and the marker are reset. The
                // marker x of 82 is the same left offset UpdateSensorText adds.
                if (sec == 0)
                {
                    m_pTextCurrTime.text = "00:00";
                    ProgressSlider.value = 0f;
                    sizeX = 82f;
                    sizeY = MarkerRect.anchoredPosition.y;
                    if (IsSizeChanged(MarkerRect.anchoredPosition, sizeX, sizeY))
                    {
                        MarkerRect.anchoredPosition = new Vector2(sizeX, sizeY);
                    }
                }
            }

            if (BrowserImage.color != Color.white )
            {
                BrowserImage.color = Color.white ;
            }

            // After the front player ends, a scheduled update is started from the current frame's
            // offsets at most once every 2 seconds. LastActionTime is the throttle, and
            // PlayLoopingVideo restarts it.
            if (m_pMediaPlayerFront.IsEnded &&
                Time.time - LastActionTime > 2f)
            {
                LastActionTime = Time.time;
                int second = AviStreamIndex.GetSignedOffset(CurrentFrame);
                int frame = AviStreamIndex.GetOffsetTicks(CurrentFrame);
                StartCoroutine(CreateScheduledUpdate(second, frame, false));
            }

            // play bar control
            if (IsDragging == true)
            {
                // copy slider's value to others per 1 second
                if (Time.time - LastSeekTime >= 1.0f)
                {
                    // While dragging, once per second the slider is advanced by 33.333332 divided
                    // by the front player's Time. Example: a Time of 60000 adds about 0.000556.
                    // CurrentFrame is then derived from the slider via PlaybackScale.
                    float normalized = 33.333332f / this.m_pMediaPlayerFront.Time;

                    LastSeekTime = Time.time;
                    this.ProgressSlider.value += normalized;
                    SetTimeToCurrent(this.m_pMediaPlayerFront.PlaybackTime);
                    CurrentFrame = (int)(this.ProgressSlider.value * AviStreamIndex.PlaybackScale);
                    UpdateSensorText();
                }
                else
                {
                    // Between those one-second steps, both players' Volume is driven from the
                    // slider. Volume is treated as a 0–1 fraction here and in UpdateSensorText,
                    // where it places the marker.
                    m_pMediaPlayerFront.Volume = ProgressSlider.value;
                    m_pMediaPlayerRear.Volume = ProgressSlider.value;
                }
            }
            else if (DeleteAllLogToggle.isOn == true && PauseButton.gameObject.activeSelf == true)
            {
                // The previous Volume is kept so that the time, frame and sensor refresh runs only
                // when the slider has actually moved. This branch needs DeleteAllLogToggle on (set
                // by PlayLoopingVideo) and PauseButton visible.
                float fCurS10Ms = m_pMediaPlayerFront.Volume;

                m_pMediaPlayerFront.Volume = ProgressSlider.value;
                m_pMediaPlayerRear.Volume = ProgressSlider.value;
                if (fCurS10Ms != ProgressSlider.value)
                {
                    SetTimeToCurrent(this.m_pMediaPlayerFront.PlaybackTime);
                    CurrentFrame = (int)(this.ProgressSlider.value * AviStreamIndex.PlaybackScale);
                UpdateSensorText();
                }
            }
            else if ( m_pMediaPlayerFront.IsEnded == true && 
                    Time.time - LastPlayTime > 0.1f)       // auto refresh time
            {
                // Limits this refresh to at most ten times per second.
                LastPlayTime = Time.time;
                SetTimeToCurrent(this.m_pMediaPlayerFront.PlaybackTime);
                UpdateSensorText();
            }

            // check sd card
            if (IsSDCardMount() == false)
            {
                // The SD-card check runs on each call while playing. The dialog's callback reloads
                // the scene only if the card is still missing when OK is pressed.
                StopPlayersAndResetToggle();
                SceneMsg.Open(MessageButtons.Ok2, "SD카드 연결이 해제되었습니다.", Application.productName, OnSdCardDialogClosed);
            }


        }
        else
        {
            // Idle branch: clears BrowserImage, hides LanguageScroll and shows the rear panel.
            // SetPanelPlay(true) runs only when no list entry is playing (m_nPlayingIndex of -1).
            if (BrowserImage.color != Color.clear)
            {
                BrowserImage.color = Color.clear;
            }
            if (LanguageScroll.gameObject.active == true)
            {
                LanguageScroll.gameObject.SetActive(false);
            }
            if (RearPanelRect.gameObject.active == false)
            {
                RearPanelRect.gameObject.SetActive(true);
            }
            if (ExampleList.m_nPlayingIndex == -1)
            {
                SetPanelPlay(true);
            }

            RectTransform m_FrontRectTransform = FrontImage.GetComponent<RectTransform>();
            RectTransform m_rearRectTransform = DeleteImage.GetComponent<RectTransform>();

            // With no video, the rear image gets a fixed 16:9 box at the container height.
            // Example: 321 high gives 570.67x321. RangeRect then uses the same formula as the
            // playing branch.
            float sizeX = ContainerRect2.sizeDelta.y * 16f / 9f;
            float spizeY = ContainerRect2.sizeDelta.y;

            if (IsSizeChanged(m_rearRectTransform.sizeDelta, sizeX, spizeY))
            {
                m_rearRectTransform.sizeDelta = new Vector2(sizeX, spizeY);
            }

            float futurePanelX = ContainerRect2.sizeDelta.x - m_rearRectTransform.sizeDelta.x;
            float panelToggleHeight = 260.0f * ContainerRect2.sizeDelta.y / 321.0f;

            if (IsSizeChanged(RangeRect.sizeDelta, futurePanelX, panelToggleHeight))
            {
                RangeRect.sizeDelta = new Vector2(futurePanelX, panelToggleHeight);
            }

            if (IsSizeChanged(RangeRect.anchoredPosition, 0, panelToggleHeight / 2))
            {
                RangeRect.anchoredPosition = new Vector2(0, panelToggleHeight / 2);
            }

            if (IsSizeChanged(RateBypassRect.anchoredPosition, RateBypassRect.anchoredPosition.x, 0f))
            {
                RateBypassRect.anchoredPosition = new Vector2(RateBypassRect.anchoredPosition.x,0f);
            }

            if (IsSizeChanged(PlayPanel.sizeDelta, ControlsRect.sizeDelta.x, ControlsRect.sizeDelta.y))
            {
                PlayPanel.sizeDelta = new Vector2(ControlsRect.sizeDelta.x, ControlsRect.sizeDelta.y);
            }
        }
    }

    /// <summary>
    /// Registered with ExampleList.DeleteSelectedFile by RegisterPlaylistCallback. Because it is
    /// static, it reaches the scene through Instance() and stops the players only on a true result.
    /// </summary>
    private static void ReloadIfRequested(bool bOk)
    {
        if (bOk == true)
        {
            Instance().StopPlayersAndResetToggle();
        }
    }

    /// <summary>
    /// Sliders are told apart by their exact names. For "PC Viewer : {0}", the front Volume2 takes
    /// the truncated slider value and the rear gets 977. For "F1", both Volume values are set
    /// together, and only when the value changed.
    /// </summary>
    private void OnSliderValueChanged(UnityEngine.UI.Slider slider)
    {
        if (slider.name == "PC Viewer : {0}")
        {
            m_pMediaPlayerFront.Volume2 = (int)slider.value;
            m_pMediaPlayerRear.Volume2 = 977f;
        }
        else if (slider.name == "F1")
        {
            if (m_pMediaPlayerFront.Volume != slider.value)
            {
                m_pMediaPlayerFront.Volume = slider.value;
                m_pMediaPlayerRear.Volume = m_pMediaPlayerFront.Volume;
            }
        }
    }

    /// <summary>
    /// Returns quietly if the directory is missing. Only top-level files are deleted. Attributes
    /// are reset to Normal only when they equal ReadOnly exactly. Directory.Delete is
    /// non-recursive, and any exception ends the method without a signal.
    /// </summary>
    public void DeletePath(string strPath)
    {
        DirectoryInfo rootPath = new DirectoryInfo(strPath);
        if (rootPath.Exists == false)
        {
            return;
        }
        try
        {
            FileInfo[] fileList = rootPath.GetFiles();
            FileInfo file;

            for (int i = 0; i < fileList.Length; i++)
            {
                file = fileList[i];
                if (file.Attributes == FileAttributes.ReadOnly)
                {
                    file.Attributes = FileAttributes.Normal;
                }
                File.Delete(file.FullName);
            }
            if (Directory.Exists(strPath))
            {
                Directory.Delete(strPath);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reloads SceneMain only when OK was chosen and the card is still unmounted.
    /// </summary>
    private void OnSdCardDialogClosed(bool bOk)
    {
        if (bOk == true && IsSDCardMount() == false)
        {
            SceneManager.LoadScene("SceneMain");
        }
    }

    private static void OnExitConfirm(bool bOk)
    {
        if (bOk == true)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// The argument is converted as milliseconds into a TimeSpan before its minutes and seconds are
    /// passed to the format call.
    /// </summary>
    private void ShowTotalDuration(long second)
    {
        TimeSpan timeSpan = TimeSpan.FromMilliseconds(second);
        m_pTextTotalTime.text = string.Format("단위", timeSpan.Minutes, timeSpan.Seconds);
    }

    /// <summary>
    /// Background play is allowed whenever no SD card is required. Otherwise it depends on the
    /// config check for SdCardRoot plus ":play-in-background".
    /// </summary>
    public bool IsBackgroundPlayAllowed()
    {
        if (SdCardRequired == false)
        {
            return true;
        }

        if (AppUtilities.IsConfigPresent(SdCardRoot + ":play-in-background"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// With no index entries, zeroed readouts are written, and only if the text differs. The
    /// format's sections are positive;negative;zero, so zero shows as "+0.000" and -0.25 as
    /// "X:-0.250".
    /// </summary>
    private void UpdateSensorText()
    {
        if (AviStreamIndex.GetEntryCount() == 0)
        {
            string strNone = string.Format("X:{0:+0.000;-0.000;+0.000}", 0.0f);
            string strNoneY = string.Format("Y:{0:+0.000;-0.000;+0.000}", 0.0f);
            string strNoneZ = string.Format("Z:{0:+0.000;-0.000;+0.000}", 0.0f);
            if (m_pTextGSensorX.text.Equals(strNone) == false)
            {
                m_pTextGSensorX.text = strNone;
            }
            if (m_pTextGSensorY.text.Equals(strNoneY) == false)
            {
                m_pTextGSensorY.text = strNoneY;
            }
            if (m_pTextGSensorZ.text.Equals(strNoneZ) == false)
            {
                m_pTextGSensorZ.text = strNoneZ;
            }
        }
        else
        {
            float x = AviStreamIndex.GetDepthZero(CurrentFrame);
            float y = AviStreamIndex.GetWidthZero(CurrentFrame);
            float z = AviStreamIndex.GetHeightZero(CurrentFrame);

            m_pTextGSensorX.text = string.Format("X:{0:+0.000;-0.000;+0.000}", x);
            m_pTextGSensorY.text = string.Format("Y:{0:+0.000;-0.000;+0.000}", y);
            m_pTextGSensorZ.text = string.Format("Z:{0:+0.000;-0.000;+0.000}", z);

            // The marker sits 82 units in, plus the bar width times Volume, and is clamped at the
            // bar's end. Example: width 600 with Volume 0.5 gives 382, and Volume 1.2 clamps to
            // 682.
            float posX = 82.0f + ProgressRect.rect.width * m_pMediaPlayerFront.Volume;
            if (posX > ProgressRect.rect.width + 82.0f)
            {
                posX = ProgressRect.rect.width + 82.0f;
            }
            float posY = MarkerRect.anchoredPosition.y;
            if (IsSizeChanged(MarkerRect.anchoredPosition, posX, posY))
            {
                MarkerRect.anchoredPosition = new Vector2(posX, posY);
            }
        }
    }

    /// <summary>
    /// Hiding MiniMapRect also stops UpdateLayout2 from recomputing the minimap view.
    /// </summary>
    public void SetOverlayVisible(bool bClick)
    {
        MiniMapRect.gameObject.SetActive(bClick);
    }
    /// <summary>
    /// BrowserImage is cleared here. UpdateLayout2 sets it back to white on the next pass while the
    /// front player plays.
    /// </summary>
    public void ShowPausedState()
    {
        PauseButton.gameObject.SetActive(false);
        PlayButton.gameObject.SetActive(true);
        BrowserImage.color = Color.clear;
    }
    public void OnPlaybackStarted()
    {
        // The play panel is hidden only if the front player reports that Play succeeded.
        if (m_pMediaPlayerFront.Play() == true)
            SetPanelPlay(false);
    }
    public void ShowPlayControls()
    {
        // A visible PauseButton is one of the conditions for the slider-sync branch in
        // UpdateLayout2.
        PauseButton.gameObject.SetActive(true);
        PlayButton.gameObject.SetActive(true);
    }
    public void OnPlayerStopped2()
    {

    }

    public List<string> GetSelectedVideoList()
    {
        return ExampleList.GetSelectVideoList();
    }

    /// <summary>
    /// Searches the relative "ToggleVoice" directory for children whose names start with "PanelR"
    /// (IndexOf equal to 0). "videoplayback" is appended to FullName with no separator. The first
    /// match in GetDirectories order is returned; otherwise the result is an empty string.
    /// </summary>
    public string FindPlayableFolder()
    {
        string rootPath = "ToggleVoice";
        DirectoryInfo rootDirInfo = new DirectoryInfo(rootPath);
        if (rootDirInfo.Exists == false)
        {
            return string.Empty;
        }
        DirectoryInfo[] childDirInfo = rootDirInfo.GetDirectories();
        for (int i = 0; i < childDirInfo.Length; i++)
        {
            if (childDirInfo[i].Name.IndexOf("PanelR") != 0)
            {
                continue;
            }
            string tempPath = childDirInfo[i].FullName + "videoplayback";
            if (AppUtilities.IsConfigPresent(tempPath))
            {
                return childDirInfo[i].FullName;
            }
        }
        return string.Empty;
    }

    public void ResetAndReload()
    {
        // Database connections are closed before both players are stopped.
        TripDatabase.CloseConnections();
        StopBothPlayers();
    }

    public void OnDurationReported(long duration)
    {
    }

    public void OnPositionReported(long position)
    {
    }

    private static void QuitAppOnConfirm(bool bOk)
    {
        if (bOk == true)
        {
            Application.Quit();
        }
    }

    public void StopAllPlayers()
    {
        PauseButton.gameObject.SetActive(false);
        PlayButton.gameObject.SetActive(false);

        m_pMediaPlayerFront.Stop();
        m_pMediaPlayerRear.Stop();

        // When the player core is a VideoTexturePlayer, its status text is written to the error
        // log after stopping.
        if (m_pMediaPlayerFront.PlayerCore is VideoTexturePlayer)
        {
            Debug.LogError((m_pMediaPlayerFront.PlayerCore as VideoTexturePlayer).GetStatusText());
        }

    }

    public static SceneMain GetInstance()
    {
        return Instance3;
    }

    /// <summary>
    /// Builds the category list in toggle order; if no toggle is on, Show receives an empty list.
    /// PanelToggle, Image2Toggle and Image1Toggle map to EVENT, PARK and NONE here, unlike in
    /// ShowParkUserFilter.
    /// </summary>
    private void ShowInfoEventFilter()
    {
        List<MediaCategory> listChild = new List<MediaCategory>();
        if (GpsPanelToggle.isOn == true)
        {
            listChild.Add(MediaCategory.INF);
        }
        if (PanelToggle.isOn == true)
        {
            listChild.Add(MediaCategory.EVENT);
        }
        if (Image2Toggle.isOn == true)
        {
            listChild.Add(MediaCategory.PARK);
        }
        if (Image1Toggle.isOn == true)
        {
            listChild.Add(MediaCategory.NONE);
        }

        ExampleList.Show(listChild);
    }

    public void PlayLoopingVideo(string strPath)
    {
        // Turning DeleteAllLogToggle on enables the slider-sync branch in UpdateLayout2. Resetting
        // both timers makes the 2-second and 0.1-second throttles count from the start of
        // playback.
        DeleteAllLogToggle.isOn = true;
        PlaySpeedIndex = 0;
        PlayVideo(strPath, true, true, true);
        LastActionTime = Time.time;
        LastPlayTime = Time.time;
        PlayMode = 1;
        BrowserImage.color = Color.white;
    }

    public string GetSavePath()
    {
        return savePath;
    }

    public string GetStoragePath()
    {
        return savePath;
    }

    private void SubscribePlayerEvents2()
    {
        m_pMediaPlayerFront.Events.TimeChanged += OnDurationReported;
        m_pMediaPlayerFront.Events.AddPositionChanged(new Action<float>(OnSeekSliderChanged));
        m_pMediaPlayerFront.Events.EndReached += OnPlayerEndReached;
        m_pMediaPlayerFront.Events.Prepared += OnPlayerPrepared;
    }

    /// <summary>
    /// isOn selects dropdown index 0. false selects index 1, which makes UpdateLayout2 apply the
    /// 0.621371 factor to the speed readout.
    /// </summary>
    public void SetUnitMode(bool isOn)
    {
        if (isOn == true)
        {
            ModeDropdown.value = 0;
            EventText.text = "ToggleUser";
        }
        else
        {
            ModeDropdown.value = 1;
            EventText.text = "Snapshot path: ";
        }
    }

	public void OnPointerExit ()
	{
        // Unity's Dropdown keeps a child named "Dropdown List" while its list is open, so the
        // panel stays up while either dropdown is expanded.
        if (ModeDropdown.transform.Find("Dropdown List") != null
            || CountryDropdown.transform.Find("Dropdown List") != null)
        {
            return;
        }
        if (m_pMediaPlayerFront.IsPlaying == true)
        {
			SetPanelPlay (false);
		}
	}

    public void OnPlayerTimeChanged(long time)
    {
    }

    public void OnPlaybackIdle()
    {
    }

    public void SetOverlayActive(bool bClick)
    {
        MiniMapRect.gameObject.SetActive(bClick);
    }

    public void OnPlayerOpening()
    {

    }

    /// <summary>
    /// Uses exact float equality and returns true if either component differs. It is used for
    /// positions as well as sizes.
    /// </summary>
    private bool IsSizeChanged(Vector2 vPt0, float xPt1, float yPt1)
    {
        if ((vPt0.x == xPt1 && vPt0.y == yPt1) == false)
        {
            return true;
        }
        return false;
    }

    public void OnPlayerEndReached()
    {
        // The toggle is turned off before the coroutine starts, so UpdateLayout2 stops driving
        // Volume from the slider once the end is reached.
        DeleteAllLogToggle.isOn = false;
        StartCoroutine(EndReachedRoutine(false));
    }

    public void OpenSelectedFolder(string[] filePath)
    {
        // Only the second entry is used, and it must be present and non-empty.
        if (filePath.Length < 2 || string.IsNullOrEmpty(filePath[1]))
        {
            return;
        }
        if (filePath.Length == 0)
        {
            return;
        }
        // The literal "_EVT_2.AVI" is stripped from the path. SdCardRoot stores the unescaped
        // path, while ExampleList.Open receives targetPath as it was before unescaping.
        string targetPath = filePath[1].Replace("_EVT_2.AVI", string.Empty);
        SdCardRoot = Uri.UnescapeDataString(targetPath);

        DirectoryInfo rootPath = new DirectoryInfo(SdCardRoot);

        if (rootPath.Exists == false)
        {
            Debug.LogError("31");
            SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("PDFBitmap"), string.Empty, null);
            return;
        }

        // If no config state was loaded, the databases are loaded from two paths built on
        // SdCardRoot; otherwise the existing data is ensured.
        DownloadState getData = ConfigManager.LoadConfigFile();
        if (getData == DownloadState.None)
        {
            TripDatabase.LoadDatabases(SdCardRoot + "file://", SdCardRoot + "PDFAction");
        }
        else
        {
            ConfigManager.EnsureDataLoadedSecond();
        }

        if (ConfigManager.GetWeekSection().Trailer == 0)
        {
            GetSharedInstance().SetEventLabel(true);
        }
        else
        {
            GetInstance().SetEventLabel(true);
        }

        // The chosen root is saved in PlayerPrefs under key "20". Clearing SdCardRequired
        // afterwards makes IsBackgroundPlayAllowed return true.
        PlayerPrefs.SetString("20", SdCardRoot);
        PlayerPrefs.Save();


        ExampleList.Open(targetPath, false);
        SdCardRequired = false;

        if (ExampleList.IsEmpty() == true)
        {
            AverageRect.gameObject.SetActive(false);
        }
        else
        {
            AverageRect.gameObject.SetActive(true);
        }
        // In reset mode, the method stops after showing the list, without auto-playing its entry
        // at index 1.
        if (m_bResetMode == true)
        {
            return;
        }
        if (ExampleList.IsEmpty() == false)
        {
            ExampleList.OnPlay(1);
        }
    }

    /// <summary>
    /// Uses the same four toggles as ShowInfoEventFilter, but maps PanelToggle to PARK,
    /// Image2Toggle to EVENT and Image1Toggle to USER.
    /// </summary>
    private void ShowParkUserFilter()
    {
        List<MediaCategory> listChild = new List<MediaCategory>();
        if (GpsPanelToggle.isOn == true)
        {
            listChild.Add(MediaCategory.INF);
        }
        if (PanelToggle.isOn == true)
        {
            listChild.Add(MediaCategory.PARK);
        }
        if (Image2Toggle.isOn == true)
        {
            listChild.Add(MediaCategory.EVENT);
        }
        if (Image1Toggle.isOn == true)
        {
            listChild.Add(MediaCategory.USER);
        }

        ExampleList.Show(listChild);
    }

    public void RegisterPlaylistCallback()
    {
        ExampleList.DeleteSelectedFile(ReloadIfRequested);
    }
}
