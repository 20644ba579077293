using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A video service the selector can ask: whether it takes a URL, and the coroutine that reads all
/// videos of that URL.
/// </summary>
public abstract class LoaderBase
{
	public abstract bool IsValidUrl(string url);

	public abstract IEnumerator GetVideos(string url, Action<List<Option>> onComplete, Action<string> onError = null);
}
