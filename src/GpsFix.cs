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
