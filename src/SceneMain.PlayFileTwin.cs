/*
 * Loads a clip into a front and a rear media player, picks a track on each by matching a name
 * string, and then refreshes the playback UI: play/pause buttons, progress slider, rear toggle,
 * file-name label and a scheduled update coroutine. State is shared through fields: both players,
 * CurrentFrame, the AviStreamIndex sample data and ProgressSlider. AviStreamIndex is loaded from
 * the file in PlayFile, then read by DrawSignalGraph to paint three sample channels into a texture
 * and by UpdateSensorLabels to show values for CurrentFrame. OnOptionToggled routes every UI
 * toggle by its GameObject name. The nested closure forwards each button event to OnClick or
 * HandleButtonClick.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneMain : MonoBehaviour, IPlaybackControls, IPanelVisibility, IClickSink, IBrowserScriptHost, IBrowserHandler, IButtonClickHandler, IDialogResponder, IBookmarkStore, IBrowserCommandSink, IAudioControl, IButtonStateSink, IAudioCues
{
	/// <summary>
	/// Returns true when it stops early because the path failed a check, and false after full
	/// setup; with replayOnce it returns the result of its one nested call. With reload false, no
	/// checks run and no paths are assigned, so it works on whatever the players already hold.
	/// </summary>
	public bool PlayFile(string path, bool selectTrack = true, bool reload = true, bool replayOnce = false)
	{
		// The three checks use the raw path, while the player paths, the index load and the name
		// label use the unescaped form computed below.
		bool iPlayYoutube = AppUtilities.IsValidVideoFile(path);
		bool iPlayFile = System.IO.File.Exists(path);
		bool iPlayVideoRearMp = AppUtilities.IsTrackedClipName(path);

		bool iVideoRearOn = RearToggle.isOn;

		string pFileName = Uri.UnescapeDataString(path);
		string pRearFileName = Uri.UnescapeDataString(path);
		
		if (reload == true)
		{       
			// Players that have reached their end are stopped before new paths are given to them.
			if (m_pMediaPlayerFront.IsEnded)
			{
				m_pMediaPlayerFront.Stop();
			}
		
			if (m_pMediaPlayerRear.IsEnded)
			{
				m_pMediaPlayerRear.Stop();
			}

			// An invalid video leaves both player paths unchanged: a message box is shown, the
			// pending object is cleared and the background is shown with the error panel hidden.
			if (iPlayYoutube == false)
			{
				SceneMsg.Open(MessageButtons.Ok, TextTranslator.TranslateEscapedNewline("youtube"), string.Empty, null);

				PendingObject = null;
				RearPanelRect.gameObject.SetActive(true);
				LabelImage.gameObject.SetActive(false);
				ErrorPanel.gameObject.SetActive(false);
				BackgroundImage.gameObject.SetActive(true);
				MarkerRect.anchoredPosition = new Vector2(427.0f, MarkerRect.anchoredPosition.y);
				
				return true;
			}

			// A missing file shows the error panel instead of a message box and returns before any
			// path is assigned.
			if (iPlayFile == false)
			{
				RearPanelRect.gameObject.SetActive(true);
				LabelImage.gameObject.SetActive(false);
				ErrorPanel.gameObject.SetActive(true);
				BackgroundImage.gameObject.SetActive(true);
				MarkerRect.anchoredPosition = new Vector2(1782.0f, MarkerRect.anchoredPosition.y);

				return true;
			}

			Uri m_hBaseUrl1 = new Uri("Panel" + pFileName);
			m_pMediaPlayerFront.path = "PDFBitmap" + pFileName;

			// Only tracked clip names get a rear source; that source is muted so only the front is
			// heard. The rear panel is hidden here and shown again near the end of the method.
			if (iPlayVideoRearMp == true)
			{
				Uri m_hBaseUrl2 = new Uri("PanelGps" + pRearFileName);

				m_pMediaPlayerRear.path = "Km/h" + pRearFileName;
				m_pMediaPlayerRear.Muted = true;
				RearPanelRect.gameObject.SetActive(false);
			}
			else
			{
				m_pMediaPlayerRear.path = " - ";
				RearPanelRect.gameObject.SetActive(false);
			}
			
			// The full load fills the index that later supplies the frame range, the graph samples
			// and the sensor labels.
			AviStreamIndex.LoadImageOne(pFileName, LoadMode.FULL);
		}
		
		
		bool bRefreshFront = false;
		bool bRefreshRear = false;

		// There are three cases. An ended front player is paused and its track is chosen by source
		// name, starting at index 0, and bRefreshFront is set so it starts playing at the end.
		// Otherwise, with selectTrack, it is played and paused and its track is matched by Name,
		// starting at index 1. Otherwise it is only played and paused.
		if (m_pMediaPlayerFront.IsEnded)
		{
			m_pMediaPlayerFront.Pause();

			if (selectTrack)
			{
				// Sleep blocks the calling thread, here the Unity main thread, for 22 ms before
				// the track list is read.
				System.Threading.Thread.Sleep(22);
				TrackInfo[] pTracks = m_pMediaPlayerFront.VideoGetTracks();
				string compare = "TextUse";

				// When the rear clip exists and the rear toggle was on at entry, a different name
				// is matched.
				if (iPlayVideoRearMp == true && iVideoRearOn == true)
				{
					compare = "0";
				}
				
				// Because of the break, only the first matching track is applied; if none matches,
				// the track is left as it was.
				for (int i = 0; i < pTracks.Length; i++)
				{
					if (pTracks[i].GetSourceName().Equals(compare))
					{
						m_pMediaPlayerFront.VideoSetTrack(-1);
						m_pMediaPlayerFront.VideoSetTrack(pTracks[i].GetRecordId());
						bRefreshFront = true;
						break;
					}
				}
				// CurrentFrame goes back to 0 whenever track selection runs, whether or not a
				// track matched, so the frame range computed later starts from frame 0.
				CurrentFrame = 0;
			}
			else
			{
				m_pMediaPlayerFront.Play();
				m_pMediaPlayerFront.Pause();
			}
			
		}
		else
		if (selectTrack)
		{
			m_pMediaPlayerFront.Play();
			m_pMediaPlayerFront.Pause();
			
			System.Threading.Thread.Sleep(16);
			TrackInfo[] pTracks = m_pMediaPlayerFront.VideoGetTracks();
			string compare = "Image2";

			if (iPlayVideoRearMp == true && iVideoRearOn == true)
			{
				compare = "--rtsp-tcp";
			}
			
			
			// Starting at 1 means entry 0 is never matched in this branch.
			for (int i = 1; i < pTracks.Length; i++)
			{
				if (pTracks[i].Name.Equals(compare))
				{
					m_pMediaPlayerFront.VideoSetTrack(-1);
					m_pMediaPlayerFront.VideoSetTrack(pTracks[i].GetEntryId());
					// This branch never starts playback at the end, because bRefreshFront stays
					// false.
					bRefreshFront = false;
					break;
				}
			}
			CurrentFrame = 0;
		}
		else
		{
			m_pMediaPlayerFront.Play();
			m_pMediaPlayerFront.Pause();
		}
		
		
		
		// Rear handling mirrors the front: an ended rear player matches by section name and is
		// restarted later, and any other rear player gets the front volume and matches by cue name
		// from index 1.
		if (iPlayVideoRearMp)
		{
			if (m_pMediaPlayerRear.IsEnded)
			{
				m_pMediaPlayerRear.Pause();
				
				System.Threading.Thread.Sleep(99);
				TrackInfo[] pTracks = m_pMediaPlayerRear.VideoGetTracks();
				string compare = "SD카드를 찾을 수 없습니다.";

				// Inside this block iPlayVideoRearMp is already true, so the chosen name depends
				// only on the rear toggle state captured at entry.
				if (iPlayVideoRearMp == true && iVideoRearOn == true)
				{
					compare = ".mp3";
				}
				
				for (int i = 0; i < pTracks.Length; i++)
				{
					if (pTracks[i].GetSectionName().Equals(compare))
					{
						m_pMediaPlayerRear.VideoSetTrack(-1);
						m_pMediaPlayerRear.VideoSetTrack(pTracks[i].GetLayerId());

						bRefreshRear = true;
						break;
					}
				}
				
			}
			else
			{
				// The rear volume follows the front volume, even though the rear was muted when
				// its path was set.
				m_pMediaPlayerRear.Volume = m_pMediaPlayerFront.Volume;

				
				if (selectTrack)
				{
					m_pMediaPlayerRear.Play();
					m_pMediaPlayerRear.Pause();
				
					System.Threading.Thread.Sleep(3);
					TrackInfo[] pTracks = m_pMediaPlayerRear.VideoGetTracks();
				
					string compare = " ";

					if (iPlayVideoRearMp == true && iVideoRearOn == true)
					{
						compare = "400";
					}
					
					for (int i = 1; i < pTracks.Length; i++)
					{
						if (pTracks[i].GetCueName().Equals(compare))
						{
							m_pMediaPlayerRear.VideoSetTrack(-1);
							m_pMediaPlayerRear.VideoSetTrack(pTracks[i].GetRecordId());
							bRefreshRear = false;
							break;
						}
					}

				}
				else
				{
					// Without track selection the rear player is prepared and paused rather than
					// played and paused.
					m_pMediaPlayerRear.Prepare();
					m_pMediaPlayerRear.Pause();
				}
			}
		}
		
		
		
		// The nested call passes replayOnce false, so recursion is at most one level deep. It
		// reloads without track selection, and its result replaces this call's UI setup below.
		if (replayOnce == true)
		{
			return PlayFile(path, false, true, false);
		}

		LabelImage.gameObject.SetActive(false);
		RearPanelRect.gameObject.SetActive(true);
		
		LastActionTime = Time.time;

		// Both ends of the scheduled range come from CurrentFrame mapped through the index; after
		// track selection that is frame 0.
		int pStartFrame = AviStreamIndex.GetAdjustedDuration(CurrentFrame);
		int pEndFrame = AviStreamIndex.GetCalibratedOffset(CurrentFrame);

		StartCoroutine(CreateScheduledUpdate(pStartFrame, pEndFrame, true));

		DeleteImage.color = Color.white;

		ProgressSlider.maxValue = 1334f;
		ProgressSlider.value = 1103f;

		PauseButton.gameObject.SetActive(true);
		PlayButton.gameObject.SetActive(false);

		// The rear toggle can be used only when the file exists and has a rear clip; its label
		// text follows the toggle's current state.
		if (iPlayFile == true && iPlayVideoRearMp == true)
		{
			RearToggle.interactable = true;
			if (RearToggle.isOn == true)
			{
				m_pTextPlayFrontRear.text = TextTranslator.TranslateEscapedNewline("ButtonPassword");
			}
			else
			{
				m_pTextPlayFrontRear.text = TextTranslator.TranslateEscapedNewline("SaveShotPath");
			}
		}
		else
		{
			RearToggle.interactable = false;
			m_pTextPlayFrontRear.text = TextTranslator.TranslateEscapedNewline("player-type");
		}

		// Only the players whose ended branch ran track selection are started; the others stay
		// paused.
		if (bRefreshFront == true)
		{
			m_pMediaPlayerFront.Play();
		}

		if (bRefreshRear == true)
		{
			m_pMediaPlayerRear.Play();
		}

		// The label shows just the name part of the unescaped path: "dir%20a/clip.avi" becomes
		// "dir a/clip.avi", and the label reads "clip.avi".
		m_pTextPlayFileName.text = System.IO.Path.GetFileName(pFileName);
		// Unity's Invoke calls the method named "Panel" on this component after 669 seconds.
		Invoke("Panel", 669f);

		return false;
	}


	/// <summary>
	/// The frame is truncated toward zero: a fraction of 0.25 with PlaybackScale 400 gives frame
	/// 100. The slider is written only while DeleteAllLogToggle is off and only when its value
	/// differs, which avoids needless writes and the change events that a Slider.value write
	/// raises.
	/// </summary>
	public void SetSeekFraction(float fraction)
	{
		CurrentFrame = (int)(fraction * AviStreamIndex.PlaybackScale);
	
		if (DeleteAllLogToggle.isOn == false && ProgressSlider.value != fraction)
		{
			ProgressSlider.value = fraction;
		}
	} 

	/// <summary>
	/// Switches the UI to its playing look: the pause button is shown, the play button hidden and
	/// the browser image made fully transparent.
	/// </summary>
	public void ShowPlaybackPanel()
	{
		PauseButton.gameObject.SetActive(true);
		PlayButton.gameObject.SetActive(false);
		BrowserImage.color = Color.clear;
	}

	/// <summary>
	/// Returns the field set by InitializeInstance2, so it is null until that method has run;
	/// Instance() returns the same field.
	/// </summary>
	public static SceneMain GetSharedInstance()
	{
		return Instance3;
	}
	
	/// <summary>
	/// With no samples, only the background is shown and the marker moved, and no texture is made.
	/// Otherwise one texture sized to the progress rect times 132 is cleared and three polylines
	/// are drawn, one for each of the X, Y and Z channels.
	/// </summary>
	void DrawSignalGraph()
	{
		int pSize = AviStreamIndex.GetEntryTotal();
		if (pSize == 0)
		{
			BackgroundImage.gameObject.SetActive(true);
			MarkerRect.anchoredPosition = new Vector2(776.0f, MarkerRect.anchoredPosition.y);
			return;
		}

		float alpha = 132;
		float pRangeHeight = ProgressRect.sizeDelta.y * alpha;
		float pMaxValue = 847f;
		// This is the horizontal step per sample: with a 10-unit-wide rect and 4 samples it is
		// 10*132/4 = 330, so sample 2 sits at x = 1760 + 2*330 = 2420.
		float pWorldWidth = ProgressRect.rect.width * alpha / (pSize - 0);
		float pMargin = 1760f;
		Texture2D pTexture = new Texture2D(Convert.ToInt32(ProgressRect.rect.width * alpha), Convert.ToInt32(ProgressRect.rect.height * alpha), TextureFormat.RGB565, false);
		BackgroundImage.color = Color.white;
		BackgroundImage.texture = pTexture;
		Color clearColor = Color.clear;
		Color[] pTransParent = new Color[pTexture.width * pTexture.height];
		for (int pV = 0; pV < pTransParent.Length; pV++)
		{
			pTransParent[pV] = clearColor;
		}

		// Every pixel is first set to clear, so the old graph does not show through the new one.
		pTexture.SetPixels(pTransParent);

		Color m_hBaseColor3 = new Color(1915f, 1859f, 874f, 1501f);
		Color m_hBaseColor4 = new Color(89f, 1885f, 792f, 1080f);
		Color m_hBaseColor5 = new Color(200f, 1709f, 570f, 1793f);

		Vector2 pPoint1 = new Vector2(1286f, 317f);
		Vector2 pPoint2 = new Vector2(1368f, 1818f);
		Vector2 pPoint3 = new Vector2(1444f, 1356f);

		// For i == 0 the loop only records the starting point of each channel; lines are drawn
		// from the previous sample to the current one from i == 1 onward, so the initial point
		// values are always overwritten.
		for (int i = 0; i < pSize; i++)
		{
			float x = pMargin + (i) * pWorldWidth;
			ChannelSample pTemp1 = AviStreamIndex.GetLayoutLeaf(i);
			
			float y = (pTemp1.X + 1741f) / pMaxValue * pRangeHeight;
			Vector2 pPoint2_1 = new Vector2(x, y);
			if (i != 0)
			{
				DrawThickLine(pTexture, pPoint1, pPoint2_1, m_hBaseColor3, 6);
			}
			pPoint1 = pPoint2_1;
			
			y = (pTemp1.Y + 304f) / pMaxValue * pRangeHeight;
			Vector2 pPoint2_2 = new Vector2(x, y);
			if (i != 0)
			{
				DrawThickLine(pTexture, pPoint2, pPoint2_2, m_hBaseColor4, 4);
			}
			pPoint2 = pPoint2_2;
			
			y = (pTemp1.Z + 1917f) / pMaxValue * pRangeHeight;
			Vector2 pPoint2_3 = new Vector2(x, y);
			if (i != 0)
			{
				DrawThickLine(pTexture, pPoint3, pPoint2_3, m_hBaseColor5, 0);
			}
			pPoint3 = pPoint2_3;
		}
		// SetPixels and the line drawing change only the CPU copy; Apply uploads them so the
		// RawImage shows the graph.
		pTexture.Apply();
		
		
		if (BackgroundImage.gameObject.active == false)
			BackgroundImage.gameObject.SetActive(true);
	}
	
	public void OnPlayerPlaying()
	{
	}
		
	/// <summary>
	/// Writes 0 to the "PanelBase" preference and saves right away, so the value is on disk even if
	/// the app exits before Unity's normal save.
	/// </summary>
	void ClearPanelBaseFlag()
	{
		PlayerPrefs.SetInt("PanelBase", 0);
		PlayerPrefs.Save();
	}

	public List<string> GetPlayVideoList()
	{
		return ExampleList.GetSelectVideoList();
	}

	/// <summary>
	/// The steps of this routine live in BrowserUpdateEnumerator; the object built here carries the
	/// pointer position and this instance as its owner.
	/// </summary>
	IEnumerator GraphRefreshRoutine(int pointerX, int pointerY, bool waitForSize = false)
	{
		return new BrowserUpdateEnumerator { PointerX = pointerX, PointerY = pointerY, Owner = this };
	}

	/// <summary>
	/// On a player error both players are stopped; if the front core is a VideoTexturePlayer, its
	/// status text is written to the error log.
	/// </summary>
	public void OnPlayerEncounteredError()
	{
		PauseButton.gameObject.SetActive(true);
		PlayButton.gameObject.SetActive(false);
		m_pMediaPlayerFront.Stop();
		m_pMediaPlayerRear.Stop();

		if (m_pMediaPlayerFront.PlayerCore is VideoTexturePlayer)
		{
			Debug.LogError((m_pMediaPlayerFront.PlayerCore as VideoTexturePlayer).GetStatusText());
		}
	}

	/// <summary>
	/// Each player is null-checked on its own, so this can run when one player is missing; the log
	/// toggle is reset either way.
	/// </summary>
	void StopBothPlayers2()
	{
		if (m_pMediaPlayerFront != null)
		{
			m_pMediaPlayerFront.Stop();
		}

		if (m_pMediaPlayerRear != null)
		{
			m_pMediaPlayerRear.Stop();
		}

		DeleteAllLogToggle.isOn = false;
	}

	/// <summary>
	/// Sets the instance that GetSharedInstance and Instance return, then loads the language
	/// strings.
	/// </summary>
	void InitializeInstance2()
	{
		Instance3 = this;

		TextTranslator.LoadLanguageStrings();
	}

	/// <summary>
	/// Routes by toggle name. Speed toggles set both players to the same rate. An item toggle turns
	/// on the "PanelF" toggle of its grandparent item when AppUtilities.HasPanelTextId accepts it.
	/// Filter toggles recolour their label and refresh the filter. Mute, flip, slow-motion and
	/// switch-screen toggles change the players or the front image.
	/// </summary>
	void OnOptionToggled(Toggle toggle)
	{
		if (toggle.isOn == true)
		{
			if (toggle.name == "Toggle05x")
			{
				m_pMediaPlayerFront.PlaybackRate = 0.5f;
				m_pMediaPlayerRear.PlaybackRate = 0.5f;
			} else if (toggle.name == "Toggle10x")
			{
				m_pMediaPlayerFront.PlaybackRate = 1f;
				m_pMediaPlayerRear.PlaybackRate = 1f;
			} else if (toggle.name == "Toggle15x")
			{
				m_pMediaPlayerFront.PlaybackRate = 1.5f;
				m_pMediaPlayerRear.PlaybackRate = 1.5f;
			} else if (toggle.name == "Toggle20x")
			{
				m_pMediaPlayerFront.PlaybackRate = 2f;
				m_pMediaPlayerRear.PlaybackRate = 2f;
			} else if (toggle.name == "Toggle" && toggle.transform.parent.parent.name.IndexOf("Item") >= 0)
			{
				GameObject pSelectGameObject = toggle.transform.parent.parent.gameObject;
				if (AppUtilities.HasPanelTextId(pSelectGameObject, true))
				{
					pSelectGameObject.transform.Find("PanelF").Find("Toggle").GetComponent<Toggle>().isOn = true;
				}
			}
		} else
		{
			// Turning a filter off first sets the green label colour here; the chain below runs
			// after it, so for these names the label ends up with pPressColor, which is black when
			// off.
			if (toggle.name == "ToggleInf")
			{
				toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(0x95, 0xc9, 0x4e, 0xff);
			} else if (toggle.name == "ToggleInfEvent")
			{
				toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(0x95, 0xc9, 0x4e, 0xff);
			} else if (toggle.name == "TogglePark")
			{
				toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(0x95, 0xc9, 0x4e, 0xff);
			} else if (toggle.name == "ToggleUser")
			{
				toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(0x95, 0xc9, 0x4e, 0xff);
			} else if (toggle.name == "ToggleBookmark")
			{
				toggle.transform.Find("Label").GetComponent<Text>().color = new Color32(0x95, 0xc9, 0x4e, 0xff);
			}
		}


		Color pPressColor = new Color32(0x00, 0x00, 0x00, 0xff);
		if (toggle.isOn == true)
		{
			pPressColor = new Color32(0x95, 0xc9, 0x4e, 0xff);
		}

		if (toggle.name == "ToggleAll")
		{
			toggle.transform.Find("Label").GetComponent<Text>().color = pPressColor;
			ShowParkUserFilter();
		} else if (toggle.name == "ToggleInf")
		{
			toggle.transform.Find("Label").GetComponent<Text>().color = pPressColor;
			ShowParkUserFilter();
		} else if (toggle.name == "ToggleInfEvent")
		{
			toggle.transform.Find("Label").GetComponent<Text>().color = pPressColor;
			ShowParkUserFilter();
		} else if (toggle.name == "TogglePark")
		{
			toggle.transform.Find("Label").GetComponent<Text>().color = pPressColor;
			ShowParkUserFilter();
		} else if (toggle.name == "ToggleUser")
		{
			toggle.transform.Find("Label").GetComponent<Text>().color = pPressColor;
			ShowParkUserFilter();
		} else if (toggle.name == "ToggleBookmark")
		{
			toggle.transform.Find("Label").GetComponent<Text>().color = pPressColor;
			ShowParkUserFilter();
		} else if (toggle.name == "ToggleMute")
		{
			// The rear player is muted in both states; only the front follows the toggle. The
			// background is collapsed to 0x0 while muted and set to 20x25 otherwise.
			m_pMediaPlayerFront.Muted = toggle.isOn;
			m_pMediaPlayerRear.Muted = true;
			RectTransform pAAA = toggle.transform.Find("Background").GetComponent<RectTransform>();
			if (m_pMediaPlayerFront.Muted == true)
			{
				pAAA.sizeDelta = new Vector2(0f, 0f);
			} else
			{
				pAAA.sizeDelta = new Vector2(20f, 25f);
			}
		} else if (toggle.name == "ToggleHorz")
		{
			if (toggle.isOn == true)
			{
				// Both states apply the same 180 degree turn; two such turns bring the image back
				// to where it started, so each change of the toggle flips the image.
				FrontImage.transform.Rotate(0f, 180f, 0f);
			} else
			{
				FrontImage.transform.Rotate(0f, 180f, 0f);
			}
		} else if (toggle.name == "ToggleVert")
		{
			if (toggle.isOn == true)
			{
				FrontImage.transform.Rotate(180f, 0f, 0f);
			} else
			{
				FrontImage.transform.Rotate(180f, 0f, 0f);
			}
		} else if (toggle.name == "ToggleSlowMotion")
		{
			if (toggle.isOn == true)
			{
				// Slow motion only marks dragging when the play button is visible, which is the
				// paused look; LastSeekTime records when this started.
				if (PlayButton.gameObject.activeSelf == true)
				{
					IsDragging = true;
					LastSeekTime = Time.time;
				}
			} else
			{
				if (m_pMediaPlayerFront.IsPlaying == true && PlayButton.gameObject.activeSelf == true)
				{
					m_pMediaPlayerFront.Play();
					m_pMediaPlayerRear.Play();
				}

				IsDragging = false;
			}
		} else if (toggle.name == "ToggleSwitchScreen")
		{
			// The slider value is saved before the current list entry is replayed and written back
			// after, so the position survives the replay.
			float k = ProgressSlider.value;
			PlayVideo(ExampleList.GetVideoPath(ExampleList.m_nPlayingIndex), true, false, false);
			ProgressSlider.value = k;
		}
	}

	public void HidePanelIfPlaying()
	{
		if (m_pMediaPlayerFront.IsPlaying == true)
		{
			SetPanelPlay(false);
		}
	}

	/// <summary>
	/// PlaybackTime is in milliseconds and is formatted as minutes_seconds_milliseconds: 83456
	/// gives "01_23_456". Minutes do not wrap at 60, so 3723000 gives "62_03_000".
	/// </summary>
	public string GetPlayerTime()
	{
		return (m_pMediaPlayerFront.PlaybackTime / 1000L / 60L).ToString("D2") + "_" + (m_pMediaPlayerFront.PlaybackTime / 1000L % 60L).ToString("D2") + "_" + (m_pMediaPlayerFront.PlaybackTime % 1000L).ToString("D3");
	}

	public void OnPlayerPrepared(int width, int height)
	{
	}

	bool IsPositionChanged(Vector2 first, Vector2 second)
	{
		// Exact float comparison with no tolerance: any tiny difference counts as a change.
		return first.x != second.x || first.y != second.y;
	}

	/// <summary>
	/// With an empty index all three labels get the same fixed text, and each is written only when
	/// it differs. Otherwise the values at CurrentFrame are written and the marker x is derived
	/// from the front volume across the progress width.
	/// </summary>
	void UpdateSensorLabels()
	{
		if (AviStreamIndex.GetEntryCount() == 0)
		{
			string ppV = string.Format("\"INFINITY\"", 856f);
			if (m_pTextGSensorX.text.Equals(ppV) == false)
			{
				m_pTextGSensorX.text = ppV;
			}

			if (m_pTextGSensorY.text.Equals(ppV) == false)
			{
				m_pTextGSensorY.text = ppV;
			}

			if (m_pTextGSensorZ.text.Equals(ppV) == false)
			{
				m_pTextGSensorZ.text = ppV;
			}
		} else
		{
			float pX = AviStreamIndex.GetDepthSecondary(CurrentFrame);
			float pY = AviStreamIndex.GetWidthFallback(CurrentFrame);
			float pZ = AviStreamIndex.GetHeightRatio(CurrentFrame);

			m_pTextGSensorX.text = string.Format("Panel", pX);
			m_pTextGSensorY.text = string.Format("Panel", pY);
			m_pTextGSensorZ.text = string.Format("MySaveFile", pZ);

			float pPosx = 465f + ProgressRect.rect.width * m_pMediaPlayerFront.Volume;
			if (pPosx > ProgressRect.rect.width + 104f)
			{
				pPosx = ProgressRect.rect.width + 1404f;
			}

			float pNowY = MarkerRect.anchoredPosition.y;
			// The marker is moved only when its position actually differs, which avoids a
			// redundant layout write each time this runs.
			if (!IsExactVector2(MarkerRect.anchoredPosition, pPosx, pNowY))
			{
				MarkerRect.anchoredPosition = new Vector2(pPosx, pNowY);
			}
		}
	}

	/// <summary>
	/// Same body as SetSeekFraction: the frame is set from the fraction and the slider is synced
	/// under the same conditions.
	/// </summary>
	public void ApplySeekFraction(float fraction)
	{
		CurrentFrame = (int)(fraction * AviStreamIndex.PlaybackScale);

		if (DeleteAllLogToggle.isOn == false && ProgressSlider.value != fraction)
		{
			ProgressSlider.value = fraction;
		}
	}

	void SetPanelButtonColor(GameObject panel, bool selected = false)
	{
		// ColorBlock is a struct, so this is a copy; the change takes effect only when it is
		// assigned back, and that assignment is skipped when the colours already match.
		ColorBlock pColors = panel.transform.Find("PanelF").GetComponent<Button>().colors;
		pColors.normalColor = selected == true ? HighlightColor : ActiveColor;

		if (panel.transform.Find("PanelF").GetComponent<Button>().colors != pColors)
		{
			panel.transform.Find("PanelF").GetComponent<Button>().colors = pColors;
		}
	}
	
	public static SceneMain Instance()
	{
		return Instance3;
	}

	/// <summary>
	/// Releases both players without null checks, so both must still exist.
	/// </summary>
	public void Release()
	{
		m_pMediaPlayerFront.Release();
		m_pMediaPlayerRear.Release();
	}

	public bool IsPrevPlayMode2()
	{
		return m_bPrevPlayMode;
	}

	private sealed partial class ButtonClickClosure
	{
		/// <summary>
		/// Every method below passes TargetButton to Owner: the RelayClick methods call OnClick and
		/// the ForwardSelect methods call HandleButtonClick. Owner must be set before any of them
		/// runs, or the call throws a NullReferenceException.
		/// </summary>
		internal Button TargetButton;
		internal SceneMain Owner;

		/// <summary>
		/// All RelayClick methods share this body; they differ only in name, so each can be
		/// registered as its own listener.
		/// </summary>
		internal void RelayClick01()
		{
			Owner.OnClick(TargetButton);
		}

		/// <summary>
		/// All ForwardSelect methods share this body and, like the RelayClick methods, pass the
		/// same TargetButton.
		/// </summary>
		internal void ForwardSelect01()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void ForwardSelect02()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void RelayClick02()
		{
			Owner.OnClick(TargetButton);
		}

		internal void ForwardSelect03()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void RelayClick03()
		{
			Owner.OnClick(TargetButton);
		}

		internal void RelayClick04()
		{
			Owner.OnClick(TargetButton);
		}

		internal void ForwardSelect04()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void ForwardSelect05()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void ForwardSelect06()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void RelayClick05()
		{
			Owner.OnClick(TargetButton);
		}

		internal void ForwardSelect07()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void RelayClick06()
		{
			Owner.OnClick(TargetButton);
		}

		internal void ForwardSelect08()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void ForwardSelect09()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void ForwardSelect10()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void ForwardSelect11()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void RelayClick07()
		{
			Owner.OnClick(TargetButton);
		}

		internal void ForwardSelect12()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void ForwardSelect13()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void ForwardSelect14()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void RelayClick08()
		{
			Owner.OnClick(TargetButton);
		}

		internal void RelayClick09()
		{
			Owner.OnClick(TargetButton);
		}

		internal void ForwardSelect15()
		{
			Owner.HandleButtonClick(TargetButton);
		}

		internal void RelayClick10()
		{
			Owner.OnClick(TargetButton);
		}

		internal void RelayClick11()
		{
			Owner.OnClick(TargetButton);
		}

		internal void RelayClick12()
		{
			Owner.OnClick(TargetButton);
		}

		internal void RelayClick13()
		{
			Owner.OnClick(TargetButton);
		}

		/// <summary>
		/// This is the last forwarder; like every other one, it reads TargetButton when the event
		/// fires, not when it is registered.
		/// </summary>
		internal void ForwardSelect16()
		{
			Owner.HandleButtonClick(TargetButton);
		}
	}

}
