/*
 * Gathers MediaDownloader entries for one LookupKey and passes them to OnComplete, in one or two
 * resumable steps driven by State. In step 0, each Load*Settings method reads settings through
 * TextExtractor and turns one split setting list into entries. It then either adds a second, local
 * list and finishes, or starts a UnityWebRequest and returns true with the pending operation in
 * AwaitedValue. In step 1, on the next call, it turns the downloaded text into more entries.
 * Entries, Prefix, Category, LocalSource, RemoteUrl, DownloadedText and Request carry results
 * between the steps, and the Dispose-style methods end a cycle by setting State to -1. Exceptions
 * inside the guarded blocks go to OnError as text, and the run still reaches OnComplete.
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
		/// The constructor sets nothing, so Owner, LookupKey, OnComplete, OnError and State hold
		/// whatever the creator assigns before the first load call.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public EntryEnumerator()
		{
		}

		/// <summary>
		/// Both Current views return AwaitedValue, which holds the operation from SendWebRequest
		/// after a load method returns true. A caller that waits on it must then call the same load
		/// method again to run step 1.
		/// </summary>
		object IEnumerator<object>.Current
		{
			get
			{
				return AwaitedValue;
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return AwaitedValue;
			}
		}

		public bool LoadPrimarySettings()
		{
			// State is set to -1 before dispatch. A call that re-enters, or that throws outside
			// the guarded blocks, therefore leaves the enumerator finished instead of repeating a
			// step.
			int state = State;
			State = -1;
			switch (state)
			{
			case 0:
				// A new list is made on each run, so a list handed to OnComplete by an earlier run
				// is not changed by this one.
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					// Regex.Unescape throws on an unrecognized escape. The catch below then leaves
					// Prefix and Category empty and skips the first list.
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("D2", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					// With no Category the run ends at once with an empty list, but only when
					// OnComplete is set. Without a callback it carries on and builds entries with
					// an empty Category.
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					// An empty setting still splits into one empty piece, so ResolvePart9 is
					// called once with an empty string.
					string source = TextExtractor.ReadJsonString("PanelType", LookupKey);
					// The query is lazy, so ResolvePart9 runs inside the foreach. A throw there is
					// caught below, and the entries added before it are kept.
					IEnumerable<ConfigItem> enumerable = from item in source.Split(new char[] { '\uFFC8' })
						select ResolvePart9(item);
					foreach (ConfigItem item in enumerable)
					{
						Entries.Add(new MediaDownloader(Prefix, item, Category));
					}
				}
				catch (Exception arg)
				{
					// After an error the method does not return; it goes on to the local-or-remote
					// step below.
					if (OnError != null)
					{
						OnError(arg.ToString());
					}
				}
				// This read is outside any try, so an exception here reaches the caller with State
				// already -1. Only an exactly empty result takes the remote branch.
				LocalSource = TextExtractor.ReadJsonString("--directx-audio-device", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString("ImageDrive", LookupKey);
					// Decoding runs before Replace, so the substitution also matches text that was
					// percent-encoded in the stored setting.
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("Toggle2", "사고보고서");
					DownloadedText = string.Empty;
					Request = UnityWebRequest.Get(RemoteUrl);
					AwaitedValue = Request.SendWebRequest();
					// If the enumerator was disposed during this step, State stays -1. The method
					// still returns true once, but the next call returns false and the response is
					// never read.
					if (!IsDisposed)
					{
						State = 1;
					}
					return true;
				}
				try
				{
					// Local branch: each piece becomes one entry through ItemFromTitle, and
					// completion happens in this same call with no request.
					IEnumerable<ConfigItem> enumerable3 = from item in LocalSource.Split(new char[] { '\uFF8C' })
						select ItemFromTitle(item);
					foreach (ConfigItem item3 in enumerable3)
					{
						Entries.Add(new MediaDownloader(Prefix, item3, Category));
					}
				}
				catch (Exception arg3)
				{
					if (OnError != null)
					{
						OnError(arg3.ToString());
					}
				}
				break;
			case 1:
				try
				{
					// A non-empty error is thrown so that it follows the same OnError path.
					// Entries from step 0 are still delivered below.
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("Panel", Request.error));
					}
					// The response text is kept in DownloadedText before substitution.
					// UrlHelper.ExtractBaseUrls then yields one string per entry from the adjusted
					// copy.
					DownloadedText = Request.downloadHandler.text;
					string content = DownloadedText.Replace("Panel", ":max-fps");
					IEnumerable<string> enumerable2 = UrlHelper.ExtractBaseUrls(content);
					foreach (string item2 in enumerable2)
					{
						// Each extracted string becomes a ConfigItem through
						// Owner.ParseConfigError. The other load methods use BuildQueryFromPath at
						// this point.
						Entries.Add(new MediaDownloader(Prefix, Owner.ParseConfigError(item2), Category));
					}
				}
				catch (Exception arg2)
				{
					if (OnError != null)
					{
						OnError(arg2.ToString());
					}
				}
				break;
			default:
				return false;
			}
			// Both the local branch and step 1 end here, each delivering the shared Entries list.
			if (OnComplete != null)
			{
				OnComplete(Entries);
			}
			// State is set again after the callback, so the enumerator ends finished even if
			// OnComplete assigned State.
			State = -1;
			return false;
		}

		/// <summary>
		/// Throws NotSupportedException, like every Reject method; a run cannot be rewound and must
		/// be started again through State.
		/// </summary>
		public void Reset4()
		{
			throw new NotSupportedException();
		}

		public void RejectSeek()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Passes the raw piece to Owner.BuildSignedStreamUrl with no trimming or checks.
		/// </summary>
		internal ConfigItem MakePrimaryEntry(string value)
		{
			return Owner.BuildSignedStreamUrl(value);
		}

		/// <summary>
		/// Returns the same AwaitedValue as Current.
		/// </summary>
		private object ReadCurrentValue()
		{
			return AwaitedValue;
		}

		/// <summary>
		/// Clears IsDisposed but leaves State at -1. A load method called right after this still
		/// returns false until State is set to 0.
		/// </summary>
		public void Restart()
		{
			IsDisposed = false;
			State = -1;
		}

		public void RejectRewind()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Marks the enumerator disposed and ends the cycle. Request is left untouched here.
		/// </summary>
		public void Abandon()
		{
			IsDisposed = true;
			State = -1;
		}

		public void RejectSkip()
		{
			throw new NotSupportedException();
		}

		internal ConfigItem MakeSecondaryEntry(string value)
		{
			return Owner.BuildSignedStreamUrl(value);
		}

		/// <summary>
		/// Has the same effect as Dispose.
		/// </summary>
		public void Finish()
		{
			IsDisposed = true;
			State = -1;
		}

		public void RejectPause()
		{
			throw new NotSupportedException();
		}

		[System.Diagnostics.DebuggerHidden]
		public void Dispose()
		{
			// Setting IsDisposed stops a step-0 run that is still going from moving to step 1.
			IsDisposed = true;
			State = -1;
		}

		public void RejectRestart()
		{
			throw new NotSupportedException();
		}

		private object ReadCurrentItem()
		{
			return AwaitedValue;
		}

		private object ReadCurrentResult()
		{
			return AwaitedValue;
		}

		public void RejectRepeat()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Unlike the other Make methods, this one builds through Owner.BuildWeekdayPath.
		/// </summary>
		internal ConfigItem MakeMidEntry(string value)
		{
			return Owner.BuildWeekdayPath(value);
		}

		/// <summary>
		/// This follows the same two-phase flow as LoadPrimarySettings, with its own setting keys,
		/// separators and entry builders.
		/// </summary>
		public bool LoadLabelSettings()
		{
			int state = State;
			State = -1;
			switch (state)
			{
			case 0:
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					// Prefix comes from a different key than in LoadPrimarySettings; an unescape
					// failure is handled the same way.
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("Label", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string source = TextExtractor.ReadJsonString("TextSelectAllLog", LookupKey);
					// For example, "a/b" gives two entries, and "a/" gives a second, empty piece
					// that ResolvePart9 also receives.
					IEnumerable<ConfigItem> enumerable = from item in source.Split('/')
						select ResolvePart9(item);
					foreach (ConfigItem item in enumerable)
					{
						Entries.Add(new MediaDownloader(Prefix, item, Category));
					}
				}
				catch (Exception arg)
				{
					if (OnError != null)
					{
						OnError(arg.ToString());
					}
				}
				LocalSource = TextExtractor.ReadJsonString("VideoHostingsParser error: Incorrect URL - ", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString("PanelPlay", LookupKey);
					// The decode comes before the substitution here too.
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("PanelQuality", ":");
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
					// Both the first list and the local list in this method go through
					// ResolvePart9.
					IEnumerable<ConfigItem> enumerable3 = from item in LocalSource.Split(new char[] { '\uFFFC' })
						select ResolvePart9(item);
					foreach (ConfigItem item3 in enumerable3)
					{
						Entries.Add(new MediaDownloader(Prefix, item3, Category));
					}
				}
				catch (Exception arg3)
				{
					if (OnError != null)
					{
						OnError(arg3.ToString());
					}
				}
				break;
			case 1:
				try
				{
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("Toggle2", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					string content = DownloadedText.Replace("사고보고서", "_USR_2.AVI");
					IEnumerable<string> enumerable2 = UrlHelper.ExtractBaseUrls(content);
					foreach (string item2 in enumerable2)
					{
						// Remote strings become items through Owner.BuildQueryFromPath.
						Entries.Add(new MediaDownloader(Prefix, Owner.BuildQueryFromPath(item2), Category));
					}
				}
				catch (Exception arg2)
				{
					if (OnError != null)
					{
						OnError(arg2.ToString());
					}
				}
				break;
			default:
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
		/// Builds through Owner.BuildPluginUrl; LoadTextSettings uses it for its first list.
		/// </summary>
		internal ConfigItem MakeTextEntry(string value)
		{
			return Owner.BuildPluginUrl(value);
		}

		/// <summary>
		/// Same effect as Dispose.
		/// </summary>
		public void Terminate()
		{
			IsDisposed = true;
			State = -1;
		}

		public void RejectRollback()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Same two-step flow. The first list uses MakeTextEntry, the local list uses
		/// MakeLabelEntry, and the remote list uses BuildQueryFromPath.
		/// </summary>
		public bool LoadTextSettings()
		{
			int state = State;
			State = -1;
			switch (state)
			{
			case 0:
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("TextUse", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string source = TextExtractor.ReadJsonString("PanelLog", LookupKey);
					// The split is on the case-sensitive letter 'd', so "adbD" gives the two
					// pieces "a" and "bD".
					IEnumerable<ConfigItem> enumerable = from item in source.Split('d')
						select MakeTextEntry(item);
					foreach (ConfigItem item in enumerable)
					{
						Entries.Add(new MediaDownloader(Prefix, item, Category));
					}
				}
				catch (Exception arg)
				{
					if (OnError != null)
					{
						OnError(arg.ToString());
					}
				}
				LocalSource = TextExtractor.ReadJsonString(", ", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString("Text", LookupKey);
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("Image1", "args");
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
					IEnumerable<ConfigItem> enumerable3 = from item in LocalSource.Split(new char[] { '\uFFC7' })
						select MakeLabelEntry(item);
					foreach (ConfigItem item3 in enumerable3)
					{
						Entries.Add(new MediaDownloader(Prefix, item3, Category));
					}
				}
				catch (Exception arg3)
				{
					if (OnError != null)
					{
						OnError(arg3.ToString());
					}
				}
				break;
			case 1:
				try
				{
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("Label", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					string content = DownloadedText.Replace("PanelPark", "PDFDocument");
					IEnumerable<string> enumerable2 = UrlHelper.ExtractBaseUrls(content);
					foreach (string item2 in enumerable2)
					{
						Entries.Add(new MediaDownloader(Prefix, Owner.BuildQueryFromPath(item2), Category));
					}
				}
				catch (Exception arg2)
				{
					if (OnError != null)
					{
						OnError(arg2.ToString());
					}
				}
				break;
			default:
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
		/// Same effect as Dispose.
		/// </summary>
		public void Close()
		{
			IsDisposed = true;
			State = -1;
		}

		private object ReadCurrentPayload()
		{
			return AwaitedValue;
		}

		/// <summary>
		/// Builds through Owner.BuildSignedStreamUrl; LoadLangSettings uses it for its local list.
		/// </summary>
		internal ConfigItem MakeLangEntry(string value)
		{
			return Owner.BuildSignedStreamUrl(value);
		}

		/// <summary>
		/// Builds through Owner.BuildStreamUrl.
		/// </summary>
		internal ConfigItem MakeLabelEntry(string value)
		{
			return Owner.BuildStreamUrl(value);
		}

		private object ReadCurrentData()
		{
			return AwaitedValue;
		}

		internal ConfigItem MakeUseEntry(string value)
		{
			return Owner.BuildSignedStreamUrl(value);
		}

		/// <summary>
		/// Same two-step flow. The first list uses ResolvePart9, the local list uses MakeLangEntry,
		/// and the remote list uses BuildQueryFromPath.
		/// </summary>
		public bool LoadLangSettings()
		{
			int state = State;
			State = -1;
			switch (state)
			{
			case 0:
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("These binary file is intended to be used only by PDFRenderer plugin for Unity3D. http://paroxe.com/products/pdf-renderer/", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string source = TextExtractor.ReadJsonString("LangType", LookupKey);
					// Splitting on a single char behaves like the char-array form used elsewhere;
					// "" still yields one empty piece.
					IEnumerable<ConfigItem> enumerable = from item in source.Split('\uFFF2')
						select ResolvePart9(item);
					foreach (ConfigItem item in enumerable)
					{
						Entries.Add(new MediaDownloader(Prefix, item, Category));
					}
				}
				catch (Exception arg)
				{
					if (OnError != null)
					{
						OnError(arg.ToString());
					}
				}
				LocalSource = TextExtractor.ReadJsonString("금요일", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString("null", LookupKey);
					// The setting is decoded before the substitution so that encoded forms are
					// matched.
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("PanelPC", "TogglePark24");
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
					IEnumerable<ConfigItem> enumerable3 = from item in LocalSource.Split(new char[] { '\uFF85' })
						select MakeLangEntry(item);
					foreach (ConfigItem item3 in enumerable3)
					{
						Entries.Add(new MediaDownloader(Prefix, item3, Category));
					}
				}
				catch (Exception arg3)
				{
					if (OnError != null)
					{
						OnError(arg3.ToString());
					}
				}
				break;
			case 1:
				try
				{
					// A failed request adds no remote entries, but the entries gathered in step 0
					// are still delivered.
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("YV12", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					string content = DownloadedText.Replace("ToggleLow", "Image1");
					IEnumerable<string> enumerable2 = UrlHelper.ExtractBaseUrls(content);
					foreach (string item2 in enumerable2)
					{
						Entries.Add(new MediaDownloader(Prefix, Owner.BuildQueryFromPath(item2), Category));
					}
				}
				catch (Exception arg2)
				{
					if (OnError != null)
					{
						OnError(arg2.ToString());
					}
				}
				break;
			default:
				return false;
			}
			if (OnComplete != null)
			{
				OnComplete(Entries);
			}
			State = -1;
			return false;
		}

		private object ReadCurrentObject()
		{
			return AwaitedValue;
		}

		private object ReadCurrentHandle()
		{
			return AwaitedValue;
		}

		/// <summary>
		/// Builds through Owner.BuildSignedStreamUrl, like several of the other Make methods.
		/// </summary>
		internal ConfigItem MakeFallbackEntry(string value)
		{
			return Owner.BuildSignedStreamUrl(value);
		}

		private object ReadCurrentToken()
		{
			return AwaitedValue;
		}

		private object ReadCurrentState()
		{
			return AwaitedValue;
		}

		internal ConfigItem MakeLogEntry(string value)
		{
			return Owner.BuildSignedStreamUrl(value);
		}

		/// <summary>
		/// Same effect as Dispose.
		/// </summary>
		public void Cancel()
		{
			IsDisposed = true;
			State = -1;
		}

		/// <summary>
		/// This follows the same two-phase flow. Category comes from GetPlayerScriptUrl.
		/// </summary>
		public bool LoadMidSettings()
		{
			int state = State;
			State = -1;
			switch (state)
			{
			case 0:
				Entries = new List<MediaDownloader>();
				Prefix = string.Empty;
				Category = string.Empty;
				try
				{
					// Uses the same Prefix key as LoadTextSettings, so both read one stored
					// prefix.
					Prefix = Regex.Unescape(TextExtractor.ReadJsonString("TextUse", LookupKey));
					Category = Owner.GetPlayerScriptUrl(LookupKey);
					if (string.IsNullOrEmpty(Category) && OnComplete != null)
					{
						OnComplete(Entries);
						return false;
					}
					string source = TextExtractor.ReadJsonString("ToggleMid", LookupKey);
					// The split is case-sensitive, so "aFbf" gives "a" and "bf", and each piece
					// goes to ItemFromLabel.
					IEnumerable<ConfigItem> enumerable = from item in source.Split(new char[] { 'F' })
						select ItemFromLabel(item);
					foreach (ConfigItem item in enumerable)
					{
						Entries.Add(new MediaDownloader(Prefix, item, Category));
					}
				}
				catch (Exception arg)
				{
					if (OnError != null)
					{
						OnError(arg.ToString());
					}
				}
				// As in the other methods, only an exactly empty value leads to the request.
				LocalSource = TextExtractor.ReadJsonString(",", LookupKey);
				if (LocalSource == string.Empty)
				{
					RemoteUrl = TextExtractor.ReadJsonString("600", LookupKey);
					RemoteUrl = UrlHelper.UrlDecode(RemoteUrl).Replace("TextMonth", "Panel");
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
					// The local list here uses ResolvePart9, unlike the ItemFromLabel builder used
					// for the first list.
					IEnumerable<ConfigItem> enumerable3 = from item in LocalSource.Split('\uFFFB')
						select ResolvePart9(item);
					foreach (ConfigItem item3 in enumerable3)
					{
						Entries.Add(new MediaDownloader(Prefix, item3, Category));
					}
				}
				catch (Exception arg3)
				{
					if (OnError != null)
					{
						OnError(arg3.ToString());
					}
				}
				break;
			case 1:
				try
				{
					if (!string.IsNullOrEmpty(Request.error))
					{
						throw new Exception(string.Format("Label", Request.error));
					}
					DownloadedText = Request.downloadHandler.text;
					// Only the substituted copy is parsed; DownloadedText keeps the raw response.
					string content = DownloadedText.Replace("/CONFIG/config.bin", "단위");
					IEnumerable<string> enumerable2 = UrlHelper.ExtractBaseUrls(content);
					foreach (string item2 in enumerable2)
					{
						Entries.Add(new MediaDownloader(Prefix, Owner.BuildQueryFromPath(item2), Category));
					}
				}
				catch (Exception arg2)
				{
					if (OnError != null)
					{
						OnError(arg2.ToString());
					}
				}
				break;
			default:
				return false;
			}
			// The same list object is passed to OnComplete on the local path, after step 1, and
			// after errors.
			if (OnComplete != null)
			{
				OnComplete(Entries);
			}
			// State is set again in case the callback changed it, so a further call returns false.
			State = -1;
			return false;
		}
	}
}
