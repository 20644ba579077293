/// <summary>
/// System section of config.bin (128 bytes): Mode, Armed (language), Charged (LED) and Trailer
/// (1 = mph, 0 = km/h) at bytes 0-3. The other bytes are kept as read.
/// </summary>
public class PacketCodec
{
    public ConfigManager.DisplayMode Mode;

    public byte Armed;

    public byte Charged;

    public byte Trailer;

    public byte[] PayloadBuffer = new byte[128];

    public void Deserialize10()
    {
        this.Mode = (ConfigManager.DisplayMode)this.PayloadBuffer[0];
        this.Armed = this.PayloadBuffer[1];
        this.Charged = this.PayloadBuffer[2];
        this.Trailer = this.PayloadBuffer[3];
    }

    public void Serialize22()
    {
        this.PayloadBuffer[0] = (byte)this.Mode;
        this.PayloadBuffer[1] = this.Armed;
        this.PayloadBuffer[2] = this.Charged;
        this.PayloadBuffer[3] = this.Trailer;
    }
}
