/// <summary>
/// One video frame's record from the AVI text stream: G-sensor sample and GPS fix.
/// </summary>
public class TrackEntry
{
    public ChannelSample NEDMHBKGBMM = new ChannelSample();

    public GpsFix MFANDBKKFFE = new GpsFix();
}

/// <summary>
/// G-sensor sample: x, y, z.
/// </summary>
public class ChannelSample
{
    public float BMICPNNOAIA;

    public float CBMIJIIPNHN;

    public float BPAADEKEIHF;
}

/// <summary>
/// GPS fix as NMEA gives it: latitude ddmm.mmmm and longitude dddmm.mmmm, with hemisphere flags
/// (0 for S and W, 1 for N and E) and speed in km/h.
/// </summary>
public class GpsFix
{
    public int DDCPDLCLGNG;

    public int EHEONCGFJCO;

    public float NCOLEICLHHC;

    public float MEJPIMMJEHI;

    public float OFADJCPAINF;
}
