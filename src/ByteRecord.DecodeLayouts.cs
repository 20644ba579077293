/*
 * Copies 27 slot fields of ByteRecord to and from the Buffer array that the partial class holds.
 * Each DecodeLayout method walks Buffer with one index that moves on only after a post-increment
 * read, so runs of consecutive slots take the same byte. The layouts differ in their start index
 * (0 or 1) and in where those runs break. EncodeToPayload goes the other way: it zeroes Buffer
 * from index 1 and writes slots at advancing positions. ResetDefaultsA and ResetDefaultsB set
 * every slot to fixed values without touching Buffer. No method checks Buffer's length, so a
 * shorter array throws IndexOutOfRangeException partway through, after the earlier slots have
 * already changed.
 */
using System;
using UnityEngine;

public partial class ByteRecord
{
	/// <summary>
	/// Starts at index 0 and ends with the index at 11, so it reads Buffer[0] through Buffer[10]
	/// and needs at least 11 elements.
	/// </summary>
	public void DecodeLayoutA()
	{
		int num = 0;
		this.Slot01 = this.Buffer[num++];
		// Slot02 and Slot03 read without advancing, so they share the byte Buffer[1] that Slot04
		// then consumes; later, Slot09 to Slot14 all take Buffer[4] the same way.
		this.Slot02 = this.Buffer[num];
		this.Slot03 = this.Buffer[num];
		this.Slot04 = this.Buffer[num++];
		this.Slot05 = this.Buffer[num++];
		this.Slot06 = this.Buffer[num];
		this.Slot07 = this.Buffer[num];
		this.Slot08 = this.Buffer[num++];
		this.Slot09 = this.Buffer[num];
		this.Slot10 = this.Buffer[num];
		this.Slot11 = this.Buffer[num];
		this.Slot12 = this.Buffer[num];
		this.Slot13 = this.Buffer[num];
		this.Slot14 = this.Buffer[num++];
		this.Slot15 = this.Buffer[num];
		this.Slot16 = this.Buffer[num++];
		this.Slot17 = this.Buffer[num++];
		this.Slot18 = this.Buffer[num];
		this.Slot19 = this.Buffer[num];
		this.Slot20 = this.Buffer[num++];
		this.Slot21 = this.Buffer[num++];
		this.Slot22 = this.Buffer[num];
		this.Slot23 = this.Buffer[num];
		this.Slot24 = this.Buffer[num++];
		this.Slot25 = this.Buffer[num];
		this.Slot26 = this.Buffer[num];
		this.Slot27 = this.Buffer[num++];
	}

	/// <summary>
	/// Reads Buffer[0] through Buffer[12], so Buffer needs at least 13 elements. Slot01 and Slot02
	/// both take Buffer[0], and the run Slot19 to Slot22 takes Buffer[10].
	/// </summary>
	public void DecodeLayoutB()
	{
		int num = 0;
		this.Slot01 = this.Buffer[num];
		this.Slot02 = this.Buffer[num++];
		this.Slot03 = this.Buffer[num++];
		this.Slot04 = this.Buffer[num];
		this.Slot05 = this.Buffer[num++];
		this.Slot06 = this.Buffer[num];
		this.Slot07 = this.Buffer[num];
		this.Slot08 = this.Buffer[num++];
		this.Slot09 = this.Buffer[num++];
		this.Slot10 = this.Buffer[num];
		this.Slot11 = this.Buffer[num++];
		this.Slot12 = this.Buffer[num];
		this.Slot13 = this.Buffer[num++];
		this.Slot14 = this.Buffer[num];
		this.Slot15 = this.Buffer[num++];
		this.Slot16 = this.Buffer[num];
		this.Slot17 = this.Buffer[num++];
		this.Slot18 = this.Buffer[num++];
		this.Slot19 = this.Buffer[num];
		this.Slot20 = this.Buffer[num];
		this.Slot21 = this.Buffer[num];
		this.Slot22 = this.Buffer[num++];
		this.Slot23 = this.Buffer[num++];
		this.Slot24 = this.Buffer[num];
		this.Slot25 = this.Buffer[num];
		this.Slot26 = this.Buffer[num];
		this.Slot27 = this.Buffer[num++];
	}

	/// <summary>
	/// Starts at index 1 and reads up to Buffer[12]. Its last two reads do not advance, so Slot26
	/// and Slot27 both take Buffer[12].
	/// </summary>
	public void DecodeLayoutC()
	{
		// Starting at 1 skips Buffer[0], the same element that EncodeToPayload neither clears nor
		// writes.
		int num = 1;
		this.Slot01 = this.Buffer[num++];
		this.Slot02 = this.Buffer[num];
		this.Slot03 = this.Buffer[num++];
		this.Slot04 = this.Buffer[num];
		this.Slot05 = this.Buffer[num];
		this.Slot06 = this.Buffer[num++];
		this.Slot07 = this.Buffer[num++];
		this.Slot08 = this.Buffer[num];
		this.Slot09 = this.Buffer[num++];
		this.Slot10 = this.Buffer[num];
		this.Slot11 = this.Buffer[num];
		this.Slot12 = this.Buffer[num];
		this.Slot13 = this.Buffer[num];
		this.Slot14 = this.Buffer[num++];
		this.Slot15 = this.Buffer[num];
		this.Slot16 = this.Buffer[num];
		this.Slot17 = this.Buffer[num++];
		this.Slot18 = this.Buffer[num];
		this.Slot19 = this.Buffer[num];
		this.Slot20 = this.Buffer[num++];
		this.Slot21 = this.Buffer[num++];
		this.Slot22 = this.Buffer[num];
		this.Slot23 = this.Buffer[num];
		this.Slot24 = this.Buffer[num++];
		this.Slot25 = this.Buffer[num++];
		this.Slot26 = this.Buffer[num];
		this.Slot27 = this.Buffer[num];
	}

	/// <summary>
	/// Also starts at index 1 and reads up to Buffer[10]. For example, Slot03 to Slot06 share
	/// Buffer[2], and Slot24 to Slot27 share Buffer[10].
	/// </summary>
	public void DecodeLayoutD()
	{
		int num = 1;
		this.Slot01 = this.Buffer[num];
		this.Slot02 = this.Buffer[num++];
		this.Slot03 = this.Buffer[num];
		this.Slot04 = this.Buffer[num];
		this.Slot05 = this.Buffer[num];
		this.Slot06 = this.Buffer[num++];
		this.Slot07 = this.Buffer[num++];
		this.Slot08 = this.Buffer[num];
		this.Slot09 = this.Buffer[num];
		this.Slot10 = this.Buffer[num];
		this.Slot11 = this.Buffer[num++];
		this.Slot12 = this.Buffer[num];
		this.Slot13 = this.Buffer[num];
		this.Slot14 = this.Buffer[num++];
		this.Slot15 = this.Buffer[num];
		this.Slot16 = this.Buffer[num];
		this.Slot17 = this.Buffer[num++];
		this.Slot18 = this.Buffer[num];
		this.Slot19 = this.Buffer[num++];
		this.Slot20 = this.Buffer[num];
		this.Slot21 = this.Buffer[num++];
		this.Slot22 = this.Buffer[num];
		this.Slot23 = this.Buffer[num++];
		this.Slot24 = this.Buffer[num];
		this.Slot25 = this.Buffer[num];
		this.Slot26 = this.Buffer[num];
		this.Slot27 = this.Buffer[num++];
	}

	/// <summary>
	/// Reads Buffer[0] through Buffer[13], so it needs at least 14 elements. Slot24 to Slot26 take
	/// Buffer[12], and Slot27 alone takes Buffer[13].
	/// </summary>
	public void DecodeLayoutE()
	{
		int num = 0;
		this.Slot01 = this.Buffer[num];
		this.Slot02 = this.Buffer[num++];
		this.Slot03 = this.Buffer[num];
		this.Slot04 = this.Buffer[num++];
		this.Slot05 = this.Buffer[num++];
		this.Slot06 = this.Buffer[num++];
		this.Slot07 = this.Buffer[num];
		this.Slot08 = this.Buffer[num++];
		this.Slot09 = this.Buffer[num];
		this.Slot10 = this.Buffer[num++];
		this.Slot11 = this.Buffer[num];
		this.Slot12 = this.Buffer[num++];
		this.Slot13 = this.Buffer[num++];
		this.Slot14 = this.Buffer[num++];
		this.Slot15 = this.Buffer[num];
		this.Slot16 = this.Buffer[num];
		this.Slot17 = this.Buffer[num];
		this.Slot18 = this.Buffer[num];
		this.Slot19 = this.Buffer[num++];
		this.Slot20 = this.Buffer[num];
		this.Slot21 = this.Buffer[num++];
		this.Slot22 = this.Buffer[num];
		this.Slot23 = this.Buffer[num++];
		this.Slot24 = this.Buffer[num];
		this.Slot25 = this.Buffer[num];
		this.Slot26 = this.Buffer[num++];
		this.Slot27 = this.Buffer[num++];
	}

	/// <summary>
	/// Reaches furthest of the layouts, from Buffer[1] to Buffer[18], so it needs at least 19
	/// elements. From Slot19 to Slot23, each slot takes its own byte, Buffer[12] through
	/// Buffer[16].
	/// </summary>
	public void DecodeLayoutF()
	{
		int num = 1;
		this.Slot01 = this.Buffer[num];
		this.Slot02 = this.Buffer[num];
		this.Slot03 = this.Buffer[num++];
		this.Slot04 = this.Buffer[num++];
		this.Slot05 = this.Buffer[num++];
		this.Slot06 = this.Buffer[num++];
		this.Slot07 = this.Buffer[num];
		this.Slot08 = this.Buffer[num];
		this.Slot09 = this.Buffer[num++];
		this.Slot10 = this.Buffer[num++];
		this.Slot11 = this.Buffer[num++];
		this.Slot12 = this.Buffer[num++];
		this.Slot13 = this.Buffer[num++];
		this.Slot14 = this.Buffer[num];
		this.Slot15 = this.Buffer[num++];
		this.Slot16 = this.Buffer[num];
		this.Slot17 = this.Buffer[num];
		this.Slot18 = this.Buffer[num++];
		this.Slot19 = this.Buffer[num++];
		this.Slot20 = this.Buffer[num++];
		this.Slot21 = this.Buffer[num++];
		this.Slot22 = this.Buffer[num++];
		this.Slot23 = this.Buffer[num++];
		this.Slot24 = this.Buffer[num];
		this.Slot25 = this.Buffer[num];
		this.Slot26 = this.Buffer[num++];
		this.Slot27 = this.Buffer[num];
	}

	/// <summary>
	/// Reads Buffer[0] through Buffer[11]. Its longest shared run is Slot02 to Slot08, seven slots
	/// that all take Buffer[1].
	/// </summary>
	public void DecodeLayoutG()
	{
		int num = 0;
		this.Slot01 = this.Buffer[num++];
		this.Slot02 = this.Buffer[num];
		this.Slot03 = this.Buffer[num];
		this.Slot04 = this.Buffer[num];
		this.Slot05 = this.Buffer[num];
		this.Slot06 = this.Buffer[num];
		this.Slot07 = this.Buffer[num];
		this.Slot08 = this.Buffer[num++];
		this.Slot09 = this.Buffer[num];
		this.Slot10 = this.Buffer[num++];
		this.Slot11 = this.Buffer[num++];
		this.Slot12 = this.Buffer[num];
		this.Slot13 = this.Buffer[num];
		this.Slot14 = this.Buffer[num];
		this.Slot15 = this.Buffer[num++];
		this.Slot16 = this.Buffer[num++];
		this.Slot17 = this.Buffer[num];
		this.Slot18 = this.Buffer[num++];
		this.Slot19 = this.Buffer[num++];
		this.Slot20 = this.Buffer[num];
		this.Slot21 = this.Buffer[num++];
		this.Slot22 = this.Buffer[num++];
		this.Slot23 = this.Buffer[num];
		this.Slot24 = this.Buffer[num++];
		this.Slot25 = this.Buffer[num];
		this.Slot26 = this.Buffer[num];
		this.Slot27 = this.Buffer[num];
	}

	/// <summary>
	/// Sets all 27 slots to constants and leaves Buffer unchanged; EncodeToPayload is the method
	/// here that copies slots into Buffer. Some values differ from ResetDefaultsB: Slot02 and
	/// Slot03 hold 7 and 8 here, but 8 and 7 there.
	/// </summary>
	public void ResetDefaultsA()
	{
		this.Slot01 = 0;
		this.Slot02 = 7;
		this.Slot03 = 8;
		this.Slot04 = 0;
		this.Slot05 = 1;
		this.Slot06 = 1;
		this.Slot07 = 0;
		this.Slot08 = 1;
		this.Slot09 = 0;
		this.Slot10 = 0;
		this.Slot11 = 1;
		this.Slot12 = 1;
		this.Slot13 = 1;
		this.Slot14 = 1;
		this.Slot15 = 0;
		this.Slot16 = 1;
		this.Slot17 = 1;
		this.Slot18 = 1;
		this.Slot19 = 1;
		this.Slot20 = 0;
		this.Slot21 = 1;
		this.Slot22 = 0;
		this.Slot23 = 1;
		this.Slot24 = 0;
		this.Slot25 = 0;
		this.Slot26 = 0;
		this.Slot27 = 1;
	}

	/// <summary>
	/// Clears and refills Buffer from index 1 up to index 14, so Buffer must hold at least 15
	/// elements. Buffer[0] is neither cleared nor written and keeps its value.
	/// </summary>
	public void EncodeToPayload()
	{
		// Starting at 1 keeps Buffer[0]. Every later element ends as 0, including any beyond index
		// 14 that the writes below never reach.
		for (int i = 1; i < this.Buffer.Length; i++)
		{
			this.Buffer[i] = 0;
		}
		int num = 1;
		this.Buffer[num++] = this.Slot01;
		// When several slots are written to the same index without advancing, each assignment
		// overwrites the one before, so only the last slot of a run survives. Here Buffer[2] ends
		// holding Slot04, and Slot02 and Slot03 leave no trace.
		this.Buffer[num] = this.Slot02;
		this.Buffer[num] = this.Slot03;
		this.Buffer[num++] = this.Slot04;
		this.Buffer[num] = this.Slot05;
		this.Buffer[num++] = this.Slot06;
		this.Buffer[num++] = this.Slot07;
		this.Buffer[num] = this.Slot08;
		this.Buffer[num++] = this.Slot09;
		this.Buffer[num++] = this.Slot10;
		this.Buffer[num] = this.Slot11;
		this.Buffer[num++] = this.Slot12;
		this.Buffer[num] = this.Slot13;
		this.Buffer[num++] = this.Slot14;
		this.Buffer[num++] = this.Slot15;
		// Slot16 to Slot19 all land on Buffer[10], which ends as Slot19. Likewise, Buffer[12] ends
		// as Slot24, and Buffer[14] ends as Slot27.
		this.Buffer[num] = this.Slot16;
		this.Buffer[num] = this.Slot17;
		this.Buffer[num] = this.Slot18;
		this.Buffer[num++] = this.Slot19;
		this.Buffer[num++] = this.Slot20;
		this.Buffer[num] = this.Slot21;
		this.Buffer[num] = this.Slot22;
		this.Buffer[num] = this.Slot23;
		this.Buffer[num++] = this.Slot24;
		this.Buffer[num++] = this.Slot25;
		this.Buffer[num] = this.Slot26;
		this.Buffer[num++] = this.Slot27;
	}

	/// <summary>
	/// A second set of constants for all 27 slots; like ResetDefaultsA, it does not write Buffer.
	/// For instance, Slot11 is 7 here but 1 in ResetDefaultsA.
	/// </summary>
	public void ResetDefaultsB()
	{
		this.Slot01 = 0;
		this.Slot02 = 8;
		this.Slot03 = 7;
		this.Slot04 = 1;
		this.Slot05 = 1;
		this.Slot06 = 1;
		this.Slot07 = 1;
		this.Slot08 = 1;
		this.Slot09 = 0;
		this.Slot10 = 0;
		this.Slot11 = 7;
		this.Slot12 = 1;
		this.Slot13 = 1;
		this.Slot14 = 0;
		this.Slot15 = 0;
		this.Slot16 = 1;
		this.Slot17 = 0;
		this.Slot18 = 1;
		this.Slot19 = 0;
		this.Slot20 = 1;
		this.Slot21 = 1;
		this.Slot22 = 1;
		this.Slot23 = 0;
		this.Slot24 = 0;
		this.Slot25 = 1;
		this.Slot26 = 1;
		this.Slot27 = 0;
	}
}
