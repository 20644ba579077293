using System;
using System.Globalization;

public partial class AviStreamIndex
{
    /// <summary>
    /// Chunk handler of the walkers. 'avih' (AVI main header) gives ElapsedTime (microseconds per
    /// frame) and PlaybackScale (total frames); in AVIHEADER mode that is all, so the load stops
    /// there. In FULL mode each '03tx' chunk (one a frame) adds a TrackEntry.
    /// </summary>
    public static void ProcessChunk(ChunkReader reader, int id, int length, int paddedLength)
    {
        string tag = ChunkReader.FromFourCC(id);
        if (tag == MainHeaderTag)
        {
            byte[] header = reader.ReadData(length);
            ElapsedTime = BitConverter.ToInt32(header, 0);
            PlaybackScale = BitConverter.ToInt32(header, 16);
            if (CurrentLoadMode == LoadMode.AVIHEADER) IsCancelled = true;
        }
        else if (tag == TextStreamTag && CurrentLoadMode == LoadMode.FULL)
        {
            Tracks.Add(ParseTrackEntry(reader.ReadText(length)));
        }
    }

    /// <summary>
    /// A frame's text record: "ddmm.mmmm,N|S,dddmm.mmmm,E|W,speed,x,y,z" (speed in km/h, G-sensor
    /// x/y/z). Fields may be empty (no GPS fix); missing ones stay 0.
    /// </summary>
    static TrackEntry ParseTrackEntry(string text)
    {
        string[] f = text.Trim('\0', ' ', '\r', '\n').Split(',');
        TrackEntry entry = new TrackEntry();
        entry.Gps.Latitude = ParseField(f, 0);
        entry.Gps.NorthFlag = f.Length > 1 && f[1].Trim() == "N" ? 1 : 0;
        entry.Gps.Longitude = ParseField(f, 2);
        entry.Gps.EastFlag = f.Length > 3 && f[3].Trim() == "E" ? 1 : 0;
        entry.Gps.Speed = ParseField(f, 4);
        entry.GSensor.X = ParseField(f, 5);
        entry.GSensor.Y = ParseField(f, 6);
        entry.GSensor.Z = ParseField(f, 7);
        return entry;
    }

    static float ParseField(string[] fields, int index)
    {
        float value;
        if (index < fields.Length && float.TryParse(fields[index].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return 0f;
    }
}
