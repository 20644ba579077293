using System;
using UnityEngine;
public class MediaStatsReader
{

	private AndroidJavaObject player;

	/// <summary>
	/// Last parsed values; the getter returns them unchanged when the player is null or the Java
	/// call returns null.
	/// </summary>
	private MediaSettings stats;

	public MediaSettings ExpandedMediaStats
	{
		get
		{
			if (player != (AndroidJavaObject)null) { string rawStats = player.Call<string>("expandedGetMediaStats"); if (rawStats != null) { string[] parts = rawStats.Split('@'); int.TryParse(parts[0], out stats.ReadBytes); float.TryParse(parts[1], out stats.InputBitrate); int.TryParse(parts[2], out stats.DemuxReadBytes); float.TryParse(parts[3], out stats.DemuxBitrate); int.TryParse(parts[4], out stats.DemuxCorrupted); int.TryParse(parts[5], out stats.DemuxDiscontinuity); int.TryParse(parts[6], out stats.DecodedVideo); int.TryParse(parts[7], out stats.DecodedAudio); int.TryParse(parts[8], out stats.DisplayedPictures); int.TryParse(parts[9], out stats.LostPictures); int.TryParse(parts[10], out stats.PlayedAudioBuffers); int.TryParse(parts[11], out stats.LostAudioBuffers); int.TryParse(parts[12], out stats.SentPackets); int.TryParse(parts[13], out stats.SentBytes); float.TryParse(parts[14], out stats.SendBitrate); } }
			return stats;
		}
	}

	/// <summary>
	/// A null player is allowed; the getter then skips the Java call.
	/// </summary>
	public MediaStatsReader(AndroidJavaObject androidPlayer)
	{
		player = androidPlayer;
	}
}
