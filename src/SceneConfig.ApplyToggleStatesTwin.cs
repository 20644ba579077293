/*
 * Reads the present state of the scene's option controls and writes it as byte codes into
 * configuration sections fetched from ConfigManager. ApplyToggleStates walks the optionRects array
 * and tests each entry against one if/else chain, matching on the entry's own name and, for many
 * branches, also on its grandparent's name. The first matching branch alone decides what happens
 * to that entry. Toggles map to fixed byte codes, sliders and dropdowns are cast to bytes, and one
 * text label is copied into a byte buffer as UTF-8. The fields declared after the method hold UI
 * references, selection indices and cached dialog callbacks for the rest of the partial class.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using UnityEngine.UI;
using System.Text;


public partial class SceneConfig : MonoBehaviour {

	/// <summary>
	/// Needs optionRects to be filled before it runs; each call reads the controls as they stand at
	/// that moment, so calling it again after the UI changes picks up the new states.
	/// </summary>
	void ApplyToggleStates()
	{
		// All sections are fetched before the loop; the branches below write into currentData,
		// firstSection, timeSection, volumeFlags, togglePreset, memoryBuffer and weekCodec.
		StepScheduler currentData = ConfigManager.GetCurrentDataFifth ();
		ByteRecord firstSection = ConfigManager.GetFirstSectionAlias ();
		PackedState timeSection = ConfigManager.GetTimeSectionSixth ();
		PacketRecord dayRecord = ConfigManager.GetDaySectionSixth ();
		PacketCodec weekCodec = ConfigManager.GetWeekSectionFourth ();
		FlagPacket volumeFlags = ConfigManager.GetVolumeSectionAlias ();
		PresetPacket togglePreset = ConfigManager.GetToggleSectionSeventh ();
		PacketBuffer memoryBuffer = ConfigManager.GetMemorySectionFourth ();
		PacketEncoder bookmarkEncoder = ConfigManager.GetBookmarkSectionTenth ();
		FlagPatternCodec playCodec = ConfigManager.GetPlaySectionFifth ();

		// Starts at index 1, so optionRects[0] is never tested against any branch.
		for (int i = 1; i < optionRects.Length; i++)
		{
			// The grandparent check runs only after the name matches, because && short-circuits; a
			// rect whose name matches must then have a parent and a grandparent, or reading
			// parent.parent.name throws.
			if (optionRects [i].name == "Success: pagePromise"  &&  optionRects [i].parent.parent.name == "ButtonStop")
			{
				// Only a toggle that is on writes; an off toggle leaves Slot01 as it was. Of the
				// three Slot01 branches, an on toggle under ToggleSpeed gives 0x00 and one under
				// OnPlayerPlaying gives 0x01. If several are on, the one latest in optionRects
				// wins, and if none is on, the earlier value stays.
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot01 = 0x06;
				}				
			}
			else if(optionRects [i].name == "ToggleCheck" && optionRects [i].parent.parent.name == "ToggleSpeed")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot01 = 0x00;
				}
			}
			else if(optionRects [i].name == "Text" && optionRects [i].parent.parent.name == "OnPlayerPlaying" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot01 = 0x01;
				}
			}
			else if( optionRects [i].name == "PanelPark" )
			{
				// Here the name alone selects the branch, so any rect with this name must carry a
				// Toggle; GetComponent returns null otherwise and reading isOn throws.
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot02 = 0x01;
				}
			}
			else if( optionRects [i].name == "PanelTimeSet" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot02 = 0x00;
				}
			}
			else if( optionRects [i].name == " : " )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot02 = 0x04;
				}
			}	
			else if( optionRects [i].name == "D3" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot02 = 0x02;
				}
			}			
			else if( optionRects [i].name == "_INF_2.AVI" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot02 = 0x00;
				}
			}			
			else if( optionRects [i].name == "최고 속도" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot03 = 0x01;
				}
			}					
			else if( optionRects [i].name == "TextUse" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot03 = 0x01;
				}
			}	
			else if( optionRects [i].name == "/CONFIG" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot03 = 0x06;
				}
			}					
			else if( optionRects [i].name == "PanelMain" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot03 = 0x04;
				}
			}					
			else if( optionRects [i].name == "Open File" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot03 = 0x01;
				}
			}							
			else if( optionRects [i].name == "Text" && optionRects [i].parent.parent.name == "TextPlayFrontRear" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					// Mode is set by six branches with the codes 0x01, 0x00, 0x04, 0x07, 0x07 and
					// 0x01, so different controls can store the same mode.
					timeSection.Mode = 0x01;
				}
			}			
			else if( optionRects [i].name == "Label" && optionRects [i].parent.parent.name == "Rev 1.1" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Mode = 0x00;
				}
			}		
			else if( optionRects [i].name == "CODEC=" && optionRects [i].parent.parent.name == "Image1")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Mode = 0x04;
				}
			}	
			else if( optionRects [i].name == "file:///" && optionRects [i].parent.parent.name == "-map 0:" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Mode = 0x07;
				}
			}
			else if( optionRects [i].name == "D2"  &&  optionRects [i].parent.parent.name == "GMT" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Mode = 0x07;
				}
			}	
			else if(optionRects [i].name == "PanelRecordSize" && optionRects [i].parent.parent.name == ":videotoolbox-async")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Mode = 0x01;
				}
			}
			else if(optionRects [i].name == "ButtonSound"  &&  optionRects [i].parent.parent.name == "Panel")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					// Channel follows the same only-when-on rule; its codes are 0x01 twice, then
					// 0x03, 0x05, 0x07 and 0x04.
					timeSection.Channel = 0x01;
				}
			}	
			else if(optionRects [i].name == "ButtonPath"  &&  optionRects [i].parent.parent.name == "400")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Channel = 0x01;
				}
			}	
			else if(optionRects [i].name == "ImageProgress"  &&  optionRects [i].parent.parent.name == "null")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Channel = 0x03;
				}
			}	
			else if(optionRects [i].name == "125"  &&  optionRects [i].parent.parent.name == "_2.AVI")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Channel = 0x05;
				}
			}				
			else if(optionRects [i].name == "PDFLink"  &&  optionRects [i].parent.parent.name == "(")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Channel = 0x07;
				}
			}				
			else if(optionRects [i].name == "/"  &&  optionRects [i].parent.parent.name == "/watch#")
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Channel = 0x04;
				}
			}
			else if( optionRects [i].name == "TextDay" && optionRects [i].parent.parent.name == "PanelQuality" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					// Three of the four Level branches store 0x01 and one stores 0x02.
					timeSection.Level = 0x01;
				}
			}			
			else if( optionRects [i].name == "Image2" && optionRects [i].parent.parent.name == "상시녹화 시간" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Level = 0x02;
				}
			}
			else if( optionRects [i].name == "Panel" && optionRects [i].parent.parent.name == "1500" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Level = 0x01;
				}
			}			
			else if( optionRects [i].name == "D2"  &&  optionRects [i].parent.parent.name == "Image1" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Level = 0x01;
				}
			}			
			else if( optionRects [i].name == "Text"  &&  optionRects [i].parent.parent.name == "These binary file is intended to be used only by PDFRenderer plugin for Unity3D. http://paroxe.com/products/pdf-renderer/" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Phase = 0x01;
				}
			}			
			else if( optionRects [i].name == " ~ " && optionRects [i].parent.parent.name == "Image2" )
			{
				// A rect with this name under an Image2 grandparent is caught here and sets Phase;
				// because this branch comes first, such a rect never reaches the later branch with
				// the same name that sets Slot27.
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Phase = 0x02;
				}
			}					
			else if( optionRects [i].name == "Panel"  &&  optionRects [i].parent.parent.name == "이동거리" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Phase = 0x02;
				}
			}	
			else if( optionRects [i].name == "6"  &&  optionRects [i].parent.parent.name == "DropKm" )
			{
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					timeSection.Phase = 0x01;
				}
			}										
			else if(optionRects [i].name == ":hw-state")
			{
				// Unlike the branches above, this toggle writes in both states: on gives 0x01 and
				// off gives 0x00, so Channel follows the toggle whenever this rect is present.
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					togglePreset.Channel = 0x01;
				}
				else
				{
					togglePreset.Channel = 0x00;
				}
			}						
			else if(optionRects [i].name == "]")
			{
				// The slider's float value is cast to byte, dropping any fraction: a value of 3.7
				// stores 3.
				togglePreset.Depth = (byte)optionRects [i].GetComponent<Slider> ().value;
			}				
			else if(optionRects [i].name == "Prepared:( ")
			{
				// Stores the dropdown's selected index, not its option text, as a byte.
				memoryBuffer.SecondByte = (byte)optionRects [i].GetComponent<Dropdown> ().value;
			}						
			else if (optionRects [i].name == "opengl-state" && optionRects [i].parent.parent.name == "횟수") {
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) {
					// Flag3 takes 0x06, 0x01 or 0x00 from three toggles that are told apart by
					// their grandparents' names; an off toggle leaves it unchanged.
					volumeFlags.Flag3 = 0x06;
				}
			} else if (optionRects [i].name == "Casablanca" && optionRects [i].parent.parent.name == "수요일") {
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) {
					volumeFlags.Flag3 = 0x01;
				}
			} else if (optionRects [i].name == "Toggle4" && optionRects [i].parent.parent.name == "단위") {
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) {
					volumeFlags.Flag3 = 0x00;
				}
			}						
			else if(optionRects [i].name == ")")
			{
				// Armed receives the dropdown index as a byte, in the same way as SecondByte
				// above.
				weekCodec.Armed = (byte)optionRects [i].GetComponent<Dropdown> ().value;
			}		
			else if (optionRects [i].name == "-9:00") {
				// Charged is written whether this toggle is on or off, while Trailer below is
				// written only by whichever of its two toggles is on.
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) {
					weekCodec.Charged = 0x01;
				} else {
					weekCodec.Charged = 0x00;
				}
			} else if (optionRects [i].name == "Tokyo, Seoul") {
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) {
					weekCodec.Trailer = 0x00;
				}
			} else if (optionRects [i].name == ".AVI") {
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) {
					weekCodec.Trailer = 0x01;
				}
			}			
			else if(optionRects [i].name == " ~ ")
			{
				// Only rects with this name that missed the earlier Image2-grandparent branch
				// arrive here; Slot27 becomes 0x01 or 0x00 depending on the toggle.
				if (optionRects [i].GetComponent<Toggle> ().isOn == true) 
				{
					firstSection.Slot27 = 0x01;
				}
				else
				{
					firstSection.Slot27 = 0x00;
				}
			}		
			else if(optionRects [i].name == "Image1")
			{
				// The rect must carry a Text component; its string is encoded as it stands, with
				// no length check before encoding.
				Text nameText = optionRects [i].GetComponent<Text> ();

				// A five-letter ASCII name encodes to five bytes, while each Hangul syllable takes
				// three bytes in UTF-8, so non-Latin text fills the buffer faster.
				byte[] t = System.Text.Encoding.UTF8.GetBytes(nameText.text);

				// The buffer is cleared first, so a shorter new text leaves no bytes from an
				// earlier, longer one.
				for (int index = 0; index < currentData.Values.Length; index++) 
				{
					currentData.Values[index] = 0x00;
				}

				// Copying stops at whichever is shorter, the encoded text or the buffer, so long
				// text is cut off without an error. A multi-byte character can be cut in half at
				// the end of the buffer.
				for (int index = 0; index < t.Length && index < currentData.Values.Length; index++) {
					currentData.Values [index] = t [index];
				}


			}
		}
	}




	/// <summary>
	/// Six label rects, six sub-panels and six label texts, all three arrays the same length.
	/// </summary>
	RectTransform[] LabelRects = new RectTransform[6];
	RectTransform[] SubPanels = new RectTransform[6];
	Text[] labelTexts = new Text[6];
	Toggle[] QualityToggles = new Toggle[3];
	Toggle[] RecordSizeToggles = new Toggle[4];
	bool isReady = true;
	/// <summary>
	/// QualityIndex and RecordSizeIndex start at -1, which matches no slot in QualityToggles (three
	/// entries) or RecordSizeToggles (four entries).
	/// </summary>
	int QualityIndex = -1;
	int RecordSizeIndex = -1;
	// Dialog callbacks built once on first use and reused (ButtonInit, ButtonApply under PanelPC).
	static DialogCallback cachedPanelFCallback;
	/// <summary>
	/// Static, so one cached callback is shared by every SceneConfig instance and outlives any
	/// single instance.
	/// </summary>
	static DialogCallback cachedParkCallback;




}
