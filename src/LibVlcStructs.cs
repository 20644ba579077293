/*
 * Mirrors libvlc's C structures and enums so native data can be marshalled into managed values.
 * Sequential structs follow declaration order, so reordering, adding or removing a field shifts
 * every later field read from native memory; NativeTrackInfo pins each offset explicitly instead.
 * Enum values are implicit positions, so declaration order fixes each name's number.
 */
using System;
using System.Runtime.InteropServices;

// libvlc structures and enums as laid out in Debian's libvlc 3.0 headers (vlc/libvlc_media.h,
// vlc/libvlc_media_player.h); field names are those the callers use.

/// <summary>libvlc_media_stats_t.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct MediaSettings
{
    /// <summary>
    /// Each int and float is four bytes, so a field's offset is four times its position;
    /// SendBitrate, the fifteenth, sits at byte 56.
    /// </summary>
    public int ReadBytes;
    public float InputBitrate;
    public int DemuxReadBytes;
    public float DemuxBitrate;
    public int DemuxCorrupted;
    public int DemuxDiscontinuity;
    public int DecodedVideo;
    public int DecodedAudio;
    public int DisplayedPictures;
    public int LostPictures;
    public int PlayedAudioBuffers;
    public int LostAudioBuffers;
    public int SentPackets;
    public int SentBytes;
    public float SendBitrate;
}

/// <summary>libvlc_media_track_info_t: codec, id, type, profile, level, then audio or video.</summary>
[StructLayout(LayoutKind.Explicit)]
public struct NativeTrackInfo
{
    [FieldOffset(0)] public int Codec;
    [FieldOffset(4)] public int Id;
    [FieldOffset(8)] public TrackType Type;
    [FieldOffset(12)] public int Profile;
    [FieldOffset(16)] public int Level;
    /// <summary>
    /// Audio and Video share offset 20 as a C union: both read the same eight bytes, and only the
    /// one matching Type holds its kind of data.
    /// </summary>
    [FieldOffset(20)] public AudioInfo Audio;
    [FieldOffset(20)] public VideoInfo Video;

    [StructLayout(LayoutKind.Sequential)]
    public struct AudioInfo
    {
        public int Channels;
        public int Rate;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VideoInfo
    {
        public int Height;
        public int Width;
    }
}

/// <summary>libvlc_track_description_t.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct NativeTrackNode
{
    public int Id;
    [MarshalAs(UnmanagedType.LPStr)] public string Name;
    /// <summary>
    /// Points at the next node of the list.
    /// </summary>
    public IntPtr Next;
}

/// <summary>libvlc_audio_output_t.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct NativeModuleEntry
{
    [MarshalAs(UnmanagedType.LPStr)] public string Name;
    [MarshalAs(UnmanagedType.LPStr)] public string Description;
    public IntPtr Next;
}

/// <summary>libvlc_audio_output_device_t.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct NativeDeviceEntry
{
    /// <summary>
    /// Next comes first here, unlike the other list nodes; moving it would misread both strings.
    /// </summary>
    public IntPtr Next;
    [MarshalAs(UnmanagedType.LPStr)] public string Device;
    [MarshalAs(UnmanagedType.LPStr)] public string Description;
}

/// <summary>libvlc_state_t.</summary>
public enum VlcState
{
    /// <summary>
    /// NothingSpecial is 0 and Error 7, by position.
    /// </summary>
    NothingSpecial, Opening, Buffering, Playing, Paused, Stopped, Ended, Error
}

/// <summary>libvlc_media_parsed_status_t.</summary>
public enum MediaParsedStatus
{
    /// <summary>
    /// Skipped is pinned to 1, so Failed, Timeout and Done follow as 2, 3 and 4; no name is 0.
    /// </summary>
    Skipped = 1, Failed, Timeout, Done
}

/// <summary>libvlc_meta_t.</summary>
public enum MetaDataType
{
    /// <summary>
    /// Values run from Title = 0 to DiscTotal = 25; inserting a name renumbers every later one.
    /// </summary>
    Title, Artist, Genre, Copyright, Album, TrackNumber, Description, Rating, Date, Setting, URL,
    Language, NowPlaying, Publisher, EncodedBy, ArtworkURL, TrackID, TrackTotal, Director, Season,
    Episode, ShowName, Actors, AlbumArtist, DiscNumber, DiscTotal
}
