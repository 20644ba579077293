/*
 * Wraps one node of a native PDF outline (bookmark tree) as a managed object, reaching the native
 * library through the imported calls below. Construction walks the native outline eagerly. Each
 * node asks for its first child and then follows next-sibling links, and every child's constructor
 * does the same, so the whole subtree exists once the outermost constructor returns. A node keeps
 * its document, its parent, its native handle and an optional anchor, and it passes the document
 * and the anchor to every node it creates. Titles are read lazily and cached, and destinations and
 * actions are wrapped on request. The release methods share one disposed flag, so only the first
 * of them to run clears the handle and gives a library reference back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;


public class PdfBookmark : IDisposable {
    
    /// <summary>
    /// Native entry points that take or return raw handles; a zero IntPtr returned from them is
    /// treated throughout as "nothing there".
    /// </summary>
    [DllImport("pdfrenderer")]
    private static extern uint FPDFBookmark_GetTitle(IntPtr bookmark, [In, Out] byte[] buffer, uint buflen);
    [DllImport("pdfrenderer")]
    private static extern IntPtr FPDFBookmark_GetNextSibling(IntPtr document, IntPtr currentBookmark);
    [DllImport("pdfrenderer")]
    private static extern IntPtr FPDFBookmark_GetDest(IntPtr document, IntPtr bookmark);
    [DllImport("pdfrenderer")]
    private static extern IntPtr FPDFBookmark_GetAction(IntPtr bookmark);
    [DllImport("pdfrenderer")]
    private static extern IntPtr FPDFBookmark_GetFirstChild(IntPtr document, IntPtr bookmark);
    
    /// <summary>
    /// Filled only by the constructor from the native sibling chain, in native order; nothing in
    /// this class adds to it later.
    /// </summary>
    private List<PdfBookmark> m_children = new List<PdfBookmark>();
    
    /// <summary>
    /// Shared by every release method, so whichever runs first does the work and all later calls do
    /// nothing.
    /// </summary>
    private bool _disposed;
    
    /// <summary>
    /// Zero marks the root node; the release methods also set it back to zero.
    /// </summary>
    private IntPtr _handle;
    
    private PdfDocument _document;
    
    private PdfBookmark _parent;
    
    /// <summary>
    /// Handed unchanged to every child and sibling this node constructs, and used only to decide
    /// whether the notify methods route anything.
    /// </summary>
    private BookmarkAnchor _recursionResolver;
    
    /// <summary>
    /// Cache for the decoded title; stays null or empty until a title read succeeds, except on the
    /// root, where the constructor fills it.
    /// </summary>
    private string _name;

    /// <summary>
    /// Builds a node with no anchor, so the notify methods on this node and on every node it
    /// creates do nothing.
    /// </summary>
    public PdfBookmark(PdfDocument document, PdfBookmark parent, IntPtr handle) : 
            this(document, parent, handle, null) {
        if ((document == null)) {
            throw new System.NullReferenceException();
        }
    }
    
    /// <summary>
    /// Throws before any field is set if the document is missing, so a half-built node never
    /// reaches the child walk.
    /// </summary>
    public PdfBookmark(PdfDocument document, PdfBookmark parent, IntPtr handle, BookmarkAnchor recursionResolver) {
        if ((document == null)) {
            throw new System.NullReferenceException();
        }
        this._parent = parent;
        this._handle = handle;
        this._document = document;
        this._recursionResolver = recursionResolver;
        // The root gets a fixed name, so the title readers return it without asking the native
        // library. The child walk below still runs with the zero handle, and whatever the native
        // call returns for it becomes the top level of the tree.
        if ((this._handle == System.IntPtr.Zero)) {
            this._name = "ROOT";
        }
        // One reference is taken per constructed node. It is paired with a single release call,
        // made by whichever release method runs first.
        PdfLibrary.AddReference2("PDFBookmark");
        // Depth-first build: the child's own constructor finishes its subtree before this loop
        // moves to the child's next sibling, so recursion depth equals outline depth.
        PdfBookmark child = this.GetFirstChildFromDocument();
        if ((child != null)) {
            do  {
                this.m_children.Add(child);
                child = child.GetNextSiblingItem();
            }
            while ((child != null));
        }
    }

    /// <summary>
    /// Returns the internal list itself, not a copy, so changes made through it alter this node's
    /// children.
    /// </summary>
    public IList<PdfBookmark> GetChildCollection() {
        return this.m_children;
    }

    public PdfBookmark Parent {
        get {
            return _parent;
        }
    }

    public PdfDocument Document {
        get {
            return _document;
        }
    }

    public IntPtr Handle {
        get {
            return _handle;
        }
    }

    public int ChildCount {
        get {
            return m_children.Count;
        }
    }

    /// <summary>
    /// True both for the root itself (parent null) and for its direct children (parent handle
    /// zero).
    /// </summary>
    public bool IsRoot {
        get {
            return _parent == null || _parent.Handle == IntPtr.Zero;
        }
    }

    /// <summary>
    /// Treats len as a byte count that includes a two-byte terminator and decodes the text as
    /// UTF-16 little-endian.
    /// </summary>
    private string DecodeTitle(byte[] bytes, int len) {
        // When the first buffer was too small, this allocates one of the reported size and reads
        // again. For example, a 20-character title reports 42 bytes, and a 27-byte buffer is
        // replaced by a 42-byte one.
        if (len > bytes.Length) {
            bytes = new byte[len];
            len = (int)FPDFBookmark_GetTitle(_handle, bytes, (uint)bytes.Length);
        }
        // Drops the two terminator bytes, so 42 bytes decode to 40 bytes, which is 20 characters.
        // Math.Max keeps the count from going negative when len is below 2.
        return Encoding.Unicode.GetString(bytes, 0, Math.Max(0, Math.Min(len, bytes.Length) - 2));
    }

    /// <summary>
    /// Starts with an empty buffer, so the first native call only reports the size. Any real title
    /// then takes the reallocation path in DecodeTitle; for example, "Ch1" reports 8 bytes and
    /// decodes 6.
    /// </summary>
    public string ReadTitleAuto() {
        if (string.IsNullOrEmpty(this._name)) {
            byte[] bytes = new byte[0];
            int len = ((int)(FPDFBookmark_GetTitle(this._handle, bytes, ((uint)(bytes.Length)))));
            // A reported length of 0 or 1 leaves the cache unset, so the next call queries the
            // native library again.
            if ((len > 1)) {
                this._name = DecodeTitle(bytes, len);
            }
        }
        return _name;
    }

    /// <summary>
    /// With a 4096-byte buffer most titles are read in one call; longer ones fall through to
    /// DecodeTitle's second read.
    /// </summary>
    public string ReadTitle() {
        if (string.IsNullOrEmpty(_name))
        {
            // If the native call reports 0, nothing is cached and later calls repeat the query.
            var bytes = new byte[4096];
            var len = (int) FPDFBookmark_GetTitle(_handle, bytes, (uint)bytes.Length);
            if (len > 0)
            {
                _name = DecodeTitle(bytes, len);
            }
        }
        return _name;
    }

    /// <summary>
    /// Same as ReadTitle but with a 47-byte buffer, so titles needing more than 47 bytes are read
    /// twice.
    /// </summary>
    public string ReadTitleFull() {
        if (string.IsNullOrEmpty(_name))
        {
            var bytes = new byte[47];
            var len = (int) FPDFBookmark_GetTitle(_handle, bytes, (uint)bytes.Length);
            if (len > 0)
            {
                _name = DecodeTitle(bytes, len);
            }
        }
        return _name;
    }

    /// <summary>
    /// Same again with a 27-byte buffer; a title of 13 characters (26 bytes plus terminator, 28)
    /// already needs the second read.
    /// </summary>
    public string ReadTitleSmall() {
        if (string.IsNullOrEmpty(_name))
        {
            var bytes = new byte[27];
            var len = (int) FPDFBookmark_GetTitle(_handle, bytes, (uint)bytes.Length);
            if (len > 0)
            {
                _name = DecodeTitle(bytes, len);
            }
        }
        return _name;
    }

    /// <summary>
    /// Each call wraps a new PdfDestination owned by this bookmark, or returns null when the native
    /// call returns zero. The destination variants below differ only in which document accessor
    /// supplies the native document pointer.
    /// </summary>
    public PdfDestination GetDestinationByIndex() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetDocPointer(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    /// <summary>
    /// Each call wraps a new PdfAction, or returns null when the bookmark has none. The three
    /// methods that follow make the identical call.
    /// </summary>
    public PdfAction GetLinkAction() {
        IntPtr id = FPDFBookmark_GetAction(this._handle);
        if ((id != System.IntPtr.Zero)) {
            return new PdfAction(this, id);
        }
        return null;
    }

    public PdfAction GetAction() {
        IntPtr id = FPDFBookmark_GetAction(this._handle);
        if ((id != System.IntPtr.Zero)) {
            return new PdfAction(this, id);
        }
        return null;
    }

    public PdfAction GetActionItem() {
        IntPtr id = FPDFBookmark_GetAction(this._handle);
        if ((id != System.IntPtr.Zero)) {
            return new PdfAction(this, id);
        }
        return null;
    }

    public PdfAction GetPageAction() {
        IntPtr id = FPDFBookmark_GetAction(this._handle);
        if ((id != System.IntPtr.Zero)) {
            return new PdfAction(this, id);
        }
        return null;
    }

    public PdfDestination GetDestinationByPage() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetDocumentPointer(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestinationByRef() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetNativeDocument(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestination() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetHandle(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetPageDestination() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetHandle(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestinationFirst() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetHandle(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestinationCurrent() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetHandle(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestinationFromDocument() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.Handle, this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestinationOfDocument() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.Handle, this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestinationOfPage() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetNativeHandle(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestinationAtIndex() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetNativePointer(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    public PdfDestination GetDestinationByName() {
        IntPtr dest = FPDFBookmark_GetDest(this._document.GetDocumentPointer(), this._handle);
        if ((dest != System.IntPtr.Zero)) {
            return new PdfDestination(this, dest);
        }
        return null;
    }

    /// <summary>
    /// Builds a brand-new node on every call, not the instance already held in the parent's
    /// children, and that node builds its whole subtree again and takes another library reference.
    /// </summary>
    public PdfBookmark GetNextSibling() {
        IntPtr sibling = FPDFBookmark_GetNextSibling(this._document.GetDocumentHandle(), this._handle);
        if ((sibling != System.IntPtr.Zero)) {
            // A sibling shares this node's parent and anchor, so the constructor's sibling loop
            // keeps every child attached to the same parent.
            return new PdfBookmark(this._document, _parent, sibling, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetNextBookmark() {
        IntPtr sibling = FPDFBookmark_GetNextSibling(this._document.GetDocumentHandle(), this._handle);
        if ((sibling != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, _parent, sibling, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetNextSiblingItem() {
        IntPtr sibling = FPDFBookmark_GetNextSibling(this._document.Handle, this._handle);
        if ((sibling != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, _parent, sibling, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetNextSiblingOfDocument() {
        IntPtr sibling = FPDFBookmark_GetNextSibling(this._document.GetPointer(), this._handle);
        if ((sibling != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, _parent, sibling, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetNextItem() {
        IntPtr sibling = FPDFBookmark_GetNextSibling(this._document.GetHandleValue(), this._handle);
        if ((sibling != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, _parent, sibling, _recursionResolver);
        }
        return null;
    }

    /// <summary>
    /// Used by the constructor to start the child walk. Like every first-child variant here, it
    /// returns a freshly built subtree on each call.
    /// </summary>
    public PdfBookmark GetFirstChildFromDocument() {
        IntPtr child = FPDFBookmark_GetFirstChild(this._document.Handle, this._handle);
        if ((child != System.IntPtr.Zero)) {
            // The child receives this node as its parent, which is what makes IsRoot and the
            // top-level checks work one level down.
            return new PdfBookmark(this._document, this, child, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetFirstChildOfDocument() {
        IntPtr child = FPDFBookmark_GetFirstChild(this._document.Handle, this._handle);
        if ((child != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, this, child, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetFirstChild() {
        IntPtr child = FPDFBookmark_GetFirstChild(this._document.GetNativeDocument(), this._handle);
        if ((child != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, this, child, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetFirstChildBookmark() {
        IntPtr child = FPDFBookmark_GetFirstChild(this._document.GetNativeDocument(), this._handle);
        if ((child != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, this, child, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetFirstChildItem() {
        IntPtr child = FPDFBookmark_GetFirstChild(this._document.GetDocumentHandle(), this._handle);
        if ((child != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, this, child, _recursionResolver);
        }
        return null;
    }

    public PdfBookmark GetFirstChildEntry() {
        IntPtr child = FPDFBookmark_GetFirstChild(this._document.GetNativeHandle(), this._handle);
        if ((child != System.IntPtr.Zero)) {
            return new PdfBookmark(this._document, this, child, _recursionResolver);
        }
        return null;
    }

    /// <summary>
    /// Runs only if no release method suppressed finalization first; it uses the same shared flag,
    /// so it cannot release twice.
    /// </summary>
    ~PdfBookmark() {
        ReleaseHandle(false);
    }

    /// <summary>
    /// Releases only this node; children in m_children are not released by it.
    /// </summary>
    public void Dispose() {
        ReleaseHandle(true);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The public release methods differ only in which release helper they call and the tag it
    /// passes, and the disposing argument is not read by any helper.
    /// </summary>
    public void CloseNative() {
        ReleaseNativeHandle(false);
        System.GC.SuppressFinalize(this);
    }

    public void DisposeNative() {
        ReleaseHandle(false);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// After any one of these has run, the others find _disposed set and do nothing.
    /// </summary>
    public void Release() {
        ReleaseResourcesNative(true);
        System.GC.SuppressFinalize(this);
    }

    public void CloseBookmark() {
        ReleaseResourcesNative(true);
        System.GC.SuppressFinalize(this);
    }

    public void CloseHandle() {
        ReleaseManagedState(true);
        System.GC.SuppressFinalize(this);
    }

    public void CloseManaged() {
        ReleaseManagedState(true);
        System.GC.SuppressFinalize(this);
    }

    public void CloseHandleNoFinal() {
        ReleaseManagedState(false);
        System.GC.SuppressFinalize(this);
    }
    
    /// <summary>
    /// The helpers have the same shape: clear the handle, return one reference with a fixed tag
    /// string, then set the flag so nothing repeats.
    /// </summary>
    protected virtual void ReleaseResourcesNative(bool disposing) {
        if ((!_disposed)) {
            // After this, the handle reads as zero, so IsRoot-style checks on children treat this
            // node like the root.
            this._handle = System.IntPtr.Zero;
            PdfLibrary.ReleaseReference6("/rear.jpg");
            _disposed = true;
        }
    }
    
    protected virtual void ReleaseNativeHandle(bool disposing) {
        if ((!_disposed)) {
            this._handle = System.IntPtr.Zero;
            PdfLibrary.ReleaseReference1("PanelFront");
            _disposed = true;
        }
    }
    
    protected virtual void ReleaseManagedState(bool disposing) {
        if ((!_disposed)) {
            this._handle = System.IntPtr.Zero;
            PdfLibrary.ReleaseReference3("USER");
            _disposed = true;
        }
    }
    
    protected virtual void ReleaseNative(bool disposing) {
        if ((!_disposed)) {
            this._handle = System.IntPtr.Zero;
            PdfLibrary.ReleaseReference6("_EVT_2.AVI");
            _disposed = true;
        }
    }
    
    /// <summary>
    /// This is the helper used by Dispose, DisposeNative and the finalizer.
    /// </summary>
    protected virtual void ReleaseHandle(bool disposing) {
        if ((!_disposed)) {
            this._handle = System.IntPtr.Zero;
            PdfLibrary.ReleaseReference6("PDFBookmark");
            _disposed = true;
        }
    }

    /// <summary>
    /// Deferred iterator over the live list; changing the list while it is being enumerated makes
    /// List&lt;T&gt; throw InvalidOperationException.
    /// </summary>
    public IEnumerable<PdfBookmark> IterateChildren() {
        foreach (PdfBookmark child in this.m_children) {
            yield return child;
        }
    }

    /// <summary>
    /// Despite their names, each of these wrappers yields only direct children, not descendants.
    /// </summary>
    public IEnumerable<PdfBookmark> EnumerateChildren() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateItems() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateNodes() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateBranch() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateDescendants() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateLevel() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateRange() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateSubtree() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateAll() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateEntries() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateFlat() {
        return IterateChildren();
    }

    public IEnumerable<PdfBookmark> EnumerateSet() {
        return IterateChildren();
    }

    /// <summary>
    /// Every list getter here returns the same internal list, with no copy or read-only wrapper.
    /// </summary>
    public IList<PdfBookmark> GetChildren() {
        return m_children;
    }

    public IList<PdfBookmark> GetChildItems() {
        return m_children;
    }

    public IList<PdfBookmark> GetChildList() {
        return m_children;
    }

    public IList<PdfBookmark> GetChildView() {
        return m_children;
    }

    public IList<PdfBookmark> GetChildBookmarks() {
        return m_children;
    }

    public IList<PdfBookmark> GetChildSnapshot() {
        return m_children;
    }

    /// <summary>
    /// An index outside 0 to ChildCount-1 makes the List&lt;T&gt; indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public PdfBookmark GetChildAtIndex(int index) {
        return m_children[index];
    }

    public PdfBookmark GetChildAt(int index) {
        return m_children[index];
    }

    public PdfBookmark GetChildByIndex(int index) {
        return m_children[index];
    }

    public PdfBookmark GetChildAtPosition(int index) {
        return m_children[index];
    }

    public int CountChildren() {
        return m_children.Count;
    }

    public int GetChildTotal() {
        return m_children.Count;
    }

    public int ChildTally() {
        return m_children.Count;
    }

    public int ChildrenCount() {
        return m_children.Count;
    }

    public int GetChildSize() {
        return m_children.Count;
    }

    public int GetChildCountValue() {
        return m_children.Count;
    }

    public int GetChildrenSize() {
        return m_children.Count;
    }

    public int GetChildCounter() {
        return m_children.Count;
    }

    public int GetChildTotalCount() {
        return m_children.Count;
    }

    public int GetChildQuantity() {
        return m_children.Count;
    }

    /// <summary>
    /// Routes this node to LinkDispatcher only when an anchor was supplied at construction; every
    /// notify variant below behaves identically.
    /// </summary>
    public void NotifyOwner() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    public void NotifyOwnerSelf() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    public void NotifyOwnerChanged() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    public void RaiseOwnerChanged() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    public void NotifyOwnerAdded() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    public void NotifyParentOwner() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    public void RaiseOwnerNotice() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    public void NotifyChanged() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    public void NotifyOwnerRemoved() {
        if (_recursionResolver != null) {
            LinkDispatcher.RouteToPrimaryHandler(_recursionResolver, this);
        }
    }

    /// <summary>
    /// The parent is the node passed in at construction. For a root built with a null parent, every
    /// parent getter returns null.
    /// </summary>
    public PdfBookmark GetParent() {
        return _parent;
    }

    public PdfBookmark GetParentNode() {
        return _parent;
    }

    public PdfBookmark GetParentBookmark() {
        return _parent;
    }

    public PdfBookmark GetOwningParent() {
        return _parent;
    }

    public PdfBookmark GetParentLink() {
        return _parent;
    }

    public PdfBookmark GetParentItem() {
        return _parent;
    }

    public PdfBookmark GetParentRef() {
        return _parent;
    }

    public PdfBookmark GetParentLevel() {
        return _parent;
    }

    public PdfBookmark GetParentOf() {
        return _parent;
    }

    public PdfBookmark GetParentCurrent() {
        return _parent;
    }

    public PdfDocument GetDocument() {
        return _document;
    }

    public PdfDocument GetDocumentRef() {
        return _document;
    }

    public PdfDocument GetDocumentHandle() {
        return _document;
    }

    public PdfDocument GetDocumentOwner() {
        return _document;
    }

    public PdfDocument GetOwnerDocument() {
        return _document;
    }

    public PdfDocument GetDocumentItem() {
        return _document;
    }

    public PdfDocument GetDocumentEntry() {
        return _document;
    }

    /// <summary>
    /// After any release method has run, this returns zero.
    /// </summary>
    public IntPtr GetHandle() {
        return _handle;
    }

    public IntPtr GetHandleValue() {
        return _handle;
    }

    public IntPtr GetHandleAlt() {
        return _handle;
    }

    public IntPtr GetRawHandle() {
        return _handle;
    }

    /// <summary>
    /// Unlike IsRoot, this requires a parent, so on the root itself (parent null) it is false, and
    /// on a child of the root it is true.
    /// </summary>
    public bool IsTopLevel() {
        return _parent != null && _parent.GetHandleValue() == IntPtr.Zero;
    }

    public bool IsRootLevel() {
        return _parent != null && _parent.GetHandleValue() == IntPtr.Zero;
    }

    /// <summary>
    /// Same rule as IsRoot: true for the root and for its direct children.
    /// </summary>
    public bool IsAtRoot() {
        return _parent == null || _parent.GetHandle() == IntPtr.Zero;
    }

    /// <summary>
    /// Despite its name, this is true only when a parent exists whose handle is zero, which is the
    /// same test as IsTopLevel.
    /// </summary>
    public bool HasParentHandle() {
        return _parent != null && _parent.Handle == IntPtr.Zero;
    }

    public bool HasNoParent() {
        return _parent == null || _parent.GetHandleValue() == IntPtr.Zero;
    }

    public bool IsTopLevelBookmark() {
        return _parent != null && _parent.GetHandleAlt() == IntPtr.Zero;
    }

    public bool IsTopLevelMember() {
        return _parent != null && _parent.GetHandleAlt() == IntPtr.Zero;
    }

    public bool HasNullHandleParent() {
        return _parent != null && _parent.GetHandle() == IntPtr.Zero;
    }

    public bool HasRootParent() {
        return _parent == null || _parent.GetHandleValue() == IntPtr.Zero;
    }

    public bool HasParentNode() {
        return _parent == null || _parent.GetRawHandle() == IntPtr.Zero;
    }

    /// <summary>
    /// The checks from here back to IsTopLevel fall into two groups. Those using &amp;&amp; are
    /// false on the root, and those using || are true on it; for every other node the two groups
    /// agree.
    /// </summary>
    public bool HasParentRaw() {
        return _parent != null && _parent.GetRawHandle() == IntPtr.Zero;
    }
}
