/// <summary>
/// What AppUtilities.CheckRoguardSignature found in a card's config.bin; any value but None shows
/// the camera language setting.
/// </summary>
public enum CardFileInfo
{
    None,
    Signed
}
