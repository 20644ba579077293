/// <summary>
/// Memory section of config.bin (128 bytes): Flag3, the record size / memory split (0-3), at byte
/// 3. The other bytes are kept as read.
/// </summary>
public class FlagPacket
{
    public byte Flag3;

    public byte[] Buffer = new byte[128];

    public void LoadFlags13()
    {
        this.Flag3 = this.Buffer[3];
    }

    public void StoreFlags8()
    {
        this.Buffer[3] = this.Flag3;
    }
}
