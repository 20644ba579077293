/// <summary>
/// How much of an AVI AviStreamIndex reads: FULL walks every chunk and indexes each frame's
/// '03tx' record; AVIHEADER reads the main header (length) and stops.
/// </summary>
public enum LoadMode
{
    FULL,
    AVIHEADER
}
