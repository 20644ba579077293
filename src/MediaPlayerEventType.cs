/// <summary>
/// libvlc media player event numbers (libvlc_event_e in vlc/libvlc_events.h).
/// </summary>
public enum MediaPlayerEventType
{
    /// <summary>
    /// Later members take consecutive values, so inserting or reordering one shifts every later
    /// number: MediaPlayerPlaying is 0x104, MediaPlayerEndReached 0x109 and
    /// MediaPlayerSnapshotTaken 0x110.
    /// </summary>
    MediaPlayerMediaChanged = 0x100,
    MediaPlayerNothingSpecial,
    MediaPlayerOpening,
    MediaPlayerBuffering,
    MediaPlayerPlaying,
    MediaPlayerPaused,
    MediaPlayerStopped,
    MediaPlayerForward,
    MediaPlayerBackward,
    MediaPlayerEndReached,
    MediaPlayerEncounteredError,
    MediaPlayerTimeChanged,
    MediaPlayerPositionChanged,
    MediaPlayerSeekableChanged,
    MediaPlayerPausableChanged,
    MediaPlayerTitleChanged,
    MediaPlayerSnapshotTaken
}
