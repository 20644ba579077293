using System.IO;
using System.Text;

/// <summary>
/// Reads a RIFF file (AVI) element by element. Open reads the RIFF header and leaves the bytes
/// of the form in FormSize; each step reads one element: a LIST goes to the list action with
/// its type and size, any other chunk to the chunk selector with its FOURCC and size. After either
/// callback the reader stands at the next element, whatever the callback read.
/// </summary>
public class ChunkReader
{
    public delegate void ChunkSelector(ChunkReader reader, int id, int length, int paddedLength);

    public delegate void ChunkAction(ChunkReader reader, int id, int remaining);

    public static readonly int RiffTag = ToFourCC("RIFF");
    public static readonly int ListTag = ToFourCC("LIST");

    /// <summary>
    /// Bytes of the RIFF form after its type, as the header gives them.
    /// </summary>
    public int FormSize;

    /// <summary>
    /// The RIFF form type, e.g. "AVI ".
    /// </summary>
    public int FormType;

    private FileStream stream;
    private BinaryReader reader;

    public ChunkReader()
    {
    }

    public static int ToFourCC(string tag)
    {
        return tag[0] | (tag[1] << 8) | (tag[2] << 16) | (tag[3] << 24);
    }

    public static string FromFourCC(int id)
    {
        return new string(new char[] { (char)(id & 0xFF), (char)((id >> 8) & 0xFF), (char)((id >> 16) & 0xFF), (char)((id >> 24) & 0xFF) });
    }

    /// <summary>
    /// Opens the file and reads its RIFF header; a file that is not RIFF throws.
    /// </summary>
    public void Open(string path)
    {
        stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        reader = new BinaryReader(stream);
        if (stream.Length < 12 || reader.ReadInt32() != RiffTag)
        {
            Close();
            throw new InvalidDataException("not a RIFF file: " + path);
        }
        FormSize = reader.ReadInt32() - 4;
        FormType = reader.ReadInt32();
    }

    /// <summary>
    /// Reads the next element and hands it on; remaining shrinks by the element's whole size.
    /// Returns false when no whole element header is left (also at the end of a cut file).
    /// </summary>
    public bool ReadElement(ref int remaining, ChunkSelector chunk, ChunkAction list)
    {
        if (remaining < 8 || stream.Position + 8 > stream.Length)
        {
            return false;
        }
        int id = reader.ReadInt32();
        int size = reader.ReadInt32();
        remaining -= 8;
        long start = stream.Position;
        if (id == ListTag || id == RiffTag)
        {
            int type = reader.ReadInt32();
            remaining -= size;
            if (list != null) list(this, type, size - 4);
            stream.Position = start + size;
        }
        else
        {
            int padded = size + (size & 1);
            remaining -= padded;
            if (chunk != null) chunk(this, id, size, padded);
            stream.Position = start + padded;
        }
        return true;
    }

    public byte[] ReadData(int length)
    {
        return reader.ReadBytes(length);
    }

    public string ReadText(int length)
    {
        return Encoding.ASCII.GetString(reader.ReadBytes(length));
    }

    public void Close()
    {
        if (reader != null) reader.Dispose();
        reader = null;
        stream = null;
    }
}
