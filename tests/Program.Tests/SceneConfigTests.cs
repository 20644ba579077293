/*
 * Tests the settings screen against a temporary card folder. Each test writes config.bin and
 * timeset.txt and fakes SceneMain's instance and card root by reflection. It then loads
 * SceneConfig additively over hand-built named controls and runs one frame so the scene can bind
 * them. After that it drives buttons, toggles and dropdowns and checks either the controls or the
 * bytes written back to the file. The offset constants are shared by the file builder and the
 * assertions, and the Status byte must be recomputed after any byte change. Otherwise the screen
 * shows the defaults instead, as the bad-checksum test shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The settings screen over a card folder: the test makes config.bin (14 sections of 128 bytes and
// the Status byte) and the named controls SceneConfig looks up, then clicks its buttons.
public class SceneConfigTests : IDisposable
{
    /// <summary>
    /// Byte offsets of the sections in config.bin, 128 bytes apart (Router skips one section).
    /// Status is the final byte, so a whole file is Status + 1 = 1793 bytes.
    /// </summary>
    const int Values = 512, Scanner = 640, Tracker = 768, Router = 1024, Results = 1152, Logger = 1280, Parser = 1408, Status = 1792;

    /// <summary>
    /// A fresh GUID-named folder per test instance, so tests never read each other's config.bin.
    /// </summary>
    readonly string card = Path.Combine(Path.GetTempPath(), "sceneconfig-" + Guid.NewGuid().ToString("N"));
    string ConfigPath => Path.Combine(card, "CONFIG", "config.bin");
    string TimePath => Path.Combine(card, "CONFIG", "timeset.txt");
    GameObject scene, unit;
    Text unitText;

    /// <summary>
    /// Only the CONFIG directory is made; config.bin exists only once a test writes it, which
    /// InitResetsTheCardToDefaults relies on to obtain the program's defaults.
    /// </summary>
    public SceneConfigTests()
    {
        Directory.CreateDirectory(Path.Combine(card, "CONFIG"));
    }

    /// <summary>
    /// Unloads any of the three scenes still loaded and destroys the fake unit object, then runs a
    /// frame so Unity's deferred destruction happens before the folder is removed.
    /// </summary>
    public void Dispose()
    {
        foreach (string name in new[] { "SceneConfig", "SceneMsg", "SceneMain" })
            while (SceneManager.GetSceneByName(name).isLoaded) SceneManager.UnloadSceneAsync(name);
        if (unit != null) UnityEngine.Object.Destroy(unit);
        PlayerLoop.RunFrame();
        Directory.Delete(card, true);
    }


    /// <summary>
    /// A valid card file whose bytes make the non-default selections that
    /// DashCamShowsTheCardSettings checks, so a control left at its default would show up as a
    /// failure.
    /// </summary>
    static byte[] CardFile()
    {
        var f = new byte[Status + 1];
        Encoding.UTF8.GetBytes("FW 1.02").CopyTo(f, 0);
        Encoding.UTF8.GetBytes("1234").CopyTo(f, Values);
        f[Scanner] = 1; f[Scanner + 1] = 3; f[Scanner + 2] = 2; f[Scanner + 26] = 1;   // mid, volt 3, park 24 h, Wi-Fi
        f[Tracker] = 2; f[Tracker + 1] = 4; f[Tracker + 2] = 3; f[Tracker + 3] = 1;    // INF 2, park 4, front high, rear low
        f[Router + 1] = 1; f[Router + 2] = 1; f[Router + 3] = 0;                       // language 1, LED on, km/h
        f[Results + 3] = 2;                                                            // record size 2
        f[Logger] = 1; f[Logger + 2] = 7;                                              // voice on, volume 7
        f[Parser + 1] = 24;                                                            // time zone row 24
        // Written last because it is computed over the finished buffer; any later byte edit needs
        // it recomputed, as CloseReturnsToTheMainWindowWithTheCardsUnit does.
        f[Status] = ConfigTests.Checksum(f);
        return f;
    }

    // The main window as SceneConfig sees it: SceneMain's instance over the card folder, with the
    // unit dropdown and label that SetKm writes.
    void OpenMainWindow()
    {
        // GetUninitializedObject makes a SceneMain without running its constructor or any Unity
        // lifecycle, so only the fields set below hold values.
        var main = (SceneMain)RuntimeHelpers.GetUninitializedObject(typeof(SceneMain));
        Set(null, "Instance3", main);
        Set(null, "SdCardRoot", card);
        unit = new GameObject("SceneMainUnit");
        // Two options are enough for SetKm to pick index 0 or 1.
        Set(main, "ModeDropdown", Drop(unit.transform, "Unit", 2));
        Set(main, "EventText", unitText = Add<Text>(unit.transform, "UnitText"));
        // As SceneMain.OnLoadFolder: a file that doesn't load leaves the defaults.
        if (ConfigManager.LoadConfigFile() != DownloadState.None)
            ConfigManager.EnsureDataLoaded();
    }

    /// <summary>
    /// Writes a non-public SceneMain field; pass null as target for the static ones (Instance3,
    /// SdCardRoot). A public field would not be found and GetField would return null.
    /// </summary>
    static void Set(object target, string field, object value) =>
        typeof(SceneMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).SetValue(target, value);

    // The card is opened in the main window (SceneMain keeps its root), then ButtonConfig loads the
    // settings scene over it; the controls are the scene's, made here before its Start runs.
    void OpenCard(byte[] file)
    {
        // Order matters: the files must exist before OpenMainWindow loads config.bin, and the
        // controls must exist before the frame in which the scene binds them by name.
        File.WriteAllBytes(ConfigPath, file);
        File.WriteAllText(TimePath, "2024-05-01 13:04:09");
        OpenMainWindow();
        SceneManager.LoadScene("SceneConfig", LoadSceneMode.Additive);
        // The scene's first root object becomes the parent of every control, and Get searches only
        // under it.
        scene = SceneManager.GetSceneByName("SceneConfig").GetRootGameObjects()[0];
        BuildControls(scene.transform);
        PlayerLoop.RunFrame();
    }

    static Transform Node(Transform parent, string name)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local position and scale instead of keeping its world
        // placement.
        go.transform.SetParent(parent, false);
        return go.transform;
    }

    static T Add<T>(Transform parent, string name) where T : Component => Node(parent, name).gameObject.AddComponent<T>();

    /// <summary>
    /// Puts the toggles under a "Group" node, so the panel is each toggle's grandparent, which is
    /// what Get and On match on. Each label carries the toggle's own name, which the summary texts
    /// like "ToggleMid,ToggleVolt3,TogglePark24" are checked against.
    /// </summary>
    static void Toggles(Transform panel, params string[] names)
    {
        Transform g = Node(panel, "Group");
        var group = g.gameObject.AddComponent<ToggleGroup>();
        foreach (string n in names)
        {
            var t = Add<Toggle>(g, n);
            t.group = group;
            Add<Text>(t.transform, "Label").text = n;
        }
    }

    /// <summary>
    /// A caption Text is attached so the dropdown can show its value; count placeholder options
    /// only give the scene's index range, e.g. 6 for the language values checked with (lang + 1) %
    /// 6.
    /// </summary>
    static Dropdown Drop(Transform parent, string name, int count = 0)
    {
        var d = Add<Dropdown>(parent, name);
        d.captionText = Add<Text>(d.transform, "Label");
        for (int i = 0; i < count; i++) d.options.Add(new Dropdown.OptionData("opt" + i));
        return d;
    }

    /// <summary>
    /// Names repeat across panels (ButtonApply, ButtonCancel, ToggleOff, Toggle1 and others), so
    /// lookups must name a parent or grandparent to reach the intended one.
    /// </summary>
    static void BuildControls(Transform root)
    {
        Transform mode = Node(root, "PanelMode");
        Add<Button>(mode, "ButtonDashCam");
        Add<Button>(mode, "ButtonPCViewer");
        Transform pc = Node(root, "PanelPC");
        Drop(pc, "DropLanguage", 6);
        Drop(pc, "DropPlayType", 2);
        Add<Button>(pc, "ButtonApply");
        Add<Button>(pc, "ButtonCancel");

        Transform main = Node(root, "PanelMain");
        foreach (string b in new[] { "ButtonApply", "ButtonInit", "ButtonFormat", "ButtonClose", "ButtonPassword", "ButtonCurrentTime", "ButtonApplyTime" })
            Add<Button>(main, b);
        foreach (string tab in new[] { "Record", "Event", "Sound", "Time", "Memory", "System" })
        {
            var b = Add<Button>(main, "Button" + tab);
            Add<Image>(b.transform, "ImageArrow");
            Add<Text>(b.transform, "TextInfo");
        }
        Transform record = Node(main, "PanelRecord");
        Toggles(Node(record, "PanelQuality"), "ToggleLow", "ToggleMid", "ToggleHigh");
        Toggles(Node(record, "PanelVolt"), "ToggleVolt0", "ToggleVolt1", "ToggleVolt2", "ToggleVolt3", "ToggleVolt4", "ToggleVolt5");
        Toggles(Node(record, "PanelParkTime"), "TogglePark6", "TogglePark12", "TogglePark24", "TogglePark48", "ToggleParkOff");
        Transform ev = Node(main, "PanelEvent");
        Toggles(Node(ev, "PanelInf"), "ToggleOff", "Toggle1", "Toggle2", "Toggle3", "Toggle4", "Toggle5");
        Toggles(Node(ev, "PanelPark"), "ToggleOff", "Toggle1", "Toggle2", "Toggle3", "Toggle4", "Toggle5");
        Toggles(Node(ev, "PanelFront"), "ToggleOff", "ToggleLow", "ToggleMid", "ToggleHigh");
        Toggles(Node(ev, "PanelRear"), "ToggleOff", "ToggleLow", "ToggleMid", "ToggleHigh");
        Transform sound = Node(main, "PanelSound");
        Add<Toggle>(sound, "ToggleVoice");
        var volume = Add<Slider>(sound, "SliderVolume");
        // Volume is an integer 0..10, matching the byte value such as 7 read from Logger + 2.
        volume.maxValue = 10; volume.wholeNumbers = true;
        Add<Text>(volume.transform, "TextValue");
        Transform time = Node(main, "PanelTime");
        // Made without options; the scene fills them, as the test reading option 32 relies on.
        Drop(time, "DropTimeZone");
        Transform timeSet = Node(time, "PanelTimeSet");
        foreach (string d in new[] { "DropYear", "DropMonth", "DropDay", "DropHour", "DropMinute", "DropSecond" })
            Drop(timeSet, d);
        Toggles(Node(Node(main, "PanelMemory"), "PanelRecordSize"), "Toggle0", "Toggle1", "Toggle2", "Toggle3");
        Transform system = Node(main, "PanelSystem");
        Drop(system, "DropSystemLanguage", 3);
        Add<Toggle>(system, "ToggleLed");
        Add<Toggle>(system, "ToggleWifi");
        Toggles(Node(system, "PanelUnit"), "ToggleKMH", "ToggleMPH");
        Add<Text>(system, "TextSystemInfo");
        Add<Text>(system, "TextPassword");
        Node(system, "PanelLanguage");

        Transform pw = Node(Node(root, "PanelBackPW"), "PanelMsgPW");
        Add<InputField>(pw, "InputPassword");
        Add<InputField>(pw, "InputPasswordRe");
        Add<Button>(pw, "ButtonOk");
        Add<Button>(pw, "ButtonCancel");
    }

    /// <summary>
    /// Includes inactive objects so hidden panels are searched too. It matches on the parent or
    /// grandparent name, returns the first match in hierarchy order, and throws if nothing matches.
    /// </summary>
    T Get<T>(string name, string grandparent = null) where T : Component =>
        scene.GetComponentsInChildren<T>(true).First(c => c.name == name && (grandparent == null || c.transform.parent.parent.name == grandparent || c.transform.parent.name == grandparent));

    void Click(string name, string parent) => Get<Button>(name, parent).onClick.Invoke();

    bool On(string name, string grandparent = null) => Get<Toggle>(name, grandparent).isOn;

    [Fact]
    public void DashCamShowsTheCardSettings()
    {
        OpenCard(CardFile());
        Click("ButtonDashCam", "PanelMode");

        Assert.False(Get<RectTransform>("PanelMode").gameObject.activeSelf);
        Assert.True(Get<RectTransform>("PanelRecord").gameObject.activeSelf);
        Assert.False(Get<RectTransform>("PanelEvent").gameObject.activeSelf);
        Assert.True(On("ToggleMid", "PanelQuality") && On("ToggleVolt3") && On("TogglePark24"));
        Assert.True(On("Toggle2", "PanelInf") && On("Toggle4", "PanelPark") && On("ToggleHigh", "PanelFront") && On("ToggleLow", "PanelRear"));
        Assert.True(On("ToggleVoice") && On("ToggleLed") && On("ToggleKMH") && On("ToggleWifi") && On("Toggle2", "PanelRecordSize"));
        Assert.Equal(7, Get<Slider>("SliderVolume").value);
        Assert.Equal("7", Get<Text>("TextValue").text);
        Assert.Equal(24, Get<Dropdown>("DropTimeZone").value);
        Assert.Equal("-7:00 Mountain Time", Get<Dropdown>("DropTimeZone").options[32].text);
        Assert.Equal(1, Get<Dropdown>("DropSystemLanguage").value);
        Assert.Equal("1234", Get<Text>("TextPassword").text.TrimEnd('\0'));
        Assert.StartsWith("FW 1.02", Get<Text>("TextSystemInfo").text);
        // From "2024-05-01 13:04:09": year index 6 (so index 0 is 2018), month 5 gives 4 and day 1
        // gives 0 (zero-based), and hour, minute and second are taken as is.
        Assert.Equal(new[] { 6, 4, 0, 13, 4, 9 }, new[] { "DropYear", "DropMonth", "DropDay", "DropHour", "DropMinute", "DropSecond" }.Select(d => Get<Dropdown>(d).value));
        Assert.Equal("ToggleMid,ToggleVolt3,TogglePark24", Get<Text>("TextInfo", "ButtonRecord").text);
    }

    [Fact]
    public void ApplySavesChangedControlsWithChecksumAndTime()
    {
        OpenCard(CardFile());
        Click("ButtonDashCam", "PanelMode");
        Get<Toggle>("ToggleHigh", "PanelQuality").isOn = true;
        Assert.StartsWith("ToggleHigh,", Get<Text>("TextInfo", "ButtonRecord").text);
        Get<Toggle>("ToggleVoice").isOn = false;
        Get<Toggle>("ToggleMPH").isOn = true;
        Get<Slider>("SliderVolume").value = 9;
        Get<Dropdown>("DropTimeZone").value = 5;
        // Index 12 is 2018 + 12 = 2030, which is the year expected in timeset.txt below.
        Get<Dropdown>("DropYear").value = 12;
        Click("ButtonApply", "PanelMain");

        byte[] f = File.ReadAllBytes(ConfigPath);
        Assert.Equal(ConfigTests.Checksum(f), f[Status]);
        // Quality bytes run Low 0, Mid 1, High 2, so choosing ToggleHigh turns the card's 1 into 2
        // while the voltage byte keeps its 3.
        Assert.Equal(2, f[Scanner]);
        Assert.Equal(3, f[Scanner + 1]);
        Assert.Equal(0, f[Logger]);
        Assert.Equal(9, f[Logger + 2]);
        Assert.Equal(1, f[Router + 3]);
        Assert.Equal(5, f[Parser + 1]);
        Assert.Equal("1234", Encoding.UTF8.GetString(f, Values, 4));
        Assert.Equal("2030-05-01 13:04:09", File.ReadAllText(TimePath));
        // A file saved by Apply loads again, with DownloadState.None as the result.
        Assert.Equal(DownloadState.None, ConfigManager.LoadConfigFile());
    }

    [Fact]
    public void InitResetsTheCardToDefaults()
    {
        // The defaults are what the program writes for a card without a settings file.
        OpenMainWindow();
        // With no config.bin yet, these three calls write the default file that the reset result
        // is compared against.
        ConfigManager.LoadConfigFile();
        ConfigManager.EnsureDataLoaded();
        ConfigManager.SaveConfigFile();
        byte[] defaults = File.ReadAllBytes(ConfigPath);

        OpenCard(CardFile());
        Click("ButtonDashCam", "PanelMode");
        Click("ButtonInit", "PanelMain");
        // Confirms the message that Init opens; the reset, the save and the unloading of
        // SceneConfig follow from that.
        SceneMsg.Close(true);

        byte[] f = File.ReadAllBytes(ConfigPath);
        Assert.Equal(defaults.Skip(Scanner).Take(128), f.Skip(Scanner).Take(128));
        Assert.Equal(defaults.Skip(Logger).Take(128), f.Skip(Logger).Take(128));
        Assert.Equal(ConfigTests.Checksum(f), f[Status]);
        Assert.False(SceneManager.GetSceneByName("SceneConfig").isLoaded);
    }

    [Fact]
    public void BadChecksumShowsTheDefaultsLikeConfigManager()
    {
        byte[] bad = CardFile();
        // XOR with 0xFF changes every bit, so the stored byte can never still equal the correct
        // checksum.
        bad[Status] ^= 0xFF;
        OpenCard(bad);
        Click("ButtonDashCam", "PanelMode");

        Assert.True(Get<RectTransform>("PanelRecord").gameObject.activeSelf);
        Assert.False(On("ToggleMid", "PanelQuality") || On("ToggleVolt3") || On("TogglePark24"));
        Assert.Equal(ConfigManager.GetFirstSection().Slot02, Enumerable.Range(0, 6).First(i => On("ToggleVolt" + i)));
        Assert.Equal(ConfigManager.GetToggleSection().Depth, Get<Slider>("SliderVolume").value);
    }

    [Fact]
    public void PasswordLongerThanItsFieldIsCutToIt()
    {
        OpenCard(CardFile());
        Click("ButtonDashCam", "PanelMode");
        byte[] before = File.ReadAllBytes(ConfigPath);
        Click("ButtonPassword", "PanelMain");
        // 129 characters is one more than the 128-byte section at Values can hold.
        Get<InputField>("InputPassword").text = new string('7', 129);
        Get<InputField>("InputPasswordRe").text = new string('7', 129);
        Click("ButtonOk", "PanelMsgPW");
        Assert.False(Get<RectTransform>("PanelBackPW").gameObject.activeSelf);

        Click("ButtonApply", "PanelMain");
        byte[] after = File.ReadAllBytes(ConfigPath);
        Assert.NotEqual(before, after);
        Assert.Equal(new string('7', 128), Encoding.UTF8.GetString(after, Values, 128));
    }

    [Fact]
    public void CurrentTimeAppliesTheClock()
    {
        OpenCard(CardFile());
        Click("ButtonDashCam", "PanelMode");
        Click("ButtonCurrentTime", "PanelMain");
        Click("ButtonApplyTime", "PanelMain");
        Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd "), File.ReadAllText(TimePath));
    }

    [Fact]
    public void PcViewerStoresLanguageAndPlayType()
    {
        // The player's real preferences are saved here and restored in finally, because
        // PlayerPrefs outlives the test.
        int lang = PlayerPrefs.GetInt("LangType", 0), play = PlayerPrefs.GetInt("PlayType", 0);
        try
        {
            OpenCard(CardFile());
            Click("ButtonPCViewer", "PanelMode");
            Assert.True(Get<RectTransform>("PanelPC").gameObject.activeSelf);
            // (lang + 1) % 6 and 1 - play always differ from the stored values, so a save that did
            // nothing would fail the checks.
            Get<Dropdown>("DropLanguage").value = (lang + 1) % 6;
            Get<Dropdown>("DropPlayType").value = 1 - play;
            Click("ButtonApply", "PanelPC");
            Assert.Equal((lang + 1) % 6, PlayerPrefs.GetInt("LangType", 0));
            Assert.Equal(1 - play, PlayerPrefs.GetInt("PlayType", 0));
        }
        finally
        {
            PlayerPrefs.SetInt("LangType", lang);
            PlayerPrefs.SetInt("PlayType", play);
            PlayerPrefs.Save();
            TextTranslator.LoadLanguageStrings();
        }
    }

    [Fact]
    public void CloseReturnsToTheMainWindowWithTheCardsUnit()
    {
        byte[] f = CardFile();
        // Sets the unit byte to mi/h and recomputes the checksum so the file still loads.
        f[Router + 3] = 1;
        f[Status] = ConfigTests.Checksum(f);
        OpenCard(f);
        Click("ButtonClose", "PanelMain");
        Assert.False(SceneManager.GetSceneByName("SceneConfig").isLoaded);
        // Closing hands the card's unit back to SceneMain, and SetKm writes the label into the
        // fake main window.
        Assert.Equal("Mi/h", unitText.text);
    }
}
