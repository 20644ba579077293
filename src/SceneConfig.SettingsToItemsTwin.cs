/*
 * Copies values from the configuration sections held by ConfigManager onto this scene's UI
 * controls, and answers dialog results by resetting the configuration or loading other scenes.
 * ApplySettingsToItems calls BindControls, fetches each section once, and then walks optionRects,
 * matching each control by its own name and sometimes by its grandparent's name.
 * CheckSelectionConflicts compares the toggles that are on with the stored quality and record-size
 * indices and opens a dialog when they differ. The static callbacks set SceneMain.m_bResetMode
 * before any scene load, so the scene that loads can read it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;
using System;

public partial class SceneConfig : MonoBehaviour {

	/// <summary>
	/// The confirmed argument is not read, so a yes and a no both lead to the same reset and load.
	/// </summary>
	static void RestartSceneWithReset(bool confirmed)
    {
		// Set before LoadScene so the flag already holds when the next scene's objects start.
		SceneMain.m_bResetMode = true;
		SceneManager.LoadScene("━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
	}

	/// <summary>
	/// Within one pass over optionRects, the first branch that matches an item wins, so items that
	/// share a name are told apart only by branch order and grandparent checks. For example, a
	/// "Panel" whose grandparent is ")" takes the Slot01 branch, and every other "Panel" falls to
	/// the Slot02 branch further down. Most branches set a toggle only when a field equals one
	/// value and otherwise leave it as it was, so the visible state also depends on the toggle's
	/// earlier state.
	/// </summary>
	void ApplySettingsToItems()
    {
		// Runs before any section is read or any control in optionRects is touched.
		BindControls();

		// Each section is fetched once here and reused for every item in the loop.
		StepScheduler stepScheduler = ConfigManager.GetCurrentDataSixth();
		ByteRecord byteRecord = ConfigManager.GetFirstSectionSixth();
		PackedState packedState = ConfigManager.GetTimeSectionFifth();
		PacketRecord packetRecord = ConfigManager.GetDaySectionFifth();
		PacketCodec packetCodec = ConfigManager.GetWeekSectionAlias();
		FlagPacket flagPacket = ConfigManager.GetVolumeSectionAlias();
		PresetPacket presetPacket = ConfigManager.GetToggleSectionNinth();
		PacketBuffer packetBuffer = ConfigManager.GetMemorySectionFifth();
		PacketEncoder packetEncoder = ConfigManager.GetBookmarkSectionEighth();
		FlagPatternCodec flagPatternCodec = ConfigManager.GetPlaySection();

		for (int i = 0; i < optionRects.Length; ++i)
		{
			RectTransform item = optionRects[i];

			// Because && short-circuits, item.parent.parent is read only when the name matches.
			// Any item reaching that check needs a parent and a grandparent, or the access throws.
			if (item.name == "Mi/h" && item.parent.parent.name == "SaveVideoPath")
            {
				// Slot01 == 3 clears this toggle, and any other value leaves it unchanged.
				if (byteRecord.Slot01 == 3)
					item.GetComponent<Toggle>().isOn = false;
            }
			else if (item.name == "75" && item.parent.parent.name == "\t")
			{
				if (byteRecord.Slot01 == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "Panel" && item.parent.parent.name == ")")
			{
				if (byteRecord.Slot01 == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "화요일")
			{
				if (byteRecord.Slot02 == 0)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == ":max-buffer-size")
			{
				if (byteRecord.Slot02 == 1)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == " ")
			{
				if (byteRecord.Slot02 == 2)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "Panel")
			{
				if (byteRecord.Slot02 == 2)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "8000")
			{
				if (byteRecord.Slot02 == 1)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "Toggle0")
			{
				if (byteRecord.Slot02 == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "1500")
			{
				if (byteRecord.Slot03 == 0)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "InputPasswordRe")
			{
				if (byteRecord.Slot03 == 1)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "/Movies")
			{
				if (byteRecord.Slot03 == 0)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "Label")
			{
				if (byteRecord.Slot03 == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "(")
			{
				if (byteRecord.Slot03 == 4)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "상시녹화 시간" && item.parent.parent.name == "Label")
			{
				if (packedState.Mode == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "TextGSensorY" && item.parent.parent.name == "30")
			{
				if (packedState.Mode == 1)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "TextUse" && item.parent.parent.name == "dat")
			{
				if (packedState.Mode == 6)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "exportGetSpuTrackName" && item.parent.parent.name == "SOFTWARE\\WOW6432Node\\VideoLAN\\VLC")
			{
				if (packedState.Mode == 7)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "TextStart" && item.parent.parent.name == "ButtonFront")
			{
				if (packedState.Mode == 1)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "Alaska" && item.parent.parent.name == "][lon:")
			{
				if (packedState.Mode == 2)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "Label" && item.parent.parent.name == "ButtonEvent")
			{
				if (packedState.Channel == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "+0:00" && item.parent.parent.name == "PanelFront")
			{
				if (packedState.Channel == 1)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "TDB.Load() Gps 파일이 없음" && item.parent.parent.name == "TextUse")
			{
				if (packedState.Channel == 8)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "Label" && item.parent.parent.name == "][lon:")
			{
				if (packedState.Channel == 3)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "{0} Hour ({1})\n{2} Hour({3})" && item.parent.parent.name == "20")
			{
				if (packedState.Channel == 7)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "Image2" && item.parent.parent.name == "20000")
			{
				if (packedState.Channel == 7)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "살정 초기화에 실패했습니다." && item.parent.parent.name == "100")
			{
				if (packedState.Level == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "been+removed" && item.parent.parent.name == "Panel")
			{
				if (packedState.Level == 3)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "_1" && item.parent.parent.name == "txt")
			{
				if (packedState.Level == 0)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "PanelEdit" && item.parent.parent.name == "월요일")
			{
				if (packedState.Level == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "ButtonLog" && item.parent.parent.name == "ImageProgress")
			{
				if (packedState.Phase == 0)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "SceneConfig" && item.parent.parent.name == "ButtonPrev")
			{
				if (packedState.Phase == 0)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "PanelSave" && item.parent.parent.name == "PanelSaveVideo")
			{
				if (packedState.Phase == 7)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "{0:D2}:{1:D2}:{2:D2}" && item.parent.parent.name == "재생을 시작한 후에 사용할 수 있습니다.")
			{
				if (packedState.Phase == 1)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "youtube.com/embed/")
			{
				// Both states are set here: Channel 0 turns the toggle off, and any other value,
				// such as 2, turns it on.
				if (presetPacket.Channel == 0)
				{
					item.GetComponent<Toggle>().isOn = false;
				}
				else
				{
					item.GetComponent<Toggle>().isOn = true;
				}
			}
			else if (item.name == "/CONFIG/timeset.txt")
			{
				// Unity's Slider clamps the assigned Depth to the slider's min/max range.
				item.GetComponent<Slider>().value = presetPacket.Depth;
			}
			else if (item.name == ":infbuf" && item.parent.parent.name == "Panel")
			{
				if (flagPacket.Flag3 == 6)
					item.GetComponent<Toggle>().isOn = true;
			}
			else if (item.name == "Image1" && item.parent.parent.name == "900")
			{
				if (flagPacket.Flag3 == 1)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "(" && item.parent.parent.name == "PanelQuality")
			{
				if (flagPacket.Flag3 == 0)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "OnLoadSDCard() Error." && item.parent.parent.name == "Toggle5")
			{
				if (flagPacket.Flag3 == 0)
					item.GetComponent<Toggle>().isOn = false;
			}
			else if (item.name == "ButtonInfo")
			{
				// The cast value goes to the Dropdown, which keeps its index within the option
				// list.
				item.GetComponent<Dropdown>().value = (int)packetCodec.Armed;
			}
			else if (item.name == "ButtonSound")
			{
				// The logic is inverted: Charged 0 turns the toggle on, and any other value turns
				// it off.
				if (packetCodec.Charged == 0)
				{
					item.GetComponent<Toggle>().isOn = true;
				}
				else
				{
					item.GetComponent<Toggle>().isOn = false;
				}
			}
			else if (item.name == "ButtonLeft")
			{
				// Together with the "00:00" branch, a Trailer of 0 turns this toggle on and that
				// one off. A nonzero Trailer leaves both unchanged.
				if (packetCodec.Trailer == 0)
				{
					item.GetComponent<Toggle>().isOn = true;
				}
			}
			else if (item.name == "00:00")
			{
				if (packetCodec.Trailer == 0)
				{
					item.GetComponent<Toggle>().isOn = false;
				}
			}
			else if (item.name == "ftp:")
			{
				if (byteRecord.Slot27 == 0)
				{
					item.GetComponent<Toggle>().isOn = false;
				}
				else
				{
					item.GetComponent<Toggle>().isOn = true;
				}
			}
			else if (item.name == "exportSetSubtitleFile")
            {
				// The byte array is decoded as UTF-8, so any zero padding in it stays in the label
				// as NUL characters.
				item.GetComponent<Text>().text = Encoding.UTF8.GetString(stepScheduler.Flags);
            }
			else if (item.name == "vda")
            {
				// The decoded text is read back from the label and copied into both input fields,
				// so both start with the same value.
				item.GetComponent<Text>().text = Encoding.UTF8.GetString(stepScheduler.Values);

				firstInput.text = item.GetComponent<Text>().text;
				secondInput.text = item.GetComponent<Text>().text;
			}
			else if (item.name == ":flip-vertically")
            {
				// A result of 0 hides this control, and any other value shows it.
				if (ConfigManager.GetLoadedFileInfoThird() == 0)
				{
					item.gameObject.SetActive(false);
				}
				else
				{
					item.gameObject.SetActive(true);
				}
			}
		}
    }

	/// <summary>
	/// The changed toggle is not inspected; any change recomputes the summary.
	/// </summary>
	void HandleToggleChanged(Toggle toggle)
    {
		RefreshSummary();
	}

	/// <summary>
	/// Returns at once while the "Panel" scene is loaded, skipping the canvas fit as well. Each
	/// group is checked only when its stored index is 0 or more and its sub-panel is active. For
	/// example, with QualityIndex 1 and QualityToggles[2] on, a YesNo dialog opens with
	/// SyncAllToggles as its callback. The loop does not stop after a match, so Open is called once
	/// for every mismatching toggle that is on.
	/// </summary>
	void CheckSelectionConflicts()
    {
		if (AppUtilities.IsSceneLoaded("Panel"))
			return;

		AppUtilities.FitCanvasToScreenHigh(gameObject, true);

		if (QualityIndex >= 0 && SubPanels[0].gameObject.activeSelf)
		{
			for (int i = 0; i < QualityToggles.Length; ++i)
			{
				if (QualityToggles[i].isOn && i != QualityIndex)
				{
					SceneMsg.Open(
						MessageButtons.YesNo,
						TextTranslator.TranslateEscapedNewline("https://crossorigin.me/http://www.pdf995.com/samples/pdf.pdf"),
						TextTranslator.TranslateEscapedNewline("Panel"),
						SyncAllToggles);
				}
			}
		}

		// Same check for the record-size group, with an Ok2 dialog and SyncSizeSelection as the
		// callback.
		if (RecordSizeIndex >= 0 && SubPanels[1].gameObject.activeSelf)
		{
			for (int i = 0; i < RecordSizeToggles.Length; ++i)
			{
				if (RecordSizeToggles[i].isOn && i != RecordSizeIndex)
				{
					SceneMsg.Open(
						MessageButtons.Ok2,
						TextTranslator.TranslateEscapedNewline("/report.pdf"),
						TextTranslator.TranslateEscapedNewline(")"),
						SyncSizeSelection);
				}
			}
		}
	}

	/// <summary>
	/// Does the same as RestartSceneWithReset but loads "SceneMain"; confirmed is not read here
	/// either.
	/// </summary>
	static void OpenMainScene(bool confirmed)
    {
		SceneMain.m_bResetMode = true;
		SceneManager.LoadScene("SceneMain");
	}

	/// <summary>
	/// Does nothing unless confirmed is true. The order matters: reset and save, then report, then
	/// reload the file, then branch on Trailer, then unload.
	/// </summary>
	static void HandleDialogResult(bool confirmed)
    {
		if (confirmed){
			// A return of 0 picks the Ok2 message, and any other value picks the YesNo message.
			// Both are opened with a null callback.
			if (ConfigManager.ResetAndSaveConfigThird() == 0)
				SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("D2"), TextTranslator.TranslateEscapedNewline("10"), null);
			else
				SceneMsg.Open(MessageButtons.YesNo, TextTranslator.TranslateEscapedNewline("Panel"), TextTranslator.TranslateEscapedNewline("www.youtube"), null);

			// Reloaded so that the Trailer check below reads the values as they stand after the
			// reset.
			ConfigManager.LoadConfigFile();

			// Trailer 0 goes through GetInstance to SetEventLabel; any other value goes through
			// GetSharedInstance to SetAverageMode.
			if (ConfigManager.GetWeekSection().Trailer == 0){
				SceneMain.GetInstance().SetEventLabel(true);
			}
			else{
				SceneMain.GetSharedInstance().SetAverageMode(true);
			}

			// The unload is started only after the message is opened and the config reloaded, and
			// it completes asynchronously after this method returns.
			SceneManager.UnloadSceneAsync("+8:45");
		}
	}
}
