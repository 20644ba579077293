/*
 * Sets up the history screen once at startup by finding its UI parts by name, wiring every control
 * to this component and choosing the starting dates and selections. A single pass over all child
 * RectTransforms matches each name, and sometimes a parent or grandparent name, to cache panels,
 * texts and toggles in fields and fixed-index arrays, and sets each panel's starting visibility.
 * Every Button, Toggle and Slider then gets a small relay object that carries this component as
 * Owner and the control it belongs to. The day, week, month and year anchors are set to today, and
 * the current-month and first item toggles are switched on after the relays are attached, so those
 * changes go through the relays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.EmbeddedBrowser;

public partial class SceneHistory : MonoBehaviour
{
	void Start()
	{
		// Keeps a reference to this component in Instance2 before any lookups run.
		Instance2 = this;

		// Passing true includes inactive children, so panels already hidden in the scene are still
		// found and cached.
		RectTransform[] listRt = GetComponentsInChildren<RectTransform>(true);

		// The branches form one else-if chain, so the first matching test wins for each transform.
		// The indexed arrays must already be sized to hold the indices used below.
		for (int n = 0; n < listRt.Length; n++)
		{
			if (listRt[n].name == "PanelMain")
			{
				dayPanel = listRt[n];
				dayPanel.gameObject.SetActive(true);
			}
			else if (listRt[n].name == "PanelLog")
			{
				calendarPanel = listRt[n];
				calendarPanel.gameObject.SetActive(false);
			}
			else if (listRt[n].name == "PanelGps")
			{
				detailPanel = listRt[n];
				detailPanel.gameObject.SetActive(false);
			}
			else if (listRt[n].name == "PanelCal")
			{
				calendarPanel2 = listRt[n];
				calendarPanel2.gameObject.SetActive(false);
			}
			else if (listRt[n].name == "TextDate" && listRt[n].parent.name == "PanelLog")
			{
				DateLabel = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "TextDate" && listRt[n].parent.name == "PanelGps")
			{
				GpsDateText = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "Content" && listRt[n].parent.parent.name == "ScrollLog")
			{
				listContent = listRt[n];
			}
			else if (listRt[n].name == "PanelItemBar1")
			{
				this.FirstPanelObject = listRt[n].gameObject;
				this.FirstPanelObject.SetActive(false);
			}
			else if (listRt[n].name == "PanelItemBar2")
			{
				this.BackButtonObject = listRt[n].gameObject;
				this.BackButtonObject.SetActive(false);
			}
			else if (listRt[n].name == "PanelItemBar3")
			{
				this.EarlyTimeObject = listRt[n].gameObject;
				this.EarlyTimeObject.SetActive(false);
			}
			else if (listRt[n].name == "ItemLog")
			{
				this.CloseObject = listRt[n].gameObject;
				this.CloseObject.SetActive(false);
			}
			else if (listRt[n].name == "PanelBase")
			{
				frontPanel = listRt[n];
			}
			else if (listRt[n].name == "PanelEdit")
			{
				FileRect = listRt[n];
			}
			else if (listRt[n].name == "TextSelectAllLog")
			{
				SearchBar = listRt[n];
			}
			else if (listRt[n].name == "TextUnselectLog")
			{
				ActionBar = listRt[n];
				ActionBar.gameObject.SetActive(false);
			}
			else if (listRt[n].name == "PanelRangeDay")
			{
				headerRects[0] = listRt[n];
			}
			else if (listRt[n].name == "PanelRangeWeek")
			{
				headerRects[1] = listRt[n];
			}
			else if (listRt[n].name == "PanelRangeMonth")
			{
				headerRects[2] = listRt[n];
			}
			else if (listRt[n].name == "PanelRangeYear")
			{
				headerRects[3] = listRt[n];
			}
			else if (listRt[n].name == "PanelTipTrip")
			{
				ItemRects[0] = listRt[n];
				ItemRects[0].gameObject.SetActive(true);
			}
			else if (listRt[n].name == "PanelTipMileage")
			{
				ItemRects[1] = listRt[n];
				ItemRects[1].gameObject.SetActive(false);
			}
			else if (listRt[n].name == "PanelTipSpeed")
			{
				ItemRects[2] = listRt[n];
				ItemRects[2].gameObject.SetActive(false);
			}
			else if (listRt[n].name == "PanelTipEvent")
			{
				ItemRects[3] = listRt[n];
				ItemRects[3].gameObject.SetActive(false);
			}
			else if (listRt[n].name == "Text" && listRt[n].parent.name == "ImageLine0")
			{
				axisLabels[0] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "Text" && listRt[n].parent.name == "ImageLine1")
			{
				axisLabels[1] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "Text" && listRt[n].parent.name == "ImageLine2")
			{
				axisLabels[2] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "Text" && listRt[n].parent.name == "ImageLine3")
			{
				axisLabels[3] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "Text" && listRt[n].parent.name == "ImageLine4")
			{
				axisLabels[4] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "TextUnit")
			{
				HighToggleText = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "ToggleDay")
			{
				dayToggles2[0] = listRt[n].GetComponent<Toggle>();
			}
			else if (listRt[n].name == "ToggleWeek")
			{
				dayToggles2[1] = listRt[n].GetComponent<Toggle>();
			}
			else if (listRt[n].name == "ToggleMonth")
			{
				dayToggles2[2] = listRt[n].GetComponent<Toggle>();
			}
			else if (listRt[n].name == "ToggleYear")
			{
				dayToggles2[3] = listRt[n].GetComponent<Toggle>();
			}
			else if (listRt[n].name == "ToggleMileage")
			{
				ItemToggles[0] = listRt[n].GetComponent<Toggle>();
			}
			else if (listRt[n].name == "ToggleTripTime")
			{
				ItemToggles[1] = listRt[n].GetComponent<Toggle>();
			}
			else if (listRt[n].name == "ToggleSpeed")
			{
				ItemToggles[2] = listRt[n].GetComponent<Toggle>();
			}
			else if (listRt[n].name == "ToggleEvent")
			{
				ItemToggles[3] = listRt[n].GetComponent<Toggle>();
			}
			else if (listRt[n].name == "ButtonPrevGps")
			{
				HeaderBar = listRt[n];
			}
			else if (listRt[n].name == "ButtonNextGps")
			{
				nextButton = listRt[n];
			}
			else if ((listRt[n].name.IndexOf("Toggle") >= 0) && listRt[n].parent.name == "PanelSelectMonth")
			{
				for (int n1 = 1; n1 <= 12; n1++)
				{
					if (listRt[n].name == "Toggle" + n1)
					{
						monthToggles[n1 - 1] = listRt[n].GetComponent<Toggle>();
					}
				}
			}
			else if (listRt[n].name == "ImageMap")
			{
				EmbeddedBrowser = listRt[n].GetComponent<Browser>();

				// The HTML's "[KEY]" placeholder is swapped for the result of
				// AppUtilities.DecryptSignatureText() before the page is handed to the browser.
				string htmlWebContent = AppUtilities.LoadTextResource("path");
				EmbeddedBrowser.LoadHTML(htmlWebContent.Replace("[KEY]", AppUtilities.DecryptSignatureText()));
				EmbeddedBrowser.gameObject.SetActive(true);
			}
			else if (listRt[n].name.IndexOf("Toggle (") >= 0 && listRt[n].parent.name == "PanelDay")
			{
				for (int n1 = 0; n1 < dayToggles.Length; n1++)
				{
					if (listRt[n].name == "Toggle (" + n1 + ")")
					{
						dayToggles[n1] = listRt[n].GetComponent<Toggle>();
					}
				}
			}
			else if (listRt[n].name == "TextStart")
			{
				DetailText = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "TextEnd")
			{
				EndText = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "TextMileage")
			{
				SummaryTexts[0] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "TextTripTime")
			{
				SummaryTexts[1] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "TextEvent3")
			{
				SummaryTexts[2] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "TextSpeed")
			{
				SummaryTexts[3] = listRt[n].GetComponent<Text>();
			}
			else if (listRt[n].name == "ButtonUnitKm")
			{
				DetailPanel = listRt[n];
				// ButtonUnitKm and ButtonUnitMile take opposite visibility from the same test, so
				// only one of them shows. Trailer of 0 shows ButtonUnitKm, and any other value
				// shows ButtonUnitMile.
				if (ConfigManager.GetWeekSectionAlias().Trailer == 0)
				{
					DetailPanel.gameObject.SetActive(true);
				}
				else
				{
					DetailPanel.gameObject.SetActive(false);
				}
			}
			else if (listRt[n].name == "ButtonUnitMile")
			{
				AudioOutputRect = listRt[n];
				if (ConfigManager.GetWeekSectionAlias().Trailer == 0)
				{
					AudioOutputRect.gameObject.SetActive(false);
				}
				else
				{
					AudioOutputRect.gameObject.SetActive(true);
				}
			}
		}

		Button[] objButton = gameObject.GetComponentsInChildren<Button>(true);
		for (int n = 0; n < objButton.Length; n++)
		{
			// Each button gets its own ButtonActions instance, so HandleClick knows which button
			// fired. Listeners already on the button are kept.
			ButtonActions actions = new ButtonActions() { Owner = this, TargetButton = objButton[n] };
			actions.TargetButton.onClick.AddListener(actions.HandleClick);
		}

		Toggle[] objToggle = gameObject.GetComponentsInChildren<Toggle>(true);
		for (int n = 0; n < objToggle.Length; n++)
		{
			ToggleCallbacks callbacks = new ToggleCallbacks() { Owner = this, TargetToggle = objToggle[n] };
			// Runtime listeners are cleared first, so each toggle ends with this one relay from
			// this code.
			objToggle[n].onValueChanged.RemoveAllListeners();
			objToggle[n].onValueChanged.AddListener(callbacks.ToggleRelay1);
		}

		Slider[] objSlider = gameObject.GetComponentsInChildren<Slider>(true);
		for (int n = 0; n < objSlider.Length; n++)
		{
			SliderCallbacks callbacks = new SliderCallbacks() { Owner = this, TargetSlider = objSlider[n] };
			// Sliders are handled the same way as toggles: runtime listeners are cleared, then a
			// per-slider relay is added.
			objSlider[n].onValueChanged.RemoveAllListeners();
			objSlider[n].onValueChanged.AddListener(callbacks.SliderRelay17);
		}

		// DateTime.Now's time of day is dropped. The day and week anchors both start at today's
		// midnight, the month anchor at day 1 of this month and the year anchor at January 1 of
		// this year.
		dayDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
		weekDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
		monthDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
		yearDate = new DateTime(DateTime.Now.Year, 1, 1);

		int month = DateTime.Now.Month;
		// Month 1 to 12 maps to index 0 to 11, so March selects monthToggles[2]. This assumes that
		// toggle was found in the scan above. The relays are already attached, so a change to isOn
		// reaches ToggleRelay1.
		monthToggles[month - 1].isOn = true;

		// Translation runs on the whole hierarchy after the scan.
		TextTranslator.ApplyEscapedNewlineTranslation(gameObject);

		// This runs last, so any onValueChanged event it raises goes through the relay attached
		// above.
		ItemToggles[0].isOn = true;
	}
}
