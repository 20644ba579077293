/*
 * Fills four summary text fields with totals for a chosen period and draws a month calendar of day
 * toggles. RefreshSummary2 works out an end date for the period, then runs the same four
 * TripDatabase queries from selectDate to that end and writes translated labels beside each
 * figure. For Month and Year, the length of the range comes from rowObjects.Count, so the row list
 * must already be built before the call. RenderCalendar stores referenceDate, and optionally
 * selectedDate2, then compares the two to decide which day cell to highlight.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneHistory : MonoBehaviour {
    /// <summary>
    /// Each case differs only in how far past selectDate the range ends and in how durations are
    /// scaled. A ChartPeriod value with no case leaves SummaryTexts as they were.
    /// </summary>
    private void RefreshSummary2(ChartPeriod type, DateTime selectDate)
    {
        // These defaults are overwritten in every handled case and are never read otherwise.
        long recordSize = 0;
        long parkingSize = 0;
        long videoSize = 0;
        Vector2 eventCount = Vector2.zero;
        Vector2 speed = Vector2.zero;

        switch (type)
        {
            case ChartPeriod.Day: {
                    var startDate = selectDate;
                    videoSize = TripDatabase.SumTypeOneDistance(startDate, startDate.AddDays(1));
                    // Every formatter call passes the same DetailPanel active flag, so all four
                    // fields follow one display setting.
                    SummaryTexts[0].text = string.Format("{0} ({1})", AppUtilities.FormatDistanceKmMiles(videoSize, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("이동거리"));

                    recordSize = TripDatabase.SumDurationOfKindLocal(startDate, startDate.AddDays(1), RecordKind.All);
                    parkingSize = TripDatabase.SumDurationOfKindLocal(startDate, startDate.AddDays(1), RecordKind.Park);
                    // The Min label means durations are in seconds. Integer division truncates
                    // here, so 119 seconds shows as 1 Min.
                    SummaryTexts[1].text = string.Format("{0} Min ({1})\n{2} Min ({3})", recordSize / 60, TextTranslator.TranslateEscapedNewline("상시녹화 시간"), parkingSize / 60, TextTranslator.TranslateEscapedNewline("주차녹화 시간"));

                    // The x component holds the count for the first event label and y the count
                    // for the second. Both are floats in a Vector2.
                    eventCount = TripDatabase.SumEventsTypeOneTwo(startDate, startDate.AddDays(1));
                    SummaryTexts[2].text = string.Format("{0} ({1})\n{2} ({3})", eventCount.x, TextTranslator.TranslateEscapedNewline("상시 충격 이벤트"), eventCount.y, TextTranslator.TranslateEscapedNewline("주차 충격 이벤트"));

                    speed = TripDatabase.GetAverageSpeedStats(startDate, startDate.AddDays(1));
                    // speed.x goes with the first speed label and speed.y with the second,
                    // matching the order in which GetAverageSpeedStats packs them.
                    SummaryTexts[3].text = string.Format("{0:F2} ({1})\n{2:F2} ({3})",
                            AppUtilities.FormatSpeedUnitLabel(speed.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("최고 속도"),
                            AppUtilities.FormatSpeedUnitLabel(speed.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("평균 속도"));
                    break;
                }

            case ChartPeriod.Week: {
                    var startDate = selectDate;
                    videoSize = TripDatabase.SumTypeOneDistance(startDate, startDate.AddDays(7));
                    SummaryTexts[0].text = string.Format("{0} ({1})", AppUtilities.FormatDistanceKmMiles(videoSize, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("이동거리"));

                    recordSize = TripDatabase.SumDurationOfKindLocal(startDate, startDate.AddDays(7), RecordKind.All);
                    parkingSize = TripDatabase.SumDurationOfKindLocal(startDate, startDate.AddDays(7), RecordKind.Park);
                    // Unlike the Day case, this divides by a float, so minutes keep their
                    // fraction: 90 seconds shows as 1.5 Min.
                    SummaryTexts[1].text = string.Format("{0} Min ({1})\n{2} Min({3})", (recordSize / 60f), TextTranslator.TranslateEscapedNewline("상시녹화 시간"), (parkingSize / 60f), TextTranslator.TranslateEscapedNewline("주차녹화 시간"));

                    eventCount = TripDatabase.SumEventsTypeOneTwo(startDate, startDate.AddDays(7));
                    SummaryTexts[2].text = string.Format("{0} ({1})\n{2} ({3})", eventCount.x, TextTranslator.TranslateEscapedNewline("상시 충격 이벤트"), eventCount.y, TextTranslator.TranslateEscapedNewline("주차 충격 이벤트"));

                    speed = TripDatabase.GetAverageSpeedStats(startDate, startDate.AddDays(7));
                    SummaryTexts[3].text = string.Format("{0} ({1})\n{2} ({3})",
                            AppUtilities.FormatSpeedUnitLabel(speed.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("최고 속도"),
                            AppUtilities.FormatSpeedUnitLabel(speed.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("평균 속도"));
                    break;
                }

            case ChartPeriod.Month: {
                    var startDate = selectDate;
                    // The range spans one day per row, so 30 rows cover selectDate to selectDate
                    // plus 30 days.
                    videoSize = TripDatabase.SumTypeOneDistance(startDate, startDate.AddDays(rowObjects.Count));
                    SummaryTexts[0].text = string.Format("{0} ({1})", AppUtilities.FormatDistanceKmMiles(videoSize, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("이동거리"));

                    recordSize = TripDatabase.SumDurationOfKindLocal(startDate, startDate.AddDays(rowObjects.Count), RecordKind.All);
                    parkingSize = TripDatabase.SumDurationOfKindLocal(startDate, startDate.AddDays(rowObjects.Count), RecordKind.Park);
                    // Seconds are converted to hours and rounded to one decimal: 5400 seconds
                    // gives "1.5".
                    SummaryTexts[1].text = string.Format("{0} Hour ({1})\n{2} Hour({3})", (recordSize / 60f / 60f).ToString("F1"), TextTranslator.TranslateEscapedNewline("상시녹화 시간"), (parkingSize / 60f / 60f).ToString("F1"), TextTranslator.TranslateEscapedNewline("주차녹화 시간"));

                    eventCount = TripDatabase.SumEventsTypeOneTwo(startDate, startDate.AddDays(rowObjects.Count));
                    SummaryTexts[2].text = string.Format("{0} ({1})\n{2} ({3})", eventCount.x, TextTranslator.TranslateEscapedNewline("상시 충격 이벤트"), eventCount.y, TextTranslator.TranslateEscapedNewline("주차 충격 이벤트"));

                    speed = TripDatabase.GetAverageSpeedStats(startDate, startDate.AddDays(rowObjects.Count));
                    SummaryTexts[3].text = string.Format("{0} ({1})\n{2} ({3})", AppUtilities.FormatSpeedUnitLabel(speed.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("최고 속도"), 
                            AppUtilities.FormatSpeedUnitLabel(speed.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("평균 속도"));
                    break;
                }

            case ChartPeriod.Year: {
                    var startDate = selectDate;
                    // Here each row is a month, so 12 rows reach twelve months past selectDate.
                    videoSize = TripDatabase.SumTypeOneDistance(startDate, startDate.AddMonths(rowObjects.Count));
                    SummaryTexts[0].text = string.Format("{0} ({1})", AppUtilities.FormatDistanceKmMiles(videoSize, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("이동거리"));

                    recordSize = TripDatabase.SumDurationOfKindLocal(startDate, startDate.AddMonths(rowObjects.Count), RecordKind.All);
                    parkingSize = TripDatabase.SumDurationOfKindLocal(startDate, startDate.AddMonths(rowObjects.Count), RecordKind.Park);
                    SummaryTexts[1].text = string.Format("{0} Hour ({1})\n{2} Hour({3})", (recordSize / 60f / 60f).ToString("F1"), TextTranslator.TranslateEscapedNewline("상시녹화 시간"), (parkingSize / 60f / 60f).ToString("F1"), TextTranslator.TranslateEscapedNewline("주차녹화 시간"));

                    eventCount = TripDatabase.SumEventsTypeOneTwo(startDate, startDate.AddMonths(rowObjects.Count));
                    SummaryTexts[2].text = string.Format("{0} ({1})\n{2} ({3})", eventCount.x, TextTranslator.TranslateEscapedNewline("상시 충격 이벤트"), eventCount.y, TextTranslator.TranslateEscapedNewline("주차 충격 이벤트"));

                    speed = TripDatabase.GetAverageSpeedStats(startDate, startDate.AddMonths(rowObjects.Count));
                    SummaryTexts[3].text = string.Format("{0} ({1})\n{2} ({3})", AppUtilities.FormatSpeedUnitLabel(speed.x, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("최고 속도"),
                            AppUtilities.FormatSpeedUnitLabel(speed.y, DetailPanel.gameObject.activeSelf), TextTranslator.TranslateEscapedNewline("평균 속도"));
                    break;
                }
        }
    }

    /// <summary>
    /// The grid is laid out in columns indexed by DayOfWeek, starting at Sunday, with dayToggles
    /// read row by row. selectDay controls whether displayDate also becomes the highlighted
    /// selection.
    /// </summary>
    void RenderCalendar(DateTime displayDate, bool selectDay = false)
    {
        referenceDate = displayDate;
        // Without selectDay, the earlier selection is kept and is highlighted only when it falls
        // in the month being shown.
        if (selectDay) selectedDate2 = displayDate;

        DateTime startOfMonth = new DateTime(displayDate.Year, displayDate.Month, 1);
        // DayOfWeek counts Sunday as 0, so this is the index of the first cell. For a month that
        // begins on a Wednesday, day 1 goes into cell 3.
        int dayOfMonth = (int)startOfMonth.DayOfWeek;
        int daysInMonth = DateTime.DaysInMonth(displayDate.Year, displayDate.Month);

        // The search includes inactive children, so the title is found even while the panel is
        // hidden. The title is the two-digit month, a slash, then the year, as in "03/" followed
        // by the year.
        RectTransform[] titles = calendarPanel2.GetComponentsInChildren<RectTransform>(true);
        for (int i = 0; i < titles.Length; i++)
            if (titles[i].name == "TextCal") titles[i].GetComponent<Text>().text = displayDate.Month.ToString("D2") + "/" + displayDate.Year;

        // Every cell is cleared first, so numbers and highlights from the previous month don't
        // carry over into leading or trailing cells.
        for (int i = 0; i < dayToggles.Length; i++)
        {
            dayToggles[i].transform.Find("Label").GetComponent<Text>().text = string.Empty;
            dayToggles[i].transform.Find("Label").GetComponent<Text>().color = Color.black;
            // In Unity, assigning isOn raises the toggle's onValueChanged, so any listeners run
            // during this reset.
            dayToggles[i].isOn = false;
        }

        // i walks cells from the offset, while j is the day number. Because j is incremented
        // before it is used, the first filled cell gets 1. Cells after daysInMonth stay blank.
        for (int i = dayOfMonth, j = 0; i < dayToggles.Length; i++)
        {
            j++;
            if (j <= daysInMonth)
            {
                dayToggles[i].transform.Find("Label").GetComponent<Text>().text = j.ToString();
                // The year, month and day are compared field by field, so the time of day in
                // either date has no effect on the match.
                if (selectedDate2.Year == referenceDate.Year && selectedDate2.Month == referenceDate.Month && selectedDate2.Day == j)
                {
                    dayToggles[i].transform.Find("Label").GetComponent<Text>().color = Color.white;
                    // The highlighted cell gets a white label and is switched on. This also raises
                    // onValueChanged.
                    dayToggles[i].isOn = true;
                }
            }
        }

        // The panel is shown only after every cell is filled in.
        calendarPanel2.gameObject.SetActive(true);
    }
}
