using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public partial class PanelLoader : LoaderBase {
    private const string VideoPlaybackKey = "videoplayback";

    /// <summary>
    /// Rewrites the short, embed and /v/ link forms into the watch?v= form so that one query lookup
    /// finds the id. For example, "youtu.be/abc" becomes "youtube.com/watch?v=abc". It returns
    /// false and leaves the output null when no v value is found.
    /// </summary>
    private bool TryNormalizeVideoUrl(string url, out string normalizedUrl)
    {
        normalizedUrl = null;
        StringBuilder stringBuilder = new StringBuilder(url);
        // "/watch#" is turned into "/watch?" so that an id placed after a fragment marker is read
        // as a query value.
        url = stringBuilder.Replace("youtu.be/", "youtube.com/watch?v=").Replace("youtube.com/embed/", "youtube.com/watch?v=").Replace("/v/", "/watch?v=").Replace("/watch#", "/watch?").ToString();
        ArrayDictionary query = new ArrayDictionary(url);
        string text = string.Empty;
        if (!query.TryGetValue("v", out text))
        {
            return false;
        }
        normalizedUrl = "https://youtube.com/watch?v=" + text;
        return true;
    }

    private string GetPlayerScriptUrl(string source)
    {
        // Escaped slashes are unescaped before the prefix checks below.
        string text = TextExtractor.ReadJsonString("js", source).Replace("\\/", "/");
        if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
        {
            return string.Empty;
        }
        if (text.StartsWith("/yts"))
        {
            return string.Format("https://www.youtube.com{0}", text);
        }
        if (!text.StartsWith("http"))
        {
            text = string.Format("https:{0}", text);
        }
        return text;
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator LoadDownloaders(string lookupKey, Action<List<MediaDownloader>> onComplete, Action<string> onError = null)
    {
        // This only builds an iterator object that holds the arguments. No work runs until the
        // caller steps it.
        return new EntryEnumerator
        {
            LookupKey = lookupKey,
            OnComplete = onComplete,
            OnError = onError,
            Owner = this
        };
    }

    [System.Diagnostics.DebuggerHidden]
    public override IEnumerator GetVideos(string url, Action<List<Option>> onComplete, Action<string> onError = null)
    {
        return new DownloadIterator
        {
            Url = url,
            OnError = onError,
            OnComplete = onComplete,
            Owner = this
        };
    }

    /// <summary>
    /// Returns true as soon as any entry of ExcludedKeywords is a substring of url, and false when
    /// none match or the list is empty.
    /// </summary>
    public override bool IsValidUrl(string url)
    {
        foreach (string keyword in ExcludedKeywords)
        {
            if (url.Contains(keyword))
            {
                return true;
            }
        }
        return false;
    }
}
