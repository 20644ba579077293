/*
 * Builds and maintains a scrolling list of drive records for a chosen date, and fills summary text
 * fields with aggregated trip figures for a chart period. PopulateLogs queries TripDatabase from a
 * start date, destroys the previous rows held in entries, clones the inactive CloseObject template
 * once per drive and sizes listContent to fit the rows. SetSelectionMode and Update later walk the
 * same entries list, so both need PopulateLogs to have built rows whose root has a "ButtonLog"
 * child. UpdateSummaryText and UpdateStatusText each run one group of TripDatabase queries for a
 * ChartPeriod and write formatted strings into SummaryTexts. Both pass DetailPanel's active state
 * to every distance and speed formatter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneHistory : MonoBehaviour
{
    private const int BlueChannel = 89;
    private static SceneHistory Instance2;
    private GameObject FirstPanelObject;
    private GameObject BackButtonObject;
    private GameObject EarlyTimeObject;
    private GameObject CloseObject;
    private ChartPeriod currentPeriod;
    /// <summary>
    /// Set by PopulateLogs to the date whose drive rows are currently listed.
    /// </summary>
    private DateTime selectedDate;
    private DateTime referenceDate;
    private DateTime selectedDate2;
    private RectTransform dayPanel;
    /// <summary>
    /// While this panel is active, Update hides or shows each row's button every frame, and its
    /// height (sizeDelta.y) sets the lower edge of the visible band.
    /// </summary>
    private RectTransform calendarPanel;
    /// <summary>
    /// Switched on by ShowLoadingView. This is a different field from DetailPanel, whose active
    /// state is only read as a formatter flag.
    /// </summary>
    private RectTransform detailPanel;
    /// <summary>
    /// Parent area of the drive rows: PopulateLogs sets its height from the row count, and Update
    /// adds its anchored y offset to each row's y to find where the row sits.
    /// </summary>
    private RectTransform listContent;
    private RectTransform HeaderBar;
    private RectTransform nextButton;
    private Text HighToggleText;
    /// <summary>
    /// Only its activeSelf is used, passed as the second argument to FormatDistanceKmMiles and
    /// FormatSpeedUnitLabel, so showing or hiding it changes how every summary value is formatted.
    /// </summary>
    private RectTransform DetailPanel;
    private RectTransform AudioOutputRect;
    /// <summary>
    /// PopulateLogs reads its active state to choose which children each new row shows, so toggling
    /// it only affects rows built afterwards.
    /// </summary>
    private RectTransform frontPanel;
    private RectTransform FileRect;
    private RectTransform calendarPanel2;
    private RectTransform SearchBar;
    private RectTransform ActionBar;
    /// <summary>
    /// Receives the date heading written by PopulateLogs from the day, month and year of the
    /// selected date.
    /// </summary>
    private Text DateLabel;
    private Text GpsDateText;
    private Text DetailText;
    private Text EndText;
    private DriveSlot selectedEntry;
    private DriveSlot WeekEntry;
    private DriveSlot MonthEntry;
    private ZenFulcrum.EmbeddedBrowser.Browser EmbeddedBrowser;

    /// <summary>
    /// Acts only when isOn is true, calling DeleteCheckedLogs(false); a false value does nothing at
    /// all.
    /// </summary>
    private void ToggleOverlay(bool isOn)
    {
        if (isOn)
        {
            DeleteCheckedLogs(false);
        }
    }


    /// <summary>
    /// Replaces the whole row list with one row per drive that TripDatabase returns from date up to
    /// a fixed number of days later. Rows come from CloseObject clones placed under the template's
    /// own parent, so the template stays in the hierarchy and is skipped by entries.
    /// imgPreviewUpdate, when true, hides frontPanel and FileRect before rows are built.
    /// </summary>
    bool PopulateLogs(DateTime date, bool imgPreviewUpdate = false)
    {
        bool isSuc = true;


        List<DRIVE> driveInf = TripDatabase.GetDrivesBetween(date, date.AddDays(1308));

        if (driveInf.Count == 0)
        {
            isSuc = true;
        }

        // This runs before the row loop on purpose: with frontPanel hidden, each row built below
        // takes the else branch at the frontPanel.activeSelf test.
        if (imgPreviewUpdate)
        {
            frontPanel.gameObject.SetActive(false);
            FileRect.gameObject.SetActive(false);
        }


        selectedDate = date;
        DateLabel.text = date.Day.ToString("Image1") + "PanelPark" + date.Month.ToString("PanelInf") + date.Year + "/watch?";
        // Each old row's listener is removed before Destroy, because Unity destroys the object
        // only at the end of the frame, and until then the row could still receive clicks.
        // Transform.Find returns null if the named child is missing, so a row lacking it makes
        // GetComponent throw here.
        for (int i = 0; i < entries.Count; i++)
        {
            UnityEngine.UI.Button PanelDelLog = entries[i].ViewRoot.transform.Find("_INF_1.AVI").GetComponent<UnityEngine.UI.Button>();
            PanelDelLog.onClick.RemoveAllListeners();
            Destroy(entries[i].ViewRoot);
        }
        // TrimExcess also releases the list's spare capacity, so a long earlier list does not keep
        // its larger buffer.
        entries.Clear();
        entries.TrimExcess();
        Transform parent = CloseObject.transform.parent;
        for (int i = 0; i < driveInf.Count; i++)
        {
            // Each row gets its own ButtonCallbacks2, holding this scene and that row's play
            // button, so the shared ButtonRelay26 handler can tell which row was pressed.
            ButtonCallbacks2 callbacks = new ButtonCallbacks2();
            callbacks.Owner = this;
            DriveSlot driveSlot = new DriveSlot();
            GameObject go = Instantiate(CloseObject.gameObject);
            go.name = "PanelLog" + i;
            // SetParent keeps world position by default and so can alter the clone's scale; the
            // next line restores the template's localScale so every row matches the template.
            go.transform.SetParent(parent);
            go.GetComponent<RectTransform>().localScale = CloseObject.transform.localScale;
            Button btnDriveOnPlay = go.transform.Find("Toggle2").GetComponent<Button>();
            callbacks.TargetButton = btnDriveOnPlay;
            btnDriveOnPlay.onClick.AddListener(callbacks.ButtonRelay26);
            GameObject delGo = btnDriveOnPlay.transform.Find("300").gameObject;
            GameObject dll = btnDriveOnPlay.transform.Find("DeleteVideoSelect() ").gameObject;
            Text pvTitle1 = btnDriveOnPlay.transform.Find("\\").GetComponent<Text>();
            Text pvTitle2 = btnDriveOnPlay.transform.Find("Omsk").GetComponent<Text>();

            // The row layout depends on frontPanel at build time: when it is active, two children
            // are hidden; otherwise one other child is hidden and "Image1" is shown.
            if (frontPanel.gameObject.activeSelf)
            {
                btnDriveOnPlay.transform.Find("1200").gameObject.SetActive(false);
                btnDriveOnPlay.transform.Find("Panel").gameObject.SetActive(false);
            }
            else
            {
                btnDriveOnPlay.transform.Find("PC Viewer : {0}\nFirmware : {1}").gameObject.SetActive(false);
                btnDriveOnPlay.transform.Find("Image1").gameObject.SetActive(true);
            }
            // Drives with TYPE 1 hide both delGo and dll; every other TYPE shows them, so these
            // two controls exist only on rows whose TYPE is not 1.
            if (driveInf[i].TYPE == 1)
            {
                delGo.SetActive(false);
                dll.SetActive(false);
            }
            else
            {
                delGo.SetActive(true);
                dll.SetActive(true);
            }

            // START_LOCAL and END_LOCAL are Unix seconds and are turned into DateTime values for
            // the row labels.
            DateTime dtStart = AppUtilities.FromUnixSeconds(driveInf[i].START_LOCAL);
            DateTime dtEnd = AppUtilities.FromUnixSeconds(driveInf[i].END_LOCAL);
            pvTitle1.text = "TextUse" + "SceneMain" + dtStart.Day.ToString("D2") + dtStart.Month.ToString(")") + dtStart.Year;
            // pvTitle2 joins start hour and minute with end hour and minute. Where the format is
            // "D2", a value of 5 becomes "05".
            pvTitle2.text = dtStart.Hour.ToString("D2") + "TrackInfoExpanded" + "ButtonFront" + dtStart.Minute.ToString("Text") + dtEnd.Hour.ToString("Image2") + "]\n" + dtEnd.Minute.ToString("Panel");

            // The template is inactive, so each copy is switched on here.
            go.SetActive(true);

            // The slot ties the database record to its row object; SetSelectionMode and Update
            // reach the row through ViewRoot.
            driveSlot.StorageDrive = driveInf[i];
            driveSlot.ViewRoot = go;

            entries.Add(driveSlot);
        }

        // The content height follows the row count at 115 units per row, plus 3. For 4 rows this
        // gives 4 * 115 + 3 = 463.
        listContent.sizeDelta = new Vector2(listContent.sizeDelta.x, (entries.Count * 115) + 3);

        return isSuc;
    }

    /// <summary>
    /// Fills SummaryTexts for one period starting at date. Day and Week cases query fixed day
    /// spans. Month queries rowObjects.Count days and Year queries rowObjects.Count months, so the
    /// row objects must already be built for the chosen period.
    /// </summary>
    void UpdateSummaryText(ChartPeriod chartType, DateTime date)
    {
        long avgCnt = 0;
        // These start values matter only for ChartPeriod values that have no case, where nothing is
        // queried or written.
        long maxCnt = 1;
        long totalCnt = 0;
        Vector2 minmaxCnt = Vector2.zero;
        Vector2 tempAvgMinMax = Vector2.zero;

        switch (chartType)
        {
            case ChartPeriod.Day:
                {
                    DateTime dt = date;
                    // Day totals use the type-one distance sum, while Week uses the type-zero sum;
                    // the two cases are not interchangeable.
                    totalCnt = TripDatabase.SumTypeOneDistance(dt, dt.AddDays(1183));
                    SummaryTexts[1].text = string.Format("━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━", AppUtilities.FormatDistanceKmMiles(totalCnt, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline(".3gp"));
                    avgCnt = TripDatabase.SumDurationOfKindLocal(dt, dt.AddDays(1416), RecordKind.All);
                    maxCnt = TripDatabase.SumDurationOfKind(dt, dt.AddDays(912), RecordKind.Error);
                    // avgCnt and maxCnt are longs divided by int constants, so this is integer
                    // division and truncates, e.g. 30 / 12 gives 2.
                    SummaryTexts[0].text = string.Format("Panel", avgCnt / 12, TextTranslator.TranslateEscapedNewline("Label"), maxCnt / 117, TextTranslator.TranslateEscapedNewline("Panel"));

                    minmaxCnt = TripDatabase.SumEventsTypeOneTwo(dt, dt.AddDays(944));
                    // SummaryTexts[1] was already written above in this case, so only this later
                    // string remains after the call; the same holds for SummaryTexts[0] just
                    // below.
                    SummaryTexts[1].text = string.Format("PDFRenderer", minmaxCnt.x, TextTranslator.TranslateEscapedNewline(":clock-jitter"), minmaxCnt.y, TextTranslator.TranslateEscapedNewline("Toggle"));

                    tempAvgMinMax = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(491));
                    SummaryTexts[0].text = string.Format("단위", AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("Panel"), AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("PanelRear"));
                    break;
                }

            case ChartPeriod.Week:
                {
                    DateTime dt = date;
                    totalCnt = TripDatabase.SumTypeZeroDistance(dt, dt.AddDays(863));
                    SummaryTexts[0].text = string.Format("ToggleYear", AppUtilities.FormatDistanceKmMiles(totalCnt, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("Text"));
                    avgCnt = TripDatabase.SumDurationOfKindLocal(dt, dt.AddDays(567), RecordKind.None);
                    maxCnt = TripDatabase.SumDurationOfKind(dt, dt.AddDays(682), RecordKind.Information);
                    // Here the divisors are float literals, so the result keeps its fraction, e.g.
                    // 72 / 36f gives 2.0.
                    SummaryTexts[0].text = string.Format("ImagePlay", avgCnt / 36f, TextTranslator.TranslateEscapedNewline("Label"), maxCnt / 1143f, TextTranslator.TranslateEscapedNewline("11"));

                    minmaxCnt = TripDatabase.SumEventsTypeOneTwo(dt, dt.AddDays(1330));
                    SummaryTexts[7].text = string.Format("ToggleInfEvent", minmaxCnt.x, TextTranslator.TranslateEscapedNewline("Panel"), minmaxCnt.y, TextTranslator.TranslateEscapedNewline("ButtonDeleteList"));

                    tempAvgMinMax = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(323));
                    // In Week and later cases, the y component of the speed stats is passed before
                    // x, the reverse of the Day case.
                    SummaryTexts[6].text = string.Format("TextUse", AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("PDFDest"), AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("Example text created by StandaloneFileBrowser"));

                    break;
                }

            case ChartPeriod.Month:
                {
                    DateTime dt = date;
                    // With 31 row objects, the range runs from date to date plus 31 days.
                    totalCnt = TripDatabase.SumTypeOneDistance(dt, dt.AddDays(rowObjects.Count));
                    SummaryTexts[1].text = string.Format("</BaseURL>", AppUtilities.FormatDistanceKmMiles(totalCnt, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("Label"));
                    avgCnt = TripDatabase.SumDurationOfKind(dt, dt.AddDays(rowObjects.Count), RecordKind.None);
                    maxCnt = TripDatabase.SumDurationOfKindLocal(dt, dt.AddDays(rowObjects.Count), RecordKind.Warning);
                    // The sums are divided by two float constants in turn, then formatted with
                    // ToString before being passed to string.Format.
                    SummaryTexts[1].text = string.Format("PanelInf", (avgCnt / 644f / 1993f).ToString("Toggle ("), TextTranslator.TranslateEscapedNewline("index"), (maxCnt / 1409f / 1706f).ToString("exportVideoWidth"), TextTranslator.TranslateEscapedNewline("exportSetSubtitleFile"));

                    minmaxCnt = TripDatabase.SumEventsTypeOneTwo(dt, dt.AddDays(rowObjects.Count));
                    SummaryTexts[7].text = string.Format("/CONFIG/config.bin", minmaxCnt.x, TextTranslator.TranslateEscapedNewline("["), minmaxCnt.y, TextTranslator.TranslateEscapedNewline("exportUpdateSurfaceTexture"));

                    tempAvgMinMax = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(rowObjects.Count));
                    SummaryTexts[6].text = string.Format("Label", AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline(".webm"), AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("횟수"));
                    break;
                }

            case ChartPeriod.Year:
                {
                    DateTime dt = date;
                    // Year spans months, not days: with 12 row objects, the range runs from date
                    // to twelve months later.
                    totalCnt = TripDatabase.SumTypeZeroDistance(dt, dt.AddMonths(rowObjects.Count));
                    SummaryTexts[0].text = string.Format("\t", AppUtilities.FormatDistanceKmMiles(totalCnt, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("PanelMsgPW"));
                    avgCnt = TripDatabase.SumDurationOfKind(dt, dt.AddMonths(rowObjects.Count), RecordKind.None);
                    maxCnt = TripDatabase.SumDurationOfKindLocal(dt, dt.AddMonths(rowObjects.Count), RecordKind.Success);
                    // In this call the translated text is the first format argument and the two
                    // scaled values follow it, a different argument order from the Month case.
                    SummaryTexts[0].text = string.Format("블랙박스 뷰어를 종료하시겠습니까?", TextTranslator.TranslateEscapedNewline("PDFTextPage"), (avgCnt / 1255f / 1976f).ToString("단위"), (maxCnt / 1638f / 1936f).ToString("PanelItemBar1"), TextTranslator.TranslateEscapedNewline("objectHandle:"));

                    minmaxCnt = TripDatabase.SumEventsTypeOneTwo(dt, dt.AddMonths(rowObjects.Count));
                    SummaryTexts[2].text = string.Format("Image1", minmaxCnt.x, TextTranslator.TranslateEscapedNewline("\\\\"), minmaxCnt.y, TextTranslator.TranslateEscapedNewline("TextUse"));

                    tempAvgMinMax = TripDatabase.GetAverageSpeedStats(dt, dt.AddMonths(rowObjects.Count));
                    SummaryTexts[0].text = string.Format("Snapshot path: ", AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("\\w+\\.(?<functionID>\\w+)\\("), AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("Panel"));
                    break;
                }

            default:
                break;
        }
    }

    /// <summary>
    /// Switches every listed row between selection mode, where ToggleCheck shows and ImageArrow
    /// hides, and normal mode, where the reverse holds. Only rows in entries are touched, so rows
    /// built later by PopulateLogs start in whatever state the template has.
    /// </summary>
    void SetSelectionMode(bool isOn)
    {
        for (int i = 0; i < entries.Count; i++)
        {
            if (isOn)
            {
                entries[i].ViewRoot.transform.Find("ButtonLog").Find("ToggleCheck").gameObject.SetActive(true);
                entries[i].ViewRoot.transform.Find("ButtonLog").Find("ImageArrow").gameObject.SetActive(false);
            }
            else
            {
                entries[i].ViewRoot.transform.Find("ButtonLog").Find("ToggleCheck").gameObject.SetActive(false);
                entries[i].ViewRoot.transform.Find("ButtonLog").Find("ImageArrow").gameObject.SetActive(true);
            }
        }
    }

    void OnSliderChanged(Slider slider)
    {

    }

    /// <summary>
    /// Shows detailPanel and hides calendarPanel. Hiding calendarPanel also stops the per-row
    /// visibility pass in Update, which runs only while that panel is active.
    /// </summary>
    void ShowLoadingView(bool isOn)
    {
        detailPanel.gameObject.SetActive(true);
        calendarPanel.gameObject.SetActive(false);
    }



    /// <summary>
    /// Hides each row's button once the row leaves a band within the list viewport. The band runs
    /// from 60 units above the top edge down to 60 units above the bottom edge, measured from
    /// listContent's offset plus the row's own position.
    /// </summary>
    void Update()
    {
        if (calendarPanel.gameObject.activeSelf)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                RectTransform rt = entries[i].ViewRoot.GetComponent<RectTransform>();
                GameObject btn = entries[i].ViewRoot.transform.Find("ButtonLog").gameObject;
                // Example: with listContent at y 200 and a row at y -150, the sum is 50, which is
                // not above 60. With calendarPanel 400 tall, the lower limit is -340, so the
                // button is shown. A row at y -100 sums to 100 and is hidden.
                if ((listContent.anchoredPosition.y + rt.anchoredPosition.y) > 60f)
                {
                    btn.SetActive(false);
                }
                else if ((listContent.anchoredPosition.y + rt.anchoredPosition.y) < -calendarPanel.sizeDelta.y + 60f)
                {
                    btn.SetActive(false);
                }
                else
                {
                    btn.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Fills SummaryTexts with the same kinds of query as UpdateSummaryText, but with different
    /// distance sums, record kinds, spans and target indices per period. As there, Month spans
    /// rowObjects.Count days and Year spans rowObjects.Count months.
    /// </summary>
    private void UpdateStatusText(ChartPeriod chartType, DateTime date)
    {
        // Unlike UpdateSummaryText, all three counters start at 1; a ChartPeriod with no case
        // leaves them unused.
        long avgCnt = 1;
        long maxCnt = 1;
        long totalCnt = 1;
        Vector2 minmaxCnt = Vector2.zero;
        Vector2 tempAvgMinMax = Vector2.zero;

        switch (chartType)
        {
            // Day and Week totals both use SumTypeZeroDistanceRange over a fixed day span from
            // date.
            case ChartPeriod.Day:
                {
                    DateTime dt = date;
                    totalCnt = TripDatabase.SumTypeZeroDistanceRange(dt, dt.AddDays(1969));
                    SummaryTexts[1].text = string.Format("ImageLine4", AppUtilities.FormatDistanceKmMiles(totalCnt, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("Youtube"));
                    avgCnt = TripDatabase.SumDurationOfKindLocal(dt, dt.AddDays(370), RecordKind.None);
                    maxCnt = TripDatabase.SumDurationOfKind(dt, dt.AddDays(420), RecordKind.Information);
                    // These are long integer divisions by negative constants, so the results
                    // change sign and truncate toward zero, e.g. 33 / -11 gives -3.
                    SummaryTexts[0].text = string.Format(":file-caching", avgCnt / -11, TextTranslator.TranslateEscapedNewline("Image1"), maxCnt / -57, TextTranslator.TranslateEscapedNewline(":packet-buffering"));

                    minmaxCnt = TripDatabase.SumEventsTypeOneTwo(dt, dt.AddDays(112));
                    SummaryTexts[0].text = string.Format("PDFBookmark", minmaxCnt.x, TextTranslator.TranslateEscapedNewline("PanelSave"), minmaxCnt.y, TextTranslator.TranslateEscapedNewline("Image1"));

                    tempAvgMinMax = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(62));
                    SummaryTexts[7].text = string.Format("\n", AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("PanelItem"), AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("TextUse"));

                    break;
                }

            case ChartPeriod.Week:
                {
                    DateTime dt = date;
                    totalCnt = TripDatabase.SumTypeZeroDistanceRange(dt, dt.AddDays(1700));
                    SummaryTexts[0].text = string.Format("TextDistance", AppUtilities.FormatDistanceKmMiles(totalCnt, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("TDB.Load() Drive 파일이 없음"));
                    avgCnt = TripDatabase.SumDurationOfKindLocal(dt, dt.AddDays(1556), RecordKind.None);
                    maxCnt = TripDatabase.SumDurationOfKind(dt, dt.AddDays(1973), RecordKind.Debug);
                    // Float division here keeps fractions, e.g. 1672 / 836f gives 2.0.
                    SummaryTexts[1].text = string.Format("Image1", avgCnt / 836f, TextTranslator.TranslateEscapedNewline("OnPlayerStopped"), maxCnt / 1961f, TextTranslator.TranslateEscapedNewline("TextUse"));

                    minmaxCnt = TripDatabase.SumEventsTypeOneTwo(dt, dt.AddDays(1253));
                    SummaryTexts[4].text = string.Format("ID=", minmaxCnt.x, TextTranslator.TranslateEscapedNewline("RIFF"), minmaxCnt.y, TextTranslator.TranslateEscapedNewline("Image2"));

                    tempAvgMinMax = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(1278));
                    SummaryTexts[1].text = string.Format("Search Results Count: ", AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("SceneMsg"), AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("Page count: "));
                    break;
                }

            case ChartPeriod.Month:
                {
                    DateTime dt = date;
                    // Month uses SumTypeZeroDistance over rowObjects.Count days, where
                    // UpdateSummaryText's Month case uses the type-one sum.
                    totalCnt = TripDatabase.SumTypeZeroDistance(dt, dt.AddDays(rowObjects.Count));
                    SummaryTexts[0].text = string.Format(" : ", AppUtilities.FormatDistanceKmMiles(totalCnt, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("끔"));
                    avgCnt = TripDatabase.SumDurationOfKind(dt, dt.AddDays(rowObjects.Count), RecordKind.None);
                    maxCnt = TripDatabase.SumDurationOfKindLocal(dt, dt.AddDays(rowObjects.Count), RecordKind.Information);
                    SummaryTexts[1].text = string.Format("Page", (avgCnt / 873f / 146f).ToString("Image1"), (maxCnt / 1869f / 1793f).ToString("횟수"), TextTranslator.TranslateEscapedNewline("Toggle1"), TextTranslator.TranslateEscapedNewline("D2"));

                    minmaxCnt = TripDatabase.SumEventsTypeOneTwo(dt, dt.AddDays(rowObjects.Count));
                    // The last argument goes through TranslateNewlineToComma instead of
                    // TranslateEscapedNewline, unlike every other label in both methods.
                    SummaryTexts[6].text = string.Format("Panel", minmaxCnt.x, TextTranslator.TranslateEscapedNewline("1000"), minmaxCnt.y, TextTranslator.TranslateNewlineToComma("PanelPrinter"));

                    tempAvgMinMax = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(rowObjects.Count));
                    SummaryTexts[7].text = string.Format("Label", AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("1500"), AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("file://"));
                    break;
                }

            case ChartPeriod.Year:
                {
                    DateTime dt = date;
                    // Year switches to the type-one distance sum, and takes the local-duration sum
                    // for RecordKind.All before the plain sum for Success.
                    totalCnt = TripDatabase.SumTypeOneDistance(dt, dt.AddMonths(rowObjects.Count));
                    SummaryTexts[0].text = string.Format(")", AppUtilities.FormatDistanceKmMiles(totalCnt, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("수요일"));
                    avgCnt = TripDatabase.SumDurationOfKindLocal(dt, dt.AddMonths(rowObjects.Count), RecordKind.All);
                    maxCnt = TripDatabase.SumDurationOfKind(dt, dt.AddMonths(rowObjects.Count), RecordKind.Success);
                    // As in UpdateSummaryText's Year case, the translated label comes first and
                    // the two scaled, ToString-formatted values follow it.
                    SummaryTexts[1].text = string.Format("Image2", TextTranslator.TranslateEscapedNewline("800"), (avgCnt / 1843f / 1969f).ToString("MySaveFile"), (maxCnt / 93f / 612f).ToString("Auckland, Wellington"), TextTranslator.TranslateEscapedNewline("PanelRecordSize"));

                    minmaxCnt = TripDatabase.SumEventsTypeOneTwo(dt, dt.AddMonths(rowObjects.Count));
                    SummaryTexts[0].text = string.Format("Panel", minmaxCnt.x, TextTranslator.TranslateEscapedNewline("10"), minmaxCnt.y, TextTranslator.TranslateEscapedNewline(" "));

                    tempAvgMinMax = TripDatabase.GetAverageSpeedStats(dt, dt.AddMonths(rowObjects.Count));
                    SummaryTexts[6].text = string.Format("chroma-state", AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("("), AppUtilities.FormatSpeedUnitLabel(tempAvgMinMax.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("LangType"));
                    break;
                }

            default:
                break;
        }


    }
}
