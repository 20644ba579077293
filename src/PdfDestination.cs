/*
 * Wraps a native destination pointer that belongs to a bookmark, action or link, and asks the
 * native library for the page it targets. Each constructor rejects a null owner or a zero pointer,
 * records a reference with PdfLibrary, and keeps the owner and its PdfDocument. The PageIndex
 * getter caches the page number in m_PageIndex and queries the native library only while the
 * cached value is below zero. The many release methods share one m_Disposed flag. Whichever runs
 * first clears the pointer and reports a release to PdfLibrary, and every later release, including
 * the finalizer's, does nothing.
 */
using System;

public class PdfDestination : IDisposable
{
	/// <summary>
	/// Set by whichever Release method runs first; every Release method checks it, so release work
	/// happens at most once per instance.
	/// </summary>
	private bool m_Disposed;

	/// <summary>
	/// Native destination handle given by the owner; reset to IntPtr.Zero on release, after which
	/// every handle getter returns zero.
	/// </summary>
	private IntPtr m_NativePointer;

	/// <summary>
	/// The bookmark, action or link passed to the constructor, exposed only as IDisposable.
	/// </summary>
	private IDisposable m_Owner;

	/// <summary>
	/// Supplies the document handle that is paired with the destination pointer in page-index
	/// queries.
	/// </summary>
	private PdfDocument m_Document;

	/// <summary>
	/// Bound by entry point from the pdfrenderer library; it takes the document handle first and
	/// the destination handle second, and returns an unsigned value.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFDest_GetDestPageIndex")]
	private static extern uint FPDFDest_GetPageIndex(IntPtr documentHandle, IntPtr destHandle);

	public IntPtr GetHandle()
	{
		return this.m_NativePointer;
	}

	public PdfDocument GetDocument()
	{
		return this.m_Document;
	}

	public IntPtr Handle
	{
		get
		{
			return this.m_NativePointer;
		}
	}

	/// <summary>
	/// Like every Release method in this class, it ignores disposing, clears the pointer, reports
	/// one release to PdfLibrary under its own label and sets m_Disposed. The methods differ only
	/// in the label and in which ReleaseReference overload they call.
	/// </summary>
	protected virtual void ReleaseRecordingTimer(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference3("상시녹화 시간");
			this.m_Disposed = true;
		}
	}

	public IntPtr GetHandleAlt1()
	{
		return this.m_NativePointer;
	}

	public int GetPageIndex()
	{
		bool flag = this.m_PageIndex < 1;
		if (flag)
		{
			this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.GetNativeHandle(), this.m_NativePointer);
		}
		return this.m_PageIndex;
	}

	public IntPtr GetHandleAlt2()
	{
		return this.m_NativePointer;
	}

	protected virtual void ReleaseSettingsFile(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("설정 파일을 저장할 수 없습니다.");
			this.m_Disposed = true;
		}
	}

	public IDisposable GetOwner()
	{
		return this.m_Owner;
	}

	public IDisposable Owner
	{
		get
		{
			return this.m_Owner;
		}
	}

	public IntPtr GetHandleAlt3()
	{
		return this.m_NativePointer;
	}

	public IDisposable GetOwnerAlt1()
	{
		return this.m_Owner;
	}

	public IntPtr GetHandleAlt4()
	{
		return this.m_NativePointer;
	}

	public PdfDocument Document
	{
		get
		{
			return this.m_Document;
		}
	}

	protected virtual void ReleaseSaveFile(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("Save File");
			this.m_Disposed = true;
		}
	}

	protected virtual void ReleasePdfPage(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference6("PDFPage");
			this.m_Disposed = true;
		}
	}

	/// <summary>
	/// Releases through ReleasePdfPage, then suppresses finalization so the finalizer's
	/// ReleasePdfDest never runs. Because m_Disposed is shared, any Release called afterwards is
	/// also a no-op.
	/// </summary>
	public void DisposePdfPage()
	{
		this.ReleasePdfPage(false);
		GC.SuppressFinalize(this);
	}

	public PdfDocument GetDocumentAlt1()
	{
		return this.m_Document;
	}

	public IDisposable GetOwnerAlt2()
	{
		return this.m_Owner;
	}

	public IntPtr GetHandleAlt6()
	{
		return this.m_NativePointer;
	}

	public IntPtr GetHandleAlt5()
	{
		return this.m_NativePointer;
	}

	/// <summary>
	/// Same lazy cache as PageIndex, but it reads the document handle through GetDocumentHandle.
	/// </summary>
	public int GetPageIndexAlt1()
	{
		bool flag = this.m_PageIndex < 0;
		if (flag)
		{
			this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.GetDocumentHandle(), this.m_NativePointer);
		}
		return this.m_PageIndex;
	}

	public IntPtr GetHandleAlt7()
	{
		return this.m_NativePointer;
	}

	protected virtual void ReleaseTimeOffset(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference3("-6:00");
			this.m_Disposed = true;
		}
	}

	/// <summary>
	/// Passes true for disposing, which changes nothing, because ReleaseArgs does not read the
	/// flag.
	/// </summary>
	public void DisposeArgs()
	{
		this.ReleaseArgs(true);
		GC.SuppressFinalize(this);
	}

	public void DisposeTimeOffset()
	{
		this.ReleaseTimeOffset(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void ReleaseSnapshotState(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference3("OnPlayerSnapshotTaken: ");
			this.m_Disposed = true;
		}
	}

	protected virtual void ReleaseClosingParen(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference3(")");
			this.m_Disposed = true;
		}
	}

	public int GetPageIndexAlt2()
	{
		bool flag = this.m_PageIndex < 0;
		if (flag)
		{
			this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.GetNativeHandle(), this.m_NativePointer);
		}
		return this.m_PageIndex;
	}

	public IntPtr GetHandleAlt8()
	{
		return this.m_NativePointer;
	}

	public void DisposeButtonBack()
	{
		this.ReleaseButtonBack(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void ReleaseButtonBack(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("ButtonBack");
			this.m_Disposed = true;
		}
	}

	public PdfDocument GetDocumentAlt3()
	{
		return this.m_Document;
	}

	protected virtual void ReleasePdfDest(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference6("PDFDest");
			this.m_Disposed = true;
		}
	}

	public IntPtr GetHandleAlt9()
	{
		return this.m_NativePointer;
	}

	/// <summary>
	/// Runs only if no Dispose variant suppressed finalization. The m_Disposed check inside
	/// ReleasePdfDest makes it a no-op after any earlier release. It leaves m_Owner and m_Document
	/// untouched.
	/// </summary>
	~PdfDestination()
	{
		this.ReleasePdfDest(false);
	}

	protected virtual void ReleaseCodecState(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference3("avcodec-hw-state");
			this.m_Disposed = true;
		}
	}

	public IDisposable GetOwnerAlt3()
	{
		return this.m_Owner;
	}

	protected virtual void ReleaseButton2ch(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("Button2ch");
			this.m_Disposed = true;
		}
	}

	protected virtual void ReleaseArgs(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference6("args");
			this.m_Disposed = true;
		}
	}

	public PdfDocument GetDocumentAlt2()
	{
		return this.m_Document;
	}

	/// <summary>
	/// -1 means the page has not been queried yet. Once PageIndex stores a value of 0 or more, the
	/// native call is not repeated, and the cached number is still returned after release clears
	/// the pointer.
	/// </summary>
	private int m_PageIndex = -1;

	/// <summary>
	/// Both checks throw NullReferenceException before AddReference2 is reached, so a rejected call
	/// records no reference.
	/// </summary>
	public PdfDestination(PdfBookmark bookmark, IntPtr nativePointer)
	{
		bool flag = bookmark == null;
		if (flag)
		{
			throw new NullReferenceException();
		}
		bool flag2 = nativePointer == IntPtr.Zero;
		if (flag2)
		{
			throw new NullReferenceException();
		}
		// Every constructor records under the "PDFDest" label, the same label that ReleasePdfDest
		// reports when it runs from Dispose or the finalizer.
		PdfLibrary.AddReference2("PDFDest");
		this.m_Owner = bookmark;
		this.m_Document = bookmark.Document;
		this.m_NativePointer = nativePointer;
	}

	public void DisposeWeekdayAlt()
	{
		this.ReleaseWeekdayAlt(true);
		GC.SuppressFinalize(this);
	}

	public int GetPageIndexAlt3()
	{
		bool flag = this.m_PageIndex < 1;
		if (flag)
		{
			this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.GetNativeDocument(), this.m_NativePointer);
		}
		return this.m_PageIndex;
	}

	protected virtual void ReleasePanel(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference6("Panel");
			this.m_Disposed = true;
		}
	}

	protected virtual void ReleaseToggleOff(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("ToggleOff");
			this.m_Disposed = true;
		}
	}

	public IntPtr GetHandleAlt10()
	{
		return this.m_NativePointer;
	}

	public PdfDocument GetDocumentAlt11()
	{
		return this.m_Document;
	}

	public IDisposable GetOwnerAlt4()
	{
		return this.m_Owner;
	}

	public void DisposeWeekdayAltNoFlag()
	{
		this.ReleaseWeekdayAlt(false);
		GC.SuppressFinalize(this);
	}

	public IntPtr GetHandleAlt13()
	{
		return this.m_NativePointer;
	}

	public void DisposeSettingsFile()
	{
		this.ReleaseSettingsFile(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void ReleaseD2(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("D2");
			this.m_Disposed = true;
		}
	}

	public IntPtr GetHandleAlt12()
	{
		return this.m_NativePointer;
	}

	public IntPtr GetHandleAlt11()
	{
		return this.m_NativePointer;
	}

	public PdfDocument GetDocumentAlt6()
	{
		return this.m_Document;
	}

	public int GetPageIndexAlt4()
	{
		bool flag = this.m_PageIndex < 0;
		if (flag)
		{
			this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.GetDocumentHandle(), this.m_NativePointer);
		}
		return this.m_PageIndex;
	}

	public PdfDocument GetDocumentAlt7()
	{
		return this.m_Document;
	}

	public PdfDocument GetDocumentAlt8()
	{
		return this.m_Document;
	}

	public int GetPageIndexAlt5()
	{
		bool flag = this.m_PageIndex < 0;
		if (flag)
		{
			this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.Handle, this.m_NativePointer);
		}
		return this.m_PageIndex;
	}

	protected virtual void ReleaseStreamMap(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("url_encoded_fmt_stream_map");
			this.m_Disposed = true;
		}
	}

	public PdfDocument GetDocumentAlt9()
	{
		return this.m_Document;
	}

	public int GetPageIndexAlt6()
	{
		bool flag = this.m_PageIndex < 1;
		if (flag)
		{
			this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.GetNativeDocument(), this.m_NativePointer);
		}
		return this.m_PageIndex;
	}

	public void DisposePanel()
	{
		this.ReleasePanel(false);
		GC.SuppressFinalize(this);
	}

	public void DisposeTwentySix()
	{
		this.ReleaseTwentySix(false);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// This is the getter LinkDispatcher reads for every GoTo and resolved remote target.
	/// </summary>
	public int PageIndex
	{
		get
		{
			bool flag = this.m_PageIndex < 0;
			if (flag)
			{
				// The native result is cast from uint. In C#'s default unchecked context,
				// 4294967295 becomes -1, which leaves the cache below zero so the next read
				// queries again. A result of 3 is stored and returned as 3.
				this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.Handle, this.m_NativePointer);
			}
			return this.m_PageIndex;
		}
	}

	public PdfDocument GetDocumentAlt10()
	{
		return this.m_Document;
	}

	public int GetPageIndexAlt7()
	{
		bool flag = this.m_PageIndex < 1;
		if (flag)
		{
			this.m_PageIndex = (int)PdfDestination.FPDFDest_GetPageIndex(this.m_Document.GetHandleValue(), this.m_NativePointer);
		}
		return this.m_PageIndex;
	}

	/// <summary>
	/// The IDisposable entry point: it releases under the same label the constructors record, then
	/// suppresses finalization so the release is not attempted a second time.
	/// </summary>
	public void Dispose()
	{
		this.ReleasePdfDest(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void ReleaseButtonConfig(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("ButtonConfig");
			this.m_Disposed = true;
		}
	}

	protected virtual void ReleaseWeekdayAlt(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference6("수요일");
			this.m_Disposed = true;
		}
	}

	public IDisposable GetOwnerAlt6()
	{
		return this.m_Owner;
	}

	public void DisposeTimeOffsetNoFlag()
	{
		this.ReleaseTimeOffset(false);
		GC.SuppressFinalize(this);
	}

	public PdfDocument GetDocumentAlt4()
	{
		return this.m_Document;
	}

	protected virtual void ReleaseImage1(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference6("Image1");
			this.m_Disposed = true;
		}
	}

	/// <summary>
	/// Same validation and reference recording as the bookmark constructor, with the owner and
	/// document taken from the action.
	/// </summary>
	public PdfDestination(PdfAction action, IntPtr nativePointer)
	{
		bool flag = action == null;
		if (flag)
		{
			throw new NullReferenceException();
		}
		bool flag2 = nativePointer == IntPtr.Zero;
		if (flag2)
		{
			throw new NullReferenceException();
		}
		PdfLibrary.AddReference2("PDFDest");
		this.m_Owner = action;
		this.m_Document = action.Document;
		this.m_NativePointer = nativePointer;
	}

	protected virtual void ReleaseWeekday(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference3("수요일");
			this.m_Disposed = true;
		}
	}

	/// <summary>
	/// Unlike the other two constructors, this one reaches the stored PdfDocument one level deeper,
	/// through link.Document.Document.
	/// </summary>
	public PdfDestination(PdfLink link, IntPtr nativePointer)
	{
		bool flag = link == null;
		if (flag)
		{
			throw new NullReferenceException();
		}
		bool flag2 = nativePointer == IntPtr.Zero;
		if (flag2)
		{
			throw new NullReferenceException();
		}
		PdfLibrary.AddReference2("PDFDest");
		this.m_Owner = link;
		this.m_Document = link.Document.Document;
		this.m_NativePointer = nativePointer;
	}

	public PdfDocument GetDocumentAlt5()
	{
		return this.m_Document;
	}

	public void DisposeImage1()
	{
		this.ReleaseImage1(true);
		GC.SuppressFinalize(this);
	}

	public IDisposable GetOwnerAlt5()
	{
		return this.m_Owner;
	}

	protected virtual void ReleaseTextUse(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("TextUse");
			this.m_Disposed = true;
		}
	}

	public IntPtr GetHandleAlt14()
	{
		return this.m_NativePointer;
	}

	protected virtual void ReleaseSlash(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference6("/");
			this.m_Disposed = true;
		}
	}

	public PdfDocument GetDocumentAlt12()
	{
		return this.m_Document;
	}

	/// <summary>
	/// Passes false where Dispose passes true. Since no Release method reads the flag, the outcome
	/// differs only in the label reported to PdfLibrary.
	/// </summary>
	public void DisposeClosingParen()
	{
		this.ReleaseClosingParen(false);
		GC.SuppressFinalize(this);
	}

	public PdfDocument GetDocumentAlt13()
	{
		return this.m_Document;
	}

	/// <summary>
	/// Reached from DisposeTwentySix; like every other Release method, it does nothing once any
	/// release has set m_Disposed.
	/// </summary>
	protected virtual void ReleaseTwentySix(bool disposing)
	{
		bool flag = !this.m_Disposed;
		if (flag)
		{
			this.m_NativePointer = IntPtr.Zero;
			PdfLibrary.ReleaseReference1("26");
			this.m_Disposed = true;
		}
	}

	/// <summary>
	/// Returns the same reference as Document and each other GetDocument variant, and it stays set
	/// after release.
	/// </summary>
	public PdfDocument GetDocumentAlt14()
	{
		return this.m_Document;
	}
}
