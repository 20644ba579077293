/*
 * Drives the main viewer screen of a dashcam-style video player, in which a front and a rear
 * UniversalMediaPlayer play one clip side by side. OnClick routes every toolbar button by
 * GameObject name to file loading, additive sub-scenes, reports, snapshots, list actions, zoom and
 * window size. PlayVideo loads a path into both players, picks a video track for each, and resets
 * the progress slider. GPS and speed for a frame come from AviStreamIndex at CurrentFrame. Before
 * most sub-scenes or dialogs open, the current play state is saved in m_bPrevPlayMode and playback
 * is paused.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ReuseScroller;
using UMP;
using System.Threading;
using ZenFulcrum.EmbeddedBrowser;

public partial class SceneMain : MonoBehaviour, IPlaybackControls, IPanelVisibility, IClickSink, IBrowserScriptHost, IBrowserHandler, IButtonClickHandler, IDialogResponder, IBookmarkStore, IBrowserCommandSink, IAudioControl, IButtonStateSink, IAudioCues
{
    /// <summary>
    /// Static, so every SceneMain shares this one slot.
    /// </summary>
    private static SceneMain Instance3 = null;

    private RectTransform AssetsRect;
    private RectTransform MainRect;
    private RectTransform ContainerRect;
    private RectTransform RateBypassRect;
    private RectTransform ControlsRect;
    private RectTransform PlayPanel;
    private RectTransform ContainerRect2;
    private RectTransform ListRect;
    private RectTransform HeaderRect;
    private RectTransform ProgressRect;
    private RectTransform MarkerRect;
    private RectTransform MiniMapRect;
    private RectTransform MiniMapViewRect;
    private RectTransform RangeRect;
    private RectTransform ErrorPanel;

    private RawImage FrontImage;
    private RawImage DeleteImage;
    private RawImage BrowserImage;
    private RawImage BackgroundImage;
    private RawImage LabelImage;
    private RectTransform RearPanelRect;
    private RectTransform AverageRect;

    private ScrollRect LanguageScroll;

    private Button PauseButton;
    private Button PlayButton;
    private Button LabelButton;
    private Button Image2Button;
    private Button MinButton;
    private Button MaxButton;
    private Button CalibrationButton;
    private Button QualityButton;
    private Button FastForwardButton;
    private Button MuteButton;
    private Button FullscreenButton;

    private ExampleController ExampleList;

    private Slider ProgressSlider;
    private Slider VolumeSlider;

    public Text m_pTextTotalTime;
    public Text m_pTextCurrTime;
    public Text m_pTextPlayFileName;
    public Text m_pTextPlayFrontRear;
    public Text m_pTextGSensorX;
    public Text m_pTextGSensorY;
    public Text m_pTextGSensorZ;

    private Toggle PlayModeToggle;
    private Toggle TransitionToggle;
    private Toggle EventToggle;
    private Toggle LoopToggle;
    private Toggle AutoPlayToggle;
    private Toggle RearToggle;
    private Toggle DeleteAllLogToggle;
    private Toggle TimeFormatToggle;
    private Toggle GpsPanelToggle;
    private Toggle Image2Toggle;
    private Toggle PanelToggle;
    private Toggle Image1Toggle;

    private Dropdown CountryDropdown;
    private Dropdown ModeDropdown;

    private Text FrameCountText;
    private Text EventText;

    private GameObject PendingObject;

    public UniversalMediaPlayer m_pMediaPlayerFront;
    public UniversalMediaPlayer m_pMediaPlayerRear;

    private Browser BrowserView;
    /// <summary>
    /// Index into PlaybackSpeeds; the zoom buttons keep it between 0 and PlaybackSpeeds.Length - 1.
    /// </summary>
    private int zoomIndex;
    private bool IsDragging;
    /// <summary>
    /// Set to Time.time each time PlayVideo finishes loading a clip.
    /// </summary>
    private float LastActionTime;
    private float LastSeekTime;
    private float LastPlayTime;
    private float lastSeekValue;

    public static string m_sAppPath;
    private static string SdCardRoot;
    private static string savePath;
    public static bool m_bSlowTimer = false;
    /// <summary>
    /// Frame index used to read GPS and speed from AviStreamIndex; PlayVideo resets it to 0 when it
    /// selects tracks.
    /// </summary>
    private int CurrentFrame;
    private int PlayMode;
    private int screenWidth;
    private int screenHeight;
    private bool autoStart;
    private bool isToggleBusy;

    /// <summary>
    /// Dialog callback: nothing happens unless the user confirmed. Because the method is static, it
    /// reaches the scene object through GetInstance.
    /// </summary>
    private static void ConfirmDelete(bool ok)
    {
        if (ok)
        {
            GetInstance().DeleteVideoSelect();
        }
    }

    /// <summary>
    /// Only the result value 1038 is acted on, and it calls UpdateVideoLayout(false); every other
    /// value is ignored.
    /// </summary>
    public void OnMessageResult(float flog)
    {
        if (flog == 1038f)
        {
            UpdateVideoLayout(false);
        }
    }

    /// <summary>
    /// Dispatches on the button GameObject's name, so renaming a button in the scene makes its
    /// branch silently stop matching.
    /// </summary>
    private void OnClick(Button btn)
    {
        if (btn.name == "ButtonFile")
        {
            string path = "";
            // Starts the folder dialog at the last path saved under "LoadVideoPath", or at
            // "/Volumes/" if none is saved.
            path = PlayerPrefs.GetString("LoadVideoPath", "/Volumes/");
            OnLoadFolder(ConfigFileReader.ReadConfigFile("Open Folder", path, false));
        }
        else if (btn.name == "ButtonSD")
        {
            if (IsSDCard())
            {
                // Same save-and-pause step as the other branches. With DeleteAllLogToggle off, it
                // records whether the front player is playing. With it on, it records IsDragging
                // instead. PauseVideo runs only if the recorded value is true.
                if (DeleteAllLogToggle.isOn == false)
                {
                    m_bPrevPlayMode = m_pMediaPlayerFront.IsPlaying;
                    if (m_bPrevPlayMode) PauseVideo();
                }
                else
                {
                    m_bPrevPlayMode = IsDragging;
                    if (m_bPrevPlayMode) PauseVideo();
                }                
                // Additive loading keeps this scene and both players alive under the SD scene.
                SceneManager.LoadScene("SceneSD", LoadSceneMode.Additive);
            }
            else
            {
                SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("SD카드를 삽입해주세요."), string.Empty, null);
            }
        }
        else if (btn.name == "ButtonHistory")
        {
            // History needs a config file; without one the same OK dialog as the SD branch is
            // shown.
            if (ConfigManager.HasConfigFile())
            {
                if (DeleteAllLogToggle.isOn == false)
                {
                    m_bPrevPlayMode = m_pMediaPlayerFront.IsPlaying;
                    if (m_bPrevPlayMode) PauseVideo();
                }
                else
                {
                    m_bPrevPlayMode = IsDragging;
                    if (m_bPrevPlayMode) PauseVideo();
                }                
                SceneManager.LoadScene("SceneHistory", LoadSceneMode.Additive);
            }
            else
            {
                SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("SD카드를 삽입해주세요."), string.Empty, null);
            }            
        }
        else if (btn.name == "ButtonInfo")
        {
            if (ConfigManager.HasConfigFile())
            {
                // Decodes the firmware byte field as UTF-8; the version dialog includes the
                // firmware line only when that text has at least one character.
                string fw = System.Text.Encoding.UTF8.GetString(ConfigManager.GetCurrentDataEighth().szFirmware);
                if(fw.Length > 0)
                {
                    SceneMsg.Open(MessageButtons.Ok2, string.Format("PC Viewer : {0}\nFirmware : {1}", AppUtilities.GetRevisionLabel(), System.Text.Encoding.UTF8.GetString(ConfigManager.GetCurrentDataEighth().szFirmware)), TextTranslator.TranslateEscapedNewline("버전"), null);
                }
                else
                {
                    SceneMsg.Open(MessageButtons.Ok2, string.Format("PC Viewer : {0}", AppUtilities.GetRevisionLabel()), TextTranslator.TranslateEscapedNewline("버전"), null);
                }                
            }
            else
            {
                SceneMsg.Open(MessageButtons.Ok2, string.Format("PC Viewer : {0}", AppUtilities.GetRevisionLabel()), TextTranslator.TranslateEscapedNewline("버전"), null);
            }            
        }
        else if (btn.name == "ButtonPrint")
        {
            // Reports need a loaded clip the player can seek in; otherwise an OK dialog is shown
            // instead.
            if (m_pMediaPlayerFront.IsManipulable)
            {
                if (DeleteAllLogToggle.isOn == false)
                {
                    m_bPrevPlayMode = m_pMediaPlayerFront.IsPlaying;
                    if (m_bPrevPlayMode) PauseVideo();
                }
                else
                {
                    m_bPrevPlayMode = IsDragging;
                    if (m_bPrevPlayMode) PauseVideo();
                }
                
                DateTime dt;                
                // Combines the date and time parsed from the file name with the playback position
                // in seconds (Time / 1000). For example, 95000 gives 95 s.
                if (AppUtilities.GetDateTimeFromFilename(m_pTextPlayFileName.text, m_pMediaPlayerFront.Time / 1000f, out dt))
                {                    
                    // Old front.jpg, rear.jpg and report.pdf in persistentDataPath are removed
                    // before new snapshots and a new report are written to the same names.
                    if(File.Exists(Application.persistentDataPath + "/front.jpg"))
                    {
                        File.Delete(Application.persistentDataPath + "/front.jpg");
                    }
                    if (File.Exists(Application.persistentDataPath + "/rear.jpg"))
                    {
                        File.Delete(Application.persistentDataPath + "/rear.jpg");
                    }
                    if (File.Exists(Application.persistentDataPath + "/report.pdf"))
                    {
                        File.Delete(Application.persistentDataPath + "/report.pdf");
                    }
                    m_pMediaPlayerFront.Snapshot(Application.persistentDataPath + "/front.jpg");
                    m_pMediaPlayerRear.Snapshot(Application.persistentDataPath + "/rear.jpg");

                    // Coordinates are stored as integers scaled by 100000. For example, 3756650
                    // becomes 37.56650.
                    float Latitude = AviStreamIndex.GetSignedOffset(CurrentFrame) / 100000f;
                    float Longitude = AviStreamIndex.GetOffsetTicks(CurrentFrame) / 100000f;
                    float Speed = AviStreamIndex.GetScaleValue(CurrentFrame);

                    string speedunit = "Mi/h";
                    bool bKmH = false;

                    // Dropdown index 0 means km/h. Any other index converts with 0.621371, so 100
                    // becomes 62.1 and is labelled "Mi/h".
                    if (ModeDropdown.value == 0)
                    {
                        bKmH = true;
                        speedunit = "Km/h";
                    }
                    else
                    {
                        Speed *= 0.621371f;
                    }

                    string speedString = string.Format("{0:F1}{1}", Speed, speedunit);

                    // The G-sensor X, Y and Z texts are joined with commas. The PDF is written
                    // before SceneReport is loaded on top.
                    ReportExporter.WriteAccidentFormPdf(dt.ToString(), string.Format("{0:F5}(N) {1:F5}(E) Speed {2}", Latitude, Longitude, speedString), m_pTextGSensorX.text + ", " + m_pTextGSensorY.text + ", " + m_pTextGSensorZ.text, "", false);
                    SceneManager.LoadScene("SceneReport", LoadSceneMode.Additive);
                }
                else
                {
                    SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("유효한 형식의 파일이 아닙니다."), string.Empty, null);

                }
            }
            else
            {
                SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("재생을 시작한 후에 사용할 수 있습니다."), string.Empty, null);
            }
        }
        else if (btn.name == "ButtonSnapshot")
        {
            if (m_pMediaPlayerFront.IsManipulable)
            {
                if (DeleteAllLogToggle.isOn == false)
                {
                    m_bPrevPlayMode = m_pMediaPlayerFront.IsPlaying;
                    if (m_bPrevPlayMode) PauseVideo();
                }
                else
                {
                    m_bPrevPlayMode = IsDragging;
                    if (m_bPrevPlayMode) PauseVideo();
                }

                // The save dialog is prefilled with the clip name without its extension.
                string fileNameNoExtension = Path.GetFileNameWithoutExtension(m_pTextPlayFileName.text);
                SceneMsg.Open(MessageButtons.SaveShot, fileNameNoExtension, string.Empty, null);
            }
            else
            {
                SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("재생을 시작한 후에 사용할 수 있습니다."), string.Empty, null);
            }
        }
        else if (btn.name == "ButtonConfig")
        {
            if (DeleteAllLogToggle.isOn == false)
            {
                m_bPrevPlayMode = m_pMediaPlayerFront.IsPlaying;
                if (m_bPrevPlayMode) PauseVideo();
            }
            else
            {
                m_bPrevPlayMode = IsDragging;
                if (m_bPrevPlayMode) PauseVideo();
            }
            SceneManager.LoadScene("SceneConfig", LoadSceneMode.Additive);
        }
        else if (btn.name == "ButtonPlay")
        {
            // m_nPlayingIndex of -1 means no list item is active, so Play starts list item 0.
            // Otherwise the button calls PauseVideo.
            if (ExampleList.m_nPlayingIndex != -1)
            {
                PauseVideo();
            }
            else
            {
                ExampleList.OnPlay(0);
            }
        }
        else if (btn.name == "ButtonStop")
        {
            // Stop, Back and Front act only while a list item is active.
            if (ExampleList.m_nPlayingIndex != -1)
            {
                PauseVideo();
            }
        }
        else if (btn.name == "ButtonBack")
        {
            if (ExampleList.m_nPlayingIndex != -1)
            {
                SkipBackward();
            }
        }
        else if (btn.name == "ButtonFront")
        {
            if (ExampleList.m_nPlayingIndex != -1)
            {
                NudgeSeekBarForward();
            }
        }
        else if (btn.name == "ButtonPrev")
        {            
            // Going back resets PlayMode to 0 and turns DeleteAllLogToggle off before moving to
            // the previous item.
            PlayMode = 0;
            DeleteAllLogToggle.isOn = false;
            ExampleList.OnPrev();
        }
        else if (btn.name == "ButtonNext")
        {
            PlayMode = 0;
            // Next sets autoStart before the OnPlayNext coroutine starts, so the coroutine sees it
            // already set.
            autoStart = true;
            StartCoroutine(OnPlayNext(true));
        }
        else if (btn.name == "ButtonZoomIn")
        {
            // Step up and clamp at the last index. For example, with 4 entries an index of 3 stays
            // 3 and this button turns gray.
            zoomIndex++;
            if (zoomIndex >= PlaybackSpeeds.Length)
            {
                zoomIndex = PlaybackSpeeds.Length - 1;
            }
            if (zoomIndex < PlaybackSpeeds.Length - 1)
            {
                btn.GetComponent<Image>().color = Color.white;
            }
            else
            {
                btn.GetComponent<Image>().color = Color.gray;
            }
            // Index 0 switches the panel screen off; any higher index switches it on.
            if (zoomIndex == 0)
            {
                SetPanelScreen(false);
            }
            else
            {
                SetPanelScreen(true);
            }
            // Image2Button is fully opaque once the index is above 0 and drawn at alpha 100 at 0.
            if (zoomIndex > 0)
            {
                Image2Button.GetComponent<Image>().color = Color.white;
            }
            else
            {
                Image2Button.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
            }
            // Zooming in makes the scroll view elastic; zooming out sets it back to clamped.
            LanguageScroll.movementType = ScrollRect.MovementType.Elastic;
        }
        else if (btn.name == "ButtonZoomOut")
        {
            // Step down and clamp at 0. The button turns gray at 0, and LabelButton turns white
            // again once the index is below the top.
            zoomIndex--;
            if (zoomIndex < 0)
            {
                zoomIndex = 0;
            }
            if (zoomIndex > 0)
            {
                btn.GetComponent<Image>().color = Color.white;
            }
            else
            {
                btn.GetComponent<Image>().color = Color.gray;
            }
            if (zoomIndex == 0)
            {
                SetPanelScreen(false);
            }
            else
            {
                SetPanelScreen(true);
            }
            if (zoomIndex < PlaybackSpeeds.Length - 1)
            {
                LabelButton.GetComponent<Image>().color = Color.white;
            }
            else
            {
                LabelButton.GetComponent<Image>().color = Color.gray;
            }
            LanguageScroll.movementType = ScrollRect.MovementType.Clamped;
        }
        else if (btn.name == "ButtonDeleteList")
        {
            // With no selected videos, a message is shown and no confirmation is asked.
            int ret = ExampleList.GetSelectVideoCount();
            if (ret == 0)
            {
                SceneMsg.Open(MessageButtons.Ok2, "선택된 영상이 없습니다.", string.Empty, null);
                return;
            }
            MessageButtons kinds = MessageButtons.yesno;
            string mesg = "선택한 영상들을 삭제하시겠습니까?";
            string mesg2 = TextTranslator.TranslateEscapedNewline("삭제");

            // Deletion runs only through the yes/no dialog's callback.
            DialogCallback callback = new DialogCallback(DeleteVideoIfRequested);

            SceneMsg.Open(kinds, mesg, mesg2, callback);

        }
        else if (btn.name == "ButtonSaveList")
        {
            // Saving needs at least one selected video. Playback is paused the same way as in
            // other branches before the save dialog opens.
            int ret = ExampleList.GetSelectVideoCount();
            if (ret == 0)
            {
                SceneMsg.Open(MessageButtons.Ok2, "선택된 영상이 없습니다.", string.Empty, null);
                return;
            }
            if (DeleteAllLogToggle.isOn == false)
            {
                m_bPrevPlayMode = m_pMediaPlayerFront.IsPlaying;
                if (m_bPrevPlayMode) PauseVideo();
            }
            else
            {
                m_bPrevPlayMode = IsDragging;
                if (m_bPrevPlayMode) PauseVideo();
            }
            SceneMsg.Open(MessageButtons.SaveVideo, string.Empty, string.Empty, null);
        }
        else if (btn.name == "ButtonMax")
        {
            // Switches to the monitor's current resolution at 30 Hz, then to fullscreen. Only one
            // of Max and Min stays visible.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, false, 30);
            Screen.fullScreen = true;

            MaxButton.gameObject.SetActive(false);
            MinButton.gameObject.SetActive(true);
        }
        else if (btn.name == "ButtonMin")
        {
            // Leaves fullscreen first, then sets a 1920x1080 window.
            Screen.fullScreen = false;

            Screen.SetResolution(1920, 1080, false, 30);

            MaxButton.gameObject.SetActive(true);
            MinButton.gameObject.SetActive(false);
        }
        else if (btn.name == "ButtonExit")
        {
            MessageButtons kinds = MessageButtons.yesno;
            string mesg = TextTranslator.TranslateEscapedNewline("블랙박스 뷰어를 종료하시겠습니까?");
            string mesg2 = Application.productName;

            // Quitting happens only through OnExitConfirm after the user confirms; the dialog
            // title is the product name.
            DialogCallback callback = new DialogCallback(OnExitConfirm);

            SceneMsg.Open(kinds, mesg, mesg2, callback);

        }
    }

    private void OnSliderChanged(Slider slider)
    {
        if (slider.name == "SliderVolume")
        {
            // Only the front player gets the slider volume; the rear player is held at 0 so a
            // single audio track is heard.
            m_pMediaPlayerFront.audioVolume = (int)slider.value;
            m_pMediaPlayerRear.audioVolume = 0;
        }
        else if (slider.name == "SliderPlay")
        {
            // Writes the position only when it differs from the player's value, so setting the
            // same position does not seek again. The rear player is then given the front's value
            // to stay in sync.
            if (m_pMediaPlayerFront.timeValue != slider.value)
            {
                m_pMediaPlayerFront.timeValue = slider.value;
                m_pMediaPlayerRear.timeValue = m_pMediaPlayerFront.timeValue;
            }
        }
    }

    void SkipBackward()
    {
        if (m_pMediaPlayerFront != null)
        {
            if (m_pMediaPlayerFront.IsManipulable)
            {
                // The progress slider runs from 0 to 1, so the step is 10000 divided by duration.
                // For a duration of 60000 the slider moves back about 0.1667.
                float step = 10000f / m_pMediaPlayerFront.duration;
                ProgressSlider.value -= step;
            }
        }
    }

    public void OnTimeChanged(long hInfo)
    {
    }

    /// <summary>
    /// True when either component differs; both components are compared exactly.
    /// </summary>
    bool IsDifferentVector(Vector2 distance, Vector2 PrePos)
    {
        return (distance.x != PrePos.x || distance.y != PrePos.y);
    }

    /// <summary>
    /// bPlay reloads paths and validates the file, bStep selects video tracks, and bSecond repeats
    /// the call once. It returns false only when validation fails in the bPlay branch.
    /// </summary>
    public bool PlayVideo(string szPath, bool bStep = true, bool bPlay = true, bool bSecond = false)
    {
        bool bTest = AppUtilities.IsValidVideoFile(szPath);

        bool bFile = File.Exists(szPath);
        // A tracked clip name marks a dual-track file; the rear player then opens the same file
        // and shows the other track.
        bool bIsDouble = AppUtilities.IsTrackedClipName(szPath);
        bool bFrontRearReverse = RearToggle.isOn;
        // Percent-escapes such as %20 are decoded before the path is used to build player paths.
        string uri = Uri.UnescapeDataString(szPath);        // 02-16 '%20' 문제로 추가
        string uri2 = Uri.UnescapeDataString(szPath);       // 02-16 '%20' 문제로 추가

        if (bPlay)
        {
            // Both players are stopped before new paths are assigned.
            if (m_pMediaPlayerFront.IsPlaying) m_pMediaPlayerFront.Stop();
            if (m_pMediaPlayerRear.IsPlaying) m_pMediaPlayerRear.Stop();

            // An invalid format shows a dialog and the error panel. A missing file shows the panel
            // without a dialog. Both reset the marker to x = 82.
            if (!bTest)
            {
                SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("유효한 형식의 파일이 아닙니다."), string.Empty, null);
                PendingObject = null;
                RearPanelRect.gameObject.SetActive(true);
                LabelImage.gameObject.SetActive(true);
                ErrorPanel.gameObject.SetActive(true);
                BackgroundImage.gameObject.SetActive(false);
                MarkerRect.anchoredPosition = new Vector2(82f, MarkerRect.anchoredPosition.y);

                return false;
            }

            if (!bFile)
            {
                RearPanelRect.gameObject.SetActive(true);
                LabelImage.gameObject.SetActive(true);
                ErrorPanel.gameObject.SetActive(true);
                BackgroundImage.gameObject.SetActive(false);
                MarkerRect.anchoredPosition = new Vector2(82f, MarkerRect.anchoredPosition.y);
                return false;
            }
            System.Uri uriObj = new System.Uri("file://" + uri);
            m_pMediaPlayerFront.path = "file:///" + uri;
            if (bIsDouble)
            {
                System.Uri uri2Obj = new System.Uri("file://" + uri2);

                // The rear player gets the same decoded file as the front.
                m_pMediaPlayerRear.path = "file:///" + uri2;    // 02-16 '%20' 문제로 변경

                m_pMediaPlayerRear.autoPlayOnNextTexture = true;
                RearPanelRect.gameObject.SetActive(false);
            }
            else
            {
                // For single-track clips the rear player gets only the bare file scheme, and the
                // rear panel stays shown.
                m_pMediaPlayerRear.path = "file:///";

                RearPanelRect.gameObject.SetActive(true);
            }

            // Loads the per-frame index (GPS, speed and similar data) for this file in full mode.
            AviStreamIndex.LoadNewlineText(uri, LoadMode.FULL);
        }
        bool bFirst = false;
        bool bSecondTrack = false;

        // Both branches end with the front player paused. With bStep, a Play/Pause pair is issued
        // first if the player was not playing.
        if (m_pMediaPlayerFront.IsPlaying)
        {
            m_pMediaPlayerFront.Pause();
            if (bStep)
            {
                // The thread sleeps for 100 ms before the track list is read.
                Thread.Sleep(100);
                TrackInfo[] trList = m_pMediaPlayerFront.VideoGetTracks();
                // The front shows "Track 1" and the rear "Track 2". On dual clips the names swap
                // while RearToggle is on.
                string value = "Track 1";
                if (bIsDouble && bFrontRearReverse)
                {
                    value = "Track 2";
                }
                for (int i = 0; i < trList.Length; i++)
                {
                    if (trList[i].Name.Equals(value))
                    {
                        // Clears the current video track (-1) before selecting the matched one.
                        // bFirst is set only on a name match, and only then does the front resume
                        // at the end.
                        m_pMediaPlayerFront.VideoSetTrack(-1);
                        m_pMediaPlayerFront.VideoSetTrack(trList[i].Id);
                        bFirst = true;
                        break;
                    }
                }

                // Track selection restarts frame-based data at frame 0.
                CurrentFrame = 0;
            }
            else
            {
                m_pMediaPlayerFront.Play();
                m_pMediaPlayerFront.Pause();
            }
        }
        else
        {
            if (bStep)
            {
                m_pMediaPlayerFront.Play();
                m_pMediaPlayerFront.Pause();
                Thread.Sleep(100);
                TrackInfo[] trList = m_pMediaPlayerFront.VideoGetTracks();
                string value = "Track 1";
                if (bIsDouble && bFrontRearReverse)
                {
                    value = "Track 2";
                }
                for (int i = 0; i < trList.Length; i++)
                {
                    if (trList[i].Name.Equals(value))
                    {
                        m_pMediaPlayerFront.VideoSetTrack(-1);
                        m_pMediaPlayerFront.VideoSetTrack(trList[i].Id);
                        bFirst = true;
                        break;
                    }
                }

                CurrentFrame = 0;
            }
            else
            {
                m_pMediaPlayerFront.Play();
                m_pMediaPlayerFront.Pause();
            }
        }

        if (bIsDouble)
        {
            // The rear player only gets tracks for dual clips; bSecondTrack, like bFirst, decides
            // whether it resumes at the end.
            if (m_pMediaPlayerRear.IsPlaying)
            {
                m_pMediaPlayerRear.Pause();

                Thread.Sleep(100);
                TrackInfo[] trList = m_pMediaPlayerRear.VideoGetTracks();
                string value = "Track 2";
                if (bIsDouble && bFrontRearReverse)
                {
                    value = "Track 1";
                }
                for (int i = 0; i < trList.Length; i++)
                {
                    if (trList[i].Name.Equals(value))
                    {
                        m_pMediaPlayerRear.VideoSetTrack(-1);
                        m_pMediaPlayerRear.VideoSetTrack(trList[i].Id);
                        bSecondTrack = true;
                        break;
                    }
                }
            }
            else
            {
                // A stopped rear player is first set to the front's position.
                m_pMediaPlayerRear.timeValue = m_pMediaPlayerFront.timeValue;
                if (bStep)
                {
                    m_pMediaPlayerRear.Play();
                    m_pMediaPlayerRear.Pause();

                    Thread.Sleep(100);
                    TrackInfo[] trList = m_pMediaPlayerRear.VideoGetTracks();
                    string value = "Track 2";
                    if (bIsDouble && bFrontRearReverse)
                    {
                        value = "Track 1";
                    }
                    for (int i = 0; i < trList.Length; i++)
                    {
                        if (trList[i].Name.Equals(value))
                        {
                            m_pMediaPlayerRear.VideoSetTrack(-1);
                            m_pMediaPlayerRear.VideoSetTrack(trList[i].Id);
                            bSecondTrack = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Without bStep the rear player is prepared and paused rather than started.
                    m_pMediaPlayerRear.Prepare();
                    m_pMediaPlayerRear.Pause();
                }
            }
        }

        // bSecond re-enters once with bStep true and bPlay false, so paths are kept and only
        // tracks are selected; the inner call passes false and does not recurse again.
        if (bSecond)
        {
            return PlayVideo(szPath, true, false, false);
        }

        LabelImage.gameObject.SetActive(false);
        RearPanelRect.gameObject.SetActive(false);
        LastActionTime = Time.time;

        // Reads the values for frame CurrentFrame and hands them to the CreateScheduledUpdate
        // coroutine.
        int hour = AviStreamIndex.GetSignedOffset(CurrentFrame);
        int min = AviStreamIndex.GetOffsetTicks(CurrentFrame);
        StartCoroutine(CreateScheduledUpdate(hour, min, true));

        DeleteImage.color = Color.white;

        // The slider is normalised to 0..1 and rewound for the new clip.
        ProgressSlider.maxValue = 1f;
        ProgressSlider.value = 0;

        PauseButton.gameObject.SetActive(false);
        PlayButton.gameObject.SetActive(true);

        // The front/rear switch is usable only for an existing dual-track file; the label follows
        // RearToggle, and single-track clips always show the front label.
        if (bFile && bIsDouble)
        {
            RearToggle.interactable = true;
            if (RearToggle.isOn)
            {
                m_pTextPlayFrontRear.text = TextTranslator.TranslateEscapedNewline("후방");
            }
            else
            {
                m_pTextPlayFrontRear.text = TextTranslator.TranslateEscapedNewline("전방");
            }
        }
        else
        {
            RearToggle.interactable = false;
            m_pTextPlayFrontRear.text = TextTranslator.TranslateEscapedNewline("전방");
        }

        // Players resume only if their track was matched above; otherwise they stay paused.
        if (bFirst) m_pMediaPlayerFront.Play();
        if (bSecondTrack) m_pMediaPlayerRear.Play();

        m_pTextPlayFileName.text = Path.GetFileName(uri);

        // DrawSpeedGraph2 runs 0.1 s later, after this method returns.
        Invoke("DrawSpeedGraph2", 0.1f);
        return true;
    }
}
