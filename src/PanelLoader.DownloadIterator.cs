/*
 * Drives a coroutine that downloads a page for a normalized video URL and passes the response text
 * to LoadDownloaders. It then hands the resulting items, cast to Option, to the caller's callback.
 * GetVideosFromUrl only builds a DownloadIterator and does no work until something calls MoveNext
 * on it. The iterator keeps its progress in State and its list in a LoadContext, and it yields
 * each awaited operation in turn. The other helpers wrap a lookup key, callbacks and this instance
 * in an EntryEnumerator, or build a query fragment.
 */
using System;
using UnityEngine.Networking;

public partial class PanelLoader : LoaderBase
{
	public virtual System.Collections.IEnumerator GetVideosFromUrl(string url, System.Action<System.Collections.Generic.List<Option>> onComplete, System.Action<string> onError = null)
	{
		// Nothing runs here; the URL is checked and the request sent only on the first MoveNext,
		// so an invalid URL throws from inside the coroutine, not from this call.
		PanelLoader.DownloadIterator downloadIterator = new PanelLoader.DownloadIterator();
		downloadIterator.Url = url;
		downloadIterator.OnError = onError;
		downloadIterator.OnComplete = onComplete;
		downloadIterator.Owner = this;
		return downloadIterator;
	}

	public virtual bool IsYouTubeUrl(string url)
	{
		string[] excludedKeywords = this.ExcludedKeywords;
		for (int i = 0; i < excludedKeywords.Length; i++)
		{
			string text = excludedKeywords[i];
			bool flag = url.Contains(text);
			if (flag)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same as GetPlaylistItems, GetSearchResults and GetRelatedVideos, which build identical
	/// EntryEnumerator instances from the same arguments.
	/// </summary>
	private System.Collections.IEnumerator GetChannelVideos(string lookupKey, System.Action<System.Collections.Generic.List<MediaDownloader>> onComplete, System.Action<string> onError = null)
	{
		return new PanelLoader.EntryEnumerator
		{
			LookupKey = lookupKey,
			OnComplete = onComplete,
			OnError = onError,
			Owner = this
		};
	}

	private System.Collections.IEnumerator GetPlaylistItems(string lookupKey, System.Action<System.Collections.Generic.List<MediaDownloader>> onComplete, System.Action<string> onError = null)
	{
		return new PanelLoader.EntryEnumerator
		{
			LookupKey = lookupKey,
			OnComplete = onComplete,
			OnError = onError,
			Owner = this
		};
	}

	/// <summary>
	/// For signature "s1" and a fallback_host of "h", returns
	/// "&amp;signature=s1&amp;fallback_host=h"; without that key only "&amp;signature=s1".
	/// </summary>
	private string BuildSignatureQuery(string signature, ArrayDictionary parameters)
	{
		string text = "&signature=" + signature;
		string text2 = string.Empty;
		bool flag = parameters.TryGetValue("fallback_host", out text2);
		if (flag)
		{
			text = text + "&fallback_host=" + text2;
		}
		return text;
	}

	/// <summary>
	/// Each of the three factories returns a new, unconfigured PanelLoader.
	/// </summary>
	public static PanelLoader CreateResolver()
	{
		return new PanelLoader();
	}

	public static PanelLoader CreateNewResolver()
	{
		return new PanelLoader();
	}

	public static PanelLoader CreateFallbackResolver()
	{
		return new PanelLoader();
	}

	private System.Collections.IEnumerator GetSearchResults(string lookupKey, System.Action<System.Collections.Generic.List<MediaDownloader>> onComplete, System.Action<string> onError = null)
	{
		return new PanelLoader.EntryEnumerator
		{
			LookupKey = lookupKey,
			OnComplete = onComplete,
			OnError = onError,
			Owner = this
		};
	}

	private System.Collections.IEnumerator GetRelatedVideos(string lookupKey, System.Action<System.Collections.Generic.List<MediaDownloader>> onComplete, System.Action<string> onError = null)
	{
		return new PanelLoader.EntryEnumerator
		{
			LookupKey = lookupKey,
			OnComplete = onComplete,
			OnError = onError,
			Owner = this
		};
	}

	private string[] ExcludedKeywords = new string[]
	{
		"youtu.be/",
		"www.youtube",
		"youtube.com/embed/"
	};

	private sealed partial class DownloadIterator : System.Collections.IEnumerator, System.IDisposable, System.Collections.Generic.IEnumerator<object>
	{
		[System.Diagnostics.DebuggerHiddenAttribute]
		public DownloadIterator()
		{
		}

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			get
			{
				return this.AwaitedValue;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				return this.AwaitedValue;
			}
		}

		public bool MoveNext()
		{
			// State is set to -1 before any work, so an exception or an early return leaves the
			// iterator finished; later calls fall to the default case.
			uint num = (uint)this.State;
			this.State = -1;
			switch (num)
			{
			case 0U:
			{
				this.Closure = new PanelLoader.DownloadIterator.LoadContext();
				this.Closure.Parent = this;
				// The normalized URL overwrites Url, and that value is the one requested.
				bool flag = !this.Owner.TryNormalizeVideoUrl(this.Url, out this.Url);
				if (flag)
				{
					throw new System.ArgumentException("URL is not a valid Youtube URL!");
				}
				this.ResponseText = string.Empty;
				this.Request = UnityWebRequest.Get(this.Url);
				this.Request.SetRequestHeader("User-Agent", string.Empty);
				this.AwaitedValue = this.Request.SendWebRequest();
				// After Dispose, State stays at -1, so the next MoveNext returns false even though
				// this call yields the operation.
				if (!this.IsDisposed)
				{
					this.State = 1;
				}
				return true;
			}
			case 1U:
				// On failure the request error reaches only OnError, and OnComplete is never
				// called.
				if (!string.IsNullOrEmpty(this.Request.error))
				{
					if (this.OnError != null)
					{
						this.OnError.Invoke(string.Format("[YouTubeService.GetAllVideos] url request is failed: {0}", this.Request.error));
					}
					return false;
				}
				this.ResponseText = this.Request.downloadHandler.text;
				// Closure.Items is a new empty list, and it is the list that step 2 converts and
				// passes to OnComplete; LoadDownloaders gets Closure.SortAndStore4 as its
				// callback.
				this.Closure.Items = new System.Collections.Generic.List<MediaDownloader>();
				this.AwaitedValue = this.Owner.LoadDownloaders(this.ResponseText, new System.Action<System.Collections.Generic.List<MediaDownloader>>(this.Closure.SortAndStore4), this.OnError);
				if (!this.IsDisposed)
				{
					this.State = 2;
				}
				return true;
			case 2U:
			{
				bool flag2 = this.OnComplete != null;
				if (flag2)
				{
					// Each item is cast to Option and copied into a new list, so the caller does
					// not receive Closure.Items itself.
					this.OnComplete.Invoke(System.Linq.Enumerable.ToList<Option>(System.Linq.Enumerable.Cast<Option>((System.Collections.IEnumerable)this.Closure.Items)));
				}
				this.State = -1;
				return false;
			}
			default:
				return false;
			}
		}

		/// <summary>
		/// Reset is not supported, so a finished download needs a new call to GetVideosFromUrl.
		/// </summary>
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}

		void System.IDisposable.Dispose()
		{
			this.IsDisposed = true;
			this.State = -1;
		}

		internal string Url;

		internal string ResponseText;

		internal UnityWebRequest Request;

		internal System.Action<string> OnError;

		internal System.Action<System.Collections.Generic.List<Option>> OnComplete;

		internal PanelLoader Owner;

		internal object AwaitedValue;

		internal bool IsDisposed;

		internal int State;

		private PanelLoader.DownloadIterator.LoadContext Closure;
	}
}
