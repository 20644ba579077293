/*
 * Runs the report flow end to end. A clip carrying one text record per frame plays in SceneMain
 * until it is paused past frame five, then ButtonPrint is clicked. The written report.pdf is read
 * back with the PDF library to check its time, position and speed text. The test then builds
 * SceneReport's controls and clicks its buttons in order: memo entry and form switch must each
 * rewrite the file and reload the viewer with one page of the same size, the printer panel's back
 * button hides it, printing with a PATH that holds no lpr must log an exception and leave the
 * scene loaded, and closing unloads it. A second test checks that printing before playback writes
 * no file and opens SceneMsg instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Paroxe.PdfRenderer;
using Paroxe.PdfRenderer.Internal.Viewer;
using UMP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestScene;

// The accident report: ButtonPrint in SceneMain writes report.pdf and opens SceneReport, whose
// buttons rewrite, reload and print it.
public class ReportTests : IDisposable
{
    /// <summary>
    /// The GUID makes the name unique per test instance. The directory also serves as the PATH
    /// during the print step, since it holds no lpr.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"));

    public ReportTests() { Directory.CreateDirectory(dir); }

    public void Dispose() { Directory.Delete(dir, true); }

    /// <summary>
    /// MakeClip receives Frames / 10.0 = 2 seconds and writes one record per frame at 10 fps, so
    /// records i = 0..19 exist.
    /// </summary>
    const int Frames = 20;

    /// <summary>Sensor record of frame i: latitude 30 + i (whole degrees: exact in the float conversion), longitude 127.25, speed 40 + i km/h.</summary>
    static string Record(int i)
    {
        // Worked example: i = 5 gives "3500.0000,N,12715.0000,E,45.0,...", which is 35 degrees 00
        // minutes, 127 degrees 15 minutes (127.25) and 45 km/h. The invariant culture keeps the
        // decimal point a dot.
        return string.Format(CultureInfo.InvariantCulture, "{0}00.0000,N,12715.0000,E,{1}.0,0.10,-0.20,0.98", 30 + i, 40 + i);
    }

    /// <summary>SceneMain with the players and the controls PlayVideo and ButtonPrint use, under the names InitializeScene binds.</summary>
    static SceneMain LoadMain()
    {
        // The controls are added under the scene's root before the first RunFrame, so they already
        // exist when the scene's start-up code binds them by name.
        SceneManager.LoadScene("SceneMain");
        GameObject root = SceneMain.Instance().gameObject;
        Add(root, "PanelDay", typeof(RawImage), typeof(UniversalMediaPlayer));
        Add(root, "TextTotalTime", typeof(RawImage), typeof(UniversalMediaPlayer));
        // Add returns the new child, so each nested call hangs the next object under the previous
        // one: PDFBitmap/Front/Frame/ImageTip.
        Add(Add(Add(Add(root, "PDFBitmap"), "Front"), "Frame"), "ImageTip", typeof(RawImage));
        Add(Add(root, "+12:45"), "Label", typeof(RawImage));
        Add(Add(root, "D2"), "삭제", typeof(RawImage));
        Add(root, "PDFSearchHandle", typeof(Toggle));
        Add(root, "TextDeleteAllLog", typeof(Toggle));
        // Option 0 is Km/h and option 1 is Mi/h. The first test later sets value 1 to switch the
        // printed unit.
        Add(root, "TextUse", typeof(Dropdown)).GetComponent<Dropdown>().AddOptions(new List<string> { "Km/h", "Mi/h" });
        Add(root, "비밀번호가 일치하지 않습니다.", typeof(Slider));
        Add(root, "progress:", typeof(RawImage));
        Add(root, "PlayType");
        Add(root, "/");
        foreach (string text in new[] { "PanelRear", "/usr/lib", "exportSetVolume" })
            Add(root, text, typeof(Text));
        foreach (string button in new[] { "TextMonth", "exportSetSpuTrack", "ButtonPrint" })
            Add(root, button, typeof(Image), typeof(Button));
        // This frame lets SceneMain's start-up code run and bind the named children before
        // Instance() is fetched for the test.
        PlayerLoop.RunFrame();
        SceneMain main = SceneMain.Instance();
        // Their names come first in other branches of InitializeScene ("Panel", "TextUse"), so
        // nothing binds them there.
        main.m_pTextPlayFileName = Add(root, "FileName", typeof(Text)).GetComponent<Text>();
        main.m_pTextGSensorZ = Add(root, "GSensorZ", typeof(Text)).GetComponent<Text>();
        return main;
    }

    /// <summary>SceneReport's panels, viewer, memo field and buttons, made before its Start runs.</summary>
    static GameObject ReportScene()
    {
        GameObject report = SceneRoot("SceneReport");
        // SceneRoot returns null unless the scene is loaded, so this also checks that ButtonPrint
        // opened SceneReport.
        Assert.NotNull(report);
        Add(report, "PanelMain");
        Add(Add(report, "PageContainer"), "Page");
        PDFViewer viewer = Add(report, "PDFViewer", typeof(PDFViewer)).GetComponent<PDFViewer>();
        // These are assigned directly so the viewer lays its pages out under Pages, where the
        // first test counts and measures them.
        viewer.m_Internal = Add(viewer.gameObject, "Internal", typeof(PDFViewerInternal)).GetComponent<PDFViewerInternal>();
        viewer.m_Internal.m_PageContainer = (RectTransform)Add(viewer.gameObject, "Pages").transform;
        InputField memo = Add(report, "InputMemo", typeof(InputField)).GetComponent<InputField>();
        memo.textComponent = Add(memo.gameObject, "Text", typeof(Text)).GetComponent<Text>();
        Add(Add(report, "PanelPrinter"), "ButtonBack", typeof(Button));
        foreach (string button in new[] { "ButtonSwitch", "ButtonEnter", "ButtonOpenPrint", "ButtonClose" })
            Add(report, button, typeof(Button));
        // This frame runs SceneReport's Start, which must already have loaded report.pdf, because
        // the test checks IsLoaded right after.
        PlayerLoop.RunFrame();
        return report;
    }

    /// <summary>
    /// Opens the PDF, requires it to load, and returns every character of page 0 as one string. The
    /// document, page and text page are all disposed before returning.
    /// </summary>
    static string PdfText(string path)
    {
        using (var doc = new PdfDocument(path))
        {
            Assert.True(doc.IsLoaded);
            using (PdfPage page = doc.OpenPage(0))
            using (PdfTextPage text = page.GetTextPage())
                return text.GetTextRangeB(0, text.GetCharCount());
        }
    }

    [Fact]
    public void Print_WritesTheFramesReport_SceneReportShowsItAddsTheMemoAndReportsNoPrinter()
    {
        // The file name carries the clip's start time, which the timestamp check below rebuilds
        // and adds the playback time to.
        string clip = TestClips.MakeClip(Path.Combine(dir, "20240501_103000_EVT_2.AVI"), Frames / 10.0, Record);
        SceneMain main = LoadMain();
        Assert.True(main.PlayVideo(clip));
        // Waits until the front player can be controlled and is past frame 5, so the printed frame
        // is a later record rather than the first.
        RunUntil(() => main.m_pMediaPlayerFront.IsManipulable && main.m_pMediaPlayerFront.CurrentFrameMark > 5);
        // Paused at a frame first: pausing through the window needs its whole play panel.
        main.m_pMediaPlayerFront.Pause();
        main.m_pMediaPlayerRear.Pause();
        // Printing waits until playback has actually stopped, so the frame and time read below
        // match the ones ButtonPrint used.
        RunUntil(() => !main.m_pMediaPlayerFront.IsPlaying);

        string report = Path.Combine(Application.persistentDataPath, "report.pdf");
        Click(main.gameObject, "ButtonPrint");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "front.jpg")));
        // CurrentFrame is private and is read by reflection. Frame f was written as latitude 30 +
        // f and speed 40 + f, so frame 7 must print "37.00000(N) 127.25000(E) Speed 47.0Km/h".
        int frame = (int)typeof(SceneMain).GetField("CurrentFrame", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        string text = PdfText(report);
        // Time is in milliseconds and /1000f turns it into seconds. The default ToString of the
        // current culture must match the report's text.
        Assert.Contains(new DateTime(2024, 5, 1, 10, 30, 0).AddSeconds(main.m_pMediaPlayerFront.Time / 1000f).ToString(), text);
        Assert.Contains(string.Format("{0:F5}(N) {1:F5}(E) Speed {2:F1}Km/h", 30 + frame, 127.25, 40 + frame), text);

        GameObject scene = ReportScene();
        PDFViewer viewer = Find(scene, "PDFViewer").GetComponent<PDFViewer>();
        Assert.True(viewer.IsLoaded);
        Assert.Equal(1, viewer.Document.FetchPageCount());
        // Each reload lays out its own page at the PDF's size, as the first load does.
        Transform pages = viewer.m_Internal.m_PageContainer;
        Vector2 pageSize = ((RectTransform)pages.GetChild(0)).sizeDelta;
        // 100 x 100 would be an unsized page, not one sized from the PDF.
        Assert.NotEqual(new Vector2(100, 100), pageSize);
        // This check is reused after each reload. After one frame there must be exactly one page
        // with the first load's size, so a reload neither stacks pages nor resizes them.
        void PageLaidOut()
        {
            PlayerLoop.RunFrame();
            Assert.Equal(1, pages.childCount);
            Assert.Equal(pageSize, ((RectTransform)pages.GetChild(0)).sizeDelta);
        }

        Find(scene, "InputMemo").GetComponent<InputField>().text = "  Hit from behind at the lights ";
        PlayerLoop.RunFrame();
        // Keeping the old document lets the check after the click prove the viewer loaded a new
        // instance.
        PdfDocument before = viewer.Document;
        Click(scene, "ButtonEnter");
        Assert.Contains("Hit from behind at the lights", PdfText(report));
        Assert.NotSame(before, viewer.Document);
        Assert.True(viewer.IsLoaded);
        PageLaidOut();

        // The other form (rear image first) keeps the memo.
        before = viewer.Document;
        Click(scene, "ButtonSwitch");
        Assert.Contains("Hit from behind at the lights", PdfText(report));
        Assert.NotSame(before, viewer.Document);
        PageLaidOut();

        GameObject printers = Find(scene, "PanelPrinter");
        // The panel is shown by hand first, so that the back button hiding it can be observed.
        printers.SetActive(true);
        Click(scene, "ButtonBack");
        Assert.False(printers.activeSelf);

        // No lpr on the path: the failure is logged and the report stays open.
        var errors = new List<string>();
        // Only exceptions are collected; the failed print must appear as one whose message
        // mentions 'lpr'.
        Action<string, string, LogType> onLog = (message, stack, type) => { if (type == LogType.Exception) errors.Add(message); };
        string path = Environment.GetEnvironmentVariable("PATH");
        Application.logMessageReceived += onLog;
        // The finally block restores PATH and unhooks the handler even if the click throws, so
        // later tests keep the real environment.
        Environment.SetEnvironmentVariable("PATH", dir);
        try { Click(scene, "ButtonOpenPrint"); }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            Application.logMessageReceived -= onLog;
        }
        Assert.Contains(errors, e => e.Contains("'lpr'"));
        Assert.NotNull(SceneRoot("SceneReport"));

        Click(scene, "ButtonClose");
        Assert.Null(SceneRoot("SceneReport"));

        // Any unit but km/h gives miles per hour.
        Find(main.gameObject, "TextUse").GetComponent<Dropdown>().value = 1;
        Click(main.gameObject, "ButtonPrint");
        Assert.Contains(string.Format("Speed {0:F1}Mi/h", (40 + frame) * 0.621371f), PdfText(report));
        // Both players are stopped so that no playback continues after the test.
        main.m_pMediaPlayerFront.Stop();
        main.m_pMediaPlayerRear.Stop();
    }

    [Fact]
    public void Print_BeforePlayback_OpensAMessageAndWritesNoReport()
    {
        SceneMain main = LoadMain();
        string report = Path.Combine(Application.persistentDataPath, "report.pdf");
        // The file is deleted first so that one left by the other test cannot satisfy the absence
        // check.
        File.Delete(report);
        Click(main.gameObject, "ButtonPrint");
        Assert.False(File.Exists(report));
        Assert.NotNull(SceneRoot("SceneMsg"));
        Assert.Null(SceneRoot("SceneReport"));
    }
}
