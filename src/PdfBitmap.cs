/*
 * Wraps a native bitmap from the pdfrenderer library. The constructor registers a reference with
 * PdfLibrary and then creates the bitmap. Fill, buffer and stride calls pass the stored handle
 * straight to the native functions. Disposal destroys the handle under PdfLibrary.SyncRoot and
 * then releases the reference.
 */
using System;
using System.Runtime.InteropServices;

public class PdfBitmap : IDisposable
{
	private bool disposed;

	private IntPtr handle;

	private readonly int width;

	private readonly int height;

	private readonly bool hasAlpha;

	/// <summary>
	/// The reference is taken before the native create call and released in DisposeCore3, so each
	/// instance holds one library reference until it is disposed or finalized.
	/// </summary>
	public PdfBitmap(int width, int height, bool hasAlpha)
	{
		PdfLibrary.AddReference2("PDFBitmap");
		this.width = width;
		this.height = height;
		this.hasAlpha = hasAlpha;
		handle = CreateBitmap(this.width, this.height, hasAlpha);
	}

	public int Width
	{
		get
		{
			return width;
		}
	}

	public int Height
	{
		get
		{
			return height;
		}
	}

	public bool HasAlpha
	{
		get
		{
			return hasAlpha;
		}
	}

	public IntPtr Handle
	{
		get
		{
			return handle;
		}
	}

	public void FillRegion1(int left, int top, int width, int height, int color)
	{
		FillRect(handle, left, top, width, height, color);
	}

	public IntPtr BufferPointer1()
	{
		return GetBuffer(handle);
	}

	public int Stride1()
	{
		return GetStride(handle);
	}

	~PdfBitmap()
	{
		DisposeCore3(disposing: false);
	}

	/// <summary>
	/// The disposed flag makes later calls return early, so Dispose plus the finalizer, or two
	/// Dispose calls, destroy the handle and release the reference only once.
	/// </summary>
	protected virtual void DisposeCore3(bool disposing)
	{
		if (disposed)
		{
			return;
		}
		lock (PdfLibrary.SyncRoot)
		{
			if (handle != IntPtr.Zero)
			{
				DestroyBitmap(handle);
			}
			// Zeroing inside the lock makes Handle return IntPtr.Zero after disposal.
			handle = IntPtr.Zero;
		}
		PdfLibrary.ReleaseReference6("PDFBitmap");
		disposed = true;
	}

	public void Dispose()
	{
		DisposeCore3(disposing: true);
		GC.SuppressFinalize(this);
	}

	[DllImport("pdfrenderer", EntryPoint = "FPDFBitmap_Destroy")]
	private static extern void DestroyBitmap(IntPtr bitmap);

	[DllImport("pdfrenderer", EntryPoint = "FPDFBitmap_Create")]
	private static extern IntPtr CreateBitmap(int width, int height, bool alpha);

	[DllImport("pdfrenderer", EntryPoint = "FPDFBitmap_FillRect")]
	private static extern void FillRect(IntPtr bitmap, int left, int top, int width, int height, int color);

	[DllImport("pdfrenderer", EntryPoint = "FPDFBitmap_GetBuffer")]
	private static extern IntPtr GetBuffer(IntPtr bitmap);

	[DllImport("pdfrenderer", EntryPoint = "FPDFBitmap_GetStride")]
	private static extern int GetStride(IntPtr bitmap);

	/// <summary>
	/// Both dimensions must match: a 100x50 bitmap gives true for (100, 50) and false for (100,
	/// 60).
	/// </summary>
	public bool IsSameSize5(int width, int height)
	{
		if (this.width == width)
		{
			return this.height == height;
		}
		return false;
	}

	/// <summary>
	/// other must be non-null, because its fields are read directly.
	/// </summary>
	public bool SameSizeAs1(PdfBitmap other)
	{
		if (width == other.width)
		{
			return height == other.height;
		}
		return false;
	}
}
