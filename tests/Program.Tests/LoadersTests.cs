using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

// The two YouTube-link resolvers of the media-player library, on page text given by the test
// (no request is sent).
public class LoadersTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    static void Run(IEnumerator routine)
    {
        while (routine.MoveNext()) { }
    }

    [Fact]
    public void WatchPageStreamsGetTheirFormatQualityAndTheSelectorPicksTheBestAtMostTheLimit()
    {
        string page = "<script>var cfg = {\"title\":\"Clip\",\"js\":\"\\/yts\\/jsbin\\/player.js\"," +
            "\"url_encoded_fmt_stream_map\":\"itag=22\\u0026url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D22," +
            "itag=18\\u0026s=ABC\\u0026url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D18\"," +
            "\"adaptive_fmts\":\"itag=140\\u0026url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D140\"};</script>";
        List<MediaDownloader> found = null;
        string error = null;
        var load = typeof(PanelLoader).GetMethod("LoadDownloaders", Private);
        Run((IEnumerator)load.Invoke(PanelLoader.CreateDefault(), new object[]
        {
            page, (Action<List<MediaDownloader>>)(list => found = list), (Action<string>)(e => error = e)
        }));

        Assert.Null(error);
        Assert.Equal(new[] { 720, 360, 0 }, found.Select(d => d.LLDHNHNEFGF));
        Assert.Equal(new[] { 192, 96, 128 }, found.Select(d => d.FJOKKJCDDBK));
        var best = (MediaDownloader)ItemSelector.PickFirstAtFloor(found.Cast<Option>().ToList(), 480);
        Assert.Same(found[1], best);
    }

    [Fact]
    public void ResolverTakesOnlyYouTubeLinksAndALinkWithoutVideoIdFailsBeforeAnyRequest()
    {
        var loader = PanelLoader.CreateDefault();
        Assert.True(loader.MHCNFLJLGAG("https://youtu.be/abc"));
        Assert.True(loader.MHCNFLJLGAG("https://www.youtube.com/watch?v=abc"));
        Assert.False(loader.MHCNFLJLGAG("https://vimeo.com/123"));

        var normalize = typeof(PanelLoader).GetMethod("TryNormalizeVideoUrl", Private);
        var args = new object[] { "https://www.youtube.com/embed/xyz", null };
        Assert.True((bool)normalize.Invoke(loader, args));
        Assert.Equal("https://youtube.com/watch?v=xyz", args[1]);

        var routine = loader.OHEGEMNCLAE("https://www.youtube.com/playlist?list=PL1", _ => { });
        Assert.Throws<ArgumentException>(() => routine.MoveNext());

        string failure = null;
        new VideoStreamLoader(null).RequestStreamsWithFlag("https://vimeo.com/123", _ => { }, e => failure = e);
        Assert.Equal("VideoHostingsParser error: Incorrect URL - https://vimeo.com/123", failure);
    }

    [Fact]
    public void PlayerConfigStreamsGetSignatureRateBypassAndFormatQuality()
    {
        string json = "{\"args\":{\"title\":\"Clip\"," +
            "\"url_encoded_fmt_stream_map\":\"itag=22&s=ABC&url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D22\"," +
            "\"adaptive_fmts\":\"itag=999&url=https%3A%2F%2Fr.example%2Fvideoplayback%3Fitag%3D999%26ratebypass%3Dyes\"}}";
        Type lookup = typeof(VideoStreamLoader).Assembly.GetType("ItemLookup");
        object groups = lookup.GetMethod("CreateUrlEnumerable", Private).Invoke(null, new object[] { new ItemSource(json) });
        var streams = ((IEnumerable<VideoStream>)lookup.GetMethod("BuildStreams", Private).Invoke(null, new[] { groups, "Clip" })).ToList();

        Assert.Equal(2, streams.Count);
        Assert.Equal("https://r.example/videoplayback?itag=22&signature=ABC&ratebypass=yes", streams[0].EBFBPNEBKIN);
        Assert.True(streams[0].KGCDEGBMIAM);
        Assert.Equal(720, streams[0].LLDHNHNEFGF);
        Assert.Equal("Clip", streams[0].PCOHPGCEEAP);
        // An unknown format code keeps only its code and link.
        Assert.Equal(999, streams[1].FormatCode);
        Assert.Equal("https://r.example/videoplayback?itag=999&ratebypass=yes", streams[1].EBFBPNEBKIN);
        Assert.Null(streams[1].PCOHPGCEEAP);
    }
}
