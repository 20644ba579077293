/// <summary>
/// Holds a fixed table of time zones, one row each, with columns for the row index as text, the UTC
/// offset as signed "H:MM" text and place names, and reads it through static methods that take a
/// row index. GetRowCount and GetFieldCount give the table's size for looping over it,
/// GetOffsetAndCities builds a display label, and GetUtcOffsetSeconds turns the offset column into
/// signed seconds. An index outside the rows throws IndexOutOfRangeException.
/// </summary>
public class TimeZoneData
{
	public static int GetFieldCount()
	{
		return zones.GetLength(1);
	}

	private static string[,] zones = {
		{
			"0",
			"+14:00",
			"Kiribati"
		},
		{
			"1",
			"+13:00",
			"Kirimati Island"
		},
		{
			"2",
			"+12:45",
			"Samoa"
		},
		{
			"3",
			"+12:00",
			"Fiji, Nuku'alofa"
		},
		{
			"4",
			"+11:30",
			"Norfuk"
		},
		{
			"5",
			"+11:00",
			"Auckland, Wellington"
		},
		{
			"6",
			"+10:30",
			"Chokurdakh"
		},
		{
			"7",
			"+10:00",
			"Hobart"
		},
		{
			"8",
			"+9:30",
			"Guam, Port Moresby"
		},
		{
			"9",
			"+9:00",
			"Tokyo, Seoul"
		},
		{
			"10",
			"+8:45",
			"Caiguna"
		},
		{
			"11",
			"+8:00",
			"Taipei, Singapore"
		},
		{
			"12",
			"+7:00",
			"Beijing"
		},
		{
			"13",
			"+6:30",
			"Hovd"
		},
		{
			"14",
			"+6:00",
			"Bangkok, Hanoi, Jakarta"
		},
		{
			"15",
			"+5:45",
			"Omsk"
		},
		{
			"16",
			"+5:30",
			"Kathmandu"
		},
		{
			"17",
			"+5:00",
			"Islamabad, Karachi"
		},
		{
			"18",
			"+4:30",
			"Ekaterinburg"
		},
		{
			"19",
			"+4:00",
			"Baku"
		},
		{
			"20",
			"+3:30",
			"Abu Dhabi, Muscat"
		},
		{
			"21",
			"+3:00",
			"Moscow"
		},
		{
			"22",
			"+2:00",
			"Cairo"
		},
		{
			"23",
			"+1:00",
			"Paris, Madrid"
		},
		{
			"24",
			"+0:00",
			"GMT"
		},
		{
			"25",
			"-1:00",
			"Casablanca"
		},
		{
			"26",
			"-2:00",
			"Cabo Verde Is."
		},
		{
			"27",
			"-3:00",
			"Buenos Aires"
		},
		{
			"28",
			"-3:30",
			"Brasilia"
		},
		{
			"29",
			"-4:00",
			"Caracas"
		},
		{
			"30",
			"-5:00",
			"Eastern Time"
		},
		{
			"31",
			"-6:00",
			"Central Time"
		},
		{
			"32",
			"-7:00",
			"Mountain Time"
		},
		{
			"33",
			"-8:00",
			"Pacific Time"
		},
		{
			"34",
			"-9:00",
			"Alaska"
		},
		{
			"35",
			"-9:30",
			"Marquesas Islands"
		},
		{
			"36",
			"-10:00",
			"Hawaii"
		},
		{
			"37",
			"-11:00",
			"Coordinated Universal Time-11"
		},
		{
			"38",
			"-12:00",
			"International Date Line West"
		}
	};

	public static int GetRowCount()
	{
		return zones.GetLength(0);
	}

	/// <summary>
	/// Row 16, for example, gives "+5:30 Kathmandu".
	/// </summary>
	public static string GetOffsetAndCities(int index)
	{
		return zones[index, 1] + " " + zones[index, 2];
	}

	public static int GetUtcOffsetSeconds(int index)
	{
		string[] array = zones[index, 1].Split(new char[]
		{
			':'
		});
		// int.Parse accepts the leading "+" or "-", so the hours keep their sign while the minutes
		// come out unsigned.
		int num = int.Parse(array[0]);
		int num2 = int.Parse(array[1]);
		// Negating the minutes for negative hours makes them count the same way: "-3:30" becomes
		// -3 and -30.
		if (num < 0)
		{
			num2 = -num2;
		}
		// "+5:45" gives 5 * 3600 + 45 * 60 = 20700, and "-3:30" gives -10800 - 1800 = -12600.
		int num3 = num * 60 * 60 + num2 * 60;
		return num3;
	}
}
