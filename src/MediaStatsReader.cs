using System;
using UnityEngine;
public class MediaStatsReader
{

	private AndroidJavaObject player;

	private MediaSettings stats;

	/// <summary>
	/// With no player or a null reply, returns the last stored stats unchanged.
	/// </summary>
	public MediaSettings ExpandedMediaStats
	{
		get
		{
			// Expects at least 15 '@'-separated fields; fewer makes parts[n] throw
			// IndexOutOfRangeException. A field that fails to parse is set to 0 by TryParse, and
			// float parsing follows the current culture.
			if (player != (AndroidJavaObject)null) { string rawStats = player.Call<string>("expandedGetMediaStats"); if (rawStats != null) { string[] parts = rawStats.Split('@'); int.TryParse(parts[0], out stats.JANMKLHNDCN); float.TryParse(parts[1], out stats.DOABBHGJACJ); int.TryParse(parts[2], out stats.DNIEPECNHEA); float.TryParse(parts[3], out stats.OACNAEHOMPJ); int.TryParse(parts[4], out stats.CBNPHKPHMIC); int.TryParse(parts[5], out stats.NBDNPENLECO); int.TryParse(parts[6], out stats.MENHECBCIDG); int.TryParse(parts[7], out stats.AAPALFHEEBA); int.TryParse(parts[8], out stats.BIFHGGDAJGB); int.TryParse(parts[9], out stats.KIHPMMJPOMH); int.TryParse(parts[10], out stats.IIBDHINFKDG); int.TryParse(parts[11], out stats.KMGOBGGJICP); int.TryParse(parts[12], out stats.LELBFAOBCBI); int.TryParse(parts[13], out stats.JELLPGMNPJE); float.TryParse(parts[14], out stats.AJONKIMJFKB); } }
			return stats;
		}
	}

	public MediaStatsReader(AndroidJavaObject androidPlayer)
	{
		player = androidPlayer;
	}
}
