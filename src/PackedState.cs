/// <summary>
/// Holds nine byte settings and a 128-byte buffer, and copies the settings to and from that buffer.
/// SaveFromZero clears the buffer and writes the nine fields into bytes 0 to 8. LoadAllNine reads
/// those same bytes back in the same order. Each ResetToProfile method assigns a fixed set of nine
/// values to the fields only. The buffer changes only when SaveFromZero is called afterwards. The
/// field order in SaveFromZero and LoadAllNine must match, or values land in the wrong fields.
/// </summary>
public class PackedState
{
    /// <summary>
    /// These nine fields map in declaration order to Data indices 0 (Mode) through 8 (Tag).
    /// </summary>
    public byte Mode;
    public byte Channel;
    public byte Level;
    public byte Phase;
    public byte Weight;
    public byte Offset;
    public byte Gain;
    public byte Code;
    public byte Tag;
     

    /// <summary>
    /// Clears every byte of Data first, so bytes 9 and up are always zero after a save, whatever
    /// they held before. For example, after ResetToProfileA, Data starts 4,0,3,0,0,0,0,206,195 and
    /// the remaining 119 bytes are zero. If Data holds fewer than nine bytes, the clear succeeds
    /// but a later write throws IndexOutOfRangeException.
    /// </summary>
    public void SaveFromZero()
    {
        // Bounded by Data.Length rather than 128, because Data is public and may have been
        // replaced with an array of another size.
        for (int i = 0; i < Data.Length; i++)
        {
            Data[i] = 0;
        }
        // The post-increment moves the index one byte per field, so it ends at 9 after Tag.
        int startStreamPosition = 0;
        Data[startStreamPosition++] = Mode;
        Data[startStreamPosition++] = Channel;
        Data[startStreamPosition++] = Level;
        Data[startStreamPosition++] = Phase;
        Data[startStreamPosition++] = Weight;
        Data[startStreamPosition++] = Offset;
        Data[startStreamPosition++] = Gain;
        Data[startStreamPosition++] = Code;
        Data[startStreamPosition++] = Tag;
    }



    /// <summary>
    /// Sets the fields only and leaves Data untouched. SaveFromZero must follow for these values to
    /// reach the buffer. Every other ResetToProfile method works the same way.
    /// </summary>
    public void ResetToProfileA()
    {
        Mode = 4;
        Channel = 0;
        Level = 3;
        Phase = 0;
        Weight = 0;
        Offset = 0;
        Gain = 0;
        Code = 206;
        Tag = 195;
    }



    /// <summary>
    /// Like A, every field is assigned, so no value from an earlier profile or load survives the
    /// reset.
    /// </summary>
    public void ResetToProfileB()
    {
        Mode = 7;
        Channel = 0;
        Level = 2;
        Phase = 4;
        Weight = 0;
        Offset = 1;
        Gain = 0;
        Code = 116;
        Tag = 201;
    }



    public void ResetToProfileC()
    {
        Mode = 7;
        Channel = 3;
        Level = 1;
        Phase = 6;
        Weight = 1;
        Offset = 1;
        Gain = 0;
        Code = 54;
        Tag = 155;
    }



    public void ResetToProfileD()
    {
        Mode = 2;
        Channel = 3;
        Level = 8;
        Phase = 3;
        Weight = 0;
        Offset = 0;
        Gain = 0;
        Code = 162;
        Tag = 109;
    }



    public void ResetToProfileE()
    {
        Mode = 3;
        Channel = 3;
        Level = 2;
        Phase = 2;
        Weight = 0;
        Offset = 1;
        Gain = 0;
        Code = 15;
        Tag = 15;
    }



    public void ResetToProfileF()
    {
        Mode = 1;
        Channel = 4;
        Level = 0;
        Phase = 4;
        Weight = 0;
        Offset = 1;
        Gain = 1;
        Code = 0;
        Tag = 65;
    }



    public void ResetToProfileG()
    {
        Mode = 5;
        Channel = 6;
        Level = 6;
        Phase = 8;
        Weight = 0;
        Offset = 0;
        Gain = 0;
        Code = 99;
        Tag = 122;
    }



    public void ResetToProfileH()
    {
        Mode = 1;
        Channel = 2;
        Level = 6;
        Phase = 4;
        Weight = 0;
        Offset = 0;
        Gain = 1;
        Code = 176;
        Tag = 31;
    }



    public void ResetToProfileI()
    {
        Mode = 5;
        Channel = 6;
        Level = 8;
        Phase = 2;
        Weight = 0;
        Offset = 0;
        Gain = 0;
        Code = 10;
        Tag = 57;
    }



    public void ResetToProfileJ()
    {
        Mode = 2;
        Channel = 6;
        Level = 2;
        Phase = 8;
        Weight = 1;
        Offset = 0;
        Gain = 0;
        Code = 23;
        Tag = 151;
    }



    public void ResetToProfileK()
    {
        Mode = 6;
        Channel = 5;
        Level = 4;
        Phase = 1;
        Weight = 1;
        Offset = 0;
        Gain = 1;
        Code = 24;
        Tag = 106;
    }



    public void ResetToProfileL()
    {
        Mode = 2;
        Channel = 8;
        Level = 4;
        Phase = 3;
        Weight = 0;
        Offset = 0;
        Gain = 0;
        Code = 246;
        Tag = 61;
    }



    public void ResetToProfileM()
    {
        Mode = 3;
        Channel = 1;
        Level = 6;
        Phase = 2;
        Weight = 0;
        Offset = 1;
        Gain = 0;
        Code = 192;
        Tag = 184;
    }



    public void ResetToProfileN()
    {
        Mode = 0;
        Channel = 1;
        Level = 7;
        Phase = 4;
        Weight = 0;
        Offset = 0;
        Gain = 0;
        Code = 157;
        Tag = 104;
    }



    public void ResetToProfileO()
    {
        Mode = 7;
        Channel = 5;
        Level = 1;
        Phase = 6;
        Weight = 0;
        Offset = 1;
        Gain = 1;
        Code = 158;
        Tag = 193;
    }



    public void ResetToProfileP()
    {
        Mode = 3;
        Channel = 4;
        Level = 0;
        Phase = 5;
        Weight = 0;
        Offset = 0;
        Gain = 1;
        Code = 13;
        Tag = 6;
    }



    /// <summary>
    /// Reads the same nine indices that SaveFromZero writes. Bytes 9 and up are ignored, so they
    /// have no effect on the fields. It does not clear Data first, so reading without a prior save
    /// returns whatever the buffer holds, which is zeros for a fresh instance.
    /// </summary>
    public void LoadAllNine()
    {
        int startStreamPosition = 0;
        Mode = Data[startStreamPosition++];
        Channel = Data[startStreamPosition++];
        Level = Data[startStreamPosition++];
        Phase = Data[startStreamPosition++];
        Weight = Data[startStreamPosition++];
        Offset = Data[startStreamPosition++];
        Gain = Data[startStreamPosition++];
        Code = Data[startStreamPosition++];
        // No increment here because Tag is the last byte read.
        Tag = Data[startStreamPosition];
    }



    /// <summary>
    /// Follows the same pattern as the earlier profiles, even though it sits after LoadAllNine.
    /// </summary>
    public void ResetToProfileQ()
    {
        Mode = 0;
        Channel = 4;
        Level = 0;
        Phase = 3;
        Weight = 0;
        Offset = 1;
        Gain = 0;
        Code = 174;
        Tag = 98;
    }



    public void ResetToProfileR()
    {
        Mode = 1;
        Channel = 4;
        Level = 2;
        Phase = 8;
        Weight = 0;
        Offset = 0;
        Gain = 1;
        Code = 128;
        Tag = 176;
    }




    /// <summary>
    /// Only indices 0 to 8 carry data. Replacing this array changes what both SaveFromZero and
    /// LoadAllNine use.
    /// </summary>
    public byte[] Data = new byte[128];


}
