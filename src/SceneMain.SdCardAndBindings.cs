/*
 * Finds and opens a memory card for the scene, keeps the current-time label, and relays UI control
 * changes. IsSDCard checks every volume for CONFIG/config.bin. OnLoadSDCard checks a picked card,
 * loads its config or trip databases, sets the speed unit, remembers the path and lists the card's
 * clips. The next-clip and end-of-clip routines keep their state in PanelSequence, and three
 * binding classes forward a control's change to SceneMain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneMain : MonoBehaviour, IPlaybackControls, IPanelVisibility, IClickSink, IBrowserScriptHost, IBrowserHandler, IButtonClickHandler, IDialogResponder, IBookmarkStore, IBrowserCommandSink, IAudioControl, IButtonStateSink, IAudioCues
{
    void Start()
    {
        InitializeScene();
    }

    /// <summary>
    /// A card is present when some volume holds CONFIG/config.bin.
    /// </summary>
    public bool IsSDCard()
    {
        bool bFound = false;
        DirectoryInfo volumes = new DirectoryInfo("/Volumes");
        if (!volumes.Exists)
        {
            return false;
        }

        DirectoryInfo[] dirs = volumes.GetDirectories();
        // The scan stops at the first volume holding the file; with no /Volumes folder, no volumes
        // or no match, the result is false.
        for (int i = 0; i < dirs.Length; i++)
        {
            if (AppUtilities.IsConfigPresent(dirs[i].FullName + "/CONFIG/config.bin"))
            {
                bFound = true;
                break;
            }
        }

        return bFound;
    }

    /// <summary>
    /// Opens a memory card picked in SceneSD: as OnLoadFolder, but only the card's own folders are
    /// listed and the card is watched while playing (IsSDCardMount).
    /// </summary>
    public void OnLoadSDCard(string[] args)
    {
        // With no argument or an empty first one, the call returns quietly and shows no error
        // message.
        if (args.Length == 0 || string.IsNullOrEmpty(args[0]))
        {
            return;
        }

        string uripath = args[0].Replace("file://", string.Empty);
        SdCardRoot = Uri.UnescapeDataString(uripath);
        if (!AppUtilities.IsConfigPresent(SdCardRoot + "/CONFIG/config.bin"))
        {
            Debug.LogError("OnLoadSDCard() Error.");
            SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("블랙박스 SD카드를 로드할 수 없습니다."), string.Empty, null);
            return;
        }

        // Only a DownloadState.None result reads the drive and GPS history databases from the
        // card; any other result goes through EnsureDataLoaded instead.
        if (ConfigManager.LoadConfigFile() == DownloadState.None)
        {
            TripDatabase.LoadDatabases(SdCardRoot + "/CONFIG/.history-drive.db", SdCardRoot + "/CONFIG/.history-gps.db");
        }
        else
        {
            ConfigManager.EnsureDataLoaded();
        }

        // A Trailer byte of 0 passes true to SetKm, and 1 passes false.
        SetKm(ConfigManager.GetWeekSectionAlias().Trailer == 0);

        PlayerPrefs.SetString("LoadVideoPath", SdCardRoot);
        PlayerPrefs.Save();

        ExampleList.Open(uripath, false);
        SdCardRequired = true;

        // The placeholder shows only when the card has no clips, and it is set before the
        // reset-mode return so it updates in both cases.
        AverageRect.gameObject.SetActive(ExampleList.IsEmpty());
        if (m_bResetMode) return;

        if (!ExampleList.IsEmpty())
            ExampleList.OnPlay(0);
    }

    /// <summary>
    /// Next clip (ButtonNext): bInstant starts it at once.
    /// </summary>
    IEnumerator OnPlayNext(bool bInstant)
    {
        // Only the flag and owner are set here; nothing runs until the returned enumerator is
        // advanced.
        return new PanelSequence { IsInstant = bInstant, Owner = this };
    }

    /// <summary>
    /// End of a clip: the next one plays, or the players stop after the last.
    /// </summary>
    IEnumerator EndReachedRoutine(bool bInstant)
    {
        return new PanelSequence { IsInstant = bInstant, Owner = this };
    }

    /// <summary>
    /// Keeps the current-time label on the front player's position while it plays.
    /// </summary>
    void OnPlayerTimer()
    {
        // If the front player is missing or not playing, the label keeps its last text.
        if (m_pMediaPlayerFront != null && m_pMediaPlayerFront.IsPlaying)
        {
            SetTimeToCurrent(m_pMediaPlayerFront.PlaybackTime);
        }
    }

    /// <summary>
    /// Shows a position in milliseconds as mm:ss in the current-time label.
    /// </summary>
    void SetTimeToCurrent(long lTime)
    {
        // Milliseconds are truncated to whole seconds, so 754300 gives 754, shown as "12:34". D2
        // is only a minimum width, so 6000000 shows "100:00".
        int sec = (int)(lTime / 1000L);
        string strText = (sec / 60).ToString("D2") + ":" + (sec % 60).ToString("D2");
        // The label is assigned only when its text differs, so repeated calls within one second
        // leave it untouched.
        if (m_pTextCurrTime.text != strText)
        {
            m_pTextCurrTime.text = strText;
        }
    }

    /// <summary>
    /// Each binding captures one control so its value-changed callback can hand SceneMain the
    /// control itself; the value passed in is ignored.
    /// </summary>
    private sealed class ToggleBinding
    {
        internal Toggle toggle;
        internal SceneMain Owner;

        internal void ToggleRelay08(bool isOn)
        {
            Owner.OnOptionToggled(toggle);
        }
    }

    private sealed class SliderBinding
    {
        internal Slider slider;
        internal SceneMain Owner;

        internal void SliderRelay20(float value)
        {
            Owner.OnSliderChanged(slider);
        }
    }

    private sealed class DropdownBinding
    {
        internal Dropdown dropdown;
        internal SceneMain Owner;

        internal void DropdownRelay35(int value)
        {
            Owner.OnDropdownChanged(dropdown);
        }
    }

    private sealed partial class BrowserUpdateEnumerator
    {
        public int State;
        public int PointerX;
        public int PointerY;
        public SceneMain Owner;
        public float NormalizedX;
        public float NormalizedY;
        private object current;
        private bool IsDisposeRequested;

        [System.Diagnostics.DebuggerHidden]
        public void Dispose()
        {
            // Disposing only records the request and sets State to -1; nothing else is released
            // here.
            IsDisposeRequested = true;
            State = -1;
        }

        [System.Diagnostics.DebuggerHidden]
        void IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }

        object IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return current;
            }
        }
    }

    private sealed partial class PanelSequence
    {
        public int State;
        public SceneMain Owner;
        public object Current;
        public bool IsDisposed;
        public bool HasNext;
        public bool IsInstant;
    }
}
