/*
 * Copies 27 slot values between fixed presets and Buffer. Each LoadDefaults or LoadProfile method
 * gives every slot a constant, so calling one fully replaces the earlier slot state. A Write
 * method then clears or pre-fills Buffer and stores the slots at hard-coded positions, and a Read
 * method copies bytes back into the slots. Only num++ moves the cursor: num + 0, num += 0 + 0 and
 * (num = num + 0 + 0) + 0 all keep the same index, so slots written that way in a row land on one
 * byte and the last write wins. Buffer must already exist and be long enough for the highest index
 * a method touches.
 */
using System;

/// <summary>
/// Holds 27 one-byte settings plus a shared Buffer. Each Write method lays the slots out at its own
/// offsets, and some slots share an index. Read a buffer back with a reader whose offsets match the
/// writer that filled it.
/// </summary>
public partial class ByteRecord
{
    /// <summary>
    /// Preset where every slot is 0 or 1 except Slot02, which is 2.
    /// </summary>
    public void LoadDefaults() {
        Slot01 = 1;
        Slot02 = 2;
        Slot03 = 1;
        Slot04 = 0;
        Slot05 = 1;
        Slot06 = 0;
        Slot07 = 1;
        Slot08 = 1;
        Slot09 = 1;
        Slot10 = 1;
        Slot11 = 0;
        Slot12 = 1;
        Slot13 = 0;
        Slot14 = 0;
        Slot15 = 1;
        Slot16 = 1;
        Slot17 = 0;
        Slot18 = 1;
        Slot19 = 0;
        Slot20 = 0;
        Slot21 = 1;
        Slot22 = 0;
        Slot23 = 1;
        Slot24 = 1;
        Slot25 = 1;
        Slot26 = 1;
        Slot27 = 0;
        return;
    }

    /// <summary>
    /// Preset using only 0 and 1 apart from Slot02 = 2 and Slot03 = 3.
    /// </summary>
    public void LoadProfileB() {
        Slot01 = 0;
        Slot02 = 2;
        Slot03 = 3;
        Slot04 = 1;
        Slot05 = 0;
        Slot06 = 0;
        Slot07 = 0;
        Slot08 = 0;
        Slot09 = 0;
        Slot10 = 1;
        Slot11 = 1;
        Slot12 = 1;
        Slot13 = 0;
        Slot14 = 1;
        Slot15 = 1;
        Slot16 = 0;
        Slot17 = 0;
        Slot18 = 0;
        Slot19 = 1;
        Slot20 = 1;
        Slot21 = 0;
        Slot22 = 1;
        Slot23 = 1;
        Slot24 = 1;
        Slot25 = 1;
        Slot26 = 0;
        Slot27 = 0;
        return;
    }

    /// <summary>
    /// The values above 1 here are Slot02 = 4, Slot03 = 2 and Slot11 = 6.
    /// </summary>
    public void LoadProfileC() {
        Slot01 = 0;
        Slot02 = 4;
        Slot03 = 2;
        Slot04 = 1;
        Slot05 = 1;
        Slot06 = 1;
        Slot07 = 0;
        Slot08 = 0;
        Slot09 = 0;
        Slot10 = 0;
        Slot11 = 6;
        Slot12 = 1;
        Slot13 = 0;
        Slot14 = 1;
        Slot15 = 1;
        Slot16 = 0;
        Slot17 = 0;
        Slot18 = 1;
        Slot19 = 1;
        Slot20 = 1;
        Slot21 = 1;
        Slot22 = 0;
        Slot23 = 1;
        Slot24 = 0;
        Slot25 = 0;
        Slot26 = 0;
        Slot27 = 0;
        return;
    }

    /// <summary>
    /// Stores the slots at indices 1 to 16, so Buffer needs at least 17 bytes. Where slots share an
    /// index, the last one written stays: index 3 ends with Slot05, 8 with Slot11, 10 with Slot14,
    /// 11 with Slot16, 12 with Slot18, 13 with Slot23 and 15 with Slot26.
    /// </summary>
    public void WritePayloadOffsetOne() {
        // Zeroing starts at index 1, and no slot is written to index 0, so byte 0 keeps whatever
        // it held before the call.
        for (int i = 1; i < Buffer.Length; i++) {
            Buffer[i] = 0;
        }
        int num = 1;
        Buffer[num++] = Slot01;
        Buffer[num++] = Slot02;
        // Slot03, Slot04 and Slot05 all target index 3, and only Slot05's write advances num, so
        // index 3 holds Slot05 afterwards.
        Buffer[num + 0] = Slot03;
        Buffer[(num = num + 0 + 0) + 0] = Slot04;
        Buffer[num++] = Slot05;
        Buffer[num++] = Slot06;
        Buffer[num++] = Slot07;
        Buffer[num++] = Slot08;
        Buffer[num++] = Slot09;
        Buffer[num + 0] = Slot10;
        Buffer[num++] = Slot11;
        Buffer[num++] = Slot12;
        Buffer[num + 0] = Slot13;
        Buffer[num++] = Slot14;
        // num += 0 + 0 evaluates to num itself, so Slot15 and Slot16 share index 11 and Slot16's
        // value remains.
        Buffer[num += 0 + 0] = Slot15;
        Buffer[num++] = Slot16;
        Buffer[(num = num + 0 + 0) + 0] = Slot17;
        Buffer[num++] = Slot18;
        // Slot19 through Slot23 all hit index 13; num stays 13 until Slot23's num++ moves it to
        // 14.
        Buffer[(num = num + 0 + 0) + 0] = Slot19;
        Buffer[num + 0] = Slot20;
        Buffer[(num = num + 0 + 0) + 0] = Slot21;
        Buffer[num + 0] = Slot22;
        Buffer[num++] = Slot23;
        Buffer[num++] = Slot24;
        Buffer[num + 0] = Slot25;
        Buffer[num++] = Slot26;
        Buffer[num++] = Slot27;
        return;
    }

    /// <summary>
    /// Only Slot11 = 5 exceeds 1, and Slot01 through Slot05 are all 0.
    /// </summary>
    public void LoadProfileD() {
        Slot01 = 0;
        Slot02 = 0;
        Slot03 = 0;
        Slot04 = 0;
        Slot05 = 0;
        Slot06 = 1;
        Slot07 = 1;
        Slot08 = 1;
        Slot09 = 0;
        Slot10 = 1;
        Slot11 = 5;
        Slot12 = 1;
        Slot13 = 1;
        Slot14 = 1;
        Slot15 = 1;
        Slot16 = 0;
        Slot17 = 1;
        Slot18 = 0;
        Slot19 = 1;
        Slot20 = 0;
        Slot21 = 0;
        Slot22 = 1;
        Slot23 = 1;
        Slot24 = 1;
        Slot25 = 0;
        Slot26 = 1;
        Slot27 = 0;
        return;
    }

    /// <summary>
    /// Reads only indices 1 to 12, so Buffer needs at least 13 bytes. Several slots receive the
    /// same byte: Slot01 and Slot02 get index 1, Slot03 to Slot07 get index 2, Slot08 to Slot10 get
    /// index 3, and Slot18 to Slot21 get index 9.
    /// </summary>
    public void ReadPayloadSlotsA() {
        int num = 1;
        Slot01 = Buffer[num];
        // num++ yields 1 before incrementing, so Slot02 reads the same byte as Slot01.
        Slot02 = Buffer[num++];
        Slot03 = Buffer[num + 0];
        Slot04 = Buffer[(num = num + 0 + 0) + 0];
        Slot05 = Buffer[num + 0];
        Slot06 = Buffer[(num = num + 0 + 0) + 0];
        Slot07 = Buffer[num++];
        Slot08 = Buffer[(num = num + 0 + 0) + 0];
        Slot09 = Buffer[num += 0 + 0];
        Slot10 = Buffer[num++];
        Slot11 = Buffer[num++];
        Slot12 = Buffer[num++];
        Slot13 = Buffer[num + 0];
        Slot14 = Buffer[num++];
        Slot15 = Buffer[num += 0 + 0];
        Slot16 = Buffer[num++];
        Slot17 = Buffer[num++];
        Slot18 = Buffer[num + 0];
        Slot19 = Buffer[(num = num + 0 + 0) + 0];
        Slot20 = Buffer[num + 0];
        Slot21 = Buffer[num++];
        Slot22 = Buffer[num + 0];
        Slot23 = Buffer[(num = num + 0 + 0) + 0];
        Slot24 = Buffer[num++];
        Slot25 = Buffer[num++];
        Slot26 = Buffer[(num = num + 0 + 0) + 0];
        Slot27 = Buffer[num += 0 + 0];
        return;
    }

    /// <summary>
    /// Stores the slots at indices 0 to 16. Traced layout: index 0 ends with Slot02 because Slot01
    /// is overwritten there, index 2 holds Slot06 after Slot04 and Slot05, and index 15 holds
    /// Slot26 after Slot23 to Slot25 were written to it first.
    /// </summary>
    public void WritePayloadFromZeroA() {
        // Clearing starts at 1, but index 0 is still set because Slot01 and then Slot02 are
        // written there below.
        for (int i = 1; i < Buffer.Length; i++) {
            Buffer[i] = 0;
        }
        int num = 0;
        Buffer[num + 0] = Slot01;
        Buffer[num++] = Slot02;
        Buffer[num++] = Slot03;
        Buffer[(num = num + 0 + 0) + 0] = Slot04;
        Buffer[num + 0] = Slot05;
        Buffer[num++] = Slot06;
        Buffer[num++] = Slot07;
        Buffer[num++] = Slot08;
        Buffer[num + 0] = Slot09;
        Buffer[num++] = Slot10;
        Buffer[num++] = Slot11;
        Buffer[num++] = Slot12;
        Buffer[(num = num + 0 + 0) + 0] = Slot13;
        Buffer[num++] = Slot14;
        Buffer[(num = num + 0 + 0) + 0] = Slot15;
        Buffer[num++] = Slot16;
        Buffer[(num = num + 0 + 0) + 0] = Slot17;
        Buffer[num++] = Slot18;
        Buffer[num++] = Slot19;
        Buffer[num++] = Slot20;
        Buffer[num++] = Slot21;
        Buffer[num++] = Slot22;
        Buffer[(num = num + 0 + 0) + 0] = Slot23;
        Buffer[num + 0] = Slot24;
        Buffer[(num = num + 0 + 0) + 0] = Slot25;
        Buffer[num++] = Slot26;
        // num is 16 here, and Slot27 is the only slot stored at index 16.
        Buffer[(num = num + 0 + 0) + 0] = Slot27;
        return;
    }

    /// <summary>
    /// Gives each slot its own index: Slot01 at 0 through Slot27 at 26, so Buffer needs 27 bytes.
    /// Any byte past 26 stays zero from the loop.
    /// </summary>
    public void WritePayloadSequential() {
        for (int i = 0; i < Buffer.Length; i++) {
            Buffer[i] = 0;
        }
        int num = 0;
        Buffer[num++] = Slot01;
        Buffer[num++] = Slot02;
        Buffer[num++] = Slot03;
        Buffer[num++] = Slot04;
        Buffer[num++] = Slot05;
        Buffer[num++] = Slot06;
        Buffer[num++] = Slot07;
        Buffer[num++] = Slot08;
        Buffer[num++] = Slot09;
        Buffer[num++] = Slot10;
        Buffer[num++] = Slot11;
        Buffer[num++] = Slot12;
        Buffer[num++] = Slot13;
        Buffer[num++] = Slot14;
        Buffer[num++] = Slot15;
        Buffer[num++] = Slot16;
        Buffer[num++] = Slot17;
        Buffer[num++] = Slot18;
        Buffer[num++] = Slot19;
        Buffer[num++] = Slot20;
        Buffer[num++] = Slot21;
        Buffer[num++] = Slot22;
        Buffer[num++] = Slot23;
        Buffer[num++] = Slot24;
        Buffer[num++] = Slot25;
        Buffer[num++] = Slot26;
        Buffer[num++] = Slot27;
        return;
    }

    /// <summary>
    /// Reads indices 1 to 17. Groups that share a byte: Slot03 and Slot04 at 3, Slot05 and Slot06
    /// at 4, Slot10 to Slot12 at 8, Slot16 to Slot18 at 12, Slot19 to Slot21 at 13, Slot22 and
    /// Slot23 at 14, and Slot25 and Slot26 at 16.
    /// </summary>
    public void ReadPayloadSlotsB() {
        int num = 1;
        Slot01 = Buffer[num++];
        Slot02 = Buffer[num++];
        Slot03 = Buffer[(num += 0 + 0) + 0];
        Slot04 = Buffer[num++];
        Slot05 = Buffer[(num += 0 + 0) + 0];
        Slot06 = Buffer[num++];
        Slot07 = Buffer[num++];
        Slot08 = Buffer[num++];
        Slot09 = Buffer[num++];
        Slot10 = Buffer[(num += 0 + 0) + 0];
        Slot11 = Buffer[num + 0];
        Slot12 = Buffer[num++];
        Slot13 = Buffer[num++];
        Slot14 = Buffer[num++];
        Slot15 = Buffer[num++];
        Slot16 = Buffer[(num = num + 0 + 0) + 0];
        Slot17 = Buffer[num + 0];
        Slot18 = Buffer[num++];
        Slot19 = Buffer[num += 0 + 0];
        Slot20 = Buffer[num + 0];
        Slot21 = Buffer[num++];
        Slot22 = Buffer[num += 0 + 0];
        Slot23 = Buffer[num++];
        Slot24 = Buffer[num++];
        Slot25 = Buffer[num + 0];
        Slot26 = Buffer[num++];
        // Slot27 reads index 17 without advancing num, the highest index this method touches.
        Slot27 = Buffer[num + 0];
        return;
    }

    /// <summary>
    /// The values above 1 are Slot02 = 5, Slot03 = 8 and Slot11 = 2.
    /// </summary>
    public void LoadProfileE() {
        Slot01 = 0;
        Slot02 = 5;
        Slot03 = 8;
        Slot04 = 1;
        Slot05 = 0;
        Slot06 = 1;
        Slot07 = 1;
        Slot08 = 1;
        Slot09 = 1;
        Slot10 = 1;
        Slot11 = 2;
        Slot12 = 0;
        Slot13 = 1;
        Slot14 = 1;
        Slot15 = 0;
        Slot16 = 1;
        Slot17 = 1;
        Slot18 = 1;
        Slot19 = 1;
        Slot20 = 0;
        Slot21 = 1;
        Slot22 = 0;
        Slot23 = 0;
        Slot24 = 0;
        Slot25 = 1;
        Slot26 = 0;
        Slot27 = 0;
        return;
    }

    /// <summary>
    /// Reads indices 1 to 14, and the last post-increment leaves num at 15. Slot01 to Slot03 share
    /// index 1, Slot05 to Slot07 share index 3, Slot09 to Slot11 share index 5, and Slot19 to
    /// Slot24 all take index 12.
    /// </summary>
    public void ReadPayloadSlotsC() {
        int num = 1;
        Slot01 = Buffer[num];
        Slot02 = Buffer[num];
        Slot03 = Buffer[num++];
        Slot04 = Buffer[num++];
        Slot05 = Buffer[(num += 0 + 0) + 0];
        Slot06 = Buffer[num += 0 + 0];
        Slot07 = Buffer[num++];
        Slot08 = Buffer[num++];
        Slot09 = Buffer[(num += 0 + 0) + 0];
        Slot10 = Buffer[num + 0];
        Slot11 = Buffer[num++];
        Slot12 = Buffer[num++];
        Slot13 = Buffer[num++];
        Slot14 = Buffer[(num += 0 + 0) + 0];
        Slot15 = Buffer[num++];
        Slot16 = Buffer[num++];
        Slot17 = Buffer[num++];
        Slot18 = Buffer[num++];
        Slot19 = Buffer[num + 0];
        Slot20 = Buffer[(num = num + 0 + 0) + 0];
        Slot21 = Buffer[num + 0];
        Slot22 = Buffer[(num = num + 0 + 0) + 0];
        Slot23 = Buffer[num + 0];
        Slot24 = Buffer[num++];
        Slot25 = Buffer[num++];
        Slot26 = Buffer[(num = num + 0 + 0) + 0];
        Slot27 = Buffer[num++];
        return;
    }

    /// <summary>
    /// Reads indices 1 to 14. Slot01 through Slot04 take indices 1 to 4 one each, Slot07 to Slot12
    /// all take index 6, Slot21 to Slot23 take index 12, and Slot25 to Slot27 take index 14.
    /// </summary>
    public void ReadPayloadSlotsD() {
        int num = 1;
        Slot01 = Buffer[num++];
        Slot02 = Buffer[num++];
        Slot03 = Buffer[num++];
        Slot04 = Buffer[num++];
        Slot05 = Buffer[(num += 0 + 0) + 0];
        Slot06 = Buffer[num++];
        Slot07 = Buffer[(num += 0 + 0) + 0];
        Slot08 = Buffer[num + 0];
        Slot09 = Buffer[(num = num + 0 + 0) + 0];
        Slot10 = Buffer[num + 0];
        Slot11 = Buffer[(num = num + 0 + 0) + 0];
        Slot12 = Buffer[num++];
        Slot13 = Buffer[num + 0];
        Slot14 = Buffer[(num = num + 0 + 0) + 0];
        Slot15 = Buffer[num++];
        Slot16 = Buffer[num + 0];
        Slot17 = Buffer[num++];
        Slot18 = Buffer[num++];
        Slot19 = Buffer[num++];
        Slot20 = Buffer[num++];
        Slot21 = Buffer[(num = num + 0 + 0) + 0];
        Slot22 = Buffer[num += 0 + 0];
        Slot23 = Buffer[num++];
        Slot24 = Buffer[num++];
        Slot25 = Buffer[num + 0];
        Slot26 = Buffer[(num = num + 0 + 0) + 0];
        Slot27 = Buffer[num += 0 + 0];
        return;
    }

    /// <summary>
    /// Slot12 through Slot27 are all 0, so only slots up to Slot11 carry nonzero values in this
    /// preset.
    /// </summary>
    public void LoadProfileF() {
        Slot01 = 1;
        Slot02 = 3;
        Slot03 = 4;
        Slot04 = 1;
        Slot05 = 0;
        Slot06 = 0;
        Slot07 = 1;
        Slot08 = 1;
        Slot09 = 1;
        Slot10 = 1;
        Slot11 = 2;
        Slot12 = 0;
        Slot13 = 0;
        Slot14 = 0;
        Slot15 = 0;
        Slot16 = 0;
        Slot17 = 0;
        Slot18 = 0;
        Slot19 = 0;
        Slot20 = 0;
        Slot21 = 0;
        Slot22 = 0;
        Slot23 = 0;
        Slot24 = 0;
        Slot25 = 0;
        Slot26 = 0;
        Slot27 = 0;
        return;
    }

    /// <summary>
    /// Stores the slots at indices 0 to 18, so Buffer needs at least 19 bytes. This is the only
    /// writer whose pre-fill sets bytes to 1, so any byte past index 18 stays 1 after the call.
    /// </summary>
    public void WritePayloadFromZeroB() {
        // Pre-fill starts at index 1; index 0 is set only by Slot01 below.
        for (int i = 1; i < Buffer.Length; i++) {
            Buffer[i] = 1;
        }
        int num = 0;
        Buffer[num++] = Slot01;
        Buffer[(num = num + 0 + 0) + 0] = Slot02;
        Buffer[num++] = Slot03;
        Buffer[num++] = Slot04;
        Buffer[num++] = Slot05;
        Buffer[num++] = Slot06;
        Buffer[num++] = Slot07;
        Buffer[num++] = Slot08;
        Buffer[num++] = Slot09;
        Buffer[(num = num + 0 + 0) + 0] = Slot10;
        Buffer[num++] = Slot11;
        Buffer[num++] = Slot12;
        Buffer[num++] = Slot13;
        Buffer[num++] = Slot14;
        // Slot15, Slot16 and Slot17 land on index 12, and Slot18 to Slot20 land on index 13, so
        // Slot17 and Slot20 are the values kept.
        Buffer[(num = num + 0 + 0) + 0] = Slot15;
        Buffer[num + 0] = Slot16;
        Buffer[num++] = Slot17;
        Buffer[num + 0] = Slot18;
        Buffer[num += 0 + 0] = Slot19;
        Buffer[num++] = Slot20;
        Buffer[num++] = Slot21;
        Buffer[num++] = Slot22;
        Buffer[num + 0] = Slot23;
        Buffer[num++] = Slot24;
        Buffer[num++] = Slot25;
        Buffer[(num = num + 0 + 0) + 0] = Slot26;
        Buffer[num++] = Slot27;
        return;
    }
}
