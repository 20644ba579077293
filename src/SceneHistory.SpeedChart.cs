/*
 * Draws a bar chart with two series, showing for each row the two components returned by
 * TripDatabase.GetAverageSpeedStats over one day or one month. Each of the four period cases makes
 * two passes over the same rows. The first pass finds the largest converted value and rounds it
 * into an axis scale; the second re-queries each row and sizes its two bars against that scale.
 * RenderMetric picks which chart renderer runs for a metric and then always refreshes the summary.
 * Both methods depend on scene fields shared by the partial class: rowObjects, axisLabels,
 * headerRects, DetailPanel and dayDate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneHistory : MonoBehaviour
{
    /// <summary>
    /// Rebuilds the chart rows, the five-step axis labels and the period header for the given
    /// period. The week array holds weekday names in Sunday-first order, so it can be indexed by
    /// (int)DayOfWeek, where Sunday is 0.
    /// </summary>
    private void UpdateSpeedChart(ChartPeriod period, DateTime date)
    {
        // 요일
        string[] week = new string[7] { "일요일", "월요일", "화요일", "수요일", "목요일", "금요일", "토요일" };

        // Running maximum over both series, truncated to whole units. It starts at 0, so zero or
        // negative values never raise it.
        long max = 0;

        // A period value outside these four cases leaves every row, label and header unchanged.
        switch (period)
        {
            // Day view: the rows are centred on date rather than starting at it.
            case ChartPeriod.Day:
                {
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // The offset uses integer division. With 7 rows, Count / 2 = 3, so row 0
                        // is date-3, row 3 is date itself and row 6 is date+3. With 6 rows the
                        // window is date-3 through date+2.
                        DateTime dt = date.AddDays(-(rowObjects.Count / 2)).AddDays(i);
                        // Each row queries one day, passing the day's own start and the next day's
                        // start as the bounds.
                        Vector2 vec = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(1));
                        // Both components are converted with the same flag, which is whether
                        // DetailPanel is currently active. Scale and bars therefore always share
                        // units, but opening or closing that panel changes them.
                        vec.x = AppUtilities.ConvertMilesToKmAlt(vec.x, DetailPanel.gameObject.activeSelf);
                        vec.y = AppUtilities.ConvertMilesToKmAlt(vec.y, DetailPanel.gameObject.activeSelf);

                        // The float is compared against the long and then truncated. A value of
                        // 57.8 sets max to 57, so the unrounded maximum can sit slightly below the
                        // largest bar.
                        if (max < vec.x)
                        {
                            max = (long)vec.x;
                        }

                        if (max < vec.y)
                        {
                            max = (long)vec.y;
                        }
                    }

                    // The truncated maximum is passed through RoundToStepBucket to get the top of
                    // the axis. minute is one fifth of that top, in integer division: a top of 100
                    // gives 20, and a top of 7 gives 1.
                    max = AppUtilities.RoundToStepBucket(max);
                    long minute = max / 5;

                    // Label i shows (i+1)/5 of the top. Multiplying before dividing keeps integer
                    // precision: a top of 100 gives 20, 40, 60, 80, 100. With a top of 7 the
                    // labels are 1, 2, 4, 5, 7, because each label is truncated.
                    for (int i = 0; i < axisLabels.Length; i++)
                    {
                        axisLabels[i].text = (max * (i + 1) / 5).ToString();
                    }

                    // 날짜
                    headerRects[(int)period].Find("TextDay").GetComponent<Text>().text = dayDate.Day.ToString("D2") + "/" + dayDate.Month.ToString("D2") + "/" + dayDate.Year.ToString("D2");

                    // Second pass. The bars can only be sized once the scale from the first pass
                    // is known. Values are not cached, so this loop must compute dt exactly as the
                    // first loop does, or the bars and the axis will describe different ranges.
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime dt = date.AddDays(-(rowObjects.Count / 2)).AddDays(i);
                        Vector2 vec = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(1));
                        vec.x = AppUtilities.ConvertMilesToKmAlt(vec.x, DetailPanel.gameObject.activeSelf);
                        vec.y = AppUtilities.ConvertMilesToKmAlt(vec.y, DetailPanel.gameObject.activeSelf);

                        // 그래프 위치 조정
                        RectTransform rtImg1 = rowObjects[i].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                        // Bar height is value * 89 / minute, so one axis step is 89 units tall.
                        // With minute = 20, a value of 50 gives 222.5 and a value of 100 gives
                        // 445. The existing bar width is kept.
                        rtImg1.sizeDelta = new Vector2(rtImg1.sizeDelta.x, vec.x * 89 / minute);

                        // The second series uses the same formula, so both bars in a row share one
                        // scale.
                        RectTransform rtImg2 = rowObjects[i].transform.Find("Panel").transform.Find("Image2").GetComponent<RectTransform>();
                        rtImg2.sizeDelta = new Vector2(rtImg2.sizeDelta.x, vec.y * 89 / minute);

                        // 이미지1
                        if (vec.x > 0)
                        {
                            // A bar is shown only for a positive value; its height is still set
                            // above even when it ends up hidden. The label truncates the value, so
                            // 42.9 shows as "42".
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)vec.x).ToString();
                        }
                        else { rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false); }

                        // 이미지2
                        if (vec.y > 0)
                        {
                            // Same rule for the second bar: zero or negative hides it, and a
                            // positive value is shown and labelled as a truncated integer.
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().text = ((int)vec.y).ToString();
                        }
                        else { rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(false); }

                        // 폰트 사이즈
                        if (vec.x == 0 || vec.y == 0)
                        {
                            // When at most one bar is visible its label gets the larger size, 17,
                            // and when both are visible both get 15. The size is written to hidden
                            // bars as well.
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17;
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 17;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 15;
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 15;
                        }

                        // 날짜
                        rowObjects[i].transform.Find("TextDate").GetComponent<Text>().text = dt.Day.ToString();
                    }
                }
                break;

            // Week view: row i is date + i, one day per row, and it uses the same two-pass scaling
            // as the day view. Each row's date label is the day number followed by the week entry
            // for that day's DayOfWeek in parentheses, passed through
            // TextTranslator.TranslateEscapedNewline.
            case ChartPeriod.Week:
                {
                    // First pass over the week rows, collecting the maximum for the axis.
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime dt = date.AddDays(i);
                        Vector2 vec = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(1));
                        vec.x = AppUtilities.ConvertMilesToKmAlt(vec.x, DetailPanel.gameObject.activeSelf);
                        vec.y = AppUtilities.ConvertMilesToKmAlt(vec.y, DetailPanel.gameObject.activeSelf);

                        if (max < vec.x)
                        {
                            max = (long)vec.x;
                        }

                        if (max < vec.y)
                        {
                            max = (long)vec.y;
                        }
                    }

                    // Same scale derivation as the day view: round the truncated maximum, then
                    // take one fifth for the bar step.
                    max = AppUtilities.RoundToStepBucket(max);
                    long minute = max / 5;

                    for (int i = 0; i < axisLabels.Length; i++)
                    {
                        axisLabels[i].text = (max * (i + 1) / 5).ToString();
                    }

                    // Subtracting (int)DayOfWeek moves back to that week's Sunday; a Wednesday
                    // subtracts 3. The rows still begin at date itself, so the header's
                    // Sunday-to-Saturday range matches the rows only when date is a Sunday.
                    DateTime dtWeekStart = date.AddDays(-(int)date.DayOfWeek);         // 일요일 날짜
                    DateTime dtWeekEnd = dtWeekStart.AddDays(6);
                    // Both ends of the range are written as DD/MM/year, with day and month
                    // zero-padded to two digits.
                    headerRects[(int)period].Find("TextWeek").GetComponent<Text>().text = dtWeekStart.Day.ToString("D2") + "/" + dtWeekStart.Month.ToString("D2") + "/" + dtWeekStart.Year + " ~ "
                        + dtWeekEnd.Day.ToString("D2") + "/" + dtWeekEnd.Month.ToString("D2") + "/" + dtWeekEnd.Year;

                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime dt = date.AddDays(i);
                        Vector2 vec = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(1));
                        vec.x = AppUtilities.ConvertMilesToKmAlt(vec.x, DetailPanel.gameObject.activeSelf);
                        vec.y = AppUtilities.ConvertMilesToKmAlt(vec.y, DetailPanel.gameObject.activeSelf);

                        // 그래프 위치 조정
                        RectTransform rtImg1 = rowObjects[i].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                        // Bar heights use the same 89-units-per-step formula as the other periods.
                        rtImg1.sizeDelta = new Vector2(rtImg1.sizeDelta.x, vec.x * 89 / minute);

                        RectTransform rtImg2 = rowObjects[i].transform.Find("Panel").transform.Find("Image2").GetComponent<RectTransform>();
                        rtImg2.sizeDelta = new Vector2(rtImg2.sizeDelta.x, vec.y * 89 / minute);

                        // 이미지1
                        if (vec.x > 0)
                        {
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)vec.x).ToString();
                        }
                        else { rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false); }

                        // 이미지2
                        if (vec.y > 0)
                        {
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().text = ((int)vec.y).ToString();
                        }
                        else { rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(false); }

                        // 폰트 사이즈
                        if (vec.x == 0 || vec.y == 0)
                        {
                            // Week uses the same 17/15 font rule as the day view.
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17;
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 17;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 15;
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 15;
                        }

                        // 날짜
                        rowObjects[i].transform.Find("TextDate").GetComponent<Text>().text = dt.Day + " (" + TextTranslator.TranslateEscapedNewline(week[(int)dt.DayOfWeek]) + ")";
                    }
                }
                break;

            // Month view: row i is date + i, one day each. Only date is used to place the rows, so
            // if there are more rows than days left in that month, the later rows run into the
            // following month.
            case ChartPeriod.Month:
                {
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // First pass over the month's day rows, collecting the maximum for the
                        // axis.
                        DateTime dt = date.AddDays(i);
                        Vector2 vec = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(1));
                        vec.x = AppUtilities.ConvertMilesToKmAlt(vec.x, DetailPanel.gameObject.activeSelf);
                        vec.y = AppUtilities.ConvertMilesToKmAlt(vec.y, DetailPanel.gameObject.activeSelf);

                        if (max < vec.x)
                        {
                            max = (long)vec.x;
                        }

                        if (max < vec.y)
                        {
                            max = (long)vec.y;
                        }
                    }

                    // Same rounding and one-fifth step as the other periods.
                    max = AppUtilities.RoundToStepBucket(max);
                    long minute = max / 5;

                    for (int i = 0; i < axisLabels.Length; i++)
                    {
                        axisLabels[i].text = (max * (i + 1) / 5).ToString();
                    }

                    // The header shows month and year. "D2" only sets a minimum width, so a
                    // four-digit year prints in full.
                    headerRects[(int)period].Find("TextMonth").GetComponent<Text>().text = date.Month.ToString("D2") + "/" + date.Year.ToString("D2");

                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime dt = date.AddDays(i);
                        Vector2 vec = TripDatabase.GetAverageSpeedStats(dt, dt.AddDays(1));
                        vec.x = AppUtilities.ConvertMilesToKmAlt(vec.x, DetailPanel.gameObject.activeSelf);
                        vec.y = AppUtilities.ConvertMilesToKmAlt(vec.y, DetailPanel.gameObject.activeSelf);

                        // 그래프 위치 조정
                        RectTransform rtImg1 = rowObjects[i].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                        // Same bar height formula, using this period's minute step.
                        rtImg1.sizeDelta = new Vector2(rtImg1.sizeDelta.x, vec.x * 89 / minute);

                        RectTransform rtImg2 = rowObjects[i].transform.Find("Panel").transform.Find("Image2").GetComponent<RectTransform>();
                        rtImg2.sizeDelta = new Vector2(rtImg2.sizeDelta.x, vec.y * 89 / minute);

                        // 이미지1
                        if (vec.x > 0)
                        {
                            // Zero or negative values hide the bar; positive ones show it with a
                            // truncated integer label.
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)vec.x).ToString();
                        }
                        else { rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false); }

                        // 이미지2
                        if (vec.y > 0)
                        {
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().text = ((int)vec.y).ToString();
                        }
                        else { rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(false); }

                        // 폰트 사이즈
                        if (vec.x == 0 || vec.y == 0)
                        {
                            // Month labels are two points smaller than the other periods: 15 when
                            // at most one bar is visible and 13 when both are.
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 15;
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 15;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 13;
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 13;
                        }

                        // 날짜
                        rowObjects[i].transform.Find("TextDate").GetComponent<Text>().text = dt.Day.ToString();
                    }
                }

                break;

            // Year view: row i covers one month, from date.AddMonths(i) up to one month later.
            // AddMonths clamps to the last valid day, so a date of January 31 gives a second row
            // starting on February 28 or 29.
            case ChartPeriod.Year:
                {
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // First pass over the month rows, collecting the maximum across both
                        // series.
                        DateTime dt = date.AddMonths(i);
                        Vector2 vec = TripDatabase.GetAverageSpeedStats(dt, dt.AddMonths(1));
                        vec.x = AppUtilities.ConvertMilesToKmAlt(vec.x, DetailPanel.gameObject.activeSelf);
                        vec.y = AppUtilities.ConvertMilesToKmAlt(vec.y, DetailPanel.gameObject.activeSelf);

                        if (max < vec.x)
                        {
                            max = (long)vec.x;
                        }

                        if (max < vec.y)
                        {
                            max = (long)vec.y;
                        }
                    }

                    // Same rounding and one-fifth step as the other periods.
                    max = AppUtilities.RoundToStepBucket(max);
                    long minute = max / 5;

                    for (int i = 0; i < axisLabels.Length; i++)
                    {
                        axisLabels[i].text = (max * (i + 1) / 5).ToString();
                    }

                    // The header shows only the year of date.
                    headerRects[(int)period].Find("TextYear").GetComponent<Text>().text = date.Year.ToString();

                    // The second pass repeats the AddMonths offsets from the first pass, so every
                    // bar is scaled against the same maximum.
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime dt = date.AddMonths(i);
                        Vector2 vec = TripDatabase.GetAverageSpeedStats(dt, dt.AddMonths(1));
                        vec.x = AppUtilities.ConvertMilesToKmAlt(vec.x, DetailPanel.gameObject.activeSelf);
                        vec.y = AppUtilities.ConvertMilesToKmAlt(vec.y, DetailPanel.gameObject.activeSelf);

                        // 그래프 위치 조정
                        RectTransform rtImg1 = rowObjects[i].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                        // Same 89-units-per-step bar height.
                        rtImg1.sizeDelta = new Vector2(rtImg1.sizeDelta.x, vec.x * 89 / minute);

                        RectTransform rtImg2 = rowObjects[i].transform.Find("Panel").transform.Find("Image2").GetComponent<RectTransform>();
                        rtImg2.sizeDelta = new Vector2(rtImg2.sizeDelta.x, vec.y * 89 / minute);

                        // 이미지1
                        if (vec.x > 0)
                        {
                            // Bars are shown only for positive values, with labels truncated to
                            // integers.
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)vec.x).ToString();
                        }
                        else { rowObjects[i].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false); }

                        // 이미지2
                        if (vec.y > 0)
                        {
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().text = ((int)vec.y).ToString();
                        }
                        else { rowObjects[i].transform.Find("Panel").transform.Find("Image2").gameObject.SetActive(false); }

                        // 폰트 사이즈
                        if (vec.x == 0 || vec.y == 0)
                        {
                            // Year uses the 17/15 font rule. The row's date label below is the
                            // month number, not a day.
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17;
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 17;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 15;
                            rowObjects[i].transform.Find("Panel").transform.Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 15;
                        }

                        // 날짜
                        rowObjects[i].transform.Find("TextDate").GetComponent<Text>().text = dt.Month.ToString();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sends the request to the renderer for the chosen metric; only the Speed metric reaches
    /// UpdateSpeedChart in this class.
    /// </summary>
    private void RenderMetric(ChartMetric metric, ChartPeriod period, DateTime date)
    {
        // A metric outside these four cases draws no chart, but execution still falls through to
        // the summary refresh.
        switch (metric)
        {
            case ChartMetric.TripTime:
                RenderChart(period, date);
                break;

            case ChartMetric.Mileage:
                RenderMileageChart(period, date);
                break;

            case ChartMetric.Speed:
                UpdateSpeedChart(period, date);
                break;

            case ChartMetric.Event:
                RefreshChart(period, date);
                break;
        }
        // Runs after the switch for every metric value, so the summary is refreshed once a chart
        // has been drawn, or even when none was.
        RefreshSummary2(period, date);
    }
}
