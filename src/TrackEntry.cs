/// <summary>
/// One video frame's record from the AVI text stream: G-sensor sample and GPS fix.
/// </summary>
public class TrackEntry
{
    public ChannelSample GSensor = new ChannelSample();

    public GpsFix Gps = new GpsFix();
}
