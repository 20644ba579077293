/*
 * Draws a two-series bar chart of duration totals from TripDatabase, one series for all records
 * and one for Park records, over a day, week, month or year view. RenderChart walks the same row
 * objects twice. The first pass finds the largest value and derives the axis scale. The second
 * pass sizes each bar against that scale, sets its value and date labels, and hides bars with
 * nothing to show. The code depends on fields shared with the rest of SceneHistory (rowObjects,
 * axisLabels, headerRects and dayDate) and on each row having the children Panel, Image1, Image2,
 * TextUse and TextDate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class SceneHistory : MonoBehaviour
{
    /// <summary>
    /// Fills the chart for the chosen period from dt, where each entry in rowObjects is one day, or
    /// one month in the year view. Every case follows the same order: set the header, scan all rows
    /// for the largest All or Park value, round it with AppUtilities.RoundToStepBucket, split it
    /// into five axis steps, then rescan to size bars at 89 height units per step. A period not
    /// handled by the switch leaves the chart unchanged.
    /// </summary>
    void RenderChart(ChartPeriod ListType, DateTime dt)
    {
        // Weekday names indexed by DayOfWeek, so index 0 is Sunday; the week view passes them
        // through TextTranslator.
        string[] Week = { "일요일", "월요일", "화요일", "수요일", "목요일", "금요일", "토요일" };
        // max starts at zero and only grows, so a period with no records keeps it at zero before
        // rounding.
        long max = 0;
        long segment = 0;
        switch (ListType)
        {
            case ChartPeriod.Day:
                // The day header shows dayDate as DD/MM/YYYY, not dt.
                headerRects[0].Find("TextDay").GetComponent<UnityEngine.UI.Text>().text = dayDate.Day.ToString("D2") + "/" + dayDate.Month.ToString("D2") + "/" + dayDate.Year.ToString("D2");
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    // Rows are centred on dt: with 7 rows, the first is dt minus 3 days (7/2 = 3
                    // in integer division) and the last is dt plus 3.
                    DateTime day1 = dt.AddDays(-rowObjects.Count/2).AddDays(i);
                    // Integer division by 60 makes totals below 60 become 0, so such days count as
                    // empty both for the scale and for showing the bar.
                    long Data = (TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.All) / 60);
                    long ParkData = (TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.Park) / 60);
                    if (max < Data)
                    {
                        max = Data;
                    }
                    if (max < ParkData)
                    {
                        max = ParkData;
                    }

                }
                // The scale must be known before any bar is sized, which is why the rows are read
                // in a separate first pass and queried again below.
                max = AppUtilities.RoundToStepBucket(max);
                // Each of the five axis steps covers max / 5, and bars are drawn at 89 units per
                // step, so a value equal to max reaches 445 units.
                segment = max / 5;
                for (int i = 0; i < axisLabels.Length; i++)
                {
                    // Label i shows the top of step i+1, so with max 50 the labels read 10, 20,
                    // 30, 40, 50.
                    axisLabels[i].text = (max * (i + 1) / 5).ToString();
                }
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime day1 = dt.AddDays(-rowObjects.Count / 2).AddDays(i);
                    long Data = (TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.All) / 60);
                    long ParkData = (TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.Park) / 60);

                    RectTransform rt = rowObjects[i].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                    // All operands are long, so the height is truncated: Data 25 with segment 10
                    // gives 25 * 89 / 10 = 222.
                    rt.sizeDelta = new Vector2(rt.sizeDelta.x, Data * 89 / segment);
                    RectTransform rt1 = rowObjects[i].transform.Find("Panel").transform.Find("Image2").GetComponent<RectTransform>();
                    rt1.sizeDelta = new Vector2(rt1.sizeDelta.x, ParkData * 89 / segment);
                    // The height is set even for empty rows; a zero value just deactivates the bar
                    // so no empty label is shown.
                    if (Data > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<UnityEngine.UI.Text>().text = Data.ToString();
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false);
                    }
                    if (ParkData > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(true);
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<UnityEngine.UI.Text>().text = ParkData.ToString();
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(false);
                    }
                    // Font size is set on every render because the month view sets these same
                    // labels to 15.
                    rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<UnityEngine.UI.Text>().fontSize = 17;
                    rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<UnityEngine.UI.Text>().fontSize = 17;
                    // The day view labels each row with the day of the month only.
                    rowObjects[i].transform.Find("TextDate").GetComponent<UnityEngine.UI.Text>().text = day1.Day.ToString();
                }
                break;
            case ChartPeriod.Week:
                // Steps back to the Sunday on or before dt: a Wednesday (DayOfWeek 3) moves back 3
                // days, and a Sunday stays put.
                DateTime sunday = dt.AddDays(-(int)(dt.DayOfWeek));
                // saturday is used only for the header range and is always six days after sunday,
                // whatever rowObjects.Count is.
                DateTime saturday = sunday.AddDays(6);
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime day1 = sunday.AddDays(i);
                    // The scan for max uses values truncated by integer division by 60, while the
                    // drawing pass below divides as float.
                    long Data = TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.All) / 60;
                    long ParkData = TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.Park) / 60;
                    if (max < Data)
                    {
                        max = Data;
                    }
                    if (max < ParkData)
                    {
                        max = ParkData;
                    }
                }
                max = AppUtilities.RoundToStepBucket(max);
                segment = max / 5;
                for (int i = 0; i < axisLabels.Length; i++)
                {
                    axisLabels[i].text = (max * (i + 1) / 5).ToString();
                }

                headerRects[1].Find("TextWeek").GetComponent<UnityEngine.UI.Text>().text = sunday.Day.ToString("D2") + "/" + sunday.Month.ToString("D2") + "/" + sunday.Year + " ~ "
                    + saturday.Day.ToString("D2") + "/" + saturday.Month.ToString("D2") + "/" + saturday.Year;
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime day1 = sunday.AddDays(i);
                    // Raw sums are kept here and converted with 60.0f below, so bar heights and
                    // labels keep the fraction; a sum of 90 shows as 1.5.
                    long Data = TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.All);
                    long ParkData = TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.Park);
                    RectTransform rt = rowObjects[i].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                    rt.sizeDelta = new Vector2(rt.sizeDelta.x, (Data / 60.0f) * 89 / segment);
                    RectTransform rt1 = rowObjects[i].transform.Find("Panel").transform.Find("Image2").GetComponent<RectTransform>();
                    rt1.sizeDelta = new Vector2(rt1.sizeDelta.x, (ParkData / 60.0f) * 89 / segment);
                    // Because Data is the raw sum here, any positive total shows a bar, unlike the
                    // day view where totals under 60 are hidden.
                    if (Data > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<UnityEngine.UI.Text>().text = (Data / 60.0f).ToString("F1");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false);
                    }
                    if (ParkData > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(true);
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<UnityEngine.UI.Text>().text = (ParkData / 60.0f).ToString("F1");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(false);
                    }
                    rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<UnityEngine.UI.Text>().fontSize = 17;
                    rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<UnityEngine.UI.Text>().fontSize = 17;
                    // The date label joins the day of the month with the translated weekday name
                    // in parentheses.
                    rowObjects[i].transform.Find("TextDate").GetComponent<UnityEngine.UI.Text>().text = day1.Day + " (" +
                        TextTranslator.TranslateEscapedNewline(Week[(int)day1.DayOfWeek]) + ")";
                }
                break;
            case ChartPeriod.Month:
                // The header shows dt's month and year; rows then start at dt itself and advance
                // one day per row.
                headerRects[2].Find("TextMonth").GetComponent<UnityEngine.UI.Text>().text = dt.Month.ToString("D2") + "/" + dt.Year.ToString("D2");

                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime day1 = dt.AddDays(i);
                    // Dividing by 60 twice with integer division means totals under 3600 count as
                    // zero for the scale.
                    long Data = TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.All) / 60 / 60;
                    long ParkData = TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.Park) / 60 / 60;
                    if (max < Data)
                    {
                        max = Data;
                    }
                    if (max < ParkData)
                    {
                        max = ParkData;
                    }
                }
                max = AppUtilities.RoundToStepBucket(max);
                segment = max / 5;
                for (int i = 0; i < axisLabels.Length; i++)
                {
                    axisLabels[i].text = (max * (i + 1) / 5).ToString();
                }
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime day1 = dt.AddDays(i);
                    long Data = TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.All);
                    long ParkData = TripDatabase.SumDurationOfKindLocal(day1, day1.AddDays(1), RecordKind.Park);
                    RectTransform rt = rowObjects[i].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                    // The height uses the float value in the same double-60 units as the scale: a
                    // sum of 5400 is 1.5 units, which with segment 1 gives 133.5.
                    rt.sizeDelta = new Vector2(rt.sizeDelta.x, (Data / 60.0f) / 60 * 89 / segment);
                    RectTransform rt1 = rowObjects[i].transform.Find("Panel").transform.Find("Image2").GetComponent<RectTransform>();
                    rt1.sizeDelta = new Vector2(rt1.sizeDelta.x, (ParkData / 60.0f) / 60 * 89 / segment);
                    // Visibility tests the raw sum, so any positive total shows a bar; a total of
                    // 100 is labelled 0.0 after the F1 format.
                    if (Data > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<UnityEngine.UI.Text>().text = ((Data / 60.0f) / 60).ToString("F1");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false);
                    }
                    if (ParkData > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(true);
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<UnityEngine.UI.Text>().text = ((ParkData / 60.0f) / 60).ToString("F1");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(false);
                    }
                    // Month rows use font size 15, smaller than the 17 used by the other views.
                    rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<UnityEngine.UI.Text>().fontSize = 15;
                    rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<UnityEngine.UI.Text>().fontSize = 15;
                    rowObjects[i].transform.Find("TextDate").GetComponent<UnityEngine.UI.Text>().text = day1.Day.ToString();
                }
                break;
            case ChartPeriod.Year:
                // The year header is dt's year; rows are dt plus i months, so they start at dt's
                // month, which need not be January.
                headerRects[3].Find("TextYear").GetComponent<UnityEngine.UI.Text>().text = dt.Year.ToString();

                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime Month1 = dt.AddMonths(i);
                    // Each row spans one calendar month from Month1 to Month1.AddMonths(1), with
                    // the same double division by 60 as the month view.
                    long Data = TripDatabase.SumDurationOfKindLocal(Month1, Month1.AddMonths(1), RecordKind.All) / 60 / 60;
                    long ParkData = TripDatabase.SumDurationOfKindLocal(Month1, Month1.AddMonths(1), RecordKind.Park) / 60 / 60;
                    if (max < Data)
                    {
                        max = Data;
                    }
                    if (max < ParkData)
                    {
                        max = ParkData;
                    }
                }
                max = AppUtilities.RoundToStepBucket(max);
                segment = max / 5;
                for (int i = 0; i < axisLabels.Length; i++)
                {
                    axisLabels[i].text = (max * (i + 1) / 5).ToString();
                }
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime Month1 = dt.AddMonths(i);
                    long Data = TripDatabase.SumDurationOfKindLocal(Month1, Month1.AddMonths(1), RecordKind.All);
                    long ParkData = TripDatabase.SumDurationOfKindLocal(Month1, Month1.AddMonths(1), RecordKind.Park);
                    RectTransform rt = rowObjects[i].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                    rt.sizeDelta = new Vector2(rt.sizeDelta.x, (Data / 60.0f) / 60 * 89 / segment);
                    RectTransform rt1 = rowObjects[i].transform.Find("Panel").transform.Find("Image2").GetComponent<RectTransform>();
                    rt1.sizeDelta = new Vector2(rt1.sizeDelta.x, (ParkData / 60.0f) / 60 * 89 / segment);
                    if (Data > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<UnityEngine.UI.Text>().text = ((Data / 60.0f) / 60).ToString("F1");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false);
                    }
                    if (ParkData > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(true);
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<UnityEngine.UI.Text>().text = ((ParkData / 60.0f) / 60).ToString("F1");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(false);
                    }
                    rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<UnityEngine.UI.Text>().fontSize = 17;
                    rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<UnityEngine.UI.Text>().fontSize = 17;
                    // Year rows are labelled with the month number of Month1, 1 to 12.
                    rowObjects[i].transform.Find("TextDate").GetComponent<UnityEngine.UI.Text>().text = Month1.Month.ToString();
                }
                break;
        }
    }
    /// <summary>
    /// Returns true when TripDatabase.GetDrivesBetween yields at least one drive between NowDate
    /// and 125 days after it, and false otherwise.
    /// </summary>
    private bool HasRecentRecords(DateTime NowDate)
    {
        List<DRIVE> Test = TripDatabase.GetDrivesBetween(NowDate, NowDate.AddDays(125));
        if (Test.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void ReceiveMessage(string Type)
    {
    }
}
