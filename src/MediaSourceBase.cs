using System;
using System.Collections;

/// <summary>
/// A video host the stream loader can ask: the URL prefixes it accepts, the coroutine that reads a
/// page into its streams, and the one that makes a stream's link playable.
/// </summary>
public interface MediaSourceBase
{
	string[] GetUrlPrefixes();

	IEnumerator ScanPageForInfos(string url, Action<string, VideoStream[]> onLoaded, Action<string> errorCallback);

	IEnumerator StreamVideoInfo(VideoStream video, Action<VideoStream> completed);
}
