/*
 * Wraps a native link handle that belongs to a PdfPage and exposes the link's action and
 * destination through P/Invoke calls into the pdfrenderer library. The constructor rejects a null
 * page or a zero handle, then registers a reference with PdfLibrary. Each release method zeroes
 * the handle, drops a reference and sets m_Disposed, so only the first release call of any kind
 * has an effect. Dispose, Close, Shutdown and the finalizer all go through ReleaseLinkHandle.
 * Every action getter calls FPDFLink_GetAction and wraps a non-zero result in a PdfAction owned by
 * this link.
 */
using System;

public class PdfLink : IDisposable
{
    private PdfPage m_Document;
	
    /// <summary>
    /// Set once in the constructor and zeroed on release; after release, the handle getters return
    /// IntPtr.Zero and the native calls receive it.
    /// </summary>
    private IntPtr m_NativePointer;
	
    /// <summary>
    /// Shared by all release methods, so whichever runs first does the work, and later calls,
    /// including the finalizer, do nothing.
    /// </summary>
    private bool m_Disposed;
	
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFLink_GetDest")]
    private static extern IntPtr FPDFLink_GetDest(IntPtr document, IntPtr link);
	
    [System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFLink_GetAction")]
    private static extern IntPtr FPDFLink_GetAction(IntPtr link);

    public PdfLink(PdfPage document, IntPtr handle)
    {
        // Both checks throw NullReferenceException rather than ArgumentNullException, so a caller
        // catching argument exceptions will not see these failures.
        if (document == null) throw new NullReferenceException();
        if (handle == IntPtr.Zero) throw new NullReferenceException();
        PdfLibrary.AddReference2("PDFLink");
			
        m_Document = document;
        m_NativePointer = handle;
    }

    protected virtual void ReleaseLinkResources(bool disposing)
    {
        if (!m_Disposed) {
            {
                {
                    m_NativePointer = IntPtr.Zero;
                    PdfLibrary.ReleaseReference3("300");
                }
            }
            m_Disposed = true;
        }
    }

    public PdfAction GetAction()
    {
        IntPtr actionHandle = FPDFLink_GetAction(m_NativePointer);
        // A zero handle means the link has no action, which is reported as null rather than as an
        // empty PdfAction.
        if (actionHandle != IntPtr.Zero) {
            {
                return new PdfAction(this, actionHandle);
            }
        }
        return null;
    }

    public IntPtr GetHandle()
    {
        return m_NativePointer;
    }

    /// <summary>
    /// The disposing flag is never read, so Dispose (true) and Close, Shutdown or the finalizer
    /// (false) release in exactly the same way.
    /// </summary>
    protected virtual void ReleaseLinkHandle(bool disposing)
    {
        if (!m_Disposed) {
            {
                {
                    m_NativePointer = IntPtr.Zero;
                    PdfLibrary.ReleaseReference6("PDFLink");
                }
            }
            m_Disposed = true;
        }
    }

    protected virtual void ReleaseImageArrowHandle(bool disposing)
    {
        if (!m_Disposed) {
            {
                {
                    m_NativePointer = IntPtr.Zero;
                    PdfLibrary.ReleaseReference6("ImageArrow");
                }
            }
            m_Disposed = true;
        }
    }

    public IntPtr Handle
    {
        get {
            return m_NativePointer;
        }
    }

    public PdfAction GetActionLink()
    {
        IntPtr actionHandle = FPDFLink_GetAction(m_NativePointer);
        if (actionHandle != IntPtr.Zero) {
            {
                return new PdfAction(this, actionHandle);
            }
        }
        return null;
    }

    public PdfAction GetNextAction()
    {
        IntPtr actionHandle = FPDFLink_GetAction(m_NativePointer);
        if (actionHandle != IntPtr.Zero) {
            {
                return new PdfAction(this, actionHandle);
            }
        }
        return null;
    }

    public PdfAction GetPreviousAction()
    {
        IntPtr actionHandle = FPDFLink_GetAction(m_NativePointer);
        if (actionHandle != IntPtr.Zero) {
            {
                return new PdfAction(this, actionHandle);
            }
        }
        return null;
    }

    protected virtual void FinalizeResources()
    {
        ReleaseLinkHandle(true);
    }

    public IntPtr GetHandleValue()
    {
        return m_NativePointer;
    }

    public void Close()
    {
        ReleaseLinkHandle(false);
        // Suppressing finalization after release keeps the finalizer from running later;
        // m_Disposed would also stop it from releasing a second time.
        GC.SuppressFinalize(this);
    }

    protected virtual void FinalizeOwnedResources()
    {
        ReleaseLinkResources(true);
    }

    public PdfAction GetChildAction()
    {
        IntPtr actionHandle = FPDFLink_GetAction(m_NativePointer);
        if (actionHandle != IntPtr.Zero) {
            {
                return new PdfAction(this, actionHandle);
            }
        }
        return null;
    }

    public PdfAction GetParentAction()
    {
        IntPtr actionHandle = FPDFLink_GetAction(m_NativePointer);
        if (actionHandle != IntPtr.Zero) {
            {
                return new PdfAction(this, actionHandle);
            }
        }
        return null;
    }

    ~PdfLink()
    {
        ReleaseLinkHandle(false);
    }

    public PdfAction GetSiblingAction()
    {
        IntPtr actionHandle = FPDFLink_GetAction(m_NativePointer);
        if (actionHandle != IntPtr.Zero) {
            {
                return new PdfAction(this, actionHandle);
            }
        }
        return null;
    }

    public PdfPage GetDocument()
    {
        return m_Document;
    }

    public IntPtr GetRawHandle()
    {
        return m_NativePointer;
    }

    public PdfPage Document
    {
        get {
            return m_Document;
        }
    }

    public PdfDestination GetDestination()
    {
        // FPDFLink_GetDest needs the owning document's handle as well as the link handle, reached
        // through the page's Document; null is returned when the link has no destination.
        IntPtr destHandle = FPDFLink_GetDest(m_Document.Document.Handle, m_NativePointer);
        if (destHandle != IntPtr.Zero) {
            {
                return new PdfDestination(this, destHandle);
            }
        }
        return null;
    }

    protected virtual void FinalizeImageArrow()
    {
        ReleaseImageArrowHandle(false);
    }

    public void Shutdown()
    {
        ReleaseLinkHandle(false);
        GC.SuppressFinalize(this);
    }

    public void Dispose()
    {
        ReleaseLinkHandle(true);
        GC.SuppressFinalize(this);
    }
}
