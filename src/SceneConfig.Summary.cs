/*
 * Builds a read-only text summary of the current settings screen and keeps a record-size choice in
 * step between a stored index and its toggles. RefreshSummary walks every RectTransform in
 * optionRects once and identifies each one by its own name, and where a name is reused across
 * panels, also by the name of its grandparent transform. For each setting group it keeps the
 * visible label of whichever toggle is on, or a derived value for sliders and dropdowns. It then
 * joins these with commas into the six entries of labelTexts. SyncSizeSelection copies state in
 * one direction only: from the record-size toggles into RecordSizeIndex, or from RecordSizeIndex
 * back onto a toggle.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class SceneConfig : MonoBehaviour
{

    /// <summary>
    /// Rebuilds the summary from the live UI state rather than from stored settings, so it reflects
    /// exactly what the controls show at the moment it runs. It returns nothing; its only effect is
    /// writing the text of labelTexts[0] through labelTexts[5].
    /// </summary>
    private void RefreshSummary() {

        // Hold the on/off text for the voice and wifi toggles. They stay empty only if no rect
        // with that name is in optionRects, because those branches assign on both toggle states.
        string type13 = "";
        string type4 = "";

        // One accumulator per setting group. A group with no toggle switched on keeps its empty
        // string, and the joined label still gets its commas, for example ",," when the first
        // three are all empty. If more than one toggle in a group is on, the one later in
        // optionRects wins, because every match overwrites the value.
        string data1 = "";
        string data2 = "";
        string data3 = "";
        string data4 = "";
        string data5 = "";
        string data6 = "";
        string data7 = "";
        string data12 = "";
        string data13 = "";
        string data15 = "";
        string data16 = "";
        string data17 = "";
        string data18 = "";

        // The branches form a single else-if chain, so each rect feeds at most one accumulator,
        // and the first branch whose name and panel test passes decides it. Rects whose names
        // match no branch are ignored.
        for (int index4 = 0; index4 < optionRects.Length; index4++)
        {                 

            // ToggleHigh, ToggleMid and ToggleLow also appear under PanelFront and PanelRear, so
            // the grandparent name separates the quality group from those. Because &&
            // short-circuits, parent.parent is only read once the name already matches, and such a
            // rect must then have a grandparent.
            if ((optionRects[index4].name == "ToggleHigh") && (optionRects[index4].parent.parent.name == "PanelQuality"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    // The summary uses the text shown on the toggle's "Label" child, so it shows
                    // whatever wording the UI displays. Each matched toggle needs that child with
                    // a Text component.
                    data1 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "ToggleMid") && (optionRects[index4].parent.parent.name == "PanelQuality"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data1 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "ToggleLow") && (optionRects[index4].parent.parent.name == "PanelQuality"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data1 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "ToggleVolt0")
            {
                // ToggleVolt0 through ToggleVolt5 are matched by name alone with no panel test, so
                // a rect with one of these names anywhere in optionRects counts toward data2.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data2 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "ToggleVolt1")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data2 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "ToggleVolt2")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data2 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "ToggleVolt3")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data2 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "ToggleVolt4")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data2 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "ToggleVolt5")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data2 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "TogglePark6")
            {
                // The TogglePark* names are checked without a panel test. They are separate from
                // the Toggle0–Toggle5 controls under PanelPark, which fill data5 further down.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data3 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "TogglePark12")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data3 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "TogglePark24")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data3 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "TogglePark48")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data3 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "ToggleParkOff")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data3 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "ToggleOff") && (optionRects[index4].parent.parent.name == "PanelInf"))
            {
                // Toggle1 through Toggle5 and ToggleOff are reused under PanelInf, PanelPark,
                // PanelFront, PanelRear and PanelRecordSize. The grandparent name alone decides
                // which accumulator such a toggle feeds.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data4 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle1") && (optionRects[index4].parent.parent.name == "PanelInf"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data4 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle2") && (optionRects[index4].parent.parent.name == "PanelInf"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data4 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle3") && (optionRects[index4].parent.parent.name == "PanelInf"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data4 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle4") && (optionRects[index4].parent.parent.name == "PanelInf"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data4 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle5") && (optionRects[index4].parent.parent.name == "PanelInf"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data4 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "ToggleOff") && (optionRects[index4].parent.parent.name == "PanelPark"))
            {
                // The same toggle names again, this time routed to data5 because their grandparent
                // is PanelPark.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data5 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle1") && (optionRects[index4].parent.parent.name == "PanelPark"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data5 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle2") && (optionRects[index4].parent.parent.name == "PanelPark"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data5 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle3") && (optionRects[index4].parent.parent.name == "PanelPark"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data5 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle4") && (optionRects[index4].parent.parent.name == "PanelPark"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data5 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle5") && (optionRects[index4].parent.parent.name == "PanelPark"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data5 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "ToggleOff") && (optionRects[index4].parent.parent.name == "PanelFront"))
            {
                // The PanelFront group mixes ToggleOff with the High/Mid/Low names used by the
                // quality panel. All four feed data6.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data6 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            
       
            else if ((optionRects[index4].name == "ToggleHigh") && (optionRects[index4].parent.parent.name == "PanelFront"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data6 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            
            else if ((optionRects[index4].name == "ToggleMid") && (optionRects[index4].parent.parent.name == "PanelFront"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data6 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            
            else if ((optionRects[index4].name == "ToggleLow") && (optionRects[index4].parent.parent.name == "PanelFront"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data6 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            
            else if ((optionRects[index4].name == "ToggleOff") && (optionRects[index4].parent.parent.name == "PanelRear"))
            {
                // The PanelRear group mirrors PanelFront but fills data7.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data7 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            
            else if ((optionRects[index4].name == "ToggleHigh") && (optionRects[index4].parent.parent.name == "PanelRear"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data7 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            
            else if ((optionRects[index4].name == "ToggleMid") && (optionRects[index4].parent.parent.name == "PanelRear"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data7 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            
            else if ((optionRects[index4].name == "ToggleLow") && (optionRects[index4].parent.parent.name == "PanelRear"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data7 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if(optionRects[index4].name == "ToggleVoice")
            {
                // Unlike the group toggles, this branch assigns on both states. It picks one of
                // two fixed literals by isOn and passes it through TextTranslator, so the summary
                // shows translated on/off wording instead of the toggle's own label.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    type13 = TextTranslator.TranslateEscapedNewline("켬");
                }
                else
                {
                    type13 = TextTranslator.TranslateEscapedNewline("끔");
                }
            }

            else if (optionRects[index4].name == "SliderVolume")
            {
                // The cast to int truncates toward zero before string concatenation, so a slider
                // value of 42.8 shows as "42".
                data12 = "" + (int)optionRects[index4].GetComponent<Slider>().value;
            }

            else if(optionRects[index4].name == "DropTimeZone")
            {
                // The current rect only triggers this branch. The text comes from the "Label"
                // child of the separate listDropdown field, so that field must be assigned and
                // must have that child with a Text component.
                data13 = listDropdown.transform.Find("Label").GetComponent<Text>().text;
            }

            else if ((optionRects[index4].name == "Toggle3") && (optionRects[index4].parent.parent.name == "PanelRecordSize"))
            {
                // The record-size toggles are checked from 3 down to 0. Their names differ, so the
                // branch order does not change which one is picked; only the one that is on sets
                // data15.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data15 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }


            else if ((optionRects[index4].name == "Toggle2") && (optionRects[index4].parent.parent.name == "PanelRecordSize"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data15 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle1") && (optionRects[index4].parent.parent.name == "PanelRecordSize"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data15 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if ((optionRects[index4].name == "Toggle0") && (optionRects[index4].parent.parent.name == "PanelRecordSize"))
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data15 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }

            else if (optionRects[index4].name == "DropSystemLanguage")
            {
                // captionText holds the caption of the option the dropdown currently shows, so no
                // lookup into its option list is needed.
                data16 = optionRects[index4].GetComponent<Dropdown>().captionText.text;
            }

            else if (optionRects[index4].name == "ToggleLed")
            {
                // Works like the voice toggle: one of the two literals is always assigned, and the
                // result feeds data17.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data17 = TextTranslator.TranslateEscapedNewline("켬");
                }
                else
                {
                    data17 = TextTranslator.TranslateEscapedNewline("끔");
                }
            }
            else if (optionRects[index4].name == "ToggleMPH")
            {
                // ToggleMPH and ToggleKMH share data18. The summary shows the label of whichever
                // unit toggle is on.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data18 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            else if (optionRects[index4].name == "ToggleKMH")
            {
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    data18 = optionRects[index4].Find("Label").GetComponent<Text>().text;
                }
            }
            else if (optionRects[index4].name == "ToggleWifi")
            {
                // Wifi follows the same on/off pattern and fills type4, which is appended last to
                // the sixth summary line.
                if (optionRects[index4].GetComponent<Toggle>().isOn == true)
                {
                    type4 = TextTranslator.TranslateEscapedNewline("켬");
                }
                else
                {
                    type4 = TextTranslator.TranslateEscapedNewline("끔");
                }
            }
        }
        // Only the first entry is tested, but all six entries are then written, so labelTexts
        // needs at least six elements whenever labelTexts[0] is set.
        if (labelTexts[0] != null)
        {
            // Quality, data2 and data3 joined in that order. For example, "High", an empty data2
            // and "12" give "High,,12".
            labelTexts[0].text = data1 + "," + data2 + "," + data3;
            // The four panel-based groups, joined in the order PanelInf, PanelPark, PanelFront,
            // PanelRear.
            labelTexts[1].text = data4 + "," + data5 + "," + data6 + "," + data7;
            // Voice on/off text followed by the truncated slider value, for example an on state
            // with 42 gives the translated on word, a comma, then "42".
            labelTexts[2].text = type13 + "," + data12;
            // Single values are written without separators.
            labelTexts[3].text = data13;
            labelTexts[4].text = data15;
            // Language caption, LED on/off text, speed unit label and wifi on/off text, in that
            // order.
            labelTexts[5].text = data16 + "," + data17 + "," + data18 + "," + type4;
        }

    }

    /// <summary>
    /// With use true it reads the toggles into RecordSizeIndex; with false it pushes
    /// RecordSizeIndex onto the toggles. In the false case RecordSizeIndex must lie between 0 and
    /// RecordSizeToggles.Length - 1.
    /// </summary>
    private void SyncSizeSelection(bool use)
    {

        if (use == true)
        {
            // The scan covers every toggle from position 0 upward. If none of the toggles is on,
            // RecordSizeIndex keeps its previous value. If several are on, the highest index wins
            // because later matches overwrite earlier ones.
            for (int index1 = 0; index1 < RecordSizeToggles.Length; index1++)
            {
                if (RecordSizeToggles[index1].isOn == true)
                {
                    RecordSizeIndex = index1;
                }
            }
        }
        else
        {
            // Only the stored toggle is switched on; nothing here turns the others off. Setting
            // isOn through the property raises the toggle's onValueChanged listeners when the
            // value actually changes.
            RecordSizeToggles[RecordSizeIndex].isOn = true;
        }
    }


}
