/*
 * Wraps a native media player (the libVLC messages show which one) behind the bridge object in
 * nativeApi, and exposes the player's video frames, tracks, timing and audio to a Unity host. The
 * constructor stores the host, render targets and options, builds the bridge, resolves the DirectX
 * audio device name and sets up the audio output group. It then calls InitializePlayer, which
 * creates the library instance, the media player, the event manager and both event dispatchers,
 * and registers the native video, format and audio callbacks. Play starts the update coroutine on
 * the host and reports the Playing state. Most members check that a native handle is non-zero
 * before calling the bridge, and return a default value otherwise. The audioFormat pixel buffer is
 * shared state: the resize handlers replace it, and LatestFrame and VideoWidth read from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using UnityEngine;

public partial class VideoTexturePlayer : BasePlayer, IMediaPlayer, IAudioTrackSelector, IIdentified
{
	/// <summary>
	/// The host runs this player's coroutines, and the DisposeAfterHostDestroyed methods poll it
	/// until it becomes null.
	/// </summary>
	private MonoBehaviour hostBehaviour;
	/// <summary>
	/// Every native call goes through the bridge. Its InstanceId is passed to native code as the
	/// opaque user-data pointer for log, video and audio callbacks.
	/// </summary>
	private VlcMediaPlayerBridge nativeApi;
	/// <summary>
	/// Callback function pointers taken from the bridge in InitializePlayer and handed to the
	/// native player. They are zero until InitializePlayer has run.
	/// </summary>
	private IntPtr audioPlayHandle;
	private IntPtr audioPauseHandle;
	private IntPtr windowHandle;
	private IntPtr audioVolumeHandle;
	private IntPtr audioMuteHandle;
	private IntPtr eventCallbackHandle;
	/// <summary>
	/// A zero value means the handle was never created. Most getters test these handles first and
	/// return a fallback value instead of calling native code.
	/// </summary>
	private IntPtr eventManagerHandle;
	private IntPtr libraryHandle;
	private IntPtr mediaHandle;
	private IntPtr mediaPlayerHandle;
	private int frameCounter;
	private float framesPerSecond;
	private float lastFpsSampleTime;
	private int lastFrameCount;
	/// <summary>
	/// Holds the result of the last native start check in Play. While it is false, the next Play
	/// call restarts the event dispatchers and resets the frame counter.
	/// </summary>
	private bool isInitialized;
	/// <summary>
	/// Play reads this flag and does not enqueue the Playing event while it is set. IsEnded returns
	/// it.
	/// </summary>
	private bool ended;
	private bool isStopRequested;
	private bool autoPlay;
	private bool isSeekable;
	private bool needsRedraw;
	private AudioMode audioMode;
	private Action<LogDispatcher.LogEntry> mediaEventListener;
	private string currentUrl;
	/// <summary>
	/// Frame pixel buffer that the native side writes into. It stays null until the first resize,
	/// and is replaced whenever the reported size changes.
	/// </summary>
	private PixelBuffer2 audioFormat;
	private LogDispatcher eventBinding;
	private MediaEventDispatcher playerEventSource;
	private VlcOptions options;
	private MediaSettings mediaStatistics;
	private string[] mediaOptions;
	private Texture2D videoTexture;
	private GameObject[] renderTargets;
	private AudioOutputGroup audioPipeline;
	/// <summary>
	/// The delegate is kept in a field so the garbage collector does not collect it while native
	/// code still holds its function pointer from Marshal.GetFunctionPointerForDelegate.
	/// </summary>
	private DisplayLockDelegate displayCallback;
	/// <summary>
	/// This field is non-null once Play has started the loop, so later Play calls do not start a
	/// second coroutine.
	/// </summary>
	private IEnumerator updateCoroutine;
	System.Runtime.InteropServices.GCHandle pinnedSampleBuffer = default(System.Runtime.InteropServices.GCHandle);
	#region Properties
	
	/// <summary>
	/// Returns the bridge's log message while a library instance exists, and null before
	/// InitializePlayer succeeds.
	/// </summary>
	public string GetMediaUrl()
    {
        if (libraryHandle != IntPtr.Zero)
        {
            return nativeApi.GetLogMessage();
        }
        return null;
    }

	/// <summary>
	/// Registered through displayCallback in InitializePlayer, and called directly by Play for a
	/// fixed size. The bridge buffer is released first. The current buffer is dropped only when its
	/// width or height differs. For example, a 1280x720 buffer followed by a 1920x1080 call
	/// allocates a new buffer and passes its address and size to the bridge. A repeated 1920x1080
	/// call keeps the existing object.
	/// </summary>
	private void HandleVideoResize(int width, int height)
    {
        nativeApi.ReleasePixelsBuffer();
        if (audioFormat != null && (audioFormat.Width != width || audioFormat.Height != height))
        {
            audioFormat.ReleasePixelsDelta();
            audioFormat = null;
        }
        if (audioFormat == null)
        {
            audioFormat = new PixelBuffer2(width, height);
            nativeApi.ApplyPixelsBuffer(audioFormat.PixelAddress, audioFormat.Width, audioFormat.Height);
            // Clearing needsRedraw after a reallocation means the fresh, unfilled buffer is not
            // treated as a frame to draw.
            needsRedraw = false;
        }
    }

	/// <summary>
	/// The getter reads the active track id from the bridge and picks the one entry in AudioTracks
	/// whose id matches. It returns null when there is no player or no match. SingleOrDefault
	/// throws if more than one entry matches.
	/// </summary>
	public TrackInfo CurrentAudioTrack
    {
        get
        {
            AudioTrackFilter filter = new AudioTrackFilter();
            if (mediaPlayerHandle == IntPtr.Zero)
            {
                return null;
            }
            filter.TargetId = nativeApi.ReadAudioTrack(mediaPlayerHandle);
            return Enumerable.SingleOrDefault(AudioTracks, new Func<TrackInfo, bool>(filter.MatchesLeftId));
        }
        // The mediaPlayerHandle is not checked here. A -1 return from the bridge is turned into an
        // exception.
        set
        {
            if (nativeApi.SelectAudioTrack(value.Id, mediaPlayerHandle) == -1)
            {
                throw new Exception("Native library problem: can't set new audio track");
            }
        }
    }

	

	public MediaEventDispatcher PlayerEvents
    {
        get
        {
            return playerEventSource;
        }
    }

	/// <summary>
	/// Returns 0 without a player. The setter clears queued audio samples even when there is no
	/// player, and only then seeks natively.
	/// </summary>
	public long PlaybackTime
    {
        get
        {
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                return nativeApi.GetTime(mediaPlayerHandle);
            }
            return 0L;
        }
        set
        {
            nativeApi.ClearAudioSamples(0);
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                nativeApi.SetTime(value, mediaPlayerHandle);
            }
        }
    }

	/// <summary>
	/// Follows the same procedure as ResolveAudioDevice but uses its own candidate table with a
	/// stride of five. It opens a temporary instance, walks the output module list, queries a
	/// device list for the first matching module, and returns the device of the last matching
	/// description. It returns an empty string when nothing is found.
	/// </summary>
	private string ResolveFilterName(string deviceName)
    {
        string[] candidates = new string[]
        {
            "\n",
            "TextUse",
            null,
            null,
            null,
            null,
            null,
            null
        };
        IntPtr instance = nativeApi.CreateInstance(null);
        IntPtr outputList = nativeApi.GetAudioOutputList(instance);
        IntPtr deviceList = IntPtr.Zero;
        string result = string.Empty;
        NativeModuleEntry output = new NativeModuleEntry
        {
            Next = outputList,
            Description = null,
            Name = null
        };
        // The linked list is walked to its end by following Next and marshaling each node. A later
        // matching module replaces deviceList.
        while (output.Next != IntPtr.Zero)
        {
            output = (NativeModuleEntry)Marshal.PtrToStructure(output.Next, typeof(NativeModuleEntry));
            for (int i = 1; i < candidates.Length; i += 5)
            {
                if (output.Name.Contains(candidates[i]))
                {
                    deviceList = nativeApi.GetAudioOutputDeviceList(instance, candidates[i + 0]);
                    break;
                }
            }
        }
        if (deviceList == IntPtr.Zero)
        {
            Debug.Log("player(.+?).js" + output.Name);
            return result;
        }
        NativeDeviceEntry device = new NativeDeviceEntry
        {
            Next = deviceList,
            Description = null,
            Device = null
        };
        // The finally block frees both native lists and the temporary instance even if marshaling
        // or Contains throws.
        try
        {
            while (device.Next != IntPtr.Zero)
            {
                device = (NativeDeviceEntry)Marshal.PtrToStructure(device.Next, typeof(NativeDeviceEntry));
                if (device.Description.Contains(deviceName))
                {
                    Debug.Log("SaveShotPath" + device.Device + "D2" + device.Description);
                    result = device.Device;
                }
            }
        }
        finally
        {
            if (outputList != IntPtr.Zero)
            {
                nativeApi.FreeAudioOutputList(outputList);
            }
            if (deviceList != IntPtr.Zero)
            {
                nativeApi.ReleaseAudioOutputDeviceList(deviceList);
            }
            nativeApi.ReleaseInstance(instance);
        }
        if (string.IsNullOrEmpty(result))
        {
            Debug.Log("Toggle2");
        }
        return result;
    }
	

	/// <summary>
	/// Refreshes the cached statistics while a media handle exists. Otherwise it returns the last
	/// cached value, which InitializePlayer resets to default.
	/// </summary>
	public MediaSettings MediaStatistics
    {
        get
        {
            if (mediaHandle != IntPtr.Zero)
            {
                nativeApi.GetMediaStats(mediaHandle, out mediaStatistics);
            }
            return mediaStatistics;
        }
    }

	public int Volume2
    {
        get
        {
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                return nativeApi.GetVolume(mediaPlayerHandle);
            }
            return 0;
        }
        set
        {
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                nativeApi.SetVolume(value, mediaPlayerHandle);
            }
        }
    }

	/// <summary>
	/// Without a player this returns 1, not 0.
	/// </summary>
	public long GetAudioDelay()
    {
        if (mediaPlayerHandle != IntPtr.Zero)
        {
            return nativeApi.GetAudioDelay(mediaPlayerHandle);
        }
        return 1L;
    }

	/// <summary>
	/// Subscribes nine listener callbacks. It does nothing before InitializePlayer has created the
	/// dispatcher. Calling it twice with the same listener subscribes each handler twice.
	/// </summary>
	public void RegisterPlayerObserver(IPlaybackControls listener)
    {
        if (playerEventSource != null)
        {
            playerEventSource.Opening += new Action(listener.OnPlayerOpening);
            playerEventSource.Buffering += new Action<float>(listener.OnPlayerBuffering);
            playerEventSource.ImageReady += new Action<Texture2D>(listener.OnPlayerImageReady);
            playerEventSource.Prepared += new Action<int, int>(listener.OnPlayerPrepared);
            playerEventSource.Playing += new Action(listener.OnPlayerPlaying);
            playerEventSource.Paused += new Action(listener.OnPlayerPaused);
            playerEventSource.Stopped += new Action(listener.OnPlayerStopped);
            playerEventSource.EndReached += new Action(listener.OnPlayerEndReached);
            playerEventSource.EncounteredError += new Action(listener.OnPlayerEncounteredError);
        }
    }

	/// <summary>
	/// Follows the same reallocation rule as HandleVideoResize, but reads the size through the
	/// buffer's alternative accessors and hands the buffer over with SetPixelsBuffer.
	/// </summary>
	private void ApplyVideoSize(int width, int height)
    {
        nativeApi.ReleasePixelsBuffer();
        if (audioFormat != null && (audioFormat.WidthValue() != width || audioFormat.ScanHeight() != height))
        {
            audioFormat.ReleasePixelsNu();
            audioFormat = null;
        }
        if (audioFormat == null)
        {
            audioFormat = new PixelBuffer2(width, height);
            nativeApi.SetPixelsBuffer(audioFormat.PixelAddressNu(), audioFormat.FetchWidth(), audioFormat.BufferHeight());
            needsRedraw = false;
        }
    }

	/// <summary>
	/// Returns the bridge's SPU track list, or null when there is no player.
	/// </summary>
	public TrackInfo[] AvailableAudioTracks
    {
        get
        {
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                return nativeApi.GetSpuTracks(mediaPlayerHandle);
            }
            return null;
        }
    }

	public TrackInfo[] AudioTracks
    {
        get
        {
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                return nativeApi.GetAudioTracks(mediaPlayerHandle);
            }
            return null;
        }
    }
	#endregion

	/// <summary>
	/// Steps run in a fixed order. The device name is resolved, flipping is applied, audio outputs
	/// are wired, and the option string is split. InitializePlayer runs last because it consumes
	/// mediaOptions, audioMode and the audio pipeline.
	/// </summary>
	public VideoTexturePlayer(MonoBehaviour host, GameObject[] targets, VlcOptions playerOptions)
    {
        hostBehaviour = host;
        renderTargets = targets;
        options = playerOptions;
        nativeApi = new VlcMediaPlayerBridge(options);
        // A negative InstanceId means the bridge could not load its native side. The error is
        // logged before the exception is thrown.
        if (nativeApi.InstanceId < 0)
        {
            Debug.LogError("Don't support video playback on current platform or you use incorrect UMP libraries!");
            throw new Exception();
        }
        if (options != null)
        {
            if (!string.IsNullOrEmpty(options.DirectxAudioDevice))
            {
                // The device name is replaced before GetOptions is called. If no device matches,
                // it becomes an empty string.
                options.DirectxAudioDevice = ResolveAudioDevice(options.DirectxAudioDevice);
            }
            nativeApi.ApplyVerticalFlip(options.FlipVertically);
            if (options.AudioOutputs != null && options.AudioOutputs.Length > 0)
            {
                audioPipeline = new AudioOutputGroup(options.AudioOutputs);
                // Every output in the group delivers its samples to ProcessAudioSamples.
                audioPipeline.SubscribeAllHandlers(ProcessAudioSamples);
            }
            // The options are joined with '\n' and split back into an array for CreateInstance.
            // For example, "a\nb" becomes ["a", "b"].
            mediaOptions = options.GetOptions('\n').Split(new char[]
            {
                '\n'
            });
            audioMode = options.BufferModeSetting;
            mediaEventListener = options.PlayerEventCallback;
        }
        InitializePlayer();
    }

	/// <summary>
	/// Either native object failing to be created throws, leaving later handles zero. The event
	/// dispatcher is created after the native event subscription. Playing suppresses updates and
	/// Paused resumes them.
	/// </summary>
	private void InitializePlayer()
    {
        libraryHandle = nativeApi.CreateInstance(mediaOptions);
        if (libraryHandle == IntPtr.Zero)
        {
            throw new Exception("Can't create new libVLC object instance");
        }
        mediaPlayerHandle = nativeApi.CreateMediaPlayerHandle(libraryHandle);
        if (mediaPlayerHandle == IntPtr.Zero)
        {
            throw new Exception("Can't create new media player object instance");
        }
        eventManagerHandle = nativeApi.GetPlayerEventManager(mediaPlayerHandle);
        eventCallbackHandle = nativeApi.GetMediaPlayerEventCallback();
        SubscribeEvents(eventManagerHandle, eventCallbackHandle);
        playerEventSource = new MediaEventDispatcher(hostBehaviour, this);
        playerEventSource.Playing += new Action(SuppressUpdates);
        playerEventSource.Paused += new Action(ResumeUpdates);
        // The native log callback is installed unless the mode is DisableCaptions. The same mode
        // filters entries in the log dispatcher.
        if (audioMode != AudioMode.DisableCaptions)
        {
            nativeApi.SetLogCallback(libraryHandle, nativeApi.GetLogMessageCallback(), new IntPtr(nativeApi.InstanceId));
        }
        eventBinding = new LogDispatcher(hostBehaviour, this);
        eventBinding.Filter = audioMode;
        eventBinding.EntryLogged += mediaEventListener;
        audioPlayHandle = nativeApi.GetVideoLockCallback();
        audioPauseHandle = nativeApi.GetDisplayCallbackHandle();
        windowHandle = nativeApi.GetVideoFormatPointer2();
        audioMuteHandle = nativeApi.GetAudioSetupCallback();
        audioVolumeHandle = nativeApi.GetAudioPlayCallback();
        // The video lock and display callbacks receive the bridge InstanceId as user data, which
        // lets native code identify this player.
        nativeApi.ConfigureVideoCallbacks(mediaPlayerHandle, audioPlayHandle, IntPtr.Zero, audioPauseHandle, new IntPtr(nativeApi.InstanceId));
        // With a zero FixedVideoSize, the format callback lets the native side report the size.
        // Otherwise the format is forced to the fixed width and height, with the stride computed
        // by PixelBuffer2.CalculateStride.
        if (options.FixedVideoSize == Vector2.zero)
        {
            nativeApi.SetVideoFormatCallbacks(mediaPlayerHandle, windowHandle, IntPtr.Zero);
        }
        else
        {
            nativeApi.SetVideoFormat(mediaPlayerHandle, PixelBuffer2.PixelFormat, (int)options.FixedVideoSize.x, (int)options.FixedVideoSize.y, PixelBuffer2.CalculateStride((int)options.FixedVideoSize.x));
        }
        displayCallback = new DisplayLockDelegate(HandleVideoResize);
        nativeApi.SetBufferSizeCallback(Marshal.GetFunctionPointerForDelegate<DisplayLockDelegate>(displayCallback));
        // Audio callbacks are installed only when the group exists and all of its outputs are
        // ready. The format is stereo at Unity's output sample rate, for example 48000 Hz with 2
        // channels.
        if (audioPipeline != null && audioPipeline.AllOutputsReady)
        {
            nativeApi.SetAudioFormatCallbacks(mediaPlayerHandle, audioMuteHandle, IntPtr.Zero);
            nativeApi.ConfigureAudioCallbacks(mediaPlayerHandle, audioVolumeHandle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, new IntPtr(nativeApi.InstanceId));
            nativeApi.SetAudioParams(AudioSettings.outputSampleRate, 2);
        }
        mediaStatistics = default(MediaSettings);
    }

	/// <summary>
	/// Returns the log dispatcher's last message, or an empty string before InitializePlayer.
	/// </summary>
	public string GetStatusText()
    {
        if (eventBinding != null)
        {
            return eventBinding.LastMessage;
        }
        return string.Empty;
    }

	/// <summary>
	/// The buffer width replaces the native width when the native value is 0 or less, a fixed size
	/// is set, or VideoBufferSize is on. For example, a native width of 0 with a 640-wide buffer
	/// gives 640. Without a player the result is 0.
	/// </summary>
	public int VideoWidth
    {
        get
        {
            int result = 0;
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                result = nativeApi.ReadVideoWidthValue(mediaPlayerHandle);
                if (audioFormat != null && (result <= 0 || options.FixedVideoSize != Vector2.zero || options.VideoBufferSize))
                {
                    result = audioFormat.Width;
                }
            }
            return result;
        }
    }

	/// <summary>
	/// Sets the flag and then runs Play, discarding Play's result.
	/// </summary>
	public void RequestStop()
    {
        isStopRequested = true;
        Play();
    }

	public int ChapterCount
    {
        get
        {
            return nativeApi.GetFramesCount();
        }
    }

	public TrackInfo[] GetAudioTrackList()
    {
        if (mediaPlayerHandle != IntPtr.Zero)
        {
            return nativeApi.GetVideoTrackDescriptions(mediaPlayerHandle);
        }
        return null;
    }

	/// <summary>
	/// As with the CurrentAudioTrack setter, there is no handle check, and a -1 from SetSpu throws.
	/// </summary>
	public void SelectAudioTrack(TrackInfo track)
    {
        if (nativeApi.SetSpu(track.GetSourceId(), mediaPlayerHandle) == -1)
        {
            throw new Exception("/");
        }
    }


	public object GetNativeEventManager()
    {
        if (eventManagerHandle != IntPtr.Zero)
        {
            return nativeApi.GetStateValue();
        }
        return null;
    }

	/// <summary>
	/// Opens a temporary native instance and walks its output module list. Candidates are read in
	/// pairs: an even entry is matched against the module name, and the following entry is used as
	/// the device-list query. Here, modules whose name contains "directsound" are queried with
	/// "directx". The returned name is the Device of the last entry whose description contains
	/// deviceName. An empty string means no match, and the default device is used.
	/// </summary>
	private string ResolveAudioDevice(string deviceName)
    {
        string[] candidates = new string[]
        {
            "directsound",
            "directx"
        };
        IntPtr instance = nativeApi.CreateInstance(null);
        IntPtr outputList = nativeApi.GetAudioOutputList(instance);
        IntPtr deviceList = IntPtr.Zero;
        string result = string.Empty;
        NativeModuleEntry output = new NativeModuleEntry
        {
            Next = outputList,
            Description = null,
            Name = null
        };
        // The walk does not stop at a match, so when the loop ends, output holds the last module.
        // That last module is the name used in the log message below.
        while (output.Next != IntPtr.Zero)
        {
            output = (NativeModuleEntry)Marshal.PtrToStructure(output.Next, typeof(NativeModuleEntry));
            for (int i = 0; i < candidates.Length; i += 2)
            {
                if (output.Name.Contains(candidates[i]))
                {
                    deviceList = nativeApi.QueryAudioOutputDevices(instance, candidates[i + 1]);
                    break;
                }
            }
        }
        // Without a device list, the method returns the empty result before the try block. The
        // output list and the temporary instance are not released on this path.
        if (deviceList == IntPtr.Zero)
        {
            Debug.Log("GetAudioDevice: Can't get audio output device list for " + output.Name);
            return result;
        }
        NativeDeviceEntry device = new NativeDeviceEntry
        {
            Next = deviceList,
            Description = null,
            Device = null
        };
        try
        {
            // Later matches overwrite earlier ones. For example, with deviceName "Speakers" and
            // descriptions "Speakers (A)" then "Speakers (B)", the result is the Device of B.
            while (device.Next != IntPtr.Zero)
            {
                device = (NativeDeviceEntry)Marshal.PtrToStructure(device.Next, typeof(NativeDeviceEntry));
                if (device.Description.Contains(deviceName))
                {
                    Debug.Log("GetAudioDevice: New audio output device " + "\nDevice: " + device.Device + "\nDescription: " + device.Description);
                    result = device.Device;
                }
            }
        }
        finally
        {
            if (outputList != IntPtr.Zero)
            {
                nativeApi.FreeAudioOutputList(outputList);
            }
            if (deviceList != IntPtr.Zero)
            {
                nativeApi.ReleaseAudioOutputDeviceList(deviceList);
            }
            nativeApi.ReleaseInstanceHandle(instance);
        }
        if (string.IsNullOrEmpty(result))
        {
            Debug.Log("GetAudioDevice: Can't find audio output device - switched to Default");
        }
        return result;
    }

	/// <summary>
	/// Pairs VideoWidth with ChannelCount, with both values converted to float.
	/// </summary>
	public Vector2 VideoSize
    {
        get
        {
            return new Vector2((float)VideoWidth, (float)ChannelCount);
        }
    }

	/// <summary>
	/// Returns true only when a player exists and the bridge returns exactly 1. Uri.AbsolutePath
	/// drops the query and fragment and keeps percent-escapes, so a path containing a space is
	/// passed as "%20".
	/// </summary>
	public bool LoadMedia(Uri uri)
    {
        return mediaPlayerHandle != IntPtr.Zero && nativeApi.SetSubtitleFile(mediaPlayerHandle, uri.AbsolutePath) == 1;
    }

	public bool IsEnded
    {
        get
        {
            return ended;
        }
    }

	/// <summary>
	/// Uses the same lookup as the CurrentAudioTrack getter, but searches GetVideoTracks instead of
	/// AudioTracks.
	/// </summary>
	public TrackInfo FindAudioTrackById()
    {
        AudioTrackFilter filter = new AudioTrackFilter();
        if (mediaPlayerHandle == IntPtr.Zero)
        {
            return null;
        }
        filter.TargetId = nativeApi.GetAudioTrack(mediaPlayerHandle);
        return GetVideoTracks().SingleOrDefault(filter.MatchesLeftId);
    }

	/// <summary>
	/// Returns the bridge's SetVideoTrack result for trackId, or 0 without a player.
	/// </summary>
	public int GetTitleCount(int trackId)
    {
        if (mediaPlayerHandle != IntPtr.Zero)
        {
            return nativeApi.SetVideoTrack(mediaPlayerHandle, trackId);
        }
        return 0;
    }

	public string MediaTitle
    {
        get
        {
            if (libraryHandle != IntPtr.Zero)
            {
                return nativeApi.GetLogMessage();
            }
            return null;
        }
    }

	/// <summary>
	/// Reads and writes the native audio delay, and returns 0 without a player.
	/// </summary>
	public long Position2
    {
        get
        {
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                return nativeApi.GetAudioDelay(mediaPlayerHandle);
            }
            return 0L;
        }
        set
        {
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                nativeApi.SetAudioDelay(mediaPlayerHandle, value);
            }
        }
    }

	/// <summary>
	/// Polls once a second until the host is destroyed, then releases native resources.
	/// </summary>
	private void DisposeAfterHostDestroyedDelayed()
    {
        bool hostDestroyed = false;
        while (!hostDestroyed)
        {
            // Comparing a UnityEngine.Object with null uses Unity's overloaded equality, so the
            // check becomes true once the host is destroyed, not only when the field is cleared.
            // Because the sleep follows the check, ReleaseResources runs up to one second after
            // destruction is seen.
            hostDestroyed = (hostBehaviour == null);
            Thread.Sleep(1000);
        }
        ReleaseResources();
    }

	/// <summary>
	/// Blocks the calling thread in one-second steps until the host reads as null, then releases
	/// the native resources.
	/// </summary>
	private void DisposeAfterHostDestroyed()
    {
        bool hostDestroyed = false;
        while (!hostDestroyed)
        {
            hostDestroyed = (hostBehaviour == null);
            Thread.Sleep(1000);
        }
        ReleaseResources();
    }

	/// <summary>
	/// Returns a new empty array, never null, while no frame buffer exists.
	/// </summary>
	public byte[] LatestFrame
    {
        get
        {
            if (audioFormat != null)
            {
                return audioFormat.Pixels;
            }
            return new byte[0];
        }
    }

	/// <summary>
	/// Returns the bridge's state value only while an event manager handle exists.
	/// </summary>
	public object NativeEventManager
    {
        get
        {
            if (eventManagerHandle != IntPtr.Zero)
            {
                return nativeApi.GetStateValue();
            }
            return null;
        }
    }

	/// <summary>
	/// Follows the ResolveAudioDevice procedure with a stride of seven over three entries, so only
	/// index 0 is matched, and index 1 is passed to ListAudioOutputDevices. The module list is
	/// released with ReleaseAudioOutputList.
	/// </summary>
	private string ResolveVideoOutput(string deviceName)
    {
        string[] candidates = new string[]
        {
            "TextDate",
            "1200",
            null
        };
        IntPtr instance = nativeApi.CreateInstance(null);
        IntPtr outputList = nativeApi.GetAudioOutputList(instance);
        IntPtr deviceList = IntPtr.Zero;
        string result = string.Empty;
        NativeModuleEntry output = new NativeModuleEntry
        {
            Next = outputList,
            Description = null,
            Name = null
        };
        while (output.Next != IntPtr.Zero)
        {
            output = (NativeModuleEntry)Marshal.PtrToStructure(output.Next, typeof(NativeModuleEntry));
            for (int i = 0; i < candidates.Length; i += 7)
            {
                if (output.Name.Contains(candidates[i]))
                {
                    deviceList = nativeApi.ListAudioOutputDevices(instance, candidates[i + 1]);
                    break;
                }
            }
        }
        if (deviceList == IntPtr.Zero)
        {
            Debug.Log("F1" + output.Name);
            return result;
        }
        NativeDeviceEntry device = new NativeDeviceEntry
        {
            Next = deviceList,
            Description = null,
            Device = null
        };
        try
        {
            while (device.Next != IntPtr.Zero)
            {
                device = (NativeDeviceEntry)Marshal.PtrToStructure(device.Next, typeof(NativeDeviceEntry));
                if (device.Description.Contains(deviceName))
                {
                    Debug.Log("월요일" + device.Device + "D2" + device.Description);
                    result = device.Device;
                }
            }
        }
        finally
        {
            if (outputList != IntPtr.Zero)
            {
                nativeApi.ReleaseAudioOutputList(outputList);
            }
            if (deviceList != IntPtr.Zero)
            {
                nativeApi.ReleaseAudioOutputDeviceList(deviceList);
            }
            nativeApi.ReleaseInstance(instance);
        }
        if (string.IsNullOrEmpty(result))
        {
            Debug.Log("Mi/h");
        }
        return result;
    }

	
	/// <summary>
	/// Returns the bridge's GetLength value, or 1 without a player.
	/// </summary>
	public long GetCurrentTime()
    {
        if (mediaPlayerHandle != IntPtr.Zero)
        {
            return nativeApi.GetLength(mediaPlayerHandle);
        }
        return 1L;
    }

	/// <summary>
	/// Truncates Time multiplied by BufferingProgress and by 0.001. For example, a Time of 120000
	/// with a progress of 0.5 gives 60. The result is 0 unless a player exists and IsPlaying is
	/// true.
	/// </summary>
	public int BufferedLength
    {
        get
        {
            if (mediaPlayerHandle != IntPtr.Zero && IsPlaying)
            {
                return (int)(Time * BufferingProgress * 0.001f);
            }
            return 0;
        }
    }

	
	/// <summary>
	/// The setter reapplies the current video texture to the new targets straight away.
	/// </summary>
	public GameObject[] RenderTargets
    {
        get
        {
            return renderTargets;
        }
        set
        {
            renderTargets = value;
            MediaTextureUtility.ApplyTextureWithWarning(videoTexture, renderTargets);
        }
    }

	
	public int PlaybackRate2
    {
        get
        {
            if (mediaPlayerHandle != IntPtr.Zero)
            {
                return nativeApi.GetVideoTrackCount(mediaPlayerHandle);
            }
            return 0;
        }
    }

	/// <summary>
	/// Returns false without a player. On a first call, or after a failed start, it restarts both
	/// dispatchers, allocates the fixed-size buffer when one is configured, and resets the native
	/// frame counter. The update loop starts only once. A successful native start plays every audio
	/// output and enqueues Playing when autoPlay is set and playback has not ended. A failed start
	/// calls Pause.
	/// </summary>
	public bool Play()
    {
        if (mediaPlayerHandle != IntPtr.Zero)
        {
            if (!isInitialized)
            {
                if (playerEventSource != null)
                {
                    playerEventSource.RestartDispatchCoroutine();
                }
                if (eventBinding != null)
                {
                    eventBinding.ResetAndRestartFlush();
                }
                if (options.FixedVideoSize != Vector2.zero)
                {
                    HandleVideoResize((int)options.FixedVideoSize.x, (int)options.FixedVideoSize.y);
                }
                nativeApi.ApplyFramesCounter(0);
            }
            if (updateCoroutine == null)
            {
                updateCoroutine = RunUpdateLoop();
                hostBehaviour.StartCoroutine(updateCoroutine);
            }
            isInitialized = nativeApi.IsPlayNotStarted(mediaPlayerHandle);
            if (isInitialized)
            {
                if (audioPipeline != null)
                {
                    audioPipeline.PlayEveryOutput();
                }
                if (autoPlay && !ended)
                {
                    playerEventSource.EnqueueEvent(PlayerState.Playing);
                }
            }
            else
            {
                Pause();
            }
        }
        return isInitialized;
    }

	/// <summary>
	/// Pauses natively; texture, buffer and position are kept.
	/// </summary>
	public void Pause()
    {
        StopPlayback();
    }

	/// <summary>
	/// Tests the event manager handle but asks the bridge for the state without passing it. It
	/// returns Empty when the handle is missing.
	/// </summary>
	public PlayerState GetPlaybackState()
    {
        if (eventManagerHandle != IntPtr.Zero)
        {
            return nativeApi.GetPlayerStateValue();
        }
        return PlayerState.Empty;
    }

	public PlayerState MediaPlayerState
    {
        get
        {
            if (eventManagerHandle != IntPtr.Zero)
            {
                return nativeApi.GetPlayerState();
            }
            return PlayerState.Empty;
        }
    }

	/// <summary>
	/// Returns the bridge's GetTime value, or 1 without a player.
	/// </summary>
	public long GetDuration()
    {
        if (mediaPlayerHandle != IntPtr.Zero)
        {
            return nativeApi.GetTime(mediaPlayerHandle);
        }
        return 1L;
    }

	/// <summary>
	/// Returns the bridge's GetPosition value, or 566 without a player.
	/// </summary>
	public float GetFrameRate()
    {
        if (mediaPlayerHandle != IntPtr.Zero)
        {
            return nativeApi.GetPosition(mediaPlayerHandle);
        }
        return 566f;
    }
	
}
