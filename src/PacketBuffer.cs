/// <summary>
/// Time section of config.bin (128 bytes): SecondByte, the time-zone row of TimeZoneData, at byte
/// 1. The other bytes are kept as read.
/// </summary>
public class PacketBuffer
{
    public byte SecondByte;

    public byte[] Data = new byte[128];

    public void ReadFieldsFromDataZeroPlain()
    {
        this.SecondByte = this.Data[1];
    }

    public void ClearDataWriteFieldsAtZeroAlt()
    {
        this.Data[1] = this.SecondByte;
    }
}
