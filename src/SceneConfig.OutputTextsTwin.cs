/*
 * Collects the state of a set of option controls into fifteen string fragments and writes them,
 * joined with fixed literals, into six label Text components. One method walks every entry of
 * optionRects once. It classifies each entry by its own name, and often by its grandparent's name,
 * and reads text from a named child when that entry's Toggle is on. A few entries instead supply a
 * Slider value, a Dropdown caption, or a translated string picked by toggle state. Nothing is
 * returned: the labels in labelTexts are the only output, and the method relies on optionRects,
 * listDropdown and labelTexts being assigned beforehand.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class SceneConfig : MonoBehaviour
{
   
    /// <summary>
    /// Can be called repeatedly; every call rebuilds all fragments from empty, so the labels
    /// reflect only the controls' current state and nothing from an earlier call.
    /// </summary>
    void BuildOutputTexts()
    {
        // Every fragment starts empty, so a group whose toggles are all off, or whose entries are
        // absent, adds an empty string to the label text rather than null or stale text.
        string pathVideos = string.Empty, pathExport = string.Empty, 
        pathSave = string.Empty, pathRear = string.Empty, speed = string.Empty, 
        addrSD = string.Empty, profile = string.Empty, pathInstall = string.Empty, 
        output = string.Empty, outfolder = string.Empty, addrWeb = string.Empty, 
        pass = string.Empty, alarm = string.Empty, category = string.Empty, 
        vod = string.Empty;
        // The loop never stops early: each entry is tested against the whole else-if chain, and
        // the first condition that matches decides which fragment it may set, so the order of the
        // branches matters. When several entries feeding one fragment are on, the one latest in
        // optionRects wins; for example, if entries 3 and 8 both feed speed and are both on, speed
        // ends up with entry 8's child text.
        for (int i = 0; i < optionRects.Length; i++) {
            // The grandparent name is read only when the entry's own name already matches, because
            // && short-circuits; a matching entry must have a parent and a grandparent, otherwise
            // parent.parent throws.
            if (optionRects[i].name == "TextUse" && optionRects[i].parent.parent.name == "Image2") { 
                // GetComponent returns null when the entry has no Toggle, so every entry that
                // reaches a Toggle branch must carry one or reading isOn throws.
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    // Find returns null if the named child is missing, which would throw at
                    // GetComponent, so the child must exist and hold a Text. An entry that is
                    // switched off leaves pathVideos unchanged.
                    pathVideos = optionRects[i].Find("6").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "PanelPark" && optionRects[i].parent.parent.name == "PanelRear") {
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    // Same fragment as the previous branch, reached through a different name and
                    // grandparent, so whichever of these entries is on and comes last in the array
                    // supplies pathVideos.
                    pathVideos = optionRects[i].Find("android_display,none").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "OnSaveFolder() Null - " && optionRects[i].parent.parent.name == "Text") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathVideos = optionRects[i].Find(" <color=grey>(Km/h)</color>").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "PanelSelect") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    // pathSave is joined into the first label between pathVideos and pathExport.
                    pathSave = optionRects[i].Find("TextYear").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "Label") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathSave = optionRects[i].Find("Label").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "Label") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathSave = optionRects[i].Find("ToggleHigh").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "Panel") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathSave = optionRects[i].Find("{0:D2}:{1:D2}:{2:D2}").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "Image2") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathSave = optionRects[i].Find(" : ").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == ":avcodec-hw") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathSave = optionRects[i].Find("ToggleCheck").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "PanelGps") {
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    // pathExport closes the first label's text.
                    pathExport = optionRects[i].Find("exportGetSpuTrackName").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "이동거리") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathExport = optionRects[i].Find(")").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "\"{0}\"") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathExport = optionRects[i].Find("Panel").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "단위") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathExport = optionRects[i].Find("scripted command").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "\\") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathExport = optionRects[i].Find("ButtonSystem").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "PEVENT" && optionRects[i].parent.parent.name == "Image2") {
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathRear = optionRects[i].Find("PanelEvent").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "/" && optionRects[i].parent.parent.name == "Image2") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathRear = optionRects[i].Find("exportGetVolume").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "유효한 형식의 파일이 아닙니다." &&
                    optionRects[i].parent.parent.name == "120") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathRear = optionRects[i].Find("EVENT").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == ":player-type" && optionRects[i].parent.parent.name == "https://crossorigin.me/http://www.pdf995.com/samples/pdf.pdf") 
            { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathRear = optionRects[i].Find("800").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "exportGetSpuTracksLength" && optionRects[i].parent.parent.name == "Image2") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathRear = optionRects[i].Find("D2").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "--swscale-mode" && optionRects[i].parent.parent.name == ")") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathRear = optionRects[i].Find("video-buffer-size").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "600" && optionRects[i].parent.parent.name == "Youtube") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    // speed sits between pathRear and pathInstall in the second label.
                    speed = optionRects[i].Find(".mp3").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == ":" && optionRects[i].parent.parent.name == "15") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    speed = optionRects[i].Find("\"NEGINFINITY\"").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "ToggleEvent" && optionRects[i].parent.parent.name == "TextUse") {
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    speed = optionRects[i].Find("100").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "ToggleMid" && optionRects[i].parent.parent.name == ")") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    speed = optionRects[i].Find("상시 충격 이벤트").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "PanelItem" && optionRects[i].parent.parent.name == "Label") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                        speed = optionRects[i].Find("D2").GetComponent<Text>().text;
                 }
            } else if (optionRects[i].name == "ScrollPlay" && optionRects[i].parent.parent.name == "http://youtube.com") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    speed = optionRects[i].Find("-11:00").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "ToggleHigh" && optionRects[i].parent.parent.name == "Toggle (") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    // pathInstall feeds the second label just before addrSD.
                    pathInstall = optionRects[i].Find("SaveVideoPath").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "D2" && optionRects[i].parent.parent.name == "Image1") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathInstall = optionRects[i].Find("PanelRangeWeek").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "SceneSD" && optionRects[i].parent.parent.name == "/") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathInstall = optionRects[i].Find("/CONFIG").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "}" && optionRects[i].parent.parent.name == "PDFAction") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    pathInstall = optionRects[i].Find("InstallDir").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == ")" && optionRects[i].parent.parent.name == "{") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    // addrSD ends the second label's text.
                    addrSD = optionRects[i].Find("PanelEdit").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "TextUse" && optionRects[i].parent.parent.name == "최고 속도") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    addrSD = optionRects[i].Find("D2").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "TextDate" && optionRects[i].parent.parent.name == "SD카드를 삽입해주세요.") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    addrSD = optionRects[i].Find("Rev 1.0").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "PanelRecordSize" && optionRects[i].parent.parent.name == "PanelPark") {
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    addrSD = optionRects[i].Find("&fallback_host=").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "Label") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    profile = TextTranslator.TranslateEscapedNewline("Panel");
                } else {
                    profile = TextTranslator.TranslateEscapedNewline("https://crossorigin.me/http://www.pdf995.com/samples/pdf.pdf");
                }
            } else if (optionRects[i].name == "ButtonLog") {
                // The Slider value is cast to int, which truncates toward zero (7.9 becomes 7),
                // and prefixing string.Empty turns the int into its decimal string, "7". No toggle
                // is consulted, so output follows the slider whenever such an entry is present,
                // and that entry must carry a Slider.
                output = string.Empty + (int)optionRects[i].GetComponent<Slider>().value;
            } else if (optionRects[i].name == "Panel") { 
                outfolder = listDropdown.transform.Find("TextDate").GetComponent<Text>().text;
            } else if (optionRects[i].name == "_INF_2.AVI" && optionRects[i].parent.parent.name == "Panel") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    addrWeb = optionRects[i].Find("Panel").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "{" && optionRects[i].parent.parent.name == "Km") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    addrWeb = optionRects[i].Find("BOOKMARK API-------------------------").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "Toggle3" && optionRects[i].parent.parent.name == "en") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    addrWeb = optionRects[i].Find("Image2").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "ButtonPath" && optionRects[i].parent.parent.name == ")") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    addrWeb = optionRects[i].Find("+12:45").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "Load Config Error : ") { 
                // captionText is the Dropdown's caption Text, which shows the currently selected
                // option, so pass takes that option's displayed text; the entry must carry a
                // Dropdown.
                pass = optionRects[i].GetComponent<Dropdown>().captionText.text;
            } else if (optionRects[i].name == "100") { 
                // alarm is assigned in both toggle states, one translated string when the Toggle
                // is on and another when it is off, so it is non-empty whenever such an entry is
                // reached.
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    alarm = TextTranslator.TranslateEscapedNewline("Image2");
                } else {
                    alarm = TextTranslator.TranslateEscapedNewline("TextUse");
                }
            } else if (optionRects[i].name == ":player-type") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    category = optionRects[i].Find("1500").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "Label") { 
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    category = optionRects[i].Find(".(\\d+)").GetComponent<Text>().text;
                }
            } else if (optionRects[i].name == "PanelRecordSize") { 
                // vod, like alarm, gets a value in both toggle states and closes the sixth label's
                // text.
                if (optionRects[i].GetComponent<Toggle>().isOn) { 
                    vod = TextTranslator.TranslateEscapedNewline("Toggle1");
                } else {
                    vod = TextTranslator.TranslateEscapedNewline(")");
                }
            }
        }
        // Only labelTexts[1] is tested, yet the writes below touch indices 0 through 5, so the
        // array must hold at least six entries and each must be assigned, or the write throws.
        // When labelTexts[1] is null, the collected fragments are simply discarded.
        if (labelTexts[1] != null) {
            // Each label text is plain string concatenation with fixed literals between fragments;
            // for example, pathVideos "A", pathSave "B" and pathExport "C" give "A", the first
            // literal, "B", the second literal, then "C". Empty fragments still leave their
            // literals in place.
            labelTexts[0].text = pathVideos + "exportIsReady" + pathSave + "Image1" + pathExport;
            labelTexts[1].text = pathRear + "ToggleCheck" + speed + "ButtonZoomOut" + pathInstall
                + "ButtonLog" + addrSD;
            // profile and output share one label, with a literal between them.
            labelTexts[4].text = profile + "dat" + output;
            // outfolder and addrWeb are assigned alone, so an empty fragment leaves these labels
            // blank.
            labelTexts[3].text = outfolder;
            labelTexts[2].text = addrWeb;
            // The sixth label gathers pass, alarm, category and vod in that order, with a literal
            // between each pair.
            labelTexts[5].text = pass 
                + "20" + alarm
                + "ToggleMid" + category + "[YouTubeVideo.Decrypt] jsPlayer request is failed: {0}" + vod;
        }
    }
}
