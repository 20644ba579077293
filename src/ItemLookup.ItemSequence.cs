/*
 * Lazily turns a source's stream map and adaptive formats into a sequence of MatchGroup entries,
 * one per comma-separated segment. MoveNext is a state machine: state 0 splits the combined text
 * once, state 1 advances Index, and any other state ends the sequence. Each segment is parsed as a
 * query string, and its url field is unescaped into the entry's Url, together with a signature and
 * an optional fallback host when those are present. GetEnumerator hands out this object only on
 * its first call, and otherwise returns a fresh copy that shares Source.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

partial class ItemLookup : MediaSourceBase
{
    private sealed partial class ItemSequence : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<ItemLookup.MatchGroup>, System.Collections.IEnumerator, System.IDisposable, System.Collections.Generic.IEnumerator<ItemLookup.MatchGroup>
    {
        public bool MoveNext()
        {
            int state = this.State;
            // State is cleared to -1 before any work, so an exception partway through a step
            // leaves the enumerator finished.
            this.State = -1;
            switch (state)
            {
                case 0:
                    // Both lists are joined with a comma so a single split yields one array that
                    // holds the segments of both.
                    this.Segments = (ItemLookup.ReadStreamMap(this.Source) + ',' + ItemLookup.ReadAdaptiveFormats(this.Source)).Split(new char[]
				{
					','
				});
                    this.SegmentList = this.Segments;
                    this.Index = 0;
                    break;
                case 1:
                    this.Index++;
                    break;
                default:
                    return false;
            }
            if (this.Index >= this.SegmentList.Length)
            {
                return false;
            }
            this.CurrentSegment = this.SegmentList[this.Index];
            this.Fields = QueryStringHelper.ParseQueryString(this.CurrentSegment);
            // Reset for each segment, because this field otherwise keeps the previous segment's
            // value.
            this.EnableFlag = false;
            if (this.Fields.ContainsKey("s") || this.Fields.ContainsKey("sig"))
            {
                // EnableFlag is true only when "s" is present, and "s" wins over "sig" when both
                // exist. For example, fields {url=A, sig=B} give "A&<SignatureKey>=B" with IsLive
                // false.
                this.EnableFlag = this.Fields.ContainsKey("s");
                string text = this.Fields.ContainsKey("s") ? this.Fields["s"] : this.Fields["sig"];
                this.ResolvedUrl = string.Format("{0}&{1}={2}", this.Fields["url"], ItemLookup.SignatureKey, text);
                string text2 = this.Fields.ContainsKey("fallback_host") ? ("&fallback_host=" + this.Fields["fallback_host"]) : string.Empty;
                this.ResolvedUrl += text2;
            }
            else
            {
                this.ResolvedUrl = this.Fields["url"];
            }
            // Unescaping happens after the URL is composed, so the signature and fallback host are
            // unescaped along with url.
            this.ResolvedUrl = QueryStringHelper.UnescapeQueryValue(this.ResolvedUrl);
            this.Attributes = QueryStringHelper.ParseQueryString(this.ResolvedUrl);
            // The finished URL is parsed to see whether the key is already there, so the pair is
            // appended at most once.
            if (!this.Attributes.ContainsKey(ItemLookup.RateBypassKey))
            {
                this.ResolvedUrl += string.Format("&{0}={1}", ItemLookup.RateBypassKey, "yes");
            }
            this.CurrentEntry = new ItemLookup.MatchGroup
            {
                IsLive = this.EnableFlag,
                Url = new System.Uri(this.ResolvedUrl)
            };
            // If Dispose ran, State stays -1 and the next MoveNext returns false.
            if (!this.Disposing)
            {
                this.State = 1;
            }
            return true;
        }

        object System.Collections.IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.CurrentEntry;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        System.Collections.Generic.IEnumerator<ItemLookup.MatchGroup> System.Collections.Generic.IEnumerable<ItemLookup.MatchGroup>.GetEnumerator()
        {
            // The exchange atomically claims this instance only while it is still at -2. Any later
            // call gets a new instance, whose State field defaults to 0 and so starts from the
            // split step.
            if (System.Threading.Interlocked.CompareExchange(ref this.State, 0, -2) == -2)
            {
                return this;
            }
            return new ItemLookup.ItemSequence
            {
                Source = this.Source
            };
        }

        [System.Diagnostics.DebuggerHidden]
        public ItemSequence()
        {
        }

        internal ItemSource Source;
        internal string[] Segments;
        internal string[] SegmentList;
        internal int Index;
        internal string CurrentSegment;
        internal IDictionary<string, string> Fields;
        internal bool EnableFlag;
        internal string ResolvedUrl;
        internal IDictionary<string, string> Attributes;
        internal ItemLookup.MatchGroup CurrentEntry;
        internal bool Disposing;

        /// <summary>
        /// -2 before the sequence is enumerated, 0 on the first step, 1 between links, -1 done.
        /// </summary>
        internal int State;

        ItemLookup.MatchGroup System.Collections.Generic.IEnumerator<ItemLookup.MatchGroup>.Current
        {
            get { return this.CurrentEntry; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.Generic.IEnumerable<ItemLookup.MatchGroup>)this).GetEnumerator();
        }

        public void Dispose()
        {
            this.Disposing = true;
            // Forces every later MoveNext call to return false.
            this.State = -1;
        }

        public void Reset()
        {
            // Restarting is not possible here; call GetEnumerator again to get a new pass.
            throw new System.NotSupportedException();
        }
    }
}
