/*
 * Turns the on-screen state of a set of UI option controls into byte values on several settings
 * objects fetched from ConfigManager. Each element of optionRects is identified by its own name,
 * and in some cases by its grandparent's name, and is then mapped to one field. Toggles in a group
 * each write a fixed code into a shared field. Two-way toggles write 1 or 0, sliders and dropdowns
 * have their numeric value cast to byte, and one text label is copied as UTF-8 bytes into a
 * fixed-length buffer.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SceneConfig : MonoBehaviour
{
    /// <summary>
    /// Runs in one pass with no return value; its only effect is the field writes on the objects
    /// fetched below, so it must run after the controls hold the values to be applied.
    /// </summary>
    private void ApplyOptions()
    {
        // Every getter is called once, before the loop, so every branch writes to the same object
        // for the whole pass instead of fetching it again for each control.
        StepScheduler scheduler = ConfigManager.GetCurrentDataEighth();
        ByteRecord record = ConfigManager.GetFirstSectionFifth();
        PackedState state = ConfigManager.GetTimeSectionSeventh();
        PacketRecord packetRecord = ConfigManager.GetDaySectionAlias();
        PacketCodec codec = ConfigManager.GetWeekSectionSeventh();
        FlagPacket flagPacket = ConfigManager.GetVolumeSectionFourth();
        PresetPacket preset = ConfigManager.GetToggleSectionNinth();
        PacketBuffer buffer = ConfigManager.GetMemorySectionSecond();
        PacketEncoder encoder = ConfigManager.GetBookmarkSection();
        FlagPatternCodec patternCodec = ConfigManager.GetPlaySectionFifth();
        // Elements are visited in array order and each goes down one else-if chain, so only the
        // first branch whose test matches runs for that element; reordering the branches or the
        // array can change which field a control affects and which write lands last.
        for (int index = 0; index < optionRects.Length; index += 1)
        {
            // The && evaluates left to right, so the grandparent's name is read only when the
            // element's own name matches; any element that gets this far needs a parent that
            // itself has a parent.
            if (optionRects[index].name == ")" && optionRects[index].parent.parent.name == ")")
            {
                // A matched element must carry a Toggle, since GetComponent returns null when
                // there is none and reading isOn would then throw.
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // In the Slot01 group only a toggle that is on writes, so a value already in
                    // Slot01 survives when none is on; if several are on, the one latest in the
                    // array wins, for example 7 then 0 leaves 0.
                    record.Slot01 = 7;
                }
            }
            else if (optionRects[index].name == "SceneConfig" && optionRects[index].parent.parent.name == "/watch#")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot01 = 1;
                }
            }
            else if (optionRects[index].name == "Samoa" && optionRects[index].parent.parent.name == "1200")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // Writes 0 here, so inside this group an on toggle can still set the slot to
                    // its lowest code.
                    record.Slot01 = 0;
                }
            }
            else if (optionRects[index].name == "ToggleVolt1")
            {
                // Unlike the Slot01 group, the Slot02 branches test only the element's own name,
                // so a control with this name is matched wherever it sits in the hierarchy.
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot02 = 1;
                }
            }
            else if (optionRects[index].name == "Volumes Path Error.")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot02 = 1;
                }
            }
            else if (optionRects[index].name == "fixed-size-width")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // Each toggle in the Slot02 group carries its own code (1, 7, 0, 2 or 6), and
                    // two of them both write 1.
                    record.Slot02 = 7;
                }
            }
            else if (optionRects[index].name == "14")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot02 = 0;
                }
            }
            else if (optionRects[index].name == "/")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot02 = 2;
                }
            }
            else if (optionRects[index].name == "Panel")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot02 = 6;
                }
            }
            else if (optionRects[index].name == "TextUse")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // The Slot03 group works the same way: an off toggle leaves the slot alone,
                    // and the last toggle that is on in array order sets it to 0, 1, 4 or 8.
                    record.Slot03 = 0;
                }
            }
            else if (optionRects[index].name == "LangType")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot03 = 1;
                }
            }
            else if (optionRects[index].name == "Km")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot03 = 8;
                }
            }
            else if (optionRects[index].name == "ytplayer\\.config\\s*=\\s*(\\{.+?\\});")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot03 = 4;
                }
            }
            else if (optionRects[index].name == "scripted command")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    record.Slot03 = 8;
                }
            }
            else if (optionRects[index].name == "Save File Default Name" && optionRects[index].parent.parent.name == ":packet-buffering")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // The state.Mode group matches on a name and grandparent pair, so two controls
                    // with the same name can feed different fields, as the name matched here does
                    // again in the state.Channel group.
                    state.Mode = 1;
                }
            }
            else if (optionRects[index].name == "Panel" && optionRects[index].parent.parent.name == "INF")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Mode = 1;
                }
            }
            else if (optionRects[index].name == "true" && optionRects[index].parent.parent.name == "Alaska")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Mode = 5;
                }
            }
            else if (optionRects[index].name == "RIFX" && optionRects[index].parent.parent.name == "Label")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Mode = 4;
                }
            }
            else if (optionRects[index].name == "{0}:\\bfunction\\b\\(\\w+\\,\\w\\).\\bvar\\b.\\bc=a\\b" && optionRects[index].parent.parent.name == "/rear.jpg")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Mode = 5;
                }
            }
            else if (optionRects[index].name == "PDFBookmark" && optionRects[index].parent.parent.name == "PanelR")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Mode = 7;
                }
            }
            else if (optionRects[index].name == "TextGSensorY" && optionRects[index].parent.parent.name == "ButtonNextGps")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // state.Channel takes 0, 1, 6 or 8; several distinct controls map to 6, so the
                    // field alone cannot show which of them was on.
                    state.Channel = 0;
                }
            }
            else if (optionRects[index].name == " but have only " && optionRects[index].parent.parent.name == "PanelRecordSize")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Channel = 1;
                }
            }
            else if (optionRects[index].name == "Save File Default Name" && optionRects[index].parent.parent.name == "video-buffer-size")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Channel = 6;
                }
            }
            else if (optionRects[index].name == ":hw-state" && optionRects[index].parent.parent.name == "Volumes Path Error.")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Channel = 6;
                }
            }
            else if (optionRects[index].name == "mp3" && optionRects[index].parent.parent.name == "[GetLibraryDelegate] Could not find the native attribute type.")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Channel = 6;
                }
            }
            else if (optionRects[index].name == "PanelTipMileage" && optionRects[index].parent.parent.name == ",")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Channel = 8;
                }
            }
            else if (optionRects[index].name == "youtube" && optionRects[index].parent.parent.name == "500")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // state.Level follows the same rule as the other groups: it keeps its old
                    // value unless some toggle in the group is on.
                    state.Level = 1;
                }
            }
            else if (optionRects[index].name == "/" && optionRects[index].parent.parent.name == "TogglePark6")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Level = 5;
                }
            }
            else if (optionRects[index].name == "Text" && optionRects[index].parent.parent.name == "Image1")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Level = 5;
                }
            }
            else if (optionRects[index].name == " but have only " && optionRects[index].parent.parent.name == "Image2")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Level = 0;
                }
            }
            else if (optionRects[index].name == "ToggleMid" && optionRects[index].parent.parent.name == ")")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // state.Phase is set from its own toggle group to 1, 3, 5 or 0.
                    state.Phase = 1;
                }
            }
            else if (optionRects[index].name == "PanelQuality" && optionRects[index].parent.parent.name == "]")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Phase = 3;
                }
            }
            else if (optionRects[index].name == "Panel" && optionRects[index].parent.parent.name == "20")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Phase = 5;
                }
            }
            else if (optionRects[index].name == "/" && optionRects[index].parent.parent.name == "ButtonPath")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    state.Phase = 0;
                }
            }
            else if (optionRects[index].name == "vlc.app")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // This toggle writes in both states, so after the pass preset.Channel always
                    // reflects it: 1 when on, 0 when off.
                    preset.Channel = 1;
                }
                else
                {
                    preset.Channel = 0;
                }
            }
            else if (optionRects[index].name == "fallback_host")
            {
                // The cast to byte drops the fractional part of the float slider value, so 3.7
                // becomes 3; only whole values from 0 to 255 come through unchanged.
                preset.Depth = (byte)optionRects[index].GetComponent<Slider>().value;
            }
            else if (optionRects[index].name == " - ")
            {
                // A Dropdown's value is the zero-based index of the selected option, so the third
                // entry stores 2.
                buffer.SecondByte = (byte)optionRects[index].GetComponent<Dropdown>().value;
            }
            else if (optionRects[index].name == ")" && optionRects[index].parent.parent.name == "7")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // flagPacket.Flag3 is a toggle group with codes 6, 0, 1 and 0, and a later on
                    // toggle overwrites an earlier one.
                    flagPacket.Flag3 = 6;
                }
            }
            else if (optionRects[index].name == "Panel" && optionRects[index].parent.parent.name == "InputPath")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    flagPacket.Flag3 = 0;
                }
            }
            else if (optionRects[index].name == "][lat:" && optionRects[index].parent.parent.name == "PDFDest")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    flagPacket.Flag3 = 1;
                }
            }
            else if (optionRects[index].name == "USER" && optionRects[index].parent.parent.name == ":cr-average")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    flagPacket.Flag3 = 0;
                }
            }
            else if (optionRects[index].name == "\"")
            {
                // The selected option index is stored directly as codec.Armed, so the order of the
                // dropdown's options fixes the stored codes.
                codec.Armed = (byte)optionRects[index].GetComponent<Dropdown>().value;
            }
            else if (optionRects[index].name == "/CONFIG")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // This is a two-way toggle, so codec.Charged is rewritten on every pass: 1
                    // when on, 0 when off.
                    codec.Charged = 1;
                }
                else
                {
                    codec.Charged = 0;
                }
            }
            else if (optionRects[index].name == "900")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // Two different controls can set codec.Trailer to 1, but neither clears it, so
                    // once set it stays 1 until something outside this method resets it.
                    codec.Trailer = 1;
                }
            }
            else if (optionRects[index].name == "Km/h")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    codec.Trailer = 1;
                }
            }
            else if (optionRects[index].name == "ImageProgress")
            {
                if (optionRects[index].GetComponent<Toggle>().isOn)
                {
                    // record.Slot27 is written in both toggle states, so it tracks the control
                    // exactly: 1 when on, 0 when off.
                    record.Slot27 = 1;
                }
                else
                {
                    record.Slot27 = 0;
                }
            }
            else if (optionRects[index].name == "Buenos Aires")
            {
                // This element must carry a Text component; its current string is what goes into
                // scheduler.Values.
                Text label = optionRects[index].GetComponent<Text>();
                // UTF-8 uses one byte per ASCII character and two to four for others, so the byte
                // count can exceed the character count, for example "é" gives 2 bytes.
                byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(label.text);
                // Zeroing the whole buffer first keeps a shorter new text from leaving old bytes
                // behind: after "ABC", writing "X" gives {0x58, 0, 0, ...} rather than {0x58,
                // 0x42, 0x43, ...}.
                for (int clearIndex = 0; clearIndex < scheduler.Values.Length; clearIndex++)
                {
                    scheduler.Values[clearIndex] = 0;
                }
                // Copying starts at index 0 and stops at the end of Values, so bytes past its
                // length are dropped. For "AB" (bytes 0x41, 0x42), Values becomes {0x41,
                // 0x42, 0, ...}.
                for (int copyIndex = 0; copyIndex < textBytes.Length && copyIndex < scheduler.Values.Length; copyIndex++)
                {
                    scheduler.Values[copyIndex] = textBytes[copyIndex];
                }
            }
        }
    }
}
