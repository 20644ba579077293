/*
 * Turns parsed page data into arrays of VideoStream objects and rewrites pasted page URLs into
 * canonical links for one site. Values are read from an ItemSource by two string keys and passed
 * through Regex.Unescape. The Build loops then match each stream entry's numeric query id against
 * VideoStream.Defaults. The public scan and per-video methods do no parsing themselves: each
 * returns a new LoadStateMachine or ActionEnumerator that holds the caller's callbacks. The keys
 * array is shared by every URL-rewriting method and every host-list getter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

internal partial class ItemLookup : MediaSourceBase
{
    private const string UserAgent =
        "Mozilla/5.0 \"(\"Windows NT 6.1; Win64; x64\")\" AppleWebKit/537.36 \"(\"KHTML, like Gecko\")\" Chrome/40.0.2214.115 Safari/537.36";

    private const string SiteName = "Youtube";

    private const string RateBypassKey = "ratebypass";

    private const string SignatureKey = "signature";

    /// <summary>
    /// The three host fragments are always read by index 0 to 2 in the Try methods, so their order
    /// and count must not change. The getters below return this same array instance, so a caller
    /// that writes into it also changes how URLs are rewritten here.
    /// </summary>
    private string[] keys = new string[] { "youtu.be/", "www.youtube", "youtube.com/embed/" };

    public ItemLookup()
    {
    }

    /// <summary>
    /// This and the other html checks are plain ordinal, case-sensitive substring tests; a null
    /// html throws NullReferenceException.
    /// </summary>
    private bool HasImageDrive(string html)
    {
        return html.Contains("ImageDrive");
    }

    /// <summary>
    /// Reads the first value only when the gate key is present in the TextUse entry's keys;
    /// otherwise obj stays null and the second lookup supplies the result. ToString on a string
    /// returns the same text.
    /// </summary>
    private static string ReadStoppedPlayerUrl(ItemSource source)
    {
        string obj = null;
        if (source["TextUse"].Keys.Contains("확인 버튼을 누르면 재시작합니다."))
        {
            obj = Regex.Unescape(source["OnPlayerStopped"][""].Value);
        }

        if (obj == null)
        {
            obj = Regex.Unescape(source["D2"]["Image1"].Value);
        }

        return (obj).ToString();
    }

    private bool HasTextUse(string html)
    {
        return html.Contains("TextUse");
    }

    /// <summary>
    /// Unlike the fallback readers, this has no second source. A missing gate key leaves obj null,
    /// and that takes the same exception path as a value containing the marker text.
    /// </summary>
    private static string ReadVlcInstallPath(ItemSource source)
    {
        string obj = null;
        if (source["PanelRecord"].Keys.Contains("PanelTipSpeed"))
        {
            obj = Regex.Unescape(source["Image1"]["SOFTWARE\\WOW6432Node\\VideoLAN\\VLC"].Value);
        }

        var str = obj == null ? null : (obj).ToString();
        // Both failure cases throw a plain Exception with the same message, so a caller cannot
        // tell them apart by type or message.
        if (str == null ||
            (str.Contains("PanelEvent")))
        {
            throw new Exception("TextAvgSpeed");
        }

        return str;
    }

    /// <summary>
    /// Same gate-then-validate shape as ReadVlcInstallPath, with its own gate key, marker and
    /// message.
    /// </summary>
    private static string ReadSlashValue(ItemSource source)
    {
        string obj = null;
        if (source["PanelQuality"].Keys.Contains("/"))
        {
            obj = Regex.Unescape(source["Panel"]["/"].Value);
        }

        var str = obj == null ? null : (obj).ToString();
        if (str == null ||
            (str.Contains("ItemLog")))
        {
            throw new Exception("*");
        }

        return str;
    }

    /// <summary>
    /// This method and the six other video-plus-callback methods are identical. Each builds a fresh
    /// ActionEnumerator holding the video as Owner and the completion callback, and leaves stepping
    /// it to the caller.
    /// </summary>
    public IEnumerator StreamVideoInfo(VideoStream video, Action<VideoStream> completed)
    {
        return new ActionEnumerator
        {
            Owner = video,
            Completed = completed
        };
    }

    /// <summary>
    /// Returns the shared keys field itself, not a copy; the six other host getters do the same.
    /// </summary>
    public string[] GetUrlPrefixes()
    {
        return keys;
    }

    public IEnumerator WatchVideoInfo(VideoStream video, Action<VideoStream> completed)
    {
        return new ActionEnumerator
        {
            Owner = video,
            Completed = completed
        };
    }

    private string ReadDateText(ItemSource source)
    {
        var obj = Regex.Unescape(source["Save File"]["TextDate"].Value);
        return obj == null ? string.Empty : (obj);
    }

    public bool TryNormalizeWatchUrl(string url, out string result)
    {
        url = url.Trim();
        url = url.Replace(keys[0], "youtube.com/watch?v=");
        url = url.Replace(keys[1], "youtube");
        url = url.Replace(keys[2], "youtube.com/watch?v=");
        if (url.Contains("/v/"))
        {
            url = "http://youtube.com" + new Uri(url).AbsolutePath.Replace("/v/",
                              "/watch?v=");
        }

        // Turns a fragment-style "/watch#v=abc" into a real query so that the parser below can
        // find v.
        url = url.Replace("/watch#", "/watch?");
        var ccc = QueryStringHelper.ParseQueryString(url);
        string x;
        // A URL with no v parameter returns false and sets result to null instead of throwing.
        if (!ccc.TryGetValue("v", out x))
        {
            result = null;
            return false;
        }

        result = "http://youtube.com/watch?v=" + x;
        return true;
    }

    /// <summary>
    /// This and the four other page-scan methods are identical. Each returns a new LoadStateMachine
    /// carrying this source, the URL and both callbacks, so the name chosen does not change
    /// behavior.
    /// </summary>
    public IEnumerator ScanPageForInfos(string url, Action<string, VideoStream[]> onLoaded,
        Action<string> errorCallback)
    {
        return new LoadStateMachine
        {
            Owner = this,
            Url = url,
            OnLoaded = onLoaded,
            ErrorCallback = errorCallback
        };
    }

    public IEnumerator ScanPageForLinks(string url, Action<string, VideoStream[]> onLoaded,
        Action<string> errorCallback)
    {
        return new LoadStateMachine
        {
            Owner = this,
            Url = url,
            OnLoaded = onLoaded,
            ErrorCallback = errorCallback
        };
    }

    private bool IsPlayerUnavailable(string html)
    {
        return html.Contains("<div id=\"watch-player-unavailable\">");
    }

    public string[] GetEmbedPrefixes()
    {
        return keys;
    }

    private bool HasUnitMarker(string html)
    {
        return html.Contains("단위");
    }

    /// <summary>
    /// Returns an ItemSequence over the source rather than a materialized list, so entries are
    /// produced only as the caller enumerates them.
    /// </summary>
    private static IEnumerable<MatchGroup> EnumerateStreamEntries(ItemSource source)
    {
        return new ItemSequence
        {
            Source = source,
            State = -112
        };
    }

    public IEnumerator ScanPageForVideos(string url, Action<string, VideoStream[]> onLoaded,
        Action<string> errorCallback)
    {
        return new LoadStateMachine
        {
            Owner = this,
            Url = url,
            OnLoaded = onLoaded,
            ErrorCallback = errorCallback
        };
    }

    /// <summary>
    /// Match.Result throws NotSupportedException when the regex does not match. The replacement
    /// text has no group reference, so a successful match returns that text unchanged.
    /// </summary>
    private static string ExtractSpeedLabel(ItemSource source)
    {
        Regex regex = new Regex("PanelPark");
        var str = Regex.Unescape(source["_BorderUWidth"]["[KEY]"].Value);
        return regex.Match(str).Result("Km/h");
    }

    /// <summary>
    /// The first capture group is the text between "player" and the last character before "js". The
    /// dot there is unescaped and matches any character, so "player-abc.js" yields "-abc".
    /// </summary>
    private static string ExtractPlayerJsName(ItemSource source)
    {
        Regex regex = new Regex("player(.+?).js");
        var str = Regex.Unescape(source["assets"]["js"].Value);
        return regex.Match(str).Result("$1");
    }

    public string[] GetHostPrefixes()
    {
        return keys;
    }

    /// <summary>
    /// The Parse methods differ only in which title reader, entry source and builder they combine.
    /// This one uses ReadPageTitle, CreateUrlEnumerable and BuildEventInfos.
    /// </summary>
    public VideoStream[] ParseStreamInfos(ItemSource source)
    {
        var title = ReadPageTitle(source);
        var items = CreateUrlEnumerable(source);
        return BuildEventInfos(items, title).ToList().ToArray();
    }

    private string ReadPageTitle(ItemSource source)
    {
        var obj = Regex.Unescape(source["월요일"]["PDFBitmap"].Value);
        return obj == null ? string.Empty : (obj);
    }

    /// <summary>
    /// Combines the title from the args section with CreateUrlEnumerable entries and BuildStreams.
    /// </summary>
    public VideoStream[] ParseFormatInfos(ItemSource source)
    {
        var title = ReadTitleArg(source);
        var items = CreateUrlEnumerable(source);
        return BuildStreams(items, title).ToList().ToArray();
    }

    public IEnumerator StreamFormatInfo(VideoStream video, Action<VideoStream> completed)
    {
        return new ActionEnumerator
        {
            Owner = video,
            Completed = completed
        };
    }

    /// <summary>
    /// Fallback reader: the first lookup is used only when the gate key is present, and otherwise
    /// the second lookup is always used.
    /// </summary>
    private static string ReadFlvUrl(ItemSource source)
    {
        string obj = null;
        if (source["21"].Keys.Contains("이동거리"))
        {
            obj = Regex.Unescape(source["//"][".flv"].Value);
        }

        if (obj == null)
        {
            obj = Regex.Unescape(source["ButtonOpenPrint"]["\""].Value);
        }

        return (obj).ToString();
    }

    /// <summary>
    /// Same fallback shape as ReadFlvUrl, with a different gate key and sources.
    /// </summary>
    private static string ReadTrackInfo(ItemSource source)
    {
        string obj = null;
        if (source["10"].Keys.Contains("00:00"))
        {
            obj = Regex.Unescape(source["Panel"]["TrackInfo"].Value);
        }

        if (obj == null)
        {
            obj = Regex.Unescape(source["Text"]["TextUse"].Value);
        }

        return (obj).ToString();
    }

    private string ReadAudioTrackUrl(ItemSource source)
    {
        var obj = Regex.Unescape(source["]"]["exportSetAudioTrack"].Value);
        return obj == null ? string.Empty : (obj);
    }

    public IEnumerator ScanPageForStreams(string url, Action<string, VideoStream[]> onLoaded,
        Action<string> errorCallback)
    {
        return new LoadStateMachine
        {
            Owner = this,
            Url = url,
            OnLoaded = onLoaded,
            ErrorCallback = errorCallback
        };
    }

    /// <summary>
    /// Enumerates every entry right away into a list, so an entry with a bad id fails the whole
    /// call rather than being skipped. Output order follows input order.
    /// </summary>
    private static IEnumerable<VideoStream> BuildVideoInfos(IEnumerable<MatchGroup> items, string title)
    {
        var streams = new List<VideoStream>();
        foreach (var group in items)
        {
            var predicates = new IdPredicates();
            var temp = QueryStringHelper.ParseQueryString(group.Url.Query)
                [" (EncounteredError)"];
            // Int32.Parse throws FormatException for non-numeric text and OverflowException for
            // values outside the int range.
            predicates.TargetId = Int32.Parse(temp);
            // SingleOrDefault returns null when no default carries this id and throws
            // InvalidOperationException when two or more do.
            var video = ((VideoStream.Defaults).Where(predicates.MatchesStoredId)).SingleOrDefault();
            if (video != null)
            {
                // A known id copies the default's settings and adds the URL, the title and the
                // group's IsLive flag as RequiresDecryption.
                video = new VideoStream(video)
                {
                    DownloadUrl = (group.Url.ToString()),
                    Title = title,
                    RequiresDecryption = group.IsLive,
                };
            }
            else
            {
                // An unknown id gets only its id and URL: no title is set, and RequiresDecryption
                // stays at whatever the id constructor gives it.
                video = new VideoStream(predicates.TargetId)
                {
                    DownloadUrl = (group.Url.ToString())
                };
            }

            streams.Add(video);
        }

        return streams;
    }

    public IEnumerator ScanPageForFormats(string url, Action<string, VideoStream[]> onLoaded,
        Action<string> errorCallback)
    {
        return new LoadStateMachine
        {
            Owner = this,
            Url = url,
            OnLoaded = onLoaded,
            ErrorCallback = errorCallback
        };
    }

    /// <summary>
    /// Same rewrite shape as TryNormalizeWatchUrl: trim, replace the three keys in order, rebuild
    /// from the absolute path when the marker is present, then read one query key. It returns false
    /// with a null result when that key is absent.
    /// </summary>
    public bool TryBuildLocationLink(string url, out string result)
    {
        url = url.Trim();
        url = url.Replace(keys[0], "Panel");
        url = url.Replace(keys[1], "TextDate");
        url = url.Replace(keys[2], "/v/");
        if (url.Contains("/INF"))
        {
            url = "&latlng=" + new Uri(url).AbsolutePath.Replace("Panel", ", ");
        }

        url = url.Replace("Label", "GraphLinePlay");
        var ccc = QueryStringHelper.ParseQueryString(url);
        string x;
        if (!ccc.TryGetValue("Image2", out x))
        {
            result = null;
            return false;
        }

        result = "단위" + x;
        return true;
    }

    /// <summary>
    /// Pairs ReadAudioTrackUrl as the title with CreateUrlEnumerable entries and BuildToggleInfos.
    /// </summary>
    public VideoStream[] ParseAudioTracks(ItemSource source)
    {
        var title = ReadAudioTrackUrl(source);
        var items = CreateUrlEnumerable(source);
        return BuildToggleInfos(items, title).ToList().ToArray();
    }

    public string GetImageKey()
    {
        return "Image2";
    }

    /// <summary>
    /// Identical to BuildVideoInfos except for the query key that supplies the numeric id.
    /// </summary>
    private static IEnumerable<VideoStream> BuildToggleInfos(IEnumerable<MatchGroup> items, string title)
    {
        var streams = new List<VideoStream>();
        foreach (var group in items)
        {
            var predicates = new IdPredicates();
            var temp = QueryStringHelper.ParseQueryString(group.Url.Query)["Toggle1"];
            predicates.TargetId = Int32.Parse(temp);
            var video = ((VideoStream.Defaults).Where(predicates.MatchesStoredId)).SingleOrDefault();
            if (video != null)
            {
                video = new VideoStream(video)
                {
                    DownloadUrl = (group.Url.ToString()),
                    Title = title,
                    RequiresDecryption = group.IsLive,
                };
            }
            else
            {
                video = new VideoStream(predicates.TargetId)
                {
                    DownloadUrl = (group.Url.ToString())
                };
            }

            streams.Add(video);
        }

        return streams;
    }

    public IEnumerator WatchVideoFormat(VideoStream video, Action<VideoStream> completed)
    {
        return new ActionEnumerator
        {
            Owner = video,
            Completed = completed
        };
    }

    private string ReadTitleArg(ItemSource source)
    {
        var obj = Regex.Unescape(source["args"]["title"].Value);
        return obj == null ? string.Empty : (obj);
    }

    public string GetJitterOption()
    {
        return ":clock-jitter";
    }

    /// <summary>
    /// Same trim, replace and query-lookup shape as the other Try methods; the rebuild step needs
    /// an absolute URL or new Uri throws.
    /// </summary>
    public bool TryBuildContentUrl(string url, out string result)
    {
        url = url.Trim();
        url = url.Replace(keys[0], "TogglePark12");
        url = url.Replace(keys[1], "ButtonNext");
        url = url.Replace(keys[2], "PanelQuality");
        if (url.Contains("SceneConfig"))
        {
            url = "ToggleUser" + new Uri(url).AbsolutePath.Replace("MySaveFile",
                "FourCC char arrays must be 4 characters long ");
        }

        url = url.Replace(" ", "initlog(");
        var ccc = QueryStringHelper.ParseQueryString(url);
        string x;
        if (!ccc.TryGetValue("Content", out x))
        {
            result = null;
            return false;
        }

        result = "32" + x;
        return true;
    }

    /// <summary>
    /// Gate-then-validate reader: a missing gate key and a value containing the marker both throw
    /// the same plain Exception.
    /// </summary>
    private static string ReadPacketBufferValue(ItemSource source)
    {
        string obj = null;
        if (source[":packet-buffering"].Keys.Contains("5000"))
        {
            obj = Regex.Unescape(source["functionID"]["F2"].Value);
        }

        var str = obj == null ? null : (obj).ToString();
        if (str == null ||
            (str.Contains("Km/h")))
        {
            throw new Exception("{");
        }

        return str;
    }

    public string GetNextButtonKey()
    {
        return "ButtonNext";
    }

    public IEnumerator DownloadFormatInfo(VideoStream video, Action<VideoStream> completed)
    {
        return new ActionEnumerator
        {
            Owner = video,
            Completed = completed
        };
    }

    public string GetSiteName()
    {
        return SiteName;
    }

    public string[] GetShortHosts()
    {
        return keys;
    }

    /// <summary>
    /// Fallback reader with the same shape as ReadFlvUrl.
    /// </summary>
    private static string ReadFolderPath(ItemSource source)
    {
        string obj = null;
        if (source["}"].Keys.Contains("Open Folder Async"))
        {
            obj = Regex.Unescape(source["expandedGetMediaStats"][":file-caching"].Value);
        }

        if (obj == null)
        {
            obj = Regex.Unescape(source["ToggleWifi"]["200"].Value);
        }

        return (obj).ToString();
    }

    /// <summary>
    /// The returned text holds a {0} composite-format placeholder, which has to be filled in before
    /// the text is used as a regular expression.
    /// </summary>
    public string GetSignaturePattern()
    {
        return "{0}:\\bfunction\\b\\([a],b\\).(\\breturn\\b)?.?\\w+\\.";
    }

    public IEnumerator DownloadPlayerInfo(VideoStream video, Action<VideoStream> completed)
    {
        return new ActionEnumerator
        {
            Owner = video,
            Completed = completed
        };
    }

    /// <summary>
    /// Same shape as ExtractSpeedLabel: it throws on a failed match and otherwise returns the
    /// replacement text, which has no group reference.
    /// </summary>
    private static string ReadPlayTypeValue(ItemSource source)
    {
        Regex regex = new Regex("DropPlayType");
        var str = Regex.Unescape(source["ToggleHigh"]["Label"].Value);
        return regex.Match(str).Result(", ");
    }

    /// <summary>
    /// Pairs ReadPageTitle with CreateUrlEnumerable entries and BuildVideoInfos.
    /// </summary>
    public VideoStream[] ParseItagInfos(ItemSource source)
    {
        var title = ReadPageTitle(source);
        var items = CreateUrlEnumerable(source);
        return BuildVideoInfos(items, title).ToList().ToArray();
    }

    /// <summary>
    /// Same lookup as BuildVideoInfos with its own id key. It assigns the copy's properties one by
    /// one instead of using an initializer, which gives the same result.
    /// </summary>
    private static IEnumerable<VideoStream> BuildEventInfos(IEnumerable<MatchGroup> items, string title)
    {
        var streams = new List<VideoStream>();
        foreach (var group in items)
        {
            var predicates = new IdPredicates();
            var temp = QueryStringHelper.ParseQueryString(group.Url.Query)["주차 충격 이벤트"];
            predicates.TargetId = Int32.Parse(temp);
            var video = ((VideoStream.Defaults).Where(predicates.MatchesStoredId)).SingleOrDefault();
            if (video != null)
            {
                var copy = new VideoStream(video);
                copy.DownloadUrl = (group.Url.ToString());
                copy.Title = title;
                copy.RequiresDecryption = group.IsLive;
                video = copy;
            }
            else
            {
                video = new VideoStream(predicates.TargetId)
                {
                    DownloadUrl = (group.Url.ToString())
                };
            }

            streams.Add(video);
        }

        return streams;
    }

    /// <summary>
    /// Same rewrite shape as the other Try methods. Because the URL is trimmed first, the space
    /// test only sees spaces inside it.
    /// </summary>
    public bool TryBuildPlayerUrl(string url, out string result)
    {
        url = url.Trim();
        url = url.Replace(keys[0], "TextUse");
        url = url.Replace(keys[1], "Image1");
        url = url.Replace(keys[2], "PARK");
        if (url.Contains(" "))
        {
            url = "단위" + new Uri(url).AbsolutePath.Replace("TextUse", "title");
        }

        url = url.Replace("scripted command", "Toggle2");
        var ccc = QueryStringHelper.ParseQueryString(url);
        string x;
        if (!ccc.TryGetValue("ToggleVolt0", out x))
        {
            result = null;
            return false;
        }

        result = "\"INFINITY\"" + x;
        return true;
    }

    /// <summary>
    /// The only Parse method that takes its entries from the lazy EnumerateStreamEntries sequence
    /// instead of CreateUrlEnumerable.
    /// </summary>
    public VideoStream[] ParseTitleInfos(ItemSource source)
    {
        var title = ReadTitleArg(source);
        var items = EnumerateStreamEntries(source);
        return BuildStreams(items, title).ToList().ToArray();
    }

    /// <summary>
    /// Gate-then-validate reader with the same throwing rules as ReadPacketBufferValue.
    /// </summary>
    private static string ReadRateValue(ItemSource source)
    {
        string obj = null;
        if (source["][lon:"].Keys.Contains("F1"))
        {
            obj = Regex.Unescape(source["\n"]["Panel"].Value);
        }

        var str = obj == null ? null : (obj).ToString();
        if (str == null ||
            (str.Contains("RATE=")))
        {
            throw new Exception("120");
        }

        return str;
    }

    public string[] GetHostList()
    {
        return keys;
    }

    /// <summary>
    /// Unlike the other Try methods, this replaces keys[1] before keys[0], so a URL holding both
    /// fragments is rewritten in a different order.
    /// </summary>
    public bool TryBuildObjectHandleUrl(string url, out string result)
    {
        url = url.Trim();
        url = url.Replace(keys[1], "Open File Directory");
        url = url.Replace(keys[0], "단위");
        url = url.Replace(keys[2], ":videotoolbox-max-frame-width");
        if (url.Contains("MySaveFile"))
        {
            url = "objectHandle:" + new Uri(url).AbsolutePath.Replace(":rtsp-tcp", ")");
        }

        url = url.Replace("plugins", "\n");
        var ccc = QueryStringHelper.ParseQueryString(url);
        string x;
        if (!ccc.TryGetValue("400", out x))
        {
            result = null;
            return false;
        }

        result = "Label" + x;
        return true;
    }

    public string[] GetHostNames()
    {
        return keys;
    }

    public IEnumerator DownloadFormatList(VideoStream video, Action<VideoStream> completed)
    {
        return new ActionEnumerator
        {
            Owner = video,
            Completed = completed
        };
    }

    /// <summary>
    /// Prefers adaptive_fmts when the args section has it and otherwise falls back to
    /// url_encoded_fmt_stream_map.
    /// </summary>
    private static string ReadAdaptiveFormats(ItemSource source)
    {
        string obj = null;
        if (source["args"].Keys.Contains("adaptive_fmts"))
        {
            obj = Regex.Unescape(source["args"]["adaptive_fmts"].Value);
        }

        if (obj == null)
        {
            obj = Regex.Unescape(source["args"]["url_encoded_fmt_stream_map"].Value);
        }

        return (obj).ToString();
    }

    /// <summary>
    /// Throws the removed-or-restricted message both when args has no stream map and when the map
    /// text contains "been+removed".
    /// </summary>
    private static string ReadStreamMap(ItemSource source)
    {
        string obj = null;
        if (source["args"].Keys.Contains("url_encoded_fmt_stream_map"))
        {
            obj = Regex.Unescape(source["args"]["url_encoded_fmt_stream_map"].Value);
        }

        var str = obj == null ? null : (obj).ToString();
        if (str == null ||
            (str.Contains("been+removed")))
        {
            throw new Exception("Video is removed or has an age restriction.");
        }

        return str;
    }

    public string[] GetUrlHosts()
    {
        return keys;
    }
}
