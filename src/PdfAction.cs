using System;
using System.Runtime.InteropServices;
using System.Text;

public class PdfAction : IDisposable {
    public enum ActionKind {
        Unsupported = 0,
        GoTo,
        RemoteGoTo,
        /// <summary>
        /// An URI.
        /// </summary>
        Uri,
        Launch,
        /// <summary>
        /// Sentinel meaning the kind has not been read yet; GetCachedKind re-queries while the
        /// field holds it, so no native type code is expected to equal it.
        /// </summary>
        Unknown = 133709999,
    }

    bool disposed;
    IntPtr handle;
    IDisposable owner;
    PdfDocument document;
    ActionKind actionType = ActionKind.Unknown;
    string filePath;
    string uriPath;

    [DllImport ("pdfrenderer")]
    static extern uint FPDFAction_GetFilePath (IntPtr action, [In, Out]byte [] buffer, uint buflen);

    [DllImport ("pdfrenderer")]
    static extern uint FPDFAction_GetType (IntPtr action);

    [DllImport ("pdfrenderer")]
    static extern IntPtr FPDFAction_GetDest (IntPtr doc, IntPtr action);

    [DllImport ("pdfrenderer")]
    static extern uint FPDFAction_GetURIPath (IntPtr doc, IntPtr action, [In, Out]byte [] buffer, uint buflen);

    /// <summary>
    /// Constructs a PDFAction object from a native action handle and container that owns the handle.
    /// </summary>
    public PdfAction(PdfLink link, IntPtr actionHandle) {
        if (link == null) {
            throw new NullReferenceException ();
        }

        if (actionHandle == IntPtr.Zero) {
            throw new NullReferenceException ();
        }


        PdfLibrary.AddReference2 ("PDFAction");
        
        
        owner = link;
        document = link.Document.Document;
        handle = actionHandle;
    }

    /// <summary>
    /// Constructs a PDFAction object from a native action handle and container that owns the handle.
    /// </summary>
    public PdfAction(PdfBookmark bookmark, IntPtr actionHandle) {
        if (bookmark == null) {
            throw new System.NullReferenceException ();
        }
        
        if (actionHandle == IntPtr.Zero) {
            throw new System.NullReferenceException ();
        }


        PdfLibrary.AddReference2 ("PDFAction");
        
        
        owner = bookmark;
        document = bookmark.Document;
        handle = actionHandle;
    }

    ~PdfAction() {
        ReleaseDocumentCore (false);
    }

    /// <summary>
    /// It is possible for an IDisposable class to be gc'ed if the result of an intermediate
    /// chained function operate on the member.  This will make sure any members are rooted.
    /// Caller should not use this method because the built-in rooting will take care of things.
    /// </summary>
    public IDisposable Owner {
        get {
            return owner;
        }
    }

    public IntPtr Handle {
        get {
            return handle;
        }
    }

    public PdfDocument Document {
        get {
            return document;
        }
    }

    /// <summary>
    /// Gets the type of an action.
    /// </summary>
    public ActionKind GetCachedKind() {
        if (actionType == ActionKind.Unknown) {
            // The native code is cast straight to the enum, so members from Unsupported through
            // Launch must keep their order to stay 0 through 4.
            actionType = (ActionKind)(int)FPDFAction_GetType (handle);
        }
        return actionType;
    }

    /// <summary>
    /// Gets the file path, if this is a Launch or RemoteGoTo action.
    /// </summary>
    public string ReadFileFull() {
        // Anything past 4096 bytes is cut off, since the buffer is never resized to the length the
        // native call returns.
        int len = 4096;
        // An empty result is not cached, so an action without a file path calls into the native
        // library on every read.
        if (string.IsNullOrEmpty (filePath)) {
            byte [] sbuf = new byte [len];
            int nr = (int)FPDFAction_GetFilePath (handle, sbuf, (uint)sbuf.Length);
            // nr counts the trailing terminator, which is left out; a result of zero leaves
            // filePath null.
            if (nr > 0)
                filePath = Encoding.Unicode.GetString (Encoding.Convert (Encoding.ASCII, Encoding.Unicode, sbuf, 0, nr - 1));
        }
        return filePath;
    }

    /// <summary>
    /// Gets the URI path, if this is a Uri action.
    /// </summary>
    public string ReadUriFull() {
        if (string.IsNullOrEmpty (uriPath)) {
            byte [] sbuf = new byte [4096];
            // Unlike the file path, the URI lookup needs the owning document's handle as well as
            // the action handle.
            int nr = (int)FPDFAction_GetURIPath (document.Handle, handle, sbuf, (uint)sbuf.Length);
            if (nr > 0)
                uriPath = Encoding.Unicode.GetString (Encoding.Convert (Encoding.ASCII, Encoding.Unicode, sbuf, 0, nr - 1));
        }
        return uriPath;
    }

    public PdfDestination FindDestinationAt() {
        IntPtr dest = FPDFAction_GetDest (document.Handle, handle);
        if (dest != IntPtr.Zero) {
            // The destination keeps this action as its owner so the action stays rooted while the
            // destination is in use.
            return new PdfDestination (this, dest);
        }
        return null;
    }

    #region IDisposable member
    public void Dispose() {
        ReleaseDocumentCore (true);
        GC.SuppressFinalize (this);
    }

    /// <summary>
    /// Runs at most once: the library reference taken in the constructor is released exactly once,
    /// whether by Dispose or by the finalizer.
    /// </summary>
    protected virtual void ReleaseDocumentCore(bool disposing) {
        if (!disposed) {
            handle = IntPtr.Zero;
            PdfLibrary.ReleaseReference6 ("PDFAction");
            disposed = true;
        }
    }
    #endregion
}
