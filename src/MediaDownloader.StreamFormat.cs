using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// A stream found on a YouTube watch page; its quality comes from the link's format code (itag).
/// </summary>
public partial class MediaDownloader : Option
{
	public MediaDownloader(string title, ConfigItem query, string jsPlayerUrl)
	{
		int itag = int.Parse(new ArrayDictionary(query.Uri)["itag"]);
		VideoStream format = VideoStream.Defaults.FirstOrDefault(s => s.FormatCode == itag) ?? new VideoStream(itag);
		Resolution = format.Resolution;
		AudioBitrate = format.AudioBitrate;
	}

	/// <summary>Video height in lines.</summary>
	public int Resolution { get; private set; }

	/// <summary>Audio bitrate in kbit/s.</summary>
	public int AudioBitrate { get; private set; }

	private partial class TransformRouter
	{
		private enum TransformMode
		{
			Reverse,
			Slice,
			Swap
		}

		private readonly Dictionary<string, TransformMode> keyModes = new Dictionary<string, TransformMode>();

		private readonly StringBuilder workBuilder = new StringBuilder();

		// The index argument of a step such as "xy.ab(a,3)".
		private readonly Regex digitPattern = new Regex(@"\(\w+,(\d+)\)");
	}
}
