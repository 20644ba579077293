/// <summary>
/// Which panel SceneMsg shows: a message with OK, a yes/no question, the save-clips or the
/// save-snapshot dialog. Ok and yesno are the names some callers set for the OK and yes/no panels.
/// </summary>
public enum MessageButtons
{
    Ok2,
    YesNo,
    SaveVideo,
    SaveShot,
    Ok = Ok2,
    yesno = YesNo
}
