/*
 * Drives the main window in process: each test loads SceneMain and adds the controls its handlers
 * look up. It then runs frames with PlayerLoop.RunFrame, clicks buttons through TestScene, and
 * checks the clip list, PlayerPrefs, files on disk and the message scene. Folder and path pickers
 * read a line from Console.In, so tests queue the answer there before the click. SD cards are
 * folders under /Volumes, chosen from SceneSD's drive dropdown. Clips are real MJPEG AVIs from
 * ffmpeg, with card settings and trip history written into CONFIG; one test instead starts the
 * built program as a child process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using ReuseScroller;
using UMP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestScene;

// The main window through SceneMain's own handlers. Scenes are engine files and are not written, so
// each test makes the controls a handler looks up, under the names InitializeScene and the handlers
// use, before the scene's Start runs.
public class MainSceneTests : IDisposable
{
    /// <summary>
    /// Scratch folder for each test, holding cards, saved clips and snapshots; Dispose removes it.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "mainscene-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Volume folders live outside dir, so each one is recorded here for Dispose.
    /// </summary>
    readonly List<string> volumes = new List<string>();
    GameObject root;

    public MainSceneTests()
    {
        Directory.CreateDirectory(dir);
        // PlayerPrefs keeps LoadVideoPath, SaveVideoPath, SaveShotPath and LangType between tests.
        // Clearing it gives each test the default language and no remembered folders.
        PlayerPrefs.DeleteAll();
        // A static flag, so it is cleared before any scene starts.
        SceneMain.m_bResetMode = false;
    }

    public void Dispose()
    {
        // Closes connections opened by an SD card load before the folders holding the database
        // files are deleted.
        TripDatabase.CloseConnections();
        // Drops any unread picker answer so that it cannot reach the next test.
        Console.SetIn(new StringReader(""));
        Directory.Delete(dir, true);
        foreach (string v in volumes) Directory.Delete(v, true);
    }

    // ---- scene and data helpers





    /// <summary>SceneMain with its list, notices, players and buttons, after its first frame.</summary>
    SceneMain LoadMain()
    {
        // The scene's root object becomes the parent of every control added below.
        SceneManager.LoadScene("SceneMain");
        root = SceneMain.Instance().gameObject;
        GameObject list = AddClipList(root);
        // Its active state is the empty-list notice checked in the folder tests.
        Add(root, ":cr-average");
        Add(root, "TextUse", typeof(Dropdown));
        Add(root, "Can't create new media player object instance", typeof(Text));
        Add(root, "TextDeleteAllLog", typeof(Toggle));
        // Two RawImage and player pairs for the media players.
        Add(root, "PanelDay", typeof(RawImage), typeof(UniversalMediaPlayer));
        Add(root, "TextTotalTime", typeof(RawImage), typeof(UniversalMediaPlayer));
        foreach (string b in new[] { "ButtonFile", "ButtonSD", "ButtonInfo", "ButtonDeleteList", "ButtonSaveList", "ButtonSnapshot", "ButtonExit", "ButtonHistory" })
            Add(root, b, typeof(Image), typeof(Button));
        // Hidden before the first frame, so the exit test can check that an inactive button still
        // gets its handler at Start.
        Find(root, "ButtonExit").SetActive(false);
        // Runs Start once, after all controls exist, so its lookups find them.
        PlayerLoop.RunFrame();
        return SceneMain.Instance();
    }

    /// <summary>
    /// Looked up on each use, so it always reaches the list component under root.
    /// </summary>
    ExampleController List { get { return Find(root, "Panel").GetComponent<ExampleController>(); } }

    /// <summary>SceneMsg's panels and buttons, made before its Start runs.</summary>
    static GameObject DialogScene()
    {
        // SceneRoot finds the SceneMsg that a handler has already opened; its controls are added
        // before its first frame.
        GameObject msg = SceneRoot("SceneMsg");
        foreach (string p in new[] { "PanelNormal", "PanelNormalTitle", "PanelYesNo", "PanelYesNoTitle" })
        {
            GameObject panel = Add(msg, p);
            // Panels start hidden, so PanelText can tell which one the dialog showed.
            panel.SetActive(false);
            Add(panel, "Text", typeof(Text));
            Add(panel, "TextTitle", typeof(Text));
        }
        GameObject save = Add(msg, "PanelSaveVideo");
        GameObject select = Add(save, "PanelSelect");
        Add(select, "Text", typeof(Text));
        Add(select, "InputPath", typeof(InputField));
        Add(Add(save, "PanelSave"), "ImageProgress", typeof(Image));
        Add(save, "PanelType");
        Add(msg, "TextFileCount", typeof(Text));
        // The language test expects this label to read Delete once translated.
        Add(msg, "Label", typeof(Text)).GetComponent<Text>().text = "삭제";
        foreach (string b in new[] { "ButtonOk", "ButtonYes", "ButtonCancel", "ButtonPath" })
            Add(msg, b, typeof(Button));
        // Runs SceneMsg's Start with the controls in place.
        PlayerLoop.RunFrame();
        return msg;
    }

    static string PanelText(GameObject msg, string panel)
    {
        GameObject p = Find(msg, panel);
        Assert.True(p.activeSelf, panel + " is not shown");
        return Find(p, "Text").GetComponent<Text>().text;
    }

    static string s_Avi;

    /// <summary>A short MJPEG AVI made once with ffmpeg.</summary>
    static string Avi()
    {
        // Made once per process and reused by every card; the process id in the name keeps
        // concurrent test runs apart.
        if (s_Avi != null) return s_Avi;
        string path = Path.Combine(Path.GetTempPath(), "mainscene-clip-" + Environment.ProcessId + ".avi");
        // Twenty 64×48 frames of the lavfi test pattern at 10 fps, a two-second clip. ffmpeg must
        // be on the PATH.
        var p = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=64x48:rate=10 -frames:v 20 -c:v mjpeg -y \"" + path + "\"") { UseShellExecute = false });
        p.WaitForExit();
        // A nonzero exit means ffmpeg failed, and the copies below would have no source.
        Assert.Equal(0, p.ExitCode);
        return s_Avi = path;
    }

    /// <summary>
    /// One clip per category folder. The names end in upper-case .AVI, while the list shows a
    /// lower-case .avi.
    /// </summary>
    static readonly string[] Clips =
    {
        "INF/20240501_100000_INF_1.AVI", "EVENT/20240501_100100_EVT_2.AVI",
        "PARK/20240501_100200_PRK_1.AVI", "USER/20240501_100300_USR_2.AVI"
    };

    /// <summary>A card folder: the four category folders with a clip each, and settings when asked.</summary>
    static void MakeCard(string card, bool withConfig)
    {
        foreach (string clip in Clips)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(card, clip)));
            File.Copy(Avi(), Path.Combine(card, clip));
        }
        // A file that is not a clip, which the list must skip so that four entries remain.
        File.WriteAllText(Path.Combine(card, "INF", "notes.txt"), "not a clip");
        if (!withConfig) return;
        Directory.CreateDirectory(Path.Combine(card, "CONFIG"));
        // Only the firmware text is set. The checksum is computed as in ConfigTests.Checksum, so
        // the load succeeds.
        var f = new byte[1793];
        Encoding.UTF8.GetBytes("FW 1.02").CopyTo(f, 0);
        byte b = 255;
        for (int i = 256; i < 1792; i++) b += f[i];
        f[1792] = (byte)~b;
        File.WriteAllBytes(Path.Combine(card, "CONFIG", "config.bin"), f);
        using (var db = new SQLite.SQLiteConnection(Path.Combine(card, "CONFIG", ".history-drive.db")))
        {
            // One trip of 1800 seconds, so TripDatabase.Drives holds a single entry after the card
            // loads.
            db.Execute("CREATE TABLE DRIVE (TYPE INTEGER, START INTEGER, END INTEGER, DISTANCE INTEGER, SPEEDMAX INTEGER, SPEEDAVG INTEGER, EVTNUM INTEGER, MOTNUM INTEGER, OFFTYPE INTEGER, RESERVED INTEGER)");
            db.Execute("INSERT INTO DRIVE VALUES (1, 1714557600, 1714559400, 12, 80, 40, 4, 0, 0, 0)");
        }
        using (var db = new SQLite.SQLiteConnection(Path.Combine(card, "CONFIG", ".history-gps.db")))
            db.Execute("CREATE TABLE GPS (TIME INTEGER, LATITUDE INTEGER, LONGITUDE INTEGER)");
    }

    string MakeVolume(bool withConfig)
    {
        // The random suffix keeps volumes apart; OpenCard matches the dropdown entry against this
        // last path segment.
        string volume = "/Volumes/M6TEST" + Guid.NewGuid().ToString("N").Substring(0, 8);
        volumes.Add(volume);
        MakeCard(volume, withConfig);
        return volume;
    }

    void OpenFolder(string path)
    {
        // The folder picker reads one line from standard input; an empty line cancels.
        Console.SetIn(new StringReader(path + "\n"));
        Click(root, "ButtonFile");
    }

    /// <summary>ButtonSD → SceneSD with its drive list → the volume picked → ButtonOk.</summary>
    GameObject OpenCard(string volume)
    {
        // ButtonSD opens SceneSD. Its dropdown and OK button are added before its first frame
        // fills the drive list.
        Click(root, "ButtonSD");
        GameObject sd = SceneRoot("SceneSD");
        Assert.NotNull(sd);
        Add(sd, "DropDrive", typeof(Dropdown));
        Add(sd, "ButtonOk", typeof(Button));
        PlayerLoop.RunFrame();
        Dropdown drives = Find(sd, "DropDrive").GetComponent<Dropdown>();
        // FindIndex gives -1 when the volume is not listed.
        drives.value = drives.options.FindIndex(o => o.text == Path.GetFileName(volume));
        Click(sd, "ButtonOk");
        return sd;
    }

    static string[] Names(ExampleController list) { return list.android_dataList.Select(v => v.name).ToArray(); }

    // ---- start

    [Fact]
    public async System.Threading.Tasks.Task Start_RunsFramesAndExits()
    {
        // Runs the built program as a child process for 30 frames, so Awake and Start run as in a
        // real launch.
        string program = Path.Combine(AppContext.BaseDirectory, "Program.dll");
        var info = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true };
        foreach (string a in new[] { program, "--frames", "30" }) info.ArgumentList.Add(a);
        // Points the child's XDG config folder at the test folder.
        info.Environment["XDG_CONFIG_HOME"] = dir;
        var p = Process.Start(info);
        // Closing stdin makes any console read by the child hit end of stream at once.
        p.StandardInput.Close();
        // Both streams are read while the child runs, so a full pipe buffer cannot stall it.
        var stdout = p.StandardOutput.ReadToEndAsync();
        var stderr = p.StandardError.ReadToEndAsync();
        await p.WaitForExitAsync();
        string output = await stdout + await stderr;
        Assert.Equal(0, p.ExitCode);
        // Awake read the translation table.
        Assert.DoesNotContain("LoadTextResource() trans", output);
        Assert.DoesNotContain("TLang.Load()", output);
    }

    // ---- open a folder

    [Fact]
    public void OpenFolder_ListsClipsByCategory_EmptyFolderShowsNotice()
    {
        LoadMain();
        string card = Path.Combine(dir, "card");
        MakeCard(card, false);

        OpenFolder(card);
        // Names come back in category order with the extension lower-cased.
        Assert.Equal(new[] { "20240501_100000_INF_1.avi", "20240501_100100_EVT_2.avi", "20240501_100200_PRK_1.avi", "20240501_100300_USR_2.avi" }, Names(List));
        Assert.Equal(new[] { MediaCategory.INF, MediaCategory.EVENT, MediaCategory.PARK, MediaCategory.USER }, List.android_dataList.Select(v => v.type));
        // One cell per entry in the scroller's Content.
        Assert.Equal(4, Find(List.gameObject, "Content").transform.childCount);
        Assert.False(Find(root, ":cr-average").activeSelf);
        // The opened folder is remembered in PlayerPrefs.
        Assert.Equal(card, PlayerPrefs.GetString("LoadVideoPath"));

        // The category filter the toggles hand to the list.
        List.Show(new List<MediaCategory> { MediaCategory.EVENT, MediaCategory.USER });
        Assert.Equal(new[] { "20240501_100100_EVT_2.avi", "20240501_100300_USR_2.avi" }, Names(List));

        string empty = Path.Combine(dir, "empty");
        // A category folder with no clips still gives an empty list, and the notice is shown.
        Directory.CreateDirectory(Path.Combine(empty, "INF"));
        OpenFolder(empty);
        Assert.Empty(List.android_dataList);
        Assert.True(Find(root, ":cr-average").activeSelf);
    }

    [Fact]
    public void OpenFolder_CancelledOrMissing_KeepsTheList()
    {
        LoadMain();
        string card = Path.Combine(dir, "card");
        MakeCard(card, false);
        OpenFolder(card);

        // A cancelled pick changes nothing and opens no dialog.
        OpenFolder("");
        Assert.Equal(4, List.android_dataList.Count);
        Assert.Null(SceneRoot("SceneMsg"));

        // A folder that does not exist keeps the old list and shows a load error.
        OpenFolder(Path.Combine(dir, "nowhere"));
        Assert.Equal(4, List.android_dataList.Count);
        Assert.Equal("블랙박스 데이터를 로드할 수 없습니다.", PanelText(DialogScene(), "PanelNormalTitle"));
    }

    // ---- SD card

    [Fact]
    public void SdCard_LoadsSettingsHistoryAndClips()
    {
        LoadMain();
        string volume = MakeVolume(true);

        OpenCard(volume);
        Assert.True(SceneMain.Instance().IsSDCardMode());
        Assert.Equal(volume, SceneMain.Instance().GetCardPath());
        Assert.True(ConfigManager.HasConfigFile());
        // The single DRIVE row written by MakeCard.
        Assert.Single(TripDatabase.Drives);
        Assert.Equal(4, List.android_dataList.Count);

        Click(root, "ButtonHistory");
        // Only the opening of the history scene is checked.
        Assert.NotNull(SceneRoot("SceneHistory"));
    }

    [Fact]
    public void SdCard_WithoutSettingsFile_ShowsMessageAndStays()
    {
        LoadMain();
        // A second volume with settings exists, so the dropdown must pick out the bare one.
        MakeVolume(true);
        string bare = MakeVolume(false);

        OpenCard(bare);
        // The load fails, so SceneSD stays open.
        Assert.NotNull(SceneRoot("SceneSD"));
        Assert.Equal("블랙박스 SD카드를 로드할 수 없습니다.", PanelText(DialogScene(), "PanelNormalTitle"));
        Assert.Empty(List.android_dataList);
    }

    // ---- dialogs

    [Fact]
    public void VersionInfo_ShowsFirmwareFromTheCard()
    {
        LoadMain();
        OpenCard(MakeVolume(true));

        Click(root, "ButtonInfo");
        GameObject msg = DialogScene();
        Assert.Equal("버전", Find(Find(msg, "PanelNormalTitle"), "TextTitle").GetComponent<Text>().text);
        // The firmware text comes from the Flags bytes of the loaded card data.
        Assert.Equal("PC Viewer : " + BuildInfo.Version + "\nFirmware : FW 1.02", PanelText(msg, "PanelNormalTitle"));
        Click(msg, "ButtonOk");
        Assert.Null(SceneRoot("SceneMsg"));

        // A blank firmware field gives the version alone.
        Array.Clear(ConfigManager.GetCurrentDataEighth().Flags);
        Click(root, "ButtonInfo");
        Assert.Equal("PC Viewer : " + BuildInfo.Version, PanelText(DialogScene(), "PanelNormalTitle"));
    }

    [Fact]
    public void DeleteChecked_AfterYes_NothingChecked_ShowsMessage()
    {
        LoadMain();
        string card = Path.Combine(dir, "card");
        MakeCard(card, false);
        OpenFolder(card);

        // No row is checked yet.
        Click(root, "ButtonDeleteList");
        Assert.Equal("선택된 영상이 없습니다.", PanelText(DialogScene(), "PanelNormalTitle"));
        Click(SceneRoot("SceneMsg"), "ButtonOk");

        // Rows are checked through their check boxes.
        PlayerLoop.RunFrame();
        Transform content = Find(List.gameObject, "Content").transform;
        // Rows 1 and 3 are the EVENT and USER clips.
        content.GetChild(1).GetComponent<VideoCell>().toggleCheck.isOn = true;
        content.GetChild(3).GetComponent<VideoCell>().toggleCheck.isOn = true;

        Click(root, "ButtonDeleteList");
        GameObject msg = DialogScene();
        Assert.Equal("선택한 영상들을 삭제하시겠습니까?", PanelText(msg, "PanelYesNoTitle"));
        // Cancel keeps every clip.
        Click(msg, "ButtonCancel");
        Assert.Equal(4, List.android_dataList.Count);

        Click(root, "ButtonDeleteList");
        Click(DialogScene(), "ButtonYes");
        // Yes removes the checked clips from both the list and the card, and the unchecked files
        // stay.
        Assert.Equal(new[] { "20240501_100000_INF_1.avi", "20240501_100200_PRK_1.avi" }, Names(List));
        Assert.False(File.Exists(Path.Combine(card, Clips[1])));
        Assert.False(File.Exists(Path.Combine(card, Clips[3])));
        Assert.True(File.Exists(Path.Combine(card, Clips[0])));
    }

    [Fact]
    public void SaveChecked_CopiesToChosenFolderWithProgress()
    {
        LoadMain();
        string card = Path.Combine(dir, "card");
        MakeCard(card, false);
        OpenFolder(card);
        PlayerLoop.RunFrame();
        Transform content = Find(List.gameObject, "Content").transform;
        // Rows 0 and 2 are the INF and PARK clips.
        content.GetChild(0).GetComponent<VideoCell>().toggleCheck.isOn = true;
        content.GetChild(2).GetComponent<VideoCell>().toggleCheck.isOn = true;

        Click(root, "ButtonSaveList");
        GameObject msg = DialogScene();
        Assert.True(Find(msg, "PanelSaveVideo").activeSelf);
        string target = Path.Combine(dir, "saved");
        Console.SetIn(new StringReader(target + "\n"));
        // ButtonPath reads the target folder from standard input and puts it into InputPath.
        Click(msg, "ButtonPath");
        Assert.Equal(target, Find(msg, "InputPath").GetComponent<InputField>().text);

        Click(msg, "ButtonYes");
        // The copy spreads over frames, so up to ten frames run until PanelNormal appears.
        for (int i = 0; i < 10 && PanelTextOrNull(msg) == null; i++) PlayerLoop.RunFrame();
        Assert.Equal("저장을 완료하였습니다.", PanelText(msg, "PanelNormal"));
        Assert.Equal("(2 / 2)", Find(msg, "TextFileCount").GetComponent<Text>().text);
        // The copies keep the card's upper-case file names and are byte-identical to the source.
        Assert.Equal(File.ReadAllBytes(Avi()), File.ReadAllBytes(Path.Combine(target, "20240501_100200_PRK_1.AVI")));
        Assert.True(File.Exists(Path.Combine(target, "20240501_100000_INF_1.AVI")));
        Assert.Equal(target, PlayerPrefs.GetString("SaveVideoPath"));
        // The check marks are cleared after the save.
        Assert.DoesNotContain(List.android_dataList, v => v.check);
    }

    static string PanelTextOrNull(GameObject msg)
    {
        GameObject p = Find(msg, "PanelNormal");
        // Returns null while the panel is hidden, so the polling loop can wait without tripping
        // PanelText's assertion.
        return p.activeSelf ? Find(p, "Text").GetComponent<Text>().text : null;
    }

    [Fact]
    public void Snapshot_BeforePlayback_ShowsMessage_DialogStoresFolder()
    {
        LoadMain();
        // No clip is playing yet.
        Click(root, "ButtonSnapshot");
        Assert.Equal("재생을 시작한 후에 사용할 수 있습니다.", PanelText(DialogScene(), "PanelNormalTitle"));
        Click(SceneRoot("SceneMsg"), "ButtonOk");

        // Opens the snapshot dialog directly with a clip base name; its panel is added before
        // DialogScene runs the first frame.
        SceneMsg.Open(MessageButtons.SaveShot, "20240501_100000_INF_1");
        GameObject msg = SceneRoot("SceneMsg");
        GameObject shot = Add(msg, "PanelSaveShot");
        GameObject select = Add(shot, "PanelSelect");
        Add(select, "Text", typeof(Text));
        Add(select, "TextFileName", typeof(Text));
        Add(select, "InputPath", typeof(InputField));
        DialogScene();
        Assert.True(shot.activeSelf);
        // The dialog adds the .jpg extension.
        Assert.Equal("20240501_100000_INF_1.jpg", Find(select, "TextFileName").GetComponent<Text>().text);
        string target = Path.Combine(dir, "shots");
        // This folder does not exist yet; Yes creates it, stores it and closes the dialog.
        Find(select, "InputPath").GetComponent<InputField>().text = target;
        Click(msg, "ButtonYes");
        Assert.True(Directory.Exists(target));
        Assert.Equal(target, PlayerPrefs.GetString("SaveShotPath"));
        Assert.Null(SceneRoot("SceneMsg"));
    }

    [Fact]
    public void Exit_QuitsOnlyAfterYes()
    {
        // A button shown only after the start still gets its click handler.
        LoadMain();
        Find(root, "ButtonExit").SetActive(true);
        int quits = 0;
        Action onQuit = () => quits++;
        // Counts quits through the quitting event; the handler is removed in finally so that later
        // tests are not affected.
        Application.quitting += onQuit;
        try
        {
            Click(root, "ButtonExit");
            GameObject msg = DialogScene();
            Assert.Equal("블랙박스 뷰어를 종료하시겠습니까?", PanelText(msg, "PanelYesNoTitle"));
            Click(msg, "ButtonCancel");
            Assert.Equal(0, quits);

            Click(root, "ButtonExit");
            Click(DialogScene(), "ButtonYes");
            // Yes quits exactly once.
            Assert.Equal(1, quits);
        }
        finally
        {
            Application.quitting -= onQuit;
        }
    }

    // ---- language

    [Fact]
    public void Language_TableFollowsLangTypeAndTranslatesLabels()
    {
        // Set before the scene loads, so Awake reads the English table.
        PlayerPrefs.SetInt("LangType", (int)Language.English);
        LoadMain();
        // With no test volume made here, ButtonSD answers with a notice.
        Click(root, "ButtonSD");
        GameObject msg = DialogScene();
        Assert.Equal("Please insert the SD card.", PanelText(msg, "PanelNormalTitle"));
        Assert.Equal("Delete", Find(msg, "Label").GetComponent<Text>().text);
        Click(msg, "ButtonOk");
        Click(root, "ButtonDeleteList");
        Assert.Equal("No video is selected.", PanelText(DialogScene(), "PanelNormalTitle"));
        // Cells hold a written \n, shown as a line break.
        Assert.Contains("?\nFormatting", TextTranslator.TranslateEscapedNewline("블랙박스 SD카드를 포맷하시겠습니까?\\n포맷하면 되돌릴 수 없습니다. 그래도 진행하시겠습니까?\\n\\n위치 : "));
        // A key missing from the table comes back unchanged.
        Assert.Equal("No such key", TextTranslator.TranslateEscapedNewline("No such key"));

        // After switching to Korean and reloading, a Korean key maps to itself.
        PlayerPrefs.SetInt("LangType", (int)Language.Korean);
        TextTranslator.LoadLanguageStrings();
        Assert.Equal("전방", TextTranslator.TranslateEscapedNewline("전방"));
    }
}
