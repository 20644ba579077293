using System;
using UnityEngine;

/// <summary>
/// Engine interface the MediaPlayer facade forwards to (implemented by VideoTexturePlayer on the
/// desktop and VideoPlayerController on WebGL).
/// </summary>
public interface BasePlayer
{
    int CurrentTrack { get; set; }
    GameObject[] Targets { get; set; }
    int Height { get; }
    int Width { get; }
    bool IsLive { get; }
    byte[] Buffer { get; }
    PlayerState Info { get; }
    long Length { get; }
    object NativeHandle { get; }
    void SetAutoPlay(bool value);
    void Stop();
    PlayerConfig Options { get; }
    float BufferProgress { get; }
    float Volume { get; set; }
    bool IsReady { get; }
    string FormatTime(bool detailed);
    void AddListener(IPlaybackControls listener);
    void RemoveListener(IPlaybackControls listener);
    long Position { get; set; }
    bool Looping { get; set; }
    bool IsEnded { get; }
    bool IsPrepared();
    int Orientation { get; }
    void Play();
    float PlaybackRate { get; set; }
    MediaEventDispatcher Metadata { get; }
    void Reset();
    string SourceUrl { get; set; }
}

/// <summary>Spu tracks of an engine.</summary>
public interface IMediaPlayer
{
    TrackInfo[] Thumbnails { get; }
    TrackInfo Texture { get; set; }
}

/// <summary>Audio tracks and the subtitle file of an engine.</summary>
public interface IAudioTrackSelector
{
    TrackInfo[] AudioTracks { get; }
    TrackInfo Subtitle { get; set; }
    bool SupportsUri(Uri uri);
}

/// <summary>Video tracks of an engine.</summary>
public interface IIdentified
{
    TrackInfo[] GetIndexedTracks();
    int IndexCount { get; }
    int ResolveIndex(int index);
}
