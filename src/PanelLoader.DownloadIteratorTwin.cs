/*
 * Fetches a page with UnityWebRequest and hands its text to a loader on the owning PanelLoader.
 * The loader's callback stores the MediaDownloader items, sorted by resolution and then by audio
 * bitrate, and OnComplete receives them as a list of Option. Each step method reads State and
 * resets it to -1, then runs one phase: 0 resolves the URL and sends the request, 1 checks the
 * error and starts the loader, and 2 delivers the result. The waiting phases store the pending
 * object in AwaitedValue and return true. EntryEnumerator uses the same State scheme to build
 * entries from JSON values in LookupKey, drawing on either a local list or a second download.
 * Dispose and the Rearm and MarkDisposed methods only toggle IsDisposed and park State at -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;

public partial class PanelLoader : LoaderBase
{
    private sealed partial class DownloadIterator : IEnumerator, IDisposable, IEnumerator<object>
    {
        /// <summary>
        /// Setting IsDisposed stops a step already in progress from advancing State, and State -1
        /// makes every step method return false on its next call.
        /// </summary>
        [DebuggerHidden]
        public void Dispose()
        {
            this.IsDisposed = true;
            this.State = -1;
        }

        /// <summary>
        /// Restarting is not supported; the step methods only move forward from State 0.
        /// </summary>
        [DebuggerHidden]
        public void Reset()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs one phase per call and returns true while a request or loader is pending. State is
        /// read and then reset to -1 first, so a call after the last phase, after an exception or
        /// with an unknown state falls through to return false.
        /// </summary>
        public bool MoveNext5()
        {
            int state = this.State;
            this.State = -1;
            switch (state)
            {
                case 0:
                    this.Closure = new LoadContext();
                    this.Closure.Parent = this;
                    // The resolver rewrites Url in place through the out argument. If it fails,
                    // nothing has been sent, and the ArgumentException leaves State at -1, so the
                    // iterator stays finished.
                    if (!this.Owner.TryResolveEightThousandCode(this.Url, out this.Url))
                    {
                        throw new ArgumentException("ToggleVolt1");
                    }
                    this.ResponseText = string.Empty;
                    this.Request = UnityWebRequest.Get(this.Url);
                    // The request carries one extra header whose value is empty. The operation
                    // returned by SendWebRequest is kept in AwaitedValue for the caller to wait on
                    // before the next call.
                    this.Request.SetRequestHeader("Norfuk", string.Empty);
                    this.AwaitedValue = this.Request.SendWebRequest();
                    // If Dispose ran, State stays -1 and the next call returns false without
                    // looking at the request.
                    if (!this.IsDisposed)
                    {
                        this.State = 1;
                    }
                    return true;
                case 1:
                    // A non-empty error on the request ends the run after OnError, and OnComplete
                    // is then not called.
                    if (!string.IsNullOrEmpty(this.Request.error))
                    {
                        this.OnError(string.Format("\n", this.Request.error));
                        break;
                    }
                    this.ResponseText = this.Request.downloadHandler.text;
                    // Closure.Items is null until here. Without this line, OnComplete would pass
                    // null to Cast and throw ArgumentNullException whenever the loader never
                    // invokes the callback. SortAndStore3 replaces this list with a new sorted one
                    // rather than filling it.
                    this.Closure.Items = new List<MediaDownloader>();
                    // The loader's result becomes the next awaited value, and the sorted list only
                    // exists once the loader has called SortAndStore3.
                    this.AwaitedValue = this.Owner.FetchItemsLazy(this.ResponseText, new Action<List<MediaDownloader>>(this.Closure.SortAndStore3), this.OnError);
                    if (!this.IsDisposed)
                    {
                        this.State = 2;
                    }
                    return true;
                case 2:
                    if (this.OnComplete != null)
                    {
                        // Enumerable.Cast converts each element at runtime and throws
                        // InvalidCastException for any item that is not an Option. ToList forces
                        // the conversion before OnComplete runs.
                        this.OnComplete(Enumerable.ToList<Option>(Enumerable.Cast<Option>(this.Closure.Items)));
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Same three phases as MoveNext5, but the URL goes through TryNormalizeVideoUrl and the
        /// text goes to LoadDownloaders with SortAndStore2 as the callback.
        /// </summary>
        public bool FetchAlternateList()
        {
            int state = this.State;
            this.State = -1;
            switch (state)
            {
                case 0:
                    this.Closure = new LoadContext();
                    this.Closure.Parent = this;
                    if (!this.Owner.TryNormalizeVideoUrl(this.Url, out this.Url))
                    {
                        throw new ArgumentException(" - ");
                    }
                    this.ResponseText = string.Empty;
                    this.Request = UnityWebRequest.Get(this.Url);
                    this.Request.SetRequestHeader("+5:45", string.Empty);
                    this.AwaitedValue = this.Request.SendWebRequest();
                    if (!this.IsDisposed)
                    {
                        this.State = 1;
                    }
                    return true;
                case 1:
                    if (!string.IsNullOrEmpty(this.Request.error))
                    {
                        this.OnError(string.Format("/rear.jpg", this.Request.error));
                        break;
                    }
                    this.ResponseText = this.Request.downloadHandler.text;
                    // Keeps OnComplete from receiving null when LoadDownloaders never calls back.
                    this.Closure.Items = new List<MediaDownloader>();
                    this.AwaitedValue = this.Owner.LoadDownloaders(this.ResponseText, new Action<List<MediaDownloader>>(this.Closure.SortAndStore2), this.OnError);
                    if (!this.IsDisposed)
                    {
                        this.State = 2;
                    }
                    return true;
                case 2:
                    if (this.OnComplete != null)
                    {
                        this.OnComplete(Enumerable.ToList<Option>(Enumerable.Cast<Option>(this.Closure.Items)));
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Same three phases, resolving the URL with TryResolvePrinterId and loading through
        /// GetPlaylistItems with SortAndStore4.
        /// </summary>
        public bool FetchStreamMap()
        {
            int state = this.State;
            this.State = -1;
            switch (state)
            {
                case 0:
                    this.Closure = new LoadContext();
                    this.Closure.Parent = this;
                    if (!this.Owner.TryResolvePrinterId(this.Url, out this.Url))
                    {
                        throw new ArgumentException("file:///");
                    }
                    this.ResponseText = string.Empty;
                    this.Request = UnityWebRequest.Get(this.Url);
                    this.Request.SetRequestHeader("url_encoded_fmt_stream_map", string.Empty);
                    this.AwaitedValue = this.Request.SendWebRequest();
                    if (!this.IsDisposed)
                    {
                        this.State = 1;
                    }
                    return true;
                case 1:
                    if (!string.IsNullOrEmpty(this.Request.error))
                    {
                        this.OnError(string.Format("signature", this.Request.error));
                        break;
                    }
                    this.ResponseText = this.Request.downloadHandler.text;
                    // Keeps OnComplete from receiving null when GetPlaylistItems never calls back.
                    this.Closure.Items = new List<MediaDownloader>();
                    this.AwaitedValue = this.Owner.GetPlaylistItems(this.ResponseText, new Action<List<MediaDownloader>>(this.Closure.SortAndStore4), this.OnError);
                    if (!this.IsDisposed)
                    {
                        this.State = 2;
                    }
                    return true;
                case 2:
                    if (this.OnComplete != null)
                    {
                        this.OnComplete(Enumerable.ToList<Option>(Enumerable.Cast<Option>(this.Closure.Items)));
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Throws unconditionally, like Reset.
        /// </summary>
        public void ThrowNotSupported1()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Clears IsDisposed but leaves State at -1, so every step method keeps returning false
        /// until State is set to 0 again.
        /// </summary>
        public void Rearm1()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        /// <summary>
        /// Has the same effect as Dispose.
        /// </summary>
        public void MarkDisposed1()
        {
            this.IsDisposed = true;
            this.State = -1;
        }

        /// <summary>
        /// Same effect as Rearm1.
        /// </summary>
        public void Rearm2()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        /// <summary>
        /// Throws unconditionally.
        /// </summary>
        public void ThrowNotSupported2()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same effect as Rearm1.
        /// </summary>
        public void Rearm3()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        /// <summary>
        /// Same effect as Rearm1.
        /// </summary>
        public void Rearm4()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        /// <summary>
        /// Same effect as Rearm1.
        /// </summary>
        public void Rearm5()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        public void ThrowNotSupported3()
        {
            throw new NotSupportedException();
        }

        public void ThrowNotSupported4()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same three phases, resolving the URL with TryResolveFolderLabel and loading through
        /// LoadDownloaders with SortAndStore4.
        /// </summary>
        public bool FetchDirectList()
        {
            int state = this.State;
            this.State = -1;
            switch (state)
            {
                case 0:
                    this.Closure = new LoadContext();
                    this.Closure.Parent = this;
                    if (!this.Owner.TryResolveFolderLabel(this.Url, out this.Url))
                    {
                        throw new ArgumentException("125");
                    }
                    this.ResponseText = string.Empty;
                    this.Request = UnityWebRequest.Get(this.Url);
                    this.Request.SetRequestHeader(", ", string.Empty);
                    this.AwaitedValue = this.Request.SendWebRequest();
                    if (!this.IsDisposed)
                    {
                        this.State = 1;
                    }
                    return true;
                case 1:
                    if (!string.IsNullOrEmpty(this.Request.error))
                    {
                        this.OnError(string.Format("ItemLog", this.Request.error));
                        break;
                    }
                    this.ResponseText = this.Request.downloadHandler.text;
                    this.Closure.Items = new List<MediaDownloader>();
                    this.AwaitedValue = this.Owner.LoadDownloaders(this.ResponseText, new Action<List<MediaDownloader>>(this.Closure.SortAndStore4), this.OnError);
                    if (!this.IsDisposed)
                    {
                        this.State = 2;
                    }
                    return true;
                case 2:
                    if (this.OnComplete != null)
                    {
                        this.OnComplete(Enumerable.ToList<Option>(Enumerable.Cast<Option>(this.Closure.Items)));
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Same effect as Rearm1.
        /// </summary>
        public void Rearm6()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        /// <summary>
        /// Same effect as Dispose.
        /// </summary>
        public void MarkDisposed2()
        {
            this.IsDisposed = true;
            this.State = -1;
        }

        public void Rearm7()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        /// <summary>
        /// Same three phases, resolving the URL with TryBuildRifxId and loading through
        /// LoadDownloaders with SortAndStore5.
        /// </summary>
        public bool FetchStyledList()
        {
            int state = this.State;
            this.State = -1;
            switch (state)
            {
                case 0:
                    this.Closure = new LoadContext();
                    this.Closure.Parent = this;
                    if (!this.Owner.TryBuildRifxId(this.Url, out this.Url))
                    {
                        throw new ArgumentException("}");
                    }
                    this.ResponseText = string.Empty;
                    this.Request = UnityWebRequest.Get(this.Url);
                    this.Request.SetRequestHeader("OnPlayerEncounteredError", string.Empty);
                    this.AwaitedValue = this.Request.SendWebRequest();
                    if (!this.IsDisposed)
                    {
                        this.State = 1;
                    }
                    return true;
                case 1:
                    if (!string.IsNullOrEmpty(this.Request.error))
                    {
                        this.OnError(string.Format("ButtonPCViewer", this.Request.error));
                        break;
                    }
                    this.ResponseText = this.Request.downloadHandler.text;
                    this.Closure.Items = new List<MediaDownloader>();
                    this.AwaitedValue = this.Owner.LoadDownloaders(this.ResponseText, new Action<List<MediaDownloader>>(this.Closure.SortAndStore5), this.OnError);
                    if (!this.IsDisposed)
                    {
                        this.State = 2;
                    }
                    return true;
                case 2:
                    if (this.OnComplete != null)
                    {
                        this.OnComplete(Enumerable.ToList<Option>(Enumerable.Cast<Option>(this.Closure.Items)));
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Same effect as Rearm1.
        /// </summary>
        public void Rearm8()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        public void ThrowNotSupported5()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same effect as Rearm1.
        /// </summary>
        public void Rearm9()
        {
            this.IsDisposed = false;
            this.State = -1;
        }

        /// <summary>
        /// Per-run holder for the downloader list. Its SortAndStore methods are handed to loaders
        /// as callbacks and replace Items with a sorted copy of what the loader reports.
        /// </summary>
        private sealed class LoadContext
        {
            /// <summary>
            /// Null until the step method assigns an empty list, then replaced by the sorted list.
            /// </summary>
            internal List<MediaDownloader> Items;

            /// <summary>
            /// Set to the iterator that created this context; none of the sort methods read it.
            /// </summary>
            internal DownloadIterator Parent;

            /// <summary>
            /// Static cache shared by every SortAndStore method and every context. Whichever method
            /// runs first stores its selector, and later calls reuse that delegate instead of their
            /// own. Every primary selector returns Resolution, so the outcome is the same.
            /// </summary>
            private static Func<MediaDownloader, int> primarySortKey;

            /// <summary>
            /// Shared the same way as primarySortKey. Every secondary selector returns
            /// AudioBitrate.
            /// </summary>
            private static Func<MediaDownloader, int> secondarySortKey;

            public LoadContext()
            {
            }

            /// <summary>
            /// Primary key: resolution.
            /// </summary>
            private static int SelectSortKey4(MediaDownloader downloader)
            {
                return downloader.Resolution;
            }

            /// <summary>
            /// Sorts ascending, and OrderBy is stable. With Resolution and AudioBitrate pairs
            /// (720,128), (360,256), (720,64), the output is (360,256), (720,64), (720,128), and
            /// equal pairs keep their input order. An empty input gives an empty list, and a null
            /// input makes OrderBy throw ArgumentNullException.
            /// </summary>
            internal void SortAndStore1(List<MediaDownloader> items)
            {
                List<MediaDownloader> source = items;
                IOrderedEnumerable<MediaDownloader> ordered = Enumerable.ThenBy<MediaDownloader, int>(Enumerable.OrderBy<MediaDownloader, int>(source, LoadContext.primarySortKey ?? (LoadContext.primarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey13))), LoadContext.secondarySortKey ?? (LoadContext.secondarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey9)));
                this.Items = Enumerable.ToList<MediaDownloader>(ordered);
            }

            private static int SelectSortKey5(MediaDownloader downloader)
            {
                return downloader.Resolution;
            }

            /// <summary>
            /// Secondary key: audio bitrate.
            /// </summary>
            private static int SelectSortKey6(MediaDownloader downloader)
            {
                return downloader.AudioBitrate;
            }

            private static int SelectSortKey9(MediaDownloader downloader)
            {
                return downloader.AudioBitrate;
            }

            private static int SelectSortKey10(MediaDownloader downloader)
            {
                return downloader.Resolution;
            }

            private static int SelectSortKey13(MediaDownloader downloader)
            {
                return downloader.Resolution;
            }

            private static int SelectSortKey14(MediaDownloader downloader)
            {
                return downloader.AudioBitrate;
            }

            private static int SelectSortKey15(MediaDownloader downloader)
            {
                return downloader.AudioBitrate;
            }

            /// <summary>
            /// Same ordering as SortAndStore1; used as the LoadDownloaders callback in
            /// FetchAlternateList.
            /// </summary>
            internal void SortAndStore2(List<MediaDownloader> items)
            {
                List<MediaDownloader> source = items;
                IOrderedEnumerable<MediaDownloader> ordered = Enumerable.ThenBy<MediaDownloader, int>(Enumerable.OrderBy<MediaDownloader, int>(source, LoadContext.primarySortKey ?? (LoadContext.primarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey13))), LoadContext.secondarySortKey ?? (LoadContext.secondarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey16)));
                this.Items = Enumerable.ToList<MediaDownloader>(ordered);
            }

            private static int SelectSortKey16(MediaDownloader downloader)
            {
                return downloader.AudioBitrate;
            }

            /// <summary>
            /// Same ordering as SortAndStore1; used by MoveNext5.
            /// </summary>
            internal void SortAndStore3(List<MediaDownloader> items)
            {
                List<MediaDownloader> source = items;
                IOrderedEnumerable<MediaDownloader> ordered = Enumerable.ThenBy<MediaDownloader, int>(Enumerable.OrderBy<MediaDownloader, int>(source, LoadContext.primarySortKey ?? (LoadContext.primarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey10))), LoadContext.secondarySortKey ?? (LoadContext.secondarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey14)));
                this.Items = Enumerable.ToList<MediaDownloader>(ordered);
            }

            /// <summary>
            /// Same ordering as SortAndStore1; used by FetchStreamMap and FetchDirectList.
            /// </summary>
            internal void SortAndStore4(List<MediaDownloader> items)
            {
                List<MediaDownloader> source = items;
                IOrderedEnumerable<MediaDownloader> ordered = Enumerable.ThenBy<MediaDownloader, int>(Enumerable.OrderBy<MediaDownloader, int>(source, LoadContext.primarySortKey ?? (LoadContext.primarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey4))), LoadContext.secondarySortKey ?? (LoadContext.secondarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey6)));
                this.Items = Enumerable.ToList<MediaDownloader>(ordered);
            }

            /// <summary>
            /// Same ordering as SortAndStore1; used by FetchStyledList.
            /// </summary>
            internal void SortAndStore5(List<MediaDownloader> items)
            {
                List<MediaDownloader> source = items;
                IOrderedEnumerable<MediaDownloader> ordered = Enumerable.ThenBy<MediaDownloader, int>(Enumerable.OrderBy<MediaDownloader, int>(source, LoadContext.primarySortKey ?? (LoadContext.primarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey5))), LoadContext.secondarySortKey ?? (LoadContext.secondarySortKey = new Func<MediaDownloader, int>(LoadContext.SelectSortKey15)));
                this.Items = Enumerable.ToList<MediaDownloader>(ordered);
            }
        }
    }

    private sealed partial class EntryEnumerator : IEnumerator, IDisposable, IEnumerator<object>
    {
        /// <summary>
        /// Collects entries from every source in one run, and OnComplete receives this same list
        /// instance.
        /// </summary>
        internal List<MediaDownloader> Entries;

        /// <summary>
        /// Unescaped JSON value passed as the first argument to every MediaDownloader built in the
        /// run.
        /// </summary>
        internal string Prefix;

        /// <summary>
        /// Result of GetPlayerScriptUrl. If it is empty and OnComplete is set, the run stops early.
        /// </summary>
        internal string Category;

        /// <summary>
        /// The text that every ReadJsonString call reads from.
        /// </summary>
        internal string LookupKey;

        internal Action<List<MediaDownloader>> OnComplete;

        internal Action<string> OnError;

        /// <summary>
        /// If this value is exactly empty, entries come from a download instead of being split from
        /// this text.
        /// </summary>
        internal string LocalSource;

        /// <summary>
        /// Decoded and rewritten before being requested.
        /// </summary>
        internal string RemoteUrl;

        internal string DownloadedText;

        internal UnityWebRequest Request;

        internal PanelLoader Owner;

        /// <summary>
        /// Holds the pending request operation while State is 1.
        /// </summary>
        internal object AwaitedValue;

        internal bool IsDisposed;

        /// <summary>
        /// 0 starts a run, 1 waits for the remote download, and -1 means finished.
        /// </summary>
        internal int State;

        /// <summary>
        /// Builds Entries in up to two calls. The first call adds entries from one JSON list, then
        /// either adds entries from a local list and finishes or starts a download and returns
        /// true. The second call adds entries parsed from the download. Errors are reported through
        /// OnError and never stop OnComplete, apart from an early end on an empty Category.
        /// </summary>
        public bool MoveNext4()
        {
            int state = this.State;
            this.State = -1;
            switch (state)
            {
                case 0:
                    this.Entries = new List<MediaDownloader>();
                    this.Prefix = string.Empty;
                    this.Category = string.Empty;
                    // Any failure in this block goes to OnError, and the run continues with
                    // whatever entries were already added. In that case Category may still be
                    // empty.
                    try
                    {
                        this.Prefix = Regex.Unescape(TextExtractor.ReadJsonString("/v/", this.LookupKey));
                        this.Category = this.Owner.GetPlayerScriptUrl(this.LookupKey);
                        // With an empty Category and a listener, the run ends here with an empty
                        // list. Without a listener, it carries on and builds entries with an empty
                        // Category. State is already -1, so later calls return false.
                        if (string.IsNullOrEmpty(this.Category) && this.OnComplete != null)
                        {
                            this.OnComplete(this.Entries);
                            return false;
                        }
                        // Each piece of the split value becomes a ConfigItem through ResolvePart9
                        // and is wrapped with the shared Prefix and Category.
                        foreach (ConfigItem item in Enumerable.Select<string, ConfigItem>(TextExtractor.ReadJsonString("일요일", this.LookupKey).Split(new char[]
                        {
                        '\u0004'
                        }), new Func<string, ConfigItem>(this.ResolvePart9)))
                        {
                            this.Entries.Add(new MediaDownloader(this.Prefix, item, this.Category));
                        }
                    }
                    catch (Exception exception)
                    {
                        if (this.OnError != null)
                        {
                            this.OnError(exception.ToString());
                        }
                    }

                    this.LocalSource = TextExtractor.ReadJsonString(":min-frames", this.LookupKey);
                    // The comparison uses string.Empty, so only an exactly empty value triggers
                    // the download. Entries from either source are appended after the ones added
                    // above.
                    if (this.LocalSource == string.Empty)
                    {
                        this.RemoteUrl = TextExtractor.ReadJsonString("Image1", this.LookupKey);
                        // The URL is decoded and one substring replaced before the request is
                        // built.
                        this.RemoteUrl = UrlHelper.UrlDecode(this.RemoteUrl);
                        this.RemoteUrl = this.RemoteUrl.Replace("Panel", "TextUse");
                        this.DownloadedText = string.Empty;
                        this.Request = UnityWebRequest.Get(this.RemoteUrl);
                        this.AwaitedValue = this.Request.SendWebRequest();
                        // After Dispose, State stays -1 and the next call returns false without
                        // reading the download.
                        if (!this.IsDisposed)
                        {
                            this.State = 1;
                        }
                        return true;
                    }

                    // Local path: splits on a different separator and adds entries the same way.
                    // Errors are reported, and the run still completes.
                    try
                    {
                        foreach (ConfigItem item in Enumerable.Select<string, ConfigItem>(this.LocalSource.Split(new char[]
                        {
                        '\uFFF5'
                        }), new Func<string, ConfigItem>(this.ResolvePart9)))
                        {
                            this.Entries.Add(new MediaDownloader(this.Prefix, item, this.Category));
                        }
                    }
                    catch (Exception exception)
                    {
                        if (this.OnError != null)
                        {
                            this.OnError(exception.ToString());
                        }
                    }
                    break;
                case 1:
                    try
                    {
                        // Throwing inside the try routes a failed request to the same catch.
                        // OnError then gets the exception text, and OnComplete still runs with the
                        // entries gathered so far.
                        if (!string.IsNullOrEmpty(this.Request.error))
                        {
                            throw new Exception(string.Format("25", this.Request.error));
                        }
                        this.DownloadedText = this.Request.downloadHandler.text;
                        // A substring is replaced before ExtractBaseUrls scans the text, and each
                        // base URL is turned into query data by BuildQueryFromPath.
                        string text = this.DownloadedText.Replace("-map 0:", "Toggle1");
                        foreach (string entry in UrlHelper.ExtractBaseUrls(text))
                        {
                            this.Entries.Add(new MediaDownloader(this.Prefix, this.Owner.BuildQueryFromPath(entry), this.Category));
                        }
                    }
                    catch (Exception exception)
                    {
                        if (this.OnError != null)
                        {
                            this.OnError(exception.ToString());
                        }
                    }
                    break;

                // Covers -1 and any unknown state, including calls after completion or disposal.
                default:
                    return false;
            }

            // Reached after the local path or after the download phase. Entries may be only partly
            // filled if an error was reported.
            if (this.OnComplete != null)
            {
                this.OnComplete(this.Entries);
            }
            // Set again after OnComplete, so the enumerator ends finished whatever the callback
            // did to it.
            this.State = -1;
            return false;
        }
    }
}
