using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One stream of a video page: format code (itag), link, title and the format's video height and
/// audio bitrate.
/// </summary>
public class VideoStream
{
	/// <summary>
	/// The known format codes, as triples: itag, video height, audio bitrate (0 = no such track).
	/// </summary>
	private static readonly int[] Formats =
	{
		5, 240, 64, 6, 270, 64, 13, 0, 0, 17, 144, 24, 18, 360, 96, 22, 720, 192,
		34, 360, 128, 35, 480, 128, 36, 240, 38, 37, 1080, 192, 38, 3072, 192,
		43, 360, 128, 44, 480, 128, 45, 720, 192, 46, 1080, 192,
		133, 240, 0, 134, 360, 0, 135, 480, 0, 136, 720, 0, 137, 1080, 0, 160, 144, 0,
		139, 0, 48, 140, 0, 128, 141, 0, 256
	};

	public static IEnumerable<VideoStream> Defaults = Enumerable.Range(0, Formats.Length / 3)
		.Select(i => new VideoStream(Formats[3 * i]) { Resolution = Formats[3 * i + 1], AudioBitrate = Formats[3 * i + 2] }).ToList();

	public VideoStream(int formatCode)
	{
		FormatCode = formatCode;
	}

	public VideoStream(VideoStream info)
	{
		FormatCode = info.FormatCode;
		Resolution = info.Resolution;
		AudioBitrate = info.AudioBitrate;
	}

	public int FormatCode { get; private set; }

	/// <summary>Video height in lines.</summary>
	public int Resolution { get; private set; }

	/// <summary>Audio bitrate in kbit/s.</summary>
	public int AudioBitrate { get; private set; }

	/// <summary>The stream's link.</summary>
	public string DownloadUrl { get; set; }

	/// <summary>The video's title.</summary>
	public string Title { get; set; }

	/// <summary>The link's signature is scrambled and must be deciphered before playing.</summary>
	public bool RequiresDecryption { get; set; }

	/// <summary>The scrambled signature has been deciphered.</summary>
	public bool IsDecrypted { get; set; }

	public string PlayerVersion { get; set; }
}
