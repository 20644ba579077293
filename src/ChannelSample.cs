/// <summary>
/// G-sensor sample: x, y, z.
/// </summary>
public class ChannelSample
{
    public float X;

    public float Y;

    public float Z;
}
