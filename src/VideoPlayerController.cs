/*
 * Wraps a native player object for Unity. Path, volume, seek, track and rate calls go straight to
 * the native side, while a per-frame coroutine on a host MonoBehaviour counts frames, builds and
 * resizes a pixel buffer and texture, hands the texture's native pointer to the native player, and
 * queues state events on a MediaEventDispatcher. The open methods (TryPlay, TryPause,
 * PrepareMedia, RequestPrepareAlt) restart dispatch, start the coroutine if needed and set isOpen
 * from a native call, falling back to a close method on failure. The close methods stop the
 * coroutine, reset frame-rate and state fields and optionally destroy the texture, acting only
 * while isOpen is true. Listeners implementing IPlaybackControls are wired onto the dispatcher's
 * events, and internal Playing and Paused handlers keep playingNotified current.
 */
using System;

using UnityEngine;
using System.Collections;
using System.IO;


/// <summary>
/// Plays video content.
/// </summary>
public partial class VideoPlayerController : BasePlayer
{
    /// <summary>
    /// Host MonoBehaviour on which FrameUpdateRoutine is started and stopped; the constructor also
    /// hands it to the event dispatcher.
    /// </summary>
    private MonoBehaviour coroutineHost;

    /// <summary>
    /// Created once in the constructor and never replaced; every playback query and command in this
    /// class goes through it.
    /// </summary>
    private NativeWindow nativePlayer;

    /// <summary>
    /// Frames counted during the last measuring window of at least one second. Only UpdateFrameRate
    /// writes it, the close sequence resets it to 0, and every frame-rate getter returns it.
    /// </summary>
    private float frameRate;

    /// <summary>
    /// Time.time at which the current measuring window began. It is 0 after a close, so the first
    /// window after reopening ends as soon as Time.time is 1 second or more.
    /// </summary>
    private float lastFrameRateTime;

    /// <summary>
    /// FrameCount at the start of the current window. It is 0 after a close, so the first measured
    /// value after reopening counts every frame reported since then.
    /// </summary>
    private int lastFrameCount;

    /// <summary>
    /// Holds the result of the last native open call. Close methods act only while it is true; open
    /// methods restart the dispatcher and queue their first event only while it is false.
    /// </summary>
    private bool isOpen;

    /// <summary>
    /// Set by OnPlaying and cleared by OnPaused and by the close sequence. Open methods queue their
    /// resume event only while it is false, so a second open call on a stream that is already
    /// playing queues nothing.
    /// </summary>
    private bool playingNotified;

    /// <summary>
    /// Chooses what the frame loop does when it first sees the native ready flag. True defers
    /// Paused and Prepared and calls ReleaseTexture; false queues Prepared and Playing.
    /// RequestAutoPlay, RequestAutoPlayAlt and ResumeAutoPlay set it, while RequestOpen,
    /// RequestPrepare and the close sequence clear it.
    /// </summary>
    private bool prepareOnly;

    /// <summary>
    /// Set once per open, when the frame loop's native ready check first passes, and cleared only
    /// by the close sequence. Open methods use it to tell a resume from a first open.
    /// </summary>
    private bool isPlaying;

    /// <summary>
    /// Makes the ImageReady event go out once per built texture; cleared whenever the loop builds a
    /// new texture and by the close sequence.
    /// </summary>
    private bool imageReadySent;

    /// <summary>
    /// False tells the frame loop to destroy and rebuild the texture on its next pass. The close
    /// sequence sets it to the inverse of releaseTexture, so a close that keeps the texture also
    /// keeps the loop from rebuilding or resizing it when the next media opens.
    /// </summary>
    private bool textureCreated;

    private string sourcePath;

    /// <summary>
    /// Sized from the config in the constructor, or built and resized by the frame loop when no
    /// fixed size is set. Its dimensions decide the texture size and act as the fallback for the
    /// size getters.
    /// </summary>
    private PixelBuffer2 pixelBuffer;

    /// <summary>
    /// Set to null by Shutdown, Release and ReleaseAll, after which the listener methods do
    /// nothing.
    /// </summary>
    private MediaEventDispatcher eventDispatcher;

    /// <summary>
    /// Never null after the constructor, which substitutes a default config for a null argument.
    /// </summary>
    private PlayerConfig options;

    /// <summary>
    /// Created by the frame loop from the pixel buffer size, and destroyed by the close sequence
    /// when releaseTexture is true.
    /// </summary>
    private Texture2D texture;

    /// <summary>
    /// Objects that receive the texture through MediaTextureUtility. While this is null,
    /// StopUpdateLoop, StopAndUnload and ReleaseTexture also stop the frame loop.
    /// </summary>
    private GameObject[] targetObjects;

    /// <summary>
    /// The running frame loop enumerator, kept so StopCoroutine can stop that exact instance. Null
    /// means no loop is running, which open methods check before starting a new one.
    /// </summary>
    private IEnumerator updateRoutine;

    private FrameCallback frameCallback;

    private IntPtr frameCallbackHandle;

    /// <summary>
    /// This video's duration in milliseconds.
    /// </summary>
    public long Duration
    {
        // Milliseconds read straight from the native player with no local caching; GetDuration,
        // GetTotalMs and GetTotalDuration make the same call, and FormatDuration builds on this
        // property.
        get
        {
            return nativePlayer.BFNKHDOGCNE(null);
        }
    }

    /// <summary>
    /// Unsubscribes each of the listener's nine handlers with -=. This works with fresh delegate
    /// instances because delegates to the same method on the same object compare equal. Does
    /// nothing once the dispatcher has been dropped.
    /// </summary>
    public void DetachListener(IPlaybackControls listener)
    {
        if (this.eventDispatcher != null)
        {
            this.eventDispatcher.Opening -= new Action(listener.OnPlayerOpening);
            this.eventDispatcher.Buffering -= new Action<float>(listener.OnPlayerBuffering);
            this.eventDispatcher.ImageReady -= new Action<Texture2D>(listener.OnPlayerImageReady);
            this.eventDispatcher.Prepared -= new Action<int, int>(listener.OnPlayerPrepared);
            this.eventDispatcher.Playing -= new Action(listener.OnPlayerPlaying);
            this.eventDispatcher.Paused -= new Action(listener.OnPlayerPaused);
            this.eventDispatcher.Stopped -= new Action(listener.OnPlayerStopped);
            this.eventDispatcher.EndReached -= new Action(listener.OnPlayerEndReached);
            this.eventDispatcher.EncounteredError -= new Action(listener.OnPlayerEncounteredError);
        }
    }

    /// <summary>
    /// Measures frames per window of at least one second using the native FrameCount. Example: a
    /// window began at 3.0 s with FrameCount 100; at Time.time 4.2 with FrameCount 130, the elapsed
    /// 1.2 s passes the check, frameRate becomes 30 and the window restarts at 4.2. The count is
    /// not divided by the elapsed time, so a window longer than one second reports the whole
    /// window's count.
    /// </summary>
    private void UpdateFrameRate()
    {
        float num = Time.time;

        if (num > lastFrameRateTime)
        {
            num -= lastFrameRateTime;
        }
        else
        {
            // If Time.time is not ahead of the window start, the elapsed time is treated as zero
            // and nothing changes on this call.
            num = 0f;
        }

        if (num >= 1f)
        {
            frameRate = FrameCount - lastFrameCount;
            lastFrameCount = FrameCount;
            // Time.time holds one value for the whole frame, so restarting the window from a fresh
            // read matches the value used above.
            lastFrameRateTime = Time.time;
        }
    }

    /// <summary>
    /// Makes the same native call as CanRenderFrame and IsFrameAvailable.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public bool IsNativeActive()
    {
        return nativePlayer.PDFPEIIMJPC(null);
    }

    /// <summary>
    /// Makes the same native call as the Position setter, SeekTo, SeekMs and SeekToMs; the value is
    /// passed on unchecked.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetPosition(long value)
    {
        nativePlayer.CFPPFBMDLAP(value, null);
    }

    /// <summary>
    /// How many frames that this component has presented per second.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetFrameRate()
    {
        // Refreshed only from inside the frame loop, and only while FrameCount is positive. After
        // a close it reads 0 until a full window has passed again.
        return frameRate;
    }

    /// <summary>
    /// Pairs GetScaledWidth, which falls back to the buffer's ImageWidth when the native width is 1
    /// or less, with TextureHeight, which falls back to the buffer's Height when the native height
    /// is 0 or less.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public Vector2 GetTextureDimensions()
    {
        return new Vector2((float)GetScaledWidth(), (float)TextureHeight);
    }

    /// <summary>
    /// Calls StartPlayback with releaseTexture true. On open media that runs the same close
    /// sequence as CloseMediaInternal(true), destroying the texture; with nothing open it does
    /// nothing. Release and ReleaseAll call it as their first step.
    /// </summary>
    public void PlayMedia()
    {
        StartPlayback(true);
    }

    /// <summary>
    /// Combines GetVideoWidth and GetVideoHeight, both of which switch to the pixel buffer's frame
    /// size when the native value is 1 or less or a fixed size is configured.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public Vector2 GetVideoSize()
    {
        return new Vector2((float)GetVideoWidth(), (float)GetVideoHeight());
    }

    /// <summary>
    /// Dispatcher handler registered in the constructor; clearing the flag lets the next open call
    /// queue its resume event again.
    /// </summary>
    private void OnPaused()
    {
        playingNotified = false;
    }

    /// <summary>
    /// Always returns null, as do GetPendingBytes, GetFrameBytes, GetAuxBytes and PreviewBytes;
    /// callers must handle null.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public byte[] GetCachedBytes()
    {
        return null;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public byte[] GetPendingBytes()
    {
        return null;
    }

    /// <summary>
    /// Read from the native player on every access. While it is 0 or less, the frame loop skips
    /// texture work and frame-rate measuring.
    /// </summary>
    public int FrameCount
    {
        get
        {
            return nativePlayer.JFPDLFHPHPC(null);
        }
    }

    /// <summary>
    /// Getter and setter each forward to the native player with no clamping or caching.
    /// </summary>
    public float Volume
    {
        get
        {
            return nativePlayer.LONDPNGKNNI(null);
        }

        set
        {
            nativePlayer.JMJIFKBMEEJ(value, null);
        }
    }

    /// <summary>
    /// Example: a Duration of 3723045 ms gives 01:02:03, or 01:02:03:045 with milliseconds.
    /// TimeSpan.Hours leaves out whole days, so 90000000 ms (25 hours) prints as 01:00:00.
    /// </summary>
    public string FormatDuration(bool includeMilliseconds)
    {
        TimeSpan time = TimeSpan.FromMilliseconds(Duration);
        // D2 and D3 pad each part with leading zeros to two or three digits.
        string format = includeMilliseconds ? "{0:D2}:{1:D2}:{2:D2}:{3:D3}" : "{0:D2}:{1:D2}:{2:D2}";

        // The shorter format ignores the fourth argument, so one argument list serves both
        // formats.
        return string.Format(format, time.Hours, time.Minutes, time.Seconds, time.Milliseconds);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public byte[] GetFrameBytes()
    {
        return null;
    }

    /// <summary>
    /// Unsubscribes all nine of the listener's handlers, like DetachListener. The Opening, Playing,
    /// Paused, Stopped and EndReached handlers go through dispatcher removal helpers rather than
    /// -=. Does nothing once the dispatcher is gone.
    /// </summary>
    public void AttachListener(IPlaybackControls listener)
    {
        if (this.eventDispatcher != null)
        {
            this.eventDispatcher.RemoveOpeningSafe(new Action(listener.OnPlayerOpening));
            this.eventDispatcher.Buffering -= new Action<float>(listener.OnPlayerBuffering);
            this.eventDispatcher.ImageReady -= new Action<Texture2D>(listener.OnPlayerImageReady);
            this.eventDispatcher.Prepared -= new Action<int, int>(listener.OnPlayerPrepared);
            this.eventDispatcher.RemovePlayingSafe(new Action(listener.OnPlayerPlaying));
            this.eventDispatcher.RemovePaused(new Action(listener.OnPlayerPaused));
            this.eventDispatcher.RemoveStoppedSafe(new Action(listener.OnPlayerStopped));
            this.eventDispatcher.RemoveEndReached(new Action(listener.OnPlayerEndReached));
            this.eventDispatcher.EncounteredError -= new Action(listener.OnPlayerEncounteredError);
        }
    }

    /// <summary>
    /// Stores the array and applies the current texture to it; the texture may still be null before
    /// the frame loop has built one. AssignTargets, SetTargetsRefresh, SetTargetsForced and the
    /// TargetObjects setter do the same.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetTargetObjects(GameObject[] value)
    {
        targetObjects = value;
        MediaTextureUtility.ApplyTextureWithWarning(texture, targetObjects);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetFrameRateRaw()
    {
        return frameRate;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetVolumeLevel()
    {
        return nativePlayer.LONDPNGKNNI(null);
    }

    /// <summary>
    /// Path used to locate the media file (relative <c>file:///</c> paths are resolved against
    /// <c>Application.streamingAssetsPath</c>), or URL of the media file.
    /// </summary>
    public string SourcePath
    {
        // Returns the value as assigned, not the resolved path sent to the native player.
        get
        {
            return sourcePath;
        }

        set
        {
            sourcePath = value;

            string text = sourcePath;

            if (text.StartsWith("file:///"))
            {
                text = text.Substring("file:///".Length);

                // The ":/" test is what separates a drive-letter path from a relative one; a
                // relative path containing ":/" anywhere is left unresolved.
                if (!text.Contains(":/"))
                {
                    text = Path.Combine(Application.streamingAssetsPath, text);
                }
            }

            nativePlayer.HLBPGFOIPEC(text, null);
        }
    }

    public bool IsLoaded
    {
        get
        {
            return nativePlayer.HAHAOMAFPHG(null);
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetMuted(bool value)
    {
        nativePlayer.CCCJGOOPECE(value, null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetPlaybackRate()
    {
        return nativePlayer.LONDPNGKNNI(null);
    }

    /// <summary>
    /// Stops the frame loop only when no target objects are set, then makes its native call in
    /// every case. StopAndUnload and ReleaseTexture follow the same pattern with other native
    /// calls.
    /// </summary>
    public void StopUpdateLoop()
    {
        if (targetObjects == null && updateRoutine != null)
        {
            coroutineHost.StopCoroutine(updateRoutine);

            updateRoutine = null;
        }

        nativePlayer.KFLKPJFPJFC(null);
    }
    
    [method: System.Runtime.CompilerServices.SpecialName]
    public long GetDuration()
    {
        return nativePlayer.BFNKHDOGCNE(null);
    }
    
    /// <summary>
    /// String.ToString returns the string itself, so this is true for any non-null, non-empty path.
    /// HasMedia and HasSourceLoaded use the same test.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public bool HasSourcePath()
    {
        return sourcePath != null && !string.IsNullOrEmpty(sourcePath.ToString());
    }
    
    [method: System.Runtime.CompilerServices.SpecialName]
    public bool IsPlayingFlag()
    {
        return isPlaying;
    }

    /// <summary>
    /// Unsubscribes all nine handlers like DetachListener, using removal helpers only for Paused,
    /// Stopped and EndReached; no handler is added back.
    /// </summary>
    public void ReattachListener(IPlaybackControls listener)
    {
        if (this.eventDispatcher != null)
        {
            this.eventDispatcher.Opening -= new Action(listener.OnPlayerOpening);
            this.eventDispatcher.Buffering -= new Action<float>(listener.OnPlayerBuffering);
            this.eventDispatcher.ImageReady -= new Action<Texture2D>(listener.OnPlayerImageReady);
            this.eventDispatcher.Prepared -= new Action<int, int>(listener.OnPlayerPrepared);
            this.eventDispatcher.Playing -= new Action(listener.OnPlayerPlaying);
            this.eventDispatcher.RemovePaused(new Action(listener.OnPlayerPaused));
            this.eventDispatcher.RemoveStopped(new Action(listener.OnPlayerStopped));
            this.eventDispatcher.RemoveEndReached(new Action(listener.OnPlayerEndReached));
            this.eventDispatcher.EncounteredError -= new Action(listener.OnPlayerEncounteredError);
        }
    }

    /// <summary>
    /// Halts playback and resets the player state
    /// </summary>
    /// <param name="releaseTexture">Destroys the video texture, too.</param>
    public void CloseMediaInternal(bool releaseTexture)
    {
        // Sequence: a native call, stop the frame loop, reset every frame-rate and state field,
        // optionally destroy the texture, then drain the dispatcher. The whole sequence is skipped
        // when nothing is open, so repeated calls have no effect. StartPlayback, ReopenMedia and
        // ResetAndOpen repeat this sequence.
        if (isOpen)
        {
            nativePlayer.PGHANEDDLEI(null);

            if (updateRoutine != null)
            {
                // Once the loop stops, no further frames hand the texture pointer to the native
                // player or queue events until an open method starts a new loop.
                coroutineHost.StopCoroutine(updateRoutine);

                updateRoutine = null;
            }

            frameRate = 0f;
            lastFrameCount = 0;
            lastFrameRateTime = 0f;
            isOpen = false;
            playingNotified = false;
            prepareOnly = false;
            isPlaying = false;
            imageReadySent = false;
            // Keeping the texture sets this true, so the next frame loop reuses it without a
            // rebuild or resize. Releasing sets it false, so a new texture is built from the pixel
            // buffer.
            textureCreated = !releaseTexture;

            if (releaseTexture && texture != null)
            {
                // Texture2D is a UnityEngine.Object and needs an explicit Destroy; Unity carries
                // out the destruction at the end of the current frame.
                GameObject.Destroy(texture);
                
                texture = null;
            }

            if (eventDispatcher != null)
            {
                // Runs after every field is reset, so the controller already reads as closed while
                // the dispatcher drains.
                eventDispatcher.DrainEvents();
            }
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool HasNativeFlag()
    {
        return nativePlayer.LHNMOMONNBG(null);
    }

    /// <summary>
    /// Closes with texture release through PlayMedia, clears the dispatcher's external handlers and
    /// drops it, then makes a final native call. After this, the listener methods are no-ops.
    /// </summary>
    public void ReleaseAll()
    {
        PlayMedia();

        if (eventDispatcher != null)
        {
            eventDispatcher.ClearExternalHandlers();
            eventDispatcher = null;
        }

        nativePlayer.KGKGNELCEAL(null);
    }
    
    /// <summary>
    /// Never null; GetOptions and GetConfig return the same object.
    /// </summary>
    public PlayerConfig Options
    {
        get 
        {
            return options;
        }
    }
    
    /// <summary>
    /// Creates the native player and the event dispatcher. When the config gives a non-zero size,
    /// the pixel buffer is fixed to it up front, and the size getters prefer it over the native
    /// size. config may be null. In that case default options are used and no buffer is
    /// pre-sized.
    /// </summary>
    public VideoPlayerController(MonoBehaviour host, GameObject[] targets, PlayerConfig config)
    {
        coroutineHost = host;
        targetObjects = targets;
        // The ?? substitutes a default PlayerConfig, so options is never null and later
        // FixedVideoSize reads need no null check.
        options = config ?? new PlayerConfig(null);
        nativePlayer = new NativeWindow(null);
        // Example: a FixedVideoSize of (640, 360) gives a 640x360 buffer, and the float-to-int
        // casts truncate, so 640.7 becomes 640. With (0, 0), no buffer exists until the frame loop
        // builds one.
        if (options.FixedVideoSize != Vector2.zero)
        {
            pixelBuffer = new PixelBuffer2((int)options.FixedVideoSize.x, (int)options.FixedVideoSize.y);
        }

        // Built after the native player and buffer; it receives the host and this controller.
        eventDispatcher = new MediaEventDispatcher(coroutineHost, this);

        // These internal handlers keep playingNotified in step with Playing and Paused events,
        // ahead of any listener added later.
        eventDispatcher.Playing += new Action(OnPlaying);
        eventDispatcher.Paused += new Action(OnPaused);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool CanRenderFrame()
    {
        return nativePlayer.PDFPEIIMJPC(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public PlayerConfig GetOptions()
    {
        return options;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public byte[] GetAuxBytes()
    {
        return null;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetFrameRateValue()
    {
        return frameRate;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public long GetPositionMs()
    {
        return nativePlayer.POJLAJFFONI(null);
    }

    /// <summary>
    /// Stops playback, resets the player and detaches the event dispatcher
    /// </summary>
    public void Shutdown()
    {
        // Closes with texture release, clears the dispatcher's external handlers and drops it,
        // then makes the final native call. Calling it again repeats only that native call, since
        // the close and dispatcher steps are guarded.
        CloseMediaNow();

        if (eventDispatcher != null)
        {
            eventDispatcher.ClearExternalHandlers();
            eventDispatcher = null;
        }

        nativePlayer.EKCHILOJFEK(null);
    }
    
    [method: System.Runtime.CompilerServices.SpecialName]
    public long GetPlaybackTimeMs()
    {
        return nativePlayer.LDIJIAMEOBN(null);
    }

    /// <summary>
    /// The current play state of the player
    /// </summary>
    public PlayerState CurrentState
    {
        get 
        {
            // Read live from the native player. GetCurrentState makes the same call;
            // GetNativeState and GetPlaybackState use a different one.
            return nativePlayer.NHJCHDHGKBF();
        }
    }

    /// <summary>
    /// Runs the close sequence but starts with a different native call than CloseMediaInternal. It
    /// opens nothing itself and does nothing when no media is open.
    /// </summary>
    public void ResetAndOpen(bool releaseTexture)
    {
        bool flag = true;

        if (isOpen)
        {
            nativePlayer.MMAJCDOPPOI(null);

            if (updateRoutine != null)
            {
                coroutineHost.StopCoroutine(updateRoutine);

                updateRoutine = null;
            }

            frameRate = 0f;
            lastFrameCount = 0;
            lastFrameRateTime = 0f;
            isOpen = false;
            playingNotified = false;
            prepareOnly = false;
            isPlaying = false;
            imageReadySent = false;
            // flag is always true, so this equals !releaseTexture: true gives false, and false
            // gives true.
            textureCreated = releaseTexture != flag;

            if (releaseTexture && texture != null)
            {
                GameObject.Destroy(texture);
                
                texture = null;
            }

            if (eventDispatcher != null)
            {
                eventDispatcher.DrainEvents();
            }
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetAudioTrack(int value)
    {
        nativePlayer.CFCMIKKOJCF(value, null);
    }

    /// <summary>
    /// Video height in pixels.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetVideoHeight()
    {
        // Falls back to the pixel buffer's FrameHeight when the native height is 1 or less, and
        // always when a fixed size is configured. Example: a native height of 1 with a buffer
        // present gives the buffer's frame height, while a native 720 with no fixed size gives
        // 720. With no buffer, the native value is returned as is.
        int height = nativePlayer.BBMHHIIPOMN(null);

        if (pixelBuffer != null)
        {
            // The threshold here is 1 while TextureHeight uses 0, so a native height of exactly 1
            // is handled differently by the two.
            if (height <= 1 || options.FixedVideoSize != Vector2.zero)
            {
                height = pixelBuffer.FrameHeight();
            }
        }

        return height;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void AssignTargets(GameObject[] value)
    {
        targetObjects = value;
        MediaTextureUtility.ApplyTextureWithWarning(texture, targetObjects);
    }

    /// <summary>
    /// Subscribes all nine handlers, routing Buffering, Stopped and EncounteredError through
    /// dispatcher add helpers. Multicast delegates allow duplicates, so subscribing the same
    /// listener twice makes each handler run twice.
    /// </summary>
    public void SubscribeListener(IPlaybackControls listener)
    {
        if (this.eventDispatcher != null)
        {
            this.eventDispatcher.Opening += new Action(listener.OnPlayerOpening);
            this.eventDispatcher.AddBufferingHandler(new Action<float>(listener.OnPlayerBuffering));
            this.eventDispatcher.ImageReady += new Action<Texture2D>(listener.OnPlayerImageReady);
            this.eventDispatcher.Prepared += new Action<int, int>(listener.OnPlayerPrepared);
            this.eventDispatcher.Playing += new Action(listener.OnPlayerPlaying);
            this.eventDispatcher.Paused += new Action(listener.OnPlayerPaused);
            this.eventDispatcher.AddStopped(new Action(listener.OnPlayerStopped));
            this.eventDispatcher.EndReached += new Action(listener.OnPlayerEndReached);
            this.eventDispatcher.AddEncounteredError(new Action(listener.OnPlayerEncounteredError));
        }
    }

    /// <summary>
    /// Closes but keeps the texture, so the next open reuses it at its current size; StopMedia is
    /// identical.
    /// </summary>
    public void CloseMedia()
    {
        CloseMediaInternal(false);
    }

    /// <summary>
    /// Same close sequence as CloseMediaInternal; it starts no playback itself.
    /// </summary>
    public void StartPlayback(bool releaseTexture)
    {
        if (isOpen)
        {
            nativePlayer.PGHANEDDLEI(null);

            if (updateRoutine != null)
            {
                coroutineHost.StopCoroutine(updateRoutine);

                updateRoutine = null;
            }

            frameRate = 0f;
            lastFrameCount = 0;
            lastFrameRateTime = 0f;
            isOpen = false;
            playingNotified = false;
            prepareOnly = false;
            isPlaying = false;
            imageReadySent = false;
            textureCreated = !releaseTexture;

            if (releaseTexture && texture != null)
            {
                GameObject.Destroy(texture);
                
                texture = null;
            }

            if (eventDispatcher != null)
            {
                eventDispatcher.DrainEvents();
            }
        }
    }

    /// <summary>
    /// Clears prepareOnly so the frame loop queues Prepared and Playing when it first sees the
    /// native ready flag, then opens through RequestPrepareAlt.
    /// </summary>
    public void RequestOpen()
    {
        prepareOnly = false;

        RequestPrepareAlt();
    }

    /// <summary>
    /// Same as RequestOpen, but opens through PrepareMedia, which queues Empty rather than Opening
    /// on a first open.
    /// </summary>
    public void RequestPrepare()
    {
        prepareOnly = false;

        PrepareMedia();
    }

    /// <summary>
    /// Pairs TextureWidth (the buffer's Width when the native width is 0 or less) with
    /// GetVideoHeight (the buffer's FrameHeight when the native height is 1 or less).
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public Vector2 GetVideoSizeB()
    {
        return new Vector2((float)TextureWidth, (float)GetVideoHeight());
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public object GetNativeHandle()
    {
        return nativePlayer.OHLHICKPFHE();
    }

    /// <summary>
    /// Video width in pixels.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetVideoWidth()
    {
        // Falls back to the pixel buffer's FrameWidth under the same rule as GetVideoHeight: a
        // native width of 1 or less, or any fixed size.
        int width = nativePlayer.IHFEJPMFJPP(null);

        if (pixelBuffer != null)
        {
            if (width <= 1 || options.FixedVideoSize != Vector2.zero)
            {
                width = pixelBuffer.FrameWidth();
            }
        }

        return width;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetFrameRateSnapshot()
    {
        return frameRate;
    }

    public void StopMedia()
    {
        CloseMediaInternal(false);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetVolume(float value)
    {
        nativePlayer.GBNOPFNLEAD(value, null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetAudioTrack()
    {
        return nativePlayer.DPBKKMEEKJC(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetFrameDelta()
    {
        return nativePlayer.CPKLBCNPKKL(null);
    }

    /// <summary>
    /// Plays or resumes the stream
    /// </summary>
    /// <returns>Whether play was successfully resumed</returns>
    public bool TryPlay()
    {
        // Open-or-resume sequence with the same shape as PrepareMedia, RequestPrepareAlt and
        // TryPause. They differ only in the events queued and the close method used on failure.
        bool flag = true;

        // On a first open, the dispatcher is restarted and Opening is queued before the native
        // call, so listeners get Opening ahead of any event from the frame loop.
        if (!isOpen)
        {
            if (eventDispatcher != null)
            {
                eventDispatcher.RestartDispatchCoroutine();
            }

            eventDispatcher.EnqueueEvent(PlayerState.Opening);
        }

        // A running loop is reused, so repeated calls never start a second coroutine.
        if (updateRoutine == null)
        {
            updateRoutine = FrameUpdateRoutine();
            coroutineHost.StartCoroutine(updateRoutine);
        }

        // The native result alone decides isOpen, which is overwritten on every call.
        isOpen = nativePlayer.LIPFDBKCJPI(null);

        if (isOpen)
        {
            // isPlaying is true only after the frame loop has seen the native ready flag. A first
            // open therefore queues nothing here and leaves Prepared and Playing to the loop; a
            // resume after a pause queues Playing here. flag is always true.
            if ((isPlaying == flag) && (!playingNotified))
            {
                eventDispatcher.EnqueueEvent(PlayerState.Playing);
            }
        }
        else
        {
            CloseMediaNow();
        }

        return isOpen;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool IsPlayingState()
    {
        return isPlaying;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetMutedState(bool value)
    {
        nativePlayer.LBGFCAJHODA(value, null);
    }
    
    /// <summary>
    /// True only for an empty string. A null path returns false, so this is not the negation of
    /// HasSourcePath. HasEmptySourceAlt is identical.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public bool HasEmptySource()
    {
        bool flag = true;
        return sourcePath != null 
        		&& string.IsNullOrEmpty(sourcePath.ToString()) == flag;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetTargetsRefresh(GameObject[] value)
    {
        targetObjects = value;
        MediaTextureUtility.ApplyTextureWithWarning(texture, targetObjects);
    }

    /// <summary>
    /// Same as StopUpdateLoop except for the final native call.
    /// </summary>
    public void StopAndUnload()
    {
        if (targetObjects == null && updateRoutine != null)
        {
            coroutineHost.StopCoroutine(updateRoutine);

            updateRoutine = null;
        }

        nativePlayer.DNGPCOMEPIG(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public string GetSourcePath()
    {
        return sourcePath;
    }

    /// <summary>
    /// Video height in pixels.
    /// </summary>
    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetAdjustedHeight()
    {
        // Same fallback shape as TextureHeight (a native height of 0 or less, or a fixed size),
        // but reads the buffer's CurrentHeight.
        int height = nativePlayer.BBMHHIIPOMN(null);

        if (pixelBuffer != null)
        {
            if (height <= 0 || options.FixedVideoSize != Vector2.zero)
            {
                height = pixelBuffer.CurrentHeight();
            }
        }

        return height;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetVideoHeightScaled()
    {
        // Reads a different native height than GetVideoHeight, and falls back to the buffer's
        // Height when it is 1 or less or a fixed size is set.
        int height = nativePlayer.BLDKLFNPELJ(null);

        if (pixelBuffer != null)
        {
            if (height <= 1 || options.FixedVideoSize != Vector2.zero)
            {
                height = pixelBuffer.Height;
            }
        }

        return height;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetMeasuredFrameRate()
    {
        return frameRate;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public object GetNativeContext()
    {
        return nativePlayer.OHLHICKPFHE();
    }

    /// <summary>
    /// Sets prepareOnly before TryPlay. When the frame loop first sees the native ready flag, it
    /// then defers Paused and Prepared and calls ReleaseTexture instead of queuing Playing.
    /// RequestAutoPlayAlt is identical.
    /// </summary>
    public void RequestAutoPlay()
    {
        prepareOnly = true;

        TryPlay();
    }

    /// <summary>
    /// Dispatcher of the player's events
    /// </summary>
    public MediaEventDispatcher Events
    {
        // Null after Shutdown, Release or ReleaseAll; GetEvents returns the same field.
        get
        {
            return eventDispatcher;
        }
    }

    /// <summary>
    /// On a first open, queues Empty. On a resume with no Playing event since the last pause or
    /// close, it queues Opening. When the native call fails, it falls back to CloseMediaSilently,
    /// which keeps the texture.
    /// </summary>
    public bool PrepareMedia()
    {
        if (!isOpen)
        {
            if (eventDispatcher != null)
            {
                eventDispatcher.RestartDispatchCoroutine();
            }

            eventDispatcher.EnqueueEvent(PlayerState.Empty);
        }

        if (updateRoutine == null)
        {
            updateRoutine = FrameUpdateRoutine();
            coroutineHost.StartCoroutine(updateRoutine);
        }

        isOpen = nativePlayer.LIPFDBKCJPI(null);

        if (isOpen)
        {
            bool flag = true;

            if ((isPlaying == flag) && (!playingNotified))
            {
                eventDispatcher.EnqueueEvent(PlayerState.Opening);
            }
        }
        else
        {
            CloseMediaSilently();
        }

        return isOpen;
    }

    public void RequestAutoPlayAlt()
    {
        prepareOnly = true;
        
        TryPlay();
    }
    
    public long Position
    {
        get 
        {
            // Read live from the native player; the setter forwards the new value unchecked.
            return nativePlayer.BBJNCKCAMKD(null);
        }

        set 
        {
            nativePlayer.CFPPFBMDLAP(value, null);
        }
    }

    /// <summary>
    /// Handler registered in the constructor. Once it is set, open methods stop queuing their
    /// resume event until OnPaused or a close clears it.
    /// </summary>
    private void OnPlaying()
    {
        playingNotified = true;
    }

    public GameObject[] TargetObjects
    {
        get 
        {
            return targetObjects;
        }

        set 
        {
            // Reapplies the current texture, so newly assigned objects show the video without
            // waiting for a texture rebuild.
            targetObjects = value;
            MediaTextureUtility.ApplyTextureWithWarning(texture, targetObjects);
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool IsPlaybackActive()
    {
        return isPlaying;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public long GetBufferedTime()
    {
        return nativePlayer.LDIJIAMEOBN(null);
    }

    /// <summary>
    /// Sets prepareOnly, then opens through TryPause, so the frame loop's first ready check defers
    /// Paused and Prepared and releases the texture.
    /// </summary>
    public void ResumeAutoPlay()
    {
        prepareOnly = true;
        
        TryPause();
    }

    /// <summary>
    /// Video height in pixels.
    /// </summary>
    public int TextureHeight
    {
        // Uses the pixel buffer's Height when the native height is 0 or less or a fixed size is
        // set. Example: with a fixed size of (640, 360), this returns 360 whatever the native
        // player reports. With no fixed size and a native height of 0, a buffer built earlier
        // supplies its height. The frame loop reads this to size the buffer.
        get 
        {
            int height = nativePlayer.BBMHHIIPOMN(null);

            if (pixelBuffer != null)
            {
                if (height <= 0 || options.FixedVideoSize != Vector2.zero)
                {
                    height = pixelBuffer.Height;
                }
            }

            return height;
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool HasNativeFlagB()
    {
        return nativePlayer.LHNMOMONNBG(null);
    }

    /// <summary>
    /// Same close sequence as CloseMediaInternal; CloseMediaSilently calls it with releaseTexture
    /// false.
    /// </summary>
    public void ReopenMedia(bool releaseTexture)
    {
        if (isOpen)
        {
            nativePlayer.PGHANEDDLEI(null);

            if (updateRoutine != null)
            {
                coroutineHost.StopCoroutine(updateRoutine);

                updateRoutine = null;
            }

            frameRate = 0f;
            lastFrameCount = 0;
            lastFrameRateTime = 0f;
            isOpen = false;
            playingNotified = false;
            prepareOnly = false;
            isPlaying = false;
            imageReadySent = false;
            textureCreated = !releaseTexture;

            if (releaseTexture && texture != null)
            {
                UnityEngine.GameObject.Destroy(texture);

                texture = null;
            }

            if (eventDispatcher != null)
            {
                eventDispatcher.DrainEvents();
            }
        }
    }

    /// <summary>
    /// Open sequence like TryPlay, with three differences: it restarts the dispatcher through
    /// RestartDispatch, it queues Paused instead of Playing on a resume, and on failure it falls
    /// back to ReopenMediaSilent, which keeps the texture.
    /// </summary>
    public bool TryPause()
    {
        bool flag = true;
        
        if (!isOpen)
        {
            if (eventDispatcher != null)
            {
                eventDispatcher.RestartDispatch();
            }

            eventDispatcher.EnqueueEvent(PlayerState.Opening);
        }

        if (updateRoutine == null)
        {
            updateRoutine = FrameUpdateRoutine();
            coroutineHost.StartCoroutine(updateRoutine);
        }

        isOpen = nativePlayer.LIPFDBKCJPI(null);

        if (isOpen)
        {
            if ((isPlaying == flag) && (!playingNotified))
            {
                eventDispatcher.EnqueueEvent(PlayerState.Paused);
            }
        }
        else
        {
            ReopenMediaSilent();
        }

        return isOpen;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public MediaEventDispatcher GetEvents()
    {
        return eventDispatcher;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetScaledWidth()
    {
        // Falls back to the buffer's ImageWidth when the native width is 1 or less or a fixed size
        // is set; GetTextureDimensions and GetScaledSize use it.
        int width = nativePlayer.IHFEJPMFJPP(null);

        if (pixelBuffer != null)
        {
            if (width <= 1 || options.FixedVideoSize != Vector2.zero)
            {
                width = pixelBuffer.ImageWidth();
            }
        }

        return width;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetAudioLevel()
    {
        return nativePlayer.LONDPNGKNNI(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public Vector2 GetScaledSize()
    {
        // Pairs GetScaledWidth, which uses a threshold of 1, with GetScaledHeight, which uses 0.
        return new Vector2((float)GetScaledWidth(), (float)GetScaledHeight());
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool IsFrameAvailable()
    {
        return nativePlayer.PDFPEIIMJPC(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SeekTo(long value)
    {
        nativePlayer.CFPPFBMDLAP(value, null);
    }

    /// <summary>
    /// Like ReleaseAll, but ends with the same native call as Shutdown. It closes through
    /// PlayMedia, which runs the same texture-releasing close as CloseMediaNow.
    /// </summary>
    public void Release()
    {
        PlayMedia();

        if (eventDispatcher != null)
        {
            eventDispatcher.ClearExternalHandlers();
            eventDispatcher = null;
        }

        nativePlayer.EKCHILOJFEK(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetSourcePathInternal(string value)
    {
        // The value must not be null. Follows the SourcePath setter's shape with other string
        // literals: when the prefix matches, the leading characters are cut (as many as the second
        // literal's length), and the rest is joined to streamingAssetsPath unless it contains the
        // third literal.
        sourcePath = value;

        string text = sourcePath;

        if (text.StartsWith("PanelMsgPW"))
        {
            text = text.Substring("sig".Length);

            if (!text.Contains("ToggleVolt3"))
            {
                text = Path.Combine(Application.streamingAssetsPath, text);
            }
        }

        nativePlayer.HLBPGFOIPEC(text, null);
    }

    public Vector2 TextureDimensions
    {
        get
        {
            // Both parts use the 0-or-less fallback to the buffer's Width and Height, the same
            // values the frame loop sizes the buffer from.
            return new Vector2((float)TextureWidth, (float)TextureHeight);
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetScaledHeight()
    {
        // Reads the same native height as GetVideoHeightScaled, falling back to the buffer's
        // FetchHeight when it is 0 or less or a fixed size is set.
        int height = nativePlayer.BLDKLFNPELJ(null);

        if (pixelBuffer != null)
        {
            if (height <= 0 || options.FixedVideoSize != Vector2.zero)
            {
                height = pixelBuffer.FetchHeight();
            }
        }

        return height;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool IsNativeLooping()
    {
        return nativePlayer.HAHAOMAFPHG(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool IsNativeSeekable()
    {
        return nativePlayer.LHNMOMONNBG(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public Vector2 GetVideoSizeScaled()
    {
        // Pairs GetVideoWidth with GetVideoHeightScaled.
        return new Vector2((float)GetVideoWidth(), (float)GetVideoHeightScaled());
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetTargetsForced(GameObject[] value)
    {
        targetObjects = value;
        MediaTextureUtility.ApplyTextureWithWarning(texture, targetObjects);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public string GetPathAlt()
    {
        return sourcePath;
    }

    /// <summary>
    /// Index of the currently active audio track
    /// </summary>
    public int AudioTrack
    {
        // Reads the native track index live. SetAudioTrack, GetAudioTrack and GetTrackIndex make
        // the same calls, and the setter passes the value on unchecked.
        get 
        {
            return nativePlayer.DPBKKMEEKJC(null);
        }

        set 
        {
            nativePlayer.CFCMIKKOJCF(value, null);
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetLastFrameRate()
    {
        return frameRate;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetPlaybackRate(float value)
    {
        nativePlayer.POAHJCEACPO(value, null);
    }

    public byte[] PreviewBytes
    {
        get
        {
            return null;
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public PlayerState GetNativeState()
    {
        return nativePlayer.FCEKGHNMPEN();
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public string GetSourceUrl()
    {
        return sourcePath;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SeekMs(long value)
    {
        nativePlayer.CFPPFBMDLAP(value, null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetFrameCount()
    {
        return nativePlayer.JFPDLFHPHPC(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetTrackIndex()
    {
        return nativePlayer.DPBKKMEEKJC(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public object GetNativeBuffer()
    {
        return nativePlayer.KCBNBECEDPL();
    }

    /// <summary>
    /// Whether media player is actively playing
    /// </summary>
    public bool IsPlaying
    {
        get 
        {
            // Becomes true only when the frame loop first sees the native ready flag, including in
            // the prepare-only path. It turns false only through the close sequence, not on pause.
            return isPlaying;
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public long GetTotalMs()
    {
        return nativePlayer.BFNKHDOGCNE(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public PlayerState GetPlaybackState()
    {
        return nativePlayer.FCEKGHNMPEN();
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetSpeedFactor()
    {
        return nativePlayer.LONDPNGKNNI(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetMuteFlag(bool value)
    {
        nativePlayer.LBGFCAJHODA(value, null);
    }

    /// <summary>
    /// Unsubscribes all nine handlers, routing Playing, Paused and Stopped through removal helpers.
    /// </summary>
    public void DetachAllListeners(IPlaybackControls listener)
    {
        if (this.eventDispatcher != null)
        {
            this.eventDispatcher.Opening -= new Action(listener.OnPlayerOpening);
            this.eventDispatcher.Buffering -= new Action<float>(listener.OnPlayerBuffering);
            this.eventDispatcher.ImageReady -= new Action<Texture2D>(listener.OnPlayerImageReady);
            this.eventDispatcher.Prepared -= new Action<int, int>(listener.OnPlayerPrepared);
            this.eventDispatcher.RemovePlaying(new Action(listener.OnPlayerPlaying));
            this.eventDispatcher.RemovePaused(new Action(listener.OnPlayerPaused));
            this.eventDispatcher.RemoveStopped(new Action(listener.OnPlayerStopped));
            this.eventDispatcher.EndReached -= new Action(listener.OnPlayerEndReached);
            this.eventDispatcher.EncounteredError -= new Action(listener.OnPlayerEncounteredError);
        }
    }

    /// <summary>
    /// Closes while keeping the texture; PrepareMedia calls it when the native open fails.
    /// </summary>
    public void CloseMediaSilently()
    {
        ReopenMedia(false);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetSpeed(float value)
    {
        nativePlayer.JMJIFKBMEEJ(value, null);
    }

    public bool HasMedia
    {
        get
        {
            return sourcePath != null && !string.IsNullOrEmpty(sourcePath.ToString());
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SeekToMs(long value)
    {
        nativePlayer.CFPPFBMDLAP(value, null);
    }

    /// <summary>
    /// Open sequence like TryPlay that queues Opening on a first open and Prepared, rather than
    /// Playing, on a resume; RequestOpen uses it.
    /// </summary>
    public bool RequestPrepareAlt()
    {
        if (!isOpen)
        {
            if (eventDispatcher != null)
            {
                eventDispatcher.RestartDispatchCoroutine();
            }

            eventDispatcher.EnqueueEvent(PlayerState.Opening);
        }

        if (updateRoutine == null)
        {
            updateRoutine = FrameUpdateRoutine();
            coroutineHost.StartCoroutine(updateRoutine);
        }

        isOpen = nativePlayer.LIPFDBKCJPI(null);

        if (isOpen)
        {
            bool flag = true;

            if ((isPlaying == flag) && (!playingNotified))
            {
                eventDispatcher.EnqueueEvent(PlayerState.Prepared);
            }
        }
        else
        {
            CloseMediaNow();
        }

        return isOpen;
    }

    /// <summary>
    /// Halts playback and releases the video texture
    /// </summary>
    public void CloseMediaNow()
    {
        // TryPlay, RequestPrepareAlt and Shutdown close through this.
        CloseMediaInternal(true);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetVolumeCurrent()
    {
        return nativePlayer.LONDPNGKNNI(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool HasSourceLoaded()
    {
        return sourcePath != null && !string.IsNullOrEmpty(sourcePath.ToString());
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public PlayerState GetCurrentState()
    {
        return nativePlayer.NHJCHDHGKBF();
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public long GetTotalDuration()
    {
        return nativePlayer.BFNKHDOGCNE(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public string GetCurrentPath()
    {
        return sourcePath;
    }

    /// <summary>
    /// Runs once per frame until stopped with StopCoroutine, with no exit of its own. Each pass
    /// rebuilds the texture when needed, hands its native pointer to the native player, and watches
    /// for the ready flag.
    /// </summary>
    private IEnumerator FrameUpdateRoutine()
    {
        while (true)
        {
            // Until the native player reports frames, texture work and frame-rate measuring are
            // skipped, but the ready check below still runs.
            if (FrameCount > 0)
            {
                UpdateFrameRate();

                if (!textureCreated)
                {
                    if (texture != null)
                    {
                        GameObject.Destroy(texture);
                        texture = null;
                    }

                    // With a fixed size, the constructor's buffer is kept; otherwise the buffer
                    // follows TextureWidth and TextureHeight. Example: with a 640x360 buffer and a
                    // native size now of 1280x720, the old buffer's pixels are released and a
                    // 1280x720 buffer replaces it. A native reading of 0 makes those getters
                    // return the buffer's own size, so no resize happens.
                    if (options.FixedVideoSize == Vector2.zero)
                    {
                        int width = TextureWidth;
                        int height = TextureHeight;
                        // The first pass has no buffer, so one is built there.
                        if (pixelBuffer == null || (pixelBuffer != null && (pixelBuffer.Width != width || pixelBuffer.Height != height)))
                        {
                            if (pixelBuffer != null)
                            {
                                pixelBuffer.ReleasePixelsDelta();
                            }

                            pixelBuffer = new PixelBuffer2(width, height);
                        }
                    }

                    // Sizing from the buffer rather than the native player lets a fixed size win
                    // over the stream's own size.
                    texture = MediaTextureUtility.CreateDesktopTexture(pixelBuffer.Width, pixelBuffer.Height);
                    MediaTextureUtility.ApplyTextureWithWarning(texture, targetObjects);
                    // Stops a rebuild on later passes; only the close sequence sets it false
                    // again, so the texture keeps this size until then.
                    textureCreated = true;
                    imageReadySent = false;
                }

                // Runs on every pass with frames, after any rebuild, so the native side receives
                // the pointer of the texture currently in use.
                nativePlayer.PMDNFGJMPFG(texture.GetNativeTexturePtr());
                if (!imageReadySent)
                {
                    // The texture travels with the event, which is queued once per built texture.
                    eventDispatcher.EnqueueEvent(PlayerState.ImageReady, texture);

                    imageReadySent = true;
                }
            }

            // The isPlaying test makes this branch run once per open, since only the close
            // sequence clears it.
            if (nativePlayer.DNGECDOLBOF(null) && !isPlaying)
            {
                isPlaying = true;

                if (prepareOnly)
                {
                    // Prepare-only path: defers Paused and Prepared together with the size, then
                    // calls ReleaseTexture, which stops this loop when no targets are set.
                    eventDispatcher.DeferEvent(PlayerState.Paused, PlayerState.Prepared, new Vector2(TextureWidth, TextureHeight));
                    ReleaseTexture();
                }
                else
                {
                    // Queued in order: Prepared with the size from TextureWidth and TextureHeight,
                    // then Playing.
                    eventDispatcher.EnqueueEvent(PlayerState.Prepared, new Vector2(TextureWidth, TextureHeight));
                    eventDispatcher.EnqueueEvent(PlayerState.Playing);
                }
            }

            yield return null;
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetMuteState(bool value)
    {
        nativePlayer.CCCJGOOPECE(value, null);
    }

    /// <summary>
    /// Stops the frame loop only when no targets are set, then makes its native call; the texture
    /// field itself is left as is.
    /// </summary>
    public void ReleaseTexture()
    {
        if (targetObjects == null && updateRoutine != null)
        {
            coroutineHost.StopCoroutine(updateRoutine);

            updateRoutine = null;
        }

        nativePlayer.LPKKBBADLHG(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool IsNativeLive()
    {
        return nativePlayer.LHNMOMONNBG(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetFrameRateCache()
    {
        return frameRate;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetVolumeLevel(float value)
    {
        nativePlayer.JMJIFKBMEEJ(value, null);
    }

    /// <summary>
    /// Video width in pixels.
    /// </summary>
    public int TextureWidth
    {
        get 
        {
            // Uses the buffer's Width when the native width is 0 or less or a fixed size is set;
            // the frame loop reads this to size a new buffer.
            int width = nativePlayer.IHFEJPMFJPP(null);

            if (pixelBuffer != null)
            {
                if (width <= 0 || options.FixedVideoSize != Vector2.zero)
                {
                    width = pixelBuffer.Width;
                }
            }

            return width;
        }
    }

    public object NativeHandle
    {
        get 
        {
            // Uses a different native call than GetNativeHandle and GetNativeContext, which share
            // one.
            return nativePlayer.BCOCHMEALOC();
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public Vector2 GetScaledDimensions()
    {
        return new Vector2((float)TextureWidth, (float)GetVideoHeightScaled());
    }

    public float CurrentFrameRate
    {
        get 
        {
            return frameRate;
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public PlayerConfig GetConfig()
    {
        return options;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetVolumeRaw()
    {
        return nativePlayer.LONDPNGKNNI(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public GameObject[] GetTargetObjects()
    {
        return targetObjects;
    }

    public void ReopenMediaSilent()
    {
        StartPlayback(false);
    }

    public float PlaybackRate
    {
        get 
        {
            // Getter and setter forward to the native player; SetRate makes the same call as the
            // setter.
            return nativePlayer.LKJCFDONADP(null);
        }

        set 
        {
            nativePlayer.JOCMBLMECPD(value, null);
        }
    }
    
    public bool IsMuted
    {
        get 
        {
            return nativePlayer.LHNMOMONNBG(null);
        }

        // Shares its native call with SetMutedState and SetMuteFlag.
        set 
        {
            nativePlayer.LBGFCAJHODA(value, null);
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetFrameTotal()
    {
        return nativePlayer.CPKLBCNPKKL(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetTargetHeight()
    {
        int height = nativePlayer.BBMHHIIPOMN(null);

        if (pixelBuffer != null)
        {
            if (height <= 0 || options.FixedVideoSize != Vector2.zero)
            {
                height = pixelBuffer.PixelHeight();
            }
        }

        return height;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public bool HasEmptySourceAlt()
    {
        bool flag = true;
        return sourcePath != null 
        		&& string.IsNullOrEmpty(sourcePath.ToString()) == flag;
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public float GetVolumeNormalized()
    {
        return nativePlayer.LONDPNGKNNI(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public void SetRate(float value)
    {
        nativePlayer.JOCMBLMECPD(value, null);
    }

    /// <summary>
    /// Subscribes all nine handlers with +=. Like SubscribeListener, calling it twice for one
    /// listener registers each handler twice.
    /// </summary>
    public void AttachAllListeners(IPlaybackControls listener)
    {
        if (this.eventDispatcher != null)
        {
            this.eventDispatcher.Opening += new Action(listener.OnPlayerOpening);
            this.eventDispatcher.Buffering += new Action<float>(listener.OnPlayerBuffering);
            this.eventDispatcher.ImageReady += new Action<Texture2D>(listener.OnPlayerImageReady);
            this.eventDispatcher.Prepared += new Action<int, int>(listener.OnPlayerPrepared);
            this.eventDispatcher.Playing += new Action(listener.OnPlayerPlaying);
            this.eventDispatcher.Paused += new Action(listener.OnPlayerPaused);
            this.eventDispatcher.Stopped += new Action(listener.OnPlayerStopped);
            this.eventDispatcher.EndReached += new Action(listener.OnPlayerEndReached);
            this.eventDispatcher.EncounteredError += new Action(listener.OnPlayerEncounteredError);
        }
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public int GetFrameSpan()
    {
        return nativePlayer.GAAIMLNHCCO(null);
    }

    [method: System.Runtime.CompilerServices.SpecialName]
    public long GetRemainingMs()
    {
        return nativePlayer.BFNKHDOGCNE(null);
    }

    private delegate void FrameCallback(int frameIndex);
}
