/*
 * Handles every button click in the history scene. It picks the action by the clicked button's
 * name, and by its parent's or grandparent's name where one name is shared. It closes the scene,
 * moves between the main, log, calendar and GPS detail panels, steps the chart's date by day,
 * week, month or year, and deletes trip logs. The handlers share state: currentPeriod and
 * currentMetric, one stored date per period (dayDate, weekDate, monthDate, yearDate), selectedDate
 * for the daily log, and the entries list with its selectedEntry. A chart redraw always passes the
 * date stored for currentPeriod to RenderMetric.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class SceneHistory : MonoBehaviour {
    /// <summary>
    /// Static accessor that returns the Instance2 field.
    /// </summary>
    static public global::SceneHistory GetInstance() {
        return Instance2;
    }
    /// <summary>
    /// Dialog callback that only deletes checked logs when the answer is accepted; a false answer
    /// does nothing.
    /// </summary>
    private void OnEditToggled(bool accepted) {
        if (accepted) {
            DeleteCheckedLogs(true);
        }
    }
    /// <summary>
    /// Name strings must match the scene objects exactly, and a name that matches no branch does
    /// nothing. ButtonBack and TextDeleteLog are told apart by their parent's name, ButtonLeft and
    /// ButtonRight by their grandparent's name.
    /// </summary>
    private void OnClick(Button button) {
        // Before unloading the scene asynchronously, video is paused if SceneMain reports the
        // previous play mode.
        if (button.name == "ButtonClose") {
            if (SceneMain.Instance().IsPrevPlayMode())
                SceneMain.Instance().PauseVideo();
            SceneManager.UnloadSceneAsync("SceneHistory");
        } else if (button.name == "ButtonBack") {
            if (button.transform.parent.name == "PanelMain") {
                if (SceneMain.Instance().IsPrevPlayMode())
                    SceneMain.Instance().PauseVideo();
                SceneManager.UnloadSceneAsync("SceneHistory");
            } else if (button.transform.parent.name == "PanelLog") {
                switch (currentPeriod) {
                    case ChartPeriod.Day:
                        RenderMetric(currentMetric, currentPeriod, dayDate);
                        break;
                    case ChartPeriod.Week:
                        RenderMetric(currentMetric, currentPeriod, weekDate);
                        break;
                    case ChartPeriod.Month:
                        RenderMetric(currentMetric, currentPeriod, monthDate);
                        break;
                    case ChartPeriod.Year:
                        RenderMetric(currentMetric, currentPeriod, yearDate);
                        break;
                }
                calendarPanel.gameObject.SetActive(false);
                dayPanel.gameObject.SetActive(true);
            } else if (button.transform.parent.name == "PanelGps") {
                detailPanel.gameObject.SetActive(false);
                calendarPanel.gameObject.SetActive(true);
            }
        } else if (button.name == "ButtonLeft") {
            // Inside the calendar, the arrows move the shown month one month back or forward from
            // referenceDate.
            if (button.transform.parent.parent.name == "PanelCal") {
                RenderCalendar(referenceDate.AddMonths(-1), false);
            } else {
                switch (currentPeriod) {
                    case ChartPeriod.Day:
                        dayDate = dayDate.AddDays(-1);
                        RenderMetric(currentMetric, currentPeriod, dayDate);
                        break;
                    case ChartPeriod.Week:
                        // After the 7-day step the date is snapped back to Sunday, because
                        // DayOfWeek counts Sunday as 0. For example, a Wednesday gives 3 and goes
                        // back three days. So weekDate stays on a week start even if it was not on
                        // one before.
                        weekDate = weekDate.AddDays(-7);
                        weekDate = weekDate.AddDays(-(int)weekDate.DayOfWeek);
                        RenderMetric(currentMetric, currentPeriod, weekDate);
                        break;
                    case ChartPeriod.Month:
                        // The month step also calls RebuildView before rendering, unlike the day,
                        // week and year steps.
                        monthDate = monthDate.AddMonths(-1);
                        RebuildView(currentMetric, currentPeriod, SummaryTexts);
                        RenderMetric(currentMetric, currentPeriod, monthDate);
                        break;
                    case ChartPeriod.Year:
                        yearDate = yearDate.AddYears(-1);
                        RenderMetric(currentMetric, currentPeriod, yearDate);
                        break;
                }
            }
        } else if (button.name == "ButtonRight") {
            if (button.transform.parent.parent.name == "PanelCal") {
                RenderCalendar(referenceDate.AddMonths(1), false);
            } else {
                switch (currentPeriod) {
                    case ChartPeriod.Day:
                        dayDate = dayDate.AddDays(1);
                        RenderMetric(currentMetric, currentPeriod, dayDate);
                        break;
                    case ChartPeriod.Week:
                        // Same Sunday snap as the backward week step, so the forward step also
                        // lands on a week start.
                        weekDate = weekDate.AddDays(7);
                        weekDate = weekDate.AddDays(-(int)weekDate.DayOfWeek);
                        RenderMetric(currentMetric, currentPeriod, weekDate);
                        break;
                    case ChartPeriod.Month:
                        monthDate = monthDate.AddMonths(1);
                        RebuildView(currentMetric, currentPeriod, SummaryTexts);
                        RenderMetric(currentMetric, currentPeriod, monthDate);
                        break;
                    case ChartPeriod.Year:
                        yearDate = yearDate.AddYears(1);
                        RenderMetric(currentMetric, currentPeriod, yearDate);
                        break;
                }
            }
        } else if (button.name == "ButtonPrevDay") {
            // The daily log steps through selectedDate, which is separate from the chart's
            // per-period dates.
            LoadDay(selectedDate.AddDays(-1), false);
        } else if (button.name == "ButtonNextDay") {
            LoadDay(selectedDate.AddDays(1), false);
        } else if (button.name == "ButtonPrevGps") {
            // Opens the detail for the stored entry; when it is null the button does nothing.
            if (WeekEntry != null)
                ShowTripDetail(WeekEntry);
        } else if (button.name == "ButtonNextGps") {
            if (MonthEntry != null)
                ShowTripDetail(MonthEntry);
        } else if (button.name == "ButtonTravelLog") {
            // Searches the current period for the first day that has recordings. targetDate ends
            // on that day, and found stays false when no day matches.
            bool found = false;
            DateTime targetDate = DateTime.Now;

            switch (currentPeriod) {
                case ChartPeriod.Day:
                    found = HasRecordingsOnDay(dayDate);
                    if (found)
                        targetDate = dayDate;
                    break;
                case ChartPeriod.Week:
                    // Scans seven consecutive days starting at weekDate.
                    for (int i = 0; i < 7; i++) {
                        targetDate = weekDate.AddDays(i);
                        found = HasRecordingsOnDay(targetDate);
                        if (found)
                            break;
                    }
                    break;
                case ChartPeriod.Month:
                    // Scans as many days as the month has, starting at monthDate, for example 30
                    // days for April.
                    int daysInMonth = DateTime.DaysInMonth(monthDate.Year, monthDate.Month);
                    for (int i = 0; i < daysInMonth; i++) {
                        targetDate = monthDate.AddDays(i);
                        found = HasRecordingsOnDay(targetDate);
                        if (found)
                            break;
                    }
                    break;
                case ChartPeriod.Year:
                    // The bound of 366 covers a leap year. In a 365-day year the 366th step falls
                    // in the next year, and the year check ends the loop.
                    for (int i = 0; i < 366; i++) {
                        targetDate = yearDate.AddDays(i);
                        if (targetDate.Year != yearDate.Year)
                            break;
                        found = HasRecordingsOnDay(targetDate);
                        if (found)
                            break;
                    }
                    break;
            }
            // On success the day panel is swapped for the calendar panel and that day is loaded.
            // Otherwise an Ok message says the period has no driving data.
            if (found) {
                dayPanel.gameObject.SetActive(false);
                calendarPanel.gameObject.SetActive(true);
                LoadDay(targetDate, true);
            } else {
                SceneMsg.Open(MessageButtons.Ok, TextTranslator.TranslateEscapedNewline("해당 기간에는 주행 데이터가 없습니다."), string.Empty, null);
            }
        } else if (button.name == "TextSelect") {
            // Entering selection mode hides frontPanel and shows FileRect.
            frontPanel.gameObject.SetActive(false);
            FileRect.gameObject.SetActive(true);
            SetSelectionMode(true);
        } else if (button.name == "TextSelectAllLog") {
            SearchBar.gameObject.SetActive(false);
            ActionBar.gameObject.SetActive(true);
            // Every row's checkbox is reached by the path ButtonLog/ToggleCheck under its
            // ViewRoot, so each row prefab must keep that hierarchy.
            for (int i = 0; i < entries.Count; i++)
                entries[i].ViewRoot.transform.Find("ButtonLog").Find("ToggleCheck").GetComponent<Toggle>().isOn = true;
        } else if (button.name == "TextUnselectLog") {
            SearchBar.gameObject.SetActive(true);
            ActionBar.gameObject.SetActive(false);
            for (int i = 0; i < entries.Count; i++)
                entries[i].ViewRoot.transform.Find("ButtonLog").Find("ToggleCheck").GetComponent<Toggle>().isOn = false;
        } else if (button.name == "TextDeleteLog") {
            // The edit panel deletes the checked logs; the GPS panel deletes only selectedEntry.
            if (button.transform.parent.name == "PanelEdit") {
                DeleteCheckedLogs(false);
            } else if (button.transform.parent.name == "PanelGps") {
                for (int i = 0; i < entries.Count; i++) {
                    if (entries[i] == selectedEntry) {
                        // The trip is deleted from TripDatabase by its START value, its row is
                        // destroyed and it is dropped from the list. The loop breaks right after,
                        // so only the first match is removed.
                        TripDatabase.DeleteDriveByStart(entries[i].StorageDrive.START);
                        GameObject.Destroy(entries[i].ViewRoot);
                        entries.RemoveAt(i--);
                        break;
                    }
                }
                // The list content height is 83 per row plus 8; for example, three rows give 257.
                listContent.sizeDelta = new Vector2(listContent.sizeDelta.x, entries.Count * 83 + 8);
                // After the confirmation is dismissed, ShowMainPanel runs as the callback.
                SceneMsg.Open(MessageButtons.Ok, TextTranslator.TranslateEscapedNewline("로그를 삭제했습니다."), string.Empty, ShowMainPanel);
            }
        } else if (button.name == "TextDeleteAllLog") {
            // Asks a yes/no question about deleting all records for the date. OnDeleteAllRequested
            // receives the answer.
            SceneMsg.Open(MessageButtons.YesNo, TextTranslator.TranslateEscapedNewline("해당 날짜의 기록을 전부 삭제하시겠습니까?"), string.Empty, OnDeleteAllRequested);
        } else if (button.name == "TextCancelLog") {
            // Leaving selection mode reverses the TextSelect branch.
            frontPanel.gameObject.SetActive(true);
            FileRect.gameObject.SetActive(false);
            SetSelectionMode(false);
        } else if (button.name == "ButtonLog") {
            for (int i = 0; i < entries.Count; i++) {
                // Finds the clicked row by comparing the button's parent GameObject with each
                // entry's ViewRoot.
                if (entries[i].ViewRoot == button.transform.parent.gameObject) {
                    ShowTripDetail(entries[i]);
                    break;
                }
            }
        } else if (button.name == "TextDay" || button.name == "TextWeek" || button.name == "TextMonth" || button.name == "TextYear") {
            switch (currentPeriod) {
                case ChartPeriod.Day:
                    RenderCalendar(dayDate, true);
                    break;
                case ChartPeriod.Week:
                    RenderCalendar(weekDate, true);
                    break;
                case ChartPeriod.Month:
                    RenderCalendar(monthDate, true);
                    break;
                case ChartPeriod.Year:
                    RenderCalendar(yearDate, true);
                    break;
            }
        } else if (button.name == "TextDate" && calendarPanel.gameObject.activeSelf) {
            RenderCalendar(selectedDate, true);
        } else if (button.name == "PanelCal") {
            button.gameObject.SetActive(false);
        } else if (button.name == "ButtonUnitKm" || button.name == "ButtonUnitMile") {
            if (button.name == "ButtonUnitKm") {
                DetailPanel.gameObject.SetActive(false);
                AudioOutputRect.gameObject.SetActive(true);
            } else if (button.name == "ButtonUnitMile") {
                DetailPanel.gameObject.SetActive(true);
                AudioOutputRect.gameObject.SetActive(false);
            }
            RebuildView(currentMetric, currentPeriod, SummaryTexts);
            switch (currentPeriod) {
                case ChartPeriod.Day:
                    RenderMetric(currentMetric, currentPeriod, dayDate);
                    break;
                case ChartPeriod.Week:
                    RenderMetric(currentMetric, currentPeriod, weekDate);
                    break;
                case ChartPeriod.Month:
                    RenderMetric(currentMetric, currentPeriod, monthDate);
                    break;
                case ChartPeriod.Year:
                    RenderMetric(currentMetric, currentPeriod, yearDate);
                    break;
            }
        }
    }
    private void HandleTextInput(string text) {
    }
    /// <summary>
    /// Sends each metric to its own renderer with the same period and date. A metric value not
    /// listed here draws nothing.
    /// </summary>
    private void LoadMetric(ChartMetric metric, ChartPeriod period, DateTime date) {
        switch (metric) {
            case ChartMetric.TripTime:
                RenderChart(period, date);
                break;
            case ChartMetric.Mileage:
                RefreshRows(period, date);
                break;
            case ChartMetric.Speed:
                UpdateSpeedChart(period, date);
                break;
            case ChartMetric.Event:
                RefreshView(period, date);
                break;
        }
    }
}
