/// <summary>
/// What AppUtilities.CheckRoguardSignature finds in a card's config.bin: Plain, or Signed when the
/// file carries the signature. The settings screen shows its language panel only for Signed.
/// </summary>
public enum CardFileInfo
{
    Plain,
    Signed
}
