/// <summary>
/// Holds a one-byte Kind and a 32-bit Value next to a 128-byte Buffer, and copies them between the
/// fields and the buffer. The setter methods assign fixed Kind and Value pairs. The read methods
/// load Kind from one buffer byte and Value from four bytes through BitConverter.ToUInt32. The
/// write methods first fill part or all of Buffer with 0 or 1, then store Kind and a prefix of
/// BitConverter.GetBytes(Value). The methods share only these three public fields, so a write after
/// a setter stores that pair, and a read replaces whatever a setter assigned.
/// </summary>
public class PacketEncoder {
  public byte Kind;
  public uint Value;
  public void SetKindZeroValue97() {
    this.Kind = 0;
    this.Value = 97U;
  }

  public void ReadKindAndValueAtStartAdvance7() {
    int index = 0;
    this.Kind = this.Buffer[index];
    // The index is not advanced, so Value's first byte is the same buffer byte just read into
    // Kind, and Value comes from bytes 0 through 3.
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindZeroValueNeg143() {
    this.Kind = 0;
    // 4294967153 is 2^32 minus 143, which is the uint bit pattern of -143.
    this.Value = 4294967153U;
  }

  public void SetKindOneValue70() {
    this.Kind = 1;
    this.Value = 70U;
  }

  public void SetKindOneValue65() {
    this.Kind = 1;
    this.Value = 65U;
  }

  public void ReadKindAndValueAfterFirstByteAdvance4() {
    int index = 0;
    // The post-increment reads Kind from byte 0 and leaves index at 1, so Value comes from bytes 1
    // through 4.
    this.Kind = this.Buffer[index++];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindZeroValueNeg187() {
    this.Kind = 0;
    this.Value = 4294967109U;
  }

  public void SetKindZeroValue117() {
    this.Kind = 0;
    this.Value = 117U;
  }

  public void SetKindZeroValueNeg34() {
    this.Kind = 0;
    this.Value = 4294967262U;
  }

  public void SetKindZeroValue2419200000() {
    this.Kind = 0;
    this.Value = 2419200000U;
  }

  public void SetKindZeroValue25() {
    this.Kind = 0;
    this.Value = 25U;
  }

  public void ReadKindAndValueAfterFirstByteAdvance6() {
    int index = 0;
    this.Kind = this.Buffer[index++];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void ReadKindAndValueAtIndexOneAdvance0() {
    int index = 1;
    // Reading starts at byte 1, so Kind overlaps Value's first byte, Value spans bytes 1 through
    // 4, and byte 0 is ignored.
    this.Kind = this.Buffer[index];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindOneValue160() {
    this.Kind = 1;
    this.Value = 160U;
  }

  public void ReadKindAndValueAfterFirstByteAdvance4Again() {
    int index = 0;
    this.Kind = this.Buffer[index++];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void ReadKindAndValueAfterFirstByteAdvance2() {
    int index = 0;
    this.Kind = this.Buffer[index++];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindZeroValueNeg20() {
    this.Kind = 0;
    this.Value = 4294967276U;
  }

  public void FillBufferOnesWriteKindAndTwoValueBytes() {
    // Starting the loop at 1 leaves byte 0 holding whatever an earlier call put there.
    for (int index = 1; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 1;
    int destinationIndex = 1;
    this.Buffer[destinationIndex] = this.Kind;
    // destinationIndex is not advanced, so the copy writes Value's first byte over the Kind just
    // stored at index 1 and also sets index 2, while bytes 3 onward stay 1.
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 0, this.Buffer, destinationIndex, 2);
  }

  public void FillBufferOnesWriteKindAndSixValueBytes() {
    for (int index = 0; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 1;
    int destinationIndex = 0;
    this.Buffer[destinationIndex] = this.Kind;
    // All four GetBytes bytes go to indices 0 through 3 and replace the Kind byte just written,
    // while bytes 4 onward stay 1.
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 0, this.Buffer, destinationIndex, 4);
  }

  public void FillBufferOnesWriteKindAndNoValueBytes() {
    for (int index = 1; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 1;
    int index1 = 1;
    this.Buffer[index1++] = this.Kind;
    // A count of 0 copies nothing, so only Kind at index 1 changes, and source index 1 lies within
    // the four-byte array, so the call does not throw.
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 1, this.Buffer, index1, 0);
  }

  public void SetKindOneValue82() {
    this.Kind = 1;
    this.Value = 82U;
  }

  public void SetKindOneValueNeg32() {
    this.Kind = 1;
    this.Value = 4294967264U;
  }

  public void SetKindZeroValue84() {
    this.Kind = 0;
    this.Value = 84U;
  }

  public void ReadKindAndValueAtIndexOneAdvance0Again() {
    int index = 1;
    this.Kind = this.Buffer[index];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void ReadKindAndValueAtStartAdvance3() {
    int index = 0;
    this.Kind = this.Buffer[index];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindZeroValue141() {
    this.Kind = 0;
    this.Value = 141U;
  }

  public void ZeroBufferWriteKindAndSixValueBytes() {
    for (int index = 1; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 0;
    int index1 = 1;
    this.Buffer[index1++] = this.Kind;
    // Kind sits at index 1 and Value's four bytes at indices 2 through 5, and byte 0 keeps its
    // earlier content.
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 0, this.Buffer, index1, 4);
  }

  public void ZeroBufferWriteKindAndNoValueBytes() {
    for (int index = 1; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 0;
    int index1 = 1;
    this.Buffer[index1++] = this.Kind;
    // With a zero count nothing is copied, so bytes 2 onward stay zero.
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 0, this.Buffer, index1, 0);
  }

  public void ReadKindAndValueAtIndexOneAdvanceZero() {
    int index = 1;
    this.Kind = this.Buffer[index];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindOneValueNeg187() {
    this.Kind = 1;
    this.Value = 4294967109U;
  }

  public void FillBufferOnesWriteKindAndSixValueBytesAdvanceZero() {
    for (int index = 1; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 1;
    int index1 = 1;
    this.Buffer[index1++] = this.Kind;
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 0, this.Buffer, index1, 4);
  }

  public void SetKindZeroValueNeg146() {
    this.Kind = 0;
    this.Value = 4294967150U;
  }

  public void FillBufferOnesWriteKindAndFourValueBytesAtOffsetOne() {
    for (int index = 1; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 1;
    int destinationIndex = 1;
    this.Buffer[destinationIndex] = this.Kind;
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 0, this.Buffer, destinationIndex, 4);
  }

  public void ReadKindAndValueAtStartAdvanceOne() {
    int index = 0;
    this.Kind = this.Buffer[index];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindZeroValue7() {
    this.Kind = 0;
    this.Value = 7U;
  }

  public void SetKindZeroValueNeg159() {
    this.Kind = 0;
    this.Value = 4294967137U;
  }

  public void SetKindZeroValueNeg188() {
    this.Kind = 0;
    this.Value = 4294967108U;
  }

  /// <summary>
  /// Every read and write in this class touches only indices 0 through 5 of these 128 bytes.
  /// </summary>
  public byte[] Buffer = new byte[128];

  public PacketEncoder()
  {
  }

  public void SetKindOneValueNeg119() {
    this.Kind = 1;
    this.Value = 4294967177U;
  }

  public void SetKindOneValueNeg50() {
    this.Kind = 1;
    this.Value = 4294967246U;
  }

  public void ReadKindAndValueAfterFirstByteAtIndexOne() {
    int index = 1;
    // Kind comes from byte 1 and Value from bytes 2 through 5, the same layout that
    // ZeroBufferWriteKindAndSixValueBytes writes.
    this.Kind = this.Buffer[index++];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void ReadKindAndValueAtIndexOneAdvanceZeroThird() {
    int index = 1;
    this.Kind = this.Buffer[index];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindOneValueNeg8() {
    this.Kind = 1;
    this.Value = 4294967288U;
  }

  public void ReadKindAndValueAfterFirstByteAdvanceOne() {
    int index = 0;
    this.Kind = this.Buffer[index++];
    this.Value = System.BitConverter.ToUInt32(this.Buffer, index);
  }

  public void SetKindZeroValueNeg108() {
    this.Kind = 0;
    this.Value = 4294967188U;
  }

  public void ZeroBufferWriteKindAndFourValueBytes() {
    // This clears the whole buffer including byte 0, unlike the fills that start at index 1.
    for (int index = 0; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 0;
    int index1 = 0;
    this.Buffer[index1++] = this.Kind;
    // Kind lands at index 0 and Value at indices 1 through 4, which
    // ReadKindAndValueAfterFirstByteAdvance4 reads back.
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 0, this.Buffer, index1, 4);
  }

  public void FillBufferOnesWriteKindAndOneValueByteAdvanceSix() {
    for (int index = 1; index < this.Buffer.Length; ++index)
      this.Buffer[index] = 1;
    int index1 = 1;
    this.Buffer[index1++] = this.Kind;
    // Only the first GetBytes byte lands at index 2. On a little-endian machine, Value 70 stores
    // 70 there, and the higher three bytes are dropped.
    System.Array.Copy(System.BitConverter.GetBytes(this.Value), 0, this.Buffer, index1, 1);
  }
}
