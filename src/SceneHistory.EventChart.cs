/*
 * Draws a two-series bar chart from trip database sums and removes history entries chosen in a
 * list. RefreshChart handles four periods, and every branch makes two passes over rowObjects. The
 * first pass queries TripDatabase.SumEventsTypeOneTwo for each row to find the largest value of
 * either series. That maximum is rounded by AppUtilities.RoundToStepBucket and used to label
 * axisLabels. The second pass sets the period's header text, queries each row again and sizes and
 * labels its two bars. DeleteSelected deletes matching drives from TripDatabase, destroys their
 * views and then resizes listContent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class SceneHistory : MonoBehaviour
{
    /// <summary>
    /// Rebuilds every row for one period, with each row covering one day (Day, Week, Month) or one
    /// calendar month (Year). The chart has no cached state, so each call queries the database
    /// twice per row: once for the shared maximum and once for the bar itself.
    /// </summary>
    void RefreshChart(ChartPeriod period, DateTime startDate)
    {
        // Seven entries indexed by (int)DayOfWeek, so index 0 belongs to Sunday; the Week branch
        // passes the entry through TextTranslator before showing it.
        string[] dayNames = { "일요일", "월요일", "화요일", "수요일", "목요일", "금요일", "토요일" };

        // Tracks the largest raw sum of either series over all rows, so both bars in every row
        // share one vertical scale.
        long maxValue = 0;

        switch (period)
        {
            case ChartPeriod.Day:
                {
                    // Rows are centred on startDate: with 7 rows, Count / 2 is 3 by integer
                    // division, so row 0 is startDate minus 3 days and row 6 is startDate plus 3
                    // days.
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime date = startDate.AddDays(-rowObjects.Count / 2).AddDays(i);

                        // Each row sums the half-open span from midnight of its date up to the
                        // next day; x holds the first series and y the second.
                        Vector2 sums = TripDatabase.SumEventsTypeOneTwo(date, date.AddDays(1));

                        if (maxValue < sums.x)
                        {
                            maxValue = (long)sums.x;
                        }

                        if (maxValue < sums.y)
                        {
                            maxValue = (long)sums.y;
                        }
                    }

                    // The raw maximum is replaced by the bucketed value, which becomes the top of
                    // the axis and fixes the scale for this call.
                    maxValue = AppUtilities.RoundToStepBucket(maxValue);

                    // One fifth of the axis top; a bar whose value equals one step is drawn 89
                    // units tall.
                    long step = maxValue / 5;

                    // Axis label i shows maxValue * (i + 1) / 5 in long arithmetic; if the rounded
                    // top were 50, five labels would read 10, 20, 30, 40 and 50.
                    for (int i = 0; i < axisLabels.Length; i++)
                    {
                        axisLabels[i].text = (maxValue * (i + 1) / 5).ToString();
                    }

                    // The Day header is built from dayDate rather than startDate, as
                    // day/month/year with zero-padded day and month.
                    headerRects[0].Find("TextDay").GetComponent<Text>().text = dayDate.Day.ToString("D2") + "/" + dayDate.Month.ToString("D2") + "/" + dayDate.Year.ToString("D2");

                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // Recomputes the same centred date as the first pass, so row i pairs with
                        // the sum that fed the maximum.
                        DateTime rowDate = startDate.AddDays(-rowObjects.Count / 2).AddDays(i);
                        Vector3 sums = TripDatabase.SumEventsTypeOneTwo(rowDate, rowDate.AddDays(1));

                        RectTransform bar1 = rowObjects[i].transform.Find("Panel").Find("Image1").GetComponent<RectTransform>();

                        // Height is the sum scaled by 89 per step, in float arithmetic. With step
                        // 10, a sum of 23 gives 23 * 89 / 10 = 204.7, and a sum equal to the top,
                        // 5 steps, gives 445.
                        bar1.sizeDelta = new Vector2(bar1.sizeDelta.x, sums.x * 89 / step);

                        RectTransform bar2 = rowObjects[i].transform.Find("Panel").Find("Image2").GetComponent<RectTransform>();

                        bar2.sizeDelta = new Vector2(bar2.sizeDelta.x, sums.y * 89 / step);

                        // Starts at -1 so that after the two checks it is -1 when neither bar is
                        // shown, 0 when one is and 1 when both are.
                        int shownCount = -1;

                        // A zero sum hides its bar entirely instead of leaving a zero-height bar
                        // with a "0" label.
                        if (sums.x > 0)
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image1").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)sums.x).ToString();
                            shownCount++;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image1").gameObject.SetActive(false);
                        }

                        if (sums.y > 0)
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image2").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").Find("Image2").Find("TextUse").GetComponent<Text>().text = ((int)sums.y).ToString();
                            shownCount++;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image2").gameObject.SetActive(false);
                        }

                        // Shrinks the value text as more bars appear in the row: 17 - 2 *
                        // shownCount gives 19 when none are shown, 17 for one and 15 for two. Both
                        // labels get the same size even when one bar is hidden.
                        rowObjects[i].transform.Find("Panel").Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17 - shownCount * 2;
                        rowObjects[i].transform.Find("Panel").Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 17 - shownCount * 2;

                        // The row caption shows only the day of the month, with no padding.
                        rowObjects[i].transform.Find("TextDate").GetComponent<Text>().text = rowDate.Day.ToString();
                    }
                }
                break;

            case ChartPeriod.Week:
                {
                    // Week rows run forward from startDate itself, one day per row, with no
                    // centring offset.
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime date = startDate.AddDays(i);
                        Vector2 sums = TripDatabase.SumEventsTypeOneTwo(date, date.AddDays(1));
                        if (maxValue < sums.x)
                        {
                            maxValue = (long)sums.x;
                        }

                        if (maxValue < sums.y)
                        {
                            maxValue = (long)sums.y;
                        }
                    }

                    maxValue = AppUtilities.RoundToStepBucket(maxValue);

                    long step = maxValue / 5;

                    for (int i = 0; i < axisLabels.Length; i++)
                    {
                        axisLabels[i].text = (maxValue * (i + 1) / 5).ToString();
                    }

                    // Steps back to the Sunday on or before startDate, since DayOfWeek counts
                    // Sunday as 0; a Wednesday goes back 3 days.
                    DateTime weekStart = startDate.AddDays(-(int)startDate.DayOfWeek);
                    DateTime weekEnd = weekStart.AddDays(6);

                    // The header shows that Sunday through the following Saturday. The rows start
                    // at startDate, so the header and the rows cover the same days only when
                    // startDate is a Sunday.
                    headerRects[1].Find("TextWeek").GetComponent<Text>().text = weekStart.Day.ToString("D2") + "/" + weekStart.Month.ToString("D2") + "/" + weekStart.Year + " ~ " + weekEnd.Day.ToString("D2") + "/" + weekEnd.Month.ToString("D2") + "/" + weekEnd.Year;

                    Vector2 weekSums = TripDatabase.SumEventsTypeOneTwo(startDate, startDate.AddDays(7));
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime rowDate = startDate.AddDays(i);
                        Vector2 sums = TripDatabase.SumEventsTypeOneTwo(rowDate, rowDate.AddDays(1));

                        // Writes each row's date span and sums to the Unity console through the
                        // error log on every refresh.
                        Debug.LogError("** " + i + " : " + rowDate + ", " + rowDate.AddDays(1) + ", " + sums);

                        RectTransform bar1 = rowObjects[i].transform.Find("Panel").Find("Image1").GetComponent<RectTransform>();

                        bar1.sizeDelta = new Vector2(bar1.sizeDelta.x, sums.x * 89 / step);

                        RectTransform bar2 = rowObjects[i].transform.Find("Panel").Find("Image2").GetComponent<RectTransform>();

                        bar2.sizeDelta = new Vector2(bar2.sizeDelta.x, sums.y * 89 / step);

                        int shownCount = -1;

                        if (sums.x > 0)
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image1").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)sums.x).ToString();
                            shownCount++;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image1").gameObject.SetActive(false);
                        }

                        if (sums.y > 0)
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image2").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").Find("Image2").Find("TextUse").GetComponent<Text>().text = ((int)sums.y).ToString();
                            shownCount++;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image2").gameObject.SetActive(false);
                        }

                        rowObjects[i].transform.Find("Panel").Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17 - shownCount * 2;
                        rowObjects[i].transform.Find("Panel").Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 17 - shownCount * 2;

                        // The caption is the day number followed by the weekday name in
                        // parentheses, chosen by rowDate.DayOfWeek from dayNames.
                        rowObjects[i].transform.Find("TextDate").GetComponent<Text>().text = rowDate.Day + " (" + TextTranslator.TranslateEscapedNewline(dayNames[(int)rowDate.DayOfWeek]) + ")";
                    }
                }
                break;

            case ChartPeriod.Month:
                {
                    // Month rows also advance one day per row from startDate, so the row count
                    // decides how many days are shown.
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime date = startDate.AddDays(i);
                        Vector3 sums = TripDatabase.SumEventsTypeOneTwo(date, date.AddDays(1));
                        if (maxValue < sums.x)
                        {
                            maxValue = (long)sums.x;
                        }

                        if (maxValue < sums.y)
                        {
                            maxValue = (long)sums.y;
                        }
                    }

                    maxValue = AppUtilities.RoundToStepBucket(maxValue);

                    long step = maxValue / 5;

                    for (int i = 0; i < axisLabels.Length; i++)
                    {
                        axisLabels[i].text = (maxValue * (i + 1) / 5).ToString();
                    }

                    // The Month header is month/year from startDate; "D2" only pads to two digits,
                    // so a four-digit year prints unchanged.
                    headerRects[2].Find("TextMonth").GetComponent<Text>().text = startDate.Month.ToString("D2") + "/" + startDate.Year.ToString("D2");

                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime rowDate = startDate.AddDays(i);
                        Vector2 sums = TripDatabase.SumEventsTypeOneTwo(rowDate, rowDate.AddDays(1));

                        RectTransform bar1 = rowObjects[i].transform.Find("Panel").Find("Image1").GetComponent<RectTransform>();

                        bar1.sizeDelta = new Vector2(bar1.sizeDelta.x, sums.x * 89 / step);

                        RectTransform bar2 = rowObjects[i].transform.Find("Panel").Find("Image2").GetComponent<RectTransform>();

                        bar2.sizeDelta = new Vector2(bar2.sizeDelta.x, sums.y * 89 / step);

                        int shownCount = -1;

                        if (sums.x > 0)
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image1").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)sums.x).ToString();
                            shownCount++;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image1").gameObject.SetActive(false);
                        }

                        if (sums.y > 0)
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image2").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").Find("Image2").Find("TextUse").GetComponent<Text>().text = ((int)sums.y).ToString();
                            shownCount++;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image2").gameObject.SetActive(false);
                        }

                        // This branch starts the font size from 15 instead of 17, giving 17, 15 or
                        // 13 for zero, one or two shown bars.
                        rowObjects[i].transform.Find("Panel").Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 15 - shownCount * 2;
                        rowObjects[i].transform.Find("Panel").Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 15 - shownCount * 2;

                        rowObjects[i].transform.Find("TextDate").GetComponent<Text>().text = rowDate.Day.ToString();
                    }
                }
                break;

            case ChartPeriod.Year:
                {
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // In Year mode each row is one calendar month; AddMonths keeps the day of
                        // startDate and clamps it to the target month's length.
                        DateTime date = startDate.AddMonths(i);
                        // Sums span from the row's date to the same day one month later, the same
                        // window the second pass uses when it sizes the bar.
                        Vector2 sums = TripDatabase.SumEventsTypeOneTwo(date, date.AddMonths(1));
                        if (maxValue < sums.x)
                        {
                            maxValue = (long)sums.x;
                        }

                        if (maxValue < sums.y)
                        {
                            maxValue = (long)sums.y;
                        }
                    }

                    maxValue = AppUtilities.RoundToStepBucket(maxValue);

                    long step = maxValue / 5;

                    for (int i = 0; i < axisLabels.Length; i++)
                    {
                        axisLabels[i].text = (maxValue * (i + 1) / 5).ToString();
                    }

                    // headerRects is indexed by period: 0 for Day, 1 for Week, 2 for Month and 3
                    // for Year, each child found by its own name.
                    headerRects[3].Find("TextYear").GetComponent<Text>().text = startDate.Year.ToString();

                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        DateTime rowDate = startDate.AddMonths(i);
                        Vector2 sums = TripDatabase.SumEventsTypeOneTwo(rowDate, rowDate.AddMonths(1));

                        RectTransform bar1 = rowObjects[i].transform.Find("Panel").Find("Image1").GetComponent<RectTransform>();

                        bar1.sizeDelta = new Vector2(bar1.sizeDelta.x, sums.x * 89 / step);

                        RectTransform bar2 = rowObjects[i].transform.Find("Panel").Find("Image2").GetComponent<RectTransform>();

                        bar2.sizeDelta = new Vector2(bar2.sizeDelta.x, sums.y * 89 / step);
                        int shownCount = -1;

                        if (sums.x > 0)
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image1").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)sums.x).ToString();
                            shownCount++;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image1").gameObject.SetActive(false);
                        }

                        if (sums.y > 0)
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image2").gameObject.SetActive(true);
                            rowObjects[i].transform.Find("Panel").Find("Image2").Find("TextUse").GetComponent<Text>().text = ((int)sums.y).ToString();
                            shownCount++;
                        }
                        else
                        {
                            rowObjects[i].transform.Find("Panel").Find("Image2").gameObject.SetActive(false);
                        }

                        rowObjects[i].transform.Find("Panel").Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17 - shownCount * 2;
                        rowObjects[i].transform.Find("Panel").Find("Image2").Find("TextUse").GetComponent<Text>().fontSize = 17 - shownCount * 2;

                        // The caption is the month number from 1 to 12, without padding.
                        rowObjects[i].transform.Find("TextDate").GetComponent<Text>().text = rowDate.Month.ToString();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Removes either every entry (deleteAll true) or only those whose toggle is on. For each
    /// removed entry, the stored drive is deleted from TripDatabase before its view is destroyed.
    /// </summary>
    void DeleteSelected(bool deleteAll)
    {
        for (int i = 0; i < entries.Count; i++)
        {
            // The toggle's state is read from the entry's ViewRoot hierarchy under
            // "SceneHistory/Panel", so a view missing that path throws here.
            if (deleteAll || entries[i].ViewRoot.transform.Find("SceneHistory").Find("Panel").GetComponent<Toggle>().isOn)
            {
                // Drives are deleted by their START value, so the database is matched on that
                // field rather than on the list position.
                TripDatabase.DeleteDriveByStart(entries[i].StorageDrive.START);

                Destroy(entries[i].ViewRoot);
                // RemoveAt shifts later entries down, and decrementing i makes the next pass
                // re-examine the entry that now sits at the same index. Without it, the entry
                // after each removed one would be skipped.
                entries.RemoveAt(i);
                i -= 1;
            }
        }

        // The content height is set from the remaining entry count at 37 units per row, plus 2.
        // For example, 3 entries give 3 * 37 + 2 = 113.
        listContent.sizeDelta = new Vector2(listContent.sizeDelta.x, entries.Count * 37 + 2);
    }
}
