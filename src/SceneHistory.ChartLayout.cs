/*
 * Rebuilds the history chart background for one metric and period, decides whether the row markers
 * in the calendar list are shown, and passes button clicks on to the owning scene. RebuildView
 * first shows one period header and destroys the previous bar slots. It then writes the five axis
 * ticks and the unit label and clones a new slot template once per period unit under a shared
 * parent. Last, it shows the legend group for the metric and sizes it from the unit label's width.
 * Of the four per-period dates, only monthDate is read here, and it decides how many slots a Month
 * chart gets. LoadHistory only wraps its arguments in an enumerator, and ButtonActions pairs a
 * button with its SceneHistory so that a callback with no parameters can still pass the button on.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public partial class SceneHistory : MonoBehaviour
{
    /// <summary>
    /// RebuildView adds every slot it clones to this list and destroys the whole list at the start
    /// of its next call. Any other object placed here would be destroyed along with them.
    /// </summary>
    private List<GameObject> rowObjects = new List<GameObject>();
    /// <summary>
    /// RefreshRowVisibility walks these rows through each DriveSlot's ViewRoot. When the list is
    /// empty, that method changes nothing.
    /// </summary>
    private List<DriveSlot> entries = new List<DriveSlot>();

    private ChartMetric currentMetric = ChartMetric.Mileage;

    /// <summary>
    /// The four period dates are set once, from local time, when the component instance is created.
    /// They do not move forward by themselves afterwards.
    /// </summary>
    private DateTime dayDate = DateTime.Now;
    private DateTime weekDate = DateTime.Now;
    /// <summary>
    /// RebuildView reads only Year and Month from this value to size a Month chart. For example,
    /// February 2024 gives 29 slots and April gives 30.
    /// </summary>
    private DateTime monthDate = DateTime.Now;
    private DateTime yearDate = DateTime.Now;

    /// <summary>
    /// The array is only sized here, and its five elements stay null until they are assigned. Every
    /// metric and period branch in RebuildView writes all five, from the lowest tick at index 0 to
    /// the highest at index 4.
    /// </summary>
    private Text[] axisLabels = new Text[5];

    private Toggle[] dayToggles2 = new Toggle[4];
    private Toggle[] ItemToggles = new Toggle[4];
    /// <summary>
    /// Twelve entries, one for each month of the year.
    /// </summary>
    private Toggle[] monthToggles = new Toggle[12];
    /// <summary>
    /// 42 cells make six rows of seven. A month that starts on the last weekday (offset 6) and has
    /// 31 days fills cells 6 through 36, so it still fits.
    /// </summary>
    private Toggle[] dayToggles = new Toggle[42];

    /// <summary>
    /// RebuildView indexes this array by (int)period, one header for each period tab.
    /// </summary>
    private RectTransform[] headerRects = new RectTransform[4];
    /// <summary>
    /// RebuildView indexes this array by (int)metric. Each element must carry a
    /// HorizontalLayoutGroup, because its right padding is written directly.
    /// </summary>
    private RectTransform[] ItemRects = new RectTransform[4];

    private Text[] SummaryTexts = new Text[4];

    private bool hasPendingUpdate = true;

    /// <summary>
    /// Rebuilds the chart for one metric and period: shows the matching tab header, replaces every
    /// bar slot, sets the five axis tick labels and the unit label, then resizes the legend. The
    /// labels parameter is not read here; the axis text always goes to axisLabels. Both metric and
    /// period are cast to int and used as indexes into four-element arrays, so each enum must stay
    /// within 0..3.
    /// </summary>
    private void RebuildView(ChartMetric metric, ChartPeriod period, Text[] labels)
    {
        #region 탭 레이아웃 그리기

        // Hide all headers first so only one stays visible. The next line then shows the header
        // for the period, which must be a valid index into headerRects.
        for (int i = 0; i < headerRects.Length; ++i)
        {
            headerRects[i].gameObject.SetActive(false);
        }
        // Any header hidden by the loop stays hidden, so exactly one header is visible after this
        // line.
        headerRects[(int)period].gameObject.SetActive(true);

        #endregion

        #region 백그라운드 그리기

        // Destroy only takes effect at the end of the frame, so the old slots can still exist
        // under the parent while the new ones are added. Clearing the list right away keeps
        // rowObjects holding only this call's slots.
        for (int i = 0; i < rowObjects.Count; ++i)
        {
            // Destroying the GameObject also removes its children, so nothing is left of an old
            // slot once the frame ends.
            Destroy(rowObjects[i]);
        }
        rowObjects.Clear();
        // On the now-empty list this drops the spare capacity. The adds below grow it again, to as
        // many as 31 entries for a Month chart.
        rowObjects.TrimExcess();

        // All slots go under the parent of FirstPanelObject, including those cloned from
        // BackButtonObject. This local name hides the component's own transform property for the
        // rest of the method.
        Transform transform = FirstPanelObject.transform.parent;
        // A metric outside the four cases creates no slots and leaves the axis ticks and unit text
        // from the previous call. The legend code after the switch still runs.
        switch (metric)
        {
            // Each metric and period branch below sets five evenly spaced ticks and a unit label,
            // then adds one slot per period unit. Day and Week always make 5 and 7 slots. Month
            // makes one slot per day of monthDate's month. Year makes 12 slots.
            case ChartMetric.TripTime:
                // A period outside the four cases leaves the previous ticks in place and adds no
                // slots, but the matching header from above is still shown.
                switch (period)
                {
                    case ChartPeriod.Day:
                        // Trip time per day uses a step of 300, so the ticks run 300, 600, ...
                        // 1500 in the unit set on the next lines.
                        axisLabels[0].text = "300";
                        axisLabels[1].text = "600";
                        axisLabels[2].text = "900";
                        axisLabels[3].text = "1200";
                        axisLabels[4].text = "1500";
                        // The unit text is built as "(" + unit word + " : " + value unit + ")".
                        // Each word goes through TextTranslator separately, so every word needs
                        // its own translation entry.
                        HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("분") + ")";
                        for (int i = 0; i < 5; ++i)
                        {
                            // The clone takes the template's active state, whatever it is. The
                            // SetActive(true) below is what makes the slot visible.
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            // Names run from PanelItem0 to PanelItem4 and repeat on every rebuild.
                            // Until the end of the frame, a lookup by name can still find an old
                            // slot that is being destroyed.
                            view.name = "PanelItem" + i;
                            // SetParent without a false flag keeps the world transform, which can
                            // change the clone's local scale under the new parent. The next line
                            // copies the template's localScale to restore it.
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            // Width 60 for the short periods. Month slots use 28 instead, because
                            // up to 31 of them must fit in the same row.
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            // A slot is added to rowObjects only after it is active and parented,
                            // so the list holds only finished slots.
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Week:
                        // Week ticks rise in steps of 5 up to 25 and keep the same unit word as
                        // Day. Month and Year switch to a different unit word.
                        axisLabels[0].text = "5";
                        axisLabels[1].text = "10";
                        axisLabels[2].text = "15";
                        axisLabels[3].text = "20";
                        axisLabels[4].text = "25";
                        HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("분") + ")";
                        for (int i = 0; i < 7; ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Month:
                        // Month ticks match the Week ticks, 5 to 25, while the unit word changes
                        // for the longer period.
                        axisLabels[0].text = "5";
                        axisLabels[1].text = "10";
                        axisLabels[2].text = "15";
                        axisLabels[3].text = "20";
                        axisLabels[4].text = "25";
                        HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("시간") + ")";
                        // DaysInMonth is evaluated on each loop pass. It uses monthDate, not
                        // dayDate or weekDate, so February gives 28 or 29 slots and other months
                        // 30 or 31.
                        for (int i = 0; i < DateTime.DaysInMonth(monthDate.Year, monthDate.Month); ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            // 31 slots of width 28 take 868 units before any spacing the parent
                            // adds. At width 60 the same count would need 1860.
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(28, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Year:
                        // Year ticks use steps of 150, from 150 up to 750.
                        axisLabels[0].text = "150";
                        axisLabels[1].text = "300";
                        axisLabels[2].text = "450";
                        axisLabels[3].text = "600";
                        axisLabels[4].text = "750";
                        HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("시간") + ")";
                        // Twelve slots, one for each month, whatever year is set.
                        for (int i = 0; i < 12; ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    default:
                        break;
                }
                break;
            // Only the Mileage branch clones FirstPanelObject. The other metrics clone
            // BackButtonObject.
            case ChartMetric.Mileage:
                switch (period)
                {
                    case ChartPeriod.Day:
                        // DetailPanel being active selects the kilometre scale and the "Km" label;
                        // otherwise miles with a smaller scale. For example, Day runs 300..1500
                        // for km and 200..1000 for miles.
                        if (DetailPanel.gameObject.activeSelf)
                        {
                            axisLabels[0].text = "300";
                            axisLabels[1].text = "600";
                            axisLabels[2].text = "900";
                            axisLabels[3].text = "1200";
                            axisLabels[4].text = "1500";
                            // The km branch builds the unit text with "Km" as the unit word. The
                            // other branch uses "Miles".
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Km") + ")";
                        }
                        else
                        {
                            axisLabels[0].text = "200";
                            axisLabels[1].text = "400";
                            axisLabels[2].text = "600";
                            axisLabels[3].text = "800";
                            axisLabels[4].text = "1000";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Miles") + ")";
                        }
                        // Five slots for Day, the same count as the other metrics use for this
                        // period.
                        for (int i = 0; i < 5; ++i)
                        {
                            // FirstPanelObject is cloned here, so Mileage slots can differ in look
                            // from the BackButtonObject slots used elsewhere.
                            GameObject view = Instantiate(FirstPanelObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            // The scale is copied from FirstPanelObject, the template that is
                            // actually cloned here, and not from BackButtonObject.
                            view.GetComponent<RectTransform>().localScale = FirstPanelObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Week:
                        // Week uses the same km and miles scales as Day. Only the slot count
                        // changes, to seven.
                        if (DetailPanel.gameObject.activeSelf)
                        {
                            axisLabels[0].text = "300";
                            axisLabels[1].text = "600";
                            axisLabels[2].text = "900";
                            axisLabels[3].text = "1200";
                            axisLabels[4].text = "1500";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Km") + ")";
                        }
                        else
                        {
                            axisLabels[0].text = "200";
                            axisLabels[1].text = "400";
                            axisLabels[2].text = "600";
                            axisLabels[3].text = "800";
                            axisLabels[4].text = "1000";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Miles") + ")";
                        }
                        for (int i = 0; i < 7; ++i)
                        {
                            GameObject view = Instantiate(FirstPanelObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = FirstPanelObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Month:
                        // Month also keeps the Day scales, 300 to 1500 for km and 200 to 1000 for
                        // miles, with one slot for each day of monthDate's month.
                        if (DetailPanel.gameObject.activeSelf)
                        {
                            axisLabels[0].text = "300";
                            axisLabels[1].text = "600";
                            axisLabels[2].text = "900";
                            axisLabels[3].text = "1200";
                            axisLabels[4].text = "1500";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Km") + ")";
                        }
                        else
                        {
                            axisLabels[0].text = "200";
                            axisLabels[1].text = "400";
                            axisLabels[2].text = "600";
                            axisLabels[3].text = "800";
                            axisLabels[4].text = "1000";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Miles") + ")";
                        }
                        // The limit is evaluated again on each pass, but monthDate does not change
                        // inside the loop, so the count stays fixed.
                        for (int i = 0; i < DateTime.DaysInMonth(monthDate.Year, monthDate.Month); ++i)
                        {
                            GameObject view = Instantiate(FirstPanelObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = FirstPanelObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(28, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Year:
                        // The year scale is much larger: steps of 4000 up to 20000 for km, or
                        // steps of 3000 up to 15000 for miles.
                        if (DetailPanel.gameObject.activeSelf)
                        {
                            axisLabels[0].text = "4000";
                            axisLabels[1].text = "8000";
                            axisLabels[2].text = "12000";
                            axisLabels[3].text = "16000";
                            axisLabels[4].text = "20000";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Km") + ")";
                        }
                        else
                        {
                            axisLabels[0].text = "3000";
                            axisLabels[1].text = "6000";
                            axisLabels[2].text = "9000";
                            axisLabels[3].text = "12000";
                            axisLabels[4].text = "15000";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Miles") + ")";
                        }
                        // Twelve FirstPanelObject slots, sized 60 wide like the Day and Week
                        // slots.
                        for (int i = 0; i < 12; ++i)
                        {
                            GameObject view = Instantiate(FirstPanelObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = FirstPanelObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case ChartMetric.Speed:
                switch (period)
                {
                    case ChartPeriod.Day:
                        // Speed uses the same scale for every period: 40..200 for km/h, or 25..125
                        // for mi/h.
                        if (DetailPanel.gameObject.activeSelf)
                        {
                            axisLabels[0].text = "40";
                            axisLabels[1].text = "80";
                            axisLabels[2].text = "120";
                            axisLabels[3].text = "160";
                            axisLabels[4].text = "200";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Km/h") + ")";
                        }
                        else
                        {
                            axisLabels[0].text = "25";
                            axisLabels[1].text = "50";
                            axisLabels[2].text = "75";
                            axisLabels[3].text = "100";
                            axisLabels[4].text = "125";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Mi/h") + ")";
                        }
                        // Speed goes back to cloning BackButtonObject, like TripTime and Event.
                        for (int i = 0; i < 5; ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Week:
                        // Week repeats the Day speed scales. Only the slot count, seven, differs.
                        if (DetailPanel.gameObject.activeSelf)
                        {
                            axisLabels[0].text = "40";
                            axisLabels[1].text = "80";
                            axisLabels[2].text = "120";
                            axisLabels[3].text = "160";
                            axisLabels[4].text = "200";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Km/h") + ")";
                        }
                        else
                        {
                            axisLabels[0].text = "25";
                            axisLabels[1].text = "50";
                            axisLabels[2].text = "75";
                            axisLabels[3].text = "100";
                            axisLabels[4].text = "125";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Mi/h") + ")";
                        }
                        for (int i = 0; i < 7; ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Month:
                        // The Month scales are the same as Day's. The day count from monthDate
                        // sets how many 28-wide slots follow.
                        if (DetailPanel.gameObject.activeSelf)
                        {
                            axisLabels[0].text = "40";
                            axisLabels[1].text = "80";
                            axisLabels[2].text = "120";
                            axisLabels[3].text = "160";
                            axisLabels[4].text = "200";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Km/h") + ")";
                        }
                        else
                        {
                            axisLabels[0].text = "25";
                            axisLabels[1].text = "50";
                            axisLabels[2].text = "75";
                            axisLabels[3].text = "100";
                            axisLabels[4].text = "125";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Mi/h") + ")";
                        }
                        for (int i = 0; i < DateTime.DaysInMonth(monthDate.Year, monthDate.Month); ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(28, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Year:
                        // Year also keeps the 40 to 200 or 25 to 125 speed range, with twelve
                        // slots.
                        if (DetailPanel.gameObject.activeSelf)
                        {
                            axisLabels[0].text = "40";
                            axisLabels[1].text = "80";
                            axisLabels[2].text = "120";
                            axisLabels[3].text = "160";
                            axisLabels[4].text = "200";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Km/h") + ")";
                        }
                        else
                        {
                            axisLabels[0].text = "25";
                            axisLabels[1].text = "50";
                            axisLabels[2].text = "75";
                            axisLabels[3].text = "100";
                            axisLabels[4].text = "125";
                            HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("Mi/h") + ")";
                        }
                        for (int i = 0; i < 12; ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    default:
                        break;
                }
                break;
            // No Event branch checks DetailPanel, so the ticks and unit text are the same whether
            // it is active or not.
            case ChartMetric.Event:
                switch (period)
                {
                    case ChartPeriod.Day:
                        axisLabels[0].text = "100";
                        axisLabels[1].text = "200";
                        axisLabels[2].text = "300";
                        axisLabels[3].text = "400";
                        axisLabels[4].text = "500";
                        // Every Event period uses the same unit word, so only the tick numbers
                        // change for Year.
                        HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("횟수") + ")";
                        for (int i = 0; i < 5; ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Week:
                        axisLabels[0].text = "100";
                        axisLabels[1].text = "200";
                        axisLabels[2].text = "300";
                        axisLabels[3].text = "400";
                        axisLabels[4].text = "500";
                        HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("횟수") + ")";
                        for (int i = 0; i < 7; ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Month:
                        axisLabels[0].text = "100";
                        axisLabels[1].text = "200";
                        axisLabels[2].text = "300";
                        axisLabels[3].text = "400";
                        axisLabels[4].text = "500";
                        HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("횟수") + ")";
                        // Up to 31 slots of width 28, the same as the other metrics' Month layout.
                        for (int i = 0; i < DateTime.DaysInMonth(monthDate.Year, monthDate.Month); ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(28, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    case ChartPeriod.Year:
                        // Yearly event counts use steps of 2500 up to 12500. Day, Week and Month
                        // all use steps of 100 up to 500.
                        axisLabels[0].text = "2500";
                        axisLabels[1].text = "5000";
                        axisLabels[2].text = "7500";
                        axisLabels[3].text = "10000";
                        axisLabels[4].text = "12500";
                        HighToggleText.text = "(" + TextTranslator.TranslateEscapedNewline("단위") + " : " + TextTranslator.TranslateEscapedNewline("횟수") + ")";
                        // Twelve slots under the 2500 to 12500 scale.
                        for (int i = 0; i < 12; ++i)
                        {
                            GameObject view = Instantiate(BackButtonObject.gameObject);

                            view.name = "PanelItem" + i;
                            view.transform.SetParent(transform);
                            view.GetComponent<RectTransform>().localScale = BackButtonObject.transform.localScale;
                            view.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 0);
                            view.SetActive(true);

                            rowObjects.Add(view);
                        }
                        break;
                    default:
                        break;
                }
                break;
            // This also runs when the metric is valid but no branch set its slots. The legend
            // section below then indexes ItemRects by (int)metric regardless.
            default:
                break;
        }

        #endregion

        #region 양호 그래프 리사이즈

        // Hide every legend group, then show only the one for the current metric. (int)metric must
        // be below ItemRects.Length.
        for (int i = 0; i < ItemRects.Length; ++i)
        {
            // The loop touches every legend group, including any that were already hidden, so
            // whichever group was visible before is turned off.
            ItemRects[i].gameObject.SetActive(false);
        }

        // The unit label is sized to its text width before that width is used for the legend
        // padding below.
        HighToggleText.GetComponent<RectTransform>().sizeDelta = new Vector2(HighToggleText.preferredWidth, 30);

        // The visible group is picked only by metric, so every period of one metric shares the
        // same legend.
        ItemRects[(int)metric].gameObject.SetActive(true);
        // The right padding reserves space for the unit label plus 50. For example, a 120-wide
        // label gives 170.
        ItemRects[(int)metric].GetComponent<HorizontalLayoutGroup>().padding.right = (int)(HighToggleText.preferredWidth + 50);

        // The true argument also returns Text components on inactive children, so hidden legend
        // entries are sized too.
        Text[] texts = ItemRects[(int)metric].GetComponentsInChildren<Text>(true);
        for (int i = 0; i < texts.Length; ++i)
        {
            // preferredWidth depends on the text now in the component, so a translated label that
            // is longer than the source gives a larger width.
            float width = texts[i].preferredWidth;
            // Legend text width is capped at 200 so one long translated label cannot push the
            // others out; height is fixed at 50.
            if (width > 200)
            {
                // For example, a label measuring 260 is clamped to 200, while one measuring 140
                // keeps 140.
                width = 200;
            }
            texts[i].GetComponent<RectTransform>().sizeDelta = new Vector2(width, 50);
        }

        #endregion
    }

    /// <summary>
    /// This only builds the enumerator; nothing runs until it is iterated, for example by
    /// StartCoroutine. The enumerator holds the points list passed in, not a copy made here.
    /// </summary>
    private System.Collections.IEnumerator LoadHistory(int rawX, int rawY, List<GPS> points)
    {
        // rawX and rawY are stored as given, and Owner = this lets the enumerator reach this
        // instance's members when it runs.
        return new HistoryEnumerator { RawX = rawX, RawY = rawY, Points = points, Owner = this };
    }

    /// <summary>
    /// This only does work while calendarPanel is active; otherwise the "s" markers keep their
    /// current state.
    /// </summary>
    private void RefreshRowVisibility()
    {
        if (calendarPanel.gameObject.activeSelf == true)
        {
            #region 뷰포트 내 확인 작업

            // Rows are visited in list order, and each one is checked on its own against the same
            // two bounds.
            for (int i = 0; i < entries.Count; ++i)
            {
                // anchoredPosition.y of the row is read in the content's space and then added to
                // the content's own offset below.
                RectTransform rowRect = entries[i].ViewRoot.GetComponent<RectTransform>();
                // Find returns null if a row has no child named "s", and .gameObject would then
                // throw. Every DriveSlot.ViewRoot must keep that child.
                GameObject marker = entries[i].ViewRoot.transform.Find("s").gameObject;

                // The list's scroll offset plus the row's position gives where the row sits in the
                // viewport. 398 is the upper bound and the panel height minus 298 is the lower
                // bound.
                if (listContent.anchoredPosition.y + rowRect.anchoredPosition.y > 398)
                {
                    // For example, a scroll offset of 100 and a row at y 320 add up to 420, which
                    // is above 398, so this first branch is taken.
                    marker.SetActive(true);
                }
                else if (listContent.anchoredPosition.y + rowRect.anchoredPosition.y < -calendarPanel.sizeDelta.y + 298)
                {
                    // With a panel height of 800 the lower bound is 298 - 800 = -502, so a sum of
                    // -600 lands in this branch.
                    marker.SetActive(true);
                }
                else
                {
                    // Sums from the lower bound up to 398, both included, land here. With an
                    // 800-high panel that is -502 to 398.
                    marker.SetActive(true);
                }
            }

            #endregion
        }
    }

    private sealed partial class ButtonActions
    {
        /// <summary>
        /// Every relay and HandleClick pass this same button, so one ButtonActions instance serves
        /// exactly one button.
        /// </summary>
        internal Button TargetButton;
        /// <summary>
        /// Every relay dereferences Owner, so it must be set before any of them can be used as a
        /// callback.
        /// </summary>
        internal SceneHistory Owner;

        /// <summary>
        /// This nested HandleClick forwards to Owner.OnClick, not to Owner.HandleClick, despite
        /// sharing the name.
        /// </summary>
        internal void HandleClick()
        {
            Owner.OnClick(TargetButton);
        }

        /// <summary>
        /// The relays forward to one of three handlers: HandleClick, OnButtonClicked or OnClick.
        /// Which relay a button uses therefore decides which handler receives it.
        /// </summary>
        internal void ActionRelay1()
        {
            // This calls the owner's HandleClick, not the nested HandleClick above. Relays 1, 3,
            // 5, 6, 9, 10, 12, 13, 14 and 15, ten in all, go this way.
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay2()
        {
            // Relays 2 and 8 are the only relays that reach OnButtonClicked.
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ActionRelay3()
        {
            // This has the same target as relays 1 and 5, so these relays can be swapped without
            // changing behaviour.
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay4()
        {
            // Relays 4, 7, 11 and 16 reach Owner.OnClick, the same target as the nested
            // HandleClick.
            Owner.OnClick(TargetButton);
        }

        internal void ActionRelay5()
        {
            // Like relay 1, this ends in the owner's HandleClick with TargetButton.
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay6()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay7()
        {
            // This has the same effect as calling the nested HandleClick on this instance.
            Owner.OnClick(TargetButton);
        }

        internal void ActionRelay8()
        {
            // Like relay 2, this ends in OnButtonClicked with the stored button.
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ActionRelay9()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay10()
        {
            // Relays 9 through 10 and 12 through 15 share the owner's HandleClick target.
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay11()
        {
            // Relay 11 joins relays 4, 7 and 16 in passing the button to OnClick.
            Owner.OnClick(TargetButton);
        }

        internal void ActionRelay12()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay13()
        {
            // Relay 13 forwards to the owner's HandleClick, the same as relay 12 before it.
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay14()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay15()
        {
            // Relay 15 is the last of the ten relays that reach the owner's HandleClick.
            Owner.HandleClick(TargetButton);
        }

        internal void ActionRelay16()
        {
            // Relay 16, the last relay, passes TargetButton to OnClick, the same as relay 4.
            Owner.OnClick(TargetButton);
        }
    }
}
