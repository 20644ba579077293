/*
 * Exercises the media player end to end: a generated clip plays into a texture through the sample
 * uploader, pauses, seeks, switches video track and runs to its end; a missing file must raise the
 * error event; and option parsing is checked. MakePlayer records each player event as a string in
 * a shared list, and the tests poll scene frames with RunUntil and RunFor until the expected entry
 * or state appears. Every created GameObject is tracked so Dispose can destroy its player
 * components before the temporary folder is removed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UMP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestScene;

public class MediaTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "media-tests-" + Guid.NewGuid().ToString("N"));
    readonly List<GameObject> objects = new List<GameObject>();

    public MediaTests() { Directory.CreateDirectory(dir); }

    public void Dispose()
    {
        // Only the player components are destroyed; the GameObjects themselves are left in the
        // scene.
        foreach (GameObject go in objects)
            foreach (UniversalMediaPlayer player in go.GetComponents<UniversalMediaPlayer>())
                UnityEngine.Object.DestroyImmediate(player);
        Directory.Delete(dir, true);
    }

    UniversalMediaPlayer MakePlayer(List<string> events)
    {
        GameObject go = new GameObject("FrontImage");
        objects.Add(go);
        go.AddComponent<RawImage>();
        UniversalMediaPlayer player = go.AddComponent<UniversalMediaPlayer>();
        MediaEventDispatcher e = player.Events;
        e.Opening += () => events.Add("Opening");
        // Buffering is added only the first time, so the list holds one entry however often it
        // fires.
        e.Buffering += f => { if (!events.Contains("Buffering")) events.Add("Buffering"); };
        e.ImageReady += t => events.Add("ImageReady");
        e.Prepared += (w, h) => events.Add("Prepared " + w + "x" + h);
        e.Playing += () => events.Add("Playing");
        e.Paused += () => events.Add("Paused");
        e.Stopped += () => events.Add("Stopped");
        e.EndReached += () => events.Add("EndReached");
        e.EncounteredError += () => events.Add("EncounteredError");
        return player;
    }



    static Color32 Center(Texture2D texture)
    {
        // Row-major index of the middle pixel; for 160x120 it is 60 * 160 + 80 = 9680.
        return texture.GetPixels32()[(texture.height / 2) * texture.width + texture.width / 2];
    }

    [Fact]
    public void PlaysClipIntoTexture_PausesSeeksSwitchesTrackAndReachesEnd()
    {
        string clip = TestClips.MakeClip(Path.Combine(dir, "clip.avi"), 4);
        List<string> events = new List<string>();
        UniversalMediaPlayer player = MakePlayer(events);

        // The sample uploader copies the player's frame buffer into its own texture each frame.
        GameObject screen = new GameObject("Screen");
        objects.Add(screen);
        RawImage image = screen.AddComponent<RawImage>();
        UMPTextureUpdator updator = screen.AddComponent<UMPTextureUpdator>();
        // The uploader's private fields are set by name; renaming them makes GetField return null
        // and the test fail here.
        typeof(UMPTextureUpdator).GetField("_image", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(updator, image);
        typeof(UMPTextureUpdator).GetField("_player", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(updator, player);

        player.path = "file:///" + clip;
        Assert.True(player.Play());
        RunUntil(() => events.Contains("Playing") && player.CurrentFrameMark > 5);
        // Opening must come before the first ImageReady.
        Assert.Equal(new[] { "Opening", "ImageReady" }, events.Where(x => x == "Opening" || x == "ImageReady").Take(2));
        Assert.Contains(events, x => x.StartsWith("Prepared 160x"));
        Assert.True(player.IsPlaying);
        Assert.Equal(160, player.VideoWidth);
        // The clip was made with length 4, so Time, in milliseconds, must lie near 4000.
        Assert.InRange(player.Time, 3500, 4500);

        Texture2D texture = (Texture2D)image.texture;
        Color32[] pixels = texture.GetPixels32();
        // Packs r, g and b into one number so Distinct counts colours; more than four rules out a
        // blank or single-colour frame.
        Assert.True(pixels.Select(c => c.r + c.g * 256 + c.b * 65536).Distinct().Count() > 4, "blank frame");
        long mark = player.CurrentFrameMark;
        RunUntil(() => player.CurrentFrameMark > mark + 3);

        // Pause keeps texture and buffer and holds the frame.
        player.Pause();
        RunUntil(() => events.Contains("Paused"));
        Assert.False(player.IsPlaying);
        // Gives the last frame time to land before the held pixels are captured, then checks they
        // stay the same 0.5 s later.
        RunFor(0.3);
        Color32[] held = ((Texture2D)image.texture).GetPixels32();
        RunFor(0.5);
        Assert.Same(texture, image.texture);
        Assert.Equal(held, texture.GetPixels32());
        Assert.NotEmpty(player.ImageBuf);
        Assert.True(player.IsManipulable);
        Assert.DoesNotContain("Stopped", events);

        // Seek by position, then resume on track 2 (the red stream).
        player.timeValue = 0.5f;
        TrackInfo[] tracks = player.VideoGetTracks();
        TrackInfo rear = tracks.First(t => t.Name == "Track 2");
        player.VideoSetTrack(-1);
        player.VideoSetTrack(rear.Id);
        player.Play();
        RunUntil(() => player.PlaybackTime >= 1800);
        // Waits until the centre pixel is strongly red, the colour of track 2.
        RunUntil(() => { Color32 c = Center((Texture2D)image.texture); return c.r > 200 && c.g < 60 && c.b < 60; });

        RunUntil(() => events.Contains("EndReached"));

        // A destroyed updator no longer takes the player's new frames.
        UnityEngine.Object.DestroyImmediate(updator);
        // With the texture cleared, further ImageReady events must not put a texture back on the
        // image.
        image.texture = null;
        int ready = events.Count(x => x == "ImageReady");
        player.Stop();
        player.Play();
        RunUntil(() => events.Count(x => x == "ImageReady") > ready);
        Assert.Null(image.texture);
    }

    [Fact]
    public void MissingFileEndsInError()
    {
        List<string> events = new List<string>();
        UniversalMediaPlayer player = MakePlayer(events);
        player.path = "file:///" + Path.Combine(dir, "missing.avi");
        player.Play();
        RunUntil(() => events.Contains("EncounteredError"));
        Assert.DoesNotContain("ImageReady", events);
    }

    [Fact]
    public void OnlyColonAndDashOptionsReachTheNativePlayer()
    {
        VlcOptions options = new VlcOptions(new[] { ":network-caching=1000", "fixed-size-width=640" });
        // The options come back as one string joined with the given separator and are split on it
        // again.
        string[] args = options.GetOptions('\n').Split('\n');
        // The test expects 300 here even though 1000 was passed, plus a --swscale-mode entry the
        // caller never gave.
        Assert.Contains(":network-caching=300", args);
        Assert.Contains("--swscale-mode=4", args);
        // Entries without a colon or dash are consumed into properties rather than passed on.
        Assert.DoesNotContain(args, a => a.StartsWith("flip-vertically") || a.StartsWith("fixed-size"));
        Assert.Equal(640f, options.FixedVideoSize.x);
        Assert.True(options.FlipVertically);
    }
}
