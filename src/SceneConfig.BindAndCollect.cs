/*
 * Moves settings between the configuration scene's controls and ConfigManager's data sections, in
 * both directions. BindControls2 walks optionRects once and keeps references to the password
 * fields, the six arrow and info-text slots, and the time-zone and date/time dropdowns. It fills
 * those dropdowns with options, selects the stored values and ends with RefreshSummary.
 * CollectSettings walks the same optionRects and reads each recognised toggle, slider, dropdown
 * and text. It writes the matching value into a field of a section object fetched from
 * ConfigManager at its start. Both methods find controls only by GameObject name and, where names
 * repeat, by the name of the parent or grandparent.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class SceneConfig : MonoBehaviour {
    /// <summary>
    /// Matches controls by name rather than by reference, so a control whose name is changed in the
    /// scene leaves its field unset or its slot unfilled. LabelRects and labelTexts must each hold
    /// at least six entries. The option lists are filled after the scan and the selections are made
    /// after that, because a selection is an index into the filled list.
    /// </summary>
    void BindControls2()
    {
        // Each branch handles one name, and a control whose name matches none is skipped. If two
        // controls share a handled name, the one later in optionRects overwrites the earlier
        // reference.
        for (int i = 0; i < optionRects.Length; i++)
        {
            if (optionRects[i].name == "InputPassword")
            {
                firstInput = optionRects[i].GetComponent<UnityEngine.UI.InputField>();
            }
            else if (optionRects[i].name == "InputPasswordRe")
            {
                secondInput = optionRects[i].GetComponent<UnityEngine.UI.InputField>();
            }
            else if (optionRects[i].name == "TextPassword")
            {
                passwordText = optionRects[i].GetComponent<UnityEngine.UI.Text>();
            }
            else if (optionRects[i].name == "ImageArrow")
            {
                // Several buttons each hold an ImageArrow, so the parent's name picks the slot:
                // ButtonRecord 0, ButtonEvent 1, ButtonSound 2, ButtonTime 3, ButtonMemory 4,
                // ButtonSystem 5. An arrow under any other parent is ignored.
                if (optionRects[i].parent.name == "ButtonRecord")
                {
                    LabelRects[0] = optionRects[i];
                }
                else if (optionRects[i].parent.name == "ButtonEvent")
                {
                    LabelRects[1] = optionRects[i];
                }
                else if (optionRects[i].parent.name == "ButtonSound")
                {
                    LabelRects[2] = optionRects[i];
                }
                else if (optionRects[i].parent.name == "ButtonTime")
                {
                    LabelRects[3] = optionRects[i];
                }
                else if (optionRects[i].parent.name == "ButtonMemory")
                {
                    LabelRects[4] = optionRects[i];
                }
                else if (optionRects[i].parent.name == "ButtonSystem")
                {
                    LabelRects[5] = optionRects[i];
                }
            }
            else if (optionRects[i].name == "TextInfo")
            {
                // Uses the same parent-to-slot order as the arrows, so LabelRects[k] and
                // labelTexts[k] belong to the same button.
                if (optionRects[i].parent.name == "ButtonRecord")
                {
                    labelTexts[0] = optionRects[i].GetComponent<UnityEngine.UI.Text>();
                }
                else if (optionRects[i].parent.name == "ButtonEvent")
                {
                    labelTexts[1] = optionRects[i].GetComponent<UnityEngine.UI.Text>();
                }
                else if (optionRects[i].parent.name == "ButtonSound")
                {
                    labelTexts[2] = optionRects[i].GetComponent<UnityEngine.UI.Text>();
                }
                else if (optionRects[i].parent.name == "ButtonTime")
                {
                    labelTexts[3] = optionRects[i].GetComponent<UnityEngine.UI.Text>();
                }
                else if (optionRects[i].parent.name == "ButtonMemory")
                {
                    labelTexts[4] = optionRects[i].GetComponent<UnityEngine.UI.Text>();
                }
                else if (optionRects[i].parent.name == "ButtonSystem")
                {
                    labelTexts[5] = optionRects[i].GetComponent<UnityEngine.UI.Text>();
                }
            }
            else if (optionRects[i].name == "DropTimeZone")
            {
                listDropdown = optionRects[i].GetComponent<UnityEngine.UI.Dropdown>();
                // The existing options are cleared first so that option index i lines up with
                // TimeZoneData row i. Without the clear, rows would be appended after whatever the
                // dropdown held in the scene, and the stored index would point at the wrong entry.
                listDropdown.options.Clear();
                listDropdown.options.TrimExcess();
                // Adds one option per row with its text from GetOffsetAndCities, so the list
                // length equals GetRowCount().
                for (int timeindex = 0; timeindex < TimeZoneData.GetRowCount(); timeindex++)
                {
                    UnityEngine.UI.Dropdown.OptionData optiondata =
                        new UnityEngine.UI.Dropdown.OptionData();
                    optiondata.text = TimeZoneData.GetOffsetAndCities(timeindex);
                    listDropdown.options.Add(optiondata);
                }
                // The stored SecondByte of the memory section is used directly as the option
                // index; CollectSettings writes this dropdown's index back to the same field. For
                // example, a stored 5 selects the text of TimeZoneData row 5.
                listDropdown.value = ConfigManager.GetMemorySection().SecondByte;
                // StorageIndex takes the dropdown's value after the assignment, not the raw stored
                // byte.
                StorageIndex = listDropdown.value;
            }
            else if (optionRects[i].name == "PanelTimeSet")
            {
                // Find looks only at direct children, so PanelTimeSet must have children named
                // DropYear through DropSecond, each carrying a Dropdown.
                yearDropdown = optionRects[i].Find("DropYear").GetComponent<UnityEngine.UI.Dropdown>();
                monthDropdown = optionRects[i].Find("DropMonth").GetComponent<UnityEngine.UI.Dropdown>();
                dayDropdown = optionRects[i].Find("DropDay").GetComponent<UnityEngine.UI.Dropdown>();
                hourDropdown = optionRects[i].Find("DropHour").GetComponent<UnityEngine.UI.Dropdown>();
                minuteDropdown = optionRects[i].Find("DropMinute").GetComponent<UnityEngine.UI.Dropdown>();
                secondDropdown = optionRects[i].Find("DropSecond").GetComponent<UnityEngine.UI.Dropdown>();
                // The lists are emptied here and filled only after the scan ends. The fill loops
                // below therefore depend on this branch having run, which means optionRects must
                // contain PanelTimeSet.
                yearDropdown.options.Clear();
                yearDropdown.options.TrimExcess();
                monthDropdown.options.Clear();
                monthDropdown.options.TrimExcess();
                dayDropdown.options.Clear();
                dayDropdown.options.TrimExcess();
                hourDropdown.options.Clear();
                hourDropdown.options.TrimExcess();
                minuteDropdown.options.Clear();
                minuteDropdown.options.TrimExcess();
                secondDropdown.options.Clear();
                secondDropdown.options.TrimExcess();
            }
            else if (optionRects[i].name == "ButtonFormat")
            {
                // The format button can be pressed only while SceneMain reports SD card mode; this
                // state is set once, at bind time.
                optionRects[i].GetComponent<UnityEngine.UI.Button>().interactable = 
                    SceneMain.Instance().IsSDCardMode();
            }
        }
        // Option index and year differ by 2018: index 0 is "2018" and index 32 is "2050", 33
        // options in all. The selection at the end subtracts the same 2018.
        for (int yearindex = 2018; yearindex <= 2050; yearindex++)
        {
            UnityEngine.UI.Dropdown.OptionData optiondata =
                new UnityEngine.UI.Dropdown.OptionData();
            optiondata.text = yearindex.ToString();
            yearDropdown.options.Add(optiondata);
        }
        // Months start at 1 and are shown with two digits, so index = month - 1; March is index 2,
        // with text "03".
        for (int monthindex = 1; monthindex <= 12; monthindex++)
        {
            UnityEngine.UI.Dropdown.OptionData optiondata =
                new UnityEngine.UI.Dropdown.OptionData();
            optiondata.text = monthindex.ToString("D2");
            monthDropdown.options.Add(optiondata);
        }
        // The day list always has 31 entries whatever the month, and index = day - 1; day 9 is
        // index 8, with text "09".
        for (int dayindex = 1; dayindex <= 31; dayindex++)
        {
            UnityEngine.UI.Dropdown.OptionData optiondata =
                new UnityEngine.UI.Dropdown.OptionData();
            optiondata.text = dayindex.ToString("D2");
            dayDropdown.options.Add(optiondata);
        }
        // Hours, minutes and seconds start at 0, so each index equals the value itself; hour 7 is
        // index 7, shown as "07".
        for (int hourindex = 0; hourindex < 24; hourindex++)
        {
            UnityEngine.UI.Dropdown.OptionData optiondata =
                new UnityEngine.UI.Dropdown.OptionData();
            optiondata.text = hourindex.ToString("D2");
            hourDropdown.options.Add(optiondata);
        }
        for (int minuteindex = 0; minuteindex < 60; minuteindex++)
        {
            UnityEngine.UI.Dropdown.OptionData optiondata =
                new UnityEngine.UI.Dropdown.OptionData();
            optiondata.text = minuteindex.ToString("D2");
            minuteDropdown.options.Add(optiondata);
        }
        for (int secondindex = 0; secondindex < 60; secondindex++)
        {
            UnityEngine.UI.Dropdown.OptionData optiondata =
                new UnityEngine.UI.Dropdown.OptionData();
            optiondata.text = secondindex.ToString("D2");
            secondDropdown.options.Add(optiondata);
        }

        // These writes come before the real ones below, so the value each dropdown ends with comes
        // from ConfigManager, not from -1.
        yearDropdown.value = -1;
        monthDropdown.value = -1;
        dayDropdown.value = -1;
        hourDropdown.value = -1;
        minuteDropdown.value = -1;
        secondDropdown.value = -1;
        // Each value is turned back into an option index with the offsets used when filling. For
        // 2024-03-09 14:05:30 the indices are 6, 2, 8, 14, 5 and 30.
        yearDropdown.value = ConfigManager.Year - 2018;
        monthDropdown.value = ConfigManager.Month - 1;
        dayDropdown.value = ConfigManager.Day - 1;
        hourDropdown.value = ConfigManager.Hour;
        minuteDropdown.value = ConfigManager.Minute;
        secondDropdown.value = ConfigManager.Second;
        // Runs last, so it sees every reference bound and every selection made above.
        RefreshSummary();
    }


    /// <summary>
    /// Reads the controls back into ConfigManager's section objects and returns nothing. For each
    /// radio-style group, a value is written only by a toggle that is on. If no toggle in a group
    /// is on, the field keeps what the section already held. If more than one is on, the one later
    /// in optionRects wins.
    /// </summary>
    void CollectSettings()
    {
        // Every section is fetched once, before the loop, and the branches below write their
        // fields through these variables.
        StepScheduler wifiinfmemory = ConfigManager.GetCurrentDataEighth();
        ByteRecord screenmemory = ConfigManager.GetFirstSection();
        PackedState infmemory = ConfigManager.GetTimeSection();
        PacketRecord parkmemory = ConfigManager.GetDaySectionFifth();
        PacketCodec systemmemory = ConfigManager.GetWeekSectionAlias();
        FlagPacket recordmemory = ConfigManager.GetVolumeSectionSixth();
        PresetPacket voicerecordmemory = ConfigManager.GetToggleSectionSecond();
        PacketBuffer timesettingmemory = ConfigManager.GetMemorySection();
        PacketEncoder cameramemory = ConfigManager.GetBookmarkSectionSeventh();
        FlagPatternCodec alarmmemory = ConfigManager.GetPlaySectionThird();
        // Branches are tested in order, and only the first match applies. Names used in several
        // panels, such as ToggleHigh, ToggleOff and Toggle1, are told apart by the grandparent's
        // name, which is the panel holding the toggle group.
        for (int configindex = 0; configindex < optionRects.Length; configindex++)
        {
            // Quality writes 2 for High, 1 for Mid and 0 for Low into Slot01. This order differs
            // from the front and rear levels below, where High is 3.
            if (optionRects[configindex].name == "ToggleHigh" &&
                optionRects[configindex].parent.parent.name == "PanelQuality")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot01 = 2;
                }
            }
            else if (optionRects[configindex].name == "ToggleMid" &&
                optionRects[configindex].parent.parent.name == "PanelQuality")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot01 = 1;
                }
            }
            else if (optionRects[configindex].name == "ToggleLow" &&
                optionRects[configindex].parent.parent.name == "PanelQuality")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot01 = 0;
                }
            }
            else if (optionRects[configindex].name == "ToggleVolt0")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot02 = 0;
                }
            }
            else if (optionRects[configindex].name == "ToggleVolt1")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot02 = 1;
                }
            }
            else if (optionRects[configindex].name == "ToggleVolt2")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot02 = 2;
                }
            }
            else if (optionRects[configindex].name == "ToggleVolt3")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot02 = 3;
                }
            }
            else if (optionRects[configindex].name == "ToggleVolt4")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot02 = 4;
                }
            }
            else if (optionRects[configindex].name == "ToggleVolt5")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot02 = 5;
                }
            }
            else if (optionRects[configindex].name == "TogglePark6")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot03 = 0;
                }
            }
            else if (optionRects[configindex].name == "TogglePark12")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot03 = 1;
                }
            }
            else if (optionRects[configindex].name == "TogglePark24")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot03 = 2;
                }
            }
            else if (optionRects[configindex].name == "TogglePark48")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot03 = 3;
                }
            }
            else if (optionRects[configindex].name == "ToggleParkOff")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot03 = 4;
                }
            }
            else if (optionRects[configindex].name == "ToggleOff" &&
                optionRects[configindex].parent.parent.name == "PanelInf")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Mode = 0;
                }
            }
            else if (optionRects[configindex].name == "Toggle1" &&
                optionRects[configindex].parent.parent.name == "PanelInf")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Mode = 1;
                }
            }
            else if (optionRects[configindex].name == "Toggle2" &&
                optionRects[configindex].parent.parent.name == "PanelInf")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Mode = 2;
                }
            }
            else if (optionRects[configindex].name == "Toggle3" &&
                optionRects[configindex].parent.parent.name == "PanelInf")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Mode = 3;
                }
            }
            else if (optionRects[configindex].name == "Toggle4" &&
                optionRects[configindex].parent.parent.name == "PanelInf")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Mode = 4;
                }
            }
            else if (optionRects[configindex].name == "Toggle5" &&
                optionRects[configindex].parent.parent.name == "PanelInf")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Mode = 5;
                }
            }
            else if (optionRects[configindex].name == "ToggleOff" &&
                optionRects[configindex].parent.parent.name == "PanelPark")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Channel = 0;
                }
            }
            else if (optionRects[configindex].name == "Toggle1" &&
                optionRects[configindex].parent.parent.name == "PanelPark")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Channel = 1;
                }
            }
            else if (optionRects[configindex].name == "Toggle2" &&
                optionRects[configindex].parent.parent.name == "PanelPark")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Channel = 2;
                }
            }
            else if (optionRects[configindex].name == "Toggle3" &&
                optionRects[configindex].parent.parent.name == "PanelPark")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Channel = 3;
                }
            }
            else if (optionRects[configindex].name == "Toggle4" &&
                optionRects[configindex].parent.parent.name == "PanelPark")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Channel = 4;
                }
            }
            else if (optionRects[configindex].name == "Toggle5" &&
                optionRects[configindex].parent.parent.name == "PanelPark")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Channel = 5;
                }
            }
            else if (optionRects[configindex].name == "ToggleOff" &&
                optionRects[configindex].parent.parent.name == "PanelFront")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Level = 0x00;
                }
            }
            else if (optionRects[configindex].name == "ToggleHigh" &&
                optionRects[configindex].parent.parent.name == "PanelFront")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Level = 0x03;
                }
            }
            else if (optionRects[configindex].name == "ToggleMid" &&
                optionRects[configindex].parent.parent.name == "PanelFront")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Level = 0x02;
                }
            }
            else if (optionRects[configindex].name == "ToggleLow" &&
                optionRects[configindex].parent.parent.name == "PanelFront")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Level = 0x01;
                }
            }
            else if (optionRects[configindex].name == "ToggleOff" &&
                optionRects[configindex].parent.parent.name == "PanelRear")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Phase = 0x00;
                }
            }
            else if (optionRects[configindex].name == "ToggleHigh" &&
                optionRects[configindex].parent.parent.name == "PanelRear")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Phase = 0x03;
                }
            }
            else if (optionRects[configindex].name == "ToggleMid" &&
                optionRects[configindex].parent.parent.name == "PanelRear")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Phase = 0x02;
                }
            }
            else if (optionRects[configindex].name == "ToggleLow" &&
                optionRects[configindex].parent.parent.name == "PanelRear")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    infmemory.Phase = 0x01;
                }
            }
            else if (optionRects[configindex].name == "ToggleVoice")
            {
                // Both branches write, so Channel always follows this toggle: 1 when on, 0 when
                // off. The radio groups above write only when a toggle is on.
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    voicerecordmemory.Channel = 1;
                }
                else
                {
                    voicerecordmemory.Channel = 0;
                }
            }
            else if (optionRects[configindex].name == "SliderVolume")
            {
                // The float slider value is cast to byte, which drops any fraction: 7.9 becomes 7.
                voicerecordmemory.Depth =
                    (byte)optionRects[configindex].GetComponent<UnityEngine.UI.Slider>().value;
            }
            else if (optionRects[configindex].name == "DropTimeZone")
            {
                // The option index goes straight into SecondByte, the field BindControls2 reads to
                // select this dropdown. A save and a later bind therefore select the same
                // time-zone row.
                timesettingmemory.SecondByte =
                    (byte)optionRects[configindex].GetComponent<UnityEngine.UI.Dropdown>().value;
            }
            else if (optionRects[configindex].name == "Toggle3" &&
                optionRects[configindex].parent.parent.name == "PanelRecordSize")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    recordmemory.Flag3 = 3;
                }
            }
            else if (optionRects[configindex].name == "Toggle2" &&
                optionRects[configindex].parent.parent.name == "PanelRecordSize")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    recordmemory.Flag3 = 2;
                }
            }
            else if (optionRects[configindex].name == "Toggle1" &&
                optionRects[configindex].parent.parent.name == "PanelRecordSize")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    recordmemory.Flag3 = 1;
                }
            }
            else if (optionRects[configindex].name == "Toggle0" &&
                optionRects[configindex].parent.parent.name == "PanelRecordSize")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    recordmemory.Flag3 = 0;
                }
            }
            else if (optionRects[configindex].name == "DropSystemLanguage")
            {
                // The language dropdown's option index is stored as a byte in Armed.
                systemmemory.Armed =
                    (byte)optionRects[configindex].GetComponent<UnityEngine.UI.Dropdown>().value;
            }
            else if (optionRects[configindex].name == "ToggleLed")
            {
                // Charged always follows the LED toggle: 1 when on, 0 when off.
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    systemmemory.Charged = 1;
                }
                else
                {
                    systemmemory.Charged = 0;
                }
            }
            else if (optionRects[configindex].name == "ToggleMPH")
            {
                // MPH writes 1 and KMH writes 0 to Trailer. Each writes only when on, so the pair
                // behaves like the radio groups above.
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    systemmemory.Trailer = 1;
                }
            }
            else if (optionRects[configindex].name == "ToggleKMH")
            {
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    systemmemory.Trailer = 0;
                }
            }
            else if (optionRects[configindex].name == "ToggleWifi")
            {
                // Slot27 always follows the Wi-Fi toggle: 1 when on, 0 when off.
                if (optionRects[configindex].GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    screenmemory.Slot27 = 1;
                }
                else
                {
                    screenmemory.Slot27 = 0;
                }
            }
            else if (optionRects[configindex].name == "TextPassword")
            {
                // The password is read from the display Text, not from the InputFields bound in
                // BindControls2.
                UnityEngine.UI.Text MqttPasswordText = optionRects[configindex].GetComponent<UnityEngine.UI.Text>();
                byte[] encodedpswset = System.Text.Encoding.UTF8.GetBytes(MqttPasswordText.text);
                // The whole field is zeroed before copying, so a shorter new password leaves no
                // tail of the old one. Writing "abc" over "abcdef" leaves "abc" followed by zeros,
                // not "abcdef".
                for (int i = 0; i < wifiinfmemory.Values.Length; i++)
                {
                    wifiinfmemory.Values[i] = 0;
                }
                // Bytes are copied as UTF-8, so non-ASCII characters take more than one slot each.
                // For example, "é" uses 2 bytes. Bytes past the field are cut off.
                for (int i = 0; i < encodedpswset.Length && i < wifiinfmemory.Values.Length; i++)
                {
                    wifiinfmemory.Values[i] = encodedpswset[i];
                }
            }
        }
    }
}
