/// <summary>Native wrapper of a platform (libVLC bridge, Android bridge).</summary>
internal interface MediaPlayerBase { }

/// <summary>Marks a wrapper that drives playback.</summary>
internal interface IPlayerControl { }

/// <summary>Marks a wrapper that lists and selects tracks.</summary>
internal interface IPlayerTracks { }

/// <summary>Marks a wrapper that renders video into a surface or buffer.</summary>
internal interface IPlayerSurface { }

/// <summary>Marks a wrapper that hands out audio samples.</summary>
internal interface IPlayerAudio { }
