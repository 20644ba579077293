using System.Text;

/// <summary>
/// Elementary stream of the media as libvlc reports it; base of the audio, video, text and
/// unknown tracks.
/// </summary>
public class MediaTrack
{
	private readonly int id;
	private readonly int codec;
	private readonly int profile;
	private readonly int level;
	internal MediaTrack(int id, int codec, int profile, int level)
	{
		this.id = id;
		this.codec = codec;
		this.profile = profile;
		this.level = level;
	}
	public int Id => id;
	public int Codec => codec;
	public int Profile => profile;
	public int Level => level;
	public override string ToString()
	{
		StringBuilder a = new StringBuilder(200);
		a.Append("[ID=").Append(id).Append(", ");
		a.Append("CODEC=").Append(codec).Append(", ");
		a.Append("PROFILE=").Append(profile).Append(", ");
		a.Append("LEVEL=").Append(level).Append(']');
		return a.ToString();
	}
}

/// <summary>
/// libvlc_track_type_t.
/// </summary>
public enum TrackType
{
	Unknown = -1,
	Audio = 0,
	Video = 1,
	Text = 2
}
