/*
 * Builds and maintains the history list of recorded drives for one day. LoadDay queries
 * TripDatabase for that day's drives, clones a template row for each drive and keeps each one as a
 * DriveSlot in entries. The delete methods and ShowItemDetail then read entries. Deleting a row
 * removes its drive from the database by its START value, destroys the row and shrinks the list
 * content height. ShowItemDetail records the chosen slot's neighbours, swaps the panels, fills the
 * detail texts and starts LoadHistory with the drive's GPS points.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class SceneHistory : MonoBehaviour
{
	/// <summary>
	/// Removes each entry whose toggle under PanelFront/Image1 is on, or every entry when deleteAll
	/// is true.
	/// </summary>
	void DeleteFlaggedLogs(bool deleteAll)
	{
		for (int i = 0; i < entries.Count; i++)
		{
			if (deleteAll == true || entries[i].ViewRoot.transform.Find("PanelFront").Find("Image1").GetComponent<Toggle>().isOn) //Check
			{
				TripDatabase.DeleteDriveByStart(entries[i].StorageDrive.START);
				Destroy(entries[i].ViewRoot);
				entries.RemoveAt(i);
				// Stepping i back after RemoveAt stops the loop from skipping the entry that
				// shifted into index i. For example, removing index 2 of 5 moves the old index 3
				// to 2, and the next pass checks it.
				i--;
			}
		}
		// Content height follows the remaining count at 21 per row plus 6, so 4 rows give 90.
		listContent.sizeDelta = new Vector2(listContent.sizeDelta.x, entries.Count * 21 + 6);
	}

#region History


	/// <summary>
	/// Rebuilds the list for the span from day to the next day and returns false when there are no
	/// drives in it. Even then, the old rows are cleared and the date label is updated.
	/// </summary>
	private bool LoadDay(System.DateTime day, bool resetPanels = false)
	{
		bool hasDrives = true;
		List<DRIVE> drives = TripDatabase.GetDrivesBetween(day, day.AddDays(1));
		if (drives.Count == 0)
		{
			hasDrives = false;
		}

		// Showing the front panel here also makes the new rows below show their arrow instead of
		// the check toggle.
		if (resetPanels == true)
		{
			frontPanel.gameObject.SetActive(true);
			FileRect.gameObject.SetActive(false);
		}
		selectedDate = day;
		DateLabel.text = day.Day.ToString("D2") + "/" + day.Month.ToString("D2") + "/" + day.Year;

		for (int n = 0; n < entries.Count; n++)
		{
			Button button;
			button = entries[n].ViewRoot.transform.Find("ButtonLog").GetComponent<Button>();
			// Listeners are removed before each old row is destroyed, and the list is then emptied
			// so only the new day's rows remain.
			button.onClick.RemoveAllListeners();
			Destroy(entries[n].ViewRoot);
		}
		entries.Clear();
		entries.TrimExcess();

		// New rows are clones of CloseObject placed under its parent, with its local scale copied.
		Transform parent = CloseObject.transform.parent;

		for (int n = 0; n < drives.Count; n++)
		{
			// Each row gets its own ButtonCallbacks2 that holds this scene and the row's button.
			SceneHistory.ButtonCallbacks2 callbacks = new SceneHistory.ButtonCallbacks2();
			callbacks.Owner = this;
			DriveSlot item = new DriveSlot();
			GameObject itemObject = GameObject.Instantiate(CloseObject.gameObject);
			itemObject.name = "ItemLog" + n;
			itemObject.transform.SetParent(parent);
			itemObject.GetComponent<RectTransform>().localScale = CloseObject.transform.localScale;
			callbacks.TargetButton = itemObject.transform.Find("ButtonLog").GetComponent<Button>();
			callbacks.TargetButton.onClick.AddListener(callbacks.ButtonRelay1);

			GameObject imageDrive = callbacks.TargetButton.transform.Find("ImageDrive").gameObject;
			GameObject imagePark = callbacks.TargetButton.transform.Find("ImagePark").gameObject;
			Text textDate = callbacks.TargetButton.transform.Find("TextDate").GetComponent<Text>();
			Text textTime = callbacks.TargetButton.transform.Find("TextTime").GetComponent<Text>();

			// Rows show the check toggle only while the front panel is hidden, and
			// DeleteCheckedLogs reads that toggle's state.
			if (frontPanel.gameObject.activeSelf)
			{
				callbacks.TargetButton.transform.Find("ToggleCheck").gameObject.SetActive(false);
				callbacks.TargetButton.transform.Find("ImageArrow").gameObject.SetActive(true);
			}
			else
			{
				callbacks.TargetButton.transform.Find("ToggleCheck").gameObject.SetActive(true);
				callbacks.TargetButton.transform.Find("ImageArrow").gameObject.SetActive(false);
			}

			// TYPE 1 shows the drive icon, and any other value shows the park icon.
			if (drives[n].TYPE == 1)
			{
				imageDrive.SetActive(true);
				imagePark.SetActive(false);
			}
			else
			{
				imageDrive.SetActive(false);
				imagePark.SetActive(true);
			}

			// Times come from local Unix seconds, so a drive from 08:05 to 09:40 shows "08:05 -
			// 09:40". The date text uses the requested day rather than the drive's start.
			System.DateTime start = AppUtilities.FromUnixSeconds(drives[n].START_LOCAL);
			System.DateTime end = AppUtilities.FromUnixSeconds(drives[n].END_LOCAL);

			textDate.text = day.Day.ToString("D2") + "/" + day.Month.ToString("D2") + "/" + day.Year;
			textTime.text = start.Hour.ToString("D2") + ":" + start.Minute.ToString("D2") + " - " + end.Hour.ToString("D2") + ":" + end.Minute.ToString("D2");
			itemObject.SetActive(true);
			item.StorageDrive = drives[n];
			item.ViewRoot = itemObject;
			entries.Add(item);

		}
		// Rows take 83 each plus 8, so three rows give 257.
		listContent.sizeDelta = new Vector2(listContent.sizeDelta.x, entries.Count * 83 + 8);
		return hasDrives;
	}


	/// <summary>
	/// Uses the same removal loop as DeleteFlaggedLogs, but reads ButtonLog/ToggleCheck and sizes
	/// the content with the LoadDay row height.
	/// </summary>
	void DeleteCheckedLogs(bool deleteAll)
	{
		for (int i = 0; i < entries.Count; i++)
		{
			if (deleteAll == true || entries[i].ViewRoot.transform.Find("ButtonLog").Find("ToggleCheck").GetComponent<Toggle>().isOn) //Check
			{
				TripDatabase.DeleteDriveByStart(entries[i].StorageDrive.START);
				Destroy(entries[i].ViewRoot);
				entries.RemoveAt(i);
				i--;
			}
		}
		listContent.sizeDelta = new Vector2(listContent.sizeDelta.x, entries.Count * 83 + 8);

	}


	/// <summary>
	/// Every listed drive is deleted, and only when confirmed is true.
	/// </summary>
	void OnDeleteAllRequested(bool confirmed)
	{
		if (confirmed)
		{
			DeleteCheckedLogs(true);
		}
	}

	public static SceneHistory Instance()
	{
		return Instance2;
	}


	void ShowListView(bool confirmed)
	{
		detailPanel.gameObject.SetActive(true);
		calendarPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Finds slot by reference in entries and stores the entry before it in WeekEntry and the one
	/// after it in MonthEntry, with null at either end. If slot is not in entries, both are null
	/// and nextButton is disabled.
	/// </summary>
	void ShowItemDetail(DriveSlot slot)
	{
		bool Selecting = true;
		for (int i = 0; i < entries.Count; i++)
		{
			if (slot == entries[i])
			{
				if (i == 0)
				{
					WeekEntry = null;
					HeaderBar.GetComponent<Button>().interactable = true;

				}
				else
				{
					WeekEntry = entries[i - 1];
					HeaderBar.GetComponent<Button>().interactable = true;
				}

				if (i == entries.Count - 1)
				{
					MonthEntry = null;
					nextButton.GetComponent<Button>().interactable = true;

				}
				else
				{
					MonthEntry = entries[i + 1];
					nextButton.GetComponent<Button>().interactable = true;
				}

				Selecting = false;
				break;
			}
		}
		if (Selecting)
		{
			WeekEntry = null;
			MonthEntry = null;
			HeaderBar.GetComponent<Button>().interactable = true;
			nextButton.GetComponent<Button>().interactable = false;
		}

		calendarPanel.gameObject.SetActive(true);
		detailPanel.gameObject.SetActive(false);
		selectedEntry = slot;


		System.DateTime start = AppUtilities.FromUnixSeconds(slot.StorageDrive.START_LOCAL);
		System.DateTime end = AppUtilities.FromUnixSeconds(slot.StorageDrive.END_LOCAL);

		// GPS points are fetched for the drive's local start-to-end span, and their center point
		// is what LoadHistory receives.
		List<GPS> points = TripDatabase.GetGpsBetween(start, end);
		GPS center = TripDatabase.FindCenterPoint(points);

		GpsDateText.text = start.Day.ToString("DropPlayType") + "{" + start.Month.ToString("PDFAction") + "exportGetState" + start.Year;

		GpsDateText.transform.Find("PanelInf").GetComponent<Text>().text = string.Format("ButtonSound", start) + "libvlccore" + string.Format("PanelMsgPW", end);

		string[] distanceUnits = new string[] { " ", "300", "", };
		string[] speedUnits = new string[] { "Downloading document...", "TextUse" };
		// Index 0 is used while AudioOutputRect is active and 1 otherwise, and it picks the suffix
		// from the unit arrays.
		int unitIndex = 1;
		if (AudioOutputRect.gameObject.activeSelf == true)
		{
			unitIndex = 0;
		}
		// Only active Text children are matched by name. Distance and speed are written only when
		// one of the two config sections checked for that field has Trailer equal to 0.
		Text[] texts = detailPanel.GetComponentsInChildren<Text>(false);
		for (int i = 0; i < texts.Length; i++)
		{
			if (texts[i].name == "-y -i \"")
			{
				if (ConfigManager.GetWeekSectionSeventh().Trailer == 0 || ConfigManager.GetWeekSectionFourth().Trailer == 0)
				{
					texts[i].text = AppUtilities.ConvertMilesToKmAlt(slot.StorageDrive.DISTANCE, DetailPanel.gameObject.activeSelf).ToString("Text") + distanceUnits[unitIndex];
				}

			}
			else if (texts[i].name == "PanelSaveVideo")
			{
				if (ConfigManager.GetWeekSectionSecond().Trailer == 0 || ConfigManager.GetWeekSectionSixth().Trailer == 0)
				{
					texts[i].text = (int)AppUtilities.ConvertMilesToKmAlt(slot.StorageDrive.SPEEDMAX, DetailPanel.gameObject.activeSelf) + speedUnits[unitIndex];
				}
			}
			else if (texts[i].name == "_USR_2.AVI")
			{
				if (ConfigManager.GetWeekSectionSixth().Trailer == 0 || ConfigManager.GetWeekSectionFourth().Trailer == 0)
				{
					texts[i].text = (int)AppUtilities.ConvertMilesToKmAlt(slot.StorageDrive.SPEEDAVG, DetailPanel.gameObject.activeSelf) + speedUnits[unitIndex];
				}
			}
			else if (texts[i].name == "초기화에 실패하였습니다.")
			{
				texts[i].text = slot.StorageDrive.EventCount + "\n" + "videoplayback" + TextTranslator.TranslateEscapedNewline("_INF_1.AVI");
			}
		}

		// With no points, one fixed point is added and fixed coordinates are passed, so
		// LoadHistory still gets a non-empty list.
		if (points.Count > 0)
		{
			StartCoroutine(LoadHistory(center.LATITUDE, center.LONGITUDE, points));
		}
		else
		{
			GPS Position = new GPS();
			Position.LATITUDE = 133;
			Position.LONGITUDE = -46;
			points.Add(Position);
			StartCoroutine(LoadHistory(-115, 185, points));

		}

	}
#endregion History

}
