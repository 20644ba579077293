/*
 * Wraps a native PDFium document handle. The constructors copy the PDF bytes into a pinned array,
 * open them with FPDF_LoadMemDocument and record whether a handle came back, and each takes one
 * reference on PdfLibrary. Page sizes and counts are read from the native handle on every call,
 * and page, bookmark and lazily created PdfRenderer2 objects are built around this instance. The
 * many release methods share one pattern: under PdfLibrary.SyncRoot they close the handle, zero
 * it, drop a library reference and set disposed, so later calls do nothing. URL loading runs a
 * coroutine that waits for the library, downloads the bytes and fills a PanelModel promise.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using Paroxe.PdfRenderer.WebGL;

/**
 * Represents the entire PDF document.
 * Use this class to load a PDF document and access the <see cref="PdfPage"/>s.
 */
public class PdfDocument : IDisposable
{
    /// <summary>
    /// Set by whichever release method runs first. Every release method checks it, so the native
    /// close and the library reference release happen at most once per instance.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// PDFium document handle. It is IntPtr.Zero when loading failed, when the buffer was null, or
    /// after release. The page queries pass it to the native calls without checking it.
    /// </summary>
    private System.IntPtr nativePointer;
    /// <summary>
    /// After LoadDocument this holds the pinned copy, not the caller's array. The release methods
    /// do not clear it, so FileData keeps returning it. It stays null when the handle-wrapping
    /// constructor is used.
    /// </summary>
    private byte[] documentBuffer;
    /// <summary>
    /// True only when FPDF_LoadMemDocument returned a non-zero handle, or when the handle-wrapping
    /// constructor was used. No release method resets it, so IsLoaded can stay true after Handle
    /// has become zero.
    /// </summary>
    private bool validDocument;
    /// <summary>
    /// Created on first access by any bookmark accessor and then kept, so every accessor returns
    /// the same PdfRenderer2 object.
    /// </summary>
    private PdfRenderer2 renderer;


    // Returns the raw memory address corresponding to the loaded PDF document. Returns a null pointer if no document is loaded.
    public System.IntPtr Handle { get { return nativePointer; } }

    // Returns the PDF document data.
    public byte[] FileData { get { return documentBuffer; } }

    // Returns true if a PDF document was loaded (takes encryption into account).
    public bool IsLoaded { get { return validDocument; } }


    /**
     * <summary>
     * Loads a PDF document.
     * </summary>
     * 
     * <param name="filePath">
     * The full path of the PDF document.
     * </param>
     */
    public PdfDocument(string filePath)
        : this(filePath, string.Empty)
    {
    }

    /**
     * <summary>
     * Loads a PDF document from a memory buffer.
     * </summary>
     * 
     * <param name="buffer">
     * The memory buffer containing the PDF data.
     * </param>
     */
    public PdfDocument(byte[] buffer)
        : this(buffer, string.Empty)
    {
    }

    /**
     * <summary>
     * Loads a PDF document from a memory buffer.
     * </summary>
     * 
     * <param name="buffer">
     * The memory buffer containing the PDF data.
     * </param>
     * 
     * <param name="password">
     * The password used to decrypt the PDF. Pass string.Empty if the PDF is not encrypted.
     * </param>
     */
    public PdfDocument(byte[] buffer, string password)
    {
        // Every constructor takes exactly one library reference, either here or through chaining.
        // The first release call on the instance gives one back.
        PdfLibrary.AddReference2("PDFDocument");
        // A null buffer leaves the handle zero and IsLoaded false instead of throwing.
        LoadDocument(buffer, password);
    }

    /**
     * <summary>
     * Loads a PDF document.
     * </summary>
     * 
     * <param name="filePath">
     * The full path of the PDF document.
     * </param>
     * 
     * <param name="password">
     * The password used to decrypt the PDF. Pass string.Empty if the PDF is not encrypted.
     * </param>
     */
    public PdfDocument(string filePath, string password)
    {
        PdfLibrary.AddReference2("PDFDocument");
        // ReadAllBytes loads the whole file into memory, and LoadDocument then copies it again
        // into the pinned buffer, so two copies briefly exist.
        LoadDocument(System.IO.File.ReadAllBytes(filePath), password);
    }

    /**
     * <summary>
     * Wraps an already loaded native PDF document.
     * </summary>
     * 
     * <param name="nativePointer">
     * The native document handle.
     * </param>
     */
    public PdfDocument(System.IntPtr nativePointer)
    {
        PdfLibrary.AddReference2("PDFDocument");
        // The handle is taken as given. IsLoaded becomes true without any check, FileData stays
        // null, and every release method will close this handle with FPDF_CloseDocument, so this
        // instance owns it from here on.
        this.nativePointer = nativePointer;
        validDocument = true;
    }


    /// <summary>
    /// All eight bookmark accessors share this lazy pattern. The first call on any of them creates
    /// the PdfRenderer2, and later calls return that same object.
    /// </summary>
    public PdfRenderer2 CollectBookmarks() { if (renderer == null) { renderer = new PdfRenderer2(); } return renderer; }
    public PdfRenderer2 FetchBookmarks() { if (renderer == null) { renderer = new PdfRenderer2(); } return renderer; }
    public PdfRenderer2 GetBookmarkList() { if (renderer == null) { renderer = new PdfRenderer2(); } return renderer; }
    public PdfRenderer2 ReadBookmarks() { if (renderer == null) { renderer = new PdfRenderer2(); } return renderer; }
    public PdfRenderer2 LoadBookmarkCollection() { if (renderer == null) { renderer = new PdfRenderer2(); } return renderer; }
    public PdfRenderer2 GetBookmarkCollection() { if (renderer == null) { renderer = new PdfRenderer2(); } return renderer; }
    public PdfRenderer2 GetBookmarks() { if (renderer == null) { renderer = new PdfRenderer2(); } return renderer; }
    public PdfRenderer2 Bookmarks { get { if (renderer == null) { renderer = new PdfRenderer2(); } return renderer; } }


    /// <summary>
    /// These flag getters all return validDocument, the same value as IsLoaded, including after
    /// release.
    /// </summary>
    public bool GetLoadedFlag() { return validDocument; }
    public bool GetValidFlag() { return validDocument; }
    public bool GetSuccessFlag() { return validDocument; }
    public bool GetAvailableFlag() { return validDocument; }
    public bool GetOpenFlag() { return validDocument; }
    public bool GetHasDataFlag() { return validDocument; }
    public bool GetActiveFlag() { return validDocument; }
    public bool GetReadyFlag() { return validDocument; }
    /// <summary>
    /// These return the same array FileData exposes (the pinned copy, or null), not a fresh copy.
    /// </summary>
    public byte[] GetFileData() { return documentBuffer; }
    public byte[] GetDocumentBytes() { return documentBuffer; }
    public byte[] GetStoredBytes() { return documentBuffer; }
    public byte[] GetSourceBytes() { return documentBuffer; }
    public byte[] GetRawBytes() { return documentBuffer; }
    public byte[] GetPdfBytes() { return documentBuffer; }
    public byte[] GetInputBytes() { return documentBuffer; }
    /// <summary>
    /// These return the raw handle as stored, which is IntPtr.Zero after any release or after a
    /// failed load.
    /// </summary>
    public System.IntPtr GetRawHandle() { return nativePointer; }
    public System.IntPtr GetNativeHandle() { return nativePointer; }
    public System.IntPtr GetHandleValue() { return nativePointer; }
    public System.IntPtr GetNativeDocument() { return nativePointer; }
    public System.IntPtr GetPointer() { return nativePointer; }
    public System.IntPtr GetHandle() { return nativePointer; }
    public System.IntPtr GetDocumentHandle() { return nativePointer; }
    public System.IntPtr GetNativePointer() { return nativePointer; }
    public System.IntPtr GetDocumentPointer() { return nativePointer; }
    public System.IntPtr GetDocPointer() { return nativePointer; }

    /// <summary>
    /// Each size query calls FPDF_GetPageSizeByIndex every time, caches nothing and ignores its
    /// status return. PDFium reports sizes in points as doubles, and here they are narrowed to
    /// float, so an A4 page of 595.276 x 841.89 points becomes roughly (595.276f, 841.89f).
    /// </summary>
    public UnityEngine.Vector2 PageSizeAt(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 ReadPageSize(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 PageSizeOf(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 LookupPageSize(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 FetchPageSize(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 GetPageSizeForIndex(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 ComputePageSize(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 QueryPageSize(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 GetPageSizeAt(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 MeasurePageSize(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 PageDimensionsAt(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }
    public UnityEngine.Vector2 GetPageSize(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return new UnityEngine.Vector2((float)width, (float)height); }

    /// <summary>
    /// The int variants truncate toward zero rather than round, so a width of 612.9 points gives
    /// 612. Width and height versions are interleaved below, so check the final return before
    /// swapping one for another.
    /// </summary>
    public int MeasurePageWidth(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int PageWidthAt(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int GetPageWidth(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int ComputePageHeight(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int FetchPageWidth(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int GetPageWidthForIndex(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int LookupPageWidth(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int GetPageWidthAt(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int GetPageHeightForIndex(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int QueryPageWidth(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int PageHeightOf(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int FetchPageHeight(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int QueryPageHeight(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int MeasurePageHeight(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int ReadPageWidth(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    public int PageHeightAt(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int ReadPageHeight(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int LookupPageHeight(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int PageWidthOf(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)width; }
    /// <summary>
    /// The page count comes from FPDF_GetPageCount on the current handle at each call. Valid
    /// indices for the size and page methods run from 0 to this count minus one.
    /// </summary>
    public int FetchPageCount() { return FPDF_GetPageCount(nativePointer); }
    public int TotalPages() { return FPDF_GetPageCount(nativePointer); }
    public int GetPageHeight(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int GetPageHeightAt(int pageIndex) { double width, height; FPDF_GetPageSizeByIndex(nativePointer, pageIndex, out width, out height); return (int)height; }
    public int QueryPageCount() { return FPDF_GetPageCount(nativePointer); }
    public int ReadPageCount() { return FPDF_GetPageCount(nativePointer); }
    public int CountPages() { return FPDF_GetPageCount(nativePointer); }

    /// <summary>
    /// Each public close method routes to one release helper and then suppresses finalization, so
    /// the finalizer's Dispose8 call is skipped. Because of the disposed flag, only the first of
    /// these calls on an instance does any work.
    /// </summary>
    public void Close() { ReleaseNativeDocument(true); System.GC.SuppressFinalize(this); }
    public void ReleaseAllHandles() { ReleaseManagedResources(false); System.GC.SuppressFinalize(this); }
    public void ReleaseDocument() { ReleaseLockedHandle(true); System.GC.SuppressFinalize(this); }
    public void CloseFile() { ReleaseLocalCopy(true); System.GC.SuppressFinalize(this); }
    public void DisposeDocument() { ReleaseNativeDocument(true); System.GC.SuppressFinalize(this); }
    public void ReleaseHandle() { ReleaseAllResources(true); System.GC.SuppressFinalize(this); }
    /// <summary>
    /// This is the IDisposable entry point, so a using block over a PdfDocument ends here.
    /// </summary>
    public void Dispose() { Dispose8(true); System.GC.SuppressFinalize(this); }
    public void ShutDown() { ReleaseSavedState(true); System.GC.SuppressFinalize(this); }

    /// <summary>
    /// Each forwards this document and the index to a static opener on PdfPage and returns its
    /// PanelModel&lt;PdfPage&gt; unchanged. The openers differ from method to method, so two names
    /// here can reach different code.
    /// </summary>
    public PanelModel<PdfPage> OpenPageAsync(int pageIndex) { return PdfPage.OpenPageSequential(this, pageIndex); }
    public PanelModel<PdfPage> LoadPageAsync(int pageIndex) { return PdfPage.OpenPageExclusive(this, pageIndex); }
    public PanelModel<PdfPage> ReadPageAsync(int pageIndex) { return PdfPage.OpenPageFromIndex(this, pageIndex); }
    public PanelModel<PdfPage> AccessPageAsync(int pageIndex) { return PdfPage.OpenPageLinked(this, pageIndex); }
    public PanelModel<PdfPage> RetrievePageAsync(int pageIndex) { return PdfPage.OpenPageSequential(this, pageIndex); }
    public PanelModel<PdfPage> FetchPageAsync(int pageIndex) { return PdfPage.OpenPageBuffered(this, pageIndex); }
    public PanelModel<PdfPage> GetPageAsync(int pageIndex) { return PdfPage.OpenPageStrict(this, pageIndex); }

    /// <summary>
    /// Each call builds a new PdfPage for this document, so repeated calls with the same index give
    /// distinct objects.
    /// </summary>
    public PdfPage FetchPage(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage GetPageAt(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage AccessPage(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage RetrievePage(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage OpenPageAt(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage ReadPage(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage GetPageByIndex(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage PageAt(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage GetPage(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage OpenPage(int pageIndex) { return new PdfPage(this, pageIndex); }
    public PdfPage LoadPage(int pageIndex) { return new PdfPage(this, pageIndex); }

    /// <summary>
    /// The first-bookmark getters pass a null anchor to one of the bookmark methods below, which
    /// all build the same kind of PdfBookmark.
    /// </summary>
    public PdfBookmark LocateFirstBookmark() { return RetrieveBookmarkAt(null); }
    public PdfBookmark GetTopBookmark() { return GetBookmarkChild(null); }
    public PdfBookmark OpenFirstBookmark() { return ReadBookmarkAt(null); }
    public PdfBookmark GetRootBookmark() { return GetBookmarkChild(null); }
    public PdfBookmark FindFirstBookmark() { return FindBookmarkAt(null); }
    public PdfBookmark GetFirstBookmark() { return ReadBookmarkAt(null); }

    /// <summary>
    /// Each of these creates a new PdfBookmark tied to this document, with a null second argument
    /// and a zero native handle. Only the anchor varies with the caller.
    /// </summary>
    public PdfBookmark ReadBookmarkAt(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }
    public PdfBookmark GetBookmarkChild(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }
    public PdfBookmark FetchBookmarkAt(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }
    public PdfBookmark GetBookmarkAt(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }
    public PdfBookmark RetrieveBookmarkAt(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }
    public PdfBookmark LocateBookmarkAt(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }
    public PdfBookmark OpenBookmarkAt(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }
    public PdfBookmark LookupBookmarkAt(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }
    public PdfBookmark FindBookmarkAt(BookmarkAnchor anchor) { return new PdfBookmark(this, null, System.IntPtr.Zero, anchor); }

    /// <summary>
    /// CharSet.Ansi marshals the password as a narrow, null-terminated string. PDFium returns a
    /// null handle when the data is not a readable PDF or the password does not open it, and
    /// LoadDocument turns that into IsLoaded false.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_LoadMemDocument", CharSet = CharSet.Ansi)]
    private static extern System.IntPtr FPDF_LoadMemDocument(byte[] dataBuffer, int size, string password);


    /// <summary>
    /// Worked example: a 1024-byte buffer is copied into a new 1024-byte pinned array, that array
    /// and the length 1024 are passed to PDFium, and a zero return leaves IsLoaded false.
    /// </summary>
    private void LoadDocument(byte[] buffer, string password)
    {
        // For a null buffer, this assignment is what leaves documentBuffer null, since the branch
        // below never runs.
        documentBuffer = buffer;

        if (documentBuffer != null)
        {
            // PDFium reads from the memory passed to FPDF_LoadMemDocument for as long as the
            // document is open, so the data is kept in a pinned copy the GC never moves.
            documentBuffer = GC.AllocateArray<byte>(buffer.Length, true);
            buffer.CopyTo(documentBuffer, 0);
            nativePointer = FPDF_LoadMemDocument(documentBuffer, documentBuffer.Length, password);
            validDocument = nativePointer != System.IntPtr.Zero;
        }
        else
        {
            validDocument = false;
        }
    }

    /// <summary>
    /// This is the shape every release helper below shares. The disposed check comes first. The
    /// handle is closed and zeroed inside the SyncRoot lock, so the close never overlaps other code
    /// holding that lock. One library reference is released outside the lock. The helpers differ
    /// only in the PdfLibrary release method and argument. ReleaseDocument reaches this one.
    /// </summary>
    protected virtual void ReleaseLockedHandle(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                // The zero check skips the native close for documents that never loaded. The
                // reference release below still runs and balances the constructor's AddReference2.
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }

            PdfLibrary.ReleaseReference1("블랙박스 SD카드를 로드할 수 없습니다.");

            disposed = true;
        }
    }

    /// <summary>
    /// Runs only when no public close method was called, since those suppress finalization. It
    /// still takes SyncRoot and closes the handle, but on the finalizer thread.
    /// </summary>
    ~PdfDocument()
    {
        Dispose8(false);
    }

    /// <summary>
    /// These protected hooks each forward to one release helper. As with every release path, only
    /// the first one to run on an instance takes effect.
    /// </summary>
    protected virtual void ReleaseOnFinalize()
    {
        Dispose8(true);
    }

    protected virtual void ReleaseOnFinalizeNative()
    {
        ReleaseNativeDocument(false);
    }

    protected virtual void ReleaseOnFinalizeDocument()
    {
        ReleaseDocumentHandle(false);
    }

    protected virtual void ReleaseOnFinalizeManaged()
    {
        ReleaseManagedResources(false);
    }

    protected virtual void ReleaseOnFinalizeAll()
    {
        ReleaseAllResources(true);
    }

    protected virtual void ReleaseOnFinalizeLocal()
    {
        ReleaseLocalCopy(false);
    }


    /// <summary>
    /// Both Dispose and the finalizer use this helper, so a document left undisposed still has its
    /// handle closed and its reference released once it is collected.
    /// </summary>
    protected virtual void Dispose8(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }
            PdfLibrary.ReleaseReference6("PDFDocument");

            disposed = true;
        }
    }

    /// <summary>
    /// Follows the same close-once pattern as ReleaseLockedHandle, with its own PdfLibrary release
    /// call.
    /// </summary>
    protected virtual void ReleasePageResources(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }
            PdfLibrary.ReleaseReference1("Image1");

            disposed = true;
        }
    }

    /// <summary>
    /// Reached from CloseFile and ReleaseOnFinalizeLocal.
    /// </summary>
    protected virtual void ReleaseLocalCopy(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }
            PdfLibrary.ReleaseReference6("Label");

            disposed = true;
        }
    }

    /// <summary>
    /// Reached from Close, DisposeDocument and ReleaseOnFinalizeNative.
    /// </summary>
    protected virtual void ReleaseNativeDocument(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }

            PdfLibrary.ReleaseReference3("/BOOKMARK/");

            disposed = true;
        }
    }

    /// <summary>
    /// Reached from ReleaseOnFinalizeDocument.
    /// </summary>
    protected virtual void ReleaseDocumentHandle(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }

            PdfLibrary.ReleaseReference3("4000");

            disposed = true;
        }
    }

    /// <summary>
    /// Reached from ShutDown.
    /// </summary>
    protected virtual void ReleaseSavedState(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }
            PdfLibrary.ReleaseReference3("SaveVideoPath");

            disposed = true;
        }
    }

    /// <summary>
    /// Reached from ReleaseAllHandles and ReleaseOnFinalizeManaged.
    /// </summary>
    protected virtual void ReleaseManagedResources(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }
            PdfLibrary.ReleaseReference1("화요일");

            disposed = true;
        }
    }

    /// <summary>
    /// Reached from ReleaseHandle and ReleaseOnFinalizeAll.
    /// </summary>
    protected virtual void ReleaseAllResources(bool disposing)
    {
        if (!disposed)
        {
            System.Object syncRoot = PdfLibrary.SyncRoot;

            // wait to enter the critical section

            lock (syncRoot)
            {
                if (nativePointer != System.IntPtr.Zero) FPDF_CloseDocument(nativePointer);

                nativePointer = System.IntPtr.Zero;
            }
            PdfLibrary.ReleaseReference1("Panel");

            disposed = true;
        }
    }

    /// <summary>
    /// Frees the PDFium document. The code here calls it only under SyncRoot and only with a
    /// non-zero handle.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_CloseDocument")]
    private static extern void FPDF_CloseDocument(System.IntPtr document);

    /// <summary>
    /// Writes the width and height in points through the out doubles. Its int result is a status
    /// that the size methods here ignore.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_GetPageSizeByIndex")]
    private static extern int FPDF_GetPageSizeByIndex(System.IntPtr document, int pageIndex, out double width, out double height);

    [DllImport("pdfrenderer", EntryPoint = "FPDF_GetDocPermissions")]
    private static extern uint FPDF_GetDocPermissions(System.IntPtr document);

    [DllImport("pdfrenderer", EntryPoint = "FPDF_GetPageCount")]
    private static extern int FPDF_GetPageCount(System.IntPtr document);


    /// <summary>
    /// Coroutine body behind every URL loader. It resets library state, yields once per frame until
    /// PdfLibrary.Instance.Enabled is true, then downloads with WWW and yields until the request
    /// finishes.
    /// </summary>
    private static IEnumerator LoadDocumentRoutine(CoroutineTask task, CoroutineParams promise, object source)
    {
        PanelModel<PdfDocument> result = promise as PanelModel<PdfDocument>;
        PdfLibrary.Instance.ResetState4();

        while (!PdfLibrary.Instance.Enabled)
            yield return null;

        // A source that is not a string becomes a null URL here.
        string url = source as string;

        UnityEngine.WWW request = new UnityEngine.WWW(url);
        yield return request;

        // An empty error means the download finished. The bytes still go through the normal
        // constructor, so a reply that is not a valid PDF yields a completed promise whose
        // document has IsLoaded false.
        if (string.IsNullOrEmpty(request.error))
        {
            // The flags and Value are set before NotifyCompletion, so anything reacting to
            // completion already sees them.
            result.Active = true;
            result.Enabled = true;
            result.Locked = true;
            result.Value = new PdfDocument(request.bytes);
            task.NotifyCompletion(true, result.Value);
        }
        else
        {
            // On failure, Value is left unset and completion is reported as false with a null
            // document.
            result.Active = true;
            result.Enabled = false;
            task.NotifyCompletion(false, null);
        }
    }

    /// <summary>
    /// Returns the promise at once, before any download. All six URL loaders are identical and run
    /// LoadDocumentRoutine through PDFJS_Library, so the document appears only on later frames.
    /// </summary>
    public static PanelModel<PdfDocument> OpenFromUrlAsync(string url)
    {
        PanelModel<PdfDocument> promise = new PanelModel<PdfDocument>();
        PDFJS_Library library = PDFJS_Library.Instance;
        // StartRoutine runs on the prepared coroutine right away, so the promise returned below is
        // the same object the routine fills in.
        library.PreparePromiseCoroutine(LoadDocumentRoutine, promise, url).StartRoutine();

        return promise;
    }

    public static PanelModel<PdfDocument> LoadFromUrl(string url)
    {
        PanelModel<PdfDocument> promise = new PanelModel<PdfDocument>();
        PDFJS_Library library = PDFJS_Library.Instance;
        library.PreparePromiseCoroutine(LoadDocumentRoutine, promise, url).StartRoutine();

        return promise;
    }

    public static PanelModel<PdfDocument> LoadFromUrlAsync(string url)
    {
        PanelModel<PdfDocument> promise = new PanelModel<PdfDocument>();
        PDFJS_Library library = PDFJS_Library.Instance;
        library.PreparePromiseCoroutine(LoadDocumentRoutine, promise, url).StartRoutine();

        return promise;
    }

    public static PanelModel<PdfDocument> OpenFromUrl(string url)
    {
        PanelModel<PdfDocument> promise = new PanelModel<PdfDocument>();
        PDFJS_Library library = PDFJS_Library.Instance;
        library.PreparePromiseCoroutine(LoadDocumentRoutine, promise, url).StartRoutine();

        return promise;
    }

    public static PanelModel<PdfDocument> FetchFromUrl(string url)
    {
        PanelModel<PdfDocument> promise = new PanelModel<PdfDocument>();
        PDFJS_Library library = PDFJS_Library.Instance;
        library.PreparePromiseCoroutine(LoadDocumentRoutine, promise, url).StartRoutine();

        return promise;
    }

    public static PanelModel<PdfDocument> FetchFromUrlAsync(string url)
    {
        PanelModel<PdfDocument> promise = new PanelModel<PdfDocument>();
        PDFJS_Library library = PDFJS_Library.Instance;
        library.PreparePromiseCoroutine(LoadDocumentRoutine, promise, url).StartRoutine();

        return promise;
    }

    /// <summary>
    /// The byte factories parse synchronously through the byte[] constructor before returning. The
    /// Active, Enabled and Locked values are fixed per method and do not depend on whether the
    /// document loaded, so check Value.IsLoaded.
    /// </summary>
    public static PanelModel<PdfDocument> CreateFailedFromBytes(byte[] buffer)
    {
        return new PanelModel<PdfDocument>
        {
            Active = false,
            Enabled = true,
            Locked = false,
            Value = new PdfDocument(buffer)
        };
    }

    /// <summary>
    /// These are the same flag values LoadDocumentRoutine sets after a successful download.
    /// </summary>
    public static PanelModel<PdfDocument> CreateFromBytesFlagged(byte[] buffer)
    {
        return new PanelModel<PdfDocument>
        {
            Active = true, Enabled = true, Locked = true,
            Value = new PdfDocument(buffer)
        };
    }

    public static PanelModel<PdfDocument> OpenFromBytesDeferred(byte[] buffer)
    {
        return new PanelModel<PdfDocument>
        {
            Active = false,
            Enabled = false,
            Locked = true,
            Value = new PdfDocument(buffer)
        };
    }

    public static PanelModel<PdfDocument> CreateFromBytesWithError(byte[] buffer)
    {
        return new PanelModel<PdfDocument>
        {
            Active = true,
            Enabled = true,
            Locked = false,
            Value = new PdfDocument(buffer)
        };
    }

    /// <summary>
    /// OpenFromBytes and CreateFromBytes set identical flags and produce equivalent results.
    /// </summary>
    public static PanelModel<PdfDocument> OpenFromBytes(byte[] buffer)
    {
        return new PanelModel<PdfDocument>
        {
            Active = false,
            Enabled = false,
            Locked = false,
            Value = new PdfDocument(buffer)
        };
    }

    public static PanelModel<PdfDocument> CreateFromBytes(byte[] buffer)
    {
        return new PanelModel<PdfDocument>
        {
            Active = false,
            Enabled = false,
            Locked = false,
            Value = new PdfDocument(buffer)
        };
    }

    public static PanelModel<PdfDocument> CreateFromBytesCached(byte[] buffer)
    {
        return new PanelModel<PdfDocument>
        {
            Active = true,
            Enabled = false,
            Locked = true,
            Value = new PdfDocument(buffer)
        };
    }

    public static PanelModel<PdfDocument> CreateFromBytesQueued(byte[] buffer)
    {
        return new PanelModel<PdfDocument>
        {
            Active = false,
            Enabled = true,
            Locked = true,
            Value = new PdfDocument(buffer)
        };
    }
}
