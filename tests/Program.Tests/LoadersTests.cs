using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The two YouTube-link resolvers of the media-player library, on page text given by the test (pages
// and manifests are local files; no host is contacted), and the file-dialog samples.
public class LoadersTests : IDisposable
{
    /// <summary>
    /// Private instance and static methods are reached by reflection with these flags.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    // The old resolver takes only links carrying a site signature such as "www.youtube".
    readonly string dir = Path.Combine(Path.GetTempPath(), "loaders-" + Guid.NewGuid().ToString("N"), "www.youtube");

    public LoadersTests()
    {
        Directory.CreateDirectory(dir);
    }

    /// <summary>
    /// Every object made through Make, destroyed in Dispose.
    /// </summary>
    readonly List<GameObject> made = new List<GameObject>();

    public void Dispose()
    {
        made.ForEach(UnityEngine.Object.DestroyImmediate);
        Console.SetIn(new StringReader(""));
        Directory.Delete(Path.GetDirectoryName(dir), true);
    }

    class Host : MonoBehaviour { }

    T Make<T>(string name) where T : Component
    {
        made.Add(new GameObject(name));
        return made.Last().AddComponent<T>();
    }

    string FileUrl(string name, string text)
    {
        File.WriteAllText(Path.Combine(dir, name), text);
        return new Uri(Path.Combine(dir, name)).AbsoluteUri;
    }

    /// <summary>
    /// Steps a coroutine on the calling thread; when it yields an AsyncOperation, it waits up to 10
    /// seconds for that to finish before stepping on. Any other yielded value is passed over at
    /// once.
    /// </summary>
    static void Run(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            if (routine.Current is AsyncOperation request) SpinWait.SpinUntil(() => request.isDone, 10000);
        }
    }

    /// <summary>
    /// Runs frames until done is true or 10 seconds pass; callers assert afterwards, so a timeout
    /// shows up as a failed assertion.
    /// </summary>
    static void RunFramesUntil(Func<bool> done)
    {
        for (var until = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < until;) PlayerLoop.RunFrame();
    }

    [Fact]
    public void WatchPageStreamsGetTheirFormatQualityAndTheSelectorPicksTheBestAtMostTheLimit()
    {
        string page = "<script>var cfg = {\"title\":\"Clip\",\"js\":\"\\/yts\\/jsbin\\/player.js\"," +
            "\"url_encoded_fmt_stream_map\":\"itag=22\\u0026url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D22," +
            "itag=18\\u0026s=ABC\\u0026url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D18\"," +
            "\"adaptive_fmts\":\"itag=140\\u0026live\\u0026url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D140\"};</script>";
        List<MediaDownloader> found = null;
        string error = null;
        var load = typeof(PanelLoader).GetMethod("LoadDownloaders", Private);
        Run((IEnumerator)load.Invoke(PanelLoader.CreateDefault(), new object[]
        {
            page, (Action<List<MediaDownloader>>)(list => found = list), (Action<string>)(e => error = e)
        }));

        Assert.Null(error);
        // Format codes 22, 18 and 140 come back, in page order, with these resolutions and audio
        // bitrates.
        Assert.Equal(new[] { 720, 360, 0 }, found.Select(d => d.Resolution));
        Assert.Equal(new[] { 192, 96, 128 }, found.Select(d => d.AudioBitrate));
        // With a limit of 480, 720 is above it and 360 is the first at or below it, so the second
        // stream is picked.
        var best = (MediaDownloader)ItemSelector.PickFirstAtFloor(found.Cast<Option>().ToList(), 480);
        Assert.Same(found[1], best);
    }

    [Fact]
    public void ResolverTakesOnlyYouTubeLinksAndALinkWithoutVideoIdFailsBeforeAnyRequest()
    {
        var loader = PanelLoader.CreateDefault();
        Assert.True(loader.IsValidUrl("https://youtu.be/abc"));
        Assert.True(loader.IsValidUrl("https://www.youtube.com/watch?v=abc"));
        Assert.False(loader.IsValidUrl("https://vimeo.com/123"));

        var normalize = typeof(PanelLoader).GetMethod("TryNormalizeVideoUrl", Private);
        var args = new object[] { "https://www.youtube.com/embed/xyz", null };
        Assert.True((bool)normalize.Invoke(loader, args));
        // The out parameter comes back in args[1].
        Assert.Equal("https://youtube.com/watch?v=xyz", args[1]);

        var routine = loader.GetVideos("https://www.youtube.com/playlist?list=PL1", _ => { });
        // An iterator body runs only on MoveNext, so a playlist link without a video id throws
        // there, before anything is requested.
        Assert.Throws<ArgumentException>(() => routine.MoveNext());

        string failure = null;
        // Even with no host component, the loader reports a non-YouTube link through the error
        // callback straight away.
        new VideoStreamLoader(null).RequestStreamsWithFlag("https://vimeo.com/123", _ => { }, e => failure = e);
        Assert.Equal("VideoHostingsParser error: Incorrect URL - https://vimeo.com/123", failure);
    }

    [Fact]
    public void StreamLoaderReadsTheWatchPagesPlayerConfigIntoStreamsAndAPageWithoutOneFails()
    {
        string page = FileUrl("watch.html", "<script>ytplayer.config = {\"args\":{\"title\":\"Clip\"," +
            "\"url_encoded_fmt_stream_map\":\"itag=22&s=ABC&url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D22\"," +
            "\"adaptive_fmts\":\"itag=999&url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D999%26ratebypass%3Dyes\"}," +
            "\"assets\":{\"js\":\"\\/yts\\/jsbin\\/player-en_US-vfl3.js\"}};</script>");
        var loader = new VideoStreamLoader(Make<Host>("Host"));
        VideoStream[] streams = null;
        string error = null;
        loader.RequestStreamsWithFlag(page, found => streams = found, e => error = e);
        RunFramesUntil(() => streams != null || error != null);

        Assert.Null(error);
        Assert.Equal(2, streams.Length);
        // The s value comes back as a signature parameter, ratebypass=yes is appended, and the
        // stream is flagged as needing decryption.
        Assert.Equal("https://r.example/videoplayback?itag=22&signature=ABC&ratebypass=yes", streams[0].DownloadUrl);
        Assert.True(streams[0].RequiresDecryption);
        Assert.Equal(720, streams[0].Resolution);
        Assert.Equal("Clip", streams[0].Title);
        // The player version is the part of the js asset name between player and .js.
        Assert.Equal("-en_US-vfl3", streams[0].PlayerVersion);
        // An unknown format code keeps only its code and link.
        Assert.Equal(999, streams[1].FormatCode);
        // This link already carries ratebypass, so it is not added a second time.
        Assert.Equal("https://r.example/videoplayback?itag=999&ratebypass=yes", streams[1].DownloadUrl);
        Assert.Null(streams[1].Title);

        // A link already loaded comes from the cache, with no second fetch.
        string strict = FileUrl("strict.html", File.ReadAllText(new Uri(page).LocalPath));
        // The page was copied to strict.html before this delete, so a new fetch of the same link
        // could only fail; no error means the cached streams were used.
        File.Delete(new Uri(page).LocalPath);
        loader.RequestStreamsWithFlag(page, found => streams = found, e => error = e);
        RunFramesUntil(() => error != null || !loader.IsLoadReady());
        Assert.Null(error);

        // The strict and host-match requests load a new link the same way.
        streams = null;
        loader.RequestStreamsStrict(strict, found => streams = found, e => error = e);
        RunFramesUntil(() => streams != null || error != null);
        Assert.Null(error);
        Assert.Equal(2, streams.Length);
        streams = null;
        loader.RequestStreamsViaHostMatch(FileUrl("host.html", File.ReadAllText(new Uri(strict).LocalPath)), found => streams = found, e => error = e);
        RunFramesUntil(() => streams != null || error != null);
        Assert.Null(error);
        Assert.Equal(2, streams.Length);

        // A page with no player config ends in the parser error.
        loader.RequestStreamsWithFlag(FileUrl("gone.html", "<div id=\"watch-player-unavailable\"></div>"), found => streams = null, e => error = e);
        RunFramesUntil(() => error != null);
        Assert.StartsWith("YoutubeVideoParser error: maybe your youtube link is incorrect or not supported", error);
    }

    [Fact]
    public void QueryDictionaryTextFormsWriteEveryPairOnce()
    {
        // ArrayDictionary is not public, so it is looked up by name in the library's assembly and
        // built from a query string.
        var query = typeof(PanelLoader).Assembly.GetType("ArrayDictionary");
        object pairs = Activator.CreateInstance(query, "k1=v1&k2=v2");
        foreach (string form in new[] { "ToEncodedString", "ToDelimitedString" })
        {
            string text = (string)query.GetMethod(form).Invoke(pairs, null);
            // Splitting on a key gives one more piece than its occurrences, so 1 means each key
            // appears exactly once.
            Assert.Equal(new[] { 1, 1 }, new[] { "k1", "k2" }.Select(key => text.Split(key).Length - 1));
        }
    }

    [Fact]
    public void PageWithoutStreamMapsFallsBackToItsDashManifestAndWithoutOneEndsInTheRequestError()
    {
        // The manifest's BaseURL carries itag 137, which the resolver reports as 1080.
        string manifest = FileUrl("dash.mpd", "<MPD><BaseURL>https://r.example/videoplayback/itag/137/id/7/</BaseURL></MPD>");
        var loader = PanelLoader.CreateDefault();
        var load = typeof(PanelLoader).GetMethod("LoadDownloaders", Private);
        List<MediaDownloader> found = null;
        var errors = new List<string>();
        Run((IEnumerator)load.Invoke(loader, new object[]
        {
            "{\"title\":\"Clip\",\"js\":\"//s.example/player.js\",\"dashmpd\":\"" + manifest + "\"}",
            (Action<List<MediaDownloader>>)(list => found = list), (Action<string>)errors.Add
        }));
        Assert.Equal(new[] { 1080 }, found.Select(d => d.Resolution));

        // Without stream maps or a dashmpd entry, the list comes back empty and the last error
        // names the failed manifest request.
        Run((IEnumerator)load.Invoke(loader, new object[]
        {
            "{\"title\":\"Clip\",\"js\":\"//s.example/player.js\"}",
            (Action<List<MediaDownloader>>)(list => found = list), (Action<string>)errors.Add
        }));
        Assert.Empty(found);
        Assert.Contains("[YouTubeService.ParseVideos] dashmpd request is failed: ", errors.Last());
    }

    [Fact]
    public void FileDialogSamplesShowTheChosenFilesTextAndSaveTheirImageAsPng()
    {
        var open = Make<CanvasSampleOpenFileText>("Open");
        open.output = Make<Text>("Output");
        string text = Path.Combine(dir, "note.txt");
        File.WriteAllText(text, "dash-cam note");
        var save = Make<CanvasSampleSaveFileImage>("Save");
        string png = Path.Combine(dir, "red.png");
        // One frame runs Start on the new components before their buttons are used.
        PlayerLoop.RunFrame();

        // Each dialog takes its answer as a line of standard input: first the file to open, then
        // the PNG to save.
        Console.SetIn(new StringReader(text + "\n" + png + "\n"));
        open.GetComponent<Button>().onClick.Invoke();
        save.GetComponent<Button>().onClick.Invoke();
        RunFramesUntil(() => open.output.text == "dash-cam note");
        Assert.Equal("dash-cam note", open.output.text);
        byte[] bytes = File.ReadAllBytes(png);
        // A PNG file starts with byte 0x89 followed by PNG.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take(4));
        // Bytes 16 to 23 are the IHDR width and height, big-endian, so the image is 100 by 100.
        Assert.Equal(new byte[] { 0, 0, 0, 100, 0, 0, 0, 100 }, bytes.Skip(16).Take(8));

        // A cancelled save panel writes nothing.
        File.Delete(png);
        // An empty line stands for a cancelled dialog.
        Console.SetIn(new StringReader("\n"));
        save.GetComponent<Button>().onClick.Invoke();
        Assert.False(File.Exists(png));
    }
}
