/*
 * Builds a card folder in a fresh temp directory with a DRIVE table and a GPS table, loads both
 * into TripDatabase, then builds the object tree SceneHistory expects and adds that component, so
 * each test drives the real screen through its toggles and buttons. Rows are written with the same
 * local-to-stored time conversion the program uses, so every expected total can be worked out from
 * the row list below. Tests move the screen to a period by writing its private date fields and
 * toggling, then read labels and bar texts back. Dispose destroys the tree and closes the database
 * connections before deleting the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SQLite;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestScene;

/// <summary>
/// Driving history: the card's CONFIG/.history-drive.db and .history-gps.db written through
/// sqlite-net, read by TripDatabase, shown by SceneHistory on a scene tree made here with the
/// names its Start looks up.
/// </summary>
public class HistoryTests : IDisposable
{
    /// <summary>
    /// Every row and expected total is placed relative to this day; the calendar and week
    /// assertions below treat it as a Wednesday.
    /// </summary>
    static readonly DateTime Wed = new DateTime(2024, 3, 13);
    /// <summary>
    /// Each test instance gets its own folder, so tests never share database files.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));
    readonly GameObject root = new GameObject("SceneHistory");
    SceneHistory scene;

    // Stored time of a local time, the way the program turns local bounds into stored ones.
    static long Stored(DateTime local) { return AppUtilities.AddZeroOffset(AppUtilities.ToUnixSeconds(local)); }

    string DrivePath { get { return Path.Combine(dir, "CONFIG", ".history-drive.db"); } }

    /// <summary>
    /// Always creates the DRIVE table and the three GPS rows; withDrives only decides whether the
    /// five drive rows go in. It also builds the scene, so every test calls it first.
    /// </summary>
    void LoadCard(bool withDrives = true)
    {
        ConfigManager.EnsureDataLoaded();
        Directory.CreateDirectory(Path.Combine(dir, "CONFIG"));
        using (var db = new SQLiteConnection(DrivePath))
        {
            db.Execute("CREATE TABLE DRIVE (TYPE integer, START bigint, END bigint, DISTANCE integer, SPEEDMAX integer, SPEEDAVG integer, EVTNUM integer, MOTNUM integer, OFFTYPE integer, RESERVED integer)");
            // Each row is type, local start, length in minutes, distance, top speed, average speed
            // and events. Type 1 rows feed the first line of each summary and the single type 2
            // row feeds the second: on the day of Wed that gives 12 Km, 30 and 10 minutes, and 2
            // and 3 events.
            var rows = new (int type, DateTime start, int minutes, int dist, int max, int avg, int evt)[]
            {
                (1, Wed.AddHours(10), 30, 12, 80, 40, 2),
                (2, Wed.AddHours(13), 10, 0, 0, 0, 3),
                (1, Wed.AddDays(1).AddHours(9), 15, 7, 60, 30, 1),
                (1, new DateTime(2024, 3, 28, 8, 0, 0), 75, 30, 100, 50, 0),
                (1, new DateTime(2024, 7, 2, 12, 0, 0), 60, 50, 90, 45, 4),
            };
            // Take(0) yields nothing, so an empty card still has a DRIVE table with the same
            // columns; the last three columns are always written as zero.
            foreach (var r in withDrives ? rows : rows.Take(0))
                db.Execute("INSERT INTO DRIVE VALUES (?, ?, ?, ?, ?, ?, ?, 0, 0, 0)", r.type, Stored(r.start), Stored(r.start.AddMinutes(r.minutes)), r.dist, r.max, r.avg, r.evt);
        }
        using (var db = new SQLiteConnection(Path.Combine(dir, "CONFIG", ".history-gps.db")))
        {
            db.Execute("CREATE TABLE GPS (TIME bigint, LATITUDE integer, LONGITUDE integer)");
            // The first two points fall inside the 10:00 to 10:30 trip and the one at 11:00 falls
            // outside it, so that trip's route holds exactly two points.
            db.Execute("INSERT INTO GPS VALUES (?, 3750000, 12700000)", Stored(Wed.AddHours(10).AddMinutes(5)));
            db.Execute("INSERT INTO GPS VALUES (?, 3752000, 12704000)", Stored(Wed.AddHours(10).AddMinutes(20)));
            db.Execute("INSERT INTO GPS VALUES (?, 3600000, 12600000)", Stored(Wed.AddHours(11)));
        }
        // The databases are loaded before BuildScene, so the data is already in TripDatabase when
        // the screen's first frame runs.
        Assert.True(TripDatabase.LoadDatabases(DrivePath, Path.Combine(dir, "CONFIG", ".history-gps.db")));
        BuildScene();
    }


    /// <summary>
    /// A toggle with a child named Label that holds a Text, which the month and calendar cells use
    /// for their captions.
    /// </summary>
    static void AddToggle(GameObject parent, string name)
    {
        Add(Add(parent, name, typeof(Toggle)), "Label", typeof(Text));
    }

    /// <summary>
    /// Every name here is one SceneHistory looks up, so a rename on either side breaks the lookup;
    /// repeated names such as Text and TextDate are told apart by their parent in Named.
    /// </summary>
    void BuildScene()
    {
        GameObject main = Add(root, "PanelMain");
        foreach (string p in new[] { "Day", "Week", "Month", "Year" })
        {
            Add(Add(main, "PanelRange" + p), "Text" + p, typeof(Text), typeof(Button));
            AddToggle(main, "Toggle" + p);
        }
        foreach (string t in new[] { "Trip", "Mileage", "Speed", "Event" })
            Add(Add(main, "PanelTip" + t, typeof(HorizontalLayoutGroup)), "Text", typeof(Text));
        foreach (string t in new[] { "Mileage", "TripTime", "Speed", "Event" })
            AddToggle(main, "Toggle" + t);
        // Five axis lines, each with its own Text; the tests read only the top one, ImageLine4.
        for (int i = 0; i < 5; i++)
            Add(Add(main, "ImageLine" + i), "Text", typeof(Text));
        foreach (string t in new[] { "TextUnit", "TextMileage", "TextTripTime", "TextEvent3", "TextSpeed" })
            Add(main, t, typeof(Text));
        Add(main, "ButtonUnitKm", typeof(Button));
        Add(main, "ButtonUnitMile", typeof(Button));
        Add(main, "ButtonTravelLog", typeof(Button));
        GameObject bars = Add(main, "Bars");
        // Three bar templates, each with two images whose TextUse shows a value; the year view
        // reads column 6, so the screen itself adds bars beyond these three.
        for (int k = 1; k <= 3; k++)
        {
            GameObject bar = Add(bars, "PanelItemBar" + k);
            GameObject panel = Add(bar, "Panel");
            Add(Add(panel, "Image1"), "TextUse", typeof(Text));
            Add(Add(panel, "Image2"), "TextUse", typeof(Text));
            Add(bar, "TextDate", typeof(Text));
        }
        GameObject months = Add(main, "PanelSelectMonth");
        for (int m = 1; m <= 12; m++)
            AddToggle(months, "Toggle" + m);

        GameObject log = Add(root, "PanelLog");
        Add(log, "TextDate", typeof(Text), typeof(Button));
        // ItemLog is the template for the list rows; the list test reads only copies whose names
        // differ from it.
        GameObject item = Add(Add(Add(Add(log, "ScrollLog"), "Viewport"), "Content"), "ItemLog");
        GameObject row = Add(item, "ButtonLog", typeof(Button));
        foreach (string n in new[] { "ImageDrive", "ImagePark", "ImageArrow" })
            Add(row, n);
        Add(row, "TextDate", typeof(Text));
        Add(row, "TextTime", typeof(Text));
        AddToggle(row, "ToggleCheck");
        Add(log, "PanelBase");
        Add(log, "PanelEdit");

        GameObject gps = Add(root, "PanelGps");
        Add(Add(gps, "TextDate", typeof(Text)), "TextTime", typeof(Text));
        foreach (string t in new[] { "TextDistance", "TextMaxSpeed", "TextAvgSpeed", "TextEvent" })
            Add(gps, t, typeof(Text));
        Add(gps, "ImageMap", typeof(ZenFulcrum.EmbeddedBrowser.Browser));
        foreach (string b in new[] { "ButtonPrevGps", "ButtonNextGps", "TextDeleteLog" })
            Add(gps, b, typeof(Button));

        GameObject cal = Add(root, "PanelCal");
        Add(cal, "TextCal", typeof(Text));
        GameObject days = Add(cal, "PanelDay");
        // 42 cells cover six weeks of seven days.
        for (int n = 0; n < 42; n++)
            AddToggle(days, "Toggle (" + n + ")");

        // The component is added last so its Start finds the whole tree, and one frame runs that
        // Start.
        scene = root.AddComponent<SceneHistory>();
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Searches inactive objects too and returns the first match; the optional parent name picks
    /// between children that share a name. First throws if nothing matches.
    /// </summary>
    T Named<T>(string name, string parent = null) where T : Component
    {
        return root.GetComponentsInChildren<T>(true).First(c => c.name == name && (parent == null || c.transform.parent.name == parent));
    }

    /// <summary>
    /// Switching off and then on raises the change event even when the toggle was already on; the
    /// frame afterwards lets the screen redraw.
    /// </summary>
    void Pick(string toggle)
    {
        Toggle t = Named<Toggle>(toggle);
        t.isOn = false;
        t.isOn = true;
        PlayerLoop.RunFrame();
    }

    // Moves every period's saved date, as the calendar does, then shows that period.
    void ShowPeriod(string period, DateTime date)
    {
        // These fields are private, so they are set by reflection; all four are moved so any
        // period shown afterwards uses the same date.
        foreach (string f in new[] { "dayDate", "weekDate", "monthDate", "yearDate" })
            typeof(SceneHistory).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scene, date);
        Pick("Toggle" + period);
    }

    string Summary(string name) { return Named<Text>(name).text; }

    /// <summary>
    /// Column counts only active bars, so 0 is the leftmost one shown. Returns the value text of
    /// Image1 or Image2, or "-" when that image is hidden, which is how an empty day shows.
    /// </summary>
    string Bar(int column, string image)
    {
        Transform bars = Named<Transform>("Bars");
        Transform bar = bars.Cast<Transform>().Where(t => t.gameObject.activeSelf).ElementAt(column).Find("Panel").Find(image);
        return bar.gameObject.activeSelf ? bar.Find("TextUse").GetComponent<Text>().text : "-";
    }

    [Fact]
    public void SummariesAddUpTheRowsForEachPeriod()
    {
        LoadCard();
        ShowPeriod("Day", Wed);
        Assert.StartsWith("12.0 Km", Summary("TextMileage"));
        Assert.Matches(@"^30 Min .*\n10 Min", Summary("TextTripTime"));
        Assert.Matches(@"^2 .*\n3 ", Summary("TextEvent3"));
        Assert.Matches(@"^80 Km/h .*\n40 Km/h", Summary("TextSpeed"));

        // Week: 12 + 7 = 19 Km, 30 + 15 = 45 minutes, 2 + 1 = 3 events, average speed (40 + 30) /
        // 2 = 35.
        ShowPeriod("Week", Wed);
        Assert.StartsWith("19.0 Km", Summary("TextMileage"));
        Assert.Matches(@"^45 Min .*\n10 Min", Summary("TextTripTime"));
        Assert.Matches(@"^3 .*\n3 ", Summary("TextEvent3"));
        Assert.Matches(@"^80 Km/h .*\n35 Km/h", Summary("TextSpeed"));

        // Month adds the 75-minute row: 49 Km, 120 minutes shown as 2.0 hours, the 10-minute type
        // 2 row as 0.2 hour, top speed 100, and average (40 + 30 + 50) / 3 = 40.
        ShowPeriod("Month", Wed);
        Assert.StartsWith("49.0 Km", Summary("TextMileage"));
        Assert.Matches(@"^2\.0 Hour .*\n0\.2 Hour", Summary("TextTripTime"));
        Assert.Matches(@"^100 Km/h .*\n40 Km/h", Summary("TextSpeed"));

        // Year adds the 60-minute row: 99 Km, 180 minutes as 3.0 hours, 2 + 1 + 0 + 4 = 7 events,
        // and average 165 / 4 = 41.25, shown as 41.
        ShowPeriod("Year", Wed);
        Assert.StartsWith("99.0 Km", Summary("TextMileage"));
        Assert.Matches(@"^3\.0 Hour ", Summary("TextTripTime"));
        Assert.Matches(@"^7 .*\n3 ", Summary("TextEvent3"));
        Assert.Matches(@"^100 Km/h .*\n41 Km/h", Summary("TextSpeed"));

        // Miles: the same sums converted.
        Named<Button>("ButtonUnitKm").onClick.Invoke();
        // 99 Km shows as 61.5 Miles.
        Assert.StartsWith("61.5 Miles", Summary("TextMileage"));
    }

    [Fact]
    public void EachChartDrawsTheDaysOfItsMetric()
    {
        LoadCard();
        ShowPeriod("Day", Wed);
        // Day view: five columns centred on the day; column 2 is Wednesday, 3 is Thursday.
        Pick("ToggleTripTime");
        // Trip time on Wed is 30 minutes for type 1 and 10 for type 2, and the day after has 15.
        Assert.Equal(("30", "10", "15"), (Bar(2, "Image1"), Bar(2, "Image2"), Bar(3, "Image1")));
        Pick("ToggleMileage");
        // Column 0 is two days before Wed, which has no drives, so its image is hidden.
        Assert.Equal(("12", "7", "-"), (Bar(2, "Image1"), Bar(3, "Image1"), Bar(0, "Image1")));
        // With a tallest bar of 12, the top axis line reads 15.
        Assert.Equal("15", Named<Text>("Text", "ImageLine4").text);
        Pick("ToggleSpeed");
        Assert.Equal(("80", "40"), (Bar(2, "Image1"), Bar(2, "Image2")));
        Pick("ToggleEvent");
        Assert.Equal(("2", "3", "1"), (Bar(2, "Image1"), Bar(2, "Image2"), Bar(3, "Image1")));

        // Week view: a column a day from Sunday, labelled with the day and its translated name.
        PlayerPrefs.SetInt("LangType", (int)Language.English);
        // Reloading the strings after LangType changes makes the day name come out in English.
        TextTranslator.LoadLanguageStrings();
        ShowPeriod("Week", Wed);
        // The first active bar is the Sunday three days before Wed, labelled 10.
        Assert.Equal("10 (Sunday)", Named<Transform>("Bars").Cast<Transform>().First(t => t.gameObject.activeSelf).Find("TextDate").GetComponent<Text>().text);
        // A day picked on the calendar shows its week from Sunday too.
        Named<Button>("TextWeek").onClick.Invoke();
        // Cell 17 is day 13, so this is the same day picked on the calendar, and its week still
        // starts at that Sunday.
        Pick("Toggle (17)");
        Assert.Equal("10 (Sunday)", Named<Transform>("Bars").Cast<Transform>().First(t => t.gameObject.activeSelf).Find("TextDate").GetComponent<Text>().text);
        // LangType is then set to Korean and the strings are reloaded.
        PlayerPrefs.SetInt("LangType", (int)Language.Korean);
        TextTranslator.LoadLanguageStrings();

        // Year view: one column a month.
        Pick("ToggleMileage");
        // Mileage is picked again because the metric was left on Event. Columns run one per month
        // from the first, so column 2 holds the month of Wed with 12 + 7 + 30 = 49, column 6 the
        // 50 Km row, and column 0 nothing.
        ShowPeriod("Year", Wed);
        Assert.Equal(("49", "50", "-"), (Bar(2, "Image1"), Bar(6, "Image1"), Bar(0, "Image1")));
    }

    [Fact]
    public void CalendarMarksTheMonthAndOpensADayList()
    {
        LoadCard();
        ShowPeriod("Day", Wed);
        // Clicking the day label opens the calendar on the month of the saved day.
        Named<Button>("TextDay").onClick.Invoke();
        Toggle[] cells = Enumerable.Range(0, 42).Select(n => Named<Toggle>("Toggle (" + n + ")")).ToArray();
        string Label(int n) { return cells[n].transform.Find("Label").GetComponent<Text>().text; }
        // March 2024 starts on a Friday (cell 5) and has 31 days.
        Assert.Equal("03/2024", Named<Text>("TextCal").text);
        // With day 1 at cell 5, cell n shows day n - 4: day 31 is at cell 35, and cells outside
        // the month are blank.
        Assert.Equal(("", "1", "31", ""), (Label(4), Label(5), Label(35), Label(36)));
        // Only the cell of the saved day is on.
        Assert.True(cells[17].isOn);
        Assert.Equal("13", Label(17));
        Assert.Single(cells, c => c.isOn);

        // In the list, a calendar day loads that day's trips.
        Named<RectTransform>("PanelMain").gameObject.SetActive(false);
        Named<RectTransform>("PanelLog").gameObject.SetActive(true);
        // With the list panel shown, selecting the cell again loads that day, so both its rows,
        // the type 2 one included, are listed.
        cells[17].isOn = false;
        cells[17].isOn = true;
        Assert.Equal("13/03/2024", Named<Text>("TextDate", "PanelLog").text);
        // Each time label sits two levels under a row copy; the template ItemLog itself is left
        // out.
        var rows = root.GetComponentsInChildren<Text>(true).Where(t => t.name == "TextTime" && t.transform.parent.parent.name.StartsWith("ItemLog") && t.transform.parent.parent.name != "ItemLog");
        Assert.Equal(new[] { "10:00 - 10:30", "13:00 - 13:10" }, rows.Select(t => t.text).OrderBy(s => s));
    }

    [Fact]
    public void TripDetailSendsItsRouteToTheMapAndDeleteRemovesTheRow()
    {
        LoadCard();
        ShowPeriod("Day", Wed);
        // The travel log button opens the list for the shown day, and ItemLog0 holds its first
        // row.
        Named<Button>("ButtonTravelLog").onClick.Invoke();
        Button first = root.GetComponentsInChildren<Button>(true).First(b => b.name == "ButtonLog" && b.transform.parent.name == "ItemLog0");
        first.onClick.Invoke();
        // One frame lets the detail panel fill in before it is read.
        PlayerLoop.RunFrame();

        Assert.True(Named<RectTransform>("PanelGps").gameObject.activeSelf);
        Assert.Equal("12.0 <color=grey>(Km)</color>", Named<Text>("TextDistance").text);
        Assert.StartsWith("2 ", Named<Text>("TextEvent").text);
        // Centre and the two points of that trip, degrees from the stored 1e-5 units.
        string script = Named<ZenFulcrum.EmbeddedBrowser.Browser>("ImageMap").Scripts.Last();
        // Stored values 3750000 and 3752000 are 37.5 and 37.52 degrees, centred on 37.51; 12700000
        // and 12704000 are 127 and 127.04, centred on 127.02. Each axis's points are joined by A.
        Assert.Equal("initlog(37.51, 127.02, '37.5A37.52', '127A127.04');", script);

        // Deleting the open trip removes the 10:00 row from the file and from TripDatabase.Drives,
        // so four of the five remain.
        Named<Button>("TextDeleteLog").onClick.Invoke();
        using (var db = new SQLiteConnection(DrivePath))
        {
            Assert.Equal(0, db.ExecuteScalar<int>("SELECT COUNT(*) FROM DRIVE WHERE START = ?", Stored(Wed.AddHours(10))));
            Assert.Equal(4, db.ExecuteScalar<int>("SELECT COUNT(*) FROM DRIVE"));
        }
        Assert.Equal(4, TripDatabase.Drives.Count);
    }

    [Fact]
    public void EmptyDatabaseShowsZeros()
    {
        // With no drive rows, every metric in every period must show no bars and a top axis label
        // of 5.
        LoadCard(withDrives: false);
        foreach (string metric in new[] { "ToggleTripTime", "ToggleMileage", "ToggleSpeed", "ToggleEvent" })
        {
            Pick(metric);
            foreach (string period in new[] { "Day", "Week", "Month", "Year" })
            {
                ShowPeriod(period, Wed);
                Assert.Equal("-", Bar(0, "Image1"));
                Assert.Equal("5", Named<Text>("Text", "ImageLine4").text);
            }
        }
        Assert.StartsWith("0.0 Km", Summary("TextMileage"));
        Assert.Matches(@"^0 .*\n0 ", Summary("TextEvent3"));
        Assert.Matches(@"^0 Km/h .*\n0 Km/h", Summary("TextSpeed"));
        // Both sums are 0 on an empty DRIVE table.
        Assert.Equal(0, TripDatabase.SumTypeZeroDistance(Wed, Wed.AddDays(1)));
        Assert.Equal(0, TripDatabase.SumTypeZeroDistanceRange(Wed, Wed.AddDays(1)));
    }

    /// <summary>
    /// The connections are closed before the folder is deleted, so no database file is still open
    /// at that point.
    /// </summary>
    public void Dispose()
    {
        UnityEngine.Object.DestroyImmediate(root);
        TripDatabase.CloseConnections();
        Directory.Delete(dir, true);
    }
}
