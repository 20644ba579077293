/*
 * Copies stored settings from ConfigManager into the controls of a settings screen.
 * RefreshSettings calls BindControls2, reads each ConfigManager section once, then walks
 * optionRects. It matches each element by its own name and, where the same name appears in several
 * panels, also by the name of its grandparent. In a choice group, the toggle whose position
 * matches the stored number is switched on. On/off values set a Toggle, the volume sets a Slider,
 * the language sets a Dropdown index, and byte arrays are decoded into Text as UTF-8.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SceneConfig : MonoBehaviour
{
    /// <summary>
    /// Each element goes through the else-if chain in order, and only the first branch whose name
    /// (and panel, where one is tested) matches does anything. For example, an element named
    /// "ToggleMid" under "PanelFront" fails the PanelQuality test and reaches the Level branch
    /// further down.
    /// </summary>
    private void RefreshSettings()
    {
        // Called before any section is read or any control is touched; its effect is not visible
        // here, so keep it ahead of the loop.
        BindControls2();
        // The sections are fetched once here and reused for every element rather than per control.
        // One section can feed several groups: storageAbilityInfoPage drives quality, the Volt and
        // Park toggles, and Wifi.
        StepScheduler storageSystemInfoPage = ConfigManager.GetCurrentDataEighth();
        ByteRecord storageAbilityInfoPage = ConfigManager.GetFirstSection();
        PackedState storageAudioRecordPage = ConfigManager.GetTimeSection();
        PacketRecord storageAudioInfoPage = ConfigManager.GetDaySectionFifth();
        PacketCodec storageLocalDisPage = ConfigManager.GetWeekSectionAlias();
        FlagPacket storageRecordPage = ConfigManager.GetVolumeSectionSixth();
        PresetPacket storageLanguagePage = ConfigManager.GetToggleSectionSecond();
        PacketBuffer storageUserPreferencePage = ConfigManager.GetMemorySection();
        PacketEncoder storageWifiInfoPage = ConfigManager.GetBookmarkSectionSeventh();
        FlagPatternCodec storagePasswordDataPage = ConfigManager.GetPlaySectionThird();
        // An empty optionRects changes nothing. Where a branch tests parent.parent.name, the &&
        // reads it only after the name matches, but such an element needs two ancestors or the
        // lookup throws.
        for (int i = 0; i < optionRects.Length; i++)
        {
            // Quality maps 2 to High, 1 to Mid and 0 to Low. This method never switches a toggle
            // off, so a value outside 0 to 2 turns none on and every toggle keeps the state it
            // already had.
            if (optionRects[i].name == "ToggleHigh" && optionRects[i].parent.parent.name == "PanelQuality")
            {
                if (storageAbilityInfoPage.Slot01 == 2)
                {
                    // In Unity, assigning isOn that changes the state raises the toggle's
                    // onValueChanged, so any listeners hooked on it run during this refresh.
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleMid" && optionRects[i].parent.parent.name == "PanelQuality")
            {
                if (storageAbilityInfoPage.Slot01 == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleLow" && optionRects[i].parent.parent.name == "PanelQuality")
            {
                if (storageAbilityInfoPage.Slot01 == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleVolt0")
            {
                if (storageAbilityInfoPage.Slot02 == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleVolt1")
            {
                if (storageAbilityInfoPage.Slot02 == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleVolt2")
            {
                if (storageAbilityInfoPage.Slot02 == 2)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleVolt3")
            {
                if (storageAbilityInfoPage.Slot02 == 3)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleVolt4")
            {
                if (storageAbilityInfoPage.Slot02 == 4)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleVolt5")
            {
                if (storageAbilityInfoPage.Slot02 == 5)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "TogglePark6")
            {
                if (storageAbilityInfoPage.Slot03 == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "TogglePark12")
            {
                if (storageAbilityInfoPage.Slot03 == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "TogglePark24")
            {
                if (storageAbilityInfoPage.Slot03 == 2)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "TogglePark48")
            {
                if (storageAbilityInfoPage.Slot03 == 3)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleParkOff")
            {
                if (storageAbilityInfoPage.Slot03 == 4)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleOff" && optionRects[i].parent.parent.name == "PanelInf")
            {
                if (storageAudioRecordPage.Mode == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle1" && optionRects[i].parent.parent.name == "PanelInf")
            {
                if (storageAudioRecordPage.Mode == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle2" && optionRects[i].parent.parent.name == "PanelInf")
            {
                if (storageAudioRecordPage.Mode == 2)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle3" && optionRects[i].parent.parent.name == "PanelInf")
            {
                if (storageAudioRecordPage.Mode == 3)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle4" && optionRects[i].parent.parent.name == "PanelInf")
            {
                if (storageAudioRecordPage.Mode == 4)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle5" && optionRects[i].parent.parent.name == "PanelInf")
            {
                if (storageAudioRecordPage.Mode == 5)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleOff" && optionRects[i].parent.parent.name == "PanelPark")
            {
                if (storageAudioRecordPage.Channel == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle1" && optionRects[i].parent.parent.name == "PanelPark")
            {
                if (storageAudioRecordPage.Channel == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle2" && optionRects[i].parent.parent.name == "PanelPark")
            {
                if (storageAudioRecordPage.Channel == 2)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle3" && optionRects[i].parent.parent.name == "PanelPark")
            {
                if (storageAudioRecordPage.Channel == 3)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle4" && optionRects[i].parent.parent.name == "PanelPark")
            {
                if (storageAudioRecordPage.Channel == 4)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle5" && optionRects[i].parent.parent.name == "PanelPark")
            {
                if (storageAudioRecordPage.Channel == 5)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleOff" && optionRects[i].parent.parent.name == "PanelFront")
            {
                if (storageAudioRecordPage.Level == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleHigh" && optionRects[i].parent.parent.name == "PanelFront")
            {
                if (storageAudioRecordPage.Level == 3)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleMid" && optionRects[i].parent.parent.name == "PanelFront")
            {
                if (storageAudioRecordPage.Level == 2)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleLow" && optionRects[i].parent.parent.name == "PanelFront")
            {
                if (storageAudioRecordPage.Level == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleOff" && optionRects[i].parent.parent.name == "PanelRear")
            {
                if (storageAudioRecordPage.Phase == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleHigh" && optionRects[i].parent.parent.name == "PanelRear")
            {
                if (storageAudioRecordPage.Phase == 3)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleMid" && optionRects[i].parent.parent.name == "PanelRear")
            {
                if (storageAudioRecordPage.Phase == 2)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleLow" && optionRects[i].parent.parent.name == "PanelRear")
            {
                if (storageAudioRecordPage.Phase == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleVoice")
            {
                // Any nonzero Channel, not just 1, shows the voice toggle as on. Unlike the choice
                // groups, this branch writes both states.
                if (storageLanguagePage.Channel == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = false;
                }
                else
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "SliderVolume")
            {
                // Depth is assigned straight to the slider. Unity clamps a Slider value to its min
                // and max, so a stored value out of range shows at the nearest end.
                optionRects[i].GetComponent<Slider>().value = storageLanguagePage.Depth;
            }
            else if (optionRects[i].name == "Toggle3" && optionRects[i].parent.parent.name == "PanelRecordSize")
            {
                // Record-size toggles are named after the Flag3 value they show, Toggle0 to
                // Toggle3. Each of these four branches needs a distinct name, so their order among
                // themselves does not matter.
                if (storageRecordPage.Flag3 == 3)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle2" && optionRects[i].parent.parent.name == "PanelRecordSize")
            {
                if (storageRecordPage.Flag3 == 2)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle1" && optionRects[i].parent.parent.name == "PanelRecordSize")
            {
                if (storageRecordPage.Flag3 == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "Toggle0" && optionRects[i].parent.parent.name == "PanelRecordSize")
            {
                if (storageRecordPage.Flag3 == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "DropSystemLanguage")
            {
                // The stored value is cast to int and used as the option index, so the option
                // order in the Dropdown must match the stored numbering. Unity clamps an index
                // past the last option.
                optionRects[i].GetComponent<Dropdown>().value = (int)storageLocalDisPage.Armed;
            }
            else if (optionRects[i].name == "ToggleLed")
            {
                // Zero shows the LED toggle off; any other value shows it on.
                if (storageLocalDisPage.Charged == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = false;
                }
                else
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleMPH")
            {
                // MPH and KMH share Trailer: 1 selects MPH and 0 selects KMH. Any other value
                // selects neither, and both keep their current state.
                if (storageLocalDisPage.Trailer == 1)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleKMH")
            {
                if (storageLocalDisPage.Trailer == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "ToggleWifi")
            {
                // Wifi is read from Slot27 of the same section as quality, not from
                // storageWifiInfoPage. Any nonzero value shows it on.
                if (storageAbilityInfoPage.Slot27 == 0)
                {
                    optionRects[i].GetComponent<Toggle>().isOn = false;
                }
                else
                {
                    optionRects[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else if (optionRects[i].name == "TextSystemInfo")
            {
                // UTF-8 decoding keeps every byte, so zero padding in the array shows up as NUL
                // characters in the text rather than being trimmed. A null array makes GetString
                // throw.
                optionRects[i].GetComponent<Text>().text = System.Text.Encoding.UTF8.GetString(storageSystemInfoPage.Flags);
            }
            else if (optionRects[i].name == "TextPassword")
            {
                // The password text comes from Values, in the same section that supplies the
                // system info text.
                optionRects[i].GetComponent<Text>().text = System.Text.Encoding.UTF8.GetString(storageSystemInfoPage.Values);
                // Both inputs receive the same decoded text, so they start out equal to each other
                // and to the label.
                firstInput.text = optionRects[i].GetComponent<Text>().text;
                secondInput.text = optionRects[i].GetComponent<Text>().text;
            }
            else if (optionRects[i].name == "PanelLanguage")
            {
                // This value is read inside the loop, once for each PanelLanguage element, rather
                // than up front with the sections. Zero hides the panel and any other value shows
                // it.
                if ((int)ConfigManager.GetLoadedFileInfoFifth() == 0)
                {
                    optionRects[i].gameObject.SetActive(false);
                }
                else
                {
                    optionRects[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
