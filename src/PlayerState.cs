/// <summary>
/// Player states and events in the numbering the native plugin reports them
/// (stubs/UniversalMediaPlayer), which VlcMediaPlayerBridge casts straight to this enum.
/// </summary>
public enum PlayerState
{
    Empty,
    Opening,
    Buffering,
    ImageReady,
    Prepared,
    Playing,
    Paused,
    Stopped,
    EndReached,
    EncounteredError,
    TimeChanged,
    PositionChanged,
    SnapshotTaken
}
