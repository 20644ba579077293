/*
 * Adds a channel count and rate, both fixed at construction, to the base track fields and to its
 * text form.
 */
using System.Text;

public class AudioTrack : MediaTrack
{
	private readonly int channels;
	private readonly int rate;
	internal AudioTrack(int id, int codec, int profile, int level, int channels, int rate) : base(id, codec, profile, level)
	{
		this.channels = channels;
		this.rate = rate;
	}
	public int Rate => rate;
	public int Channels => channels;
	public override string ToString()
	{
		System.Text.StringBuilder a = new System.Text.StringBuilder(200);
		// Base text comes first, then a bracketed suffix such as [CHANNELS=2, RATE=48000].
		a.Append(base.ToString()).Append('[');
		a.Append("CHANNELS=").Append(channels).Append(", ");
		a.Append("RATE=").Append(rate).Append(']');
		return a.ToString();
	}
}
