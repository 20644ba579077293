/// <summary>
/// Holds only the base track's id, codec, profile and level, adding nothing.
/// </summary>
public class UnknownTrack : MediaTrack
{
	internal UnknownTrack(int id, int codec, int profile, int level) : base(id, codec, profile, level)
	{
	}
}
