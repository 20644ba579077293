/*
 * Wraps one platform-specific player, chosen when the object is built, and forwards nearly every
 * call to it. The constructor creates a VideoTexturePlayer with VLC options on Windows, Mac and
 * Linux, or a VideoPlayerController on WebGL. It then stores that same object again under each of
 * four types. Members backed by BasePlayer forward without a check. Members backed by the other
 * interfaces first test their stored reference and fall back to null, 0 or false when the player
 * lacks that type. A second constructor copies another MediaPlayer's targets, options, source,
 * handlers and playback settings into a fresh player.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Audio;
using UMP;


public class MediaPlayer : BasePlayer, IMediaPlayer, IAudioTrackSelector, IIdentified
{

    /// <summary>
    /// The one player instance that every call reaches; the four fields below are typed views of
    /// this same object, each left null when the object does not implement that type.
    /// </summary>
    private object platformPlayer = null;

    private BasePlayer basePlayer = null;

    private IMediaPlayer mediaPlayer = null;

    /// <summary>
    /// Backs Subtitle, AudioTracks and SupportsUri.
    /// </summary>
    private IAudioTrackSelector audioTrackSelector = null;

    /// <summary>
    /// Backs GetIndexedTracks, GetSourceTracks, IndexCount and ResolveIndex.
    /// </summary>
    private IIdentified identified = null;

    public MediaPlayer (MonoBehaviour owner, GameObject[] targets, PlayerConfig options)
    {

        switch (UMPSettings.RuntimePlatform)
        {

            case UMPSettings.PlatformKind.Win:
            case UMPSettings.PlatformKind.Mac:
            case UMPSettings.PlatformKind.Linux:

                VlcOptions vlcOptions = null;

                // A null options value also fails this test, so the desktop player always receives
                // a VlcOptions instance, built with a null argument when none was supplied.
                if (options is VlcOptions)
                {

                    vlcOptions = options as VlcOptions;

                }
                else
                {

                    vlcOptions = new VlcOptions(null);

                }

                this.platformPlayer = new VideoTexturePlayer(owner, targets, vlcOptions);

                break;

            // WebGL receives the options exactly as passed, which can be null or a non-VLC config.
            case UMPSettings.PlatformKind.WebGL:

                this.platformPlayer = new VideoPlayerController(owner, targets, options);

                break;

        }

        // Platform kinds not listed in the switch leave platformPlayer null, so every one of these
        // tests fails and all four typed fields stay null.
        if ( this.platformPlayer is BasePlayer )
        {

            this.basePlayer = this.platformPlayer as BasePlayer;

        }

        if ( this.platformPlayer is IMediaPlayer )
        {

            this.mediaPlayer = this.platformPlayer as IMediaPlayer;

        }

        if ( this.platformPlayer is IAudioTrackSelector )
        {

            this.audioTrackSelector = this.platformPlayer as IAudioTrackSelector;

        }

        if ( this.platformPlayer is IIdentified )
        {

            this.identified = this.platformPlayer as IIdentified;

        }

    }

    public int CurrentTrack { get { return this.basePlayer.CurrentTrack; } set { this.basePlayer.CurrentTrack = value; } }

    public GameObject[] Targets { get { return this.basePlayer.Targets; } set { this.basePlayer.Targets = value; } }

    public int Height { get { return this.basePlayer.Height; } }

    public bool IsLive { get { return this.basePlayer.IsLive; } }

    public object PlatformPlayer{ get{ return this.platformPlayer; } }

    /// <summary>
    /// Passes null options; on desktop platforms this becomes a default VlcOptions, on WebGL it
    /// reaches the controller as null.
    /// </summary>
    public MediaPlayer (MonoBehaviour owner, GameObject[] targets):this(owner, targets, null)
    {
    }

    /// <summary>
    /// Builds a new underlying player from the source's targets and options, then copies its
    /// per-playback state onto it.
    /// </summary>
    public MediaPlayer (MonoBehaviour owner, MediaPlayer source):this(owner, source.Targets, source.Options)
    {

        // The URL is copied only when it is non-null and non-empty; otherwise the new player keeps
        // whatever source its own constructor set.
        if (source.SourceUrl != null && (!String.IsNullOrEmpty(source.SourceUrl.ToString())))
        {

            this.basePlayer.SourceUrl = source.SourceUrl;

        }

        // Handlers registered on the source's metadata dispatcher are merged into the new player's
        // dispatcher, so the same callbacks also fire for the copy.
        this.basePlayer.Metadata.MergeHandlersFrom(source.Metadata);
        this.basePlayer.Looping = source.Looping;
        this.basePlayer.CurrentTrack = source.CurrentTrack;
        this.basePlayer.PlaybackRate = source.PlaybackRate;

    }

    public byte[] Buffer
    {

        get
        {

            return this.basePlayer.Buffer;

        }

    }

    public PlayerState Info
    {

        get
        {

            return this.basePlayer.Info;

        }

    }

    public long Length
    {

        get
        {

            return this.basePlayer.Length;
            
        }

    }

    public object NativeHandle
    {

        get
        {

            return this.basePlayer.NativeHandle;

        }

    }

    public void SetAutoPlay(bool value)
    {

        this.basePlayer.SetAutoPlay(value);

    }

    public void Stop()
    {

        this.basePlayer.Stop();
    
    }

    public PlayerConfig Options
    {

        get
        {

            return this.basePlayer.Options;

        }

    }

    public float BufferProgress
    {

        get
        {

            return this.basePlayer.BufferProgress;
        
        }

    }

    public float Volume { get { return this.basePlayer.Volume; } set { this.basePlayer.Volume = value; } }

    public bool IsReady
    {

        get
        {

            return this.basePlayer.IsReady;
        
        }

    }

    public int Width
    {

        get
        {

            return this.basePlayer.Width;
        
        }

    }

    public string FormatTime(bool detailed)
    {

        return this.basePlayer.FormatTime(detailed);

    }

    public void AddListener(IPlaybackControls listener)
    {

        this.basePlayer.AddListener(listener);

    }

    public void RemoveListener(IPlaybackControls listener)
    {

        this.basePlayer.RemoveListener(listener);

    }

    /// <summary>
    /// Same effect as AddListener; DetachListener below likewise maps to RemoveListener.
    /// </summary>
    public void AttachListener(IPlaybackControls listener)
    {

        this.basePlayer.AddListener(listener);

    }

    public void DetachListener(IPlaybackControls listener)
    {

        this.basePlayer.RemoveListener(listener);

    }

    public long Position { get { return this.basePlayer.Position; } set { this.basePlayer.Position = value; } }

    public bool Looping { get { return this.basePlayer.Looping; } set { this.basePlayer.Looping = value; } }

    /// <summary>
    /// When the player is not an IAudioTrackSelector, reads return null and writes are dropped with
    /// no error.
    /// </summary>
    public TrackInfo Subtitle
    {

        get
        {

            if (this.audioTrackSelector != null)
            {

                return this.audioTrackSelector.Subtitle;

            }
            return null;

        }

        set
        {

            if (this.audioTrackSelector != null)
            {

                this.audioTrackSelector.Subtitle = value;

            }

        }

    }

    /// <summary>
    /// The parameterless form always turns autoplay on.
    /// </summary>
    public void SetAutoPlay()
    {

        SetAutoPlay(true);
    
    }

    /// <summary>
    /// Returns null rather than an empty array when the player is not an IMediaPlayer.
    /// </summary>
    public TrackInfo[] Thumbnails
    {

        get
        {
            
            if (this.mediaPlayer != null)
            {
                
                return this.mediaPlayer.Thumbnails;

            }
            return null;
            
        }

    }

    public TrackInfo[] AudioTracks
    {

        get
        {
            
            if (this.audioTrackSelector != null)
            {
                
                return this.audioTrackSelector.AudioTracks;

            }
            return null;
            
        }

    }

    /// <summary>
    /// Reads return null and writes are ignored when the player does not implement IMediaPlayer.
    /// </summary>
    public TrackInfo Texture
    {

        get
        {
            
            if (this.mediaPlayer != null)
            {
                
                return this.mediaPlayer.Texture;

            }
            return null;
            
        }
        
        set
        {
            
            if (this.mediaPlayer != null)
            {
                
                this.mediaPlayer.Texture = value;
            }
            
        }
        
    }

    /// <summary>
    /// Returns null when the player does not implement IIdentified.
    /// </summary>
    public TrackInfo[] GetIndexedTracks()
    {
        
        if (this.identified !=null)
        {
            
            return this.identified.GetIndexedTracks();

        }
        return null;

    }

    /// <summary>
    /// Reads the same indexed-track list as GetIndexedTracks, with the same null fallback.
    /// </summary>
    public TrackInfo[] GetSourceTracks()
    {

        if (this.identified != null)
        {

            return this.identified.GetIndexedTracks();

        }
        return null;

    }

    public bool IsEnded
    {

        get
        {
            
            return this.basePlayer.IsEnded;
        
        }
        
    }

    /// <summary>
    /// Falls back to 0 when the player does not implement IIdentified.
    /// </summary>
    public int IndexCount
    {

        get
        {

            if (this.identified !=null)
            {
                
                return this.identified.IndexCount;
                
            }
            return 0;

        }

    }

    /// <summary>
    /// Returns 0 when the player does not implement IIdentified, whatever index was passed.
    /// </summary>
    public int ResolveIndex(int index)
    {

        if (this.identified != null)
        {

            return this.identified.ResolveIndex(index);

        }
        return 0;

    }

    public bool IsPrepared()
    {
        
        return this.basePlayer.IsPrepared();
        
    }

    /// <summary>
    /// Both this method and IsReadyToPlay report IsPrepared() from the underlying player, not its
    /// IsReady property.
    /// </summary>
    public bool CheckReadyState()
    {

        return this.basePlayer.IsPrepared();

    }

    public bool IsReadyToPlay()
    {

        return this.basePlayer.IsPrepared();

    }

    /// <summary>
    /// Answers false for every URI when the player does not implement IAudioTrackSelector.
    /// </summary>
    public bool SupportsUri(Uri uri)
    {
        
        if (this.audioTrackSelector !=null)
        {
            
            return this.audioTrackSelector.SupportsUri(uri);

        }
        return false;
        
    }

    public int Orientation
    {

        get
        {
            
            return this.basePlayer.Orientation;
        
        }

    }

    public void Play()
    {

        this.basePlayer.Play();

    }

    /// <summary>
    /// Same as Play(): both start playback on the underlying player.
    /// </summary>
    public void StartPlayback()
    {

        this.basePlayer.Play();
    
    }

    public float PlaybackRate { get { return this.basePlayer.PlaybackRate; } set { this.basePlayer.PlaybackRate = value; } }

    public MediaEventDispatcher Metadata
    {

        get
        {
            
            return this.basePlayer.Metadata;
        
        }
        
    }

    public void Reset()
    {

        this.basePlayer.Reset();

    }

    /// <summary>
    /// ClearPlayback and Rewind both call the underlying Reset(), so each does exactly what Reset()
    /// does.
    /// </summary>
    public void ClearPlayback()
    {
        
        this.basePlayer.Reset();

    }

    /// <summary>
    /// Built from Width and Height on every read; for example, Width 1920 and Height 1080 give
    /// (1920f, 1080f).
    /// </summary>
    public Vector2 Resolution{

        get{

            return new Vector2((float)this.Width, (float)this.Height);

        }

    }

    public string SourceUrl
    {

        get
        {
            
            return this.basePlayer.SourceUrl;
        
        }

        set
        {
            
            this.basePlayer.SourceUrl = value;

        }

    }

    /// <summary>
    /// Same as SetAutoPlay() with no argument: it enables autoplay on the underlying player.
    /// </summary>
    public void AutoPlay()
    {

        this.SetAutoPlay(true);
    
    }

    public void Rewind()
    {

        this.basePlayer.Reset();
    
    }

}
