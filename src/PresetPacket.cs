/*
 * Holds nine one-byte settings and copies them to and from the start of a 128-byte buffer.
 * ClearThenWriteBuffer and ReadAllFields must keep the same field order. ResetDefaults changes
 * only the fields, not the buffer.
 */
using System;

public class PresetPacket
{
	public byte Channel;

	public byte Volume;

	public byte Depth;

	public byte Rate;

	public byte Pan;

	public byte Mute;

	public byte Solo;

	public byte Loop;

	public byte Priority;

	/// <summary>
	/// Only bytes 0 to 8 hold fields; the rest is padding.
	/// </summary>
	public byte[] Buffer = new byte[128];

	public void ResetDefaults()
	{
		this.Channel = 0;
		this.Volume = 0;
		this.Depth = 3;
		this.Rate = 8;
		this.Pan = 0;
		this.Mute = 1;
		this.Solo = 0;
		this.Loop = 1;
		this.Priority = 1;
	}

	public void ClearThenWriteBuffer()
	{
		// Zeroing first clears stale bytes past index 8.
		for (int i = 0; i < this.Buffer.Length; i++)
		{
			this.Buffer[i] = 0;
		}
		int num = 0;
		this.Buffer[num++] = this.Channel;
		this.Buffer[num++] = this.Volume;
		this.Buffer[num++] = this.Depth;
		this.Buffer[num++] = this.Rate;
		this.Buffer[num++] = this.Pan;
		this.Buffer[num++] = this.Mute;
		this.Buffer[num++] = this.Solo;
		this.Buffer[num++] = this.Loop;
		this.Buffer[num++] = this.Priority;
	}

	public void ReadAllFields()
	{
		// Reads whatever the buffer holds, so a buffer shorter than nine bytes throws
		// IndexOutOfRangeException.
		int num = 0;
		this.Channel = this.Buffer[num++];
		this.Volume = this.Buffer[num++];
		this.Depth = this.Buffer[num++];
		this.Rate = this.Buffer[num++];
		this.Pan = this.Buffer[num++];
		this.Mute = this.Buffer[num++];
		this.Solo = this.Buffer[num++];
		this.Loop = this.Buffer[num++];
		this.Priority = this.Buffer[num++];
	}
}
