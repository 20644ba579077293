/*
 * Caches arrays of VideoStream per URL and loads missing ones through a media source whose URL
 * prefixes match the URL. Each Request method first checks the cache and, on a hit, calls
 * onSuccess at once. On a miss it runs one of the prefix checks, which also sets currentSource. It
 * then stops any earlier page scan, stores the caller's callbacks and starts ScanPageForInfos as a
 * coroutine on owner. A private callback adds the result to the cache, sets isLoaded and calls
 * onLoaded. The Select methods pick one stream from an array by Resolution, some also filtering on
 * AudioBitrate or a quality cap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VideoStreamLoader
{
	/// <summary>
	/// Every coroutine here is started and stopped on this object, so StopCoroutine receives the
	/// same enumerator it was given.
	/// </summary>
	private MonoBehaviour owner;

	/// <summary>
	/// Keyed by the exact URL string. The store callbacks use Add, which throws ArgumentException
	/// if that URL is already a key.
	/// </summary>
	private Dictionary<string, VideoStream[]> cache;

	private List<MediaSourceBase> sources;

	/// <summary>
	/// Null until a URL check finds a matching prefix. ScanPageForInfos and StreamVideoInfo are
	/// called on it, so a check must run first.
	/// </summary>
	private MediaSourceBase currentSource;

	/// <summary>
	/// Holds the one running page scan. Each new request stops it before starting another, so only
	/// the latest request's callbacks fire.
	/// </summary>
	private System.Collections.IEnumerator loadRoutine;

	private System.Collections.IEnumerator updateRoutine;

	private bool isLoaded;

	/// <summary>
	/// Shared by all Request methods and overwritten by each one, so a replaced request's onSuccess
	/// is never called.
	/// </summary>
	private Action<VideoStream[]> onLoaded;

	private Action<string> onError;

	private Action<VideoStream> onStreamUpdated;

	public bool IsLoaded => isLoaded;

	public VideoStreamLoader(MonoBehaviour owner)
	{
		this.owner = owner;
		cache = new Dictionary<string, VideoStream[]>();
		sources = new List<MediaSourceBase>();
		// ItemLookup is the only source registered, so every URL check tests only its prefixes.
		sources.Add(new ItemLookup());
	}

	public VideoStream SelectStreamForQuality(VideoStream[] streams, int maxQuality)
	{
		// Starting from a stream built with 0 means only streams whose Resolution is above 0 and
		// at most maxQuality can win. If none qualifies, this placeholder is returned rather than
		// null.
		VideoStream result = new VideoStream(0);
		foreach (VideoStream stream in streams)
		{
			// Example: Resolutions 360, 720 and 1080 with maxQuality 720 give 720. With equal
			// Resolutions, the strict > keeps the earlier stream.
			if (stream.Resolution <= maxQuality && stream.Resolution > result.Resolution)
			{
				result = stream;
			}
		}
		return result;
	}

	public void ClearCache()
	{
		cache.Clear();
	}

	/// <summary>
	/// onSuccess is called without a null check on a cache hit. After a load, OnStreamsParsed sets
	/// isLoaded to true.
	/// </summary>
	public void RequestStreamsStrict(string url, Action<VideoStream[]> onSuccess, Action<string> onFailure)
	{
		if (GetCachedStreams(url) != null)
		{
			onSuccess(cache[url]);
			return;
		}
		if (!IsUrlRejected(url))
		{
			isLoaded = false;
			if (loadRoutine != null)
			{
				owner.StopCoroutine(loadRoutine);
			}
			onLoaded = onSuccess;
			onError = onFailure;
			// The callback is given a URL and the parsed streams, and caches the streams under
			// that URL.
			loadRoutine = currentSource.ScanPageForInfos(url, OnStreamsParsed, onError);
			owner.StartCoroutine(loadRoutine);
		}
		else if (onFailure != null)
		{
			onFailure("1000" + url);
		}
		else
		{
			Debug.LogError("ToggleWifi" + url);
		}
	}

	/// <summary>
	/// Same as RequestStreamsStrict except that it uses OnStreamsParsedPending, which leaves
	/// isLoaded false after the streams arrive.
	/// </summary>
	public void RequestStreamsLenient(string url, Action<VideoStream[]> onSuccess, Action<string> onFailure)
	{
		if (GetCachedStreams(url) != null)
		{
			onSuccess(cache[url]);
			return;
		}
		if (!IsUrlUnsupported(url))
		{
			isLoaded = false;
			if (loadRoutine != null)
			{
				owner.StopCoroutine(loadRoutine);
			}
			onLoaded = onSuccess;
			onError = onFailure;
			loadRoutine = currentSource.ScanPageForInfos(url, OnStreamsParsedPending, onError);
			owner.StartCoroutine(loadRoutine);
		}
		else if (onFailure != null)
		{
			onFailure("Text" + url);
		}
		else
		{
			Debug.LogError("Toggle2" + url);
		}
	}

	/// <summary>
	/// The Count check only skips the lookup when the cache is empty; a missing URL gives null.
	/// </summary>
	public VideoStream[] FindCachedStreams(string url)
	{
		if (cache.Count > 0 && cache.ContainsKey(url))
		{
			return cache[url];
		}
		return null;
	}

	/// <summary>
	/// This and the other bool getters below all return the same isLoaded field as IsLoaded.
	/// </summary>
	public bool GetLoadedFlag()
	{
		return isLoaded;
	}

	public bool ReadLoadedState()
	{
		return isLoaded;
	}

	public void ResetCache()
	{
		cache.Clear();
	}

	/// <summary>
	/// Callback used by RequestStreamsDirect; it caches the streams and marks loading as done.
	/// </summary>
	private void OnStreamsStored(string url, VideoStream[] streams)
	{
		cache.Add(url, streams);
		isLoaded = true;
		if (onLoaded != null)
		{
			onLoaded(streams);
		}
	}

	public void EmptyCache()
	{
		cache.Clear();
	}

	public VideoStream SelectBestStream(VideoStream[] streams)
	{
		// The running best starts at 1, so a stream must have Resolution of 2 or more to
		// replace the default index 0.
		int num = 1;
		int result = 0;
		for (int i = 0; i < streams.Length; i++)
		{
			// Example: [360 with AudioBitrate 128, 720 with AudioBitrate 0] returns the 360
			// stream, because streams without audio are skipped.
			if (streams[i].AudioBitrate > 0 && streams[i].Resolution > num)
			{
				num = streams[i].Resolution;
				result = i;
			}
		}
		// streams must not be empty, because index 0 is read even when nothing passes the filter.
		// For example, if every Resolution is at most 1, streams[0] is returned.
		return streams[result];
	}

	/// <summary>
	/// LookupCachedStreams returns null until the cache holds at least two entries. With one cached
	/// entry, even a cached URL goes on to the URL check.
	/// </summary>
	public void RequestStreamsViaHostMatch(string url, Action<VideoStream[]> onSuccess, Action<string> onFailure)
	{
		if (LookupCachedStreams(url) != null)
		{
			onSuccess(cache[url]);
			return;
		}
		if (!IsUnknownUrlByLoop(url))
		{
			isLoaded = false;
			if (loadRoutine != null)
			{
				owner.StopCoroutine(loadRoutine);
			}
			onLoaded = onSuccess;
			onError = onFailure;
			loadRoutine = currentSource.ScanPageForInfos(url, OnStreamsParsedPending, onError);
			owner.StartCoroutine(loadRoutine);
		}
		else if (onFailure != null)
		{
			onFailure("{0:D2}:{1:D2}" + url);
		}
		else
		{
			Debug.LogError("scripted command" + url);
		}
	}

	/// <summary>
	/// Replaces every cached entry whose DownloadUrl matches. If the stream needs decryption, it
	/// also restarts the single update coroutine.
	/// </summary>
	public void UpdateStreamEntry(VideoStream stream, Action<VideoStream> onUpdated)
	{
		foreach (KeyValuePair<string, VideoStream[]> entry in cache)
		{
			for (int i = 0; i < entry.Value.Length; i++)
			{
				if (entry.Value[i].DownloadUrl != stream.DownloadUrl)
				{
					continue;
				}
				if (stream.RequiresDecryption && !stream.IsDecrypted)
				{
					if (updateRoutine != null)
					{
						owner.StopCoroutine(updateRoutine);
					}
					onStreamUpdated = onUpdated;
					updateRoutine = currentSource.StreamVideoInfo(stream, OnStreamUpdated);
					owner.StartCoroutine(updateRoutine);
					// IsDecrypted is left false, so calling this again with the same stream stops
					// and restarts its update coroutine.
					stream.IsDecrypted = false;
				}
				entry.Value[i] = stream;
			}
		}
	}

	public bool QueryLoaded()
	{
		return isLoaded;
	}

	/// <summary>
	/// Caches the streams but sets isLoaded to false, so IsLoaded reads false after a load that
	/// went through this callback.
	/// </summary>
	private void OnStreamsParsedPending(string url, VideoStream[] streams)
	{
		cache.Add(url, streams);
		isLoaded = false;
		if (onLoaded != null)
		{
			onLoaded(streams);
		}
	}

	/// <summary>
	/// The placeholder starts at 1, so only Resolutions from 2 up to maxQuality can win. Example:
	/// maxQuality 1 returns the placeholder.
	/// </summary>
	public VideoStream SelectStreamUpToLimit(VideoStream[] streams, int maxQuality)
	{
		VideoStream result = new VideoStream(1);
		foreach (VideoStream stream in streams)
		{
			if (stream.Resolution <= maxQuality && stream.Resolution > result.Resolution)
			{
				result = stream;
			}
		}
		return result;
	}

	public VideoStream SelectStreamInRange(VideoStream[] streams, int maxQuality)
	{
		VideoStream result = new VideoStream(1);
		VideoStream[] array = streams;
		// The loop starts at index 1, so streams[0] is never considered.
		for (int i = 1; i < array.Length; i++)
		{
			VideoStream stream = array[i];
			if (stream.Resolution <= maxQuality && stream.Resolution > result.Resolution)
			{
				result = stream;
			}
		}
		return result;
	}

	public bool CheckLoadedFlag()
	{
		return isLoaded;
	}

	/// <summary>
	/// Uses FindCachedStreams and OnStreamsStored, so a finished load sets isLoaded to true.
	/// </summary>
	public void RequestStreamsDirect(string url, Action<VideoStream[]> onSuccess, Action<string> onFailure)
	{
		if (FindCachedStreams(url) != null)
		{
			onSuccess(cache[url]);
			return;
		}
		if (!IsUrlUnsupported(url))
		{
			isLoaded = false;
			if (loadRoutine != null)
			{
				owner.StopCoroutine(loadRoutine);
			}
			onLoaded = onSuccess;
			onError = onFailure;
			loadRoutine = currentSource.ScanPageForInfos(url, OnStreamsStored, onError);
			owner.StartCoroutine(loadRoutine);
		}
		else if (onFailure != null)
		{
			onFailure(".mp4" + url);
		}
		else
		{
			Debug.LogError("D2" + url);
		}
	}

	public VideoStream SelectFallbackStream(VideoStream[] streams)
	{
		int num = 1;
		int result = 0;
		// streams[0] is the default and is never tested. An empty array throws on the final index
		// read.
		for (int i = 1; i < streams.Length; i++)
		{
			if (streams[i].AudioBitrate > 0 && streams[i].Resolution > num)
			{
				num = streams[i].Resolution;
				result = i;
			}
		}
		return streams[result];
	}

	public VideoStream SelectStreamByScore(VideoStream[] streams)
	{
		int num = 0;
		int result = 0;
		for (int i = 0; i < streams.Length; i++)
		{
			// Requires AudioBitrate of 2 or more and Resolution of at least 1. Example:
			// [AudioBitrate 1 at 1080, AudioBitrate 96 at 480] returns the 480 stream at index 1.
			if (streams[i].AudioBitrate > 1 && streams[i].Resolution > num)
			{
				num = streams[i].Resolution;
				result = i;
			}
		}
		return streams[result];
	}

	public VideoStream SelectStreamByRank(VideoStream[] streams)
	{
		int num = 0;
		int result = 0;
		for (int i = 0; i < streams.Length; i++)
		{
			// Any stream with audio and a positive Resolution can win. If none does, streams[0] is
			// returned, so the array must not be empty.
			if (streams[i].AudioBitrate > 0 && streams[i].Resolution > num)
			{
				num = streams[i].Resolution;
				result = i;
			}
		}
		return streams[result];
	}

	public VideoStream[] LookupCachedStreams(string url)
	{
		// Needs more than one entry in the cache before it looks the URL up; otherwise it returns
		// null.
		if (cache.Count > 1 && cache.ContainsKey(url))
		{
			return cache[url];
		}
		return null;
	}

	public bool GetIsLoaded()
	{
		return isLoaded;
	}

	private void OnStreamUpdated(VideoStream stream)
	{
		// Called without a null check. onStreamUpdated is assigned just before the update
		// coroutine starts.
		onStreamUpdated(stream);
	}

	private void OnStreamsParsedReset(string url, VideoStream[] streams)
	{
		cache.Add(url, streams);
		// Used by RequestStreamsWithFlag and RequestStreamsTolerant, which set isLoaded to true
		// while loading. This callback sets it back to false when the streams arrive.
		isLoaded = false;
		if (onLoaded != null)
		{
			onLoaded(streams);
		}
	}

	public void DropCache()
	{
		cache.Clear();
	}

	public VideoStream SelectStreamByOrder(VideoStream[] streams)
	{
		// Same filter and result as SelectStreamByRank: highest positive Resolution among streams
		// with AudioBitrate above 0, or index 0.
		int num = 0;
		int result = 0;
		for (int i = 0; i < streams.Length; i++)
		{
			if (streams[i].AudioBitrate > 0 && streams[i].Resolution > num)
			{
				num = streams[i].Resolution;
				result = i;
			}
		}
		return streams[result];
	}

	public void PatchStreamEntry(VideoStream stream, Action<VideoStream> onUpdated)
	{
		foreach (KeyValuePair<string, VideoStream[]> entry in cache)
		{
			for (int i = 0; i < entry.Value.Length; i++)
			{
				if (entry.Value[i].DownloadUrl != stream.DownloadUrl)
				{
					continue;
				}
				if (stream.RequiresDecryption && !stream.IsDecrypted)
				{
					if (updateRoutine != null)
					{
						owner.StopCoroutine(updateRoutine);
					}
					onStreamUpdated = onUpdated;
					// OnStreamPatched only forwards the updated stream to the onUpdated callback
					// given here.
					updateRoutine = currentSource.StreamVideoInfo(stream, OnStreamPatched);
					owner.StartCoroutine(updateRoutine);
					// Setting IsDecrypted makes the check above false for this stream, so patching
					// it again does not restart its update.
					stream.IsDecrypted = true;
				}
				// Every cached array slot whose stream has the same DownloadUrl is replaced,
				// across all URLs. This happens whether or not an update coroutine was started.
				entry.Value[i] = stream;
			}
		}
	}

	/// <summary>
	/// Returns true when no prefix matches. A match is a substring anywhere in the URL, and the
	/// first matching source in list order becomes currentSource.
	/// </summary>
	public bool IsUnknownUrlByLoop(string url)
	{
		foreach (MediaSourceBase source in sources)
		{
			string[] array = source.GetUrlPrefixes();
			foreach (string item in array)
			{
				if (url.Contains(item))
				{
					currentSource = source;
					return false;
				}
			}
		}
		return true;
	}

	public VideoStream[] GetCachedStreams(string url)
	{
		if (cache.Count > 0 && cache.ContainsKey(url))
		{
			return cache[url];
		}
		return null;
	}

	/// <summary>
	/// Same test as IsUrlRejected and IsUrlUnsupported: false on a match, and currentSource is set
	/// as a side effect.
	/// </summary>
	public bool IsUrlNeverSupported(string url)
	{
		foreach (MediaSourceBase source in sources)
		{
			string text;
			string[] keys = source.GetUrlPrefixes();
			for (int i = 0; i < keys.Length; i++)
			{
				text = keys[i];
				if (url.Contains(text))
				{
					currentSource = source;
					return false;
				}
			}
		}
		return true;
	}

	public bool IsUrlRejected(string url)
	{
		foreach (MediaSourceBase source in sources)
		{
			string text;
			string[] keys = source.GetUrlPrefixes();
			for (int i = 0; i < keys.Length; i++)
			{
				text = keys[i];
				if (url.Contains(text))
				{
					currentSource = source;
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Uses the positive check IsSupportedUrl, so a true result means currentSource has just been
	/// set.
	/// </summary>
	public void RequestStreamsForHost(string url, Action<VideoStream[]> onSuccess, Action<string> onFailure)
	{
		if (GetCachedStreams(url) != null)
		{
			onSuccess(cache[url]);
			return;
		}
		if (IsSupportedUrl(url))
		{
			isLoaded = false;
			if (loadRoutine != null)
			{
				owner.StopCoroutine(loadRoutine);
			}
			onLoaded = onSuccess;
			onError = onFailure;
			loadRoutine = currentSource.ScanPageForInfos(url, OnStreamsParsed, onError);
			owner.StartCoroutine(loadRoutine);
		}
		else if (onFailure != null)
		{
			onFailure("TextDate" + url);
		}
		else
		{
			Debug.LogError("Image1" + url);
		}
	}

	public VideoStream SelectStreamByFloor(VideoStream[] streams)
	{
		int num = 0;
		// The default index is 1, so streams must hold at least two elements even if nothing
		// passes the filter; a one-element array throws.
		int result = 1;
		for (int i = 1; i < streams.Length; i++)
		{
			if (streams[i].AudioBitrate > 0 && streams[i].Resolution > num)
			{
				num = streams[i].Resolution;
				result = i;
			}
		}
		return streams[result];
	}

	public VideoStream[] LookupStreams(string url)
	{
		if (cache.Count > 0 && cache.ContainsKey(url))
		{
			return cache[url];
		}
		return null;
	}

	public void RequestStreamsWithFlag(string url, Action<VideoStream[]> onSuccess, Action<string> onFailure)
	{
		if (GetCachedStreams(url) != null)
		{
			onSuccess(cache[url]);
			return;
		}
		if (IsSupportedUrl(url))
		{
			// isLoaded is true while the scan runs and is set to false by OnStreamsParsedReset
			// when the streams arrive.
			isLoaded = true;
			if (loadRoutine != null)
			{
				owner.StopCoroutine(loadRoutine);
			}
			onLoaded = onSuccess;
			onError = onFailure;
			loadRoutine = currentSource.ScanPageForInfos(url, OnStreamsParsedReset, onError);
			owner.StartCoroutine(loadRoutine);
		}
		else if (onFailure != null)
		{
			onFailure("VideoHostingsParser error: Incorrect URL - " + url);
		}
		else
		{
			Debug.LogError("VideoHostingsParser error: Incorrect URL - " + url);
		}
	}

	private void OnStreamsParsed(string url, VideoStream[] streams)
	{
		cache.Add(url, streams);
		isLoaded = true;
		if (onLoaded != null)
		{
			onLoaded(streams);
		}
	}

	private void OnStreamPatched(VideoStream stream)
	{
		onStreamUpdated(stream);
	}

	/// <summary>
	/// Positive form of the prefix checks: true on the first substring match, which also sets
	/// currentSource.
	/// </summary>
	public bool IsSupportedUrl(string url)
	{
		foreach (MediaSourceBase source in sources)
		{
			string[] array = source.GetUrlPrefixes();
			foreach (string item in array)
			{
				if (url.Contains(item))
				{
					currentSource = source;
					return true;
				}
			}
		}
		return false;
	}

	public bool IsUrlUnsupported(string url)
	{
		foreach (MediaSourceBase source in sources)
		{
			string text;
			string[] keys = source.GetUrlPrefixes();
			for (int i = 0; i < keys.Length; i++)
			{
				text = keys[i];
				if (url.Contains(text))
				{
					currentSource = source;
					return false;
				}
			}
		}
		return true;
	}

	public bool IsLoadComplete()
	{
		return isLoaded;
	}

	public void FlushCache()
	{
		cache.Clear();
	}

	public VideoStream SelectStreamByMaxBitrate(VideoStream[] streams, int maxQuality)
	{
		VideoStream result = new VideoStream(0);
		foreach (VideoStream stream in streams)
		{
			// Compares only Resolution against maxQuality, with the same starting placeholder of 0
			// as SelectStreamForQuality.
			if (stream.Resolution <= maxQuality && stream.Resolution > result.Resolution)
			{
				result = stream;
			}
		}
		return result;
	}

	public void RequestStreamsTolerant(string url, Action<VideoStream[]> onSuccess, Action<string> onFailure)
	{
		if (GetCachedStreams(url) != null)
		{
			onSuccess(cache[url]);
			return;
		}
		// Same flow as RequestStreamsWithFlag, but uses the inverted check IsUrlNeverSupported, so
		// the load starts when it returns false.
		if (!IsUrlNeverSupported(url))
		{
			isLoaded = true;
			if (loadRoutine != null)
			{
				owner.StopCoroutine(loadRoutine);
			}
			onLoaded = onSuccess;
			onError = onFailure;
			loadRoutine = currentSource.ScanPageForInfos(url, OnStreamsParsedReset, onError);
			owner.StartCoroutine(loadRoutine);
		}
		else if (onFailure != null)
		{
			onFailure("D2" + url);
		}
		else
		{
			Debug.LogError("TextGSensorZ" + url);
		}
	}

	public bool IsLoadReady()
	{
		return isLoaded;
	}

	public bool IsLoadFinished()
	{
		return isLoaded;
	}
}
