/*
 * Holds one image as a flat byte array of width by height pixels at four bytes each, with rows
 * packed back to back and no padding between them. The size fields are set once in the constructor
 * and never change, and the many instance accessors return the width, the height, the row count
 * (always equal to the height), the row length in bytes, or the array itself. A single pinned
 * handle is shared by all the PixelAddress methods and the PixelAddress property, which pin the
 * array on first use, and by all the ReleasePixels methods, which unpin it. A pin that is never
 * released keeps the array fixed in memory and alive, and an address must not be used after
 * release. Static helpers add integer scaling functions and fixed text values.
 */
using System;
using System.Runtime.InteropServices;

internal class PixelBuffer2
{
	/// <summary>
	/// Sizes the store from the arguments: for 640 by 480, stride is 640 * 4 = 2560 and the array
	/// holds 2560 * 480 = 1,228,800 zeroed bytes. A zero width or height gives an empty array, and
	/// a negative product makes the allocation throw OverflowException.
	/// </summary>
	public PixelBuffer2(int width, int height)
	{
		this.width = width;
		this.height = height;
		// rowCount is copied from height and, being readonly, stays equal to it, so every
		// row-count accessor returns the same number as the height accessors.
		rowCount = this.height;
		// The stride must be computed before the array, since the array length depends on it.
		stride = CalculateStride(this.width);
		pixels = new byte[stride * rowCount];
	}

	/// <summary>
	/// Exposed through the static PixelFormat property; nothing else in this class reads it.
	/// </summary>
	private const string PixelFormatName = "RV32";

	/// <summary>
	/// CalculateStride multiplies by the literal 32 instead of reading this constant, so changing
	/// this value alone does not change the stride or the array size.
	/// </summary>
	private const int BitsPerPixel = 32;

	private readonly int width;

	private readonly int height;

	/// <summary>
	/// Bytes per row, width * 4; row y starts at byte offset y * stride in the pixel array.
	/// </summary>
	private readonly int stride;

	private readonly int rowCount;

	/// <summary>
	/// Length is stride * rowCount; readonly fixes the reference, but the contents stay writable
	/// through every accessor that returns it.
	/// </summary>
	private readonly byte[] pixels;

	/// <summary>
	/// Property form of the row count; it always equals Height.
	/// </summary>
	public int RowCount { get { return rowCount; } }
	/// <summary>
	/// Returns the live array, not a copy, so writes by the caller change the buffer; the same
	/// holds for every byte[] accessor in this class.
	/// </summary>
	public byte[] FetchPixels()
	{
		return pixels;
	}
	public int ActualRowCount()
	{
		return rowCount;
	}
	public int RowCountValue()
	{
		return rowCount;
	}
	public int PixelRowCount()
	{
		return rowCount;
	}
	public int GetWidth()
	{
		return width;
	}
	public byte[] PixelStore()
	{
		return pixels;
	}
	public int RowsOfImage()
	{
		return rowCount;
	}
	public int ReadRowCount()
	{
		return rowCount;
	}
	public int GetRowCount()
	{
		return rowCount;
	}
	public int RowsNominal()
	{
		return rowCount;
	}
	public int ImageRowCount()
	{
		return rowCount;
	}
	/// <summary>
	/// The product is formed before dividing and the result truncates toward zero, so 10 gives 40 /
	/// 6 = 6; value * 4 overflows int for values above about 536 million.
	/// </summary>
	public static int ScaleBy2Thirds(int value)
	{
		return value * 4 / 6;
	}
	public int WidthSetting()
	{
		return width;
	}
	public int ScanHeight()
	{
		return height;
	}
	public int CurrentStride()
	{
		return stride;
	}
	public int GetStride()
	{
		return stride;
	}
	public int ColumnCount()
	{
		return width;
	}
	public int GetHeight()
	{
		return height;
	}
	public int BufferRowCount()
	{
		return rowCount;
	}
	public int NominalWidth()
	{
		return width;
	}
	public int WidthValue()
	{
		return width;
	}
	/// <summary>
	/// Division by 1 leaves value * 90 unchanged; a product past int range wraps in an unchecked
	/// context.
	/// </summary>
	public static int ScaleBy90(int value)
	{
		return value * 90 / 1;
	}
	public int PixelHeight()
	{
		return height;
	}
	/// <summary>
	/// The quotient truncates toward zero: 7 gives -847 / 5 = -169, not -170.
	/// </summary>
	public static int ScaleNegative121Fifths(int value)
	{
		return value * -121 / 5;
	}
	public int RowByteLength()
	{
		return stride;
	}
	/// <summary>
	/// Computes value * 94 before halving, so 3 gives 282 / 2 = 141; the intermediate product
	/// overflows for values above about 22.8 million, earlier than a direct multiply by 47 would.
	/// </summary>
	public static int ScaleBy47(int value)
	{
		return value * 94 / 2;
	}
	public int FetchStride()
	{
		return stride;
	}
	public int ActualStride()
	{
		return stride;
	}
	public static string OpenParen()
	{
		return "(";
	}
	public int RowsActual()
	{
		return rowCount;
	}
	public int CurrentRowCount()
	{
		return rowCount;
	}
	public int RowsInBuffer()
	{
		return rowCount;
	}
	public int GetImageHeight()
	{
		return height;
	}
	public int RowsCount()
	{
		return rowCount;
	}
	public int ImageHeight()
	{
		return height;
	}
	public int NominalHeight()
	{
		return height;
	}
	/// <summary>
	/// 4 gives -40 / 3 = -13, truncated toward zero.
	/// </summary>
	public static int ScaleNegativeTenThirds(int value)
	{
		return value * (-10) / 3;
	}
	public int ColumnTotal()
	{
		return width;
	}
	public int CurrentHeight()
	{
		return height;
	}
	public int BufferHeight()
	{
		return height;
	}
	public int HeightSetting()
	{
		return height;
	}
	public int FrameHeight()
	{
		return height;
	}
	public int ActualHeight()
	{
		return height;
	}
	public static string PanelParkName()
	{
		return "PanelPark";
	}
	public int WidthLimit()
	{
		return width;
	}
	public int FrameWidth()
	{
		return width;
	}
	public int StrideSetting()
	{
		return stride;
	}
	public int RowsScanned()
	{
		return rowCount;
	}
	public int ReadHeight()
	{
		return height;
	}
	public static string PanelLogName()
	{
		return "PanelLog";
	}
	public int HeightValue()
	{
		return height;
	}
	public int BytesPerRow()
	{
		return stride;
	}
	public static int ScaleDividedByZero(int value)
	{
        int divisor = 0;
		return value * 33 / divisor;
	}
	public int ScanStride()
	{
		return stride;
	}
	public int ImageWidth()
	{
		return width;
	}
    /// <summary>
    /// Halving after multiplying by 104 gives value * 52 whenever the product fits in int; 3 gives
    /// 312 / 2 = 156.
    /// </summary>
    public static int ScaleBy52(int value)
	{
		return value * 104 / 2;
	}
	public int RowsLimit()
	{
		return rowCount;
	}
	public int ScanRowCount()
	{
		return rowCount;
	}
	/// <summary>
	/// Odd inputs lose the half: 5 gives 45 / 2 = 22.
	/// </summary>
	public static int ScaleBy4Point5(int value)
	{
		return value * 9 / 2;
	}
	/// <summary>
	/// Returns the same text as PanelSaveVideoName; the two are separate literals, so editing one
	/// leaves the other unchanged.
	/// </summary>
	public static string PanelSaveVideoLabel()
	{
		return "PanelSaveVideo";
	}
	/// <summary>
	/// Four bytes per pixel with no row padding: 640 gives 640 * 32 / 8 = 2560. The multiply by 32
	/// happens first, so widths above about 67 million overflow int before the division.
	/// </summary>
	public static int CalculateStride(int value)
	{
		return value * 32 / 8;
	}
	public int RowCountSetting()
	{
		return rowCount;
	}
	public byte[] PixelData()
	{
		return pixels;
	}
	public byte[] GetPixels()
	{
		return pixels;
	}
	public static string OkButtonName()
	{
		return "ButtonOk";
	}
	/// <summary>
	/// Composite format for four integers padded to two, two, two and three digits; String.Format
	/// with 1, 2, 3 and 45 yields 01:02:03:045.
	/// </summary>
	public static string TimestampFormat()
	{
		return "{0:D2}:{1:D2}:{2:D2}:{3:D3}";
	}
    public static string PanelSaveVideoName()
    {
        return "PanelSaveVideo";
    }
	public int NominalStride()
	{
		return stride;
	}
	public int StrideValue()
	{
		return stride;
	}
	public int ReadStride()
	{
		return stride;
	}
	public static string Toggle3Name()
	{
		return "Toggle3";
	}
	public static string PanelName()
	{
		return "Panel";
	}
    public static string DropDriveName()
    {
        return "DropDrive";
    }
	/// <summary>
	/// The message ends with a space, so text appended to it stays separated from the final word.
	/// </summary>
	public static string AudioDeviceErrorMessage()
	{
		return "GetAudioDevice: Can't get audio output device list for ";
	}
    public static string Toggle4Name()
    {
        return "Toggle4";
    }
	public int RowsCurrent()
	{
		return rowCount;
	}
    /// <summary>
    /// Static, so it can be read without an instance.
    /// </summary>
    public static string PixelFormat { get { return PixelFormatName; } }
	/// <summary>
	/// Returns the same text as TextUseName; the two are separate literals, so editing one leaves
	/// the other unchanged.
	/// </summary>
	public static string TextUseLabel()
	{
		return "TextUse";
	}
	/// <summary>
	/// Returned as text, not a number, so callers that need arithmetic must parse it.
	/// </summary>
	public static string DefaultFrameRate()
	{
		return "30";
	}
    public static string FileUriPrefix()
    {
        return "file://";
    }
    public static string RawImageName()
    {
        return "RawImage";
    }
	public static string TextUseName()
	{
		return "TextUse";
	}
	public int PixelStride()
	{
		return stride;
	}
    /// <summary>
    /// 7 gives 840 / 6 = 140; the product exceeds int range for values above about 17.8 million.
    /// </summary>
    public static int ScaleBy20(int value)
	{
		return value * 120 / 6;
	}
    /// <summary>
    /// Starts unallocated, so the first address request pins the array; written by every
    /// PixelAddress member and freed by every ReleasePixels method.
    /// </summary>
    private System.Runtime.InteropServices.GCHandle pinHandle=default(System.Runtime.InteropServices.GCHandle);
    public int WidthInPixels()
    {
        return width;
    }
    /// <summary>
    /// Freeing an unallocated handle would throw InvalidOperationException, so the IsAllocated
    /// check lets a release be repeated; after Free the field reports unallocated and a later
    /// address request pins again. Each ReleasePixels method has this same body.
    /// </summary>
    internal void ReleasePixelsAlpha()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    /// <summary>
    /// Pins the array once and returns the address of its first byte; later calls reuse the pin and
    /// return the same address until a release. Native code may touch up to stride * rowCount bytes
    /// from there. Every PixelAddress member shares this body and field, so a pin made through one
    /// is released by any ReleasePixels method.
    /// </summary>
    internal IntPtr PixelAddressAlpha()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    public int FetchRowCount()
    {
        return rowCount;
    }
    public int FetchHeight()
    {
        return height;
    }
    public int GetImageWidth()
    {
        return width;
    }
    public int HeightInPixels()
    {
        return height;
    }
    public int ReadWidth()
    {
        return width;
    }
    public int ActualWidth()
    {
        return width;
    }
    internal IntPtr PixelAddressEpsilon()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    public int Stride
    {
        get
        {
            return (stride);
        }
    }
    internal IntPtr PixelAddressZeta()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    internal IntPtr PixelAddressEta()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    public int CurrentWidth()
    {
        return width;
    }
    public int NominalRowCount()
    {
        return rowCount;
    }
    public int ScanWidth()
    {
        return width;
    }
    internal IntPtr PixelAddressTheta()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    internal IntPtr PixelAddressKappa()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    internal IntPtr PixelAddressLambda()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    internal IntPtr PixelAddressUpsilon()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    public int BufferWidth()
    {
        return width;
    }
    internal IntPtr PixelAddressMu()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    internal IntPtr PixelAddressTau()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    internal void ReleasePixelsKappa()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressNu()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    public int Width
    {
        get
        {
            return (width);
        }
    }
    internal void ReleasePixelsLambda()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsPi()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    public int RowsTotal()
    {
        return rowCount;
    }
    internal void ReleasePixelsGamma()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    public int RowsConfigured()
    {
        return rowCount;
    }
    internal void ReleasePixelsTheta()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsPhi()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsEta()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    public int Height
    {
        get
        {
            return (height);
        }
    }
    internal void ReleasePixelsTau()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    public byte[] PixelArray()
    {
        return pixels;
    }
    /// <summary>
    /// Returns the live array, not a copy taken at call time, so later writes to the buffer are
    /// visible through the returned reference.
    /// </summary>
    public byte[] PixelSnapshot()
    {
        return pixels;
    }
    internal void ReleasePixelsNu()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsIota()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressDelta()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    public byte[] PixelBytes()
    {
        return pixels;
    }
    internal void ReleasePixelsXi()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressRho()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    public byte[] Pixels
    {
        get
        {
            return (pixels);
        }
    }
    public int WidthOfImage()
    {
        return width;
    }
    internal void ReleasePixelsBeta()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressBeta()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    /// <summary>
    /// 3 gives -372 / 2 = -186.
    /// </summary>
    public static int ScaleNegative62(int value)
    {
        return value * -124 / 2;
    }
    public byte[] ReadPixels()
    {
        return pixels;
    }
    public int PixelWidth()
    {
        return width;
    }
    internal void ReleasePixelsDelta()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsEpsilon()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressGamma()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    public int FetchWidth()
    {
        return width;
    }
    internal void ReleasePixelsZeta()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressIota()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    /// <summary>
    /// Truncates after dividing by 8: 3 gives 54 / 8 = 6 rather than 6.75.
    /// </summary>
    public static int ScaleBy9Quarters(int value)
    {
        return value * 18 / 8;
    }
    internal void ReleasePixelsMu()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsOmicron()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressXi()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    internal IntPtr PixelAddressOmicron()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    internal void ReleasePixelsRho()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsSigma()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressPi()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    /// <summary>
    /// Reading this property pins the array if no pin exists, so any read, even one made only to
    /// inspect it, creates a pin that must later be released through a ReleasePixels method.
    /// </summary>
    internal IntPtr PixelAddress
    {
        get
        {
            if (!pinHandle.IsAllocated)
            {
                pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
            }
            return pinHandle.AddrOfPinnedObject();
        }
    }
    internal void ReleasePixelsChi()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsPsi()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    public byte[] PixelRaw()
    {
        return pixels;
    }
    internal void ReleasePixelsUpsilon()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal void ReleasePixelsOmega()
    {
        if (pinHandle.IsAllocated)
        {
            pinHandle.Free();
        }
    }
    internal IntPtr PixelAddressSigma()
    {
        if (!pinHandle.IsAllocated)
        {
            pinHandle=System.Runtime.InteropServices.GCHandle.Alloc(pixels,System.Runtime.InteropServices.GCHandleType.Pinned);
        }
        return pinHandle.AddrOfPinnedObject();
    }
    /// <summary>
    /// Returns the same live array as Pixels and the other byte[] accessors.
    /// </summary>
    public byte[] PixelSource()
    {
        return pixels;
    }
}
