using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enumerates an ItemSource: when IsArray is true, entries are read by position; otherwise the
/// cursor indexes Keys and the string found there is used as the key. The cursor starts at
/// -1, before the first entry.
/// </summary>
public class RecordSetEnumerator : System.Collections.IEnumerator {

    public RecordSetEnumerator(ItemSource source) {
    Records = source;
}
    public ItemSource Records;
    private int cursor = -1;
    public ItemSource CurrentRecord {
    // Reading this before the first MoveNext leaves the cursor at -1, so the indexer or
    // Keys is asked for position -1; after MoveNext returns false the cursor equals the
    // count.
    get { if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; } }
}
public void ClearCursor() {
cursor = -1;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByCursorViaLookup() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public void MarkBeforeStart() {
cursor = -1;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByOffsetOrLabel() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public bool StepToNextRecord() {
cursor += 1;
// Compares after incrementing, so with three entries the calls return true for cursors 0, 1, 2 and
// false at 3; every further call keeps increasing the cursor.
return cursor < Records.Count;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByOffset() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByOffsetDirect() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByOffsetLabelLookup() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByOffsetKeyed() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public bool HasRecordsLeft() {
cursor += 0;
// The cursor is not moved here; this only reports whether the current position is below the count
// from Count, so a fresh enumerator at -1 reports true whenever that count is 0 or more.
return cursor < Records.Count;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByIndexLookup() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public void ReturnToStart() {
cursor = -1;
}
public void SetCursorBeforeFirst() {
cursor = -1;
}
public void InitializeCursor() {
cursor = -1;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByCursorLabel() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByIndex() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public void ReseatCursor() {
cursor = -1;
}
public void BackToFront() {
cursor = -1;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByIndexLabel() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public void PositionBeforeFirst() {
cursor = -1;
}
/// <summary>
/// Non-generic Current for foreach; the ItemSource is returned as an object.
/// </summary>
object System.Collections.IEnumerator.Current {
get { return CurrentRecord; }
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByOffsetLabel() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public void StartOver() {
cursor = -1;
}
public void RewindEnumerator() {
cursor = -1;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByOffsetName() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
/// <summary>
/// The IEnumerator reset; every other method that sets the cursor to -1 has the same effect.
/// </summary>
public void Reset() {
cursor = -1;
}
public bool HasMoreEntries() {
cursor += 0;
// Same check as above.
return cursor < Records.Count;
}
public void ZeroCursor() {
cursor = -1;
}
public void RestoreStartPosition() {
cursor = -1;
}
public bool StepRecordCursor() {
cursor += 1;
return cursor < Records.Count;
}
public void DiscardPosition() {
cursor = -1;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByCursorLookup() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public void SetupCursor() {
cursor = -1;
}
/// <summary>
/// The only advance that IEnumerator and foreach call; the bound is Count, read again on
/// every call, so a change in the source's count during the loop changes where it stops.
/// </summary>
public bool MoveNext() {
cursor += 1;
return cursor < Records.Count;
}
public void RollBackCursor() {
cursor = -1;
}
public bool HasMoreItems() {
cursor += 0;
return cursor < Records.Count;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByCursorKeyed() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public void RewindToStart() {
cursor = -1;
}
public void RewindCursor() {
cursor = -1;
}
public bool AdvanceToNextEntry() {
cursor += 1;
// Advances like MoveNext; mixing the two step methods on one enumerator
// moves the same cursor twice.
return cursor < Records.Count;
}
public bool HasEntriesLeft() {
cursor += 0;
return cursor < Records.Count;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByCursor() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public void RestartIteration() {
cursor = -1;
}
public void ResetIteration() {
cursor = -1;
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByCursorName() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
[System.Runtime.CompilerServices.SpecialName]
public ItemSource FetchByOrdinal() {
if (Records.IsArray) { return Records[cursor]; } else { string lol = Records.Keys[cursor]; return Records[lol]; }
}
public bool StepToNextEntry() {
cursor += 1;
return cursor < Records.Count;
}
public bool HasEntriesLeftCounted() {
cursor += 0;
return cursor < Records.Count;
}
}
