/// <summary>
/// Last setting section of config.bin (128 bytes). No screen edits it, so the table is written
/// back as it was read.
/// </summary>
public class FlagPatternCodec
{
    public byte[] PatternTable = new byte[128];

    public void ReadFlagsZeroSeqAllB()
    {
    }

    public void WriteFlagsZeroAll()
    {
    }
}
