/*
 * Packs a record's fields into a fixed 42-byte layout at the start of its 128-byte Buffer, and
 * reads them back out. WriteLayoutF serialises the fields into Buffer, and ParseLayoutJ reverses
 * it using the same field order and widths, so the two must change together. Buffer is the only
 * state they share. ClearFlags zeroes the fields but leaves Buffer alone.
 */
using System;

public class PacketRecord
{
    public byte Kind;
    public int Sequence;
    public int Checksum;
    public byte Enabled;
    public byte Locked;
    public byte Visible;
    public byte Active;
    public byte Hidden;
    public byte Priority;
    public byte Ready;
    public byte Required;
    public byte Shared;
    public byte Cached;
    public byte Dirty;
    public byte Compressed;
    public byte Deleted;
    public byte Expired;
    public byte Pinned;
    public int Width;
    public int Height;
    public int Offset;
    public int Length;
    public byte Tag;
    public byte Terminator;

    /// <summary>
    /// Only bytes 0 to 41 hold fields. Both methods need at least 42 bytes here, or indexing
    /// throws, because this public field can be replaced.
    /// </summary>
    public byte[] Buffer = new byte[128];

    /// <summary>
    /// Resets every field to zero, but Buffer keeps its last written or loaded bytes.
    /// </summary>
    public void ClearFlags()
    {
        Kind = 0;
        Sequence = 0;
        Checksum = 0;
        Enabled = 0;
        Locked = 0;
        Visible = 0;
        Active = 0;
        Hidden = 0;
        Priority = 0;
        Ready = 0;
        Required = 0;
        Shared = 0;
        Cached = 0;
        Dirty = 0;
        Compressed = 0;
        Deleted = 0;
        Expired = 0;
        Pinned = 0;
        Width = 0;
        Height = 0;
        Offset = 0;
        Length = 0;
        Tag = 0;
        Terminator = 0;
    }

    public void WriteLayoutF()
    {
        // Zeroing the whole array first makes bytes 42 to 127 come out as zero, not left over from
        // earlier contents.
        for (int i = 0; i < Buffer.Length; i++)
        {
            Buffer[i] = 0;
        }
        int offset = 0;
        Buffer[offset++] = Kind;
        // Multi-byte ints are copied with BitConverter, so their byte order follows the machine's
        // endianness. Each int takes 4 bytes.
        System.Array.Copy(System.BitConverter.GetBytes(Sequence), 0, Buffer, offset, 4);
        offset += 4;
        System.Array.Copy(System.BitConverter.GetBytes(Checksum), 0, Buffer, offset, 4);
        offset += 4;
        // The fifteen single-byte flags fill offsets 9 to 23.
        Buffer[offset++] = Enabled;
        Buffer[offset++] = Locked;
        Buffer[offset++] = Visible;
        Buffer[offset++] = Active;
        Buffer[offset++] = Hidden;
        Buffer[offset++] = Priority;
        Buffer[offset++] = Ready;
        Buffer[offset++] = Required;
        Buffer[offset++] = Shared;
        Buffer[offset++] = Cached;
        Buffer[offset++] = Dirty;
        Buffer[offset++] = Compressed;
        Buffer[offset++] = Deleted;
        Buffer[offset++] = Expired;
        Buffer[offset++] = Pinned;
        // Width, Height, Offset and Length occupy offsets 24, 28, 32 and 36.
        System.Array.Copy(System.BitConverter.GetBytes(Width), 0, Buffer, offset, 4);
        offset += 4;
        System.Array.Copy(System.BitConverter.GetBytes(Height), 0, Buffer, offset, 4);
        offset += 4;
        System.Array.Copy(System.BitConverter.GetBytes(Offset), 0, Buffer, offset, 4);
        offset += 4;
        System.Array.Copy(System.BitConverter.GetBytes(Length), 0, Buffer, offset, 4);
        offset += 4;
        Buffer[offset++] = Tag;
        // Terminator lands at offset 41, so offset ends at 42.
        Buffer[offset++] = Terminator;
    }

    /// <summary>
    /// Reads fields in exactly the order and widths WriteLayoutF wrote them. It never looks past
    /// byte 41 and does not modify Buffer.
    /// </summary>
    public void ParseLayoutJ()
    {
        int offset = 0;
        Kind = Buffer[offset++];
        Sequence = System.BitConverter.ToInt32(Buffer, offset);
        offset += 4;
        Checksum = System.BitConverter.ToInt32(Buffer, offset);
        offset += 4;
        Enabled = Buffer[offset++];
        Locked = Buffer[offset++];
        Visible = Buffer[offset++];
        Active = Buffer[offset++];
        Hidden = Buffer[offset++];
        Priority = Buffer[offset++];
        Ready = Buffer[offset++];
        Required = Buffer[offset++];
        Shared = Buffer[offset++];
        Cached = Buffer[offset++];
        Dirty = Buffer[offset++];
        Compressed = Buffer[offset++];
        Deleted = Buffer[offset++];
        Expired = Buffer[offset++];
        Pinned = Buffer[offset++];
        Width = System.BitConverter.ToInt32(Buffer, offset);
        offset += 4;
        Height = System.BitConverter.ToInt32(Buffer, offset);
        offset += 4;
        Offset = System.BitConverter.ToInt32(Buffer, offset);
        offset += 4;
        Length = System.BitConverter.ToInt32(Buffer, offset);
        offset += 4;
        Tag = Buffer[offset++];
        // After this read, offset is 42, matching the writer's end.
        Terminator = Buffer[offset++];
    }
}
