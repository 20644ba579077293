/*
 * Builds a list of MediaDownloader entries for a lookup key in at most two steps, tracked by
 * State. Step 0 reads the title, script URL and stream map from the JSON text and adds one entry
 * per comma-separated part. If adaptive_fmts is empty, it starts a web request for the dashmpd
 * URL, stores the pending operation in AwaitedValue and returns true so the caller can wait. Step
 * 1 then adds entries for each base URL in the response. Errors go to OnError, and OnComplete
 * receives the list when enumeration ends.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Networking;

public partial class PanelLoader : LoaderBase {
    private sealed partial class EntryEnumerator : IEnumerator, IDisposable, IEnumerator<object> {
        public bool MoveNext() {
            var state = State;
            // State is cleared first so that any later call, or a disposed run, reaches the final
            // branch and returns false.
            State = -1;

            if (state == 0) {
                Entries = new List<MediaDownloader>();
                Prefix = string.Empty;
                Category = string.Empty;

                try {
                    Prefix = Regex.Unescape(TextExtractor.ReadJsonString("title", LookupKey));
                    Category = Owner.GetPlayerScriptUrl(LookupKey);

                    // Without a script URL the empty list is handed over and enumeration stops,
                    // but only when OnComplete is set; otherwise parsing continues.
                    if (string.IsNullOrEmpty(Category) && OnComplete != null) {
                        OnComplete(Entries);
                        return false;
                    }

                    var splitedurl = TextExtractor.ReadJsonString("url_encoded_fmt_stream_map", LookupKey).Split(',');

                    foreach (var item in splitedurl.Select(ResolvePart9)) {
                        Entries.Add(new MediaDownloader(Prefix, item, Category));
                    }
                } catch (Exception ex) {
                    OnError?.Invoke(ex.ToString());
                }

                LocalSource = TextExtractor.ReadJsonString("adaptive_fmts", LookupKey);

                if (LocalSource == string.Empty) {
                    RemoteUrl = TextExtractor.ReadJsonString("dashmpd", LookupKey);
                    RemoteUrl = UrlHelper.UrlDecode(RemoteUrl)
                        .Replace(@"\/", "/");

                    DownloadedText = string.Empty;

                    Request = UnityWebRequest.Get(RemoteUrl);
                    AwaitedValue = Request.SendWebRequest();

                    // Only a live enumerator moves on to step 1, and once disposed the next call
                    // returns false without reading the response.
                    if (!IsDisposed) {
                        State = 1;
                    }

                    return true;
                }

                try {
                    foreach (var item in LocalSource.Split(',')
                        .Select(ResolvePart9)) {
                        Entries.Add(new MediaDownloader(Prefix, item, Category));
                    }
                } catch (Exception ex) {
                    OnError?.Invoke(ex.ToString());
                }
            } else if (state == 1) {
                try {
                    // A request error is thrown so the shared catch reports it, and entries
                    // gathered so far still reach OnComplete.
                    if (!string.IsNullOrEmpty(Request.error)) {
                        throw new Exception(string.Format("[YouTubeService.ParseVideos] dashmpd request is failed: {0}",
                            Request.error));
                    }

                    DownloadedText = Request.downloadHandler.text;

                    var baseUrls = UrlHelper.ExtractBaseUrls(DownloadedText.Replace(@"\/", "/"));

                    foreach (var item in baseUrls) {
                        Entries.Add(new MediaDownloader(Prefix, Owner.BuildQueryFromPath(item), Category));
                    }
                } catch (Exception ex) {
                    OnError?.Invoke(ex.ToString());
                }
            } else {
                return false;
            }

            OnComplete?.Invoke(Entries);
            State = -1;
            return false;
        }

        /// <summary>
        /// Select uses this to turn each raw stream-map part into a ConfigItem through the owner.
        /// </summary>
        internal ConfigItem ResolvePart9(string value) {
            return Owner.BuildSignedStreamUrl(value);
        }

        public void Reset() {
            // The run cannot be restarted.
            throw new NotSupportedException();
        }
    }
}
