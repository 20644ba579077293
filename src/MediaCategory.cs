/// <summary>
/// Recording category of a clip, from the _INF_/_EVT_/_PRK_/_USR_ tag of its file name.
/// </summary>
public enum MediaCategory
{
    INF,
    EVENT,
    PARK,
    USER,
    NONE
}
