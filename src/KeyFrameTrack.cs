/*
 * Adds a width and height, both fixed at construction, to the base track fields and to its text
 * form.
 */
using System.Text;

public class KeyFrameTrack : MediaTrack
{
	private readonly int width;
	private readonly int height;
	internal KeyFrameTrack(int id, int codec, int profile, int level, int width, int height) : base(id, codec, profile, level)
	{
		this.width = width;
		this.height = height;
	}
	public int Width => width;
	public int Height => height;
	public override string ToString()
	{
		System.Text.StringBuilder a = new System.Text.StringBuilder(200);
		// Base text comes first, then a bracketed suffix such as [WIDTH=640, HEIGHT=480].
		a.Append(base.ToString()).Append('[');
		a.Append("WIDTH=").Append(width).Append(", ");
		a.Append("HEIGHT=").Append(height).Append(']');
		return a.ToString();
	}
}
