/*
 * Copies stored configuration values into the scene's UI controls. RefreshToggles first calls
 * BindControls, then fetches several section objects from ConfigManager and walks optionRects
 * once. It matches each rect by its own name, and for some entries also by its grandparent's name.
 * For each match it writes one value from a section field: a Toggle's isOn, a Slider's value, a
 * Dropdown's value, a Text's text, or whether the object is active. OnPanelDropdownChanged calls
 * RefreshSummary after a dropdown change, but only while PcPanel is not active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneConfig : MonoBehaviour
{
    /// <summary>
    /// Names are compared exactly and case-sensitively with ==, so a GameObject whose scene name
    /// differs by any character matches no branch, and its control keeps whatever state it already
    /// had.
    /// </summary>
    void RefreshToggles()
    {
        // Runs before any section is fetched or optionRects is indexed, so whatever it sets up is
        // in place before the loop starts.
        BindControls();
        // Each section is fetched once here rather than once per rect; the loop below only reads
        // fields from these locals.
        StepScheduler sf = ConfigManager.GetCurrentDataTenth();
        ByteRecord sy = ConfigManager.GetFirstSectionAlias();
        PackedState sd = ConfigManager.GetTimeSectionFifth();
        PacketRecord sm = ConfigManager.GetDaySectionFourth();
        PacketCodec ss = ConfigManager.GetWeekSectionAlias();
        FlagPacket sl = ConfigManager.GetVolumeSectionFifth();
        PresetPacket sp = ConfigManager.GetToggleSection();
        PacketBuffer sb = ConfigManager.GetMemorySectionSecond();
        PacketEncoder se = ConfigManager.GetBookmarkSectionSecond();
        FlagPatternCodec sc = ConfigManager.GetPlaySectionThird();



        // One pass over every entry of optionRects. Each rect goes through the else-if chain, and
        // only the first matching branch runs. Entries sharing a name, such as Image1 or INF, are
        // told apart by their grandparent name, so branch order matters: a rect named Image1 whose
        // grandparent is D2 hits the first branch and never reaches the later Image1 checks.
        for (int index = 0; index < optionRects.Length; index++)
        {
            {
                // The name test comes first so that && short-circuits. parent.parent is read only
                // for rects whose name already matches, and such a rect needs both a parent and a
                // grandparent, or the access throws.
                if (optionRects[index].name == "Image1" && optionRects[index].parent.parent.name == "D2")
                {
                    // Most branches write isOn in one direction only, when a field equals one
                    // value; otherwise the toggle keeps its current state. If the rect carries no
                    // Toggle, GetComponent returns null and the isOn write throws.
                    if (sy.Slot01 == 5) {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "Failed to subscribe to event notification" && optionRects[index].parent.parent.name == "TextUse")
                {
                    if (sy.Slot01 == 1)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "/Volumes/" && optionRects[index].parent.parent.name == "Text")
                {
                    if (sy.Slot01 == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "Panel")
                {
                    // Worked case for Slot02. With sy.Slot02 == 0, the rect named Panel is
                    // switched on and ToggleVolt2 is switched off. With Slot02 == 4, only the rect
                    // named 0 is switched on, and Panel and ToggleVolt2 are left untouched.
                    if (sy.Slot02 == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "ToggleVolt2")
                {
                    if (sy.Slot02 == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "\\\\")
                {
                    if (sy.Slot02 == 6)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "0")
                {
                    if (sy.Slot02 == 4)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "{0} Min ({1})\n{2} Min({3})")
                {
                    if (sy.Slot02 == 7)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "w")
                {
                    if (sy.Slot02 == 1)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "Label")
                {
                    // The Slot03 branches use the same one-sided pattern. With sy.Slot03 == 7, two
                    // branches act: the ImageTip toggle is switched off and another toggle is
                    // switched on.
                    if (sy.Slot03 == 0) {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "progress:")
                {
                    if (sy.Slot03 == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "ImageTip")
                {
                    if (sy.Slot03 == 7)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "100")
                {
                    if (sy.Slot03 == 4)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "\\n")
                {
                    if (sy.Slot03 == 7)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "800" && optionRects[index].parent.parent.name == "PanelSound")
                {
                    // From here through the Phase checks, values come from sd, the object returned
                    // by GetTimeSectionFifth. Branches are grouped by its Mode, Channel, Level and
                    // Phase fields, and each one also requires a specific grandparent name.
                    if (sd.Mode == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "ToggleMileage" && optionRects[index].parent.parent.name == "file:///")
                {
                    if (sd.Mode == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "Eastern Time" && optionRects[index].parent.parent.name == "\\bc\\s*&&\\s*d\\.set\\([^,]+\\s*,[^(]*\\(([a-zA-Z0-9$]+)\\(")
                {
                    if (sd.Mode == 1)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "?" && optionRects[index].parent.parent.name == "블랙박스 데이터를 찾을 수 없습니다.")
                {
                    if (sd.Mode == 4)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "-" && optionRects[index].parent.parent.name == ", ")
                {
                    if (sd.Mode == 8)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "12000" && optionRects[index].parent.parent.name == "300")
                {
                    if (sd.Mode == 2)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "file:///" && optionRects[index].parent.parent.name == "Background")
                {
                    // The Channel checks follow the same pattern. With sd.Channel == 0, one toggle
                    // is switched off and two others are switched on, each told apart by its
                    // grandparent name.
                    if (sd.Channel == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "이동거리" && optionRects[index].parent.parent.name == "signature")
                {
                    if (sd.Channel == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "PanelQuality" && optionRects[index].parent.parent.name == "금요일")
                {
                    if (sd.Channel == 7)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "/report.pdf" && optionRects[index].parent.parent.name == "600")
                {
                    if (sd.Channel == 5)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == " | " && optionRects[index].parent.parent.name == "Prepared:( ")
                {
                    if (sd.Channel == 4)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "Image1" && optionRects[index].parent.parent.name == "OnPlayerEncounteredError")
                {
                    if (sd.Channel == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "PDFBookmark" && optionRects[index].parent.parent.name == "8000")
                {
                    // The Level checks use sd.Level. A value of 1 switches its toggle on, and 0 or
                    // 5 switch theirs off.
                    if (sd.Level == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "Image1" && optionRects[index].parent.parent.name == "금요일")
                {
                    if (sd.Level == 5)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "/" && optionRects[index].parent.parent.name == "(")
                {
                    if (sd.Level == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "/rear.jpg" && optionRects[index].parent.parent.name == "/front.jpg")
                {
                    if (sd.Level == 1)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "YoutubeVideoParser error: video is unavailable" && optionRects[index].parent.parent.name == "PanelVideo")
                {
                    // The Phase checks are the last ones that read sd; after this, the branches
                    // read sp, sl, ss, sy and sf.
                    if (sd.Phase == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "INF" && optionRects[index].parent.parent.name == "Panel")
                {
                    if (sd.Phase == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == ".3gp" && optionRects[index].parent.parent.name == "ToggleSlowMotion")
                {
                    if (sd.Phase == 2)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "\t" && optionRects[index].parent.parent.name == "ToggleMileage")
                {
                    if (sd.Phase == 1)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == ":cr-average")
                {
                    // Two-sided check: 0 turns the toggle off and any other value turns it on, so
                    // this toggle is written on every refresh.
                    if (sp.Channel == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                    else
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "LoadVideoPath")
                {
                    // Unity's Slider clamps an assigned value to its minValue..maxValue range, so
                    // an out-of-range Depth shows at the nearest end. Assigning value also raises
                    // onValueChanged when the value actually changes.
                    optionRects[index].GetComponent<Slider>().value = sp.Depth;
                }
                else if (optionRects[index].name == "ButtonRecord" && optionRects[index].parent.parent.name == "PanelSystem")
                {
                    // The Flag3 branches read sl from GetVolumeSectionFifth. With Flag3 == 0, two
                    // different toggles are switched off and none is switched on.
                    if (sl.Flag3 == 4)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "objectHandle:" && optionRects[index].parent.parent.name == "수요일")
                {
                    if (sl.Flag3 == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "INF" && optionRects[index].parent.parent.name == "TextTotalTime")
                {
                    if (sl.Flag3 == 1)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == ", " && optionRects[index].parent.parent.name == "3000")
                {
                    if (sl.Flag3 == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "ButtonPlay")
                {
                    // Armed is used directly as the dropdown's selected option index, so 0 selects
                    // the first option in its list.
                    optionRects[index].GetComponent<Dropdown>().value = ss.Armed;
                }
                else if (optionRects[index].name == "--android-display-chroma")
                {
                    // Treated as a flag: 0 means off and any nonzero value means on, so this
                    // toggle is always written.
                    if (ss.Charged == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                    else
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == ", ")
                {
                    // Trailer drives one-sided writes to two toggles: 1 turns the first off, 0
                    // turns the second on, and any other value leaves both alone.
                    if (ss.Trailer == 1)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                }
                else if (optionRects[index].name == "TextUse")
                {
                    if (ss.Trailer == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "PanelSelectMonth")
                {
                    // Slot27 is also treated as a flag: zero turns the toggle off and anything
                    // else turns it on.
                    if (sy.Slot27 == 0)
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = false;
                    }
                    else
                    {
                        optionRects[index].GetComponent<Toggle>().isOn = true;
                    }
                }
                else if (optionRects[index].name == "TextUnit")
                {
                    // GetString decodes the whole byte array, so any zero bytes in it stay in the
                    // text as NUL characters, and invalid UTF-8 sequences become replacement
                    // characters.
                    optionRects[index].GetComponent<Text>().text = System.Text.Encoding.UTF8.GetString(sf.Flags);
                }
                else if (optionRects[index].name == "Cairo")
                {
                    // Values is decoded the same way as Flags above. The resulting text is then
                    // used to seed the two input fields.
                    optionRects[index].GetComponent<Text>().text = System.Text.Encoding.UTF8.GetString(sf.Values);
                    // Both inputs are copied from the label text just set, so all three start with
                    // the same decoded string.
                    firstInput.text = optionRects[index].GetComponent<Text>().text;
                    secondInput.text = optionRects[index].GetComponent<Text>().text;
                }
                else if (optionRects[index].name == "D2")
                {
                    // The rect named D2 is shown only when GetLoadedFileInfoFifth returns nonzero.
                    // SetActive(false) hides the object together with all of its children.
                    if (ConfigManager.GetLoadedFileInfoFifth() == 0)
                    {
                        optionRects[index].gameObject.SetActive(false);
                    }
                    else
                    {
                        optionRects[index].gameObject.SetActive(true);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Handler for dropdown changes. It refreshes the summary only while PcPanel is inactive.
    /// </summary>
    void OnPanelDropdownChanged(Dropdown dropdown)
    {
        // activeSelf reads PcPanel's own flag, so the panel counts as active here even when one of
        // its parents is hidden.
        if (PcPanel.gameObject.activeSelf == false)
        {
            RefreshSummary();
        }
    }
}
