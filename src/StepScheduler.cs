/// <summary>
/// Everything held in CONFIG/config.bin, in file order: five raw byte sections, nine 128-byte
/// setting sections and the Status checksum byte. Every section is allocated here, because
/// ConfigManager reads and writes each one by its Length.
/// </summary>
public class StepScheduler
{
    public byte[] Flags = new byte[128];
    public byte[] Modes = new byte[128];
    public byte[] Reserve = new byte[128];
    public byte[] Spare = new byte[128];
    public byte[] Values = new byte[128];
    public ByteRecord Scanner = new ByteRecord();
    public PackedState Tracker = new PackedState();
    public PacketRecord Cache = new PacketRecord();
    public PacketCodec Router = new PacketCodec();
    public FlagPacket Results = new FlagPacket();
    public PresetPacket Logger = new PresetPacket();
    public PacketBuffer Parser = new PacketBuffer();
    public PacketEncoder Syncer = new PacketEncoder();
    public FlagPatternCodec Reporter = new FlagPatternCodec();
    public byte Status;

    /// <summary>
    /// The firmware text is the first section of the file, the same bytes the settings screen
    /// shows as system info, up to its first zero byte (all of them when there is none).
    /// </summary>
    public byte[] szFirmware
    {
        get { int end = System.Array.IndexOf(Flags, (byte)0); return end < 0 ? Flags : Flags[..end]; }
    }

    /// <summary>
    /// Puts the sections that have default values back to them; the other sections keep what they
    /// hold. The buffers are refilled from the fields on the next save.
    /// </summary>
    public void RunPhase05()
    {
        Scanner.ResetDefaults();
        Logger.ResetDefaults();
    }
}
