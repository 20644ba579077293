/*
 * Declares two data-contract classes: GPS, a time with two integer coordinates, and DRIVE, a
 * record of start and end times, distance, speeds and counts. Each property is a DataMember and is
 * serialized under its own name, except EventCount.
 */
using System.Runtime.Serialization;
[DataContract]
public class GPS
{
    [DataMember]
    public long TIME { get; set; }

    [DataMember]
    public int LATITUDE { get; set; }

    [DataMember]
    public int LONGITUDE { get; set; }
}

[DataContract]
public class DRIVE
{
    [DataMember]
    public int TYPE { get; set; }
    [DataMember]
    public long START { get; set; }
    [DataMember]
    public long END { get; set; }
    [DataMember]
    public int DISTANCE { get; set; }
    [DataMember]
    public int SPEEDMAX { get; set; }
    [DataMember]
    public int SPEEDAVG { get; set; }
    /// <summary>
    /// The serialized key stays EVTNUM whatever the property is called, and the Column attribute
    /// repeats that name separately.
    /// </summary>
    [DataMember(Name = "EVTNUM")]
    [Column("EVTNUM")]
    public int EventCount { get; set; }
    [DataMember]
    public int MOTNUM { get; set; }
    [DataMember]
    public int OFFTYPE { get; set; }
    [DataMember]
    public int RESERVED { get; set; }
    [DataMember]
    public long START_LOCAL { get; set; }
    [DataMember]
    public long END_LOCAL { get; set; }
}
