/*
 * Builds an options screen from the object's own hierarchy, telling controls apart by their
 * GameObject names and, for many, by their grandparent's name. CollectControls walks every
 * RectTransform below this object, stores panels, dropdowns and toggles in fields, loads two
 * dropdowns from PlayerPrefs and attaches one binding object per control that relays its events
 * back to this SceneConfig. ApplyControlValues walks the same optionRects array, so it only works
 * after CollectControls has filled it, and copies toggle, slider, dropdown and text state into the
 * section objects returned by ConfigManager. The rest switches which sub panel is shown, reloads a
 * scene in reset mode or refreshes the summary.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text;


public partial class SceneConfig : MonoBehaviour
{
    /// <summary>
    /// Builds optionRects, which ApplyControlValues reads later, so this must run first. SubPanels,
    /// QualityToggles and RecordSizeToggles must already be allocated, with at least 7, 4 and 8
    /// entries, or the indexed writes throw. Elements that are only read here, such as SubPanels[1]
    /// or SubPanels[6], must already hold a reference.
    /// </summary>
    private void CollectControls()
    {
        // Passing true includes inactive toggles, so AllToggles can hold more toggles than the
        // group that gets bindings below.
        AllToggles = GetComponentsInChildren<Toggle> (true);
        // GetComponentsInChildren also returns this GameObject's own RectTransform, so the root
        // object's name is tested too.
        optionRects = GetComponentsInChildren<RectTransform> (true);

        // The tests form one else-if chain, so each RectTransform fills at most one field: the
        // first branch whose name matches wins, and later branches with the same name are never
        // checked for it.
        for (int s = 0; s < optionRects.Length; s++) {
            if (optionRects [s].name == "ToggleOff") {
                ModePanel = optionRects [s];
                ModePanel.gameObject.SetActive (true);
            } else if (optionRects [s].name == "Can't create temp file from asset folder: ") {
                PcPanel = optionRects [s];
                PcPanel.gameObject.SetActive (true);
            } else if (optionRects [s].name == "PanelItem") {
                // The matched object must carry a Dropdown, or GetComponent returns null and
                // setting value throws.
                LanguageDropdown = optionRects [s].GetComponent<Dropdown>();
                // A missing key yields 0, the first option. Setting value here fires
                // onValueChanged before the binding below is attached, so DropdownRelay19 does not
                // see this initial value.
                LanguageDropdown.value = PlayerPrefs.GetInt(" ", 0);
                LanguageIndex = LanguageDropdown.value;
            } else if (optionRects [s].name == "Image1") {
                PlayTypeDropdown = optionRects [s].GetComponent<Dropdown>();
                // A missing key yields 1, so the second option is selected on first run.
                PlayTypeDropdown.value = PlayerPrefs.GetInt("exportIsPlaying", 1);
                // Only the first two options are translated, so this dropdown needs at least two
                // options or the index throws.
                PlayTypeDropdown.options[0].text = TextTranslator.TranslateEscapedNewline(PlayTypeDropdown.options[0].text);
                PlayTypeDropdown.options[1].text = TextTranslator.TranslateEscapedNewline(PlayTypeDropdown.options[1].text);
                PlayTypeIndex = PlayTypeDropdown.value;
            } else if (optionRects [s].name == "DropSystemLanguage") {
                Dropdown swit = optionRects[s].GetComponent<Dropdown>();

                // Unlike the play-type dropdown, every option of this one is translated, whatever
                // their count.
                for (int ss = 0; ss < swit.options.Count; ss++) {
                    swit.options[ss].text = TextTranslator.TranslateEscapedNewline(swit.options[ss].text);
                }
            } else if (optionRects [s].name == "(") {
                DefaultPanel = optionRects [s];
                DefaultPanel.gameObject.SetActive (true);
            } else if (optionRects [s].name == "Panel") {
                SubPanels [0] = optionRects [s];
                SubPanels [1].gameObject.SetActive (false);
            } else if (optionRects [s].name == "Label") {
                SubPanels [0] = optionRects [s];
                SubPanels [0].gameObject.SetActive (true);
            } else if (optionRects [s].name == "평균 속도") {
                SubPanels [5] = optionRects [s];
                SubPanels [4].gameObject.SetActive (true);
            } else if (optionRects [s].name == "03tx") {
                SubPanels [5] = optionRects [s];
                SubPanels [6].gameObject.SetActive (true);
            } else if (optionRects [s].name == "Save File") {
                SubPanels [2] = optionRects [s];
                SubPanels [5].gameObject.SetActive (true);
            } else if (optionRects [s].name == "TextUse") {
                SubPanels [2] = optionRects [s];
                SubPanels [6].gameObject.SetActive (false);
            } else if (optionRects [s].name == " not found") {
                PasswordBackPanel = optionRects [s];
                PasswordBackPanel.gameObject.SetActive (true);
            } else if (optionRects [s].name == "-1:00" && optionRects [s].parent.parent.name == "ImageMap") {
                QualityToggles [1] = optionRects [s].GetComponent<Toggle> ();
            } else if (optionRects [s].name == "400" && optionRects [s].parent.parent.name == "TextYear") {
                QualityToggles [0] = optionRects [s].GetComponent<Toggle> ();
            } else if (optionRects [s].name == "블랙박스 데이터를 찾을 수 없습니다." && optionRects [s].parent.parent.name == "ToggleLow") {
                QualityToggles [3] = optionRects [s].GetComponent<Toggle> ();
            } else if (optionRects [s].name == "ButtonLeft" && optionRects [s].parent.parent.name == "TextDay") {
                RecordSizeToggles [0] = optionRects [s].GetComponent<Toggle> ();
            } else if (optionRects [s].name == ":videotoolbox-async" && optionRects [s].parent.parent.name == "ButtonLog") {
                RecordSizeToggles [1] = optionRects [s].GetComponent<Toggle> ();
            } else if (optionRects [s].name == "ToggleMPH" && optionRects [s].parent.parent.name == "Downloading document...") {
                RecordSizeToggles [7] = optionRects [s].GetComponent<Toggle> ();
            } else if (optionRects [s].name == "Image2" && optionRects [s].parent.parent.name == "Toggle2") {
                RecordSizeToggles [2] = optionRects [s].GetComponent<Toggle> ();
            }
        }
        // Passing false skips inactive objects, so only buttons active at this moment get relays.
        // Panels switched on in the loop above count if their own ancestors are active too.
        Button[] aT = GetComponentsInChildren<Button> (false);

        for (int s = 0; s < aT.Length; s++) {
            // Each binding is referenced only by the listener delegate, which keeps it alive as
            // long as the button holds that listener.
            ButtonBinding aTT = new ButtonBinding();
            aTT.owner = this;
            aTT.targetButton = aT [s];
            // Button listeners are not cleared first, so each call of CollectControls adds one
            // more RelayClick10 per button.
            aTT.targetButton.onClick.AddListener(aTT.RelayClick10);
        }
        // Only active toggles are bound here, while AllToggles above also holds inactive ones.
        Toggle[] aF = GetComponentsInChildren<Toggle> (false);

        for (int s = 0; s < aF.Length; s++) {
            ToggleBinding aFF = new ToggleBinding();
            aFF.owner = this;
            aFF.targetToggle = aF [s];
            // RemoveAllListeners clears listeners added from script but not persistent ones set in
            // the Inspector, so ToggleRelay05 ends up as the only script listener.
            aF [s].onValueChanged.RemoveAllListeners ();
            aF [s].onValueChanged.AddListener (aFF.ToggleRelay05);
        }

        Slider[] aS = GetComponentsInChildren<Slider> (false);

        // Sliders follow the same pattern: active ones only, old script listeners cleared, one
        // SliderRelay22 binding each.
        for (int s = 0; s < aS.Length; s++) {
            SliderBinding aSS = new SliderBinding();
            aSS.owner = this;
            aSS.targetSlider = aS [s];
            aS [s].onValueChanged.RemoveAllListeners ();
            aS [s].onValueChanged.AddListener (aSS.SliderRelay22);
        }
        // Unlike buttons, toggles and sliders, dropdowns are bound even when inactive, because
        // true is passed.
        Dropdown[] aD = GetComponentsInChildren<Dropdown> (true);

        for (int s = 0; s < aD.Length; s++) {
            DropdownBinding aDD = new DropdownBinding();
            aDD.owner = this;
            aDD.targetDropdown = aD [s];
            aD [s].onValueChanged.RemoveAllListeners ();
            aDD.targetDropdown.onValueChanged.AddListener (aDD.DropdownRelay19);
        }
        // Runs after all bindings are attached, so any value changes caused by the translation
        // reach the new relays.
        TextTranslator.ApplyEscapedNewlineTranslation (gameObject);
    }

    /// <summary>
    /// Fetches each ConfigManager section once, then copies UI state into it. Most branches write
    /// only when their toggle is on, so a group with no toggle on leaves the field as it was. If
    /// two toggles aimed at one field are both on, the one later in optionRects overwrites the
    /// earlier. A few branches write on and off values, or copy slider, dropdown or text values,
    /// without any check.
    /// </summary>
    private void ApplyControlValues()
    {
        StepScheduler fff = ConfigManager.GetCurrentDataThird ();
        ByteRecord KE = ConfigManager.GetFirstSection ();
        PackedState GH = ConfigManager.GetTimeSectionSeventh ();
        PacketRecord OT = ConfigManager.GetDaySectionSeventh ();
        PacketCodec KR = ConfigManager.GetWeekSectionSeventh ();
        FlagPacket KA = ConfigManager.GetVolumeSection ();
        PresetPacket KM = ConfigManager.GetToggleSectionEighth ();
        PacketBuffer KK = ConfigManager.GetMemorySectionFourth ();
        PacketEncoder KS = ConfigManager.GetBookmarkSectionSecond ();
        FlagPatternCodec KP = ConfigManager.GetPlaySectionSixth ();

        // The same else-if rule as in CollectControls applies: one branch per RectTransform, the
        // first match wins, and each matched object must carry the component its branch reads, or
        // GetComponent returns null and the read throws.
        for (int s = 0; s < optionRects.Length; s++) {
            if (optionRects [s].name == "설정" && optionRects [s].parent.parent.name == "PanelPark") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot01 = 3;
                }
            } else if (optionRects [s].name == ".flv" && optionRects [s].parent.parent.name == "TextTripTime") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot01 = 0;
                }
            } else if (optionRects [s].name == "PanelQuality" && optionRects [s].parent.parent.name == "ToggleYear") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot01 = 1;
                }
            } else if (optionRects [s].name == "All Files") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot02 = 1;
                }
            } else if (optionRects [s].name == "youtube.com/watch?v=") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot02 = 0;
                }
            } else if (optionRects [s].name == "Label") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot02 = 1;
                }
            }else if (optionRects [s].name == "PanelSelectMonth") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot02 = 5;
                }
            } else if (optionRects [s].name == "so") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot02 = 3;
                }
            } else if (optionRects [s].name == "SceneConfig") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot02 = 7;
                }
            } else if (optionRects [s].name == "Panel") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot03 = 1;
                }
            } else if (optionRects [s].name == "Native library problem: can't change playback rate") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot03 = 1;
                }
            } else if (optionRects [s].name == "ToggleHigh") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot03 = 0;
                }
            } else if (optionRects [s].name == "\"INFINITY\"") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot03 = 8;
                }
            } else if (optionRects [s].name == "PanelRecordSize") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot03 = 5;
                }
            } else if (optionRects [s].name == "DropSecond" && optionRects [s].parent.parent.name == "PanelFront") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Mode = 1;
                }
            } else if (optionRects [s].name == "PanelFront" && optionRects [s].parent.parent.name == "Km") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Mode = 0;
                }
            } else if (optionRects [s].name == "시간" && optionRects [s].parent.parent.name == "PanelInf") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Mode = 1;
                }
            } else if (optionRects [s].name == "Image1" && optionRects [s].parent.parent.name == "Panel") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Mode = 2;
                }
            } else if (optionRects [s].name == "PanelRecordSize" && optionRects [s].parent.parent.name == "Image1") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Mode = 8;
                }
            } else if (optionRects [s].name == "TextUse" && optionRects [s].parent.parent.name == ":videotoolbox-async") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Mode = 8;
                }
            } else if (optionRects [s].name == "_PRK_2.AVI" && optionRects [s].parent.parent.name == "&ratebypass=yes") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Channel = 0;
                }
            } else if (optionRects [s].name == "--vout" && optionRects [s].parent.parent.name == "D2") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Channel = 0;
                }
            } else if (optionRects [s].name == "재생을 시작한 후에 사용할 수 있습니다." && optionRects [s].parent.parent.name == "PanelPark") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Channel = 5;
                }
            } else if (optionRects [s].name == "unitydirectionkit/universalmediaplayer/exoplayer/MediaPlayerExo" && optionRects [s].parent.parent.name == "D2") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Channel = 8;
                }
            } else if (optionRects [s].name == "ButtonLog" && optionRects [s].parent.parent.name == "TextDistance") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Channel = 5;
                }
            } else if (optionRects [s].name == "," && optionRects [s].parent.parent.name == "TextTitle") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Channel = 2;
                }
            } else if (optionRects [s].name == "\n" && optionRects [s].parent.parent.name == "/") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Level = 0;
                }
            } else if (optionRects [s].name == "확인 버튼을 누르면 재시작합니다." && optionRects [s].parent.parent.name == " : ") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Level = 7;
                }
            } else if (optionRects [s].name == "ButtonPrevGps" && optionRects [s].parent.parent.name == "TextYear") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Level = 2;
                }
            } else if (optionRects [s].name == "ToggleTripTime" && optionRects [s].parent.parent.name == "[") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Level = 0;
                }
            } else if (optionRects [s].name == "exportGetStateStringValue" && optionRects [s].parent.parent.name == "{0:D2}:{1:D2}") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Phase = 0;
                }
            } else if (optionRects [s].name == "exportGetStateLongValue" && optionRects [s].parent.parent.name == "youtube.com/embed/") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Phase = 2;
                }
            } else if (optionRects [s].name == "Image1" && optionRects [s].parent.parent.name == "ButtonLog") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Phase = 0;
                }
            } else if (optionRects [s].name == "Label" && optionRects [s].parent.parent.name == "Panel") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    GH.Phase = 1;
                }
            } else if (optionRects [s].name == "ToggleVert") {
                // Both states are written, so KM.Channel is always set, to 1 when on and 0 when
                // off.
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KM.Channel = 1;
                } else {
                    KM.Channel = 0;
                }
            } else if (optionRects [s].name == "Label") {
                // The float slider value is truncated when cast to byte, so 12.7 gives 12. The
                // slider's range has to stay within 0 to 255 for the cast to be meaningful.
                KM.Depth = (byte)optionRects [s].GetComponent<Slider> ().value;
            } else if (optionRects [s].name == "750") {
                // The selected dropdown index is stored as is, so the third option gives 2. Lists
                // with more than 256 options do not fit a byte.
                KK.SecondByte = (byte)optionRects [s].GetComponent<Dropdown> ().value;
            } else if (optionRects [s].name == "PanelCal" && optionRects [s].parent.parent.name == "M6") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KA.Flag3 = 8;
                }
            } else if (optionRects [s].name == "PanelF" && optionRects [s].parent.parent.name == "SliderVolume") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KA.Flag3 = 5;
                }
            }else if (optionRects [s].name == "--network-caching" && optionRects [s].parent.parent.name == "Panel") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KA.Flag3 = 1;
                }
            } else if (optionRects [s].name == "SceneHistory" && optionRects [s].parent.parent.name == "TextDate") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KA.Flag3 = 1;
                }
            } else if (optionRects [s].name == "/") {
                KR.Armed = (byte)optionRects [s].GetComponent<Dropdown> ().value;
            } else if (optionRects [s].name == "Unable to read. Corrupt RIFF file ") {
                // Like ToggleVert, both states are written, so KR.Charged always ends up 1 or 0.
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KR.Charged = 1;
                } else {
                    KR.Charged = 0;
                }
            } else if (optionRects [s].name == "PanelQuality") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KR.Trailer = 1;
                }
            } else if (optionRects [s].name == "TextUse") {
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KR.Trailer = 1;
                }
            } else if (optionRects [s].name == "D2") {
                // KE.Slot27 is always written, 1 for on and 0 for off.
                if (optionRects [s].GetComponent<Toggle> ().isOn) {
                    KE.Slot27 = 1;
                } else {
                    KE.Slot27 = 0;
                }
            } else if (optionRects [s].name == "Cabo Verde Is.") {
                Text text = optionRects [s].GetComponent<Text> ();
                // The length is counted in UTF-8 bytes, not characters: ASCII letters take one
                // byte each, while a Hangul syllable takes three.
                byte[] bytes = Encoding.UTF8.GetBytes (text.text);

                // Clearing first leaves the unused tail as zeros. With 8 slots, "abc" gives 97,
                // 98, 99, 0, 0, 0, 0, 0.
                for (int i = 0; i < fff.Values.Length; i++) {
                    fff.Values [i] = 0;
                }

                // Text longer than Values is cut off at its end.
                for (int i = 0; i < bytes.Length && i < fff.Values.Length; i++) {
                    // A multi-byte character that crosses the end of Values is copied only in
                    // part.
                    fff.Values [i] = bytes [i];
                }
            }
        }
    }
	/// <summary>
	/// The flag is static, so it survives the scene change and is already set when scripts in the
	/// new scene start. LoadScene in its default single mode replaces the current scene, and the
	/// scene name must be in the build settings.
	/// </summary>
	private static void LoadResetScene(bool confirmed)
    {
        SceneMain.m_bResetMode = true;
        SceneManager.LoadScene("TextMonth");
    }
    /// <summary>
    /// The summary is refreshed only while PcPanel is inactive. PcPanel must have been found by
    /// CollectControls, or this throws.
    /// </summary>
    private void OnDropdownChanged(Dropdown dropdown)
    {
        if (!PcPanel.gameObject.activeSelf) {
            RefreshSummary ();
        }
    }

    /// <summary>
    /// Shows one sub panel as selected while DefaultPanel stays visible. Every sub panel is hidden
    /// and its label turned 180 degrees around Y and grayed, then the chosen one is shown with its
    /// label unturned and black. LabelRects needs at least as many entries as SubPanels, and index
    /// must be in range. With four panels and index 2, panels 0, 1 and 3 end hidden and gray, and
    /// panel 2 shown in black.
    /// </summary>
    private void ShowSubPanel(int index)
    {
		DefaultPanel.gameObject.SetActive(true);
        for (int i=0;i<SubPanels.Length;i++)
        {
			SubPanels[i].gameObject.SetActive(false);
			LabelRects[i].localEulerAngles = new Vector3(0, 180, 0);
			LabelRects[i].GetComponent<Image>().color= Color.gray;
		}
        SubPanels[index].gameObject.SetActive(true);
		LabelRects[index].localEulerAngles = new Vector3(0, 0, 0);
		LabelRects[index].GetComponent<Image>().color = Color.black;
    }

    /// <summary>
    /// Hides DefaultPanel and shows every sub panel at once, with only the label at index marked
    /// black. Euler angles over 360 wrap around, so 1384 degrees acts as 304. The same length and
    /// index rules as ShowSubPanel apply.
    /// </summary>
    private void ShowAllSubPanels(int index)
    {
		DefaultPanel.gameObject.SetActive(false);
        for (int i = 0;i<SubPanels.Length;i++)
        {
			SubPanels[i].gameObject.SetActive(true);
			LabelRects[i].localEulerAngles = new Vector3(1384, 652, 239);
			LabelRects[i].GetComponent<Image>().color = Color.gray;
		}
        SubPanels[index].gameObject.SetActive(true);
		LabelRects[index].localEulerAngles = new Vector3(265, 293, 496);
		LabelRects[index].GetComponent<Image>().color = Color.black;
	}
}
