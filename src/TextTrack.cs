/// <summary>
/// Adds no fields, only forwarding the four constructor values to the base track.
/// </summary>
public class TextTrack : MediaTrack
{
	internal TextTrack(int id, int codec, int profile, int level) : base(id, codec, profile, level)
	{
	}
}
