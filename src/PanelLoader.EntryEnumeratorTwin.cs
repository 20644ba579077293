/*
 * Builds lists of MediaDownloader entries for several kinds of panel, each load method running as
 * a two-step state machine driven by the shared State field. On step 0 a method reads a prefix, a
 * category and a separated list from TextExtractor for LookupKey, maps each part to a ConfigItem
 * through Owner, and wraps each one with Prefix and Category. If no local source is found, it
 * starts a UnityWebRequest, exposes it through AwaitedValue, and returns true so the caller waits.
 * The next call, on step 1, parses the downloaded text into more entries. Results go to OnComplete
 * and exceptions go to OnError as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Networking;

public partial class PanelLoader : LoaderBase
{
	private sealed partial class EntryEnumerator : IEnumerator, IDisposable, IEnumerator<object>
	{
		/// <summary>
		/// State 0 runs the first pass and state 1 resumes after the download. Any other value
		/// returns false at once. State is set to -1 before branching, so a call that throws, or
		/// that returns without storing a new state, cannot run the same step again.
		/// </summary>
		public bool MoveNext2()
		{
			int step = State;
			State = -1;
			if (step == 0)
			{
				// Entries, Prefix and Category are reset here, so a list built on an earlier run
				// is not reused. The step-1 branch appends to whatever list this step created.
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("블랙박스 뷰어를 종료하시겠습니까?", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					// Returning early needs both an empty Category and a listener. If Category is
					// empty but OnComplete is null, the code carries on and builds entries with an
					// empty Category.
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string value = TextExtractor.ReadJsonString("PanelInf", LookupKey);
					foreach (ConfigItem values in value.Split('\uFFA7').Select(part => MakeMidEntry(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values, Category));
					}
				}
				catch (Exception obj)
				{
					if (OnError != null)
					{
						OnError(obj.ToString());
					}
				}
				// Only an exact empty string selects the download path. A null result falls
				// through to Split, which throws, and the catch below reports that exception.
				LocalSource = TextExtractor.ReadJsonString("/", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString(" need ", LookupKey);
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("1500", "Stopped");
					DownloadedText = string.Empty;
					// The request is kept in Request so that step 1 can read its error and
					// downloadHandler after the caller resumes.
					Request = UnityWebRequest.Get(RemoteUrl);
					// The operation from SendWebRequest becomes the value returned by the Current
					// getters (GetCurrentObject and the similar getters). This lets a coroutine
					// runner wait for the download to finish before calling again.
					AwaitedValue = Request.SendWebRequest();
					// State 1 is stored only while IsDisposed is false. Otherwise State stays at
					// -1 and the following call returns false without reading the response.
					if (!IsDisposed)
					{
						State = 1;
					}
					// True tells the caller that a yield is pending. OnComplete is not called yet,
					// because entries from the download are still to come.
					return true;
				}
				try
				{
					foreach (ConfigItem values2 in LocalSource.Split('\uFFF9').Select(part => MakeLangEntry(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values2, Category));
					}
				}
				catch (Exception obj3)
				{
					if (OnError != null)
					{
						OnError(obj3.ToString());
					}
				}
			}
			else if (step == 1)
			{
				try
				{
					// A non-empty error is turned into an exception so that it reaches OnError
					// through the same catch as parse failures. In that case no download entries
					// are added.
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("exportGetState", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					string cleaned = DownloadedText.Replace("Win", "PanelItem");
					// Each string found by ExtractBaseUrls becomes one entry, parsed by
					// Owner.ParseConfigError. If nothing is found, no entries are added and the
					// list keeps only the earlier ones.
					foreach (string line in UrlHelper.ExtractBaseUrls(cleaned))
					{
						Entries.Add(new MediaDownloader(Prefix, Owner.ParseConfigError(line), Category));
					}
				}
				catch (Exception obj2)
				{
					if (OnError != null)
					{
						OnError(obj2.ToString());
					}
				}
			}
			else
			{
				return false;
			}
			// This point is reached on the local-source path of step 0 and after step 1. In both
			// cases the full list is passed on once.
			if (OnComplete != null)
			{
				OnComplete(Entries);
			}
			// State is set to -1 again, so any further call ends at once with false.
			State = -1;
			return false;
		}

		/// <summary>
		/// The state machine cannot be rewound. A new run needs State set back to 0 by other code.
		/// </summary>
		public void Reset3()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Each ItemFrom* helper forwards one split part to an Owner builder. These helpers serve
		/// as the mappers for the Select calls in the load methods.
		/// </summary>
		internal ConfigItem ItemFromLabel(string part)
		{
			return Owner.BuildSignedStreamUrl(part);
		}

		/// <summary>
		/// Setting State to -1 makes every later MoveNext-style call return false.
		/// </summary>
		public void Dispose2()
		{
			IsDisposed = false;
			State = -1;
		}

		internal ConfigItem ItemFromPath(string part)
		{
			return Owner.BuildParkKey(part);
		}

		/// <summary>
		/// Returns the pending web operation while step 1 is awaited. After a local-source run this
		/// field keeps whatever value it held before.
		/// </summary>
		private object GetCurrentObject()
		{
			return AwaitedValue;
		}

		internal ConfigItem ItemFromName(string part)
		{
			return Owner.BuildLabelPipe(part);
		}

		internal ConfigItem ItemFromKey(string part)
		{
			return Owner.BuildParkKey(part);
		}

		/// <summary>
		/// Same two-step flow as MoveNext2 for the quality list. The response is handled on the
		/// following call.
		/// </summary>
		public bool LoadQualityPanels()
		{
			int step = State;
			State = -1;
			if (step == 0)
			{
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("PanelQuality", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					// This follows the same rule as the early return in MoveNext2: a null
					// OnComplete lets the build go on with an empty Category.
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string value = TextExtractor.ReadJsonString("ButtonHistory", LookupKey);
					foreach (ConfigItem values in value.Split('\uFFD4').Select(part => ResolvePart9(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values, Category));
					}
				}
				catch (Exception obj)
				{
					if (OnError != null)
					{
						OnError(obj.ToString());
					}
				}
				LocalSource = TextExtractor.ReadJsonString("D2", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString("설정", LookupKey);
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("Text", "Panel");
					DownloadedText = string.Empty;
					Request = UnityWebRequest.Get(RemoteUrl);
					AwaitedValue = Request.SendWebRequest();
					if (!IsDisposed)
					{
						State = 1;
					}
					return true;
				}
				try
				{
					// The local list goes through ResolvePart9, while the first list uses a
					// different separator and the same mapper.
					foreach (ConfigItem values2 in LocalSource.Split('\uFF99').Select(part => ResolvePart9(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values2, Category));
					}
				}
				catch (Exception obj3)
				{
					if (OnError != null)
					{
						OnError(obj3.ToString());
					}
				}
			}
			else if (step == 1)
			{
				try
				{
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("Panel", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					// The download text is rewritten before URL extraction, so ExtractBaseUrls
					// sees the replaced text and not the raw response.
					string cleaned = DownloadedText.Replace("TLang.Load() ", "Panel");
					foreach (string line in UrlHelper.ExtractBaseUrls(cleaned))
					{
						Entries.Add(new MediaDownloader(Prefix, Owner.ParsePathSegments(line), Category));
					}
				}
				catch (Exception obj2)
				{
					if (OnError != null)
					{
						OnError(obj2.ToString());
					}
				}
			}
			else
			{
				return false;
			}
			if (OnComplete != null)
			{
				OnComplete(Entries);
			}
			State = -1;
			return false;
		}

		private object GetRequestResult()
		{
			return AwaitedValue;
		}

		private object GetPendingOperation()
		{
			return AwaitedValue;
		}

		internal ConfigItem ItemFromCode(string part)
		{
			return Owner.BuildSpeedLabel(part);
		}

		public void ThrowOnReset()
		{
			throw new NotSupportedException();
		}

		public void ThrowOnSet()
		{
			throw new NotSupportedException();
		}

		private object GetOperationHandle()
		{
			return AwaitedValue;
		}

		/// <summary>
		/// Same flow for the record list.
		/// </summary>
		public bool LoadRecordPanels()
		{
			int step = State;
			State = -1;
			if (step == 0)
			{
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("enter", LookupKey));
					// Unlike the other load methods, Category here comes from
					// FormatNotFoundMessage rather than GetPlayerScriptUrl.
					Category = Owner.FormatNotFoundMessage(LookupKey);
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string value = TextExtractor.ReadJsonString("PanelRecordSize", LookupKey);
					foreach (ConfigItem values in value.Split('\uFFB0').Select(part => MakePrimaryEntry(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values, Category));
					}
				}
				catch (Exception obj)
				{
					if (OnError != null)
					{
						OnError(obj.ToString());
					}
				}
				LocalSource = TextExtractor.ReadJsonString("400", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString("ToggleOff", LookupKey);
					// The replacement value comes from the VideoPlaybackKey member and not from a
					// literal.
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("plugins", VideoPlaybackKey);
					DownloadedText = string.Empty;
					Request = UnityWebRequest.Get(RemoteUrl);
					AwaitedValue = Request.SendWebRequest();
					if (!IsDisposed)
					{
						// The resume State is stored only while not disposed.
						State = 1;
					}
					return true;
				}
				try
				{
					// Splitting on the letter 'S' breaks "aSb" into "a" and "b". Any capital S
					// inside a value also splits it.
					foreach (ConfigItem values2 in LocalSource.Split('S').Select(part => ResolvePart9(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values2, Category));
					}
				}
				catch (Exception obj3)
				{
					if (OnError != null)
					{
						OnError(obj3.ToString());
					}
				}
			}
			else if (step == 1)
			{
				try
				{
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("exportIsReady", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					string cleaned = DownloadedText.Replace("Panel", "20000");
					foreach (string line in UrlHelper.ExtractBaseUrls(cleaned))
					{
						Entries.Add(new MediaDownloader(Prefix, Owner.BuildQueryFromPath(line), Category));
					}
				}
				catch (Exception obj2)
				{
					if (OnError != null)
					{
						OnError(obj2.ToString());
					}
				}
			}
			else
			{
				return false;
			}
			if (OnComplete != null)
			{
				OnComplete(Entries);
			}
			State = -1;
			return false;
		}

		/// <summary>
		/// Same flow for the config list. The download path stores step 1 and returns true.
		/// </summary>
		public bool LoadConfigPanels()
		{
			int step = State;
			State = -1;
			if (step == 0)
			{
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString(" ", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string value = TextExtractor.ReadJsonString("Load Config Error : ", LookupKey);
					// The separator is the control character U+0002, so parts are split only where
					// that character appears in the stored value.
					foreach (ConfigItem values in value.Split('\u0002').Select(part => MakeSecondaryEntry(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values, Category));
					}
				}
				catch (Exception obj)
				{
					if (OnError != null)
					{
						OnError(obj.ToString());
					}
				}
				LocalSource = TextExtractor.ReadJsonString("800", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString(":file-caching", LookupKey);
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("/", "Image1");
					DownloadedText = string.Empty;
					Request = UnityWebRequest.Get(RemoteUrl);
					AwaitedValue = Request.SendWebRequest();
					if (!IsDisposed)
					{
						State = 1;
					}
					return true;
				}
				try
				{
					// Splitting on the digit '4' turns "x4y" into two entries, and a value such as
					// "14" gives "1" and an empty part.
					foreach (ConfigItem values2 in LocalSource.Split('4').Select(part => ResolvePart9(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values2, Category));
					}
				}
				catch (Exception obj3)
				{
					if (OnError != null)
					{
						OnError(obj3.ToString());
					}
				}
			}
			else if (step == 1)
			{
				try
				{
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("단위", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					string cleaned = DownloadedText.Replace("Panel", "ButtonDelete");
					foreach (string line in UrlHelper.ExtractBaseUrls(cleaned))
					{
						Entries.Add(new MediaDownloader(Prefix, Owner.ParseToggleSegments(line), Category));
					}
				}
				catch (Exception obj2)
				{
					if (OnError != null)
					{
						OnError(obj2.ToString());
					}
				}
			}
			else
			{
				return false;
			}
			if (OnComplete != null)
			{
				OnComplete(Entries);
			}
			State = -1;
			return false;
		}

		/// <summary>
		/// This resets State in the same way as Dispose2, so pending steps are dropped.
		/// </summary>
		public void ClearSuspendFlag()
		{
			IsDisposed = false;
			State = -1;
		}

		public bool LoadPdfPanels()
		{
			int step = State;
			State = -1;
			if (step == 0)
			{
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("PDFAction", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string value = TextExtractor.ReadJsonString("ToggleOff", LookupKey);
					// ItemFromLabel is the mapper for this list, so each part goes through
					// Owner.BuildSignedStreamUrl.
					foreach (ConfigItem values in value.Split('\u0011').Select(part => ItemFromLabel(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values, Category));
					}
				}
				catch (Exception obj)
				{
					if (OnError != null)
					{
						OnError(obj.ToString());
					}
				}
				LocalSource = TextExtractor.ReadJsonString("DropSecond", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString("SliderVolume", LookupKey);
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("Panel", "PanelNormal");
					DownloadedText = string.Empty;
					Request = UnityWebRequest.Get(RemoteUrl);
					AwaitedValue = Request.SendWebRequest();
					if (!IsDisposed)
					{
						State = 1;
					}
					return true;
				}
				try
				{
					// The backtick separator applies only to the local source. The first list was
					// split on U+0011.
					foreach (ConfigItem values2 in LocalSource.Split('`').Select(part => ResolvePart9(part)))
					{
						Entries.Add(new MediaDownloader(Prefix, values2, Category));
					}
				}
				catch (Exception obj3)
				{
					if (OnError != null)
					{
						OnError(obj3.ToString());
					}
				}
			}
			else if (step == 1)
			{
				try
				{
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("Contents/MacOS/lib", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					string cleaned = DownloadedText.Replace("Panel", "ToggleOff");
					foreach (string line in UrlHelper.ExtractBaseUrls(cleaned))
					{
						// Download lines are parsed with BuildQueryFromPath, the same parser used
						// by LoadRecordPanels.
						Entries.Add(new MediaDownloader(Prefix, Owner.BuildQueryFromPath(line), Category));
					}
				}
				catch (Exception obj2)
				{
					if (OnError != null)
					{
						OnError(obj2.ToString());
					}
				}
			}
			else
			{
				return false;
			}
			if (OnComplete != null)
			{
				OnComplete(Entries);
			}
			State = -1;
			return false;
		}

		public void ClearSuspendFlagAlt()
		{
			IsDisposed = false;
			State = -1;
		}

		/// <summary>
		/// ItemFromCaption gives the same result as ItemFromLabel, since both call
		/// BuildSignedStreamUrl.
		/// </summary>
		internal ConfigItem ItemFromCaption(string part)
		{
			return Owner.BuildSignedStreamUrl(part);
		}

		private object GetAsyncState()
		{
			return AwaitedValue;
		}

		/// <summary>
		/// This maps one part through Owner.BuildLprUrl and returns that ConfigItem unchanged.
		/// </summary>
		internal ConfigItem ItemFromTitle(string part)
		{
			return Owner.BuildLprUrl(part);
		}
	}
}
