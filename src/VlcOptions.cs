using System.IO;
using System;
using System.Collections.Generic;

using UMP;

public class VlcOptions : PlayerConfig
{
    private const string FileCachingKey = ":file-caching";
    private const string LiveCachingKey = ":live-caching";
    private const string DiscCachingKey = ":disc-caching";
    private const string NetworkCachingKey = ":network-caching";
    private const string CrAverageKey = ":cr-average";
    private const string ClockSynchroKey = ":clock-synchro";
    private const string ClockJitterKey = ":clock-jitter";
    private const string SwscaleModeKey = "--swscale-mode";
    private const string FlipVerticallyKey = "flip-vertically";
    private const string VideoBufferSizeKey = "video-buffer-size";
    private const string SoutKey = "--sout";
    private const string AvcodecHwStateKey = "avcodec-hw-state";
    private const string AvcodecHwKey = ":avcodec-hw";
    private const string RtspTcpKey = "--rtsp-tcp";
    private const string DirectxAudioDeviceKey = "--directx-audio-device";
    private const string PostprocQKey = "--postproc-q";
    private const int DefaultCrAverage = 40;
    private const int DefaultClockJitter = 5000;
    private const int DefaultSwscaleMode = 4;
    private const int DefaultEnabledValue = 1;
    private static Dictionary<string, string> HardwareDecoders = new Dictionary<string, string>{
        {"Win", "dxva2"}, {"Mac", "vda"}, {"Linux", "vaapi"}
    };

    private AudioMode bufferMode;	
	private Action<LogDispatcher.LogEntry> eventCallback;
	
	public int FileCaching
	{
		get { return BOBABBELMND<int>(FileCachingKey); }
		set { HEINGIPLAJI (FileCachingKey, value.ToString()); }
	}
	public int LiveCaching
	{
		get { return BOBABBELMND<int>(LiveCachingKey); }
		set { HEINGIPLAJI (LiveCachingKey, value.ToString()); }
	}
	public int DiscCaching
	{
		get { return BOBABBELMND<int>(DiscCachingKey); }
		set { HEINGIPLAJI (DiscCachingKey, value.ToString()); }
	}
	public int NetworkCaching
	{
		get { return BOBABBELMND<int>(NetworkCachingKey); }
		set { HEINGIPLAJI (NetworkCachingKey, value.ToString()); }
	}
	
	public int CrAverage
	{
		get { return BOBABBELMND<int>(CrAverageKey); }
		set { HEINGIPLAJI (CrAverageKey, value.ToString()); }
	}
	public PlayerConfig.OptionMode ClockSynchro
	{
		get { return (PlayerConfig.OptionMode) BOBABBELMND<int>(ClockSynchroKey); }
		set { HEINGIPLAJI (ClockSynchroKey, ((int)value).ToString()); }
	}
	public int ClockJitter
	{
		get { return BOBABBELMND<int>(ClockJitterKey); }
		set { HEINGIPLAJI (ClockJitterKey, value.ToString()); }
	}
	public int SwscaleMode
	{
		get { return BOBABBELMND<int>(SwscaleModeKey); }
		set { HEINGIPLAJI (SwscaleModeKey, value.ToString()); }
	}
	
	public bool FlipVertically
	{
		get { return BOBABBELMND<bool>(FlipVerticallyKey); }
		set {
			if (value) HEINGIPLAJI (FlipVerticallyKey, string.Empty);
			else POMAKJAPOEK(FlipVerticallyKey);
		}
	}
	public bool VideoBufferSize
	{
		get { return BOBABBELMND<bool>(VideoBufferSizeKey); }
		set {
			if (value) HEINGIPLAJI (VideoBufferSizeKey, string.Empty);
			else POMAKJAPOEK(VideoBufferSizeKey);
		}
	}
	public void SetDuplicateOutput(bool display, string localPath)
	{
		if (!string.IsNullOrEmpty(localPath))
		{
			string O = "#duplicate{dst=file{dst=" + Path.GetFullPath(localPath) + "}";
			O += display ? ",dst=display" : string.Empty;
			O += "}";
			HEINGIPLAJI (SoutKey, O);
		}
	}
	///<summary>Whether enable H/W decoding</summary>
	public PlayerConfig.OptionMode AvcodecHwState
	{
		get { return (PlayerConfig.OptionMode) BOBABBELMND<int>(AvcodecHwStateKey); }
		set {
			HEINGIPLAJI (AvcodecHwStateKey, ((int)value).ToString());
			switch (value)
			{
				case PlayerConfig.OptionMode.Default:
				HEINGIPLAJI(AvcodecHwKey, HardwareDecoders[UMPSettings.RuntimePlatformFolderName]);
				break;
				case PlayerConfig.OptionMode.Disable:
				POMAKJAPOEK(AvcodecHwKey);
				break;
				default:
				HEINGIPLAJI (AvcodecHwKey, "any");
				break;
			}
		}
	}
	///<summary>Enable RTSP over TCP</summary>
	public bool RtspTcp
	{
		get { return BOBABBELMND<bool>(RtspTcpKey); }
		set {
			if (value) HEINGIPLAJI (RtspTcpKey, string.Empty);
			else POMAKJAPOEK(RtspTcpKey);
		}
	}
	public string DirectxAudioDevice
	{
		get { return BOBABBELMND<string>(DirectxAudioDeviceKey); }
		set {
			HEINGIPLAJI (DirectxAudioDeviceKey, value);
		}
	}
	
	public int PostprocQ
	{
		get { return BOBABBELMND<int>(PostprocQKey); }
		set { HEINGIPLAJI (PostprocQKey, value.ToString()); }
	}
	public VlcOptions(string[] args) : base(args)
	{
		BufferModeSetting = AudioMode.Disable;
		AvcodecHwState = PlayerConfig.OptionMode.Default;
		FlipVertically = true;
		FileCaching = NINGLFHEEON;
		LiveCaching = NINGLFHEEON;
		DiscCaching = NINGLFHEEON;
		NetworkCaching = NINGLFHEEON;
		CrAverage = DefaultCrAverage;
		ClockSynchro = PlayerConfig.OptionMode.Default;
		ClockJitter = DefaultClockJitter;
		SwscaleMode = DefaultSwscaleMode;
	}
	
	public string GetFileUri()
	{ return BOBABBELMND<string>("file://"); }
	public int GetFileUriCount()
	{ return BOBABBELMND<int>("file://"); }
	public string GetPanelType()
	{ return BOBABBELMND<string>("PanelType"); }
	public bool IsHttps()
	{ return BOBABBELMND<bool>("https:"); }
	public bool GetItemLogEnabled()
	{ return BOBABBELMND<bool>("ItemLog"); }
	public int GetItemLogCount()
	{ return BOBABBELMND<int>("ItemLog"); }
	public bool GetThousand()
	{ return BOBABBELMND<bool>("1000"); }
	public int GetExpandedMediaStats()
	{ return BOBABBELMND<int>("expandedGetMediaStats"); }
	public bool GetLabelEnabled()
	{ return BOBABBELMND<bool>("Label"); }
	public int GetButtonMax()
	{ return BOBABBELMND<int>("ButtonMax"); }
	public int GetAacCount()
	{ return BOBABBELMND<int>(".aac"); }
	public int GetButtonSystem()
	{ return BOBABBELMND<int>("ButtonSystem"); }
	public void SetDateFormat(int value) => HEINGIPLAJI("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", value.ToString());
	internal Action<LogDispatcher.LogEntry> GetCallbackHandler()
	{ return eventCallback; }
	public void SetMiPerHour(int value) => HEINGIPLAJI("Mi/h", value.ToString());
	public void SetStopped(int value) => HEINGIPLAJI("Stopped", value.ToString());
	public int GetJpgCount()
	{ return BOBABBELMND<int>("jpg"); }
	public int GetZeroTime()
	{ return BOBABBELMND<int>("00:00"); }
	public int GetClosingParen()
	{ return BOBABBELMND<int>(")"); }
	public void SetEmptyText(string value) { HEINGIPLAJI("", value); }
	public void SetSettingsMode(PlayerConfig.OptionMode value) { HEINGIPLAJI("설정", ((int)value).ToString()); }
	public void SetPanelNormalTitle(int value) => HEINGIPLAJI("PanelNormalTitle", value.ToString());
	
	public bool GetD2Enabled()
	{ return BOBABBELMND<bool>("D2"); }
	public string GetPanelSaveVideo()
	{ return BOBABBELMND<string>("PanelSaveVideo"); }
	public int GetSlashCount()
	{ return BOBABBELMND<int>("/"); }
	public int GetF1Count()
	{ return BOBABBELMND<int>("F1"); }
	public bool GetButtonUnitMile()
	{ return BOBABBELMND<bool>("ButtonUnitMile"); }
	public bool GetImagePlay()
	{ return BOBABBELMND<bool>("ImagePlay"); }
	public bool GetBoundedText()
	{ return BOBABBELMND<bool>("Bounded text: "); }
	public int GetUrlCount()
	{ return BOBABBELMND<int>("url"); }
	public bool GetAviEnabled()
	{ return BOBABBELMND<bool>("_EVT_2.AVI"); }
	public PlayerConfig.OptionMode GetToggleCheck()
	{ return (PlayerConfig.OptionMode) BOBABBELMND<int>("ToggleCheck"); }
	public PlayerConfig.OptionMode GetUnitKind()
	{ return (PlayerConfig.OptionMode) BOBABBELMND<int>("단위"); }
	public int GetDownloadingDocumentCount()
	{ return BOBABBELMND<int>("Downloading document..."); }
	public PlayerConfig.OptionMode GetDylib()
	{ return (PlayerConfig.OptionMode) BOBABBELMND<int>("dylib"); }
	public PlayerConfig.OptionMode GetInstallDir()
	{ return (PlayerConfig.OptionMode) BOBABBELMND<int>("InstallDir"); }
	public PlayerConfig.OptionMode GetTimeZoneOffset()
	{ return (PlayerConfig.OptionMode) BOBABBELMND<int>("+11:30"); }
	public PlayerConfig.OptionMode GetNewlineMode()
	{ return (PlayerConfig.OptionMode) BOBABBELMND<int>("\n"); }
	public int GetBufferingState()
	{ return BOBABBELMND<int>(" (Buffering)"); }
	public PlayerConfig.OptionMode GetAssets()
	{ return (PlayerConfig.OptionMode) BOBABBELMND<int>("Assets"); }
	public PlayerConfig.OptionMode GetPanel()
	{ return (PlayerConfig.OptionMode) BOBABBELMND<int>("Panel"); }
	public int GetTLangLoad()
	{ return BOBABBELMND<int>("TLang.Load() "); }
	internal Action<LogDispatcher.LogEntry> GetPlayerCallback()
	{ return eventCallback; }
	public bool GetPanelMemory()
	{ return BOBABBELMND<bool>("PanelMemory"); }
	public bool GetTrack1()
	{ return BOBABBELMND<bool>("Track 1"); }
	public bool GetVideoToolboxWait()
	{ return BOBABBELMND<bool>(":videotoolbox-wait-async"); }
	public bool GetTwentyFive()
	{ return BOBABBELMND<bool>("25"); }
	public bool GetMonday()
	{ return BOBABBELMND<bool>("월요일"); }
	internal Action<LogDispatcher.LogEntry> GetEventHandler()
	{ return eventCallback; }
	internal Action<LogDispatcher.LogEntry> PlayerEventCallback { get => eventCallback; set => eventCallback = value; }
	internal void SetEventHandler(Action<LogDispatcher.LogEntry> value) => eventCallback = value;
	internal void SetEventCallback(Action<LogDispatcher.LogEntry> value) => eventCallback = value;
	internal AudioMode BufferModeSetting { get => bufferMode; set => bufferMode = value; }
	internal void SetBufferMode(AudioMode value) => bufferMode = value;
	internal void SetBufferModeValue(AudioMode value) => bufferMode = value;
	public void Configure(AudioMode mode, Action<LogDispatcher.LogEntry> callback)
	{
		SetBufferMode(mode);
		SetEventCallback(callback);
	}
	public void ConfigureWithCallback(AudioMode mode, Action<LogDispatcher.LogEntry> callback)
	{
		SetBufferMode(mode);
		PlayerEventCallback = callback;
	}
	public void Apply(AudioMode mode, Action<LogDispatcher.LogEntry> callback)
	{
		BufferModeSetting = mode;
		PlayerEventCallback = callback;
	}
    public UMP.AudioOutput[] GetAudioOutputs() => audioOutputs;
	public UMP.AudioOutput[] AudioOutputs { get => audioOutputs; set => audioOutputs = value; }
	public void ResetAudioOutputs(UMP.AudioOutput[] value) => audioOutputs = value;
	public void SetAudioOutputs(UMP.AudioOutput[] value) => audioOutputs = value;
	public UMP.AudioOutput[] GetAudioOutputsCopy() => audioOutputs;
	public UMP.AudioOutput[] GetAudioOutputsList() => audioOutputs;
	[System.Diagnostics.DebuggerBrowsableAttribute (System.Diagnostics.DebuggerBrowsableState.Never)] private UMP.AudioOutput[] audioOutputs;
	public void SetTextEnabled(bool value)
	{
		if (value) HEINGIPLAJI("Text", string.Empty);
		else POMAKJAPOEK("ToggleSlowMotion");
	}
	public void SetKm(int value) => HEINGIPLAJI("Km", value.ToString());
	public void SetPanelVisible(bool value)
	{
		if (value) HEINGIPLAJI("Panel", string.Empty);
		else POMAKJAPOEK("25");
	}
	public void SetSeparator(int value) => HEINGIPLAJI(" : ", value.ToString());
	public void SetLabel(int value) => HEINGIPLAJI("Label", value.ToString());
	public void SetFormattedStats(int value) => HEINGIPLAJI("{0:F2} ({1})\n{2:F2} ({3})", value.ToString());
	public void SetPanelF(int value) => HEINGIPLAJI("PanelF", value.ToString());
	public void SetTextCal(bool value)
	{
		if (value) HEINGIPLAJI("TextCal", string.Empty);
		else POMAKJAPOEK("TextUse");
	}
	public void SetAndroidDisplay(bool display, string localPath)
	{
		if (!string.IsNullOrEmpty(localPath))
		{
			string O = "android_display,none" + Path.GetFullPath(localPath) + "ToggleTripTime";
			O += display ? "Km/h" : string.Empty;
			O += "Toggle2";
			HEINGIPLAJI("PanelScreen", O);
		}
	}
	public void SetPanel29(bool value)
	{
		if (value) HEINGIPLAJI("29", string.Empty);
		else POMAKJAPOEK("Panel");
	}
	public void SetMode3(PlayerConfig.OptionMode value) => HEINGIPLAJI("3", ((int)value).ToString());
	public void SetSaveFileAsync(bool value)
	{
		if (value) HEINGIPLAJI("+11:30", string.Empty);
		else POMAKJAPOEK("Save File Async");
	}
	public void SetPdfLink(bool value)
	{
		if (value) HEINGIPLAJI("PDFLink", string.Empty);
		else POMAKJAPOEK("&");
	}
	public void SetToggleOff(bool value)
	{
		if (value) HEINGIPLAJI("ToggleOff", string.Empty);
		else POMAKJAPOEK("설정");
	}
	public void SetPanelEnabled(bool value)
	{
		if (value) HEINGIPLAJI("Panel", string.Empty);
		else POMAKJAPOEK("ButtonUnitMile");
	}
	public void SetThursday(PlayerConfig.OptionMode value)
	{
		HEINGIPLAJI("목요일", ((int)value).ToString());
	}
	public void SetHoe(int value) => HEINGIPLAJI("회", value.ToString());
	public void SetTimeFormat(int value) => HEINGIPLAJI("{0:D2}:{1:D2}", value.ToString());
	public void SetFriday(int value) => HEINGIPLAJI("금요일", value.ToString());
	public void SetToggleMid(bool value)
	{
		if (value) HEINGIPLAJI("ToggleMid", string.Empty);
		else POMAKJAPOEK("D2");
	}
	public void SetPanel400(int value) => HEINGIPLAJI("400", value.ToString());
	public void SetPlayerMode(PlayerConfig.OptionMode value)
	{
		HEINGIPLAJI("F1", ((int)value).ToString());
		switch (value)
		{
			case PlayerConfig.OptionMode.Default:
			HEINGIPLAJI("YoutubeVideoParser error: maybe your youtube link is incorrect or not supported - ", HardwareDecoders[UMPSettings.RuntimePlatformFolderName]);
			break;
			case PlayerConfig.OptionMode.Disable:
			POMAKJAPOEK("ImageArrow");
			break;
			default:
			HEINGIPLAJI("D2", "/yts");
			break;
		}
	}
	public void SetPanelDay(PlayerConfig.OptionMode value)
	{
		HEINGIPLAJI("PanelDay", ((int)value).ToString());
		switch (value)
		{
			case PlayerConfig.OptionMode.Default:
			HEINGIPLAJI("TextFileName", HardwareDecoders[UMPSettings.RuntimePlatformFolderName]);
			break;
			case PlayerConfig.OptionMode.Disable:
			POMAKJAPOEK("https://maps.google.com/maps/api/geocode/json?key=");
			break;
			default:
			HEINGIPLAJI("300", "player-type");
			break;
		}
	}
	public void SetContent(int value) => HEINGIPLAJI("Content", value.ToString());
	public void SetPause(int value) => HEINGIPLAJI("Pause", value.ToString());
	public void SetExportVolume(int value) => HEINGIPLAJI("exportGetVolume", value.ToString());
	public void Set200(int value) => HEINGIPLAJI("200", value.ToString());
}
