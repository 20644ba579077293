public partial class ByteRecord
{
    /// <summary>
    /// Shared store for every pack and unpack method below. Slots sit at indices 0 to 26 or at 1 to
    /// 27, depending on the method, and the pack methods write filler into the remaining bytes up
    /// to 127. Because the field is public and assignable, a caller can swap in another array. The
    /// fill loops use its Length, but the slot positions are indexed directly, so a shorter array
    /// makes a method throw IndexOutOfRangeException partway through.
    /// </summary>
    public byte[] Buffer = new byte[128];

    /// <summary>
    /// Copies Buffer[0] through Buffer[26] into Slot01 through Slot27 in order. This inverts
    /// ClearThenPackFromStart and ClearThenPackAltLayout, which write that same layout, and ignores
    /// bytes from index 27 on. If Buffer is too short, the exception comes after earlier slots have
    /// already been overwritten, so the record can be left half updated.
    /// </summary>
    public void UnpackFromStart2()
    {
        // Post-increment reads Buffer[num] before advancing, so the first read is index 0 and num
        // ends at 27 after the last slot.
        int num = 0;
        this.Slot01 = this.Buffer[num++];
        this.Slot02 = this.Buffer[num++];
        this.Slot03 = this.Buffer[num++];
        this.Slot04 = this.Buffer[num++];
        this.Slot05 = this.Buffer[num++];
        this.Slot06 = this.Buffer[num++];
        this.Slot07 = this.Buffer[num++];
        this.Slot08 = this.Buffer[num++];
        this.Slot09 = this.Buffer[num++];
        this.Slot10 = this.Buffer[num++];
        this.Slot11 = this.Buffer[num++];
        this.Slot12 = this.Buffer[num++];
        this.Slot13 = this.Buffer[num++];
        this.Slot14 = this.Buffer[num++];
        this.Slot15 = this.Buffer[num++];
        this.Slot16 = this.Buffer[num++];
        this.Slot17 = this.Buffer[num++];
        this.Slot18 = this.Buffer[num++];
        this.Slot19 = this.Buffer[num++];
        this.Slot20 = this.Buffer[num++];
        this.Slot21 = this.Buffer[num++];
        this.Slot22 = this.Buffer[num++];
        this.Slot23 = this.Buffer[num++];
        this.Slot24 = this.Buffer[num++];
        this.Slot25 = this.Buffer[num++];
        this.Slot26 = this.Buffer[num++];
        this.Slot27 = this.Buffer[num++];
    }

    /// <summary>
    /// Same sequence as UnpackFromStart2 but starting at index 1, matching the layout written by
    /// FillOnesThenPackFromOne and FillOnesThenPackSkipFirst. Buffer[0] is never read, and Slot27
    /// comes from Buffer[27].
    /// </summary>
    public void UnpackFromOffsetOne2()
    {
        // Starting at 1 is the only difference from the start-zero readers. Reading a buffer
        // packed from index 0 with this method would shift every slot by one: Slot01 would receive
        // what was packed as Slot02.
        int num = 1;
        this.Slot01 = this.Buffer[num++];
        this.Slot02 = this.Buffer[num++];
        this.Slot03 = this.Buffer[num++];
        this.Slot04 = this.Buffer[num++];
        this.Slot05 = this.Buffer[num++];
        this.Slot06 = this.Buffer[num++];
        this.Slot07 = this.Buffer[num++];
        this.Slot08 = this.Buffer[num++];
        this.Slot09 = this.Buffer[num++];
        this.Slot10 = this.Buffer[num++];
        this.Slot11 = this.Buffer[num++];
        this.Slot12 = this.Buffer[num++];
        this.Slot13 = this.Buffer[num++];
        this.Slot14 = this.Buffer[num++];
        this.Slot15 = this.Buffer[num++];
        this.Slot16 = this.Buffer[num++];
        this.Slot17 = this.Buffer[num++];
        this.Slot18 = this.Buffer[num++];
        this.Slot19 = this.Buffer[num++];
        this.Slot20 = this.Buffer[num++];
        this.Slot21 = this.Buffer[num++];
        this.Slot22 = this.Buffer[num++];
        this.Slot23 = this.Buffer[num++];
        this.Slot24 = this.Buffer[num++];
        this.Slot25 = this.Buffer[num++];
        this.Slot26 = this.Buffer[num++];
        this.Slot27 = this.Buffer[num++];
    }

    /// <summary>
    /// Overwrites all 27 slots with fixed values and leaves Buffer untouched, so a pack method must
    /// run afterwards if Buffer is to reflect the preset. Across the six presets, Slot02, Slot03
    /// and Slot11 take values above 1, while every other slot is set to 0 or 1.
    /// </summary>
    public void ApplyPresetA()
    {
        this.Slot01 = 0;
        this.Slot02 = 4;
        this.Slot03 = 7;
        this.Slot04 = 1;
        this.Slot05 = 0;
        this.Slot06 = 0;
        this.Slot07 = 1;
        this.Slot08 = 1;
        this.Slot09 = 0;
        this.Slot10 = 1;
        this.Slot11 = 5;
        this.Slot12 = 1;
        this.Slot13 = 0;
        this.Slot14 = 0;
        this.Slot15 = 0;
        this.Slot16 = 1;
        this.Slot17 = 1;
        this.Slot18 = 1;
        this.Slot19 = 1;
        this.Slot20 = 1;
        this.Slot21 = 0;
        this.Slot22 = 1;
        this.Slot23 = 0;
        this.Slot24 = 0;
        this.Slot25 = 1;
        this.Slot26 = 1;
        this.Slot27 = 1;
    }

    /// <summary>
    /// Writes the start-one layout: Buffer[0] and every byte after index 27 end up as 1, and
    /// indices 1 to 27 hold Slot01 to Slot27. For example, after ApplyPresetA the buffer begins 1,
    /// 0, 4, 7, 1, and index 28 onward stays 1. UnpackFromOffsetOne2 reads it back.
    /// </summary>
    public void FillOnesThenPackFromOne()
    {
        // The fill covers the whole array, index 0 included, before the slots overwrite indices 1
        // to 27, so no byte keeps a value from an earlier pack.
        for (int i = 0; i < this.Buffer.Length; i++)
        {
            this.Buffer[i] = 1;
        }

		// Index 0 is skipped here, so it keeps the filler value 1 set just above.
		int num = 1;
        this.Buffer[num++] = this.Slot01;
        this.Buffer[num++] = this.Slot02;
        this.Buffer[num++] = this.Slot03;
        this.Buffer[num++] = this.Slot04;
        this.Buffer[num++] = this.Slot05;
        this.Buffer[num++] = this.Slot06;
        this.Buffer[num++] = this.Slot07;
        this.Buffer[num++] = this.Slot08;
        this.Buffer[num++] = this.Slot09;
        this.Buffer[num++] = this.Slot10;
        this.Buffer[num++] = this.Slot11;
        this.Buffer[num++] = this.Slot12;
        this.Buffer[num++] = this.Slot13;
        this.Buffer[num++] = this.Slot14;
        this.Buffer[num++] = this.Slot15;
        this.Buffer[num++] = this.Slot16;
        this.Buffer[num++] = this.Slot17;
        this.Buffer[num++] = this.Slot18;
        this.Buffer[num++] = this.Slot19;
        this.Buffer[num++] = this.Slot20;
        this.Buffer[num++] = this.Slot21;
        this.Buffer[num++] = this.Slot22;
        this.Buffer[num++] = this.Slot23;
        this.Buffer[num++] = this.Slot24;
        this.Buffer[num++] = this.Slot25;
        this.Buffer[num++] = this.Slot26;
        this.Buffer[num++] = this.Slot27;
    }

    /// <summary>
    /// Writes the start-zero layout with zero filler: indices 0 to 26 hold Slot01 to Slot27, and
    /// indices 27 to 127 are 0. UnpackFromStart2 or UnpackAltLayout reads it back.
    /// </summary>
    public void ClearThenPackFromStart()
    {
        // Clearing first matters because the slot writes cover only 27 bytes. Without it, bytes
        // from 27 onward would keep whatever a previous pack, such as one of the fill-with-ones
        // methods, left there.
        for (int i = 0; i < this.Buffer.Length; i++)
        {
            this.Buffer[i] = 0;
        }

		int num = 0;
        this.Buffer[num++] = this.Slot01;
        this.Buffer[num++] = this.Slot02;
        this.Buffer[num++] = this.Slot03;
        this.Buffer[num++] = this.Slot04;
        this.Buffer[num++] = this.Slot05;
        this.Buffer[num++] = this.Slot06;
        this.Buffer[num++] = this.Slot07;
        this.Buffer[num++] = this.Slot08;
        this.Buffer[num++] = this.Slot09;
        this.Buffer[num++] = this.Slot10;
        this.Buffer[num++] = this.Slot11;
        this.Buffer[num++] = this.Slot12;
        this.Buffer[num++] = this.Slot13;
        this.Buffer[num++] = this.Slot14;
        this.Buffer[num++] = this.Slot15;
        this.Buffer[num++] = this.Slot16;
        this.Buffer[num++] = this.Slot17;
        this.Buffer[num++] = this.Slot18;
        this.Buffer[num++] = this.Slot19;
        this.Buffer[num++] = this.Slot20;
        this.Buffer[num++] = this.Slot21;
        this.Buffer[num++] = this.Slot22;
        this.Buffer[num++] = this.Slot23;
        this.Buffer[num++] = this.Slot24;
        this.Buffer[num++] = this.Slot25;
        this.Buffer[num++] = this.Slot26;
        this.Buffer[num++] = this.Slot27;
    }

    /// <summary>
    /// Like ApplyPresetA, this only assigns the 27 slots; whatever Buffer holds stays unchanged
    /// until a pack method runs.
    /// </summary>
    public void ApplyPresetB()
    {
        this.Slot01 = 1;
        this.Slot02 = 6;
        this.Slot03 = 2;
        this.Slot04 = 1;
        this.Slot05 = 1;
        this.Slot06 = 0;
        this.Slot07 = 1;
        this.Slot08 = 1;
        this.Slot09 = 0;
        this.Slot10 = 0;
        this.Slot11 = 6;
        this.Slot12 = 0;
        this.Slot13 = 1;
        this.Slot14 = 0;
        this.Slot15 = 0;
        this.Slot16 = 0;
        this.Slot17 = 1;
        this.Slot18 = 0;
        this.Slot19 = 1;
        this.Slot20 = 1;
        this.Slot21 = 0;
        this.Slot22 = 0;
        this.Slot23 = 0;
        this.Slot24 = 1;
        this.Slot25 = 0;
        this.Slot26 = 1;
        this.Slot27 = 0;
    }

    /// <summary>
    /// Every slot is assigned, so calling this after an unpack discards all the unpacked values.
    /// </summary>
    public void ApplyPresetC()
    {
        this.Slot01 = 0;
        this.Slot02 = 6;
        this.Slot03 = 0;
        this.Slot04 = 1;
        this.Slot05 = 0;
        this.Slot06 = 0;
        this.Slot07 = 0;
        this.Slot08 = 0;
        this.Slot09 = 0;
        this.Slot10 = 1;
        this.Slot11 = 5;
        this.Slot12 = 0;
        this.Slot13 = 1;
        this.Slot14 = 1;
        this.Slot15 = 1;
        this.Slot16 = 1;
        this.Slot17 = 1;
        this.Slot18 = 1;
        this.Slot19 = 0;
        this.Slot20 = 1;
        this.Slot21 = 0;
        this.Slot22 = 0;
        this.Slot23 = 0;
        this.Slot24 = 0;
        this.Slot25 = 0;
        this.Slot26 = 0;
        this.Slot27 = 1;
    }

    /// <summary>
    /// Sets Slot02 and Slot03 both to 7 and Slot11 to 3; every other slot is 0 or 1.
    /// </summary>
    public void ApplyPresetD()
    {
        this.Slot01 = 0;
        this.Slot02 = 7;
        this.Slot03 = 7;
        this.Slot04 = 0;
        this.Slot05 = 0;
        this.Slot06 = 1;
        this.Slot07 = 0;
        this.Slot08 = 1;
        this.Slot09 = 0;
        this.Slot10 = 1;
        this.Slot11 = 3;
        this.Slot12 = 0;
        this.Slot13 = 0;
        this.Slot14 = 0;
        this.Slot15 = 1;
        this.Slot16 = 0;
        this.Slot17 = 0;
        this.Slot18 = 1;
        this.Slot19 = 0;
        this.Slot20 = 0;
        this.Slot21 = 1;
        this.Slot22 = 1;
        this.Slot23 = 1;
        this.Slot24 = 1;
        this.Slot25 = 1;
        this.Slot26 = 0;
        this.Slot27 = 0;
    }

    /// <summary>
    /// Produces the same start-one layout as FillOnesThenPackFromOne, except that Buffer[0] is
    /// neither filled nor written. It keeps whatever value it had before the call, which is 0 on a
    /// new record before any method has written it. Pair with UnpackFromOffsetOne2, which also
    /// never reads index 0.
    /// </summary>
    public void FillOnesThenPackSkipFirst()
    {
        // Starting the loop at 1 is what preserves Buffer[0]; starting at 0 would make this method
        // identical to FillOnesThenPackFromOne.
        for (int i = 1; i < this.Buffer.Length; i++)
        {
            this.Buffer[i] = 1;
        }

		// Slot writes also begin at index 1, so the whole method leaves Buffer[0] untouched.
		int num = 1;
        this.Buffer[num++] = this.Slot01;
        this.Buffer[num++] = this.Slot02;
        this.Buffer[num++] = this.Slot03;
        this.Buffer[num++] = this.Slot04;
        this.Buffer[num++] = this.Slot05;
        this.Buffer[num++] = this.Slot06;
        this.Buffer[num++] = this.Slot07;
        this.Buffer[num++] = this.Slot08;
        this.Buffer[num++] = this.Slot09;
        this.Buffer[num++] = this.Slot10;
        this.Buffer[num++] = this.Slot11;
        this.Buffer[num++] = this.Slot12;
        this.Buffer[num++] = this.Slot13;
        this.Buffer[num++] = this.Slot14;
        this.Buffer[num++] = this.Slot15;
        this.Buffer[num++] = this.Slot16;
        this.Buffer[num++] = this.Slot17;
        this.Buffer[num++] = this.Slot18;
        this.Buffer[num++] = this.Slot19;
        this.Buffer[num++] = this.Slot20;
        this.Buffer[num++] = this.Slot21;
        this.Buffer[num++] = this.Slot22;
        this.Buffer[num++] = this.Slot23;
        this.Buffer[num++] = this.Slot24;
        this.Buffer[num++] = this.Slot25;
        this.Buffer[num++] = this.Slot26;
        this.Buffer[num++] = this.Slot27;
    }

    /// <summary>
    /// Reads exactly the same positions as UnpackFromStart2, Buffer[0] to Buffer[26], so either one
    /// inverts ClearThenPackFromStart and ClearThenPackAltLayout.
    /// </summary>
    public void UnpackAltLayout()
    {
        int num = 0;
        this.Slot01 = this.Buffer[num++];
        this.Slot02 = this.Buffer[num++];
        this.Slot03 = this.Buffer[num++];
        this.Slot04 = this.Buffer[num++];
        this.Slot05 = this.Buffer[num++];
        this.Slot06 = this.Buffer[num++];
        this.Slot07 = this.Buffer[num++];
        this.Slot08 = this.Buffer[num++];
        this.Slot09 = this.Buffer[num++];
        this.Slot10 = this.Buffer[num++];
        this.Slot11 = this.Buffer[num++];
        this.Slot12 = this.Buffer[num++];
        this.Slot13 = this.Buffer[num++];
        this.Slot14 = this.Buffer[num++];
        this.Slot15 = this.Buffer[num++];
        this.Slot16 = this.Buffer[num++];
        this.Slot17 = this.Buffer[num++];
        this.Slot18 = this.Buffer[num++];
        this.Slot19 = this.Buffer[num++];
        this.Slot20 = this.Buffer[num++];
        this.Slot21 = this.Buffer[num++];
        this.Slot22 = this.Buffer[num++];
        this.Slot23 = this.Buffer[num++];
        this.Slot24 = this.Buffer[num++];
        this.Slot25 = this.Buffer[num++];
        this.Slot26 = this.Buffer[num++];
        this.Slot27 = this.Buffer[num++];
    }

    /// <summary>
    /// Gives Slot11 the value 8, the largest any preset assigns. Apart from Slot02 and Slot03, the
    /// other slots are 0 or 1 as in the rest of the presets.
    /// </summary>
    public void ApplyPresetE()
    {
        this.Slot01 = 1;
        this.Slot02 = 7;
        this.Slot03 = 1;
        this.Slot04 = 1;
        this.Slot05 = 1;
        this.Slot06 = 0;
        this.Slot07 = 1;
        this.Slot08 = 1;
        this.Slot09 = 1;
        this.Slot10 = 1;
        this.Slot11 = 8;
        this.Slot12 = 0;
        this.Slot13 = 0;
        this.Slot14 = 1;
        this.Slot15 = 1;
        this.Slot16 = 0;
        this.Slot17 = 1;
        this.Slot18 = 0;
        this.Slot19 = 0;
        this.Slot20 = 1;
        this.Slot21 = 1;
        this.Slot22 = 1;
        this.Slot23 = 0;
        this.Slot24 = 0;
        this.Slot25 = 1;
        this.Slot26 = 1;
        this.Slot27 = 1;
    }

    /// <summary>
    /// Assigns all slots and nothing else; the pack method called afterwards decides whether the
    /// values land from index 0 or index 1 of Buffer.
    /// </summary>
    public void ApplyPresetF()
    {
        this.Slot01 = 1;
        this.Slot02 = 7;
        this.Slot03 = 5;
        this.Slot04 = 0;
        this.Slot05 = 1;
        this.Slot06 = 1;
        this.Slot07 = 0;
        this.Slot08 = 1;
        this.Slot09 = 1;
        this.Slot10 = 1;
        this.Slot11 = 6;
        this.Slot12 = 0;
        this.Slot13 = 0;
        this.Slot14 = 1;
        this.Slot15 = 1;
        this.Slot16 = 1;
        this.Slot17 = 1;
        this.Slot18 = 0;
        this.Slot19 = 1;
        this.Slot20 = 0;
        this.Slot21 = 1;
        this.Slot22 = 1;
        this.Slot23 = 0;
        this.Slot24 = 0;
        this.Slot25 = 1;
        this.Slot26 = 1;
        this.Slot27 = 0;
    }

    /// <summary>
    /// Writes the start-zero layout with zero filler and gives the same result as
    /// ClearThenPackFromStart: indices 0 to 26 hold the slots, and 27 onward are 0.
    /// </summary>
    public void ClearThenPackAltLayout()
    {
        // The clear skips index 0, but Slot01 overwrites that byte immediately afterwards, so no
        // stale value survives there.
        for (int i = 1; i < this.Buffer.Length; i++)
        {
            this.Buffer[i] = 0;
        }

		// Packing from index 0 means UnpackAltLayout or UnpackFromStart2 will read back the same
		// 27 values.
		int num = 0;
        this.Buffer[num++] = this.Slot01;
        this.Buffer[num++] = this.Slot02;
        this.Buffer[num++] = this.Slot03;
        this.Buffer[num++] = this.Slot04;
        this.Buffer[num++] = this.Slot05;
        this.Buffer[num++] = this.Slot06;
        this.Buffer[num++] = this.Slot07;
        this.Buffer[num++] = this.Slot08;
        this.Buffer[num++] = this.Slot09;
        this.Buffer[num++] = this.Slot10;
        this.Buffer[num++] = this.Slot11;
        this.Buffer[num++] = this.Slot12;
        this.Buffer[num++] = this.Slot13;
        this.Buffer[num++] = this.Slot14;
        this.Buffer[num++] = this.Slot15;
        this.Buffer[num++] = this.Slot16;
        this.Buffer[num++] = this.Slot17;
        this.Buffer[num++] = this.Slot18;
        this.Buffer[num++] = this.Slot19;
        this.Buffer[num++] = this.Slot20;
        this.Buffer[num++] = this.Slot21;
        this.Buffer[num++] = this.Slot22;
        this.Buffer[num++] = this.Slot23;
        this.Buffer[num++] = this.Slot24;
        this.Buffer[num++] = this.Slot25;
        this.Buffer[num++] = this.Slot26;
        this.Buffer[num++] = this.Slot27;
    }
}
