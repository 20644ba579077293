/*
 * Wraps one page of a PDF document loaded through PDFium API functions in the native pdfrenderer
 * library, and maps coordinates between page space and a rendered image. The constructor loads the
 * native page and counts its handle in the shared table. Every release path decrements that count
 * under PdfLibrary.SyncRoot, and closes the native page only when the count reaches zero and the
 * owning document still has a handle. The point-mapping methods first rescale a point by the
 * render aspect ratio, then call FPDF_PageToDevice or FPDF_DeviceToPage over a square of side
 * renderSize.y. The rect methods are built from those point methods. Link lookups, text-page
 * creation and size queries all work from the held handle, index and document.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Each instance holds one counted share of a native page pointer. IEquatable compares pages by
/// that pointer, not by document or index.
/// </summary>
public class PdfPage : IDisposable, IEquatable<PdfPage>
{
    /// <summary>
    /// FPDF_LoadPage returns a null pointer when the page cannot be loaded. The constructor accepts
    /// that result and keeps a zero handle, which the release bodies then skip.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_LoadPage")]
    static extern IntPtr FPDF_LoadPage(IntPtr document, int pageIndex);

    /// <summary>
    /// In PDFium the four ints give the display rectangle (start corner and size in device pixels),
    /// and rotate takes 0 to 3 as in PageRotation. The results come back as whole pixels.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_PageToDevice")]
    static extern void FPDF_PageToDevice(IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, double pageX, double pageY, out int deviceX, out int deviceY);

    /// <summary>
    /// Called only from the release bodies, after the shared count for the handle has dropped to
    /// zero.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_ClosePage")]
    static extern void FPDF_ClosePage(IntPtr page);

    /// <summary>
    /// Returns a null pointer when no link annotation covers the page point. The link lookups below
    /// turn that into a null PdfLink.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDFLink_GetLinkAtPoint")]
    static extern IntPtr FPDFLink_GetLinkAtPoint(IntPtr page, double x, double y);

    /// <summary>
    /// The reverse of FPDF_PageToDevice: device pixels go in and page-space doubles come out, for
    /// the same rectangle and rotation.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_DeviceToPage")]
    static extern void FPDF_DeviceToPage(IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int deviceX, int deviceY, out double pageX, out double pageY);

    /// <summary>
    /// This table is shared by all pages and keyed by native page handle. Release paths change it
    /// under PdfLibrary.SyncRoot. The constructor adds to it under the same lock.
    /// </summary>
    private static Dictionary<IntPtr, int> handleRefCounts = new Dictionary<IntPtr, int>();

    /// <summary>
    /// Values are cast straight to the native rotate argument, so they must stay 0 to 3 in this
    /// order.
    /// </summary>
    public enum PageRotation
    {
        Normal   = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3
    }
    //############ Private Fields ################
    bool disposed = false;
    /// <summary>
    /// Becomes IntPtr.Zero when the native load fails, or when this object releases the last
    /// counted share of the pointer. Otherwise it is never reassigned.
    /// </summary>
    IntPtr pageHandle = IntPtr.Zero;
    /// <summary>
    /// Release checks this document's handle before closing the page, and the size queries ask it
    /// for the page size by index.
    /// </summary>
    PdfDocument pageDocument;
    int pageIndex;

    //############ Public Accessors ################
    public IntPtr Handle
    {
        // Returns the live pointer, so callers can see IntPtr.Zero after a failed load or after
        // the final release.
        get { return pageHandle; }
    }
    public PdfDocument Document
    {
        get { return pageDocument; }
    }
    public int PageIndex
    {
        get { return pageIndex; }
    }

    //############ Constructors ################
    public PdfPage(PdfDocument document, int index)
    {
        // A null document raises NullReferenceException and a negative index raises
        // ArgumentOutOfRangeException, both before the library reference is taken. An index past
        // the last page is left to the native load.
        if (document == null)
            throw new System.NullReferenceException();
        if (index < 0)
            throw new System.ArgumentOutOfRangeException();
        // Taken before the native load, so it happens even if the load then fails. Each release
        // body calls a PdfLibrary.ReleaseReference method once, guarded by the disposed flag.
        PdfLibrary.AddReference2("PDFPage");

        pageDocument = document;
        pageIndex = index;
        // A failed load gives IntPtr.Zero. The object is still built and keeps its document and
        // index, but it holds no page.
        pageHandle = PdfPage.FPDF_LoadPage(document.Handle, pageIndex);
        // Only a real pointer is counted. A zero handle never enters the table, and the release
        // bodies skip the table for it.
        if(pageHandle != IntPtr.Zero)
        {
            // Example: if two PdfPage objects get the same pointer, its entry goes to 1 and then
            // 2. The native page then stays open until both objects have released it.
            lock (PdfLibrary.SyncRoot)
            {
                if (PdfPage.handleRefCounts.ContainsKey(pageHandle))
                    PdfPage.handleRefCounts[pageHandle]++;
                else
                    PdfPage.handleRefCounts[pageHandle] = 1;
            }
        }

    }

    //############ Factories ################
    public static PanelModel<PdfPage> OpenPage(PdfDocument document, int index)
    {
        // Each factory wraps a page supplied by the document in a PanelModel. The factories differ
        // only in which PdfDocument method supplies the page and in the Active, Enabled and Locked
        // flags. Here FetchPage supplies the page and all three flags are set.
        return new PanelModel<PdfPage> { Active = true, Enabled = true, Locked = true, Value = document.FetchPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageFromIndex(PdfDocument document, int index)
    {
        // Uses ReadPage and leaves the model unlocked.
        return new PanelModel<PdfPage> { Active = true, Enabled = true, Locked = false, Value = document.ReadPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageSequential(PdfDocument document, int index)
    {
        return new PanelModel<PdfPage> { Active = true, Enabled = true, Locked = true, Value = document.OpenPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageStrict(PdfDocument document, int index)
    {
        // Uses FetchPage like OpenPage, but the model starts inactive and unlocked.
        return new PanelModel<PdfPage> { Active = false, Enabled = true, Locked = false, Value = document.FetchPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageRaw(PdfDocument document, int index)
    {
        // AccessPage supplies the page; the model is active and locked but not enabled.
        return new PanelModel<PdfPage> { Active = true, Enabled = false, Locked = true, Value = document.AccessPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageLinked(PdfDocument document, int index)
    {
        return new PanelModel<PdfPage> { Active = true, Enabled = true, Locked = false, Value = document.GetPageAt(index) };
    }
    public static PanelModel<PdfPage> OpenPageShared(PdfDocument document, int index)
    {
        // Also uses AccessPage, with all three flags cleared.
        return new PanelModel<PdfPage> { Active = false, Enabled = false, Locked = false, Value = document.AccessPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageTracked(PdfDocument document, int index)
    {
        // GetPageAt supplies the page here and in OpenPageLinked. This one leaves only Locked set.
        return new PanelModel<PdfPage> { Active = false, Enabled = false, Locked = true, Value = document.GetPageAt(index) };
    }
    public static PanelModel<PdfPage> OpenPageCached(PdfDocument document, int index)
    {
        // OpenPageCached, OpenPageBuffered and OpenPageSequential all use the document's OpenPage.
        // Only the flags differ, and Buffered matches Sequential exactly.
        return new PanelModel<PdfPage> { Active = false, Enabled = true, Locked = true, Value = document.OpenPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageBuffered(PdfDocument document, int index)
    {
        return new PanelModel<PdfPage> { Active = true, Enabled = true, Locked = true, Value = document.OpenPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageDeferred(PdfDocument document, int index)
    {
        // The only factory that goes through LoadPage.
        return new PanelModel<PdfPage> { Active = false, Enabled = false, Locked = true, Value = document.LoadPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageExclusive(PdfDocument document, int index)
    {
        return new PanelModel<PdfPage> { Active = true, Enabled = false, Locked = false, Value = document.FetchPage(index) };
    }
    public static PanelModel<PdfPage> OpenPageScoped(PdfDocument document, int index)
    {
        return new PanelModel<PdfPage> { Active = true, Enabled = true, Locked = false, Value = document.FetchPage(index) };
    }

    //############# Public Vector Mapping Functions ###############
    #region Vector Mapping Functions

    #region NormalizedPage To Screen
    public Vector2 PointToDeviceCorner(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        // The step above divided x by the height-to-width ratio. The native call then maps over a
        // square of side renderSize.y that starts at (1,1). Example: pagePoint (0.5, 0.25) with
        // renderSize (200, 100) gives ratio 0.5, so x becomes 1.0 and y stays 0.25, and both go
        // out with sizeX = sizeY = 100. The int cast truncates, so a height of 99.7 becomes 99.
        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 1, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// Passes exactly the same arguments as PointToDeviceCorner and PointToDeviceFlat, so all three
    /// return the same result for the same input.
    /// </summary>
    public Vector2 PointToDeviceBase(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 1, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// With renderSize.x zero and renderSize.y positive, the float ratio is infinite and a finite x
    /// collapses to 0 instead of throwing. A zero renderSize.y gives a zero-size rectangle.
    /// </summary>
    public Vector2 PointToDeviceFlat(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 1, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// Differs from PointToDeviceCorner only in the start (0,1) and the Rotate90 argument.
    /// PointToDeviceInset passes the same values.
    /// </summary>
    public Vector2 PointToDeviceFlipped(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 0, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Rotate90, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// Start (1,0) with no rotation. PointFromDeviceBase passes the same start and rotation in the
    /// other direction.
    /// </summary>
    public Vector2 PointToDeviceSwapped(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 1, 0, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// Keeps the (1,1) start of PointToDeviceCorner but asks for Rotate90. RectToDeviceCorner uses
    /// it for its second point.
    /// </summary>
    public Vector2 PointToDeviceFull(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 1, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Rotate90, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// Start (0,1) with no rotation. RectToDeviceRaised uses it for its second point.
    /// </summary>
    public Vector2 PointToDeviceRaised(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 0, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// With start (0,0) the result carries no start offset, unlike the (1,1) variants. Several rect
    /// methods use it for one or both corners.
    /// </summary>
    public Vector2 PointToDeviceOrigin(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 0, 0, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// Same start and rotation as PointToDeviceFlipped, so both give the same result.
    /// </summary>
    public Vector2 PointToDeviceInset(Vector2 pagePoint, Vector2 renderSize)
    {
        // Adjust to the aspect ratio of the rendering
        pagePoint = ( pagePoint.x / (renderSize.y / renderSize.x) ) * Vector2.right + ( pagePoint.y ) * Vector2.up;

        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, 0, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Rotate90, pagePoint.x, pagePoint.y, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    /// <summary>
    /// Unlike the Point variants, the caller supplies the whole rectangle and rotation, and no
    /// aspect adjustment is made. The page coordinates are ints widened to double, so fractional
    /// page positions cannot be passed in. All seven PageToDevice methods make this same call.
    /// </summary>
    public Vector2 PageToDeviceScaled(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int pageX, int pageY)
    {
        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, pageX, pageY, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }
    public Vector2 PageToDeviceBounded(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int pageX, int pageY)
    {
        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, pageX, pageY, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }
    public Vector2 PageToDeviceFlipped(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int pageX, int pageY)
    {
        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, pageX, pageY, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }
    public Vector2 PageToDeviceClipped(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int pageX, int pageY)
    {
        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, pageX, pageY, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }
    public Vector2 PageToDeviceRotated(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int pageX, int pageY)
    {
        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, pageX, pageY, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }
    public Vector2 PageToDeviceOffset(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int pageX, int pageY)
    {
        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, pageX, pageY, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }
    public Vector2 PageToDevice(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int pageX, int pageY)
    {
        int deviceX, deviceY;
        PdfPage.FPDF_PageToDevice(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, pageX, pageY, out deviceX, out deviceY);
        return new Vector2((float)deviceX, (float)deviceY);
    }

    #endregion
    #region Screen to NormalizedPage
    /// <summary>
    /// Reverses the aspect step of the PointToDevice methods by multiplying x by height/width, then
    /// truncates both parts to int for the native call. Example: devicePoint (150.8, 40.3) with
    /// renderSize (200, 100) gives x = 75.4, which is sent as 75, and y is sent as 40. This method
    /// uses start (0,1) with Rotate90.
    /// </summary>
    public Vector2 PointFromDevice(Vector2 devicePoint, Vector2 renderSize)
    {
        devicePoint = ( devicePoint.x ) * (renderSize.y / renderSize.x) * Vector2.right + ( devicePoint.y) * Vector2.up;
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, 0, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Rotate90, (int)devicePoint.x, (int)devicePoint.y, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    /// <summary>
    /// Passes the same arguments as PointFromDeviceFull: start (0,0) with Rotate90.
    /// </summary>
    public Vector2 PointFromDeviceFlipped(Vector2 devicePoint, Vector2 renderSize)
    {
        devicePoint = ( devicePoint.x ) * (renderSize.y / renderSize.x) * Vector2.right + ( devicePoint.y) * Vector2.up;
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, 0, 0, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Rotate90, (int)devicePoint.x, (int)devicePoint.y, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 PointFromDeviceFull(Vector2 devicePoint, Vector2 renderSize)
    {
        devicePoint = ( devicePoint.x ) * (renderSize.y / renderSize.x) * Vector2.right + ( devicePoint.y) * Vector2.up;
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, 0, 0, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Rotate90, (int)devicePoint.x, (int)devicePoint.y, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    /// <summary>
    /// Start (1,0) with Rotate90. The next method keeps this start but drops the rotation.
    /// </summary>
    public Vector2 PointFromDeviceCorner(Vector2 devicePoint, Vector2 renderSize)
    {
        devicePoint = ( devicePoint.x) * (renderSize.y / renderSize.x) * Vector2.right + ( devicePoint.y) * Vector2.up;
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, 1, 0, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Rotate90, (int)devicePoint.x, (int)devicePoint.y, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    /// <summary>
    /// Start (1,0) with no rotation, the same values PointToDeviceSwapped sends in the other
    /// direction.
    /// </summary>
    public Vector2 PointFromDeviceBase(Vector2 devicePoint, Vector2 renderSize)
    {
        devicePoint = ( devicePoint.x) * (renderSize.y / renderSize.x) * Vector2.right + ( devicePoint.y) * Vector2.up;
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, 1, 0, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, (int)devicePoint.x, (int)devicePoint.y, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    /// <summary>
    /// Start (1,1) with no rotation, matching PointToDeviceCorner, PointToDeviceBase and
    /// PointToDeviceFlat.
    /// </summary>
    public Vector2 PointFromDeviceSwapped(Vector2 devicePoint, Vector2 renderSize)
    {
        devicePoint = ( devicePoint.x) * (renderSize.y / renderSize.x) * Vector2.right + ( devicePoint.y) * Vector2.up;
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, 1, 1, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, (int)devicePoint.x, (int)devicePoint.y, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    /// <summary>
    /// Start (0,0) with no rotation, matching PointToDeviceOrigin.
    /// </summary>
    public Vector2 PointFromDeviceInset(Vector2 devicePoint, Vector2 renderSize)
    {
        devicePoint = ( devicePoint.x) * (renderSize.y / renderSize.x) * Vector2.right + ( devicePoint.y) * Vector2.up;
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, 0, 0, (int)renderSize.y, (int)renderSize.y, (int)PageRotation.Normal, (int)devicePoint.x, (int)devicePoint.y, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }

    /// <summary>
    /// The caller supplies the rectangle, rotation and device pixels, which are passed on
    /// unchanged, and the double results are narrowed to float. Every DeviceToPage method in this
    /// class, including the later Bounded to Mapped group, makes this same call.
    /// </summary>
    public Vector2 DeviceToPageCentered(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPage(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageRotated(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageAligned(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageFitted(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    #endregion
    #region Rect Mapping
    /// <summary>
    /// The second point keeps max.x but uses y = min.y - (max.y - min.y), one rect height below
    /// min.y. Example: min (0.2, 0.6) and max (0.4, 0.8) give height 0.2, so the second point is
    /// (0.4, 0.4). PointToDeviceOrigin maps min and PointToDeviceRaised maps the second point.
    /// </summary>
    public Rect RectToDeviceRaised(Rect pageRect, Vector2 renderSize)
    {
        Vector2 _min = PointToDeviceOrigin(pageRect.min, renderSize);
        Vector2 _max = PointToDeviceRaised(new Vector2(pageRect.max.x, (pageRect.min-(pageRect.max-pageRect.min)).y), renderSize);
        // Setting min and then max on a default Rect leaves width = _max.x - _min.x and height =
        // _max.y - _min.y. No reordering is done, so either size can come out negative.
        return new Rect{min = _min, max = _max};
    }

    /// <summary>
    /// Maps min with start (0,0) and the second point with start (1,1), both without rotation.
    /// </summary>
    public Rect RectToDevice(Rect pageRect, Vector2 renderSize)
    {
        Vector2 _min = PointToDeviceOrigin(pageRect.min, renderSize);
        Vector2 _max = PointToDeviceCorner(new Vector2(pageRect.max.x, (pageRect.min-(pageRect.max-pageRect.min)).y), renderSize);
        return new Rect{min = _min, max = _max};
    }

    /// <summary>
    /// PointToDeviceFlat, PointToDeviceBase and PointToDeviceCorner pass identical arguments. So
    /// this method, RectToDeviceSwapped and RectToDeviceBase all return the same rect.
    /// </summary>
    public Rect RectToDeviceInset(Rect pageRect, Vector2 renderSize)
    {
        Vector2 _min = PointToDeviceFlat(pageRect.min, renderSize);
        Vector2 _max = PointToDeviceFlat(new Vector2(pageRect.max.x, (pageRect.min-(pageRect.max-pageRect.min)).y), renderSize);
        return new Rect{min = _min, max = _max};
    }

    public Rect RectToDeviceSwapped(Rect pageRect, Vector2 renderSize)
    {
        Vector2 _min = PointToDeviceBase(pageRect.min, renderSize);
        Vector2 _max = PointToDeviceFlat(new Vector2(pageRect.max.x, (pageRect.min-(pageRect.max-pageRect.min)).y), renderSize);
        return new Rect{min = _min, max = _max};
    }

    /// <summary>
    /// Maps min with start (1,1) and the second point with start (0,0), the opposite pairing to
    /// RectToDevice.
    /// </summary>
    public Rect RectToDeviceFull(Rect pageRect, Vector2 renderSize)
    {
        Vector2 _min = PointToDeviceBase(pageRect.min, renderSize);
        Vector2 _max = PointToDeviceOrigin(new Vector2(pageRect.max.x, (pageRect.min-(pageRect.max-pageRect.min)).y), renderSize);
        return new Rect{min = _min, max = _max};
    }

    /// <summary>
    /// Only this rect method mixes rotations: no rotation for min, Rotate90 for the second point.
    /// </summary>
    public Rect RectToDeviceCorner(Rect pageRect, Vector2 renderSize)
    {
        Vector2 _min = PointToDeviceFlat(pageRect.min, renderSize);
        Vector2 _max = PointToDeviceFull(new Vector2(pageRect.max.x, (pageRect.min-(pageRect.max-pageRect.min)).y), renderSize);
        return new Rect{min = _min, max = _max};
    }

    /// <summary>
    /// Maps both points with start (0,0) and no rotation, so neither corner carries a start offset.
    /// </summary>
    public Rect RectToDeviceOrigin(Rect pageRect, Vector2 renderSize)
    {
        Vector2 _min = PointToDeviceOrigin(pageRect.min, renderSize);
        Vector2 _max = PointToDeviceOrigin(new Vector2(pageRect.max.x, (pageRect.min-(pageRect.max-pageRect.min)).y), renderSize);
        return new Rect{min = _min, max = _max};
    }

    public Rect RectToDeviceBase(Rect pageRect, Vector2 renderSize)
    {
        Vector2 _min = PointToDeviceCorner(pageRect.min, renderSize);
        Vector2 _max = PointToDeviceFlat(new Vector2(pageRect.max.x, (pageRect.min-(pageRect.max-pageRect.min)).y), renderSize);
        return new Rect{min = _min, max = _max};
    }
    #endregion
    #endregion
    //############ Public Functions ###############
    public Vector2 GetPageSizeNative(float scale = 1.0f)
    {
        // Each size method asks the document for this page's size by index and multiplies both
        // parts by scale. Example: a size of (300, 400) at scale 2 gives (600, 800). The methods
        // differ only in which PdfDocument method they call.
        return pageDocument.PageSizeOf(pageIndex) * scale;
    }
    public Vector2 GetPageSizeAtScale(float scale = 1.0f)
    {
        return pageDocument.MeasurePageSize(pageIndex) * scale;
    }
    public Vector2 GetPageSizeCached(float scale = 1.0f)
    {
        return pageDocument.PageSizeAt(pageIndex) * scale;
    }
    public Vector2 GetPageSizeRaw(float scale = 1.0f)
    {
        return pageDocument.GetPageSizeForIndex(pageIndex) * scale;
    }
    public Vector2 GetPageSizeDisplay(float scale = 1.0f)
    {
        return pageDocument.PageDimensionsAt(pageIndex) * scale;
    }
    public Vector2 GetPageSize(float scale = 1.0f)
    {
        return pageDocument.ComputePageSize(pageIndex) * scale;
    }

    public Vector2 DeviceToPageBounded(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageSnapped(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageScaled(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageFlipped(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageOffset(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageClipped(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }
    public Vector2 DeviceToPageMapped(int startX, int startY, int sizeX, int sizeY, PageRotation rotation, int deviceX, int deviceY)
    {
        double pageX, pageY;
        PdfPage.FPDF_DeviceToPage(pageHandle, startX, startY, sizeX, sizeY, (int)rotation, deviceX, deviceY, out pageX, out pageY);
        return new Vector2((float)pageX, (float)pageY);
    }

    /// <summary>
    /// Every call builds a new PdfTextPage for this page and nothing is cached, so repeated calls
    /// give separate objects. All eight text-page methods make this same constructor call.
    /// </summary>
    public PdfTextPage GetTextPage()
    {
        return new PdfTextPage(this);
    }
    public PdfTextPage ObtainTextPage()
    {
        return new PdfTextPage(this);
    }
    public PdfTextPage RetrieveTextPage()
    {
        return new PdfTextPage(this);
    }
    public PdfTextPage ReadTextPage()
    {
        return new PdfTextPage(this);
    }
    public PdfTextPage FetchTextPage()
    {
        return new PdfTextPage(this);
    }
    public PdfTextPage LoadTextPage()
    {
        return new PdfTextPage(this);
    }
    public PdfTextPage QueryTextPage()
    {
        return new PdfTextPage(this);
    }
    public PdfTextPage OpenTextPage()
    {
        return new PdfTextPage(this);
    }

    /// <summary>
    /// The float parts of the Vector2 are widened to double, so precision is that of float. A null
    /// native result gives null. Otherwise a new PdfLink wrapping this page and the handle is built
    /// on every call, so two hits on the same link give two distinct objects.
    /// </summary>
    public PdfLink FindLinkAt(Vector2 pagePoint)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pagePoint.x, pagePoint.y);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }
    /// <summary>
    /// The double overloads pass page coordinates to the native lookup unchanged. ProbeLink,
    /// ProbeLinkXY, TestLink, TestLinkXY, FindLinkAtCoords and FindLinkNearXY are identical to this
    /// one.
    /// </summary>
    public PdfLink FindLinkAtXY(double pageX, double pageY)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pageX, pageY);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink LocateLink(Vector2 pagePoint)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pagePoint.x, pagePoint.y);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink FindLinkAtCoords(double pageX, double pageY)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pageX, pageY);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink FindLinkNearXY(double pageX, double pageY)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pageX, pageY);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink PickLinkNear(Vector2 pagePoint)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pagePoint.x, pagePoint.y);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    /// <summary>
    /// The name suggests a proximity search, but it makes the same exact-point lookup as
    /// FindLinkAt, as do PickLink, PickLinkNear, LocateLink and FindLinkAtPoint.
    /// </summary>
    public PdfLink FindLinkNear(Vector2 pagePoint)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pagePoint.x, pagePoint.y);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink PickLink(Vector2 pagePoint)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pagePoint.x, pagePoint.y);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink ProbeLink(double pageX, double pageY)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pageX, pageY);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink ProbeLinkXY(double pageX, double pageY)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pageX, pageY);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink FindLinkAtPoint(Vector2 pagePoint)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pagePoint.x, pagePoint.y);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink TestLinkXY(double pageX, double pageY)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pageX, pageY);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    public PdfLink TestLink(double pageX, double pageY)
    {
        IntPtr linkHandle = PdfPage.FPDFLink_GetLinkAtPoint(pageHandle, pageX, pageY);
        if (linkHandle != IntPtr.Zero)
            return new PdfLink(this, linkHandle);
        return null;
    }

    /// <summary>
    /// Returns true only when this page holds a real handle and the other page holds the same
    /// pointer, so two pages that both failed to load are not the same. A null other throws,
    /// because its field is read directly. IsSameHandle applies the same rule.
    /// </summary>
    public bool IsSamePage(PdfPage other)
    {
        return ( pageHandle != IntPtr.Zero && pageHandle == other.pageHandle );
    }

    public bool IsSameHandle(PdfPage other)
    {
        return ( pageHandle != IntPtr.Zero && pageHandle == other.pageHandle );
    }

    /// <summary>
    /// Looser than IsSamePage: a zero handle on this page makes it compatible with any page.
    /// Example: this zero and other non-zero gives true, while two different non-zero pointers give
    /// false. The other IsCompatible methods apply the same rule.
    /// </summary>
    public bool IsCompatibleWithDocument(PdfPage other)
    {
        return ( pageHandle == IntPtr.Zero || pageHandle == other.pageHandle );
    }

    public bool IsCompatibleWithPage(PdfPage other)
    {
        return ( pageHandle == IntPtr.Zero || pageHandle == other.pageHandle );
    }

    public bool IsCompatibleWith(PdfPage other)
    {
        return ( pageHandle == IntPtr.Zero || pageHandle == other.pageHandle);
    }
    /// <summary>
    /// Same rule as IsSamePage. Two pages for the same index with different pointers are unequal.
    /// </summary>
    public bool Equals(PdfPage other)
    {
        return (pageHandle != IntPtr.Zero && pageHandle == other.pageHandle);
    }

    //############ Public Accessors ################
    public int PageOrdinal()
    {
        // This method and the accessors that follow all return one of the three fields unchanged.
        // PageOrdinal and PageSlot return the same page index as the others.
        return pageIndex;
    }
    public PdfDocument ReadDocument()
    {
        return pageDocument;
    }

    public int ReadPageIndex()
    {
        return pageIndex;
    }
    public int GetPageIndex()
    {
        return pageIndex;
    }
    public int CurrentPageIndex()
    {
        return pageIndex;
    }
    public PdfDocument FetchDocument()
    {
        return pageDocument;
    }

    public int QueryPageIndex()
    {
        return pageIndex;
    }
    public PdfDocument ObtainDocument()
    {
        return pageDocument;
    }

    public PdfDocument GetDocument()
    {
        return pageDocument;
    }

    public int ObtainPageIndex()
    {
        return pageIndex;
    }
    public PdfDocument QueryDocument()
    {
        return pageDocument;
    }

    public int FetchPageIndex()
    {
        return pageIndex;
    }
    public PdfDocument RetrieveDocument()
    {
        return pageDocument;
    }

    public int PageSlot()
    {
        return pageIndex;
    }
    /// <summary>
    /// Each handle accessor returns the stored pointer value and opens no new native page. After
    /// this object's final release the value is IntPtr.Zero.
    /// </summary>
    public IntPtr PageHandlePointer()
    {
        return pageHandle;
    }

    public IntPtr QueryPageHandle()
    {
        return pageHandle;
    }

    public int RetrievePageIndex()
    {
        return pageIndex;
    }
    public IntPtr NativePageHandle()
    {
        return pageHandle;
    }

    public IntPtr CurrentPageHandle()
    {
        return pageHandle;
    }

    public IntPtr PageHandleRef()
    {
        return pageHandle;
    }

    public int PageIndexValue()
    {
        return pageIndex;
    }
    public IntPtr PageNativeHandle()
    {
        return pageHandle;
    }

    public IntPtr PageHandleCopy()
    {
        return pageHandle;
    }

    public IntPtr GetPageHandle()
    {
        return pageHandle;
    }
    public IntPtr ReadPageHandle()
    {
        return pageHandle;
    }

    public IntPtr FetchPageHandle()
    {
        return pageHandle;
    }

    public IntPtr ObtainPageHandle()
    {
        return pageHandle;
    }

    public IntPtr RetrievePageHandle()
    {
        return pageHandle;
    }

    public IntPtr PageHandleValue()
    {
        return pageHandle;
    }

    /// <summary>
    /// Every release body has the same shape. Under the library lock it decrements the handle's
    /// count. At zero it closes the native page (only if the document's handle is non-zero),
    /// removes the entry and zeroes the field. Example: a count going 2 to 1 leaves the page open
    /// and the field unchanged, while 1 to 0 closes it. The disposing argument does not change what
    /// the body does.
    /// </summary>
    protected virtual void ReleaseTracked(bool disposing)
    {
        if (!disposed)
        {
            if (pageHandle != IntPtr.Zero)
            {
                lock (PdfLibrary.SyncRoot)
                {
                    // The entry was added by the constructor for this non-zero handle. The lock
                    // makes the decrement and the zero test one step with respect to the other
                    // paths that take SyncRoot.
                    PdfPage.handleRefCounts[pageHandle]--;
                    if (PdfPage.handleRefCounts[pageHandle] == 0)
                    {
                        // If the document's handle is already zero, the native close is skipped,
                        // but the entry and the field are still cleared.
                        if (pageDocument.Handle != IntPtr.Zero)
                            PdfPage.FPDF_ClosePage(pageHandle);
                        PdfPage.handleRefCounts.Remove(pageHandle);
                        pageHandle = IntPtr.Zero;
                    }
                }
            }
            // Runs even when the handle was zero, so a page that failed to load still makes one
            // release call.
            PdfLibrary.ReleaseReference6("Panel");
            // Set last, so the body runs at most once per object, whichever release method is
            // called first.
            disposed = true;
        }
    }
    /// <summary>
    /// Same steps as ReleaseTracked, except that it reads the document handle through
    /// GetRawHandle() and calls ReleaseReference1.
    /// </summary>
    protected virtual void ReleaseMonitored(bool disposing)
    {
        if (!disposed)
        {
            if (pageHandle != IntPtr.Zero)
            {
                lock (PdfLibrary.SyncRoot)
                {
                    PdfPage.handleRefCounts[pageHandle]--;
                    if (PdfPage.handleRefCounts[pageHandle] == 0)
                    {
                        if (pageDocument.GetRawHandle() != IntPtr.Zero)
                            PdfPage.FPDF_ClosePage(pageHandle);
                        PdfPage.handleRefCounts.Remove(pageHandle);
                        pageHandle = IntPtr.Zero;
                    }
                }
            }
            PdfLibrary.ReleaseReference1("25");
            disposed = true;
        }
    }
    /// <summary>
    /// Same steps and calls as ReleaseTracked; only the string passed to ReleaseReference6 differs.
    /// </summary>
    protected virtual void ReleaseLocked(bool disposing)
    {
        if (!disposed)
        {
            if (pageHandle != IntPtr.Zero)
            {
                lock (PdfLibrary.SyncRoot)
                {
                    PdfPage.handleRefCounts[pageHandle]--;
                    if (PdfPage.handleRefCounts[pageHandle] == 0)
                    {
                        if (pageDocument.Handle != IntPtr.Zero)
                            PdfPage.FPDF_ClosePage(pageHandle);
                        PdfPage.handleRefCounts.Remove(pageHandle);
                        pageHandle = IntPtr.Zero;
                    }
                }
            }
            PdfLibrary.ReleaseReference6("ja");
            disposed = true;
        }
    }
    /// <summary>
    /// The body used by Dispose, FreePage, DisposePage, ClosePageFully, DisposePageFully and the
    /// finalizer.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        if (!disposed)
        {
            if (pageHandle != IntPtr.Zero)
            {
                lock (PdfLibrary.SyncRoot)
                {
                    PdfPage.handleRefCounts[pageHandle]--;
                    if (PdfPage.handleRefCounts[pageHandle] == 0)
                    {
                        if (pageDocument.Handle != IntPtr.Zero)
                            PdfPage.FPDF_ClosePage(pageHandle);
                        PdfPage.handleRefCounts.Remove(pageHandle);
                        pageHandle = IntPtr.Zero;
                    }
                }
            }
            PdfLibrary.ReleaseReference6("PDFPage");
            disposed = true;
        }
    }

    /// <summary>
    /// Suppressing finalization after release keeps the finalizer from running a release body
    /// again; the disposed flag would also stop it.
    /// </summary>
    public void Dispose()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Each public close method picks one release body and a disposing value, then suppresses
    /// finalization. Once the first of them has run, later calls find disposed set and only repeat
    /// SuppressFinalize.
    /// </summary>
    public void ShutdownPage()
    {
        ReleaseLocked(false);
        System.GC.SuppressFinalize(this);
    }
    public void ClosePageFully()
    {
        ReleaseResources(false);
        System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// EndPage and ClosePage use ReleaseNative, which reads the document handle through
    /// GetHandle().
    /// </summary>
    public void EndPage()
    {
        ReleaseNative(false);
        System.GC.SuppressFinalize(this);
    }
    public void FreePage()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
    public void DisposePageNow()
    {
        ReleaseLocked(true);
        System.GC.SuppressFinalize(this);
    }
    public void ReleasePage()
    {
        ReleaseMonitored(false);
        System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// ReleasePageFully and FinishPage both use ReleaseTracked, with different disposing values
    /// that the body does not act on.
    /// </summary>
    public void ReleasePageFully()
    {
        ReleaseTracked(true);
        System.GC.SuppressFinalize(this);
    }
    public void DisposePage()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
    public void DisposePageFully()
    {
        ReleaseResources(false);
        System.GC.SuppressFinalize(this);
    }
    public void TerminatePage()
    {
        ReleaseMonitored(false);
        System.GC.SuppressFinalize(this);
    }
    public void ClosePage()
    {
        ReleaseNative(false);
        System.GC.SuppressFinalize(this);
    }
    public void FinishPage()
    {
        ReleaseTracked(false);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Same steps as the other release bodies; only the document-handle accessor and the string
    /// passed to ReleaseReference6 differ.
    /// </summary>
    protected virtual void ReleaseNative(bool disposing)
    {
        if (!disposed)
        {
            if (pageHandle != IntPtr.Zero)
            {
                lock (PdfLibrary.SyncRoot)
                {
                    // The decrement happens under SyncRoot, so two pages sharing one pointer
                    // cannot both see the count reach zero.
                    PdfPage.handleRefCounts[pageHandle]--;
                    if (PdfPage.handleRefCounts[pageHandle] == 0)
                    {
                        if (pageDocument.GetHandle() != IntPtr.Zero)
                            PdfPage.FPDF_ClosePage(pageHandle);
                        PdfPage.handleRefCounts.Remove(pageHandle);
                        pageHandle = IntPtr.Zero;
                    }
                }
            }
            PdfLibrary.ReleaseReference6(" ~ ");
            disposed = true;
        }
    }

    /// <summary>
    /// Runs only for objects that were never released through a public close method, since each of
    /// those suppresses finalization. It passes disposing false and takes PdfLibrary.SyncRoot like
    /// the other paths.
    /// </summary>
    ~PdfPage()
    {
        ReleaseResources(false);
    }

}
