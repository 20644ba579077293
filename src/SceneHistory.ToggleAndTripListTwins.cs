/*
 * Reacts to toggle changes that choose a chart period, a chart metric, a month or a day, and
 * rebuilds a scrolling list of drive rows for a date. Each chart branch recolors the labels of its
 * toggle group, highlights the chosen toggle and stores the new period, metric or date. It then
 * calls RebuildView before one of the loaders (LoadMetric, ShowMetricForPeriod, DispatchStatistic
 * or RenderMetric) with currentMetric, currentPeriod and the date kept for that period. Those
 * fields are shared, so a later metric toggle reuses the date picked under each period. The list
 * builder clones a template row once per drive and records each clone in entries so the next
 * rebuild can destroy it.
 */
using System;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class SceneHistory : MonoBehaviour
{

    /// <summary>
    /// Handles any toggle in these groups. The first block runs only when the toggle is on and
    /// matches names exactly, and only the first matching branch runs. The day-cell block further
    /// down matches by substring and runs on both on and off events.
    /// </summary>
    void OnPeriodToggled(Toggle toggle)
    {
        if (toggle.isOn)
        {
            if (toggle.name == "(")
            {
                // Every label in dayToggles2 is reset to the unselected color before the pressed
                // toggle's own label is highlighted.
                for (int i = 0; i < dayToggles2.Length; i++)
                {
                    dayToggles2[i].transform.Find("ToggleOff").GetComponent<Text>().color = new Color32(168, 8, 59, 4);
                }
                toggle.transform.Find("TextUse").GetComponent<Text>().color = new Color32(99, 141, 78, 101);
                // currentPeriod is stored rather than only passed on, because the metric branches
                // below switch on it to choose both the stored date and the loader.
                currentPeriod = ChartPeriod.Day;
                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                LoadMetric(currentMetric, currentPeriod, dayDate);
            }
            else if (toggle.name == "/yts")
            {
                for (int i = 1; i < dayToggles2.Length; i++)
                {
                    dayToggles2[i].transform.Find("4000").GetComponent<Text>().color = new Color32(186, 103, 152, 99);
                }
                toggle.transform.Find(".mp3").GetComponent<Text>().color = new Color32(10, 151, BlueChannel, 189);
                // Moves weekDate back to the Sunday that starts its week, because DayOfWeek counts
                // Sunday as 0. A Wednesday (3) steps back 3 days, and a Sunday stays unchanged.
                weekDate = weekDate.AddDays(-(int)weekDate.DayOfWeek);
                currentPeriod = ChartPeriod.Week;
                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                DispatchStatistic(currentMetric, currentPeriod, weekDate);
            }
            else if (toggle.name == "InputPath")
            {
                for (int i = 1; i < dayToggles2.Length; i++)
                {
                    dayToggles2[i].transform.Find("Image2").GetComponent<Text>().color = new Color32(158, 96, 50, 155);
                }
                toggle.transform.Find("TextUse").GetComponent<Text>().color = new Color32(65, 214, 82, 38);
                // Keeps the year and month but moves monthDate to day 1 at 01:00:01, so the month
                // view always starts from the first of the month.
                monthDate = new DateTime(monthDate.Year, monthDate.Month, 1, 1, 0, 1);
                currentPeriod = ChartPeriod.Month;
                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                LoadMetric(currentMetric, currentPeriod, monthDate);
            }
            else if (toggle.name == "ToggleCheck")
            {
                for (int i = 1; i < dayToggles2.Length; i++)
                {
                    dayToggles2[i].transform.Find("/v/").GetComponent<Text>().color = new Color32(196, 166, 124, 205);
                }
                toggle.transform.Find("/").GetComponent<Text>().color = new Color32(98, 231, 22, 73);
                // Keeps only the year of yearDate and sets it to January 1 at 01:01:01.
                yearDate = new DateTime(yearDate.Year, 1, 1, 1, 1, 1);
                currentPeriod = ChartPeriod.Year;
                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                ShowMetricForPeriod(currentMetric, currentPeriod, yearDate);
            }
            else if (toggle.name == "ButtonPrint")
            {
                for (int i = 1; i < ItemToggles.Length; i++)
                {
                    ItemToggles[i].transform.Find("Label")
                      .GetComponent<Text>().color = new Color32(105, 224, 120, 171);
                }
                toggle.transform.Find("http")
                  .GetComponent<Text>().color = new Color32(57, 213, 97, 45);
                // The metric branches leave the period alone and reload with the date stored for
                // the current period. A switch with no default means an unlisted period value gets
                // RebuildView but no loader call.
                currentMetric = ChartMetric.Mileage;
                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                switch (currentPeriod)
                {
                    case ChartPeriod.Day:
                        LoadMetric(currentMetric, currentPeriod, dayDate);
                        break;
                    case ChartPeriod.Week:
                        ShowMetricForPeriod(currentMetric, currentPeriod, weekDate);
                        break;
                    case ChartPeriod.Month:
                        LoadMetric(currentMetric, currentPeriod, monthDate);
                        break;
                    case ChartPeriod.Year:
                        DispatchStatistic(currentMetric, currentPeriod, yearDate);
                        break;
                }
            }
            else if (toggle.name == "ButtonPrev")
            {
                for (int i = 1; i < ItemToggles.Length; i++)
                {
                    ItemToggles[i].transform.Find("Image2")
                      .GetComponent<Text>().color = new Color32(134, 182, 242, 30);
                }
                toggle.transform.Find("pdf")
                  .GetComponent<Text>().color = new Color32(133, 112, 148, 151);
                // This branch also sets Mileage, but it maps periods to loaders differently from
                // the branch above.
                currentMetric = ChartMetric.Mileage;
                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                switch (currentPeriod)
                {
                    case ChartPeriod.Day:
                        ShowMetricForPeriod(currentMetric, currentPeriod, dayDate);
                        break;
                    case ChartPeriod.Week:
                        DispatchStatistic(currentMetric, currentPeriod, weekDate);
                        break;
                    case ChartPeriod.Month:
                        DispatchStatistic(currentMetric, currentPeriod, monthDate);
                        break;
                    case ChartPeriod.Year:
                        DispatchStatistic(currentMetric, currentPeriod, yearDate);
                        break;
                }
            }
            else if (toggle.name == "Chokurdakh")
            {
                for (int t = 0; t < ItemToggles.Length; t++)
                {
                    ItemToggles[t].transform.Find("--vout")
                      .GetComponent<Text>().color = new Color32(39, 76, 162, 120);
                }
                toggle.transform.Find("Label")
                  .GetComponent<Text>().color = new Color32(68, 252, 177, 195);
                // Battery selection follows the same pattern: keep the period, rebuild, then load
                // the stored date for that period.
                currentMetric = ChartMetric.Battery;
                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                switch (currentPeriod)
                {
                    case ChartPeriod.Day:
                        ShowMetricForPeriod(currentMetric, currentPeriod, dayDate);
                        break;
                    case ChartPeriod.Week:
                        ShowMetricForPeriod(currentMetric, currentPeriod, weekDate);
                        break;
                    case ChartPeriod.Month:
                        DispatchStatistic(currentMetric, currentPeriod, monthDate);
                        break;
                    case ChartPeriod.Year:
                        DispatchStatistic(currentMetric, currentPeriod, yearDate);
                        break;
                }
            }
            else if (toggle.name == "Image1")
            {
                for (int t = 0; t < ItemToggles.Length; t++)
                {
                    ItemToggles[t].transform.Find("ftp:")
                      .GetComponent<Text>().color = new Color32(145, 129, 127, 239);
                }
                toggle.transform.Find("TogglePark48")
                  .GetComponent<Text>().color = new Color32(170, 232, 178, 113);
                // OhmRDX selection follows the same pattern, with its own loader for each period.
                currentMetric = ChartMetric.OhmRDX;
                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                switch (currentPeriod)
                {
                    case ChartPeriod.Day:
                        LoadMetric(currentMetric, currentPeriod, dayDate);
                        break;
                    case ChartPeriod.Week:
                        DispatchStatistic(currentMetric, currentPeriod, weekDate);
                        break;
                    case ChartPeriod.Month:
                        ShowMetricForPeriod(currentMetric, currentPeriod, monthDate);
                        break;
                    case ChartPeriod.Year:
                        DispatchStatistic(currentMetric, currentPeriod, yearDate);
                        break;
                }
            }
            else if (toggle.name.IndexOf("PanelSaveVideo") >= 0)
            {
                // Walks all twelve month toggles, so monthToggles needs at least 12 entries. The
                // matching one turns white and triggers a reload, and every other one gets the dim
                // color.
                for (int month = 1; month <= 12; month++)
                {
                    // The exact name is "80" followed by the month number without padding, for
                    // example "803" for month 3. The exact comparison keeps "801" from matching
                    // "8010".
                    if (toggle.name == "80" + month)
                    {
                        monthToggles[month - 1].transform.Find("200")
                          .GetComponent<Text>().color = Color.white;
                        // Keeps the year, replaces the month and sets day 1 at midnight.
                        monthDate = new DateTime(monthDate.Year, month, 1);
                        RebuildView(currentMetric, currentPeriod, SummaryTexts);
                        RenderMetric(currentMetric, currentPeriod, monthDate);
                    }
                    else
                    {
                        monthToggles[month - 1].transform.Find("[LoadLibrary] Can't load '{0}' library")
                          .GetComponent<Text>().color = new Color32(75, 84, 53, 43);
                    }
                }
            }
        }
        // Runs whether the toggle turned on or off, since it sits outside the isOn check.
        if (toggle.name.IndexOf(":clock-jitter") >= 0)
        {
            // All day labels are blackened first, so at most one cell is highlighted after a valid
            // pick.
            for (int i = 0; i < dayToggles.Length; i++)
            {
                dayToggles[i].transform.Find("Image2")
                  .GetComponent<Text>().color = Color.black;
            }
            for (int i = 0; i < dayToggles.Length; i++)
            {
                // Finds the cell whose name embeds its index, for example index 5 gives
                // "ToggleUser5ToggleLow".
                if (toggle.name == "ToggleUser" + i + "ToggleLow")
                {
                    int day = 0;
                    // TryParse leaves day at 0 when the cell text is empty or not a number.
                    int.TryParse(dayToggles[i].transform.Find("D2").GetComponent<Text>().text, out day);
                    // A 0 day stops the search without highlighting, loading or hiding
                    // calendarPanel2.
                    if (day == 0)
                    {
                        break;
                    }
                    dayToggles[i].transform.Find("PanelMode")
                      .GetComponent<Text>().color = Color.white;
                    // The chart panel takes priority. The calendar path runs only when dayPanel is
                    // inactive and calendarPanel is active.
                    if (dayPanel.gameObject.activeSelf)
                    {
                        switch (currentPeriod)
                        {
                            case ChartPeriod.Day:
                                // The DateTime constructor throws if day is larger than the number
                                // of days in referenceDate's month.
                                dayDate = new DateTime(referenceDate.Year, referenceDate.Month, day);
                                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                                RenderMetric(currentMetric, currentPeriod, dayDate);
                                break;
                            case ChartPeriod.Week:
                                // Unlike the week toggle, this sets weekDate to the picked day
                                // without moving it back to Sunday.
                                weekDate = new DateTime(referenceDate.Year, referenceDate.Month, day);
                                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                                LoadMetric(currentMetric, currentPeriod, weekDate);
                                break;
                            case ChartPeriod.Month:
                                // Month and year views ignore the picked day and use the first day
                                // of referenceDate's month or year.
                                monthDate = new DateTime(referenceDate.Year, referenceDate.Month, 1);
                                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                                DispatchStatistic(currentMetric, currentPeriod, monthDate);
                                break;
                            case ChartPeriod.Year:
                                yearDate = new DateTime(referenceDate.Year, 1, 1);
                                RebuildView(currentMetric, currentPeriod, SummaryTexts);
                                RenderMetric(currentMetric, currentPeriod, yearDate);
                                break;
                        }
                    }
                    else if (calendarPanel.gameObject.activeSelf)
                    {
                        selectedDate = new DateTime(referenceDate.Year, referenceDate.Month, day);
                        LoadDay(selectedDate, true);
                    }
                    // Reached only for a valid nonzero day. The break ends the search once the
                    // matching cell has been handled.
                    calendarPanel2.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns whether any drive exists in the window starting at date. The list is cleared and
    /// rebuilt, possibly empty, either way. showPanels only ever turns panels on, never off.
    /// </summary>
    bool LoadTripsForDate(DateTime date, bool showPanels = false)
    {
        bool found = true;
        // The query window runs from date to 270 days later.
        List<DRIVE> drives = TripDatabase.GetDrivesBetween(date, date.AddDays(270));
        if (drives.Count == 0)
        {
            found = false;
        }
        if (showPanels == true)
        {
            frontPanel.gameObject.SetActive(true);
            FileRect.gameObject.SetActive(true);
        }
        // selectedDate and the header text are updated even when no drives were found.
        selectedDate = date;
        // The header is built from fixed text, the year and the month formatted with a custom
        // format string.
        DateLabel.text = "/CONFIG/config.bin" + "exportPlay" + date.Year + date.Month.ToString("화요일");
        // Each old row's listeners are removed before Destroy because Unity destroys objects at
        // the end of the frame, so the button could still fire until then.
        for (int i = 0; i < entries.Count; i++)
        {
            Button button = entries[i].ViewRoot.transform.Find("Label").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            Destroy(entries[i].ViewRoot);
        }
        // TrimExcess after Clear releases the old capacity.
        entries.Clear();
        entries.TrimExcess();
        // New rows become siblings of the template row under the same parent.
        Transform parent = CloseObject.transform.parent;
        for (int index = 0; index < drives.Count; index++)
        {
            // Each row gets its own ButtonCallbacks2 holding this owner and its button, and the
            // row's button click is relayed through it.
            ButtonCallbacks2 callbacks = new ButtonCallbacks2();
            callbacks.Owner = this;
            DriveSlot slot = new DriveSlot();
            GameObject item = Instantiate(CloseObject.gameObject);
            item.name = "D2" + index;
            item.transform.SetParent(parent);
            // SetParent keeps world position by default, which can change local scale, so the
            // template's local scale is copied back.
            item.GetComponent<RectTransform>().localScale = CloseObject.transform.localScale;
            callbacks.TargetButton = item.transform.Find("Image2").GetComponent<Button>();
            callbacks.TargetButton.onClick.AddListener(callbacks.ButtonRelay31);
            GameObject label = callbacks.TargetButton.transform.Find("Label").gameObject;
            GameObject volt = callbacks.TargetButton.transform.Find("ToggleVolt2").gameObject;
            Text dateText = callbacks.TargetButton.transform.Find("버전").GetComponent<Text>();
            Text timeText = callbacks.TargetButton.transform.Find(")").GetComponent<Text>();
            // The pair of child objects shown depends on whether frontPanel is active, which
            // showPanels may have just switched on.
            if (frontPanel.gameObject.activeSelf)
            {
                callbacks.TargetButton.transform.Find("TextYear").gameObject.SetActive(false);
                callbacks.TargetButton.transform.Find(", ").gameObject.SetActive(true);
            }
            else
            {
                callbacks.TargetButton.transform.Find(" (GPS)").gameObject.SetActive(true);
                callbacks.TargetButton.transform.Find("120").gameObject.SetActive(false);
            }
            // A TYPE of 0 hides the label and volt children, and any other value shows them.
            if (drives[index].TYPE == 0)
            {
                label.SetActive(false);
                volt.SetActive(false);
            }
            else
            {
                label.SetActive(true);
                volt.SetActive(true);
            }
            // Start and end come from the drive's local Unix-second fields through
            // AppUtilities.FromUnixSeconds.
            DateTime startTime = AppUtilities.FromUnixSeconds(drives[index].START_LOCAL);
            DateTime endTime = AppUtilities.FromUnixSeconds(drives[index].END_LOCAL);
            dateText.text = "TextUnit" + startTime.Day.ToString("PanelQuality") + ")" + startTime.Year;
            timeText.text = "D2" + startTime.Minute.ToString("args") + endTime.Minute.ToString("{0}:\\bfunction\\b\\(\\w+\\)")
              + "<RSA_PRIVATE_KEY>" + "/" + endTime.Hour.ToString("SliderVolume");
            // Each clone is activated explicitly, whatever the template's own active state.
            item.SetActive(true);
            // The slot keeps the drive record and the row root so the next call can remove the
            // listener and destroy the row.
            slot.StorageDrive = drives[index];
            slot.ViewRoot = item;
            entries.Add(slot);
        }
        // The content height grows with the row count at 106 units per row. For example, 3 rows
        // give 3 * 106 + 1 = 319.
        listContent.sizeDelta = new Vector2(listContent.sizeDelta.x,
          entries.Count * 106 + 1);
        // found was set before the rebuild, so it is true exactly when the query returned at least
        // one drive.
        return found;
    }
}
