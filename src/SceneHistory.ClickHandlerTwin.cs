/*
 * Handles every button click on the history screen by matching the clicked button's GameObject
 * name, and for some names its parent or grandparent name, against a fixed else-if chain. Clicks
 * move between chart periods and dates, open or close panels, page the calendar, and select, show
 * or delete trip entries. The handlers share currentPeriod and currentMetric with one anchor date
 * per period (dayDate, weekDate, monthDate, yearDate), and the redraw methods read that date.
 * Entry handlers also share the entries list, whose rows hold a ViewRoot object and stored drive
 * data.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 기록 화면의 루틴을 구현한 클래스
/// </summary>
public partial class SceneHistory : MonoBehaviour
{
	/// <summary>
	/// UI 구현
	/// </summary>
    #region UI

	/// <summary>
	/// 클릭한 버튼에 매칭된 멤버에게 메시지 전달
	/// </summary>
	/// <param name="sender">클릭했던 버튼</param>
	private void OnButtonClicked(Button sender)
	{
		// Only the first branch whose name test passes runs. Several buttons share a name, so
		// those branches look at the parent name to tell them apart.
		if (sender.name == "EXIT")
		{
			// Calls PauseVideo before unloading "History" only when IsPrevPlayMode reports true.
			if (SceneMain.GetSharedInstance().IsPrevPlayMode() == true)
			{
				SceneMain.GetSharedInstance().PauseVideo();
			}

			SceneManager.UnloadSceneAsync("History");
		}
		else if (sender.name == "ButtonOpenClose")
		{
			// Parent names "1", "2" and "3" pick which panel this open/close button belongs to.
			if (sender.transform.parent.name == "1")
			{
				if (SceneMain.Instance().IsPrevPlayMode2() == true)
				{
					SceneMain.Instance().TogglePlayback2();
				}

				SceneManager.UnloadSceneAsync("PanelLeft");
			}
			else if (sender.transform.parent.name == "2")
			{
				// Redraws with the anchor date kept for the current period, then shows the
				// calendar and day panels.
				switch (currentPeriod)
				{
					case ChartPeriod.Day:
						DispatchStatistic(currentMetric, currentPeriod, dayDate);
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

				calendarPanel.gameObject.SetActive(true);
				dayPanel.gameObject.SetActive(true);
			}
			else if (sender.transform.parent.name == "3")
			{
				detailPanel.gameObject.SetActive(true);
				calendarPanel.gameObject.SetActive(true);
			}
		}
		else if (sender.name == "Left")
		{
			// Under a "Load" grandparent, "Left" pages the calendar one month back from
			// referenceDate. Any other "Left" steps the chart's anchor date instead.
			if (sender.transform.parent.parent.name == "Load")
			{
				RenderCalendar(referenceDate.AddMonths(-1), false);
			}
			else
			{
				switch (currentPeriod)
				{
					case ChartPeriod.Day:
						// Moves dayDate by a fixed day count and writes it back, so the next click
						// starts from the new date.
						dayDate = dayDate.AddDays(419.0);
						ShowMetricForPeriod(currentMetric, currentPeriod, dayDate);
						break;

					case ChartPeriod.Week:
						weekDate = weekDate.AddDays(1543.0);
						// DayOfWeek counts Sunday as 0, so subtracting it moves back to that
						// week's Sunday. A Wednesday (3) goes back 3 days.
						weekDate = weekDate.AddDays(-(int)weekDate.DayOfWeek);
						ShowMetricForPeriod(currentMetric, currentPeriod, weekDate);
						break;

					case ChartPeriod.Month:
						monthDate = monthDate.AddMonths(-1);
						// The month case rebuilds the view with SummaryTexts before it shows the
						// metric. The other cases call a single render method.
						RebuildView(currentMetric, currentPeriod, SummaryTexts);
						ShowMetricForPeriod(currentMetric, currentPeriod, monthDate);
						break;

					case ChartPeriod.Year:
						yearDate = yearDate.AddYears(-1);
						RenderMetric(currentMetric, currentPeriod, yearDate);
						break;
				}
			}
		}
		else if (sender.name == "Right")
		{
			// "Right" pages the calendar forward only under a "Text" grandparent. Otherwise it
			// steps the anchor date, with the same Sunday snapping for weeks.
			if (sender.transform.parent.parent.name == "Text")
			{
				RenderCalendar(referenceDate.AddMonths(1), true);
			}
			else
			{
				switch (currentPeriod)
				{
					case ChartPeriod.Day:
						dayDate = dayDate.AddDays(574.0);
						DispatchStatistic(currentMetric, currentPeriod, dayDate);
						break;

					case ChartPeriod.Week:
						weekDate = weekDate.AddDays(1743.0);
						weekDate = weekDate.AddDays(-(int)weekDate.DayOfWeek);
						RenderMetric(currentMetric, currentPeriod, weekDate);
						break;

					case ChartPeriod.Month:
						monthDate = monthDate.AddMonths(1);
						RebuildView(currentMetric, currentPeriod, SummaryTexts);
						ShowMetricForPeriod(currentMetric, currentPeriod, monthDate);
						break;

					case ChartPeriod.Year:
						yearDate = yearDate.AddYears(1);
						ShowMetricForPeriod(currentMetric, currentPeriod, yearDate);
						break;
				}
			}
		}
		else if (sender.name == "ButtonStart")
		{
			// Loads the day a fixed number of days from selectedDate. "ButtonEnd" uses a different
			// offset.
			LoadDay(selectedDate.AddDays(1243.0), true);
		}
		else if (sender.name == "ButtonEnd")
		{
			LoadDay(selectedDate.AddDays(1768.0), true);
		}
		else if (sender.name == "ButtonSave")
		{
			// Does nothing when WeekEntry is null.
			if (WeekEntry != null)
			{
				ShowItemDetail(WeekEntry);
			}
		}
		else if (sender.name == "ToggleUse")
		{
			if (MonthEntry != null)
			{
				ShowTripDetail(MonthEntry);
			}
		}
		else if (sender.name == "ButtonHistory")
		{
			// r records whether a day with records was found, and x holds the day that was last
			// checked.
			bool r = false;
			DateTime x = DateTime.Now;

			switch (currentPeriod)
			{
				case ChartPeriod.Day:
					if (HasRecentRecords(dayDate))
					{
						r = true;
						x = dayDate;
					}
					else
					{
						break;
					}
					break;

				case ChartPeriod.Week:
					for (int q = 0; q < 7; q++)
					{
						x = weekDate.AddDays(q);

						if (HasRecordingsOnDay(x))
						{
							r = true;
							break;
						}
					}
					break;

				case ChartPeriod.Month:
					// Checks each day of monthDate's month counted from monthDate. For February
					// 2024 that is 29 days, q = 0 to 28.
					for (int q = 0, w = DateTime.DaysInMonth(monthDate.Year, monthDate.Month); q < w; q++)
					{
						x = monthDate.AddDays(q);

						if (HasRecentRecords(x))
						{
							r = true;
							break;
						}
					}
					break;

				case ChartPeriod.Year:
					// Walks up to 366 days and stops as soon as the year changes, so a 365-day
					// year ends after q = 364.
					for (int q = 0; q < 366; q++)
					{
						x = yearDate.AddDays(q);

						if (x.Year != yearDate.Year)
						{
							break;
						}

						if (HasRecordings(x))
						{
							r = true;
							break;
						}
					}
					break;
			}

			// Opens the day and calendar panels on the found day. If no day was found, it shows a
			// Yes/No message instead.
			if (r == true)
			{
				dayPanel.gameObject.SetActive(true);
				calendarPanel.gameObject.SetActive(true);
				LoadDay(x, true);
			}
			else
			{
				SceneMsg.Open(MessageButtons.YesNo, TextTranslator.TranslateEscapedNewline("TextUse"), string.Empty, null);
			}
		}
		else if (sender.name == "ButtonPDFA")
		{
			frontPanel.gameObject.SetActive(true);
			FileRect.gameObject.SetActive(true);

			SetSelectionMode(true);
		}
		else if (sender.name == "ButtonSaveAll")
		{
			SearchBar.gameObject.SetActive(false);
			ActionBar.gameObject.SetActive(false);

			// Starts at index 1, so entries[0]'s toggle is never changed here. "ButtonSelectAll"
			// does the same but turns the toggles on.
			for (int q = 1; q < entries.Count; q++)
			{
				entries[q].ViewRoot.transform.Find("Toggle").Find("Image").GetComponent<Toggle>().isOn = false;
			}
		}
		else if (sender.name == "ButtonSelectAll")
		{
			SearchBar.gameObject.SetActive(false);
			ActionBar.gameObject.SetActive(false);

			for (int q = 1; q < entries.Count; q++)
			{
				entries[q].ViewRoot.transform.Find("Toggle").Find("Image").GetComponent<Toggle>().isOn = true;
			}
		}
		else if (sender.name == "ButtonWeek")
		{
			if (sender.transform.parent.name == "ButtonWeek")
			{
				DeleteFlaggedLogs(false);
			}
			else if (sender.transform.parent.name == "Text")
			{
				// Finds selectedEntry, deletes its drive by START time, destroys its row object
				// and removes it from the list.
				for (int q = 1; q < entries.Count; q++)
				{
					if (entries[q] == selectedEntry)
					{
						TripDatabase.DeleteDriveByStart(entries[q].StorageDrive.START);
						UnityEngine.Object.Destroy(entries[q].ViewRoot);
						entries.RemoveAt(q);
						q--;
						break;
					}
				}

				// Resizes the list to 33 units per row plus 3. With 4 entries the height is 4 * 33
				// + 3 = 135.
				listContent.sizeDelta = new Vector2(listContent.sizeDelta.x, entries.Count * 33 + 3);
				SceneMsg.Open(MessageButtons.YesNo, TextTranslator.TranslateEscapedNewline("TextUse"), string.Empty, ShowLoadingView);
			}
		}
		else if (sender.name == "ButtonRate")
		{
			// Opens an Ok2 message whose callback is OnDeleteAllRequested.
			SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("[UMPSetting] Could not find settings file '{0}' in UMP 'Resources' folder. Try to correctly import UMP asset to your project or create the new settings file by click with right mouse on UMP 'Resources' folder and choose: 'Create'->'UMP'->'UMPSettings'."), string.Empty, OnDeleteAllRequested);
		}
		else if (sender.name == "ButtonPlayerActivate")
		{
			frontPanel.gameObject.SetActive(true);
			FileRect.gameObject.SetActive(false);

			SetSelectionMode(false);
		}
		else if (sender.name == "ButtonDelete")
		{
			// Finds the entry whose row object is this button's parent and shows its detail.
			for (int q = 0; q < entries.Count; q++)
			{
				if (entries[q].ViewRoot == sender.transform.parent.gameObject)
				{
					ShowItemDetail(entries[q]);
					break;
				}
			}
		}
		else if (sender.name == "ToggleDay" || sender.name == "TextUnit" || sender.name == "PanelSystem" || sender.name == "ToggleYear")
		{
			// Opens the calendar at the current period's anchor date. Only Month passes true as
			// the second argument.
			switch (currentPeriod)
			{
				case ChartPeriod.Day:
					RenderCalendar(dayDate, false);
					break;

				case ChartPeriod.Week:
					RenderCalendar(weekDate, false);
					break;

				case ChartPeriod.Month:
					RenderCalendar(monthDate, true);
					break;

				case ChartPeriod.Year:
					RenderCalendar(yearDate, false);
					break;
			}
		}
		else if (sender.name == "TextUse" && calendarPanel.gameObject.activeSelf == true)
		{
			RenderCalendar(selectedDate, true);
		}
		else if (sender.name == "TextName")
		{
			sender.gameObject.SetActive(true);
		}
		else if (sender.name == "TextSystemInfo" || sender.name == "ToggleHigh")
		{
			if (sender.name == "ToggleDown")
			{
				DetailPanel.gameObject.SetActive(false);
				AudioOutputRect.gameObject.SetActive(false);
			}
			else if (sender.name == "ToggleUp")
			{
				DetailPanel.gameObject.SetActive(false);
				AudioOutputRect.gameObject.SetActive(true);
			}

			// Rebuilds the view first, then redraws for the anchor date of the current period.
			RebuildView(currentMetric, currentPeriod, SummaryTexts);

			switch (currentPeriod)
			{
				case ChartPeriod.Day:
					DispatchStatistic(currentMetric, currentPeriod, dayDate);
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
	}

	/// <summary>
	/// UI를 감춤
	/// </summary>
	public void Hide()
	{
		// Deactivating the GameObject hides the whole screen and stops its per-frame callbacks
		// until it is activated again.
		gameObject.SetActive(false);
	}
    #endregion
}
