/// <summary>
/// Wraps a native text-page handle loaded from a PdfPage and answers character, geometry,
/// text-extraction and search queries by calling the pdfrenderer library directly. The constructor
/// loads the handle and raises a per-handle count in the shared instanceCounts map under
/// PdfLibrary.SyncRoot. Dispose or the finalizer lowers that count, and the instance that brings it
/// to zero closes the handle natively, but only while the page and its document still have nonzero
/// handles. Each instance also adds one library reference and releases it once. Two instances are
/// equal when they hold the same nonzero native handle.
/// </summary>
public class PdfTextPage : System.IDisposable, System.IEquatable<PdfTextPage> {
    private bool disposed;
    private System.IntPtr handle;
    private PdfPage page;
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetRect")]
    private static extern void FPDFText_GetRect(System.IntPtr textPage, int rectIndex, out double left, out double top, out double right, out double bottom);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetUnicode")]
    private static extern uint FPDFText_GetUnicode(System.IntPtr textPage, int index);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_LoadPage")]
    private static extern System.IntPtr FPDFText_LoadPage(System.IntPtr page);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_ClosePage")]
    private static extern void FPDFText_ClosePage(System.IntPtr textPage);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetCharBox")]
    private static extern void FPDFText_GetCharBox(System.IntPtr textPage, int index, out double left, out double right, out double bottom, out double top);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_CountChars")]
    private static extern int FPDFText_CountChars(System.IntPtr textPage);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetCharIndexAtPos")]
    private static extern int FPDFText_GetCharIndexAtPos(System.IntPtr textPage, double x, double y, double xTolerance, double yTolerance);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetBoundedText")]
    private static extern int FPDFText_GetBoundedText(System.IntPtr textPage, double left, double top, double right, double bottom, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] buffer, int bufferLength);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetFontSize")]
    private static extern double FPDFText_GetFontSize(System.IntPtr textPage, int index);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_CountRects")]
    private static extern int FPDFText_CountRects(System.IntPtr textPage, int startIndex, int count);
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetText")]
    private static extern int FPDFText_GetText(System.IntPtr textPage, int startIndex, int count, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] buffer);
    /// <summary>
    /// Counts the live wrappers for each native handle, so a handle that comes back for more than
    /// one instance is closed only once. The constructor and ReleaseCoreLock both change it only
    /// while holding PdfLibrary.SyncRoot.
    /// </summary>
    private static System.Collections.Generic.Dictionary<System.IntPtr, int> instanceCounts = new System.Collections.Generic.Dictionary<System.IntPtr, int>();
    public PdfTextPage(PdfPage page) {
        if (page == null) {
            throw new System.NullReferenceException();
        }
        // The reference is added before the load, and ReleaseCoreLock releases it even when the
        // load returned zero, so each instance keeps the add and release balanced.
        PdfLibrary.AddReference2("PDFTextPage");
        this.page = page;
        handle = FPDFText_LoadPage(this.page.Handle);
        // A zero handle is not counted. The query methods would still pass that zero handle to the
        // native calls.
        if (handle != System.IntPtr.Zero) {
            lock (PdfLibrary.SyncRoot) {
                if (instanceCounts.ContainsKey(handle)) {
                    instanceCounts[handle] = instanceCounts[handle] + 1;
                } else {
                    instanceCounts[handle] = 1;
                }
            }
        }
    }
    ~PdfTextPage() {
        ReleaseCoreLock(false);
    }
    public System.IntPtr Handle {
        get {
            return handle;
        }
    }
    public PdfPage Page {
        get {
            return page;
        }
    }
    public int PageNumber {
        get {
            return page.PageIndex;
        }
    }
    public string CharAt(int index) {
        // The native call returns a UTF-32 code point. ConvertFromUtf32 turns it into one or two
        // UTF-16 chars and throws for surrogate or out-of-range values.
        return char.ConvertFromUtf32((int)FPDFText_GetUnicode(handle, index));
    }
    public double FontSizeAt(int index) {
        return FPDFText_GetFontSize(handle, index);
    }
    public int CountRectsInRange(int startIndex, int count) {
        return FPDFText_CountRects(handle, startIndex, count);
    }
    public int GetCharCount() {
        return FPDFText_CountChars(handle);
    }
    public UnityEngine.Rect GetCharLooseRect(int index) {
        double left, top, right, bottom;
        FPDFText_GetRect(handle, index, out left, out top, out right, out bottom);
        // Width and height are absolute differences, so the size comes out positive whichever of
        // top and bottom is larger. The position is taken straight from left and top.
        return new UnityEngine.Rect((float)left, (float)top, UnityEngine.Mathf.Abs((float)right - (float)left), UnityEngine.Mathf.Abs((float)bottom - (float)top));
    }
    public UnityEngine.Rect GetCharTightRect(int index) {
        double left, right, bottom, top;
        // The native call gives its outputs in the order left, right, bottom, top, which differs
        // from FPDFText_GetRect. For example, left 10, right 14, bottom 100 and top 112 give
        // Rect(10, 112, 4, 12).
        FPDFText_GetCharBox(handle, index, out left, out right, out bottom, out top);
        return new UnityEngine.Rect((float)left, (float)top, UnityEngine.Mathf.Abs((float)right - (float)left), UnityEngine.Mathf.Abs((float)bottom - (float)top));
    }
    public int GetCharIndexInArea(UnityEngine.Vector2 position, UnityEngine.Vector2 tolerance) {
        return FPDFText_GetCharIndexAtPos(handle, position.x, position.y, tolerance.x, tolerance.y);
    }
    public string GetBoundedTextWideB(float left, float top, float right, float bottom, int maxLength) {
        // The buffer has room for maxLength plus one UTF-16 units of two bytes each. For example,
        // maxLength 5 allocates 12 bytes and passes a limit of 6 units.
        byte[] buffer = new byte[(maxLength + 1) * 2];
        int n = FPDFText_GetBoundedText(handle, left, top, right, bottom, buffer, maxLength + 1);
        // n is taken as a count of UTF-16 units. Decoding n*2 bytes and trimming trailing nulls
        // removes any terminator the native call wrote.
        return System.Text.Encoding.Unicode.GetString(buffer, 0, n * 2).TrimEnd('\0');
    }
    public string GetTextRangeB(int startIndex, int count) {
        byte[] buffer = new byte[(count + 1) * 2];
        int n = FPDFText_GetText(handle, startIndex, count, buffer);
        // The code treats n as including a terminating unit and drops it. An n of 0 or 1 gives an
        // empty string. With count 3 and n 4, it decodes 6 bytes.
        return System.Text.Encoding.Unicode.GetString(buffer, 0, System.Math.Max(0, n - 1) * 2);
    }
    public System.Collections.Generic.IList<Link> SearchText(string text, PdfTextSearch.SearchFlags flags = PdfTextSearch.SearchFlags.NONE, int startIndex = 0) {
        // Null, empty or whitespace-only input returns an empty list without starting a native
        // search.
        if (text == null || string.IsNullOrEmpty(text.Trim())) {
            return new System.Collections.Generic.List<Link>();
        }
        // The search term is trimmed, then encoded as null-terminated UTF-16LE bytes.
        return SearchBytesAlt(System.Text.Encoding.Unicode.GetBytes(text.Trim() + "\0"), flags, startIndex);
    }
    public System.Collections.Generic.IList<Link> SearchBytesAlt(byte[] bytes, PdfTextSearch.SearchFlags flags = PdfTextSearch.SearchFlags.NONE, int startIndex = 0) {
        System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
        if (bytes == null) {
            return results;
        }
        // MatchesLazy is fully enumerated into the list before the using block disposes the
        // search.
        using (PdfTextSearch search = new PdfTextSearch(this, bytes, startIndex, flags)) {
            foreach (Link match in search.MatchesLazy()) {
                results.Add(match);
            }
        }
        return results;
    }
    public bool Equals(PdfTextPage other) {
        // A zero handle never compares equal, not even when both sides are the same instance.
        return other != null && handle != System.IntPtr.Zero && handle == other.handle;
    }
    public void Dispose() {
        ReleaseCoreLock(true);
        // Release runs first, and SuppressFinalize then stops the finalizer from repeating it. The
        // disposed flag also blocks a second release.
        System.GC.SuppressFinalize((object)this);
    }
    protected virtual void ReleaseCoreLock(bool disposing) {
        if (!disposed) {
            lock (PdfLibrary.SyncRoot) {
                if (handle != System.IntPtr.Zero) {
                    instanceCounts[handle] = instanceCounts[handle] - 1;
                    if (instanceCounts[handle] == 0) {
                        // When the page or document handle is already zero, the text handle is
                        // dropped from the map without a native close.
                        if (page.Handle != System.IntPtr.Zero && page.Document.Handle != System.IntPtr.Zero) {
                            FPDFText_ClosePage(handle);
                        }
                        instanceCounts.Remove(handle);
                        handle = System.IntPtr.Zero;
                    }
                }
            }
            // This runs once per instance, whether or not a handle was loaded or closed.
            PdfLibrary.ReleaseReference6("PDFTextPage");
            disposed = true;
        }
    }
}
