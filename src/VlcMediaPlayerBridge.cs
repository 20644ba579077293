/*
 * Connects managed player code to two native layers: the libvlc C API and the UniversalMediaPlayer
 * plugin. libvlc functions are obtained through NativeFunctionResolver from the libvlc_ptr handle
 * on each call. Plugin functions come either from static DllImport entries or from delegates
 * resolved against the UMP_libvlc handle, and each plugin method picks one by testing
 * UMPSettings.RuntimePlatform. The constructor has to run first: it loads the libraries, registers
 * a managed log callback and gets PlayerId from the plugin's init call. libvlc methods take an
 * instance, media or player handle from the caller, while plugin methods pass the stored PlayerId
 * instead. Many public methods are aliases that make the same native call under different names,
 * and native lists are copied into managed arrays before being returned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UMP;
using static UMP.AudioOutput;
using UnityEngine;

/// <summary>
/// Implements the player control, track, surface and audio interfaces over native handles and
/// declares only four fields of its own: PlayerId, the log delegate and the two library handles.
/// </summary>
internal class VlcMediaPlayerBridge : MediaPlayerBase, IPlayerControl, IPlayerTracks, IPlayerSurface, IPlayerAudio {
    /// <summary>
    /// Id returned by the plugin's init call in the constructor. It is passed to each plugin
    /// function that takes a player id, so the plugin can select this player's buffers, counters
    /// and state.
    /// </summary>
    private int PlayerId;
    /// <summary>
    /// Holds the delegate whose function pointer is handed to the plugin in the constructor.
    /// Keeping it in a field keeps it reachable; if the garbage collector reclaimed the delegate,
    /// native code would be left calling through a dangling function pointer.
    /// </summary>
    private LogCallbackDelegate m_logMessageCallback;

    /// <summary>
    /// Static imports of plugin exports. A method uses these on every platform for which its
    /// RuntimePlatform test does not send the call through UMP_libvlc.
    /// </summary>
    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetFramesCounter")]
    private static extern int UMPNativeGetFramesCounter(int playerId);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetPixelsBuffer")]
    private static extern IntPtr UMPNativeGetPixelsBuffer(int playerId);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetLogMessageCallback")]
    private static extern IntPtr UMPNativeGetLogMessageCallback();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeSetPixelsBuffer")]
    private static extern void UMPNativeSetPixelsBuffer(int playerId, IntPtr pixelsBuffer, int width, int height);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeSetPixelsVerticalFlip")]
    private static extern int UMPNativeSetPixelsVerticalFlip(int playerId, bool value);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetVideoLockCallback")]
    private static extern IntPtr UMPNativeGetVideoLockCallback();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetStateLongValue")]
    private static extern long UMPNativeGetStateLongValue(int playerId);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeSetBufferSizeCallback")]
    private static extern void UMPNativeSetBufferSizeCallback(int playerId, IntPtr callback);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetAudioSetupCallback")]
    private static extern IntPtr UMPNativeGetAudioSetupCallback();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetLogLevel")]
    private static extern int UMPNativeGetLogLevel(int playerId);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetVideoDisplayCallback")]
    private static extern IntPtr UMPNativeGetVideoDisplayCallback();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetVideoFormatCallback")]
    private static extern IntPtr UMPNativeGetVideoFormatCallback();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetStateStringValue")]
    private static extern IntPtr UMPNativeGetStateStringValue(int playerId);

    /// <summary>
    /// Declared internal so code outside this class can call it with a player id; no method here
    /// wraps it.
    /// </summary>
    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeDirectRender")]
    internal static extern void UMPNativeDirectRender(int playerId);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetStateFloatValue")]
    private static extern float UMPNativeGetStateFloatValue(int playerId);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeInit")]
    private static extern int UMPNativeInit();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeUpdateFramesCounter")]
    private static extern void UMPNativeUpdateFramesCounter(int playerId, int value);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetUnityRenderCallback")]
    private static extern IntPtr UMPNativeGetUnityRenderCallback();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeSetTexture")]
    private static extern void UMPNativeSetTexture(int playerId, IntPtr value);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetAudioPlayCallback")]
    private static extern IntPtr UMPNativeGetAudioPlayCallback();
    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetVideoCleanupCallback")]
    private static extern IntPtr UMPNativeGetVideoCleanupCallback();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeClearAudioSamples")]
    internal static extern bool UMPNativeClearAudioSamples(int playerId, int index);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeUpdateIndex")]
    private static extern void UMPNativeUpdateIndex(int playerId);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeMediaPlayerEventCallback")]
    private static extern IntPtr UMPNativeMediaPlayerEventCallback();

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetAudioSamples")]
    internal static extern int UMPNativeGetAudioSamples(int playerId, IntPtr buffer, int length, AudioSampleFormat format);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeSetAudioParams")]
    internal static extern void UMPNativeSetAudioParams(int playerId, int newFrequency, int newNbChannels);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativePixelsBufferRelease")]
    private static extern void UMPNativePixelsBufferRelease(int playerId);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetState")]
    private static extern int UMPNativeGetState(int playerId);

    /// <summary>
    /// With the default ANSI character set of DllImport, the char argument is marshaled as a single
    /// byte.
    /// </summary>
    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetAudioParams")]
    internal static extern IntPtr UMPNativeGetAudioParams(int playerId, char param);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeSetUnityLogMessageCallback")]
    private static extern void UMPNativeSetUnityLogMessageCallback(IntPtr logMessageCallback);

    [DllImport("UniversalMediaPlayer", EntryPoint = "UMPNativeGetLogMessage")]
    private static extern IntPtr UMPNativeGetLogMessage(int playerId);

    /// <summary>
    /// Returns the plugin's video format callback pointer. On Android it is read through a
    /// UMP_libvlc lookup, and elsewhere through the static import.
    /// </summary>
    public IntPtr GetVideoFormatPointer() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Android) {
            return NativeFunctionResolver.LibLoadFunctionPointer<VideoFormatCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetVideoFormatCallback();
    }

    /// <summary>
    /// The player argument is unboxed with (IntPtr), so it must be a boxed IntPtr handle: any other
    /// type throws InvalidCastException, and null throws NullReferenceException. The same rule
    /// holds for every method here that takes object player. The libvlc result (0 on success, -1 on
    /// error) is returned unchanged. SelectAudioTrack and ChooseAudioTrack make the same call.
    /// </summary>
    public int SetAudioTrack(int track, object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetAudioTrackDelegate>(libvlc_ptr)((IntPtr)player, track);
    }

    /// <summary>
    /// Releases the native player handle through libvlc; callers must not use the handle
    /// afterwards. DisposePlayer makes the same call.
    /// </summary>
    public void ReleasePlayer(object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleasePlayerDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Passes the instance, native callback pointer and user data straight to libvlc_log_set.
    /// RegisterLogCallback is an identical entry point.
    /// </summary>
    public void SetLogCallback(IntPtr instance, IntPtr callback, IntPtr data) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetLogCallbackDelegate>(libvlc_ptr)(instance, callback, data);
    }

    /// <summary>
    /// Drops the caller's reference to a libvlc media handle; the handle must not be used after
    /// this call.
    /// </summary>
    public void ReleaseMedia(IntPtr media) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleaseMediaDelegate>(libvlc_ptr)(media);
    }

    /// <summary>
    /// Returns the plugin's pixel buffer pointer for this PlayerId. On Linux it comes from a
    /// UMP_libvlc lookup, and otherwise from the static import.
    /// </summary>
    public IntPtr GetPixelsBuffer() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetPixelsBufferDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetPixelsBuffer(PlayerId);
    }

    /// <summary>
    /// Asks the plugin to advance its index for this PlayerId, choosing the Linux UMP_libvlc lookup
    /// or the static import.
    /// </summary>
    public void UpdateIndex() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<UpdateIndexDelegate>(UMP_libvlc)(PlayerId);
        }
        else {
            UMPNativeUpdateIndex(PlayerId);
        }
    }

    /// <summary>
    /// libvlc fills the stats struct through the out parameter, and its int result is discarded, so
    /// a failed call cannot be told apart here. ReadMediaStats makes the same call.
    /// </summary>
    public void GetMediaStats(IntPtr media, out MediaSettings stats) {
        NativeFunctionResolver.LibLoadFunctionPointer<MediaStatsDelegate>(libvlc_ptr)(media, out stats);
    }

    /// <summary>
    /// Releases a libvlc instance handle. DisposeInstance and ReleaseInstanceHandle make the same
    /// call.
    /// </summary>
    public void ReleaseInstance(IntPtr instance) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleaseInstanceDelegate>(libvlc_ptr)(instance);
    }

    /// <summary>
    /// Probes the plugin's state value as float, then long, then string, and falls through whenever
    /// a value is negative. Example: float -1 gives the long read; if that is 42, a boxed long 42
    /// is returned. If the long is also negative, the string read is returned, and that is null
    /// when the plugin gives a zero pointer. Callers must check the runtime type of the result.
    /// </summary>
    public object GetStateValue() {
        object port = GetStateFloatValue();
        if ((float) port < 0f) {
            port = GetStateLongValue();
            if ((long) port < 0L) {
                port = GetStateStringValue();
            }
        }
        return port;
    }

    /// <summary>
    /// Returns the current subtitle id from libvlc unchanged. ReadSpu is identical.
    /// </summary>
    public int GetSpu(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetSpuDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Returns the head of a native device list for the named audio output module. The caller owns
    /// it and frees it with ReleaseAudioOutputDeviceList. ListAudioOutputDevices and
    /// QueryAudioOutputDevices are identical.
    /// </summary>
    public IntPtr GetAudioOutputDeviceList(IntPtr player, string audioOutput) {
        return NativeFunctionResolver.LibLoadFunctionPointer<AudioOutputDeviceListDelegate>(libvlc_ptr)(player, audioOutput);
    }

    /// <summary>
    /// Hands the plugin a pixel buffer and its size for this PlayerId. The lookup branch is taken
    /// on Android here, whereas ApplyPixelsBuffer takes it on Linux.
    /// </summary>
    public void SetPixelsBuffer(IntPtr pixelsBuffer, int width, int height) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Android) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetPixelsBufferDelegate>(UMP_libvlc)(PlayerId, pixelsBuffer, width, height);
        }
        else {
            UMPNativeSetPixelsBuffer(PlayerId, pixelsBuffer, width, height);
        }
    }

    /// <summary>
    /// Returns the head of libvlc's video track description list without walking it. The caller
    /// owns the list and frees it with ReleaseTrackDescriptionList.
    /// </summary>
    public IntPtr GetVideoTrackDescription(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<VideoTrackDescriptionDelegate>(libvlc_ptr)(player);
    }

    /// <summary>
    /// Returns the plugin's video cleanup callback pointer, through the Linux lookup or the static
    /// import.
    /// </summary>
    public IntPtr GetVideoCleanupCallback() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<VideoCleanupCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetVideoCleanupCallback();
    }

    /// <summary>
    /// Returns the plugin's video lock callback pointer, through the Linux lookup or the static
    /// import.
    /// </summary>
    public IntPtr GetVideoLockCallback() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<VideoLockCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetVideoLockCallback();
    }

    /// <summary>
    /// Reads the audio track count, then walks the linked description list node by node. The loop
    /// runs count times and skips iterations once a node's Next is zero, so the result has at most
    /// count entries. Example: count 3 with only two nodes gives two entries.
    /// </summary>
    public TrackInfo[] GetAudioTracks(object player) {
        List<TrackInfo> lst = new List<TrackInfo>();
        int trackCount = NativeFunctionResolver.LibLoadFunctionPointer<AudioTrackCountDelegate>(libvlc_ptr)((IntPtr)player);
        IntPtr next = NativeFunctionResolver.LibLoadFunctionPointer<GetAudioTrackDescriptionDelegate>(libvlc_ptr)((IntPtr)player);
        for (int i = 0; i < trackCount; ++i) {
            if (next != IntPtr.Zero) {
                // PtrToStructure copies the native node into a managed struct before its Id, Name
                // and Next are read.
                var deo = (NativeTrackNode)Marshal.PtrToStructure(next, typeof(NativeTrackNode));
                lst.Add(new TrackInfo(deo.Id, deo.Name));
                next = deo.Next;
            }
        }
        return lst.ToArray();
    }

    /// <summary>
    /// Returns the plugin render callback pointer. The lookup branch is taken on Android, otherwise
    /// the static import.
    /// </summary>
    public IntPtr GetUnityRenderCallback() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Android) {
            return NativeFunctionResolver.LibLoadFunctionPointer<UnityRenderCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetUnityRenderCallback();
    }

    /// <summary>
    /// The option string is marshaled as an ANSI C string for libvlc_media_add_option.
    /// AppendMediaOption is identical.
    /// </summary>
    public void AddMediaOption(IntPtr media, string option) {
        NativeFunctionResolver.LibLoadFunctionPointer<AddMediaOptionDelegate>(libvlc_ptr)(media, option);
    }

    /// <summary>
    /// Registers a native callback for one event type on an event manager and returns libvlc's
    /// result, 0 on success. AttachEventHandler and RegisterEventAttach make the same call.
    /// </summary>
    public int AttachEvent(IntPtr eventManager, MediaPlayerEventType eventType, IntPtr callback, IntPtr userData) {
        return NativeFunctionResolver.LibLoadFunctionPointer<AttachEventDelegate>(libvlc_ptr)(eventManager, eventType, callback, userData);
    }

    /// <summary>
    /// Frees a device list obtained from one of the device list methods.
    /// </summary>
    public void ReleaseAudioOutputDeviceList(IntPtr deviceList) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleaseAudioOutputDeviceListDelegate>(libvlc_ptr)(deviceList);
    }

    /// <summary>
    /// Asks libvlc for the size of video number 1 and returns its height. The int result of the
    /// size call is discarded, and the uint is cast to int.
    /// </summary>
    public int GetVideoHeight(object player) {
        uint width = 1;
        uint height = 0;
        NativeFunctionResolver.LibLoadFunctionPointer<GetVideoSizeDelegate>(libvlc_ptr)((IntPtr)player, 1, out width, out height);
        return (int)height;
    }

    /// <summary>
    /// Returns the plugin's log message callback pointer, through the Linux lookup or the static
    /// import.
    /// </summary>
    public IntPtr GetLogMessageCallback() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<LogMessageCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetLogMessageCallback();
    }

    /// <summary>
    /// Returns the constant 362 whatever the player argument is; no native call is made.
    /// </summary>
    public float GetDefaultFloatValue(object player) {
        return 362f;
    }

    /// <summary>
    /// Returns the display callback pointer. The lookup branch runs only when RuntimePlatform is
    /// PlatformKind.None; every other case uses the static import.
    /// </summary>
    public IntPtr GetVideoDisplayCallback() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.None) {
            return NativeFunctionResolver.LibLoadFunctionPointer<VideoDisplayCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetVideoDisplayCallback();
    }

    public int AttachEventHandler(IntPtr eventManager, MediaPlayerEventType eventType, IntPtr callback, IntPtr userData) {
        return NativeFunctionResolver.LibLoadFunctionPointer<AttachEventDelegate>(libvlc_ptr)(eventManager, eventType, callback, userData);
    }

    /// <summary>
    /// Passes a playback position to libvlc, which treats it as a fraction of the media length.
    /// ApplyPosition is identical.
    /// </summary>
    public void SetPosition(float position, object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetPositionDelegate>(libvlc_ptr)((IntPtr)player, position);
    }

    /// <summary>
    /// Registers native audio format setup and cleanup callbacks on the player.
    /// </summary>
    public void SetAudioFormatCallbacks(IntPtr player, IntPtr setup, IntPtr cleanup) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetAudioFormatCallbacksDelegate>(libvlc_ptr)(player, setup, cleanup);
    }

    /// <summary>
    /// Removes the log callback set on the instance by SetLogCallback or RegisterLogCallback.
    /// </summary>
    public void UnsetLogCallback(IntPtr instance) {
        NativeFunctionResolver.LibLoadFunctionPointer<UnsetLogCallbackDelegate>(libvlc_ptr)(instance);
    }

    /// <summary>
    /// Asks libvlc for the size of video number 0 and returns its width cast to int. The call's int
    /// result is discarded.
    /// </summary>
    public int GetVideoWidth(object player) {
        uint width = 0;
        uint height = 0;
        NativeFunctionResolver.LibLoadFunctionPointer<GetVideoSizeDelegate>(libvlc_ptr)((IntPtr)player, 0, out width, out height);
        return (int)width;
    }

    /// <summary>
    /// Passes the play, pause, resume, flush and drain callback pointers to libvlc; libvlc hands
    /// opaque back to each callback. ConfigureAudioCallbacks and ApplyAudioCallbacks are identical.
    /// </summary>
    public void SetAudioCallbacks(IntPtr player, IntPtr play, IntPtr pause, IntPtr resume, IntPtr flush, IntPtr drain, IntPtr opaque) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetAudioCallbacksDelegate>(libvlc_ptr)(player, play, pause, resume, flush, drain, opaque);
    }

    /// <summary>
    /// Returns libvlc's playback rate, where 1 is normal speed. ReadPlaybackRate and
    /// GetPlaybackRateValue are identical.
    /// </summary>
    public float GetPlaybackRate(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetRateDelegate>(libvlc_ptr)((IntPtr)player);
    }

    public void ConfigureAudioCallbacks(IntPtr player, IntPtr play, IntPtr pause, IntPtr resume, IntPtr flush, IntPtr drain, IntPtr opaque) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetAudioCallbacksDelegate>(libvlc_ptr)(player, play, pause, resume, flush, drain, opaque);
    }

    /// <summary>
    /// Creates a libvlc media handle from an ANSI-marshaled location string. The caller owns the
    /// result and releases it with ReleaseMedia. OpenMediaLocation is identical.
    /// </summary>
    public IntPtr CreateMediaFromLocation(IntPtr instance, string location) {
        return NativeFunctionResolver.LibLoadFunctionPointer<CreateMediaFromLocationDelegate>(libvlc_ptr)(instance, location);
    }

    /// <summary>
    /// Selects an output device by module and device id; both strings are marshaled as ANSI.
    /// </summary>
    public void SetAudioOutputDevice(IntPtr player, string module, string deviceId) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetAudioOutputDeviceDelegate>(libvlc_ptr)(player, module, deviceId);
    }

    /// <summary>
    /// Width, height and pitch are cast from int to uint before the call, so a negative value
    /// wraps. Example: -1 becomes 4294967295. ApplyVideoFormat is identical.
    /// </summary>
    public void SetVideoFormat(IntPtr player, string chroma, int width, int height, int pitch) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetVideoFormatDelegate>(libvlc_ptr)(player, chroma, (uint)width, (uint)height, (uint)pitch);
    }

    public IntPtr ReadVideoTrackDescription(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<VideoTrackDescriptionDelegate>(libvlc_ptr)(player);
    }

    /// <summary>
    /// Returns the player's libvlc event manager, the handle that the attach and detach methods
    /// expect. GetPlayerEventManager is identical.
    /// </summary>
    public IntPtr GetEventManager(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetEventManagerDelegate>(libvlc_ptr)(player);
    }

    /// <summary>
    /// Reads the plugin's frame counter for this PlayerId through the Linux lookup or the static
    /// import. GetFramesCount is identical.
    /// </summary>
    public int GetFramesCounter() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetFramesCounterDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetFramesCounter(PlayerId);
    }

    /// <summary>
    /// Long probe used by GetStateValue and ReadStateValue, routed like the other Linux plugin
    /// calls.
    /// </summary>
    private long GetStateLongValue() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetStateLongDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetStateLongValue(PlayerId);
    }

    public void RegisterLogCallback(IntPtr instance, IntPtr callback, IntPtr data) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetLogCallbackDelegate>(libvlc_ptr)(instance, callback, data);
    }

    /// <summary>
    /// Asks the plugin to clear audio samples at the given index for this PlayerId and returns its
    /// bool result.
    /// </summary>
    public bool ClearAudioSamples(int index) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<ClearAudioSamplesDelegate>(UMP_libvlc)(PlayerId, index);
        }
        return UMPNativeClearAudioSamples(PlayerId, index);
    }

    /// <summary>
    /// Returns libvlc's audio delay in microseconds.
    /// </summary>
    public long GetAudioDelay(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetAudioDelayDelegate>(libvlc_ptr)(player);
    }

    /// <summary>
    /// Returns the log message callback pointer. The lookup branch is taken on IPhone, otherwise
    /// the static import.
    /// </summary>
    public IntPtr GetLogCallbackHandle() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.IPhone) {
            return NativeFunctionResolver.LibLoadFunctionPointer<LogMessageCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetLogMessageCallback();
    }

    public void ReadMediaStats(IntPtr media, out MediaSettings stats) {
        NativeFunctionResolver.LibLoadFunctionPointer<MediaStatsDelegate>(libvlc_ptr)(media, out stats);
    }

    /// <summary>
    /// Always returns 0 without a native call; GetNoOpCount behaves the same way.
    /// </summary>
    public int GetNoOpInt(object player) {
        return 0;
    }

    /// <summary>
    /// Builds subtitle entries the same way GetAudioTracks builds audio entries: the count bounds
    /// the loop, and a zero Next ends reading early.
    /// </summary>
    public TrackInfo[] GetSpuTracks(object player) {
        List<TrackInfo> lst = new List<TrackInfo>();
        int spuCount = NativeFunctionResolver.LibLoadFunctionPointer<SpuCountDelegate>(libvlc_ptr)((IntPtr)player);
        IntPtr next = NativeFunctionResolver.LibLoadFunctionPointer<SpuDescriptionDelegate>(libvlc_ptr)((IntPtr)player);
        for (int i = 0; i < spuCount; ++i) {
            if (next != IntPtr.Zero) {
                var deo = (NativeTrackNode)Marshal.PtrToStructure(next, typeof(NativeTrackNode));
                lst.Add(new TrackInfo(deo.Id, deo.Name));
                next = deo.Next;
            }
        }
        return lst.ToArray();
    }

    public int GetFramesCount() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetFramesCounterDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetFramesCounter(PlayerId);
    }

    /// <summary>
    /// Returns the plugin log level for this PlayerId. The lookup branch is taken only for
    /// PlatformKind.None; ReadLogLevel and GetLogLevelValue test for Linux instead.
    /// </summary>
    public int GetLogLevel() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.None) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetLogLevelDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetLogLevel(PlayerId);
    }

    /// <summary>
    /// Returns libvlc's video scale factor, where 0 means the video is scaled to fit its output.
    /// </summary>
    public float GetVideoScale(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetScaleDelegate>(libvlc_ptr)(player);
    }

    /// <summary>
    /// Returns the plugin's media player event callback pointer, which can be given to AttachEvent.
    /// </summary>
    public IntPtr GetMediaPlayerEventCallback() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<MediaPlayerEventCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeMediaPlayerEventCallback();
    }

    /// <summary>
    /// Seeks to a time in milliseconds.
    /// </summary>
    public void SetTime(long time, object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetTimeDelegate>(libvlc_ptr)((IntPtr)player, time);
    }

    /// <summary>
    /// Selects a subtitle track by id and returns libvlc's result, 0 on success.
    /// </summary>
    public int SetSpu(int spu, object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetSpuDelegate>(libvlc_ptr)((IntPtr)player, spu);
    }

    public long GetTime(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetTimeDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Same frame counter read as GetFramesCounter, but the lookup branch is taken on IPhone.
    /// </summary>
    public int QueryFramesCounter() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.IPhone) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetFramesCounterDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetFramesCounter(PlayerId);
    }

    /// <summary>
    /// Asks the plugin for the audio parameter named by param and copies the returned ANSI text
    /// into a managed string.
    /// </summary>
    public string GetAudioParamsString(char param) {
        IntPtr p = IntPtr.Zero;
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            p = NativeFunctionResolver.LibLoadFunctionPointer<GetAudioParamsDelegate>(UMP_libvlc)(PlayerId, param);
        }
        else {
            p = UMPNativeGetAudioParams(PlayerId, param);
        }
        // A zero pointer from the plugin becomes null rather than an empty string.
        return (p != IntPtr.Zero ? Marshal.PtrToStringAnsi(p) : null);
    }

    /// <summary>
    /// The float returned by the native delegate is discarded. ApplyVideoScale is identical.
    /// </summary>
    public void SetVideoScale(IntPtr player, float scale) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetScaleDelegate>(libvlc_ptr)(player, scale);
    }

    /// <summary>
    /// Exposes the PlayerId obtained at construction.
    /// </summary>
    public int InstanceId {
        get {
            return PlayerId;
        }
    }

    public int SelectAudioTrack(int track, object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetAudioTrackDelegate>(libvlc_ptr)((IntPtr)player, track);
    }

    public void ReleaseAudioOutputList(IntPtr outputList) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleaseAudioOutputListDelegate>(libvlc_ptr)(outputList);
    }

    /// <summary>
    /// Always returns 0 without a native call.
    /// </summary>
    public float GetZeroFloat(object player) {
        return 0f;
    }

    /// <summary>
    /// Returns the constant 978 without a native call.
    /// </summary>
    public float GetFixedFloatValue(object player) {
        return 978f;
    }

    /// <summary>
    /// Reads the plugin's pending log message for this PlayerId; null when the plugin returns a
    /// zero pointer.
    /// </summary>
    public string GetLogMessage() {
        IntPtr p = IntPtr.Zero;
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            p = NativeFunctionResolver.LibLoadFunctionPointer<GetLogMessageDelegate>(UMP_libvlc)(PlayerId);
        }
        else {
            p = UMPNativeGetLogMessage(PlayerId);
        }
        return (p != IntPtr.Zero ? Marshal.PtrToStringAnsi(p) : null);
    }

    /// <summary>
    /// Returns the plugin's state code. The lookup branch is taken on IPhone, otherwise the static
    /// import.
    /// </summary>
    public int GetState() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.IPhone) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetStateDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetState(PlayerId);
    }

    /// <summary>
    /// True only when libvlc_media_player_will_play returns exactly 1.
    /// </summary>
    public bool IsWillPlay(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<WillPlayDelegate>(libvlc_ptr)((IntPtr)player) == 1;
    }

    /// <summary>
    /// True only for 0, so a value other than 0 or 1 makes both this and IsWillPlay false.
    /// </summary>
    public bool IsNotWillPlay(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<WillPlayDelegate>(libvlc_ptr)((IntPtr)player) == 0;
    }

    public void ApplyVideoFormat(IntPtr player, string chroma, int width, int height, int pitch) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetVideoFormatDelegate>(libvlc_ptr)(player, chroma, (uint)width, (uint)height, (uint)pitch);
    }

    /// <summary>
    /// Creates a new libvlc player on the instance. CreateMediaPlayerHandle and
    /// CreatePlayerFromInstance are identical.
    /// </summary>
    public IntPtr CreatePlayer(IntPtr instance) {
        return NativeFunctionResolver.LibLoadFunctionPointer<CreatePlayerDelegate>(libvlc_ptr)(instance);
    }

    public int GetNoOpCount(object player) {
        return 0;
    }

    /// <summary>
    /// Registers the managed log callback with the plugin and is called by the constructor. On
    /// Linux the pointer goes through UMP_libvlc, which therefore has to be loaded before this
    /// runs.
    /// </summary>
    public void SetUnityLogMessageCallback(IntPtr callback) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetUnityLogCallbackDelegate>(UMP_libvlc)(callback);
        }
        else {
            UMPNativeSetUnityLogMessageCallback(callback);
        }
    }

    /// <summary>
    /// Render callback getter whose lookup branch is taken on IPhone.
    /// </summary>
    public IntPtr GetRenderCallbackOnPlatform() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.IPhone) {
            return NativeFunctionResolver.LibLoadFunctionPointer<UnityRenderCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetUnityRenderCallback();
    }

    /// <summary>
    /// Returns libvlc's video track count. CountVideoTracks is identical.
    /// </summary>
    public int GetVideoTrackCount(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetVideoTrackCountDelegate>(libvlc_ptr)(player);
    }

    public float ReadPlaybackRate(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetRateDelegate>(libvlc_ptr)((IntPtr)player);
    }

    public void AppendMediaOption(IntPtr media, string option) {
        NativeFunctionResolver.LibLoadFunctionPointer<AddMediaOptionDelegate>(libvlc_ptr)(media, option);
    }

    /// <summary>
    /// Takes the same arguments that were used to attach, and the int result of the detach call is
    /// discarded. DetachEventHandler is identical.
    /// </summary>
    public void DetachEvent(IntPtr eventManager, MediaPlayerEventType eventType, IntPtr callback, IntPtr userData) {
        NativeFunctionResolver.LibLoadFunctionPointer<DetachEventDelegate>(libvlc_ptr)(eventManager, eventType, callback, userData);
    }

    /// <summary>
    /// Video format callback getter whose lookup branch is taken on IPhone.
    /// </summary>
    public IntPtr GetVideoFormatHandle() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.IPhone) {
            return NativeFunctionResolver.LibLoadFunctionPointer<VideoFormatCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetVideoFormatCallback();
    }

    /// <summary>
    /// Casts the plugin's integer state code to PlayerState; a code with no matching member still
    /// casts without error. GetPlayerStateValue is identical.
    /// </summary>
    public PlayerState GetPlayerState() {
        return (PlayerState)GetPlayerStateCode();
    }

    /// <summary>
    /// Registers native video format setup and cleanup callbacks with libvlc.
    /// </summary>
    public void SetVideoFormatCallbacks(IntPtr player, IntPtr setup, IntPtr cleanup) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetVideoFormatCallbacksDelegate>(libvlc_ptr)(player, setup, cleanup);
    }

    /// <summary>
    /// Passes a sample rate and channel count for this PlayerId to the plugin.
    /// </summary>
    public void SetAudioParams(int frequency, int channels) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetAudioParamsDelegate>(UMP_libvlc)(PlayerId, frequency, channels);
        }
        else {
            UMPNativeSetAudioParams(PlayerId, frequency, channels);
        }
    }

    /// <summary>
    /// Video format callback getter whose lookup branch is taken on Linux; GetFormatCallbackHandle
    /// is identical.
    /// </summary>
    public IntPtr GetVideoFormatPointer2() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<VideoFormatCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetVideoFormatCallback();
    }

    public IntPtr GetPlayerEventManager(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetEventManagerDelegate>(libvlc_ptr)(player);
    }

    /// <summary>
    /// Sets the plugin log callback. The lookup branch is taken on AppleTV, whereas
    /// SetUnityLogMessageCallback tests for Linux.
    /// </summary>
    public void SetUnityLogCallback(IntPtr callback) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.AppleTV) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetUnityLogCallbackDelegate>(UMP_libvlc)(callback);
        }
        else {
            UMPNativeSetUnityLogMessageCallback(callback);
        }
    }

    public int RegisterEventAttach(IntPtr eventManager, MediaPlayerEventType eventType, IntPtr callback, IntPtr userData) {
        return NativeFunctionResolver.LibLoadFunctionPointer<AttachEventDelegate>(libvlc_ptr)(eventManager, eventType, callback, userData);
    }

    /// <summary>
    /// Asks libvlc to write a snapshot of video num to path; a width or height of 0 lets libvlc
    /// keep the aspect ratio. The int result is discarded.
    /// </summary>
    public void TakeSnapshot(IntPtr player, uint num, string path, uint width, uint height) {
        NativeFunctionResolver.LibLoadFunctionPointer<TakeSnapshotDelegate>(libvlc_ptr)(player, num, path, width, height);
    }

    /// <summary>
    /// Hands the plugin a pixel buffer for this PlayerId, taking the lookup branch on Linux.
    /// </summary>
    public void ApplyPixelsBuffer(IntPtr pixelsBuffer, int width, int height) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetPixelsBufferDelegate>(UMP_libvlc)(PlayerId, pixelsBuffer, width, height);
        }
        else {
            UMPNativeSetPixelsBuffer(PlayerId, pixelsBuffer, width, height);
        }
    }

    /// <summary>
    /// Stops playback on the player. HaltPlayer and ShutdownPlayer make the same call.
    /// </summary>
    public void StopPlayer(object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<StopPlayerDelegate>(libvlc_ptr)((IntPtr)player);
    }

    public IntPtr CreateMediaPlayerHandle(IntPtr instance) {
        return NativeFunctionResolver.LibLoadFunctionPointer<CreatePlayerDelegate>(libvlc_ptr)(instance);
    }

    /// <summary>
    /// Sets the lock, unlock and display callbacks used for rendering video into memory; libvlc
    /// passes opaque back to each of them. ConfigureVideoCallbacks is identical.
    /// </summary>
    public void SetVideoCallbacks(IntPtr player, IntPtr lockCallback, IntPtr unlockCallback, IntPtr displayCallback, IntPtr opaque) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetVideoCallbacksDelegate>(libvlc_ptr)(player, lockCallback, unlockCallback, displayCallback, opaque);
    }

    public void DisposePlayer(object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleasePlayerDelegate>(libvlc_ptr)((IntPtr)player);
    }

    public float GetPlaybackRateValue(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetRateDelegate>(libvlc_ptr)((IntPtr)player);
    }

    public void ConfigureVideoCallbacks(IntPtr player, IntPtr lockCallback, IntPtr unlockCallback, IntPtr displayCallback, IntPtr opaque) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetVideoCallbacksDelegate>(libvlc_ptr)(player, lockCallback, unlockCallback, displayCallback, opaque);
    }

    /// <summary>
    /// Log callback getter whose lookup branch is taken on Android.
    /// </summary>
    public IntPtr GetLogCallbackOnPlatform() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Android) {
            return NativeFunctionResolver.LibLoadFunctionPointer<LogMessageCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetLogMessageCallback();
    }

    /// <summary>
    /// Float probe that starts GetStateValue and ReadStateValue.
    /// </summary>
    private float GetStateFloatValue() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetStateFloatDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetStateFloatValue(PlayerId);
    }

    /// <summary>
    /// Calls libvlc_media_player_play, so this starts playback. It returns true when that call
    /// reports success with 0.
    /// </summary>
    public bool IsPlayNotStarted(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<PlayDelegate>(libvlc_ptr)((IntPtr)player) == 0;
    }

    /// <summary>
    /// Sets the playback rate and reports true only when libvlc returns 0. SetRateSucceeded is
    /// identical.
    /// </summary>
    public bool TrySetRate(float rate, object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetRateDelegate>(libvlc_ptr)((IntPtr)player, rate) == 0;
    }

    /// <summary>
    /// Returns libvlc's volume unchanged, with no clamping or error mapping.
    /// </summary>
    public int GetVolume(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetVolumeDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Returns the height of video number 0, while GetVideoHeight asks for video number 1.
    /// </summary>
    public int ReadVideoHeight(object player) {
        uint width = 0;
        uint height = 0;
        NativeFunctionResolver.LibLoadFunctionPointer<GetVideoSizeDelegate>(libvlc_ptr)((IntPtr)player, 0, out width, out height);
        return (int)height;
    }

    /// <summary>
    /// Returns the position as a fraction of the length. ReadPosition is identical.
    /// </summary>
    public float GetPosition(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetPositionDelegate>(libvlc_ptr)((IntPtr)player);
    }

    public IntPtr GetFormatCallbackHandle() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<VideoFormatCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetVideoFormatCallback();
    }

    /// <summary>
    /// Returns the constant 451 without a native call.
    /// </summary>
    public float GetStaticFloatValue(object player) {
        return 451f;
    }

    /// <summary>
    /// Gets a count and a pointer to a contiguous native array of track info structs. A negative
    /// count gives null, and a count of 0 gives an empty array. Each element is copied out by
    /// stepping the address by the managed struct size. Example: count 2 with size S reads at p and
    /// p+S.
    /// </summary>
    public NativeTrackInfo[] GetMediaTracksInfo(IntPtr media) {
        IntPtr tracksPtr = default(IntPtr);
        int trackCount = NativeFunctionResolver.LibLoadFunctionPointer<GetTracksInfoDelegate>(libvlc_ptr)(media, out tracksPtr);
        if (trackCount < 0) {
            return null;
        }
        IntPtr next = tracksPtr;
        NativeTrackInfo[] tracks = new NativeTrackInfo[trackCount];
        for (int i = 0; i < tracks.Length; ++i) {
            tracks[i] = (NativeTrackInfo)Marshal.PtrToStructure(next, typeof(NativeTrackInfo));
            // Goes through ToInt64 so the address arithmetic works for 64-bit pointers.
            next = new IntPtr(next.ToInt64() + Marshal.SizeOf(typeof(NativeTrackInfo)));
        }
        // The block is freed only after every element has been copied, so the returned array does
        // not depend on native memory.
        ReleaseNativeBlock(tracksPtr);
        return tracks;
    }

    public void HaltPlayer(object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<StopPlayerDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Fixes the decoded audio format, given as a format code string, together with rate and
    /// channel count.
    /// </summary>
    public void SetAudioFormat(IntPtr player, string format, int rate, int channels) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetAudioFormatDelegate>(libvlc_ptr)(player, format, rate, channels);
    }

    /// <summary>
    /// Writes a frame counter value for this PlayerId. The lookup branch is taken on Mac, whereas
    /// ApplyFramesCounter takes it on Linux.
    /// </summary>
    public void UpdateFramesCounter(int value) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Mac) {
            NativeFunctionResolver.LibLoadFunctionPointer<UpdateFramesCounterDelegate>(UMP_libvlc)(PlayerId, value);
        }
        else {
            UMPNativeUpdateFramesCounter(PlayerId, value);
        }
    }

    /// <summary>
    /// State code read whose lookup branch runs only for PlatformKind.Undefined.
    /// </summary>
    public int GetStateCode() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Undefined) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetStateDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetState(PlayerId);
    }

    /// <summary>
    /// Maps true to 1 and false to 0 for libvlc. ApplyMute is identical.
    /// </summary>
    public void SetMute(bool mute, object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetMuteDelegate>(libvlc_ptr)((IntPtr)player, mute ? 1 : 0);
    }

    public void DisposeInstance(IntPtr instance) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleaseInstanceDelegate>(libvlc_ptr)(instance);
    }

    /// <summary>
    /// Loads a subtitle file from an ANSI-marshaled path and returns libvlc's int result.
    /// </summary>
    public int SetSubtitleFile(IntPtr player, string path) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetSubtitleFileDelegate>(libvlc_ptr)(player, path);
    }

    /// <summary>
    /// Sets the audio delay in microseconds.
    /// </summary>
    public void SetAudioDelay(IntPtr player, long delay) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetAudioDelayDelegate>(libvlc_ptr)(player, delay);
    }

    /// <summary>
    /// Render callback getter whose lookup branch is taken on Linux. GetUnityRenderPointer is
    /// identical.
    /// </summary>
    public IntPtr GetRenderCallbackFlag() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<UnityRenderCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetUnityRenderCallback();
    }

    public void ApplyMute(bool mute, object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetMuteDelegate>(libvlc_ptr)((IntPtr)player, mute ? 1 : 0);
    }

    /// <summary>
    /// True only for exactly 1; IsNotPlaying makes the same call and is true only for 0.
    /// </summary>
    public bool IsPlaying(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<IsPlayingDelegate>(libvlc_ptr)((IntPtr)player) == 1;
    }

    /// <summary>
    /// Calls libvlc_media_player_pause, which toggles pause. SuspendPlayer is identical.
    /// </summary>
    public void PausePlayer(object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<PauseDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Returns the media length in milliseconds.
    /// </summary>
    public long GetLength(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetLengthDelegate>(libvlc_ptr)((IntPtr)player);
    }

    public bool IsNotPlaying(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<IsPlayingDelegate>(libvlc_ptr)((IntPtr)player) == 0;
    }

    public float ReadPosition(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetPositionDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Target of the log delegate: every message the plugin sends through it is written to the
    /// Unity console as an error.
    /// </summary>
    private void Debug_Callback(string msg) {
        Debug.LogError(msg);
    }

    /// <summary>
    /// Frees memory that libvlc allocated, through libvlc_free. ReleaseNativeBlock is identical.
    /// </summary>
    public void FreeNativeMemory(IntPtr ptr) {
        NativeFunctionResolver.LibLoadFunctionPointer<FreeDelegate>(libvlc_ptr)(ptr);
    }

    /// <summary>
    /// Selects a video track by id and returns libvlc's int result.
    /// </summary>
    public int SetVideoTrack(IntPtr player, int track) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetVideoTrackDelegate>(libvlc_ptr)(player, track);
    }

    public int CountVideoTracks(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetVideoTrackCountDelegate>(libvlc_ptr)(player);
    }

    /// <summary>
    /// String probe that ends GetStateValue and ReadStateValue, returning null for a zero pointer.
    /// </summary>
    private string GetStateStringValue() {
        IntPtr p = IntPtr.Zero;
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            p = NativeFunctionResolver.LibLoadFunctionPointer<GetStateStringDelegate>(UMP_libvlc)(PlayerId);
        }
        else {
            p = UMPNativeGetStateStringValue(PlayerId);
        }
        return (p != IntPtr.Zero ? Marshal.PtrToStringAnsi(p) : null);
    }

    /// <summary>
    /// Frees a whole track description list starting at its head node.
    /// </summary>
    public int ReleaseTrackDescriptionList(IntPtr trackList) {
        return NativeFunctionResolver.LibLoadFunctionPointer<ReleaseTrackDescriptionListDelegate>(libvlc_ptr)(trackList);
    }

    public void LogMessage(string message, object player = null) {
    }

    /// <summary>
    /// Gives the plugin a buffer size callback for this PlayerId. RegisterBufferSizeCallback is
    /// identical.
    /// </summary>
    public void SetBufferSizeCallback(IntPtr callback) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetBufferSizeCallbackDelegate>(UMP_libvlc)(PlayerId, callback);
        }
        else {
            UMPNativeSetBufferSizeCallback(PlayerId, callback);
        }
    }

    public void ApplyPosition(float position, object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetPositionDelegate>(libvlc_ptr)((IntPtr)player, position);
    }

    /// <summary>
    /// Returns the plugin's audio setup callback pointer, through the Linux lookup or the static
    /// import.
    /// </summary>
    public IntPtr GetAudioSetupCallback() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<AudioSetupCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetAudioSetupCallback();
    }

    public void ApplyVideoScale(IntPtr player, float scale) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetScaleDelegate>(libvlc_ptr)(player, scale);
    }

    /// <summary>
    /// A null args array is replaced with an empty one, so libvlc receives argc 0 rather than a
    /// null argv. Each string is passed in argv in order.
    /// </summary>
    public IntPtr CreateInstance(string[] args) {
        if (args == null) {
            args = new string[0];
        }
        return NativeFunctionResolver.LibLoadFunctionPointer<CreateInstanceDelegate>(libvlc_ptr)(args.Length, args);
    }

    /// <summary>
    /// Walks the video track description list like GetAudioTracks, then releases the list through
    /// its head.
    /// </summary>
    public TrackInfo[] GetVideoTrackDescriptions(object player) {
        List<TrackInfo> lst = new List<TrackInfo>();
        int trackCount = NativeFunctionResolver.LibLoadFunctionPointer<GetVideoTrackCountDelegate>(libvlc_ptr)((IntPtr)player);
        // The head is kept in last because next moves along the list, and the release call needs
        // the first node.
        IntPtr last = NativeFunctionResolver.LibLoadFunctionPointer<VideoTrackDescriptionDelegate>(libvlc_ptr)((IntPtr)player);
        IntPtr next = last;
        for (int i = 0; i < trackCount; ++i) {
            if (next != IntPtr.Zero) {
                var deo = (NativeTrackNode)Marshal.PtrToStructure(next, typeof(NativeTrackNode));
                lst.Add(new TrackInfo(deo.Id, deo.Name));
                next = deo.Next;
            }
        }
        // The release runs only when libvlc returned a list, so a zero head is never passed to the
        // release function.
        if (last != IntPtr.Zero) {
            NativeFunctionResolver.LibLoadFunctionPointer<ReleaseTrackDescriptionListDelegate>(libvlc_ptr)(last);
        }
        return lst.ToArray();
    }

    /// <summary>
    /// Returns the plugin's audio play callback pointer, which can be given to SetAudioCallbacks.
    /// </summary>
    public IntPtr GetAudioPlayCallback() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<AudioPlayCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetAudioPlayCallback();
    }

    /// <summary>
    /// The loop starts at 1 but reads from the head of the list, so it copies the first count-1
    /// nodes. Example: count 3 gives nodes one and two. The list is released the same way as in
    /// GetVideoTrackDescriptions.
    /// </summary>
    public TrackInfo[] GetVideoTracksSkipFirst(object player) {
        List<TrackInfo> lst = new List<TrackInfo>();
        int trackCount = NativeFunctionResolver.LibLoadFunctionPointer<GetVideoTrackCountDelegate>(libvlc_ptr)((IntPtr)player);
        IntPtr last = NativeFunctionResolver.LibLoadFunctionPointer<VideoTrackDescriptionDelegate>(libvlc_ptr)((IntPtr)player);
        IntPtr next = last;
        for (int i = 1; i < trackCount; ++i) {
            if (next != IntPtr.Zero) {
                var deo = (NativeTrackNode)Marshal.PtrToStructure(next, typeof(NativeTrackNode));
                lst.Add(new TrackInfo(deo.Id, deo.Name));
                next = deo.Next;
            }
        }
        if (last != IntPtr.Zero) {
            NativeFunctionResolver.LibLoadFunctionPointer<ReleaseTrackDescriptionListDelegate>(libvlc_ptr)(last);
        }
        return lst.ToArray();
    }

    /// <summary>
    /// Gives the plugin a native texture pointer for this PlayerId.
    /// </summary>
    public void SetTexture(IntPtr texture) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetTextureDelegate>(UMP_libvlc)(PlayerId, texture);
        }
        else {
            UMPNativeSetTexture(PlayerId, texture);
        }
    }

    public IntPtr CreatePlayerFromInstance(IntPtr instance) {
        return NativeFunctionResolver.LibLoadFunctionPointer<CreatePlayerDelegate>(libvlc_ptr)(instance);
    }

    /// <summary>
    /// Frees an audio output list from GetAudioOutputList, like ReleaseAudioOutputList.
    /// </summary>
    public void FreeAudioOutputList(IntPtr outputList) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleaseAudioOutputListDelegate>(libvlc_ptr)(outputList);
    }

    public void SuspendPlayer(object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<PauseDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Returns libvlc's frames per second for the player.
    /// </summary>
    public float GetFramesPerSecond(IntPtr player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetFpsDelegate>(libvlc_ptr)(player);
    }

    public void RegisterBufferSizeCallback(IntPtr callback) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetBufferSizeCallbackDelegate>(UMP_libvlc)(PlayerId, callback);
        }
        else {
            UMPNativeSetBufferSizeCallback(PlayerId, callback);
        }
    }

    /// <summary>
    /// True only for exactly 1, so any other value, including a negative one, gives false.
    /// </summary>
    public bool IsMuted(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetMuteDelegate>(libvlc_ptr)((IntPtr)player) == 1;
    }

    public IntPtr OpenMediaLocation(IntPtr instance, string location) {
        return NativeFunctionResolver.LibLoadFunctionPointer<CreateMediaFromLocationDelegate>(libvlc_ptr)(instance, location);
    }

    /// <summary>
    /// Display callback getter whose lookup branch is taken on Linux, unlike
    /// GetVideoDisplayCallback.
    /// </summary>
    public IntPtr GetDisplayCallbackHandle() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<VideoDisplayCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetVideoDisplayCallback();
    }

    /// <summary>
    /// Sets the volume and returns libvlc's result, 0 on success.
    /// </summary>
    public int SetVolume(int volume, object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetVolumeDelegate>(libvlc_ptr)((IntPtr)player, volume);
    }

    public int ReadLogLevel() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetLogLevelDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetLogLevel(PlayerId);
    }

    /// <summary>
    /// Sets vertical flipping of the pixel output for this PlayerId. The static import returns an
    /// int, which is ignored here. ApplyVerticalFlip is identical.
    /// </summary>
    public void SetVerticalFlip(bool value) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetVerticalFlipDelegate>(UMP_libvlc)(PlayerId, value);
        }
        else {
            UMPNativeSetPixelsVerticalFlip(PlayerId, value);
        }
    }

    public void ApplyAudioCallbacks(IntPtr player, IntPtr play, IntPtr pause, IntPtr resume, IntPtr flush, IntPtr drain, IntPtr opaque) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetAudioCallbacksDelegate>(libvlc_ptr)(player, play, pause, resume, flush, drain, opaque);
    }

    /// <summary>
    /// Returns the head of libvlc's audio output module list; the caller frees it with
    /// ReleaseAudioOutputList or FreeAudioOutputList.
    /// </summary>
    public IntPtr GetAudioOutputList(IntPtr instance) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetAudioOutputListDelegate>(libvlc_ptr)(instance);
    }

    public int ReadSpu(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetSpuDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Returns the current audio track id. ReadAudioTrack is identical.
    /// </summary>
    public int GetAudioTrack(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetAudioTrackDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Asks the plugin to fill buffer with up to length samples in the given format for this
    /// PlayerId and returns the plugin's count.
    /// </summary>
    public int GetAudioSamples(IntPtr buffer, int length, AudioSampleFormat format) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetAudioSamplesDelegate>(UMP_libvlc)(PlayerId, buffer, length, format);
        }
        return UMPNativeGetAudioSamples(PlayerId, buffer, length, format);
    }

    public IntPtr ListAudioOutputDevices(IntPtr player, string audioOutput) {
        return NativeFunctionResolver.LibLoadFunctionPointer<AudioOutputDeviceListDelegate>(libvlc_ptr)(player, audioOutput);
    }

    public void ApplyFramesCounter(int value) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<UpdateFramesCounterDelegate>(UMP_libvlc)(PlayerId, value);
        }
        else {
            UMPNativeUpdateFramesCounter(PlayerId, value);
        }
    }

    /// <summary>
    /// Returns the width of video number 0.
    /// </summary>
    public int ReadVideoWidth(object player) {
        uint width = 0;
        uint height = 1;
        NativeFunctionResolver.LibLoadFunctionPointer<GetVideoSizeDelegate>(libvlc_ptr)((IntPtr)player, 0, out width, out height);
        return (int)width;
    }

    public bool SetRateSucceeded(float rate, object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetRateDelegate>(libvlc_ptr)((IntPtr)player, rate) == 0;
    }

    public void ShutdownPlayer(object player) {
        NativeFunctionResolver.LibLoadFunctionPointer<StopPlayerDelegate>(libvlc_ptr)((IntPtr)player);
    }

    public int GetLogLevelValue() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetLogLevelDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetLogLevel(PlayerId);
    }

    public IntPtr GetUnityRenderPointer() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<UnityRenderCallbackDelegate>(UMP_libvlc)();
        }
        return UMPNativeGetUnityRenderCallback();
    }

    public void DetachEventHandler(IntPtr eventManager, MediaPlayerEventType eventType, IntPtr callback, IntPtr userData) {
        NativeFunctionResolver.LibLoadFunctionPointer<DetachEventDelegate>(libvlc_ptr)(eventManager, eventType, callback, userData);
    }

    /// <summary>
    /// Copies output into unmanaged ANSI memory with StringToHGlobalAnsi and passes that pointer,
    /// because the delegate takes an IntPtr module rather than a marshaled string.
    /// </summary>
    public int SetAudioOutput(IntPtr player, string output) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetAudioOutputDelegate>(libvlc_ptr)(player, Marshal.StringToHGlobalAnsi(output));
    }

    /// <summary>
    /// Returns the width of video number 1, while ReadVideoWidth and ReadVideoWidthValue read video
    /// number 0.
    /// </summary>
    public int QueryVideoWidth(object player) {
        uint width = 1;
        uint height = 0;
        NativeFunctionResolver.LibLoadFunctionPointer<GetVideoSizeDelegate>(libvlc_ptr)((IntPtr)player, 1, out width, out height);
        return (int)width;
    }

    public void ReleaseNativeBlock(IntPtr ptr) {
        NativeFunctionResolver.LibLoadFunctionPointer<FreeDelegate>(libvlc_ptr)(ptr);
    }

    public int ChooseAudioTrack(int track, object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<SetAudioTrackDelegate>(libvlc_ptr)((IntPtr)player, track);
    }

    public PlayerState GetPlayerStateValue() {
        return (PlayerState)GetPlayerStateCode();
    }

    public int ReadAudioTrack(object player) {
        return NativeFunctionResolver.LibLoadFunctionPointer<GetAudioTrackDelegate>(libvlc_ptr)((IntPtr)player);
    }

    /// <summary>
    /// Asks the plugin to release its pixel buffer for this PlayerId.
    /// </summary>
    public void ReleasePixelsBuffer() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<ReleasePixelsBufferDelegate>(UMP_libvlc)(PlayerId);
        }
        else {
            UMPNativePixelsBufferRelease(PlayerId);
        }
    }

    public void ReleaseInstanceHandle(IntPtr instance) {
        NativeFunctionResolver.LibLoadFunctionPointer<ReleaseInstanceDelegate>(libvlc_ptr)(instance);
    }

    public void ApplyVerticalFlip(bool value) {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            NativeFunctionResolver.LibLoadFunctionPointer<SetVerticalFlipDelegate>(UMP_libvlc)(PlayerId, value);
        }
        else {
            UMPNativeSetPixelsVerticalFlip(PlayerId, value);
        }
    }

    /// <summary>
    /// State code read whose lookup branch is taken on Linux; GetPlayerState and
    /// GetPlayerStateValue use it.
    /// </summary>
    public int GetPlayerStateCode() {
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            return NativeFunctionResolver.LibLoadFunctionPointer<GetStateDelegate>(UMP_libvlc)(PlayerId);
        }
        return UMPNativeGetState(PlayerId);
    }

    /// <summary>
    /// Attaches a media handle to the player; the player is the one that plays it next.
    /// </summary>
    public void SetPlayerMedia(IntPtr player, IntPtr media) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetPlayerMediaDelegate>(libvlc_ptr)(player, media);
    }

    public int ReadVideoWidthValue(object player) {
        uint width = 0;
        uint height = 0;
        NativeFunctionResolver.LibLoadFunctionPointer<GetVideoSizeDelegate>(libvlc_ptr)((IntPtr)player, 0, out width, out height);
        return (int)width;
    }

    public IntPtr QueryAudioOutputDevices(IntPtr player, string audioOutput) {
        return NativeFunctionResolver.LibLoadFunctionPointer<AudioOutputDeviceListDelegate>(libvlc_ptr)(player, audioOutput);
    }

    public void ApplyAudioOutputDevice(IntPtr player, string module, string deviceId) {
        NativeFunctionResolver.LibLoadFunctionPointer<SetAudioOutputDeviceDelegate>(libvlc_ptr)(player, module, deviceId);
    }

    /// <summary>
    /// Handle of the loaded libvlc library, against which every libvlc delegate is resolved.
    /// </summary>
    private IntPtr libvlc_ptr = IntPtr.Zero;
    /// <summary>
    /// Handle of the plugin library. It is loaded only on Linux, so it stays zero on every other
    /// platform.
    /// </summary>
    private IntPtr UMP_libvlc = IntPtr.Zero;

    /// <summary>
    /// Loads the native libraries, registers logging and obtains PlayerId. The options argument is
    /// not read here.
    /// </summary>
    public VlcMediaPlayerBridge(VlcOptions options) {
        var settings = UMPSettings.Instance;
        // libvlccore is loaded before libvlc because libvlc depends on it; its handle is not kept.
        NativeFunctionResolver.Load("libvlccore", settings.LibrariesPath);
        libvlc_ptr = NativeFunctionResolver.Load("libvlc", settings.LibrariesPath);
        // Only on Linux is the plugin loaded from the path given by GetPluginPath.
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            string UMP_libvlc_path = settings.GetPluginPath(UMPSettings.RuntimePlatform, false);
            UMP_libvlc = NativeFunctionResolver.Load("UniversalMediaPlayer", UMP_libvlc_path);
        }
        // The delegate is stored in the field before its pointer is taken, so it stays alive for
        // as long as the plugin may call it.
        m_logMessageCallback = new LogCallbackDelegate(Debug_Callback);
        // Registered before init, so messages from plugin initialisation can reach Debug_Callback.
        SetUnityLogMessageCallback(Marshal.GetFunctionPointerForDelegate<LogCallbackDelegate>(m_logMessageCallback));
        // Init runs last; it uses UMP_libvlc on Linux and the static import elsewhere.
        if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux) {
            PlayerId = NativeFunctionResolver.LibLoadFunctionPointer<InitDelegate>(UMP_libvlc)();
        }
        else {
            PlayerId = UMPNativeInit();
        }
    }

    /// <summary>
    /// Same probe chain as GetStateValue but with other thresholds. Example: float 5 is below 1101,
    /// so the long is read; if that is 0, which is below 1, the string is returned. A float of 1101
    /// or more is returned as is.
    /// </summary>
    public object ReadStateValue() {
        object port = GetStateFloatValue();
        if ((float) port < 1101f) {
            port = GetStateLongValue();
            if ((long) port < 1L) {
                port = GetStateStringValue();
            }
        }
        return port;
    }

    #region Native API's

    /// <summary>
    /// Calling convention shared by every delegate below, matching the C exports.
    /// </summary>
    const CallingConvention libvlcCallingConvetion = CallingConvention.Cdecl;

    /// <summary>
    /// Managed shape of the plugin's log callback; the message string is marshaled from a native C
    /// string.
    /// </summary>
    private delegate void LogCallbackDelegate(string message);

    #region Core

    /// <summary>
    /// Each LibVlcEntryPoint attribute names the native export that its delegate type is meant to
    /// bind.
    /// </summary>
    [LibVlcEntryPoint("libvlc_new"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr CreateInstanceDelegate(int argc, string[] argv);

    [LibVlcEntryPoint("libvlc_release"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void ReleaseInstanceDelegate(IntPtr instance);

    [LibVlcEntryPoint("libvlc_callback_t"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void LibVlcCallbackDelegate(IntPtr data);

    [LibVlcEntryPoint("libvlc_free"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void FreeDelegate(IntPtr ptr);

    [LibVlcEntryPoint("libvlc_media_new_path"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr CreateMediaFromPathDelegate(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string path);

    [LibVlcEntryPoint("libvlc_media_new_location"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr CreateMediaFromLocationDelegate(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string location);

    [LibVlcEntryPoint("libvlc_media_player_new"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr CreatePlayerDelegate(IntPtr instance);

    [LibVlcEntryPoint("libvlc_media_player_set_media"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetPlayerMediaDelegate(IntPtr player, IntPtr media);

    [LibVlcEntryPoint("libvlc_media_parse"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void ParseMediaDelegate(IntPtr media);

    [LibVlcEntryPoint("libvlc_media_parse_async"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void ParseMediaAsyncDelegate(IntPtr media);

    [LibVlcEntryPoint("libvlc_media_get_parsed_status"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate MediaParsedStatus GetParsedStatusDelegate(IntPtr media);

    [LibVlcEntryPoint("libvlc_media_is_parsed"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int IsParsedDelegate(IntPtr media);

    [LibVlcEntryPoint("libvlc_media_add_option"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void AddMediaOptionDelegate(IntPtr media, [MarshalAs(UnmanagedType.LPStr)] string option);

    [LibVlcEntryPoint("libvlc_media_release"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void ReleaseMediaDelegate(IntPtr media);

    [LibVlcEntryPoint("libvlc_media_get_meta"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetMetaDelegate(IntPtr media, MetaDataType metaType);

    [LibVlcEntryPoint("libvlc_media_get_stats"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int MediaStatsDelegate(IntPtr media, out MediaSettings stats);

    /// <summary>
    /// Returns the number of tracks and sets tracks to the head of a contiguous array, which
    /// GetMediaTracksInfo reads and frees.
    /// </summary>
    [LibVlcEntryPoint("libvlc_media_get_tracks_info"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetTracksInfoDelegate(IntPtr media, out IntPtr tracks);

    [LibVlcEntryPoint("libvlc_media_get_mrl"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetMrlDelegate(IntPtr media);

    /// <summary>
    /// Returns 0 when playback starts and -1 on error.
    /// </summary>
    [LibVlcEntryPoint("libvlc_media_player_play"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int PlayDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_pause"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void PauseDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_stop"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void StopPlayerDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_release"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void ReleasePlayerDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_is_playing"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int IsPlayingDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_will_play"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int WillPlayDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_get_length"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate long GetLengthDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_get_time"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate long GetTimeDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_set_time"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetTimeDelegate(IntPtr player, long time);

    [LibVlcEntryPoint("libvlc_media_player_get_position"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate float GetPositionDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_set_position"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetPositionDelegate(IntPtr player, float position);

    [LibVlcEntryPoint("libvlc_media_player_get_rate"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate float GetRateDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_set_rate"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int SetRateDelegate(IntPtr player, float rate);

    [LibVlcEntryPoint("libvlc_media_player_get_fps"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate float GetFpsDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_get_state"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate VlcState GetPlayerStateDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_media_player_event_manager"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetEventManagerDelegate(IntPtr player);

    /// <summary>
    /// Public so callers can build matching delegates; the callback has to be a native-callable
    /// pointer.
    /// </summary>
    [LibVlcEntryPoint("libvlc_event_attach"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    public delegate int AttachEventDelegate(IntPtr eventManager, MediaPlayerEventType eventType, IntPtr callback, IntPtr userData);

    [LibVlcEntryPoint("libvlc_event_detach"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    public delegate int DetachEventDelegate(IntPtr eventManager, MediaPlayerEventType eventType, IntPtr callback, IntPtr userData);

    #endregion Core

    #region Audio

    [LibVlcEntryPoint("libvlc_audio_output_list_get"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetAudioOutputListDelegate(IntPtr instance);

    [LibVlcEntryPoint("libvlc_audio_output_list_release"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void ReleaseAudioOutputListDelegate(IntPtr outputList);

    /// <summary>
    /// Takes an already marshaled pointer for the module name, which SetAudioOutput supplies.
    /// </summary>
    [LibVlcEntryPoint("libvlc_audio_output_set"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int SetAudioOutputDelegate(IntPtr player, IntPtr module);

    [LibVlcEntryPoint("libvlc_audio_output_device_list_get"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr AudioOutputDeviceListDelegate(IntPtr player, [MarshalAs(UnmanagedType.LPStr)] string aout);

    [LibVlcEntryPoint("libvlc_audio_output_device_list_release"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr ReleaseAudioOutputDeviceListDelegate(IntPtr deviceList);

    [LibVlcEntryPoint("libvlc_audio_output_device_set"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetAudioOutputDeviceDelegate(IntPtr player, [MarshalAs(UnmanagedType.LPStr)] string module, [MarshalAs(UnmanagedType.LPStr)] string deviceId);

    [LibVlcEntryPoint("libvlc_audio_get_volume"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetVolumeDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_audio_set_volume"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int SetVolumeDelegate(IntPtr player, int volume);

    [LibVlcEntryPoint("libvlc_audio_get_mute"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetMuteDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_audio_set_mute"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetMuteDelegate(IntPtr player, int status);

    [LibVlcEntryPoint("libvlc_audio_get_track_count"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int AudioTrackCountDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_audio_get_track"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetAudioTrackDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_audio_set_track"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int SetAudioTrackDelegate(IntPtr player, int track);

    [LibVlcEntryPoint("libvlc_audio_get_track_description"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetAudioTrackDescriptionDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_audio_get_delay"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate long GetAudioDelayDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_audio_set_delay"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetAudioDelayDelegate(IntPtr player, long delay);

    /// <summary>
    /// Seven arguments: the player, five callback pointers and opaque user data.
    /// </summary>
    [LibVlcEntryPoint("libvlc_audio_set_callbacks"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetAudioCallbacksDelegate(IntPtr player, IntPtr play, IntPtr pause, IntPtr resume, IntPtr flush,
        IntPtr drain, IntPtr opaque);

    [LibVlcEntryPoint("libvlc_audio_set_format_callbacks"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetAudioFormatCallbacksDelegate(IntPtr player, IntPtr setup, IntPtr cleanup);

    [LibVlcEntryPoint("libvlc_audio_set_format"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetAudioFormatDelegate(IntPtr player, [MarshalAs(UnmanagedType.LPStr)] string format, int rate, int channels);

    [LibVlcEntryPoint("libvlc_track_description_list_release"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int ReleaseTrackDescriptionListDelegate(IntPtr trackList);

    [LibVlcEntryPoint("libvlc_track_description_release"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr ReleaseTrackDescriptionDelegate(IntPtr description);

    #endregion Audio

    #region Video

    [LibVlcEntryPoint("libvlc_video_get_track_count"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetVideoTrackCountDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_video_set_track"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int SetVideoTrackDelegate(IntPtr player, int track);

    [LibVlcEntryPoint("libvlc_video_get_track_description"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr VideoTrackDescriptionDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_video_get_spu"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetSpuDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_video_set_spu"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int SetSpuDelegate(IntPtr player, int spu);

    [LibVlcEntryPoint("libvlc_video_get_spu_count"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int SpuCountDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_video_get_spu_description"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr SpuDescriptionDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_video_set_subtitle_file"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int SetSubtitleFileDelegate(IntPtr player, [MarshalAs(UnmanagedType.LPStr)] string path);

    [LibVlcEntryPoint("libvlc_video_set_aspect_ratio"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetAspectRatioDelegate(IntPtr player, string aspect);

    [LibVlcEntryPoint("libvlc_video_get_scale"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate float GetScaleDelegate(IntPtr player);

    [LibVlcEntryPoint("libvlc_video_set_scale"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate float SetScaleDelegate(IntPtr player, float factor);

    /// <summary>
    /// num picks the video; px and py receive width and height, and the int result is 0 on success.
    /// </summary>
    [LibVlcEntryPoint("libvlc_video_get_size"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetVideoSizeDelegate(IntPtr player, uint num, out uint px, out uint py);

    /// <summary>
    /// chroma is a four-character format code; pitch is bytes per row.
    /// </summary>
    [LibVlcEntryPoint("libvlc_video_set_format"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetVideoFormatDelegate(IntPtr player, [MarshalAs(UnmanagedType.LPStr)] string chroma, uint width, uint height, uint pitch);

    [LibVlcEntryPoint("libvlc_video_take_snapshot"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int TakeSnapshotDelegate(IntPtr player, uint num, string filePath, uint width, uint height);

    [LibVlcEntryPoint("libvlc_video_set_callbacks"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetVideoCallbacksDelegate(IntPtr player, IntPtr lockCallback, IntPtr unlockCallback, IntPtr displayCallback, IntPtr opaque);

    [LibVlcEntryPoint("libvlc_video_set_format_callbacks"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetVideoFormatCallbacksDelegate(IntPtr player, IntPtr setup, IntPtr cleanup);

    #endregion Video

    #region Log

    [LibVlcEntryPoint("libvlc_log_set"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetLogCallbackDelegate(IntPtr instance, IntPtr callback, IntPtr data);

    [LibVlcEntryPoint("libvlc_log_unset"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void UnsetLogCallbackDelegate(IntPtr instance);

    #endregion Log

    #region Plugin

    /// <summary>
    /// Plugin exports resolved against UMP_libvlc on the platforms that take the lookup branch;
    /// they mirror the static imports at the top.
    /// </summary>
    [LibVlcEntryPoint("UMPNativeGetVideoLockCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr VideoLockCallbackDelegate();

    [LibVlcEntryPoint("UMPNativeGetVideoDisplayCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr VideoDisplayCallbackDelegate();

    [LibVlcEntryPoint("UMPNativeGetVideoFormatCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr VideoFormatCallbackDelegate();

    [LibVlcEntryPoint("UMPNativeGetVideoCleanupCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr VideoCleanupCallbackDelegate();

    [LibVlcEntryPoint("UMPNativeGetStateStringValue"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetStateStringDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeDirectRender"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void DirectRenderDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeSetTexture"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetTextureDelegate(int playerId, IntPtr texture);

    [LibVlcEntryPoint("UMPNativeGetLogLevel"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetLogLevelDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeGetLogMessageCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr LogMessageCallbackDelegate();

    [LibVlcEntryPoint("UMPNativeGetLogMessage"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetLogMessageDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeSetUnityLogMessageCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetUnityLogCallbackDelegate(IntPtr callback);

    [LibVlcEntryPoint("UMPNativeGetStateLongValue"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate long GetStateLongDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeGetStateFloatValue"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate float GetStateFloatDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeGetPixeslBuffer"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetPixelsBufferDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeGetFramesCounter"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetFramesCounterDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeGetAudioChannels"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetAudioChannelsDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeUpdateFramesCounter"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void UpdateFramesCounterDelegate(int playerId, int value);

    [LibVlcEntryPoint("UMPNativePixelsBufferRelease"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void ReleasePixelsBufferDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeSetPixelsBuffer"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetPixelsBufferDelegate(int playerId, IntPtr pixelsBuffer, int width, int height);

    /// <summary>
    /// bool uses default marshaling, a four-byte value, in both this delegate and the static
    /// import.
    /// </summary>
    [LibVlcEntryPoint("UMPNativeSetPixelsVerticalFlip"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetVerticalFlipDelegate(int playerId, bool value);

    [LibVlcEntryPoint("UMPNativeSetBufferSizeCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetBufferSizeCallbackDelegate(int playerId, IntPtr callback);

    [LibVlcEntryPoint("UMPNativeGetUnityRenderCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr UnityRenderCallbackDelegate();

    [LibVlcEntryPoint("UMPNativeGetAudioPlayCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr AudioPlayCallbackDelegate();

    [LibVlcEntryPoint("UMPNativeGetAudioSetupCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr AudioSetupCallbackDelegate();

    [LibVlcEntryPoint("UMPNativeMediaPlayerEventCallback"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr MediaPlayerEventCallbackDelegate();

    /// <summary>
    /// Returns the id that the constructor stores in PlayerId.
    /// </summary>
    [LibVlcEntryPoint("UMPNativeInit"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int InitDelegate();

    [LibVlcEntryPoint("UMPNativeGetState"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetStateDelegate(int playerId);

    /// <summary>
    /// Its bool result is marshaled the same way as the static ClearAudioSamples import.
    /// </summary>
    [LibVlcEntryPoint("UMPNativeClearAudioSamples"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate bool ClearAudioSamplesDelegate(int playerId, int index);

    [LibVlcEntryPoint("UMPNativeUpdateIndex"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void UpdateIndexDelegate(int playerId);

    [LibVlcEntryPoint("UMPNativeGetAudioSamples"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate int GetAudioSamplesDelegate(int playerId, IntPtr buffer, int length, AudioSampleFormat format);

    [LibVlcEntryPoint("UMPNativeSetAudioParams"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate void SetAudioParamsDelegate(int playerId, int newFrequency, int newNbChannels);

    /// <summary>
    /// char parameter marshaled as one ANSI byte, as in the static import.
    /// </summary>
    [LibVlcEntryPoint("UMPNativeGetAudioParams"), UnmanagedFunctionPointerAttribute(libvlcCallingConvetion)]
    private delegate IntPtr GetAudioParamsDelegate(int playerId, char param);

    #endregion Plugin

    #endregion Native API's
}
