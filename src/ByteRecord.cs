public partial class ByteRecord
{
    /// <summary>
    /// Each of the 27 slots holds one byte (0 to 255). The load and reset methods here assign
    /// values only from 0 to 8, but the read methods copy raw buffer bytes into the slots with no
    /// range check.
    /// </summary>
    public byte Slot01;
    public byte Slot02;
    public byte Slot03;
    public byte Slot04;
    public byte Slot05;
    public byte Slot06;
    public byte Slot07;
    public byte Slot08;
    public byte Slot09;
    public byte Slot10;
    public byte Slot11;
    public byte Slot12;
    public byte Slot13;
    public byte Slot14;
    public byte Slot15;
    public byte Slot16;
    public byte Slot17;
    public byte Slot18;
    public byte Slot19;
    public byte Slot20;
    public byte Slot21;
    public byte Slot22;
    public byte Slot23;
    public byte Slot24;
    public byte Slot25;
    public byte Slot26;
    public byte Slot27;

    /// <summary>
    /// Reads slots from Buffer starting at position 1, so Buffer[0] is never read. The index
    /// advances only on lines with index++, which reads first and then moves on. Several slots
    /// therefore take the same byte: Slot01 and Slot02 both get Buffer[1], and Slot03 to Slot06 all
    /// get Buffer[2]. The index makes 11 advances, so the highest position read is 11, and Buffer
    /// must hold at least 12 bytes or an IndexOutOfRangeException is thrown.
    /// </summary>
    public void ReadFromBuffer()
    {
        int index = 1;
        this.Slot01 = Buffer[index];
        this.Slot02 = Buffer[index++];
        this.Slot03 = Buffer[index];
        this.Slot04 = Buffer[index];
        this.Slot05 = Buffer[index];
        this.Slot06 = Buffer[index++];
        this.Slot07 = Buffer[index++];
        this.Slot08 = Buffer[index++];
        this.Slot09 = Buffer[index];
        this.Slot10 = Buffer[index];
        this.Slot11 = Buffer[index];
        this.Slot12 = Buffer[index];
        this.Slot13 = Buffer[index];
        this.Slot14 = Buffer[index++];
        this.Slot15 = Buffer[index++];
        this.Slot16 = Buffer[index++];
        this.Slot17 = Buffer[index];
        this.Slot18 = Buffer[index];
        this.Slot19 = Buffer[index];
        this.Slot20 = Buffer[index++];
        this.Slot21 = Buffer[index];
        this.Slot22 = Buffer[index];
        this.Slot23 = Buffer[index++];
        this.Slot24 = Buffer[index];
        this.Slot25 = Buffer[index++];
        this.Slot26 = Buffer[index];
        this.Slot27 = Buffer[index++];
    }

    /// <summary>
    /// Overwrites all 27 slots with fixed values and never touches Buffer, so a write method must
    /// run afterwards for the values to reach the buffer. Slot02 becomes 4 and Slot11 becomes 2;
    /// every other slot becomes 0 or 1.
    /// </summary>
    public void ResetDefaults()
    {
        Slot01 = 0;
        Slot02 = 4;
        Slot03 = 0;
        Slot04 = 1;
        Slot05 = 1;
        Slot06 = 1;
        Slot07 = 0;
        Slot08 = 0;
        Slot09 = 1;
        Slot10 = 1;
        Slot11 = 2;
        Slot12 = 1;
        Slot13 = 1;
        Slot14 = 1;
        Slot15 = 1;
        Slot16 = 0;
        Slot17 = 1;
        Slot18 = 1;
        Slot19 = 0;
        Slot20 = 1;
        Slot21 = 1;
        Slot22 = 0;
        Slot23 = 1;
        Slot24 = 0;
        Slot25 = 0;
        Slot26 = 1;
        Slot27 = 0;
    }

    /// <summary>
    /// Packs the slots into Buffer from position 1 onward. Where index is not advanced, the next
    /// assignment lands on the same position and replaces the one before. Tracing the steps,
    /// positions 1 to 4 get Slot01 to Slot04, and position 5 ends with Slot10 after Slot05 to
    /// Slot09 are each overwritten. The last write goes to position 13, so Buffer needs at least 14
    /// bytes.
    /// </summary>
    public void WriteToBuffer()
    {
        // Starts at 1, so Buffer[0] keeps whatever it held before. Every position after the last
        // slot written stays zero.
        for (int i = 1; i < Buffer.Length; i++)
        {
            Buffer[i] = 0;
        }
        int index = 1;
        Buffer[index++] = Slot01;
        Buffer[index++] = Slot02;
        Buffer[index++] = Slot03;
        Buffer[index++] = Slot04;
        Buffer[index] = Slot05;
        Buffer[index] = Slot06;
        Buffer[index] = Slot07;
        Buffer[index] = Slot08;
        Buffer[index] = Slot09;
        Buffer[index++] = Slot10;
        Buffer[index] = Slot11;
        Buffer[index] = Slot12;
        Buffer[index] = Slot13;
        Buffer[index++] = Slot14;
        Buffer[index] = Slot15;
        Buffer[index++] = Slot16;
        Buffer[index++] = Slot17;
        Buffer[index] = Slot18;
        Buffer[index++] = Slot19;
        Buffer[index++] = Slot20;
        Buffer[index] = Slot21;
        Buffer[index++] = Slot22;
        Buffer[index] = Slot23;
        Buffer[index++] = Slot24;
        Buffer[index] = Slot25;
        Buffer[index] = Slot26;
        Buffer[index] = Slot27;
    }

    /// <summary>
    /// Same packing idea, but the buffer is first filled with ones, including Buffer[0], so
    /// unwritten positions read as 1 rather than 0. The index advances 10 times, and Slot19 to
    /// Slot24 all write to position 9, where Slot24 remains. The last write is at position 11, so
    /// Buffer needs at least 12 bytes.
    /// </summary>
    public void FillOnesAndWrite()
    {
        for (int i = 0; i < Buffer.Length; i++)
        {
            Buffer[i] = 1;
        }
        int index = 1;
        Buffer[index++] = Slot01;
        Buffer[index] = Slot02;
        Buffer[index++] = Slot03;
        Buffer[index] = Slot04;
        Buffer[index] = Slot05;
        Buffer[index] = Slot06;
        Buffer[index++] = Slot07;
        Buffer[index] = Slot08;
        Buffer[index] = Slot09;
        Buffer[index++] = Slot10;
        Buffer[index] = Slot11;
        Buffer[index++] = Slot12;
        Buffer[index++] = Slot13;
        Buffer[index] = Slot14;
        Buffer[index++] = Slot15;
        Buffer[index] = Slot16;
        Buffer[index] = Slot17;
        Buffer[index++] = Slot18;
        Buffer[index] = Slot19;
        Buffer[index] = Slot20;
        Buffer[index] = Slot21;
        Buffer[index] = Slot22;
        Buffer[index] = Slot23;
        Buffer[index] = Slot24;
        Buffer[index++] = Slot25;
        Buffer[index++] = Slot26;
        Buffer[index] = Slot27;
    }

    /// <summary>
    /// The clearing loop skips Buffer[0], but the packing starts at index 0, so Buffer[0] is
    /// overwritten anyway. It ends holding Slot03, because Slot01 and Slot02 go to the same
    /// position first. The last write is at position 12, so Buffer needs at least 13 bytes.
    /// </summary>
    public void WriteVariantTwo()
    {
        for (int i = 1; i < Buffer.Length; i++)
        {
            Buffer[i] = 0;
        }
        int index = 0;
        Buffer[index] = Slot01;
        Buffer[index] = Slot02;
        Buffer[index++] = Slot03;
        Buffer[index] = Slot04;
        Buffer[index] = Slot05;
        Buffer[index++] = Slot06;
        Buffer[index] = Slot07;
        Buffer[index++] = Slot08;
        Buffer[index] = Slot09;
        Buffer[index++] = Slot10;
        Buffer[index] = Slot11;
        Buffer[index++] = Slot12;
        Buffer[index++] = Slot13;
        Buffer[index++] = Slot14;
        Buffer[index] = Slot15;
        Buffer[index] = Slot16;
        Buffer[index++] = Slot17;
        Buffer[index] = Slot18;
        Buffer[index++] = Slot19;
        Buffer[index++] = Slot20;
        Buffer[index] = Slot21;
        Buffer[index++] = Slot22;
        Buffer[index++] = Slot23;
        Buffer[index] = Slot24;
        Buffer[index] = Slot25;
        Buffer[index] = Slot26;
        Buffer[index++] = Slot27;
    }

    /// <summary>
    /// Sets all 27 slots to a fixed pattern of zeros and ones and leaves Buffer unchanged. Because
    /// every slot is assigned, nothing from an earlier load or read survives.
    /// </summary>
    public void LoadPresetA()
    {
        Slot01 = 0;
        Slot02 = 1;
        Slot03 = 0;
        Slot04 = 0;
        Slot05 = 1;
        Slot06 = 0;
        Slot07 = 1;
        Slot08 = 1;
        Slot09 = 0;
        Slot10 = 1;
        Slot11 = 0;
        Slot12 = 0;
        Slot13 = 1;
        Slot14 = 0;
        Slot15 = 1;
        Slot16 = 0;
        Slot17 = 1;
        Slot18 = 0;
        Slot19 = 0;
        Slot20 = 0;
        Slot21 = 1;
        Slot22 = 0;
        Slot23 = 0;
        Slot24 = 1;
        Slot25 = 1;
        Slot26 = 1;
        Slot27 = 0;
    }

    /// <summary>
    /// Assigns every slot, so the result does not depend on prior state. Slot03 is 2, Slot11 is 7,
    /// and the rest are 0 or 1.
    /// </summary>
    public void LoadPresetB()
    {
        Slot01 = 1;
        Slot02 = 1;
        Slot03 = 2;
        Slot04 = 0;
        Slot05 = 1;
        Slot06 = 1;
        Slot07 = 0;
        Slot08 = 0;
        Slot09 = 1;
        Slot10 = 0;
        Slot11 = 7;
        Slot12 = 1;
        Slot13 = 0;
        Slot14 = 0;
        Slot15 = 0;
        Slot16 = 0;
        Slot17 = 1;
        Slot18 = 1;
        Slot19 = 1;
        Slot20 = 0;
        Slot21 = 0;
        Slot22 = 0;
        Slot23 = 0;
        Slot24 = 1;
        Slot25 = 0;
        Slot26 = 0;
        Slot27 = 0;
    }

    /// <summary>
    /// Advances the index on most steps, giving the widest layout of the write methods. Only
    /// Slot02, Slot06, Slot18, Slot25 and Slot26 are overwritten by the slot after them. The last
    /// write, Slot27, goes to position 22, so Buffer needs at least 23 bytes. Positions from 23
    /// onward are left at zero by the clearing loop.
    /// </summary>
    public void WriteVariantThree()
    {
        for (int i = 1; i < Buffer.Length; i++)
        {
            Buffer[i] = 0;
        }
        int index = 1;
        Buffer[index++] = Slot01;
        Buffer[index] = Slot02;
        Buffer[index++] = Slot03;
        Buffer[index++] = Slot04;
        Buffer[index++] = Slot05;
        Buffer[index] = Slot06;
        Buffer[index++] = Slot07;
        Buffer[index++] = Slot08;
        Buffer[index++] = Slot09;
        Buffer[index++] = Slot10;
        Buffer[index++] = Slot11;
        Buffer[index++] = Slot12;
        Buffer[index++] = Slot13;
        Buffer[index++] = Slot14;
        Buffer[index++] = Slot15;
        Buffer[index++] = Slot16;
        Buffer[index++] = Slot17;
        Buffer[index] = Slot18;
        Buffer[index++] = Slot19;
        Buffer[index++] = Slot20;
        Buffer[index++] = Slot21;
        Buffer[index++] = Slot22;
        Buffer[index++] = Slot23;
        Buffer[index++] = Slot24;
        Buffer[index] = Slot25;
        Buffer[index] = Slot26;
        Buffer[index++] = Slot27;
    }

    /// <summary>
    /// Starts at position 1 with the same clearing rule as WriteToBuffer, so Buffer[0] is kept.
    /// Slot01 goes to position 1, and Slot02 to Slot05 share position 2, where Slot05 remains. The
    /// final write of Slot27 lands on position 13, so Buffer needs at least 14 bytes.
    /// </summary>
    public void WriteVariantFour()
    {
        for (int i = 1; i < Buffer.Length; i++)
        {
            Buffer[i] = 0;
        }
        int index = 1;
        Buffer[index++] = Slot01;
        Buffer[index] = Slot02;
        Buffer[index] = Slot03;
        Buffer[index] = Slot04;
        Buffer[index++] = Slot05;
        Buffer[index] = Slot06;
        Buffer[index++] = Slot07;
        Buffer[index++] = Slot08;
        Buffer[index] = Slot09;
        Buffer[index++] = Slot10;
        Buffer[index] = Slot11;
        Buffer[index++] = Slot12;
        Buffer[index] = Slot13;
        Buffer[index++] = Slot14;
        Buffer[index] = Slot15;
        Buffer[index] = Slot16;
        Buffer[index++] = Slot17;
        Buffer[index] = Slot18;
        Buffer[index] = Slot19;
        Buffer[index++] = Slot20;
        Buffer[index] = Slot21;
        Buffer[index++] = Slot22;
        Buffer[index] = Slot23;
        Buffer[index++] = Slot24;
        Buffer[index] = Slot25;
        Buffer[index++] = Slot26;
        Buffer[index] = Slot27;
    }

    /// <summary>
    /// Assigns every slot; Slot02 becomes 7 and all other slots are 0 or 1. As with the other
    /// presets, call a write method afterwards to copy the values into Buffer.
    /// </summary>
    public void LoadPresetC()
    {
        Slot01 = 1;
        Slot02 = 7;
        Slot03 = 1;
        Slot04 = 0;
        Slot05 = 1;
        Slot06 = 0;
        Slot07 = 0;
        Slot08 = 0;
        Slot09 = 1;
        Slot10 = 1;
        Slot11 = 1;
        Slot12 = 0;
        Slot13 = 1;
        Slot14 = 1;
        Slot15 = 1;
        Slot16 = 1;
        Slot17 = 0;
        Slot18 = 1;
        Slot19 = 1;
        Slot20 = 1;
        Slot21 = 1;
        Slot22 = 1;
        Slot23 = 1;
        Slot24 = 1;
        Slot25 = 1;
        Slot26 = 1;
        Slot27 = 0;
    }

    /// <summary>
    /// Assigns every slot. Slot02 is 5, Slot03 is 2 and Slot11 is 7; the remaining slots are 0 or
    /// 1.
    /// </summary>
    public void LoadPresetD()
    {
        Slot01 = 1;
        Slot02 = 5;
        Slot03 = 2;
        Slot04 = 1;
        Slot05 = 1;
        Slot06 = 1;
        Slot07 = 0;
        Slot08 = 0;
        Slot09 = 1;
        Slot10 = 1;
        Slot11 = 7;
        Slot12 = 0;
        Slot13 = 1;
        Slot14 = 0;
        Slot15 = 1;
        Slot16 = 1;
        Slot17 = 0;
        Slot18 = 1;
        Slot19 = 0;
        Slot20 = 1;
        Slot21 = 0;
        Slot22 = 1;
        Slot23 = 0;
        Slot24 = 1;
        Slot25 = 0;
        Slot26 = 0;
        Slot27 = 0;
    }

    /// <summary>
    /// Assigns every slot. Slot02 is 2 and Slot11 is 5; the remaining slots are 0 or 1.
    /// </summary>
    public void LoadPresetE()
    {
        Slot01 = 0;
        Slot02 = 2;
        Slot03 = 0;
        Slot04 = 0;
        Slot05 = 1;
        Slot06 = 0;
        Slot07 = 0;
        Slot08 = 0;
        Slot09 = 0;
        Slot10 = 0;
        Slot11 = 5;
        Slot12 = 1;
        Slot13 = 0;
        Slot14 = 1;
        Slot15 = 1;
        Slot16 = 0;
        Slot17 = 0;
        Slot18 = 0;
        Slot19 = 1;
        Slot20 = 0;
        Slot21 = 1;
        Slot22 = 1;
        Slot23 = 0;
        Slot24 = 1;
        Slot25 = 1;
        Slot26 = 0;
        Slot27 = 0;
    }

    /// <summary>
    /// Assigns every slot. Slot02 is 8, the largest value any preset assigns, and the remaining
    /// slots are 0 or 1.
    /// </summary>
    public void LoadPresetF()
    {
        Slot01 = 0;
        Slot02 = 8;
        Slot03 = 1;
        Slot04 = 1;
        Slot05 = 0;
        Slot06 = 0;
        Slot07 = 1;
        Slot08 = 0;
        Slot09 = 0;
        Slot10 = 1;
        Slot11 = 1;
        Slot12 = 1;
        Slot13 = 1;
        Slot14 = 1;
        Slot15 = 0;
        Slot16 = 0;
        Slot17 = 1;
        Slot18 = 0;
        Slot19 = 0;
        Slot20 = 1;
        Slot21 = 0;
        Slot22 = 0;
        Slot23 = 0;
        Slot24 = 1;
        Slot25 = 1;
        Slot26 = 0;
        Slot27 = 0;
    }

    /// <summary>
    /// Unlike ReadFromBuffer, this read advances on every step from position 0, so each slot gets
    /// its own byte: Slot01 is Buffer[0] and Slot27 is Buffer[26]. Buffer must hold at least 27
    /// bytes, and bytes past position 26 are ignored.
    /// </summary>
    public void ReadAllOctets()
    {
        int index = 0;
        Slot01 = Buffer[index++];
        Slot02 = Buffer[index++];
        Slot03 = Buffer[index++];
        Slot04 = Buffer[index++];
        Slot05 = Buffer[index++];
        Slot06 = Buffer[index++];
        Slot07 = Buffer[index++];
        Slot08 = Buffer[index++];
        Slot09 = Buffer[index++];
        Slot10 = Buffer[index++];
        Slot11 = Buffer[index++];
        Slot12 = Buffer[index++];
        Slot13 = Buffer[index++];
        Slot14 = Buffer[index++];
        Slot15 = Buffer[index++];
        Slot16 = Buffer[index++];
        Slot17 = Buffer[index++];
        Slot18 = Buffer[index++];
        Slot19 = Buffer[index++];
        Slot20 = Buffer[index++];
        Slot21 = Buffer[index++];
        Slot22 = Buffer[index++];
        Slot23 = Buffer[index++];
        Slot24 = Buffer[index++];
        Slot25 = Buffer[index++];
        Slot26 = Buffer[index++];
        Slot27 = Buffer[index++];
    }
}
