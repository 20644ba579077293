/// <summary>
/// GPS fix as NMEA gives it: latitude ddmm.mmmm and longitude dddmm.mmmm, with hemisphere flags
/// (0 for S and W, 1 for N and E) and speed in km/h.
/// </summary>
public class GpsFix
{
    public int NorthFlag;

    public int EastFlag;

    public float Speed;

    public float Latitude;

    public float Longitude;
}
