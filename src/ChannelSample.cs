/// <summary>
/// G-sensor sample: x, y, z.
/// </summary>
public class ChannelSample
{
    public float BMICPNNOAIA;

    public float CBMIJIIPNHN;

    public float BPAADEKEIHF;
}
