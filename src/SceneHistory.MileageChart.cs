/*
 * Draws a bar chart of distance for one of four periods into existing row objects. Each branch
 * sums distance per day or per month through TripDatabase and converts it with AppUtilities, then
 * takes the largest value to build the vertical scale. That maximum is rounded by
 * RoundToStepBucket and split into five steps for the axis labels. The rows are then walked a
 * second time to size each bar, show or hide it, and write its value and date label. The period's
 * header text goes into headerRects 0 to 3 for day, week, month and year, so rowObjects,
 * axisLabels and headerRects must be filled before the call.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class SceneHistory : MonoBehaviour
{
    /// <summary>
    /// Fills every entry of rowObjects for the given period starting from startDate. The four
    /// branches repeat one pattern and differ only in how a row's date range and labels are
    /// derived, so a change to scaling or bar layout has to be made in all four.
    /// </summary>
    private void RenderMileageChart(ChartPeriod period, DateTime startDate)
    {
        // Indexed by (int)DayOfWeek in the week branch, so the order must follow that enum, which
        // starts at Sunday with index 0.
        string[] dayNames = new string[]
        {
            "일요일",
            "월요일",
            "화요일",
            "수요일",
            "목요일",
            "금요일",
            "토요일"
        };
        // Starts at zero, so the scale never goes below zero even if every row sums to nothing.
        long maxDistance = 0;
        switch (period)
        {

            case ChartPeriod.Day:
                {
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // Centres the window on startDate: with 7 rows the offset is -3, so rows
                        // cover startDate-3 through startDate+3. With an even count, integer
                        // division puts one more row after startDate than before it.
                        DateTime day = startDate.AddDays(-rowObjects.Count / 2).AddDays(i);
                        // Each row queries the range from midnight of its day to the next day. The
                        // same query is repeated in the second pass, so the database is read twice
                        // per row.
                        long distance = TripDatabase.SumTypeOneDistance(day, day.AddDays(1.0));
                        // The conversion depends on whether DetailPanel is active at call time.
                        // The cast to long drops the fraction, and the bar pass converts the same
                        // way, so the maximum and the bars stay on one scale.
                        distance = (long)AppUtilities.ConvertMilesToKm(distance, DetailPanel.gameObject.activeSelf);
                        if (maxDistance < distance)
                        {
                            maxDistance = distance;
                        }
                    }
                    // Rounds the raw maximum to a bucket chosen by AppUtilities, which becomes the
                    // chart's top value rather than the largest row itself.
                    maxDistance = AppUtilities.RoundToStepBucket(maxDistance);
                    // One axis step is a fifth of the rounded top, using integer division. For
                    // example, a top of 500 gives a step of 100.
                    long step = maxDistance / 5L;
                    for (int labelIndex = 0; labelIndex < axisLabels.Length; labelIndex++)
                    {
                        // Label i shows (i+1)/5 of the top, multiplying before dividing to limit
                        // truncation. With a top of 500 and five labels, they read 100, 200, 300,
                        // 400 and 500.
                        axisLabels[labelIndex].text = (maxDistance * (long)(labelIndex + 1) / 5L).ToString();
                    }
                    // The day header is built from the dayDate field, not from startDate, as
                    // DD/MM/YYYY. "D2" only pads to at least two digits, so a four-digit year
                    // prints in full.
                    headerRects[0].Find("TextDay").GetComponent<Text>().text = string.Concat(new string[]
            {
                    dayDate.Day.ToString("D2"),
                    "/",
                    dayDate.Month.ToString("D2"),
                    "/",
                    dayDate.Year.ToString("D2")
            });
                    // The second pass must run after the scale is known, because each bar's height
                    // is relative to step.
                    for (int rowIndex = 0; rowIndex < rowObjects.Count; rowIndex++)
                    {
                        DateTime rowDay = startDate.AddDays(-rowObjects.Count / 2).AddDays(rowIndex);
                        long rowDistance = TripDatabase.SumTypeOneDistance(rowDay, rowDay.AddDays(1.0));
                        rowDistance = (long)AppUtilities.ConvertMilesToKm(rowDistance, DetailPanel.gameObject.activeSelf);
                        RectTransform bar = rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                        // A distance of one step is 89 units tall, so a row at the rounded top
                        // gets 5 × 89 = 445. For example, with step 100 and a distance of 250, the
                        // height is 250*89/100 = 222 after integer division. Only the height
                        // changes; the width is kept.
                        bar.sizeDelta = new Vector2(bar.sizeDelta.x, (float)(rowDistance * 89L / step));
                        // Rows with no distance hide the bar object entirely, so a zero-height bar
                        // and its label are not drawn.
                        if (rowDistance > 0L)
                        {
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)rowDistance).ToString();
                        }
                        else
                        {
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false);
                        }
                        // The font size is reset on every row, including hidden ones, so a row
                        // that later becomes visible already has the same size.
                        rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17;
                        // The day view labels each row with the day of the month only, e.g. "7".
                        rowObjects[rowIndex].transform.Find("TextDate").GetComponent<Text>().text = rowDay.Day.ToString();
                    }
                    break;
                }
            case ChartPeriod.Week:
                {
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // Unlike the day view, the week rows start at startDate and run forward
                        // with no centring.
                        DateTime day = startDate.AddDays(i);
                        long distance = TripDatabase.SumTypeOneDistance(day, day.AddDays(1.0));
                        distance = (long)AppUtilities.ConvertMilesToKm(distance, DetailPanel.gameObject.activeSelf);
                        if (maxDistance < distance)
                        {
                            maxDistance = distance;
                        }
                    }
                    maxDistance = AppUtilities.RoundToStepBucket(maxDistance);
                    long step = maxDistance / 5L;
                    for (int labelIndex = 0; labelIndex < axisLabels.Length; labelIndex++)
                    {
                        axisLabels[labelIndex].text = (maxDistance * (long)(labelIndex + 1) / 5L).ToString();
                    }
                    // Steps back to the Sunday on or before startDate, since Sunday is DayOfWeek
                    // 0. The header then spans that Sunday through the following Saturday. The
                    // rows themselves still begin at startDate.
                    DateTime weekStart = startDate.AddDays(-(int)startDate.DayOfWeek);
                    DateTime weekEnd = weekStart.AddDays(6.0);
                    // Built from objects, so the years print in full without padding, e.g.
                    // "03/03/2024 ~ 09/03/2024" in DD/MM/YYYY order.
                    headerRects[1].Find("TextWeek").GetComponent<Text>().text = string.Concat(new object[]
            {
                    weekStart.Day.ToString("D2"),
                    "/",
                    weekStart.Month.ToString("D2"),
                    "/",
                    weekStart.Year,
                    " ~ ",
                    weekEnd.Day.ToString("D2"),
                    "/",
                    weekEnd.Month.ToString("D2"),
                    "/",
                    weekEnd.Year
            });
                    for (int rowIndex = 0; rowIndex < rowObjects.Count; rowIndex++)
                    {
                        DateTime rowDay = startDate.AddDays(rowIndex);
                        long rowDistance = TripDatabase.SumTypeOneDistance(rowDay, rowDay.AddDays(1.0));
                        rowDistance = (long)AppUtilities.ConvertMilesToKm(rowDistance, DetailPanel.gameObject.activeSelf);
                        RectTransform bar = rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                        bar.sizeDelta = new Vector2(bar.sizeDelta.x, (float)(rowDistance * 89L / step));
                        if (rowDistance > 0L)
                        {
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)rowDistance).ToString();
                        }
                        else
                        {
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false);
                        }
                        rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17;
                        // Shows the day number followed by the weekday name from dayNames in
                        // parentheses. The name is passed through
                        // TextTranslator.TranslateEscapedNewline before display.
                        rowObjects[rowIndex].transform.Find("TextDate").GetComponent<Text>().text = string.Concat(new object[]
                {
                        rowDay.Day,
                        " (",
                        TextTranslator.TranslateEscapedNewline(dayNames[(int)rowDay.DayOfWeek]),
                        ")"
                });
                    }
                    break;
                }
            case ChartPeriod.Month:
                {
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // The month view has one row per day from startDate, and the number of
                        // rows is set by rowObjects.Count.
                        DateTime day = startDate.AddDays(i);
                        long distance = TripDatabase.SumTypeOneDistance(day, day.AddDays(1.0));
                        distance = (long)AppUtilities.ConvertMilesToKm(distance, DetailPanel.gameObject.activeSelf);
                        if (maxDistance < distance)
                        {
                            maxDistance = distance;
                        }
                    }
                    maxDistance = AppUtilities.RoundToStepBucket(maxDistance);
                    long step = maxDistance / 5L;
                    for (int labelIndex = 0; labelIndex < axisLabels.Length; labelIndex++)
                    {
                        axisLabels[labelIndex].text = (maxDistance * (long)(labelIndex + 1) / 5L).ToString();
                    }
                    // The header shows MM/YYYY taken from startDate.
                    headerRects[2].Find("TextMonth").GetComponent<Text>().text = string.Concat(startDate.Month.ToString("D2"), "/", startDate.Year.ToString("D2"));
                    for (int rowIndex = 0; rowIndex < rowObjects.Count; rowIndex++)
                    {
                        DateTime rowDay = startDate.AddDays(rowIndex);
                        long rowDistance = TripDatabase.SumTypeOneDistance(rowDay, rowDay.AddDays(1.0));
                        rowDistance = (long)AppUtilities.ConvertMilesToKm(rowDistance, DetailPanel.gameObject.activeSelf);
                        RectTransform bar = rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                        bar.sizeDelta = new Vector2(bar.sizeDelta.x, (float)(rowDistance * 89L / step));
                        if (rowDistance > 0L)
                        {
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)rowDistance).ToString();
                        }
                        else
                        {
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false);
                        }
                        rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17;
                        rowObjects[rowIndex].transform.Find("TextDate").GetComponent<Text>().text = rowDay.Day.ToString();
                    }
                    break;
                }
            case ChartPeriod.Year:
                {
                    for (int i = 0; i < rowObjects.Count; i++)
                    {
                        // In the year view each row is a calendar month counted from startDate.
                        // Each query spans from that date to the same day one month later, so the
                        // range is still half-open.
                        DateTime month = startDate.AddMonths(i);
                        long distance = TripDatabase.SumTypeOneDistance(month, month.AddMonths(1));
                        distance = (long)AppUtilities.ConvertMilesToKm(distance, DetailPanel.gameObject.activeSelf);
                        if (maxDistance < distance)
                        {
                            maxDistance = distance;
                        }
                    }
                    maxDistance = AppUtilities.RoundToStepBucket(maxDistance);
                    long step = maxDistance / 5L;
                    for (int labelIndex = 0; labelIndex < axisLabels.Length; labelIndex++)
                    {
                        axisLabels[labelIndex].text = (maxDistance * (long)(labelIndex + 1) / 5L).ToString();
                    }
                    // The year header is just startDate's year.
                    headerRects[3].Find("TextYear").GetComponent<Text>().text = startDate.Year.ToString();
                    for (int rowIndex = 0; rowIndex < rowObjects.Count; rowIndex++)
                    {
                        DateTime rowMonth = startDate.AddMonths(rowIndex);
                        long rowDistance = TripDatabase.SumTypeOneDistance(rowMonth, rowMonth.AddMonths(1));
                        rowDistance = (long)AppUtilities.ConvertMilesToKm(rowDistance, DetailPanel.gameObject.activeSelf);
                        RectTransform bar = rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").GetComponent<RectTransform>();
                        bar.sizeDelta = new Vector2(bar.sizeDelta.x, (float)(rowDistance * 89L / step));
                        if (rowDistance > 0L)
                        {
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(true);
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().text = ((int)rowDistance).ToString();
                        }
                        else
                        {
                            rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").gameObject.SetActive(false);
                        }
                        rowObjects[rowIndex].transform.Find("Panel").transform.Find("Image1").Find("TextUse").GetComponent<Text>().fontSize = 17;
                        // Year rows are labelled with the month number 1 to 12 rather than a day.
                        rowObjects[rowIndex].transform.Find("TextDate").GetComponent<Text>().text = rowMonth.Month.ToString();
                    }
                    break;
                }
        }
    }
}
