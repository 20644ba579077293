/// <summary>
/// Level of the player's log messages. DisableCaptions is the default (no log callback installed),
/// the value ReleaseResources compares with before unsetting the callback.
/// </summary>
public enum AudioMode
{
    Disable = 0,
    DisableCaptions = 0,
    Debug = 1,
    Warning = 2,
    Error = 3
}
