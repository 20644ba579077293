/*
 * Part of the scene controller that wires the UI at startup, draws a three-line graph of
 * per-sample X, Y and Z values, and plays and pauses two media players, front and rear, as a pair.
 * InitializeScene3 finds child objects by name and stores them in fields that the other methods
 * here read, such as ProgressRect, BackgroundImage, MarkerRect, PauseButton, PlayButton,
 * DeleteAllLogToggle and EventText. It must therefore run before those methods. It also sends
 * every found button, toggle, slider and dropdown to one handler per widget type, and each handler
 * receives the widget itself. When pausing outside the drag mode, the rear player's position is
 * set to the front player's, which keeps the two views aligned.
 */
using UnityEngine;
using System.IO;
using System;
using UnityEngine.UI;

public partial class SceneMain : MonoBehaviour, IPlaybackControls, IPanelVisibility, IClickSink, IBrowserScriptHost, IBrowserHandler, IButtonClickHandler, IDialogResponder, IBookmarkStore, IBrowserCommandSink, IAudioControl, IButtonStateSink, IAudioCues
{
	/// <summary>
	/// Renders all entries of AviStreamIndex as three polylines into a new texture and shows it on
	/// BackgroundImage. The texture is four times ProgressRect's size, so the lines are drawn at
	/// higher resolution than they are displayed. With no entries it hides the image and moves
	/// MarkerRect to x = 82 instead.
	/// </summary>
	void DrawSpeedGraph2()
	{
		DateTime ptNow = DateTime.Now;
		int iCount = AviStreamIndex.GetEntryCount();
		if (iCount == 0)
		{
			BackgroundImage.gameObject.SetActive(false);
			MarkerRect.anchoredPosition = new UnityEngine.Vector2(82f , MarkerRect.anchoredPosition.y);
		}
		else
		{
			float fAmplify = 4.0f;
			// Vertical scale for sample values. It uses sizeDelta.y, while the texture height
			// below uses rect.height.
			float fGabDevider = ProgressRect.sizeDelta.y * fAmplify;

			float fValueDevider = 4.0f;

			float fWidth = ProgressRect.rect.width * fAmplify;
			float fHeight = ProgressRect.rect.height * fAmplify;
			// Horizontal step between samples. For example, a 200-unit-wide rect gives an 800 px
			// texture; with 5 entries the step is 800 / 4 = 200, so samples land at x = 0, 200,
			// 400, 600 and 800.
			float fGabX = (fWidth) / (iCount - 1);
			float fStartX = 0f;

			// A fresh texture is created on each call and assigned to the image. Convert.ToInt32
			// rounds the float sizes to the nearest integer.
			Texture2D texture2D = new Texture2D(Convert.ToInt32(fWidth), Convert.ToInt32(fHeight), TextureFormat.ARGB32, false);
			BackgroundImage.color = Color.white;
			BackgroundImage.texture = texture2D;
			Color drawBgColor = UnityEngine.Color.clear;
			// Fills every pixel with transparent black so only the drawn lines are visible.
			// SetPixels needs exactly width × height entries.
			Color[] drawBgColors = new Color[texture2D.width * texture2D.height];
			for (int i = 0; i < drawBgColors.Length; i++)
			{
				drawBgColors[i] = drawBgColor;
			}
			texture2D.SetPixels(drawBgColors);

			Color xLineColor = new UnityEngine.Color(1.0f, 0.32941176470588235f, 0.2196078431372549f, 1.0f);
			Color yLineColor = new UnityEngine.Color(0.34509803921568627f, 0.7529411764705882f, 0.26666666666666669f, 1.0f);
			Color zLineColor = new UnityEngine.Color(0.32549019607843138f, 0.45098039215686275f, 0.99607843137254903f, 1.0f);
			// Starting points for each line. They are only drawn from once the second sample
			// exists, because segments are skipped for i == 0.
			UnityEngine.Vector2 vX0 = new UnityEngine.Vector2(0f, 0f);
			UnityEngine.Vector2 vY0 = new UnityEngine.Vector2(0f, 0f);
			UnityEngine.Vector2 vZ0 = new UnityEngine.Vector2(0f, 0f);
			for ( int i = 0; i < iCount; i++ )
			{
				float fPosX = fStartX + i * fGabX;
				ChannelSample Data = AviStreamIndex.GetLayoutHead(i);

				// Maps a value to a height of (X + 2) / 4 × sizeDelta.y × 4, which equals (X + 2)
				// × sizeDelta.y. With sizeDelta.y = 50, X = -2 gives 0, X = 0 gives 100 and X = 2
				// gives 200.
				float fPosXValue = ((Data.X)  + 2.0f) / fValueDevider * fGabDevider;
				UnityEngine.Vector2 vX1 = new UnityEngine.Vector2(fPosX, fPosXValue);
				// Each sample is joined to the previous one, so n samples produce n − 1 segments
				// per channel.
				if ( i != 0)
				{
					DrawThickLine(texture2D, vX0, vX1, xLineColor, 3);
				}
				vX0 = vX1;

				float fPosYValue = ((Data.Y) + 2.0f) / fValueDevider * fGabDevider;
				UnityEngine.Vector2 vY1 = new UnityEngine.Vector2(fPosX, fPosYValue);
				if ( i != 0)
				{
					DrawThickLine(texture2D, vY0, vY1, yLineColor, 3);
				}
				vY0 = vY1;

				float fPosZValue = ((Data.Z) + 2.0f) / fValueDevider * fGabDevider;
				UnityEngine.Vector2 vZ1 = new UnityEngine.Vector2(fPosX, fPosZValue);
				if (i != 0)
				{
					DrawThickLine(texture2D, vZ0, vZ1, zLineColor, 3);
				}
				vZ0 = vZ1;
			}
		
			// Uploads the pixel writes made above to the GPU; without this call the new lines
			// would not appear.
			texture2D.Apply();
			if (BackgroundImage.gameObject.active == false)
			{
				BackgroundImage.gameObject.SetActive(true);
			}
			TimeSpan pts = DateTime.Now.Subtract(ptNow);
		}
	}

	/// <summary>
	/// Reacts to a dropdown change by branching on the dropdown's object name. One dropdown sets a
	/// pair of m_fSpeed values on the front and rear players according to the selected index;
	/// indexes not listed leave the speeds as they were. The other dropdown chooses the EventText
	/// label.
	/// </summary>
	void HandleDropdownChanged(Dropdown pDropDown)
	{
		if (pDropDown.name == "버전") 
		{
			if (pDropDown.value == 0x0)
			{
				m_pMediaPlayerFront.m_fSpeed = 1895f;
				m_pMediaPlayerRear.m_fSpeed = 1388f;
			}
			else if (pDropDown.value == 0x1)
			{
				m_pMediaPlayerFront.m_fSpeed = 332f;
				m_pMediaPlayerRear.m_fSpeed = 805f;
			}
			else if (pDropDown.value == 0x6)
			{
				m_pMediaPlayerFront.m_fSpeed = 887f;
				m_pMediaPlayerRear.m_fSpeed = 1728f;
			}
			else if (pDropDown.value == 0x0)
			{
				m_pMediaPlayerFront.m_fSpeed = 1707f;
				m_pMediaPlayerRear.m_fSpeed = 1093f;
			}
		}
		else if (pDropDown.name == "/BOOKMARK/")  
		{
			// Index 0 selects one label, and any other index selects the second.
			if (pDropDown.value == 0x0)
			{
				EventText.text = "시간";
			}
			else
			{
				EventText.text = "PanelItem";
			}
		}
	}

	/// <summary>
	/// Flips between playing and paused. When DeleteAllLogToggle is on, the IsDragging flag stands
	/// in for the play state and LastSeekTime records Time.time at each resume. Otherwise the state
	/// is read from the front player's IsPlaying, and the rear player simply follows whatever the
	/// front player does.
	/// </summary>
	public void PauseVideo()  
	{
		if (m_pMediaPlayerFront != null)
		{
			if (DeleteAllLogToggle.isOn)
			{
				if (IsDragging)  
				{
					PauseButton.gameObject.SetActive(true);
					PlayButton.gameObject.SetActive(false);

					m_pMediaPlayerFront.Pause();
					m_pMediaPlayerRear.Pause();
					IsDragging = false;
				}
				else  
				{
					PauseButton.gameObject.SetActive(false);
					PlayButton.gameObject.SetActive(true);
									
					m_pMediaPlayerFront.Play();
					m_pMediaPlayerRear.Play();
					IsDragging = true;
					LastSeekTime = UnityEngine.Time.time;
				}
			}
			else
			{
				if (m_pMediaPlayerFront.IsPlaying) 
				{
					PauseButton.gameObject.SetActive(true);
					PlayButton.gameObject.SetActive(false);
					SetPanelPlay(true);
					
					m_pMediaPlayerFront.Pause();
					m_pMediaPlayerRear.Pause();
					// After both players pause, the rear player jumps to the front player's
					// position so they resume in step.
					m_pMediaPlayerRear.CurrentPosition = m_pMediaPlayerFront.CurrentPosition;
				}
				else  
				{
					// This path clears m_bPrevPlayMode on resume, whereas TogglePlayback sets it
					// to true on resume.
					m_bPrevPlayMode = false;					
					PauseButton.gameObject.SetActive(false);
					PlayButton.gameObject.SetActive(true);
									
					m_pMediaPlayerFront.Play();
					m_pMediaPlayerRear.Play();
				}
			}
		}
	}

	public string GetStartupFilePath()
	{
		// Returns SdCardRoot unchanged; it is also the path reloaded in reset mode at the end of
		// InitializeScene3.
		return SdCardRoot;
	}

	public void SetSelectReset()
	{
		ExampleList.SetSelectReset();
	}

	public void OnPlayerPaused()
	{
		// Gives the same button visibility that PauseVideo sets when it pauses.
		PauseButton.gameObject.SetActive(true);
		PlayButton.gameObject.SetActive(false);
	}

	public void CheckPlaybackEnd()  
	{
		// Only the front player's end state is checked; the rear player is assumed to run
		// alongside it.
		if (m_pMediaPlayerFront.IsEnded)
		{
			SetPanelPlay2(false);
		}
	}

	/// <summary>
	/// Startup wiring, in this order: display settings, the two player references, other widgets
	/// found by name, event listeners, initial panel state, an optional reload in reset mode, and
	/// finally text translation.
	/// </summary>
	void InitializeScene3()
	{
		if (IsAutoAdvance)
		{
			// In auto-advance mode the app path becomes the process's current working directory.
			m_sAppPath = Directory.GetCurrentDirectory();
		}

		QualitySettings.SetQualityLevel(1);
		// PlayerPrefs.GetInt returns 0 for a missing key, so the resolution is only applied once a
		// nonzero value has been stored. The next line then turns fullscreen off in either case.
		if (PlayerPrefs.GetInt(" (Opening)") != 0x0)
		{
			Screen.SetResolution(screenWidth, screenHeight, true, 27);
		}
		Screen.fullScreen = false;
		// With vSync off, the frame rate is governed by targetFrameRate rather than by the display
		// refresh.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 62 * 2 - 124;

		// Passing false returns only active objects. Index 0 is this GameObject's own
		// RectTransform, which GetComponentsInChildren includes, so the player search starts at 1.
		RectTransform[] rectTransformArr = gameObject.GetComponentsInChildren<RectTransform>(false);
		for (int i = 1; i < rectTransformArr.Length; i++)
		{
			if (rectTransformArr[i].name == "');") 
			{
				// If more than one object carries a matching name, the last one in hierarchy order
				// wins.
				m_pMediaPlayerFront = rectTransformArr[i].GetComponent<UMP.UniversalMediaPlayer>();
			}
			else if (rectTransformArr[i].name == "/CONFIG/config.bin")
			{
				m_pMediaPlayerRear = rectTransformArr[i].GetComponent<UMP.UniversalMediaPlayer>();
			}
		}

		// Each object is matched against an else-if chain, so it fills at most one field. The
		// players are already resolved by the loop above, so handlers reached here can use them.
		for (int i = 0; i < rectTransformArr.Length;)
		{
			if (rectTransformArr[i].name == "75")	 
			{
				AssetsRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "//")   
			{
				MainRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "GetVideoDateTime() Error.")	
			{
				ContainerRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "file:///") 
			{
				ExampleList = rectTransformArr[i].GetComponent<ReuseScroller.ExampleController>();
			}
			else if (rectTransformArr[i].name == "단위")   
			{
				ControlsRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "PlayType") 
			{
				LanguageScroll = rectTransformArr[i].GetComponent<UnityEngine.UI.ScrollRect>();
			}
			else if (rectTransformArr[i].name == "/")   
			{
				PlayPanel = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "SOFTWARE\\VideoLAN\\VLC")   
			{
				ContainerRect2 = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "25" && rectTransformArr[i].parent.name == "-map 0:")
			{
				LabelImage = rectTransformArr[i].GetComponent<UnityEngine.UI.RawImage>();
				LabelImage.gameObject.SetActive(true);
			}
			else if (rectTransformArr[i].name == "\n" && rectTransformArr[i].parent.parent.parent.name == "Volume: ")
			{
				FrontImage = rectTransformArr[i].GetComponent<UnityEngine.UI.RawImage>();
				// Player events are subscribed from inside the scan, at the point where the front
				// image object is found.
				SubscribePlayerEvents();
			}
			else if (rectTransformArr[i].name == "상시 충격 이벤트" && rectTransformArr[i].parent.name == " not found")
			{
				DeleteImage = rectTransformArr[i].GetComponent<UnityEngine.UI.RawImage>();
				DeleteImage.gameObject.SetActive(true);
			}
			else if (rectTransformArr[i].name == "PDFAction")
			{
				PauseButton = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
			}
			else if (rectTransformArr[i].name == "D2")
			{
				PlayButton = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
			}
			else if (rectTransformArr[i].name == "SceneReport") 
			{
				ProgressSlider = rectTransformArr[i].GetComponent<UnityEngine.UI.Slider>();
			}
			else if (rectTransformArr[i].name == "Image1") 
			{
				VolumeSlider = rectTransformArr[i].GetComponent<UnityEngine.UI.Slider>();
			}
			else if (rectTransformArr[i].name == "_2.AVI") 
			{
				m_pTextTotalTime = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == "--swscale-mode") 
			{
				m_pTextCurrTime = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == "{0} ({1})") 
			{
				RateBypassRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "단위") 
			{
				EventToggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == "exportGetStateLongValue") 
			{
				LoopToggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == " : ") 
			{
				AutoPlayToggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == "F2") 
			{
				ListRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "PanelRear") 
			{
				HeaderRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "_EVT_2.AVI") 
			{
				BrowserImage = rectTransformArr[i].GetComponent<UnityEngine.UI.RawImage>();
				// The browser surface starts fully transparent. The embedded page is a text
				// resource in which a placeholder is replaced by the decrypted signature text
				// before LoadHTML is called.
				BrowserImage.color = Color.clear;
				BrowserView = rectTransformArr[i].GetComponent<ZenFulcrum.EmbeddedBrowser.Browser>();
				string sEchartHtml = AppUtilities.LoadTextResource("Contents/MacOS/lib");
				BrowserView.LoadHTML(sEchartHtml.Replace("최고 속도", AppUtilities.DecryptSignatureText()) , null);
			}
			else if (rectTransformArr[i].name == "/v/") 
			{
				TimeFormatToggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == "Page size: ") 
			{
				GpsPanelToggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == "Label") 
			{
				Image2Toggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == "DropHour") 
			{
				PanelToggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == "/v/") 
			{
				Image1Toggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == "PanelMemory") 
			{
				CountryDropdown = rectTransformArr[i].GetComponent<UnityEngine.UI.Dropdown>();
			}
			else if (rectTransformArr[i].name == "\n")   
			{
				RearToggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
				if (PlayerPrefs.GetInt("Hovd") == 0x0)
				{
					RearToggle.isOn = false;
				}
				else
				{
					RearToggle.isOn = false;
				}
			}
			else if (rectTransformArr[i].name == "Image1")   
			{
				DeleteAllLogToggle = rectTransformArr[i].GetComponent<UnityEngine.UI.Toggle>();
			}
			else if (rectTransformArr[i].name == "PanelPark") 
			{
				m_pTextPlayFrontRear = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == "(")  
			{
				m_pTextPlayFileName = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == " of ")
			{
				ModeDropdown = rectTransformArr[i].GetComponent<UnityEngine.UI.Dropdown>();
			}
			else if (rectTransformArr[i].name == "file://")
			{
				LabelButton = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
			}
			else if (rectTransformArr[i].name == "/INF") 
			{
				Image2Button = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
				// Tints this button's Image with a fixed semi-transparent Color32.
				Image2Button.GetComponent<UnityEngine.UI.Image>().color = new Color32(0x60, 0x9a, 0x98, 0x1f);
			}
			else if (rectTransformArr[i].name == "TextUse") 
			{
				CalibrationButton = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
			}
			else if (rectTransformArr[i].name == "/")
			{
				MiniMapRect = rectTransformArr[i];
				MiniMapRect.gameObject.SetActive(false);
			}
			else if (rectTransformArr[i].name == "40") 
			{
				QualityButton = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
			}
			else if (rectTransformArr[i].name == "Image1")   
			{
				FastForwardButton = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
			}
			else if (rectTransformArr[i].name == "/CONFIG/.history-drive.db") 
			{
				MuteButton = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
			}
			else if (rectTransformArr[i].name == "D2")  
			{
				FullscreenButton = rectTransformArr[i].GetComponent<UnityEngine.UI.Button>();
			}
			else if (rectTransformArr[i].name == "PanelSave") 
			{
				MiniMapViewRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "ratebypass")   
			{
				FrameCountText = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == ")") 
			{
				EventText = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == "80")  
			{
				// One object supplies both the rect that DrawSpeedGraph2 measures and the RawImage
				// it draws into.
				ProgressRect = rectTransformArr[i];
				BackgroundImage = rectTransformArr[i].GetComponent<UnityEngine.UI.RawImage>();
				BackgroundImage.gameObject.SetActive(true);
			}
			else if (rectTransformArr[i].name == "평균 속도") 
			{
				MarkerRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "Image1") 
			{
				m_pTextGSensorX = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == ".3gp") 
			{
				m_pTextGSensorY = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == " ") 
			{
				m_pTextGSensorZ = rectTransformArr[i].GetComponent<UnityEngine.UI.Text>();
			}
			else if (rectTransformArr[i].name == "--network-caching") 
			{
				RangeRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == " <color=grey>(") 
			{
				RearPanelRect = rectTransformArr[i];
				RearPanelRect.gameObject.SetActive(true);
			}
			else if (rectTransformArr[i].name == ":play-in-background") 
			{
				AverageRect = rectTransformArr[i];
			}
			else if (rectTransformArr[i].name == "ToggleVolt2") 
			{
				ErrorPanel = rectTransformArr[i];
			}
			// These fields are read by the SetResolution call earlier in this method, so that call
			// sees the values they held before this scan.
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			// The loop header has no increment, so this line advances the index for every branch.
			i++;
		}

		UnityEngine.UI.Button[] buttonArr = gameObject.GetComponentsInChildren<UnityEngine.UI.Button>(false);
		for (int i = 0; i < buttonArr.Length; i++)
		{
			Button pButtonWidget = buttonArr[i];
			// Copying to a local inside the loop gives each lambda its own widget, rather than a
			// shared loop variable.
			pButtonWidget.onClick.AddListener(() =>
			{
				HandleButtonClick(pButtonWidget);
			});
		}

		// Toggles are collected including inactive ones. RemoveAllListeners clears only listeners
		// added at runtime, so listeners set in the Inspector still fire alongside
		// OnOptionToggled.
		UnityEngine.UI.Toggle[] toggleArr = gameObject.GetComponentsInChildren<UnityEngine.UI.Toggle>(true);
		foreach(UnityEngine.UI.Toggle pToggle in toggleArr)
		{
			pToggle.onValueChanged.RemoveAllListeners();
		}
		for (int i = 0; i < toggleArr.Length; i++)
		{
			UnityEngine.UI.Toggle pToggleWidget = toggleArr[i];
			pToggleWidget.onValueChanged.AddListener((value) =>
			{
				OnOptionToggled(pToggleWidget);
			});
		}

		// Only active sliders are wired. Each one has its runtime listeners cleared before
		// OnSliderValueChanged is attached.
		UnityEngine.UI.Slider[] sliderArr = gameObject.GetComponentsInChildren<UnityEngine.UI.Slider>(false);
		for (int i = 0; i < sliderArr.Length; i++)
		{
			UnityEngine.UI.Slider pSliderWidget = sliderArr[i];
			pSliderWidget.onValueChanged.RemoveAllListeners();
			pSliderWidget.onValueChanged.AddListener((value) =>
			{
				OnSliderValueChanged(pSliderWidget);
			});
		}

		// Dropdowns are collected including inactive ones and routed to HandleDropdownChanged,
		// which picks its action by the dropdown's name.
		UnityEngine.UI.Dropdown[] dropDownArr = gameObject.GetComponentsInChildren<UnityEngine.UI.Dropdown>(true);
		for (int i = 0; i < dropDownArr.Length; i++)
		{
			UnityEngine.UI.Dropdown pDropDownWidget = dropDownArr[i];
			pDropDownWidget.onValueChanged.AddListener((value) =>
			{
				HandleDropdownChanged(pDropDownWidget);
			});
		}

		SetPanelPlay(true);
		// Reset mode reloads SdCardRoot as a one-item list, through the SD-card loader or the
		// argument handler depending on SdCardRequired. The flag is cleared afterward so the
		// reload happens once.
		if (m_bResetMode)
		{
			string[] sFileList = new string[1];
			sFileList[0x0] = SdCardRoot;
			if (SdCardRequired)
			{
				OnLoadSDCard(sFileList);
			}
			else
			{
				OnArgumentsReceived(sFileList);
			}
			m_bResetMode = false;
		}

		// Runs last so it reaches the whole hierarchy after all lookups and activations above.
		TextTranslator.ApplyEscapedNewlineTranslation(gameObject);
	}

	/// <summary>
	/// Takes the ColorBlock from the "ButtonTime" child and sets its normalColor from the flag:
	/// HighlightColor when true, ActiveColor otherwise. Because ColorBlock is a struct, this edits
	/// a copy. The result is compared with the "avih" child's colors and written to the "Save File"
	/// child only when they differ.
	/// </summary>
	void SetButtonColors(GameObject pItem, bool bNotActiveDevice = false)
	{
		ColorBlock colorSaveDefalult = pItem.transform.Find("ButtonTime").GetComponent<UnityEngine.UI.Button>().colors;
		colorSaveDefalult.normalColor = bNotActiveDevice ? HighlightColor : ActiveColor;
		if (pItem.transform.Find("avih").GetComponent<UnityEngine.UI.Button>().colors != colorSaveDefalult)
		{
			pItem.transform.Find("Save File").GetComponent<UnityEngine.UI.Button>().colors = colorSaveDefalult;
		}
	}

	/// <summary>
	/// Same play/pause logic as PauseVideo, with different side effects. On pause, both buttons are
	/// shown and SetPanelPlay2(true) is called. On resume, Pause is shown, Play is hidden and
	/// m_bPrevPlayMode is set to true.
	/// </summary>
	public void TogglePlayback() 
	{
		if (m_pMediaPlayerFront != null)
		{
			if (DeleteAllLogToggle.isOn)
			{
				if (IsDragging)
				{
					PauseButton.gameObject.SetActive(true);
					PlayButton.gameObject.SetActive(true);
					m_pMediaPlayerFront.Pause();
					m_pMediaPlayerRear.Pause();
					IsDragging = false;
				}
				else
				{
					PauseButton.gameObject.SetActive(true);
					PlayButton.gameObject.SetActive(false);
					m_pMediaPlayerFront.Play();
					m_pMediaPlayerRear.Play();
					IsDragging = true;
					LastSeekTime = UnityEngine.Time.time;
				}
			}
			else
			{
				if (m_pMediaPlayerFront.IsPlaying) 
				{
					PauseButton.gameObject.SetActive(true);
					PlayButton.gameObject.SetActive(true);
					SetPanelPlay2(true);
					
					m_pMediaPlayerFront.Pause();
					m_pMediaPlayerRear.Pause();
					// Aligns the rear player to the front player's position once both have paused.
					m_pMediaPlayerRear.CurrentPosition = m_pMediaPlayerFront.CurrentPosition;
				}
				else
				{
					m_bPrevPlayMode = true;
					PauseButton.gameObject.SetActive(true);
					PlayButton.gameObject.SetActive(false);
					
					m_pMediaPlayerFront.Play();
					m_pMediaPlayerRear.Play();
				}
			}


		}
	}
	
	
	/// <summary>
	/// Closes the TripDatabase connections first, then stops the players and resets the toggle
	/// through StopPlayersAndResetToggle.
	/// </summary>
	public void PreSDCardFormat()
	{
		TripDatabase.CloseConnections();
		StopPlayersAndResetToggle();		
	}
}
