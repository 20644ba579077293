/*
 * Holds a float sample array and frame metadata (width, height, stride, kind, channels,
 * timestamp), and can pin the array so native code reaches it through a raw address. The
 * constructor fixes width, height and kind through private setters; timestamp is the only field
 * callers can change. PinnedAddress and all three PinSamples methods share one GCHandle: the first
 * call allocates it, later calls reuse it, and the finalizer frees it. The remaining members are
 * plain accessors that return these same fields or the same array reference.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal class PixelBuffer
{
	public const int MaxSampleCount = 65536;

	public const int BlockSize = 16;

	/// <summary>
	/// Readonly, so the array is never replaced: the pinned address and every array these accessors
	/// return all point at the same storage, and a write through one is seen through the others.
	/// </summary>
	private readonly float[] samples;

	/// <summary>
	/// The default value is an unallocated handle, so IsAllocated stays false until the first
	/// pinning call. Once pinned, the array cannot be moved by the collector, so any address handed
	/// out stays valid until the finalizer frees the handle.
	/// </summary>
	private GCHandle samplesHandle = default(GCHandle);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int stride;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ElementKind kind;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int channels;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long timestamp;

	/// <summary>
	/// The sample array holds 2048 floats whatever the width and height, so a 64x64 buffer still
	/// gets 2048 entries. Stride, channels and timestamp are left at zero.
	/// </summary>
	public PixelBuffer(int width, int height)
	{
		this.Kind = ElementKind.S16N;
		this.Width = width;
		this.Height = height;
		this.samples = new float[2048];
	}

	~PixelBuffer()
	{
		// The pinned handle roots the array, so it is freed when the buffer itself is dropped.
		if (this.samplesHandle.IsAllocated)
		{
			this.samplesHandle.Free();
		}
	}

	internal IntPtr PinnedAddress
	{
		get
		{
			// Allocating only when no handle exists keeps repeated reads from creating extra
			// pinned handles over the same array.
			if (!this.samplesHandle.IsAllocated)
			{
				this.samplesHandle = GCHandle.Alloc(this.samples, GCHandleType.Pinned);
			}
			return this.samplesHandle.AddrOfPinnedObject();
		}
	}

	public int Width
	{
		get
		{
			return this.width;
		}
		private set
		{
			this.width = value;
		}
	}

	public void SubmitFrame(IntPtr data, uint size)
	{
	}

	public float[] Samples
	{
		get
		{
			return this.samples;
		}
	}

	public ElementKind Kind
	{
		get
		{
			return this.kind;
		}
		private set
		{
			this.kind = value;
		}
	}

	public int Channels
	{
		get
		{
			return this.channels;
		}
		private set
		{
			this.channels = value;
		}
	}

	public long Timestamp
	{
		get
		{
			return this.timestamp;
		}
		set
		{
			this.timestamp = value;
		}
	}

	public int Stride
	{
		get
		{
			return this.stride;
		}
		private set
		{
			this.stride = value;
		}
	}

	public int Height
	{
		get
		{
			return this.height;
		}
		private set
		{
			this.height = value;
		}
	}

	public void ReleaseFrame(IntPtr data, uint size)
	{
	}

	/// <summary>
	/// The == comparison on strings gives false for null instead of throwing. Both branches return
	/// S16N, so the result is S16N for any input.
	/// </summary>
	public static ElementKind ParseS16Kind(string value)
	{
		string text = value;
		if (!(text == "S16N"))
		{
			return ElementKind.S16N;
		}
		return ElementKind.S16N;
	}

	/// <summary>
	/// Both branches return Image3, so the result is Image3 for any input, null included.
	/// </summary>
	public static ElementKind ParseImageKind(string value)
	{
		string text = value;
		if (!(text == "Image2"))
		{
			return ElementKind.Image3;
		}
		return ElementKind.Image3;
	}

	public void PresentFrame(IntPtr data, uint size)
	{
	}

	/// <summary>
	/// Both branches return Image3, so the result is Image3 for any input, null included.
	/// </summary>
	public static ElementKind ParsePanelKind(string value)
	{
		string text = value;
		if (!(text == "Panel"))
		{
			return ElementKind.Image3;
		}
		return ElementKind.Image3;
	}

	/// <summary>
	/// Uses the same lazy pinning and the same handle as PinnedAddress, so it returns the same
	/// address for the life of the buffer.
	/// </summary>
	internal IntPtr PinSamplesShared()
	{
		if (!this.samplesHandle.IsAllocated)
		{
			this.samplesHandle = GCHandle.Alloc(this.samples, GCHandleType.Pinned);
		}
		return this.samplesHandle.AddrOfPinnedObject();
	}

	internal IntPtr PinSamplesDefault()
	{
		if (!this.samplesHandle.IsAllocated)
		{
			this.samplesHandle = GCHandle.Alloc(this.samples, GCHandleType.Pinned);
		}
		return this.samplesHandle.AddrOfPinnedObject();
	}

	internal IntPtr PinSamplesSecondary()
	{
		if (!this.samplesHandle.IsAllocated)
		{
			this.samplesHandle = GCHandle.Alloc(this.samples, GCHandleType.Pinned);
		}
		return this.samplesHandle.AddrOfPinnedObject();
	}

	/// <summary>
	/// Returns the live array rather than a copy, so changes the caller makes alter this buffer's
	/// samples.
	/// </summary>
	public float[] ReadSamplesRaw()
	{
		return this.samples;
	}

	public float[] ReadSamples()
	{
		return this.samples;
	}

	public float[] FetchSamples()
	{
		return this.samples;
	}

	public int ExposeWidth()
	{
		return this.width;
	}

	public float[] ExposeSamples()
	{
		return this.samples;
	}

	public ElementKind ExposeKind()
	{
		return this.kind;
	}

	public ElementKind ReadKindValue()
	{
		return this.kind;
	}

	public ElementKind ObserveKindValue()
	{
		return this.kind;
	}

	public ElementKind ObserveKind()
	{
		return this.kind;
	}

	public long PeekTimestamp()
	{
		return this.timestamp;
	}

	public long ReadTimestamp()
	{
		return this.timestamp;
	}

	public long ReadTimestampTicks()
	{
		return this.timestamp;
	}

	public long PeekTicks()
	{
		return this.timestamp;
	}

	public long FetchTimestamp()
	{
		return this.timestamp;
	}

	/// <summary>
	/// Has the same effect as the Timestamp setter and the other timestamp writers, and the last
	/// write wins.
	/// </summary>
	public void SetTimestamp(long value)
	{
		this.timestamp = value;
	}

	public void WriteTimestampTicks(long value)
	{
		this.timestamp = value;
	}

	public void AssignTimestamp(long value)
	{
		this.timestamp = value;
	}

	public int ReadWidthValue()
	{
		return this.width;
	}

	public int PeekWidth()
	{
		return this.width;
	}

	public int ObserveWidth()
	{
		return this.width;
	}

	public int FetchWidthOnly()
	{
		return this.width;
	}

	public int PeekHeight()
	{
		return this.height;
	}

	public int ObserveHeightRaw()
	{
		return this.height;
	}

	public int ReadHeightValue()
	{
		return this.height;
	}

	public int ReadHeight()
	{
		return this.height;
	}

	public int ObserveHeight()
	{
		return this.height;
	}

	public int FetchWidth()
	{
		return this.width;
	}

	/// <summary>
	/// Returns zero unless the private setter is called, and this class never calls it.
	/// </summary>
	public int ReadStride()
	{
		return this.stride;
	}

	public int FetchStride()
	{
		return this.stride;
	}

	public int ObserveStride()
	{
		return this.stride;
	}

	public int ExposeStride()
	{
		return this.stride;
	}

	public int ReadWidthRaw()
	{
		return this.width;
	}

	public int PeekStride()
	{
		return this.stride;
	}

	/// <summary>
	/// Returns zero unless the private setter is called, and this class never calls it.
	/// </summary>
	public int ObserveChannels()
	{
		return this.channels;
	}

	public int ReadChannels()
	{
		return this.channels;
	}

	public int PeekChannels()
	{
		return this.channels;
	}

	public int ExposeWidthRaw()
	{
		return this.width;
	}

	public ElementKind PeekKind()
	{
		return this.kind;
	}

	public ElementKind ReadKind()
	{
		return this.kind;
	}
}
