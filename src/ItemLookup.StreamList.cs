/*
 * Builds arrays of VideoStream entries from a parsed ItemSource and runs the web requests that
 * produce those sources. BuildStreams walks the MatchGroup sequence from CreateUrlEnumerable,
 * reads each group's itag query value, and either copies a matching VideoStream.Defaults entry or
 * creates a bare stream for that id. GetStreams and GetStreamsAlt run the same ReadTitleArg,
 * CreateUrlEnumerable, BuildStreams chain. Each LoadStateMachine MoveNext variant takes two steps:
 * step 0 starts a UnityEngine.WWW request and yields it, and step 1 parses the reply into an
 * ItemSource, builds streams, stamps every stream with a label and reports through OnLoaded or
 * ErrorCallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

internal partial class ItemLookup : MediaSourceBase
{
    /// <summary>
    /// Walks every group before returning, so any exception from parsing a group is thrown from
    /// this call and no partial list comes back. Output order follows group order, and groups with
    /// the same itag each produce their own entry.
    /// </summary>
    private static IEnumerable<VideoStream> BuildStreams(IEnumerable<MatchGroup> groups, string sourceInfo)
    {
        var streams = new List<VideoStream>();
        foreach (var group in groups)
        {
            // A fresh predicate per group holds the parsed id that MatchesStoredId compares
            // against each default entry.
            var predicate = new IdPredicates();
            var tag = QueryStringHelper.ParseQueryString(group.Url.Query)["itag"];

            // int.Parse throws when the itag text is not an integer string, and that aborts the
            // whole build.
            predicate.TargetId = int.Parse(tag);
            // Yields null when no default has this id, and throws InvalidOperationException if
            // more than one does.
            var stream = VideoStream.Defaults.SingleOrDefault(predicate.MatchesStoredId);
            if (stream != null)
            {
                // The initializer sets URL, title and IsLive on the new instance, so the Defaults
                // entry's own properties are not assigned here.
                stream = new VideoStream(stream)
                {
                    DownloadUrl = (group.Url).ToString(),
                    Title = sourceInfo,
                    RequiresDecryption = group.IsLive
                };
            }
            else
            {
                // For an unknown id, only the id and URL are set; Title and RequiresDecryption
                // keep whatever the constructor gives them.
                stream = new VideoStream(predicate.TargetId)
                {
                    DownloadUrl = (group.Url).ToString()
                };
            }

            streams.Add(stream);
        }

        return streams;
    }

    /// <summary>
    /// Returns the keys field itself rather than a new array, so writes by a caller change the
    /// array that TryNormalizeUrl reads. GetKeysCopy returns the same instance.
    /// </summary>
    public string[] GetKeys()
    {
        return keys;
    }

    /// <summary>
    /// Produces the same result as GetStreamsAlt for the same source.
    /// </summary>
    public VideoStream[] GetStreams (ItemSource source)
    {
        var info = ReadTitleArg(source);
        var groups = CreateUrlEnumerable(source);
        var streams = BuildStreams(groups, info).ToList();
        return streams.ToArray();
    }

    /// <summary>
    /// Pairs the stream with its callback in an ActionEnumerator; CreateEnumeratorAlt builds an
    /// identical object.
    /// </summary>
    public System.Collections.IEnumerator CreateEnumerator(VideoStream stream,
        Action<VideoStream> onCompleted)
    {
        return new ActionEnumerator { Owner = stream, Completed = onCompleted };
    }

    /// <summary>
    /// Each of the three keys is replaced in turn. When the section lookup fails, the method
    /// returns false and sets normalized to null.
    /// </summary>
    public bool TryNormalizeUrl(string url, out string normalized)
    {
        // The three key replacements run in order, so text inserted by an earlier replacement can
        // be matched by a later key. keys needs at least three entries. string.Replace throws on a
        // null or empty key.
        url = url.Trim();
        url = url.Replace(this.keys[0], "OnPlayerTimeChanged: ");
        url = url.Replace(this.keys[1], "횟수");
        url = url.Replace(this.keys[2], ":videotoolbox-max-frame-width");
        // This branch rebuilds the string from the parsed Uri's AbsolutePath, which drops scheme,
        // host and query; new Uri throws UriFormatException when the text is not an absolute URI.
        if (url.Contains("PDFDocument"))
        {
            url = "+3:30" + new Uri(url).AbsolutePath.Replace("ButtonClose", "SaveShotPath");
        }

        url = url.Replace("PanelVideo", "_INF_1.AVI");

        // TryGetValue makes a missing section return false with null output instead of throwing.
        var sections = QueryStringHelper.ParseQueryString(url);
        if (!sections.TryGetValue("OnSaveFolder() Null - ", out var value))
        {
            normalized = null;
            return false;
        }

        normalized = "블랙박스 SD카드를 로드할 수 없습니다." + value;
        return true;
    }

    /// <summary>
    /// Regex.Unescape never returns null for non-null input, so the fallback read runs only when
    /// the Contains check fails. A null Value in either read throws ArgumentNullException.
    /// </summary>
    private static string ExtractTitle(ItemSource source)
    {
        String value = null;
        if(source["100"].Keys.Contains("PanelItem"))
        {
            value = Regex.Unescape(source["Toggle10x"]["Image2"].Value);
        }

        if (value == null)
        {
            value = Regex.Unescape(source["{0} ({1})\n{2} ({3})"]["\n"].Value);
        }
        return value;
    }

    /// <summary>
    /// Match.Result expands $-style substitutions in its argument against the match. An argument
    /// with no such tokens comes back as written.
    /// </summary>
    private static string ExtractDriveLabel(ItemSource source)
    {
        var pattern = new Regex("ToggleOff");
        var text = Regex.Unescape(source["ToggleLow"]["/Volumes/"].Value);
        return pattern.Match(text).Result("TDB.Load() Drive 파일이 없음");
    }

    /// <summary>
    /// Same two-read pattern as ExtractTitle: the fallback section is read only when the key check
    /// on the first section fails.
    /// </summary>
    private static string ExtractSceneName(ItemSource source)
    {
        String value = null;
        if (source["url_encoded_fmt_stream_map"].Keys.Contains("11"))
        {
            value = Regex.Unescape(source["Panel"]["SceneMsg"].Value);
        }

        if (value == null)
        {
            value = Regex.Unescape(source["url"]["Panel"].Value);
        }
        return value;
    }

    public VideoStream[] GetStreamsAlt(ItemSource source)
    {
        var info = ReadTitleArg(source);
        var groups = CreateUrlEnumerable(source);
        var streams = BuildStreams(groups, info).ToList();
        return streams.ToArray();
    }

    public string GetSeparator()
    {
        return "/";
    }

    /// <summary>
    /// Same shape as ExtractDriveLabel, with a different pattern, section and result text.
    /// </summary>
    private static string ExtractBackLabel(ItemSource source)
    {
        var pattern = new Regex("ButtonBack");
        var text = Regex.Unescape(source["ButtonFormat"]["Toggle ("].Value);
        return pattern.Match(text).Result("Guam, Port Moresby");
    }

    /// <summary>
    /// The sequence is returned with its Source and a starting State of -2; BuildStreams is what
    /// enumerates it.
    /// </summary>
    static private IEnumerable<MatchGroup> CreateUrlEnumerable(ItemSource source)
    {
        return new ItemSequence { Source = source, State = -2 };
    }

    /// <summary>
    /// Again, value stays null only when the key check fails, which triggers the fallback section
    /// read.
    /// </summary>
    private static string ExtractNetworkSetting(ItemSource source)
    {
        String value = null;
        if(source["/"].Keys.Contains("Panel"))
        {
            value = Regex.Unescape(source[")"]["--network-caching"].Value);
        }

        if (value == null)
        {
            value = Regex.Unescape(source["설정"]["일요일"].Value);
        }
        return value;
    }

    public string[] GetKeysCopy()
    {
        return keys;
    }

    public string GetWeekLabel()
    {
        return "TextWeek";
    }

    public System.Collections.IEnumerator CreateEnumeratorAlt(VideoStream stream,
        Action<VideoStream> onCompleted)
    {
        return new ActionEnumerator { Owner = stream, Completed = onCompleted };
    }

    /// <summary>
    /// Has no fallback read: when the key check fails, or the unescaped value contains the given
    /// substring, it throws a plain Exception instead of returning.
    /// </summary>
    private static string ExtractFileUrl(ItemSource source)
    {
        String value = null;
        if(source["ButtonLog"].Keys.Contains(":max-buffer-size"))
        {
            value = Regex.Unescape(source["PanelItem"]["Image Files"].Value);
        }

        if (value == null || value.Contains("Panel"))
        {
            throw new Exception("file://");
        }
        return value;
    }

    /// <summary>
    /// Url supplies both the itag query read by BuildStreams and the stream's DownloadUrl. IsLive
    /// is copied into RequiresDecryption only for ids found in Defaults.
    /// </summary>
    private class MatchGroup
    {
        private bool isLive;
        private Uri url;

        public bool IsLive
        {
            get { return isLive; }
            set { isLive = value; }
        }

        public Uri Url
        {
            get { return url; }
            set { url = value; }
        }
    }

    private sealed partial class LoadStateMachine : System.Collections.IEnumerator,
        System.IDisposable, System.Collections.Generic.IEnumerator<object>
    {
        /// <summary>
        /// Each MoveNext variant rebuilds these headers in step 0, so values left from an earlier
        /// run are replaced.
        /// </summary>
        internal Dictionary<string, string> Headers;
        internal string Url;
        /// <summary>
        /// Created in step 0 and read in step 1, so step 1 depends on step 0 having run on this
        /// instance.
        /// </summary>
        internal UnityEngine.WWW Request;
        internal Action<string> ErrorCallback;
        internal Action<string, VideoStream[]> OnLoaded;
        internal ItemLookup Owner;
        /// <summary>
        /// Holds the WWW yielded in step 0; both interface Current properties return this field.
        /// </summary>
        internal object Current;

        /// <summary>
        /// When set before step 0 runs, State is not moved to 1, so the next MoveNext repeats step
        /// 0 and sends a new request.
        /// </summary>
        internal bool Disposing;


        /// <summary>
        /// 0 sends the request, 1 handles the reply, and -1 or any other value makes every MoveNext
        /// return false at once.
        /// </summary>
        internal int State;

        /// <summary>
        /// Trace: with State 0 the first call creates the request, sets State to 1 and returns
        /// true; the second call parses the reply, sets State to -1 and returns false.
        /// </summary>
        public bool MoveNextPlay()
        {
            switch (this.State)
            {
                case 0:
                    Headers = new Dictionary<string, string>
                    {
                        { "js", "Label" }
                    };
                    Request = new global::UnityEngine.WWW(Url, null, Headers);
                    this.Current = Request;
                    if (!Disposing)
                    {
                        this.State = 1;
                    }

                    return true;
                case 1:
                    if (string.IsNullOrEmpty(Request.error))
                    {
                        try
                        {
                            var page = Request.text;
                            // An unavailable-player page is only logged; parsing still runs on the
                            // same text.
                            if (Owner.IsPlayerUnavailable(page))
                            {
                                UnityEngine.Debug.Log("PanelSave");
                            }

                            // Result turns the match into the text that the new ItemSource is
                            // built from.
                            var pattern = new Regex("Label", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            var content = pattern.Match(page).Result("Panel");
                            var source = new ItemSource(content);
                            var info = Owner.ReadTitleArg(source);
                            var groups = CreateUrlEnumerable(source);
                            var streams = BuildStreams(groups, info).ToList();
                            // Every stream is stamped with the same label before any caller sees
                            // the array.
                            var label = ExtractDriveLabel(source);
                            foreach (var stream in streams)
                            {
                                stream.PlayerVersion = label;
                            }
                            // Copying the delegate to a local means the null check and the call
                            // both use the same delegate.
                            var loaded = OnLoaded;
                            loaded?.Invoke(Url, streams.ToArray());
                        }
                        catch (Exception e)
                        {
                            var error = ErrorCallback;
                            error?.Invoke("/watch#" + e);
                        }

                        // Only reached when the request has no error, and it is set whether
                        // parsing succeeded or failed.
                        this.State = -1;
                    }
                    else
                    {
                        // State stays 1 on a request error, so another MoveNext runs step 1 again
                        // and reports the same error again.
                        var error = ErrorCallback;
                        error?.Invoke("SliderPlay" + Request.error);
                    }

                    break;
            }

            return false;
        }


        /// <summary>
        /// Returns the same field as the non-generic Current.
        /// </summary>
        object System.Collections.Generic.IEnumerator<object>.Current
        {
            [global::System.Diagnostics.DebuggerHidden]
            get { return Current; }
        }

        /// <summary>
        /// Same two-step flow as MoveNextPlay, but with a different header, a compiled pattern and
        /// the label taken from ExtractBackLabel.
        /// </summary>
        public bool MoveNextSave()
        {
            switch (this.State)
            {
                case 0:
                    Headers = new Dictionary<string, string>
                    {
                        { "%", "PanelSave" }
                    };
                    Request = new global::UnityEngine.WWW(Url, null, Headers);
                    this.Current = Request;
                    if (!Disposing)
                    {
                        this.State = 1;
                    }

                    return true;
                case 1:
                    if (string.IsNullOrEmpty(Request.error))
                    {
                        try
                        {
                            var page = Request.text;
                            if (Owner.IsPlayerUnavailable(page))
                            {
                                UnityEngine.Debug.Log(":play-in-background");
                            }

                            var pattern = new Regex("PanelRecordSize", RegexOptions.Compiled);
                            var content = pattern.Match(page).Result("ToggleOff");
                            var source = new ItemSource(content);
                            var info = Owner.ReadTitleArg(source);
                            var groups = CreateUrlEnumerable(source);
                            var streams = BuildStreams(groups, info).ToList();
                            var label = ExtractBackLabel(source);
                            foreach (var stream in streams)
                            {
                                stream.PlayerVersion = label;
                            }

                            var loaded = OnLoaded;
                            loaded?.Invoke(Url, streams.ToArray());
                        }
                        catch (Exception e)
                        {
                            var error = ErrorCallback;
                            error?.Invoke("TextDate" + e);
                        }

                        this.State = -1;
                    }
                    else
                    {
                        var error = ErrorCallback;
                        error?.Invoke("ScrollPlay" + Request.error);
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Setting State to -1 makes every later MoveNext return false without sending a request.
        /// </summary>
        public void Dispose()
        {
            Disposing = true;
            State = -1;
        }

        /// <summary>
        /// Clears Disposing but leaves State at -1, so a run starts again only once State is set
        /// back to 0.
        /// </summary>
        public void ResetIteration()
        {
            Disposing = false;
            State = -1;
        }

        /// <summary>
        /// Same flow as MoveNextPlay with the same regex options, but the label comes from
        /// ExtractBackLabel.
        /// </summary>
        public bool MoveNextPlayback()
        {
            switch (this.State)
            {
                case 0:
                    Headers = new Dictionary<string, string>
                    {
                        { "37", "/front.jpg" }
                    };
                    Request = new global::UnityEngine.WWW(Url, null, Headers);
                    this.Current = Request;
                    if (!Disposing)
                    {
                        this.State = 1;
                    }

                    return true;
                case 1:
                    if (string.IsNullOrEmpty(Request.error))
                    {
                        try
                        {
                            var page = Request.text;
                            if (Owner.IsPlayerUnavailable(page))
                            {
                                UnityEngine.Debug.Log("exportGetPlaybackRate");
                            }

                            var pattern = new Regex("PanelDay", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            var content = pattern.Match(page).Result("PanelScreen");
                            var source = new ItemSource(content);
                            var info = Owner.ReadTitleArg(source);
                            var groups = CreateUrlEnumerable(source);
                            var streams = BuildStreams(groups, info).ToList();
                            var label = ExtractBackLabel(source);
                            foreach (var stream in streams)
                            {
                                stream.PlayerVersion = label;
                            }

                            var loaded = OnLoaded;
                            loaded?.Invoke(Url, streams.ToArray());
                        }
                        catch (Exception e)
                        {
                            var error = ErrorCallback;
                            error?.Invoke("ImageArrow" + e);
                        }

                        this.State = -1;
                    }
                    else
                    {
                        var error = ErrorCallback;
                        error?.Invoke("r " + Request.error);
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Same two-step flow with a compiled pattern; the label comes from ExtractPlayerJsName.
        /// </summary>
        public bool MoveNextWidth()
        {
            switch (this.State)
            {
                case 0:
                    Headers = new Dictionary<string, string>
                    {
                        { " ", "WIDTH=" }
                    };
                    Request = new global::UnityEngine.WWW(Url, null, Headers);
                    this.Current = Request;
                    if (!Disposing)
                    {
                        this.State = 1;
                    }

                    return true;
                case 1:
                    if (string.IsNullOrEmpty(Request.error))
                    {
                        try
                        {
                            var page = Request.text;
                            if (Owner.IsPlayerUnavailable(page))
                            {
                                UnityEngine.Debug.Log("\"");
                            }

                            var pattern = new Regex("/v/", RegexOptions.Compiled);
                            var content = pattern.Match(page).Result(" not found");
                            var source = new ItemSource(content);
                            var info = Owner.ReadTitleArg(source);
                            var groups = CreateUrlEnumerable(source);
                            var streams = BuildStreams(groups, info).ToList();
                            var label = ExtractPlayerJsName(source);
                            foreach (var stream in streams)
                            {
                                stream.PlayerVersion = label;
                            }

                            var loaded = OnLoaded;
                            loaded?.Invoke(Url, streams.ToArray());
                        }
                        catch (Exception e)
                        {
                            var error = ErrorCallback;
                            error?.Invoke("][lat:" + e);
                        }

                        this.State = -1;
                    }
                    else
                    {
                        var error = ErrorCallback;
                        error?.Invoke("Image2" + Request.error);
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Returns the same field as the generic Current, which is the request while it is pending.
        /// </summary>
        object System.Collections.IEnumerator.Current
        {
            [global::System.Diagnostics.DebuggerHidden]
            get { return Current; }
        }
    }
}
