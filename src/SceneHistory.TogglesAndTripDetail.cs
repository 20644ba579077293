/*
 * Drives the history screen's period, metric, month and day-cell toggles and fills the single-trip
 * detail panel. Every toggle handler updates the shared state (currentPeriod, currentMetric, and
 * the per-period anchor dates dayDate, weekDate, monthDate and yearDate). It then calls
 * RebuildView before RenderMetric, so the view is laid out before it is drawn. ShowTripDetail uses
 * the entries list to set up previous and next navigation, writes the trip summary texts, and
 * starts the LoadHistory coroutine with the trip's GPS points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneHistory : MonoBehaviour
{
	/// <summary>
	/// Runs on every value change, but only the toggle being switched on does any work. The toggle
	/// is identified by its GameObject name, so renaming a toggle in the scene silently disables
	/// its branch.
	/// </summary>
	private void OnToggleValueChanged(Toggle toggle)
	{
		if (!toggle.isOn)
		{
			return;
		}
		// Period branches grey out every label in dayToggles2 and mark the chosen one green. Each
		// normalizes its own anchor date before redrawing, so the date passed to RenderMetric is
		// always the start of its period.
		if (toggle.name == "ToggleDay")
		{
			for (int i = 0; i < this.dayToggles2.Length; i++)
			{
				this.dayToggles2[i].transform.Find("Label").GetComponent<Text>().color = new Color32(164, 164, 164, byte.MaxValue);
			}
			toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(149, 201, 78, byte.MaxValue);
			this.currentPeriod = ChartPeriod.Day;
			this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
			this.RenderMetric(this.currentMetric, this.currentPeriod, this.dayDate);
			return;
		}
		if (toggle.name == "ToggleWeek")
		{
			for (int j = 0; j < this.dayToggles2.Length; j++)
			{
				this.dayToggles2[j].transform.Find("Label").GetComponent<Text>().color = new Color32(164, 164, 164, byte.MaxValue);
			}
			toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(149, 201, 78, byte.MaxValue);
			// Moves the date back to the Sunday of its week, because DayOfWeek counts Sunday as 0;
			// a Wednesday (3) goes back 3 days.
			this.weekDate = this.weekDate.AddDays(-(int)this.weekDate.DayOfWeek);
			this.currentPeriod = ChartPeriod.Week;
			this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
			this.RenderMetric(this.currentMetric, this.currentPeriod, this.weekDate);
			return;
		}
		if (toggle.name == "ToggleMonth")
		{
			for (int k = 0; k < this.dayToggles2.Length; k++)
			{
				this.dayToggles2[k].transform.Find("Label").GetComponent<Text>().color = new Color32(164, 164, 164, byte.MaxValue);
			}
			toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(149, 201, 78, byte.MaxValue);
			this.monthDate = new DateTime(this.monthDate.Year, this.monthDate.Month, 1, 0, 0, 0);
			this.currentPeriod = ChartPeriod.Month;
			this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
			this.RenderMetric(this.currentMetric, this.currentPeriod, this.monthDate);
			return;
		}
		if (toggle.name == "ToggleYear")
		{
			for (int l = 0; l < this.dayToggles2.Length; l++)
			{
				this.dayToggles2[l].transform.Find("Label").GetComponent<Text>().color = new Color32(164, 164, 164, byte.MaxValue);
			}
			toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(149, 201, 78, byte.MaxValue);
			this.yearDate = new DateTime(this.yearDate.Year, 1, 1, 0, 0, 0);
			this.currentPeriod = ChartPeriod.Year;
			this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
			this.RenderMetric(this.currentMetric, this.currentPeriod, this.yearDate);
			return;
		}
		// Metric branches recolor ItemToggles instead and keep the current period. The anchor date
		// that matches currentPeriod is reused unchanged, so switching metric never moves the
		// displayed range.
		if (toggle.name == "ToggleTripTime")
		{
			for (int m = 0; m < this.ItemToggles.Length; m++)
			{
				this.ItemToggles[m].transform.Find("Label").GetComponent<Text>().color = new Color32(164, 164, 164, byte.MaxValue);
			}
			toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(149, 201, 78, byte.MaxValue);
			this.currentMetric = ChartMetric.TripTime;
			this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
			switch (this.currentPeriod)
			{
			case ChartPeriod.Day:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.dayDate);
				return;
			case ChartPeriod.Week:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.weekDate);
				return;
			case ChartPeriod.Month:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.monthDate);
				return;
			case ChartPeriod.Year:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.yearDate);
				return;
			default:
				return;
			}
		}
		else if (toggle.name == "ToggleMileage")
		{
			for (int n = 0; n < this.ItemToggles.Length; n++)
			{
				this.ItemToggles[n].transform.Find("Label").GetComponent<Text>().color = new Color32(164, 164, 164, byte.MaxValue);
			}
			toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(149, 201, 78, byte.MaxValue);
			this.currentMetric = ChartMetric.Mileage;
			this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
			switch (this.currentPeriod)
			{
			case ChartPeriod.Day:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.dayDate);
				return;
			case ChartPeriod.Week:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.weekDate);
				return;
			case ChartPeriod.Month:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.monthDate);
				return;
			case ChartPeriod.Year:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.yearDate);
				return;
			default:
				return;
			}
		}
		else if (toggle.name == "ToggleSpeed")
		{
			for (int num = 0; num < this.ItemToggles.Length; num++)
			{
				this.ItemToggles[num].transform.Find("Label").GetComponent<Text>().color = new Color32(164, 164, 164, byte.MaxValue);
			}
			toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(149, 201, 78, byte.MaxValue);
			this.currentMetric = ChartMetric.Speed;
			this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
			switch (this.currentPeriod)
			{
			case ChartPeriod.Day:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.dayDate);
				return;
			case ChartPeriod.Week:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.weekDate);
				return;
			case ChartPeriod.Month:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.monthDate);
				return;
			case ChartPeriod.Year:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.yearDate);
				return;
			default:
				return;
			}
		}
		else if (toggle.name == "ToggleEvent")
		{
			for (int num2 = 0; num2 < this.ItemToggles.Length; num2++)
			{
				this.ItemToggles[num2].transform.Find("Label").GetComponent<Text>().color = new Color32(164, 164, 164, byte.MaxValue);
			}
			toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(149, 201, 78, byte.MaxValue);
			this.currentMetric = ChartMetric.Event;
			this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
			switch (this.currentPeriod)
			{
			case ChartPeriod.Day:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.dayDate);
				return;
			case ChartPeriod.Week:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.weekDate);
				return;
			case ChartPeriod.Month:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.monthDate);
				return;
			case ChartPeriod.Year:
				this.RenderMetric(this.currentMetric, this.currentPeriod, this.yearDate);
				return;
			default:
				return;
			}
		}
		else
		{
			// Month toggles are named "Toggle1" to "Toggle12", and monthToggles must hold at least
			// 12 entries. A day-cell name such as "Toggle (5)" also contains "Toggle", so this
			// loop runs for day cells too. Since no month name matches then, all twelve month
			// labels are set to dark grey.
			if (toggle.name.IndexOf("Toggle") >= 0)
			{
				for (int num3 = 1; num3 <= 12; num3++)
				{
					// Exact comparison, so "Toggle1" does not match "Toggle10"; only the chosen
					// month's label turns white and triggers a redraw with monthDate moved to the
					// 1st of that month.
					if (toggle.name == "Toggle" + num3)
					{
						this.monthToggles[num3 - 1].transform.Find("Label").GetComponent<Text>().color = Color.white;
						this.monthDate = new DateTime(this.monthDate.Year, num3, 1);
						this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
						this.RenderMetric(this.currentMetric, this.currentPeriod, this.monthDate);
					}
					else
					{
						this.monthToggles[num3 - 1].transform.Find("Label").GetComponent<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
					}
				}
			}
			// Anything that is not a day cell named "Toggle (n)" stops here.
			if (toggle.name.IndexOf("Toggle (") < 0)
			{
				return;
			}
			// Clears the highlight on all day cells first, so at most one cell is white
			// afterwards.
			for (int num4 = 0; num4 < this.dayToggles.Length; num4++)
			{
				this.dayToggles[num4].transform.Find("Label").GetComponent<Text>().color = Color.black;
			}
			for (int num5 = 0; num5 < this.dayToggles.Length; num5++)
			{
				// The number in the name is the cell's index in dayToggles, not the day of the
				// month; the day is read from the cell's label text.
				if (!(toggle.name == "Toggle (" + num5 + ")"))
				{
					continue;
				}
				int num6 = 0;
				int.TryParse(this.dayToggles[num5].transform.Find("Label").GetComponent<Text>().text, out num6);
				// A blank or non-numeric label parses to 0, which marks a padding cell. Leaving
				// the loop here keeps every cell black, changes no date and leaves calendarPanel2
				// open.
				if (num6 == 0)
				{
					break;
				}
				this.dayToggles[num5].transform.Find("Label").GetComponent<Text>().color = Color.white;
				// The picked day means different things depending on which panel is visible: a
				// chart anchor when dayPanel is shown, a day to load when calendarPanel is shown.
				if (this.dayPanel.gameObject.activeSelf)
				{
					switch (this.currentPeriod)
					{
					case ChartPeriod.Day:
						// Day and week anchors are built from referenceDate's year and month plus
						// the picked day, so referenceDate must hold the month currently shown in
						// the picker.
						this.dayDate = new DateTime(this.referenceDate.Year, this.referenceDate.Month, num6);
						this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
						this.RenderMetric(this.currentMetric, this.currentPeriod, this.dayDate);
						break;
					case ChartPeriod.Week:
						this.weekDate = new DateTime(this.referenceDate.Year, this.referenceDate.Month, num6);
						// Same Sunday snap as the week toggle, so picking any day shows the week
						// that contains it.
						this.weekDate = this.weekDate.AddDays(-(int)this.weekDate.DayOfWeek);
						this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
						this.RenderMetric(this.currentMetric, this.currentPeriod, this.weekDate);
						break;
					case ChartPeriod.Month:
						// Month and year views ignore the picked day and only take the month or
						// year from referenceDate.
						this.monthDate = new DateTime(this.referenceDate.Year, this.referenceDate.Month, 1);
						this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
						this.RenderMetric(this.currentMetric, this.currentPeriod, this.monthDate);
						break;
					case ChartPeriod.Year:
						this.yearDate = new DateTime(this.referenceDate.Year, 1, 1);
						this.RebuildView(this.currentMetric, this.currentPeriod, this.SummaryTexts);
						this.RenderMetric(this.currentMetric, this.currentPeriod, this.yearDate);
						break;
					}
				}
				else if (this.calendarPanel.gameObject.activeSelf)
				{
					this.selectedDate = new DateTime(this.referenceDate.Year, this.referenceDate.Month, num6);
					this.LoadDay(this.selectedDate, false);
				}
				// The picker is hidden after any valid day pick, including when neither panel was
				// active.
				this.calendarPanel2.gameObject.SetActive(false);
				return;
			}
			return;
		}
	}

	/// <summary>
	/// Maps each metric to its own renderer for the given period and anchor date; an unrecognized
	/// metric draws nothing.
	/// </summary>
	private void ShowMetricForPeriod(ChartMetric metric, ChartPeriod period, DateTime date)
	{
		switch (metric)
		{
		case ChartMetric.TripTime:
			this.RenderChart(period, date);
			return;
		case ChartMetric.Mileage:
			this.RefreshRows(period, date);
			return;
		case ChartMetric.Speed:
			this.UpdateSpeedChart(period, date);
			return;
		case ChartMetric.Event:
			this.RefreshView(period, date);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Opens the detail panel for one trip and sets its neighbours in entries as navigation
	/// targets.
	/// </summary>
	private void ShowTripDetail(DriveSlot slot)
	{
		bool flag = false;
		for (int i = 0; i < this.entries.Count; i++)
		{
			// Matching uses ==, so the slot must be an element of entries for navigation to work.
			// The first entry has no previous trip and the last has no next, so the matching
			// button is disabled; a list of one disables both.
			if (slot == this.entries[i])
			{
				if (i == 0)
				{
					this.WeekEntry = null;
					this.HeaderBar.GetComponent<Button>().interactable = false;
				}
				else
				{
					this.WeekEntry = this.entries[i - 1];
					this.HeaderBar.GetComponent<Button>().interactable = true;
				}
				if (i == this.entries.Count - 1)
				{
					this.MonthEntry = null;
					this.nextButton.GetComponent<Button>().interactable = false;
				}
				else
				{
					this.MonthEntry = this.entries[i + 1];
					this.nextButton.GetComponent<Button>().interactable = true;
				}
				flag = true;
				break;
			}
		}
		// A slot not in entries clears both neighbours and disables both buttons, but the detail
		// panel is still shown.
		if (!flag)
		{
			this.WeekEntry = null;
			this.MonthEntry = null;
			this.HeaderBar.GetComponent<Button>().interactable = false;
			this.nextButton.GetComponent<Button>().interactable = false;
		}
		this.calendarPanel.gameObject.SetActive(false);
		this.detailPanel.gameObject.SetActive(true);
		this.selectedEntry = slot;
		// Trip start and end come from Unix-second fields; the same range selects the GPS points
		// to draw.
		DateTime dateTime = AppUtilities.FromUnixSeconds(slot.StorageDrive.START_LOCAL);
		DateTime dateTime2 = AppUtilities.FromUnixSeconds(slot.StorageDrive.END_LOCAL);
		List<GPS> list = TripDatabase.GetGpsBetween(dateTime, dateTime2);
		GPS gps = TripDatabase.FindCenterPoint(list);
		// Date as two-digit day and month and a four-digit year; times use hh with tt, so they are
		// 12-hour with an AM/PM marker.
		this.GpsDateText.text = dateTime.Day.ToString("D2") + "/" + dateTime.Month.ToString("D2") + "/" + dateTime.Year.ToString();
		this.GpsDateText.transform.Find("TextTime").GetComponent<Text>().text = string.Format("{0:hh:mm tt}", dateTime) + " ~ " + string.Format("{0:hh:mm tt}", dateTime2);
		// Index 0 gives kilometre suffixes and index 1 gives mile suffixes; num selects between
		// them below.
		string[] array = new string[]
		{
			" <color=grey>(Km)</color>",
			" <color=grey>(Miles)</color>"
		};
		string[] array2 = new string[]
		{
			" <color=grey>(Km/h)</color>",
			" <color=grey>(Mi/h)</color>"
		};
		int num = 0;
		// The suffix index comes from whether AudioOutputRect is active, while the numeric
		// conversion below takes DetailPanel's active state as its flag.
		if (this.AudioOutputRect.gameObject.activeSelf)
		{
			num = 1;
		}
		// Passing true includes inactive children, so labels on hidden sub-objects are still
		// filled.
		Text[] componentsInChildren = this.detailPanel.GetComponentsInChildren<Text>(true);
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			if (componentsInChildren[j].name == "TextDistance")
			{
				// Distance and speeds are written only in DisplayMode First or Second; in any
				// other mode these labels keep their previous text.
				if (ConfigManager.GetWeekSectionAlias().Mode == ConfigManager.DisplayMode.First || ConfigManager.GetWeekSectionAlias().Mode == ConfigManager.DisplayMode.Second)
				{
					// Distance keeps one decimal, so 12.34 is shown as "12.3".
					componentsInChildren[j].text = AppUtilities.ConvertMilesToKmAlt(slot.StorageDrive.DISTANCE, this.DetailPanel.gameObject.activeSelf).ToString("F1") + array[num];
				}
			}
			else if (componentsInChildren[j].name == "TextMaxSpeed")
			{
				if (ConfigManager.GetWeekSectionAlias().Mode == ConfigManager.DisplayMode.First || ConfigManager.GetWeekSectionAlias().Mode == ConfigManager.DisplayMode.Second)
				{
					// The int cast truncates instead of rounding, so 57.9 is shown as "57".
					componentsInChildren[j].text = ((int)AppUtilities.ConvertMilesToKmAlt(slot.StorageDrive.SPEEDMAX, this.DetailPanel.gameObject.activeSelf)).ToString() + array2[num];
				}
			}
			else if (componentsInChildren[j].name == "TextAvgSpeed")
			{
				if (ConfigManager.GetWeekSectionAlias().Mode == ConfigManager.DisplayMode.First || ConfigManager.GetWeekSectionAlias().Mode == ConfigManager.DisplayMode.Second)
				{
					componentsInChildren[j].text = ((int)AppUtilities.ConvertMilesToKmAlt(slot.StorageDrive.SPEEDAVG, this.DetailPanel.gameObject.activeSelf)).ToString() + array2[num];
				}
			}
			else if (componentsInChildren[j].name == "TextEvent")
			{
				// The event count is written in every display mode, followed by a translated unit
				// in grey.
				componentsInChildren[j].text = slot.StorageDrive.EventCount + " <color=grey>(" + TextTranslator.TranslateEscapedNewline("회") + ")</color>";
			}
		}
		// With recorded points, the map is centered on the point found by FindCenterPoint.
		if (list.Count > 0)
		{
			base.StartCoroutine(this.LoadHistory(gps.LATITUDE, gps.LONGITUDE, list));
			return;
		}
		// With no points, a single fallback point is added and its coordinates are also used as
		// the center, so LoadHistory always receives a non-empty list.
		GPS gps2 = new GPS();
		gps2.LATITUDE = 4740588;
		gps2.LONGITUDE = -12225018;
		list.Add(gps2);
		base.StartCoroutine(this.LoadHistory(4740588, -12225018, list));
	}
}
