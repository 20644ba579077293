using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using ReuseScroller;
using UMP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestScene;
using static TestClips;
using ZenFulcrum.EmbeddedBrowser;

// Playing a clip in the main window through SceneMain's own handlers. The test makes the controls
// InitializeScene and the handlers look up, under their names, before the scene's Start runs.
public class PlaybackTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "playback-" + Guid.NewGuid().ToString("N"));
    readonly List<string> volumes = new List<string>();
    readonly CultureInfo culture = CultureInfo.CurrentCulture;
    GameObject root;
    SceneMain main;

    public PlaybackTests()
    {
        Directory.CreateDirectory(dir);
        PlayerPrefs.DeleteAll();
        SceneMain.m_bResetMode = false;
    }

    public void Dispose()
    {
        CultureInfo.CurrentCulture = culture;
        if (main != null)
        {
            main.m_pMediaPlayerFront.Stop();
            main.m_pMediaPlayerRear.Stop();
        }
        Console.SetIn(new StringReader(""));
        Directory.Delete(dir, true);
        foreach (string v in volumes) Directory.Delete(v, true);
    }

    // ---- clips

    /// <summary>Frame i: latitude 37°45.1000'+i/100' N, longitude 127°01.5000' E, speed i km/h, G x = i/1000, y = -i/1000, z = 1.</summary>
    static string Fix(int i)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0:0000.0000},N,12701.5000,E,{1},{2:0.000},{3:0.000},1.000", 3745.1 + i / 100.0, i, i / 1000.0, -i / 1000.0);
    }

    static string NoFix(int i) { return ",,,,0,0.000,0.000,1.000"; }

    const string First = "20240501_100000_INF_2.AVI";
    const string Second = "20240501_100100_INF_2.AVI";

    /// <summary>A folder with two clips in INF: the first with a GPS fix, the second without.</summary>
    string MakeFolder(string folder, double seconds)
    {
        MakeClip(Path.Combine(folder, "INF", First), seconds, Fix);
        MakeClip(Path.Combine(folder, "INF", Second), 3, NoFix);
        return folder;
    }

    // ---- scene



    T Control<T>(string name) { return Find(root, name).GetComponent<T>(); }

    void Click(string name) { Control<Button>(name).onClick.Invoke(); }


    /// <summary>
    /// Fields whose look-up name InitializeScene repeats ("Panel", "TextUse", ", ", "Image2") never
    /// bind there; the test sets them as the scene's references.
    /// </summary>
    void Bind(string field, Component c)
    {
        typeof(SceneMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(main, c);
    }

    void LoadMain()
    {
        SceneManager.LoadScene("SceneMain");
        main = SceneMain.Instance();
        root = main.gameObject;
        GameObject list = AddClipList(root);

        // Players, video panels and the play bar.
        Add(root, "PanelDay", typeof(RawImage), typeof(UniversalMediaPlayer));
        Add(root, "TextTotalTime", typeof(RawImage), typeof(UniversalMediaPlayer));
        Add(Add(Add(Add(root, "PDFBitmap"), "A"), "B"), "ImageTip", typeof(RawImage));
        Add(Add(root, "D2"), "삭제", typeof(RawImage));
        Add(Add(root, "+12:45"), "Label", typeof(RawImage));
        Add(root, "ButtonLog").GetComponent<RectTransform>().sizeDelta = new Vector2(640, 360);
        Add(root, "Track 2").GetComponent<RectTransform>().sizeDelta = new Vector2(640, 321);
        Add(root, "LangType", typeof(ScrollRect));
        Add(root, "Open File Filter");
        Add(root, "ratebypass");
        Add(root, "Toggle1");
        Add(root, " ~ ");
        Add(root, "PlayType");
        Add(root, "/");
        Add(root, "progress:", typeof(RawImage)).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 50);
        Add(root, ":cr-average");
        Add(root, ", ", typeof(RawImage), typeof(Browser));
        Add(root, "TextMonth", typeof(Button));
        Add(root, "exportSetSpuTrack", typeof(Button));
        Add(root, "비밀번호가 일치하지 않습니다.", typeof(Slider));
        Add(root, "InputPath", typeof(Slider)).GetComponent<Slider>().maxValue = 100;
        foreach (string t in new[] { "SaveShotPath", "ButtonCurrentTime", "PanelRear", "/usr/lib", "exportSetVolume", "Can't create new media player object instance" })
            Add(root, t, typeof(Text));
        foreach (string t in new[] { "400", "PDFSearchHandle", "TextDeleteAllLog", "ToggleEvent", "최고 속도" })
            Add(root, t, typeof(Toggle));
        Add(root, "TextUse", typeof(Dropdown));
        Add(root, "https://youtube.com/watch?v=", typeof(Dropdown));
        foreach (string b in new[] { "Label", "PanelCal", "PanelQuality", "sig", "Text", "signature" })
            Add(root, b, typeof(Image), typeof(Button));

        // The controls the handlers dispatch on by name.
        foreach (string b in new[] { "ButtonFile", "ButtonSD", "ButtonPlay", "ButtonStop", "ButtonBack", "ButtonFront", "ButtonPrev", "ButtonNext", "ButtonZoomIn", "ButtonZoomOut", "ButtonSnapshot" })
            Add(root, b, typeof(Image), typeof(Button));
        foreach (string t in new[] { "Toggle05x", "Toggle15x", "ToggleMute", "ToggleHorz", "ToggleVert", "ToggleSlowMotion", "ToggleSwitchScreen" })
            Add(root, t, typeof(Toggle));
        Add(Find(root, "ToggleMute"), "Background");
        Add(root, "SliderPlay", typeof(Slider));
        Add(root, "SliderVolume", typeof(Slider)).GetComponent<Slider>().maxValue = 100;
        foreach (string d in new[] { "DropSpeed", "DropKm" })
            Add(root, d, typeof(Dropdown)).GetComponent<Dropdown>().AddOptions(new List<string> { "a", "b", "c", "d" });
        Find(root, "TextUse").GetComponent<Dropdown>().AddOptions(new List<string> { "km/h", "mi/h" });

        Bind("m_pTextPlayFileName", Add(root, "TextFileName", typeof(Text)).GetComponent<Text>());
        Bind("m_pTextGSensorZ", Add(root, "TextZ", typeof(Text)).GetComponent<Text>());
        Bind("ErrorPanel", Add(root, "PanelNoFix").GetComponent<RectTransform>());
        Bind("MiniMapRect", Add(root, "PanelMiniMap").GetComponent<RectTransform>());
        Bind("FrameCountText", Add(root, "TextSpeed", typeof(Text)).GetComponent<Text>());
        Bind("Image2Button", Add(root, "ButtonZoomOutImage", typeof(Image), typeof(Button)).GetComponent<Button>());
        PlayerLoop.RunFrame();
    }



    void OpenFolder(string path)
    {
        Console.SetIn(new StringReader(path + "\n"));
        Click("ButtonFile");
    }

    UniversalMediaPlayer Front { get { return main.m_pMediaPlayerFront; } }
    UniversalMediaPlayer Rear { get { return main.m_pMediaPlayerRear; } }
    ExampleController List { get { return Control<ExampleController>("Panel"); } }
    List<string> Scripts { get { return Control<Browser>(", ").Scripts; } }

    /// <summary>Whether the centre of the player's frame buffer (RV32: B, G, R, X) is red, the rear track.</summary>
    static bool IsRed(UniversalMediaPlayer player)
    {
        byte[] b = player.ImageBuf;
        int i = (60 * 160 + 80) * 4;
        return b != null && b.Length > i && b[i + 2] > 200 && b[i + 1] < 60 && b[i] < 60;
    }

    /// <summary>The frame a "X:+0.123" text shows (x = frame / 1000).</summary>
    int ShownFrame() { return (int)Math.Round(float.Parse(main.m_pTextGSensorX.text.Substring(2), CultureInfo.InvariantCulture) * 1000); }

    // ---- a clip chosen in the list plays with its overlay

    [Fact]
    public void ListClip_PlaysBothTracks_OverlayFollowsTheFrame_MapGetsTheFix()
    {
        LoadMain();
        // The map takes dot decimals whatever the machine's culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        OpenFolder(MakeFolder(dir, 6));

        // The list shows each clip's length from its AVI header.
        PlayerLoop.RunFrame();
        Transform content = Find(List.gameObject, "Content").transform;
        Assert.EndsWith("| 00:06", content.GetChild(0).GetComponent<VideoCell>().textTime.text);

        // OnLoadFolder played the first clip: both players run, the rear track on the main view
        // while RearToggle is on (its default).
        RunUntil(() => Front.IsPlaying && Rear.IsPlaying);
        Assert.Equal(0, List.m_nPlayingIndex);
        Assert.Equal(First, main.m_pTextPlayFileName.text);
        Assert.Equal("후방", main.m_pTextPlayFrontRear.text);
        Assert.Equal(60, AviStreamIndex.GetEntryCount());
        RunUntil(() => !IsRed(Rear) && IsRed(Front));

        // The first fix went to initmap, later ones to movemap.
        Assert.Equal("initmap(37.75166, 127.025);", Scripts[0]);
        CultureInfo.CurrentCulture = culture;
        Assert.False(Find(root, "PanelNoFix").activeSelf);
        RunUntil(() => Scripts.Count > 1, 6);
        Assert.StartsWith("movemap(37.75", Scripts[1]);

        // G-sensor and speed texts show the playing frame's record.
        RunUntil(() => ShownFrame() > 5);
        int frame = ShownFrame();
        Assert.Equal(string.Format(CultureInfo.InvariantCulture, "Y:-{0:0.000}", frame / 1000.0), main.m_pTextGSensorY.text);
        Assert.Equal("Z:+1.000", main.m_pTextGSensorZ.text);
        // The speed is read every frame, the G-sensor texts every 0.1 s: they meet on a frame.
        RunUntil(() => Math.Abs(int.Parse(Control<Text>("TextSpeed").text) - ShownFrame()) <= 1, 5);
        Assert.Equal("00:06", main.m_pTextTotalTime.text);

        // In mi/h the speed is converted.
        Control<Dropdown>("TextUse").value = 1;
        RunFor(0.3);
        RunUntil(() => Math.Abs(int.Parse(Control<Text>("TextSpeed").text) - (int)(ShownFrame() * 0.621371f)) <= 1 && ShownFrame() > 10, 5);

        // The G-sensor graph was drawn into the progress image.
        Texture2D graph = (Texture2D)Control<RawImage>("progress:").texture;
        Assert.NotNull(graph);
        Assert.Equal(1600, graph.width);
        Assert.Contains(graph.GetPixels32(), c => c.a > 0);
    }

    // ---- the controls act on both players

    [Fact]
    public void Controls_PauseSeekSpeedVolumeMuteMirrorZoomSwap()
    {
        LoadMain();
        OpenFolder(MakeFolder(dir, 30));
        RunUntil(() => Front.IsPlaying && Rear.IsPlaying && Front.PlaybackTime > 0);
        RunUntil(() => main.m_pTextTotalTime.text == "00:30");

        // ButtonStop pauses both, ButtonPlay resumes both.
        Click("ButtonStop");
        RunUntil(() => !Front.IsPlaying && !Rear.IsPlaying);
        RunFor(0.2);
        long held = Front.PlaybackTime;
        RunFor(0.5);
        Assert.Equal(held, Front.PlaybackTime);
        Click("ButtonPlay");
        RunUntil(() => Front.IsPlaying && Rear.IsPlaying);

        // The play slider seeks both; the current time follows.
        Control<Slider>("SliderPlay").value = 0.5f;
        RunUntil(() => Front.PlaybackTime >= 15000 && Rear.PlaybackTime >= 15000);
        RunUntil(() => main.m_pTextCurrTime.text == "00:15" || main.m_pTextCurrTime.text == "00:16");

        // ±10 s move the play bar by 10 s of the clip.
        Slider bar = Control<Slider>("비밀번호가 일치하지 않습니다.");
        RunUntil(() => bar.value >= 0.5f);
        float at = bar.value;
        Click("ButtonFront");
        Assert.Equal(at + 10000f / Front.Time, bar.value, 4);
        Click("ButtonBack");
        Assert.Equal(at, bar.value, 4);

        // Speed: the dropdown and the rate toggles set both players.
        Control<Dropdown>("DropSpeed").value = 2;
        Assert.Equal(1.5f, Front.m_fSpeed);
        Assert.Equal(1.5f, Rear.m_fSpeed);
        Control<Toggle>("Toggle05x").isOn = true;
        Assert.Equal(0.5f, Front.PlaybackRate);
        Assert.Equal(0.5f, Rear.PlaybackRate);

        // Unit label.
        Control<Dropdown>("DropKm").value = 1;
        Assert.Equal("Mi/h", Control<Text>("Can't create new media player object instance").text);
        Control<Dropdown>("DropKm").value = 0;
        Assert.Equal("Km/h", Control<Text>("Can't create new media player object instance").text);

        // Volume: front only; the rear stays silent. Mute: front follows, rear always muted.
        Control<Slider>("SliderVolume").value = 40;
        Assert.Equal(40, Front.audioVolume);
        Assert.Equal(0, Rear.audioVolume);
        Control<Toggle>("ToggleMute").isOn = true;
        Assert.True(Front.Muted);
        Assert.True(Rear.Muted);
        Assert.Equal(Vector2.zero, Find(root, "Background").GetComponent<RectTransform>().sizeDelta);
        Control<Toggle>("ToggleMute").isOn = false;
        Assert.False(Front.Muted);
        Assert.True(Rear.Muted);

        // Mirror and flip turn the front image.
        Transform image = Find(root, "ImageTip").transform;
        Control<Toggle>("ToggleHorz").isOn = true;
        Assert.Equal(-1f, (image.localRotation * Vector3.right).x, 3);
        Control<Toggle>("ToggleHorz").isOn = false;
        Assert.Equal(1f, (image.localRotation * Vector3.right).x, 3);
        Control<Toggle>("ToggleVert").isOn = true;
        Assert.Equal(-1f, (image.localRotation * Vector3.up).y, 3);

        // Zoom doubles the fitted front image (160x120 in a 640x360 panel) and shows the mini-map.
        RunUntil(() => image.GetComponent<RectTransform>().sizeDelta == new Vector2(480, 360));
        Click("ButtonZoomIn");
        Assert.True(Find(root, "PanelMiniMap").activeSelf);
        RunUntil(() => image.GetComponent<RectTransform>().sizeDelta == new Vector2(960, 720));
        Click("ButtonZoomOut");
        Assert.False(Find(root, "PanelMiniMap").activeSelf);
        RunUntil(() => image.GetComponent<RectTransform>().sizeDelta == new Vector2(480, 360));

        // Slow motion holds the players on the play bar, stepping it once a second.
        Control<Toggle>("ToggleSlowMotion").isOn = true;
        RunFor(0.3);
        long slow = Front.PlaybackTime;
        RunFor(1.5);
        Assert.InRange(Front.PlaybackTime - slow, -300, 600);
        Control<Toggle>("ToggleSlowMotion").isOn = false;
        slow = Front.PlaybackTime;
        RunUntil(() => Front.PlaybackTime - slow > 600);
        // Swap: with RearToggle off the main view takes track 1 and the rear view track 2.
        RunUntil(() => IsRed(Front) && !IsRed(Rear));
        Control<Toggle>("PDFSearchHandle").isOn = false;
        Control<Toggle>("ToggleSwitchScreen").isOn = true;
        Assert.Equal("전방", main.m_pTextPlayFrontRear.text);
        RunUntil(() => IsRed(Rear) && !IsRed(Front));
    }

    // ---- previous, next and the end of a clip

    [Fact]
    public void NextPrevAndEndOfClip_WalkTheList_NoFixShowsPanel()
    {
        LoadMain();
        OpenFolder(MakeFolder(dir, 3));
        RunUntil(() => Front.IsPlaying && Scripts.Count == 1);

        Click("ButtonNext");
        RunUntil(() => main.m_pTextPlayFileName.text == Second && Front.IsPlaying);
        Assert.Equal(1, List.m_nPlayingIndex);
        RunFor(0.3);
        Assert.True(Find(root, "PanelNoFix").activeSelf);
        Assert.Single(Scripts);

        Click("ButtonPrev");
        Assert.Equal(First, main.m_pTextPlayFileName.text);
        RunUntil(() => Front.IsPlaying && Front.PlaybackTime > 0);
        Assert.Equal(First, main.m_pTextPlayFileName.text);

        RunUntil(() => !Find(root, "PanelNoFix").activeSelf);
        Assert.StartsWith("movemap(37.75166, 127.025, ", Scripts[1]);

        // At the end of the first clip the next one starts; after the last the players stop.
        RunUntil(() => main.m_pTextPlayFileName.text == Second && Front.IsPlaying, 20);
        RunUntil(() => !Front.IsPlaying && !Rear.IsPlaying, 20);
        RunFor(1);
        Assert.False(Front.IsPlaying);
        Assert.Equal(Second, main.m_pTextPlayFileName.text);

        // Next on the last clip starts the first one again.
        Click("ButtonNext");
        RunUntil(() => Front.IsPlaying);
        Assert.Equal(First, main.m_pTextPlayFileName.text);
    }

    // ---- files that can't play

    [Fact]
    public void InvalidOrMissingFile_ShowsMessageAndErrorPanel()
    {
        LoadMain();
        string text = Path.Combine(dir, "notes.txt");
        File.WriteAllText(text, "not a clip");

        Assert.False(main.PlayVideo(text));
        GameObject msg = SceneRoot("SceneMsg");
        foreach (string p in new[] { "PanelNormal", "PanelNormalTitle", "PanelYesNo", "PanelYesNoTitle" })
        {
            GameObject panel = Add(msg, p);
            Add(panel, "Text", typeof(Text));
            Add(panel, "TextTitle", typeof(Text));
        }
        Add(Add(Add(msg, "PanelSaveVideo"), "PanelSelect"), "InputPath", typeof(InputField));
        PlayerLoop.RunFrame();
        Assert.True(Find(msg, "PanelNormalTitle").activeSelf);
        Assert.Equal("유효한 형식의 파일이 아닙니다.", Find(Find(msg, "PanelNormalTitle"), "Text").GetComponent<Text>().text);
        Assert.True(Find(root, "PanelNoFix").activeSelf);
        SceneManager.UnloadSceneAsync("SceneMsg");
        PlayerLoop.RunFrame();

        Find(root, "PanelNoFix").SetActive(false);
        Assert.False(main.PlayVideo(Path.Combine(dir, "gone_2.AVI")));
        Assert.Null(SceneRoot("SceneMsg"));
        Assert.True(Find(root, "PanelNoFix").activeSelf);
        Assert.False(Front.IsPlaying);
    }

    // ---- snapshot of the playing frame

    [Fact]
    public void Snapshot_WritesTheCurrentFrameAsImage()
    {
        LoadMain();
        OpenFolder(MakeFolder(dir, 6));
        RunUntil(() => Front.IsPlaying && Front.PlaybackTime > 500);

        Click("ButtonSnapshot");
        GameObject msg = SceneRoot("SceneMsg");
        GameObject select = Add(Add(msg, "PanelSaveShot"), "PanelSelect");
        Add(select, "Text", typeof(Text));
        Add(select, "TextFileName", typeof(Text));
        Add(select, "InputPath", typeof(InputField));
        foreach (string p in new[] { "PanelNormal", "PanelNormalTitle", "PanelYesNo", "PanelYesNoTitle" })
            Add(Add(msg, p), "Text", typeof(Text));
        Add(msg, "ButtonYes", typeof(Button));
        PlayerLoop.RunFrame();
        Assert.Equal("20240501_100000_INF_2.jpg", Find(select, "TextFileName").GetComponent<Text>().text);
        string target = Path.Combine(dir, "shots");
        Find(select, "InputPath").GetComponent<InputField>().text = target;
        Find(msg, "ButtonYes").GetComponent<Button>().onClick.Invoke();

        string shot = Path.Combine(target, "20240501_100000_INF_2.jpg");
        RunUntil(() => File.Exists(shot) && new FileInfo(shot).Length > 0);
        // libVLC writes its default snapshot format, PNG, whatever the name: a 160-wide frame.
        byte[] image = File.ReadAllBytes(shot);
        Assert.Equal("PNG", Encoding.ASCII.GetString(image, 1, 3));
        Assert.Equal(160, (image[18] << 8) | image[19]);
    }

    // ---- the card is pulled while playing

    [Fact]
    public void SdCardRemovedWhilePlaying_StopsAndShowsMessage()
    {
        LoadMain();
        string volume = "/Volumes/M6PLAY" + Guid.NewGuid().ToString("N").Substring(0, 8);
        volumes.Add(volume);
        MakeFolder(volume, 6);
        Directory.CreateDirectory(Path.Combine(volume, "CONFIG"));
        var config = new byte[1793];
        byte sum = 255;
        for (int i = 256; i < 1792; i++) sum += config[i];
        config[1792] = (byte)~sum;
        File.WriteAllBytes(Path.Combine(volume, "CONFIG", "config.bin"), config);
        using (var c = new SQLite.SQLiteConnection(Path.Combine(volume, "CONFIG", ".history-drive.db")))
            c.Execute("CREATE TABLE DRIVE (TYPE INTEGER, START INTEGER, END INTEGER, DISTANCE INTEGER, SPEEDMAX INTEGER, SPEEDAVG INTEGER, EVTNUM INTEGER, MOTNUM INTEGER, OFFTYPE INTEGER, RESERVED INTEGER)");
        using (var c = new SQLite.SQLiteConnection(Path.Combine(volume, "CONFIG", ".history-gps.db")))
            c.Execute("CREATE TABLE GPS (TIME INTEGER, LATITUDE INTEGER, LONGITUDE INTEGER)");
        main.OnLoadSDCard(new[] { volume });
        RunUntil(() => Front.IsPlaying && Front.PlaybackTime > 300);
        TripDatabase.CloseConnections();

        File.Delete(Path.Combine(volume, "CONFIG", "config.bin"));
        RunUntil(() => SceneRoot("SceneMsg") != null);
        RunUntil(() => !Front.IsPlaying && !Rear.IsPlaying);
        Assert.False(Control<Toggle>("TextDeleteAllLog").isOn);
    }
}
