/*
 * Reads the on/off, slider and dropdown states of a set of configuration UI controls and folds
 * them into summary labels, and each frame watches two groups of toggles for a choice that differs
 * from the stored selection. RefreshSummary2 walks optionRects once, keeps text from controls that
 * are on in local strings, and then writes some of them into labelTexts. Update does nothing while
 * the SceneMsg scene is loaded. Otherwise it refits the canvas and, when QualityIndex or
 * RecordSizeIndex is not negative and its sub-panel is showing, opens a yes/no dialog whose
 * callback takes over. OnCapacityToggled keeps RecordSizeIndex in step with RecordSizeToggles, and
 * OnSliderChanged2 echoes a slider's value before calling BuildOutputTexts.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SceneConfig : MonoBehaviour
{
    /// <summary>
    /// Builds summary text in one pass over optionRects. Each entry is matched by its own name, and
    /// in some branches also by the name of its grandparent, and a matching toggle that is on
    /// contributes the text of a named child. Several branches feed the same local, so when more
    /// than one such toggle is on, the one latest in optionRects decides the value.
    /// </summary>
    private void RefreshSummary2()
    {
        // Every local starts empty, so a group with no matching entry, or with none of its toggles
        // on, gives an empty string in the summary.
        string firstOption = string.Empty;
        string secondOption = string.Empty;
        string thirdOption = string.Empty;
        string fourthOption = string.Empty;
        string fifthOption = string.Empty;
        string sixthOption = string.Empty;
        string seventhOption = string.Empty;
        string switchText = string.Empty;
        string sliderText = string.Empty;
        string dropdownLabel = string.Empty;
        string eighthOption = string.Empty;
        string captionText = string.Empty;
        string toggleText = string.Empty;
        string ninthOption = string.Empty;
        string voltText = string.Empty;

        // The branches form one else-if chain, so each entry is handled by the first branch whose
        // test passes and by no other, even when a later branch names it too.
        for(int index = 0; index < optionRects.Length; index++)
        {
            // The grandparent test tells apart controls that share a name under different panels.
            // The entry's parent must itself have a parent, or reading parent.parent.name throws
            // before any branch body runs.
            if(optionRects[index].name == "ToggleSlowMotion" && optionRects[index].parent.parent.name == "PanelInf")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // Transform.Find returns null when no direct child has that name, and
                    // GetComponent on that result then throws. So every matched toggle that is on
                    // needs a child with exactly the looked-up name carrying a Text component.
                    firstOption = optionRects[index].Find(", ").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "ButtonFront" && optionRects[index].parent.parent.name == "Image1")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    firstOption = optionRects[index].Find("youtube.com/embed/")
                        .GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "PROFILE=" && optionRects[index].parent.parent.name == "7")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    firstOption = optionRects[index].Find("ToggleCheck").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "TextDate")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    secondOption = optionRects[index].Find("Panel")
                        .GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "Toggle2")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    secondOption = optionRects[index].Find("Plugins")
                        .GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "ButtonRecord")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    secondOption = optionRects[index]
                        .Find("GMT").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "TextPlaySpeed")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    secondOption = optionRects[index]
                        .Find("http://youtube.com").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "ButtonConfig")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    secondOption = optionRects[index]
                        .Find("TextTotalTime").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "/BOOKMARK/")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    secondOption = optionRects[index]
                        .Find("TextUse").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "TextUse")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    thirdOption = optionRects[index].Find("\"{0}\":")
                        .GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "PanelPark")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    thirdOption = optionRects[index].Find("D2")
                        .GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "PanelRecordSize")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    thirdOption = optionRects[index]
                        .Find("Label").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "_USR_1.AVI")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    thirdOption = optionRects[index]
                        .Find("PanelPC").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "/watch?v=")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    thirdOption = optionRects[index]
                        .Find("TogglePark12").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "Auckland, Wellington" && optionRects[index].parent.parent.name == "/")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fourthOption = optionRects[index].Find("PanelPark").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "TDB.Load() Drive 파일이 없음" && optionRects[index].parent.parent.name == "PanelF")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fourthOption = optionRects[index].Find("ButtonSound").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == " (TimeChanged)" && optionRects[index].parent.parent.name == "Mi/h")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fourthOption = optionRects[index].Find("Km").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "이동거리" && optionRects[index].parent.parent.name == "PanelInf")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fourthOption = optionRects[index].Find("Image2").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "200" && optionRects[index].parent.parent.name == "0")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fourthOption = optionRects[index].Find("--vout").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "(" && optionRects[index].parent.parent.name == "TextDate")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fourthOption = optionRects[index].Find("900").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "ToggleVert" && optionRects[index].parent.parent.name == ".3gp")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fifthOption = optionRects[index].Find("/watch?").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "--directx-audio-device" && optionRects[index].parent.parent.name == "_2.")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fifthOption = optionRects[index].Find("ButtonMax").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "TextUnselectLog" && optionRects[index].parent.parent.name == "25")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fifthOption = optionRects[index].Find("TextID").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "Label" && optionRects[index].parent.parent.name == "Panel")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fifthOption = optionRects[index].Find("-3:00").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "PanelPark" && optionRects[index].parent.parent.name == "file://")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fifthOption = optionRects[index].Find("단위").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "이동거리" && optionRects[index].parent.parent.name == "PanelSelect")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    fifthOption = optionRects[index].Find("Label").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == ":max-buffer-size" && optionRects[index].parent.parent.name == "Panel")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    sixthOption = optionRects[index].Find("Desktop").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "Image1" && optionRects[index].parent.parent.name == "비밀번호가 입력되지 않았습니다.")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    sixthOption = optionRects[index].Find("exportSetTime").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "ToggleCheck" && optionRects[index].parent.parent.name == "Panel")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    sixthOption = optionRects[index].Find("이동거리").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "exportGetAudioTrack" && optionRects[index].parent.parent.name == "TextUse")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    sixthOption = optionRects[index].Find("Panel").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "LangType" && optionRects[index].parent.parent.name == "PanelF")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    seventhOption = optionRects[index].Find("ButtonClose").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "Image2" && optionRects[index].parent.parent.name == "Image2")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    seventhOption = optionRects[index].Find("수동").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "SceneMain" && optionRects[index].parent.parent.name == ":live-caching")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    seventhOption = optionRects[index].Find("ImageProgress").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "Panel" && optionRects[index].parent.parent.name == "Image1")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    seventhOption = optionRects[index].Find("TextUse").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "PanelItem")
            {
                // Unlike the option groups, this control always yields text: one translated string
                // when on and another when off.
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    switchText = TextTranslator.TranslateEscapedNewline("ButtonSwitch");
                }
                else
                {
                    switchText = TextTranslator.TranslateEscapedNewline("초기화에 실패하였습니다.");
                }
            }
            else if(optionRects[index].name == "MediaPlayerFront")
            {
                // The int cast truncates toward zero before the value is turned into text, so a
                // slider value of 7.9 shows as "7" and -2.5 shows as "-2".
                sliderText = string.Empty + (int)optionRects[index].GetComponent<Slider>().value;
            }
            else if(optionRects[index].name == "PanelPark")
            {
                // The text comes from a child of listDropdown, not from the matched entry, so the
                // entry only decides whether and when in the loop this label is read.
                dropdownLabel = listDropdown.transform.Find("Image2").GetComponent<Text>().text;
            }
            else if(optionRects[index].name == "SD카드를 삽입해주세요." && optionRects[index].parent.parent.name == "vlc.app")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    eighthOption = optionRects[index].Find("UMPSettings").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "PanelTipTrip" && optionRects[index].parent.parent.name == "TextUse")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    eighthOption = optionRects[index].Find("SceneConfig").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "Km" && optionRects[index].parent.parent.name == "설정")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    eighthOption = optionRects[index].Find("Select Folder").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "WIDTH=" && optionRects[index].parent.parent.name == "재생을 시작한 후에 사용할 수 있습니다.")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    eighthOption = optionRects[index].Find("D2").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "TextDeleteLog")
            {
                // Reads the caption the Dropdown component currently displays rather than its
                // numeric selection.
                captionText = optionRects[index].GetComponent<Dropdown>().captionText.text;
            }
            else if(optionRects[index].name == "Toggle")
            {
                // Same on/off pattern as the switch branch, choosing between two translated
                // strings.
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    toggleText = TextTranslator.TranslateEscapedNewline("+12:45");
                }
                else
                {
                    toggleText = TextTranslator.TranslateEscapedNewline("ToggleSpeed");
                }
            }
            else if(optionRects[index].name == "Image2")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    ninthOption = optionRects[index]
                        .Find("00:00").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "FourCC strings must be 4 characters long ")
            {
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    ninthOption = optionRects[index]
                        .Find("SceneReport").GetComponent<Text>().text;
                }
            }
            else if(optionRects[index].name == "ToggleVolt3")
            {
                // Each state maps to its own translated string, so voltText is set whenever an
                // entry with this name is present in optionRects, whether it is on or off.
                if(optionRects[index].GetComponent<Toggle>().isOn)
                {
                    voltText = TextTranslator.TranslateEscapedNewline("분");
                }
                else
                {
                    voltText = TextTranslator.TranslateEscapedNewline("TogglePark24");
                }
            }
        }

        // Only labelTexts[1] is checked here. The writes to indices 0, 2 and 6 also need those
        // slots filled and the array to be at least seven long.
        if(labelTexts[1] != null)
        {
            // The pieces are joined with plain concatenation, with no separator between the
            // literal parts and the option strings.
            labelTexts[0].text = "Image1" + "PanelTipSpeed" + thirdOption;
            labelTexts[1].text = " : " + "TextUse" + seventhOption + fifthOption;
            labelTexts[2].text = switchText + "ImageLine1" + sliderText;
            labelTexts[6].text = dropdownLabel;
            labelTexts[0].text = eighthOption;
            labelTexts[2].text = "{0} ({1})\n{2} ({3})" + "Label" + ninthOption + voltText;
        }
    }

    /// <summary>
    /// Runs every frame. The SceneMsg check comes first, so while that scene is loaded no dialog is
    /// opened, the canvas is not refitted and neither toggle group is compared.
    /// </summary>
    private void Update()
    {
        if(AppUtilities.IsSceneLoaded("SceneMsg"))
        {
            return;
        }

        // The canvas is refitted on every frame, so a change in screen size is picked up without a
        // separate event.
        AppUtilities.FitCanvasToScreenHigh(gameObject, false);

        // A negative QualityIndex switches this check off, and SubPanels[0] must be active. Any
        // toggle that is on at an index other than QualityIndex counts as a pending change.
        if(QualityIndex >= 0 && SubPanels[0].gameObject.activeSelf)
        {
            for(int i = 0; i < QualityToggles.Length; i++)
            {
                // For example, with QualityIndex 1 and QualityToggles[2] on, i = 2 passes the test
                // and the dialog opens, while QualityToggles[1] being on never passes it. The loop
                // does not stop at the first hit.
                if(QualityToggles[i].isOn && i != QualityIndex)
                {
                    // The user's answer goes to SyncAllToggles. Until the stored index and the
                    // toggles agree again, this test finds the same mismatch on the next frame in
                    // which SceneMsg is not loaded.
                    SceneMsg.Open(MessageButtons.YesNo, TextTranslator.TranslateEscapedNewline("녹화화질 / 주차녹화용량이 변경되는 경우 SD카드가 포맷됩니다. 실행하시겠습니까?"), TextTranslator.TranslateEscapedNewline("설정"), new DialogCallback(SyncAllToggles));
                }
            }
        }

        // Same check for the record-size group, tied to SubPanels[4] and RecordSizeIndex, with a
        // negative index again switching it off.
        if(RecordSizeIndex >= 0 && SubPanels[4].gameObject.activeSelf)
        {
            for(int i = 0; i < RecordSizeToggles.Length; i++)
            {
                if(RecordSizeToggles[i].isOn && i != RecordSizeIndex)
                {
                    // Here the answer goes to OnRecordSizeToggled rather than SyncAllToggles, so
                    // the two groups settle through different callbacks.
                    SceneMsg.Open(MessageButtons.YesNo, TextTranslator.TranslateEscapedNewline("녹화화질 / 주차녹화용량이 변경되는 경우 SD카드가 포맷됩니다. 실행하시겠습니까?"), TextTranslator.TranslateEscapedNewline("설정"), new DialogCallback(OnRecordSizeToggled));
                }
            }
        }
    }

    /// <summary>
    /// Keeps RecordSizeIndex matching the toggle that is on, and does not let the group end up with
    /// none of its toggles on.
    /// </summary>
    private void OnCapacityToggled(bool isOn)
    {
        if(isOn)
        {
            // If several toggles are on, the last one wins; if none is on, the index stays as it
            // was.
            for(int i = 0; i < RecordSizeToggles.Length; i++)
            {
                if(RecordSizeToggles[i].isOn)
                {
                    RecordSizeIndex = i;
                }
            }
        }
        else
        {
            // Turning a toggle off puts the toggle at RecordSizeIndex back on, so the stored
            // choice cannot be cleared this way. RecordSizeIndex must be a valid index here,
            // because a negative value, which Update treats as unset, would throw.
            RecordSizeToggles[RecordSizeIndex].isOn = true;
        }
    }

    /// <summary>
    /// Updates a slider's readout and then rebuilds the output texts, so the shown text follows the
    /// slider as it moves.
    /// </summary>
    private void OnSliderChanged2(Slider slider)
    {
        // Only the slider with this exact name gets its readout child updated. Every other slider
        // skips straight to the rebuild.
        if(slider.name == "{0}.{1}")
        {
            // float.ToString keeps the fraction and uses the current culture's format. So 3.5
            // reads as "3.5" here, while RefreshSummary2 shows the same value truncated to "3".
            slider.transform.Find("TextUse")
                .GetComponent<Text>().text = slider.value.ToString();
        }

        // Runs for every slider that reaches this method, whether its name matched or not.
        BuildOutputTexts();
    }
}
