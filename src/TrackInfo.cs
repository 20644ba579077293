/// <summary>
/// Holds an immutable pairing of an integer id and a name, both fixed by the internal constructor
/// and never changed afterwards. Every accessor returning an int hands back the same id, and every
/// accessor returning a string hands back the same name, so all of them agree on any instance.
/// ToString renders both values in one bracketed line.
/// </summary>
public class TrackInfo
{
    /// <summary>
    /// Readonly and assigned only in the constructor, so every id-returning member of an instance
    /// yields the same value; any int is accepted, including zero and negatives.
    /// </summary>
    private readonly int id;

    /// <summary>
    /// Also readonly and set only in the constructor; it is stored as given with no null or empty
    /// check, so any name accessor can return null.
    /// </summary>
    private readonly string name;

    public int GetTrackId()
    {
        return id;
    }

    /// <summary>
    /// Property form of the name; it reads the same field as the GetXxxName methods and GetLabel.
    /// </summary>
    public string Name
    {
        get { return name; }
    }

    public string GetTrackName()
    {
        return name;
    }

    public string GetEntryName()
    {
        return name;
    }

    public int GetEntryId()
    {
        return id;
    }

    public string GetSlotName()
    {
        return name;
    }

    public int GetSlotId()
    {
        return id;
    }

    public string GetRecordName()
    {
        return name;
    }

    public int GetRecordId()
    {
        return id;
    }

    public string GetItemName()
    {
        return name;
    }

    public string GetFileName()
    {
        return name;
    }

    public int GetItemId()
    {
        return id;
    }

    public string GetStreamName()
    {
        return name;
    }

    public string GetSourceName()
    {
        return name;
    }

    public override string ToString()
    {
        // The 100 is only a starting capacity; the builder grows if the name is longer.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(100);
        builder.Append("TrackInfo").Append('[');
        builder.Append("ID=").Append(id).Append(',');
        // A null name appends nothing, so id 7 with a null name gives "TrackInfo[ID=7,NAME=]",
        // while name "Intro" gives "TrackInfo[ID=7,NAME=Intro]".
        builder.Append("NAME=").Append(name).Append(']');
        return (builder).ToString();
    }

    public string GetTargetName()
    {
        return name;
    }

    public int GetFileId()
    {
        return id;
    }

    public int GetStreamId()
    {
        return id;
    }

    public int GetSourceId()
    {
        return id;
    }

    public string GetGroupName()
    {
        return name;
    }

    public string GetChannelName()
    {
        return name;
    }

    public string GetPlaylistName()
    {
        return name;
    }

    public int GetTargetId()
    {
        return id;
    }

    public int GetGroupId()
    {
        return id;
    }

    /// <summary>
    /// Internal, so only code in the same assembly can create instances; both arguments are stored
    /// unchanged.
    /// </summary>
    internal TrackInfo(int id, string name)
    {
        this.id = id;
        this.name = name;
    }

    public string GetMarkerName()
    {
        return name;
    }

    public string GetSceneName()
    {
        return name;
    }

    public string GetClipName()
    {
        return name;
    }

    public int GetChannelId()
    {
        return id;
    }

    public int GetPlaylistId()
    {
        return id;
    }

    public string GetBlockName()
    {
        return name;
    }

    public int GetMarkerId()
    {
        return id;
    }

    public string GetPageName()
    {
        return name;
    }

    public string GetSectionName()
    {
        return name;
    }

    public int GetSceneId()
    {
        return id;
    }

    public string GetLayerName()
    {
        return name;
    }

    public string GetTagName()
    {
        return name;
    }

    public int GetTrackNumber()
    {
        return id;
    }

    public int GetClipId()
    {
        return id;
    }

    public int GetBlockId()
    {
        return id;
    }

    public string GetCueName()
    {
        return name;
    }

    public int GetPageId()
    {
        return id;
    }

    public int GetSectionId()
    {
        return id;
    }

    public int GetLayerId()
    {
        return id;
    }

    /// <summary>
    /// Property form of the id; it returns the same field as the GetXxxId methods, GetTrackNumber,
    /// GetIndex, GetOrdinal and GetSequence.
    /// </summary>
    public int Id
    {
        get { return id; }
    }

    public int GetTagId()
    {
        return id;
    }

    public int GetCueId()
    {
        return id;
    }

    public string GetNodeName()
    {
        return name;
    }

    public string GetSegmentName()
    {
        return name;
    }

    public int GetNodeId()
    {
        return id;
    }

    public int GetSegmentId()
    {
        return id;
    }

    public string GetFrameName()
    {
        return name;
    }

    public int GetFrameId()
    {
        return id;
    }

    /// <summary>
    /// Returns the stored id itself rather than a computed position in any collection.
    /// </summary>
    public int GetIndex()
    {
        return id;
    }

    public int GetOrdinal()
    {
        return id;
    }

    public string GetLabel()
    {
        return name;
    }

    /// <summary>
    /// Like GetIndex and GetOrdinal, this returns the id unchanged, so there is no separate
    /// sequence counter.
    /// </summary>
    public int GetSequence()
    {
        return id;
    }
}
