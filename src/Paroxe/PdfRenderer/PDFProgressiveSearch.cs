/*
 * Searches every page of a PDF document for a text string, spreading the work over several frames
 * so rendering does not stall. StartSearch encodes the query and flags a pending search, and
 * LateUpdate performs the actual work once per frame. Each frame, LateUpdate scans pages within a
 * time budget, storing one result list per page index. Once every page is done, it raises
 * ResultsReady with the per-page array. ProgressChanged reports the running match count, and Abort
 * stops the scan on the next frame.
 */
namespace Paroxe.PdfRenderer {
    public class PDFProgressiveSearch : UnityEngine.EventSystems.UIBehaviour {
        public delegate void SearchResultsHandler(PDFProgressiveSearch sender, System.Collections.Generic.IList<Link>[] results);

        public delegate void SearchProgressHandler(PDFProgressiveSearch sender, int total);

        public event PDFProgressiveSearch.SearchResultsHandler ResultsReady;

        public event PDFProgressiveSearch.SearchProgressHandler ProgressChanged;

        private bool m_Abort;

        private int m_CurrentPage;

        private PdfDocument m_Document;

        private PdfTextSearch.SearchFlags m_Flags;

        private bool m_NewSearch;

        private int m_PageCount;

        private byte[] m_SearchBuffer;

        private System.Collections.Generic.IList<Link>[] m_Results;

        /// <summary>
        /// Fraction of one frame's duration that may be spent searching per frame; CreateSearch
        /// clamps it to the range 0 to 1.
        /// </summary>
        private float m_Overhead = 0.5f;

        private bool m_IsSearching;

        private int m_ResultsCount;

        /// <summary>
        /// Creates a new GameObject to host the component, so its LateUpdate runs every frame and
        /// drives the search.
        /// </summary>
        public static PDFProgressiveSearch CreateSearch(PdfDocument document, float overhead) {
            PDFProgressiveSearch result = new UnityEngine.GameObject {
                name = "PDFProgressiveSearch"
            }.AddComponent<PDFProgressiveSearch>();

            result.m_Document = document;

            result.m_Overhead = UnityEngine.Mathf.Clamp01(overhead);

            return result;
        }

        private void LateUpdate() {
            // Starts a pending search only when no search is running. Resetting m_Abort here means
            // an Abort issued before the search begins is ignored.
            if (!this.m_IsSearching && this.m_NewSearch) {
                this.m_CurrentPage = 0;

                this.m_Results = new System.Collections.Generic.IList<Link>[this.m_PageCount];

                this.m_NewSearch = false;

                this.m_IsSearching = true;

                this.m_Abort = false;

                this.m_ResultsCount = 0;
            }

            if (this.m_IsSearching) {
                // The abort check comes before the restart check, so an abort also cancels any
                // pending new search. In that case no events are raised and partial results are
                // dropped.
                if (this.m_Abort) {
                    this.m_IsSearching = false;

                    this.m_NewSearch = false;

                    this.m_Abort = false;

                    this.m_ResultsCount = 0;

                    return;
                }

                // A StartSearch call made during a running search restarts from page 0 on the next
                // frame and discards the partial results.
                if (this.m_NewSearch) {
                    this.m_CurrentPage = 0;

                    this.m_Results = new System.Collections.Generic.IList<Link>[this.m_PageCount];

                    this.m_NewSearch = false;

                    this.m_ResultsCount = 0;
                }

                // An empty query completes at once: progress is reported as 0 and ResultsReady
                // receives null instead of an array.
                if (this.m_SearchBuffer == null || this.m_SearchBuffer.Length == 0) {
                    this.m_IsSearching = false;

                    if (this.ProgressChanged != null) {
                        this.ProgressChanged(this, 0);
                    }

                    PDFProgressiveSearch.SearchResultsHandler handler = this.ResultsReady;

                    if (handler != null) {
                        handler(this, null);
                    }
                } else {
                    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();

                    for (int i = this.m_CurrentPage; i < this.m_PageCount; i++) {
                        // The text page is disposed after each iteration, while the page object
                        // returned by OpenPage is only used to reach it.
                        using (PdfTextPage textPage = this.m_Document.OpenPage(i).GetTextPage()) {
                            System.Collections.Generic.IList<Link> iList = textPage.SearchBytesAlt(this.m_SearchBuffer, this.m_Flags, 0);

                            this.m_Results[i] = iList;

                            this.m_ResultsCount += ((System.Collections.Generic.ICollection<Link>)iList).Count;

                            this.m_CurrentPage++;

                            // Budget in milliseconds is overhead × 1000 / max(targetFrameRate,
                            // current fps). For example, overhead 0.5 at 50 fps (deltaTime 0.02)
                            // gives 10 ms. The check runs after each page, so at least one page is
                            // searched per frame.
                            if ((float)stopwatch.ElapsedMilliseconds >= this.m_Overhead * 1000f * (1f / UnityEngine.Mathf.Max((float)UnityEngine.Application.targetFrameRate, 1f / UnityEngine.Time.deltaTime))) {
                                if (this.ProgressChanged != null) {
                                    this.ProgressChanged(this, this.m_ResultsCount);
                                }

                                break;
                            }
                        }
                    }

                    // True once m_CurrentPage reaches m_PageCount; a document with no pages
                    // finishes on the first frame with an empty array.
                    if (this.m_CurrentPage + 1 > this.m_PageCount) {
                        this.m_IsSearching = false;

                        if (this.ProgressChanged != null) {
                            this.ProgressChanged(this, this.m_ResultsCount);
                        }

                        PDFProgressiveSearch.SearchResultsHandler handler2 = this.ResultsReady;

                        if (handler2 != null) {
                            handler2(this, this.m_Results);
                        }

                        if (this.ProgressChanged != null) {
                            this.ProgressChanged(this, this.m_ResultsCount);
                        }
                    }
                }
            }
        }

        public void Abort() {
            this.m_Abort = true;
        }

        public void StartSearch(string text, PdfTextSearch.SearchFlags flags) {
            // Whitespace-only queries count as empty; otherwise the trimmed text is sent as UTF-16
            // little-endian bytes with a terminating zero character.
            if (string.IsNullOrEmpty(text.Trim())) {
                this.m_SearchBuffer = null;
            } else {
                this.m_SearchBuffer = System.Text.Encoding.Unicode.GetBytes(text.Trim() + "\0");
            }

            this.m_Flags = flags;

            // The page count is read here, so the results array allocated later is sized to the
            // document as it stands when the search starts.
            this.m_PageCount = this.m_Document.FetchPageCount();

            this.m_NewSearch = true;
        }
    }
}
