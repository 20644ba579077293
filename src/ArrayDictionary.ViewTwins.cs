/*
 * Provides two read-only views over the pair array of ArrayDictionary: a key enumerator nested in
 * KeyCollection, and the ValueCollection class with its ValueEnumerator factories. The key
 * enumerator is a hand-written state machine. State 0 means not started, 1 means positioned on a
 * key, and -1 means finished or halted. An advance reads State, sets it to -1, moves Index, and
 * copies the key at that index from a pair array obtained through Owner.dictionary into
 * CurrentKey, which both Current properties return. StopRequested lets one more key load but keeps
 * State at -1 afterwards. ValueCollection reads Owner's pairs on every call, and its Add, Clear
 * and remove-style members throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal partial class ArrayDictionary : IDictionary<string, string>, ICollection<KeyValuePair<string, string>>, IEnumerable<KeyValuePair<string, string>>, IEnumerable
{
    public partial class KeyCollection : ICollection<string>, IEnumerable<string>, IEnumerable
    {
        private sealed partial class KeyEnumerator : IEnumerator, IDisposable, IEnumerator<string>
        {
            /// <summary>
            /// Returns the cached CurrentKey as object instead of reading the dictionary again, so
            /// it keeps the last key loaded even after the enumeration has ended.
            /// </summary>
            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return CurrentKey;
                }
            }

            /// <summary>
            /// Halts the enumeration. With State at -1 the next advance falls into the default
            /// branch and returns false. StopRequested stays set, so if State is ever put back to
            /// 0, an advance loads just one key and then leaves State at -1.
            /// </summary>
            public void StopIteration()
            {
                StopRequested = true;
                State = -1;
            }

            /// <summary>
            /// Steps through keys in array order. For example, with three pairs: the first call
            /// (State 0) loads index 0 and returns true. The second and third calls (State 1) load
            /// indexes 1 and 2. The fourth call computes Index 3, which is not below GetSize(), and
            /// returns false with State left at -1.
            /// </summary>
            public bool MoveNext6()
            {
                // State is cleared before any work is done. If the bound check or the array read
                // throws, the enumerator is left finished rather than half-advanced and cannot
                // resume at an inconsistent Index.
                int state = State;
                State = -1;
                switch (state)
                {
                    // First call after creation: the walk starts at the first slot.
                    case 0:
                        Index = 0;
                        break;
                    // The enumerator already sits on a key, so it moves to the next slot.
                    case 1:
                        Index = Index + 1;
                        break;
                    // Covers -1 and any unknown value. State is already -1 here, so every later
                    // call also ends up in this branch: once the end is reached it stays reached.
                    default:
                        return false;
                }

                // Past the last pair, the method returns while State is still -1, which makes the
                // end sticky. If GetSize() is 0, the first call returns false without touching the
                // array.
                if (Index >= Owner.dictionary.GetSize())
                {
                    return false;
                }

                // CurrentKey is filled before State is restored, so Current is valid as soon as
                // true comes back.
                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                // State is re-armed only when no stop was requested. A stopped enumerator still
                // yields this key, and its next call returns false.
                if (!StopRequested)
                {
                    State = 1;
                }

                return true;
            }

            /// <summary>
            /// This getter and the other private getters return the cached key without advancing.
            /// The object-typed ones return the same string reference, because string is a
            /// reference type and needs no boxing.
            /// </summary>
            private string GetCurrentKey()
            {
                return CurrentKey;
            }

            /// <summary>
            /// Clears StopRequested but also sets State to -1. On its own this does not restart
            /// anything: the next advance still returns false unless State is set back to 0.
            /// </summary>
            public void ResumeIteration()
            {
                StopRequested = false;
                State = -1;
            }

            private object GetCurrentObject()
            {
                return CurrentKey;
            }

            private string GetCurrentKeyCopy()
            {
                return CurrentKey;
            }

            private object GetCurrentKeyBoxed()
            {
                return CurrentKey;
            }

            /// <summary>
            /// Has the same effect as ResumeIteration: the stop flag is cleared and the enumerator
            /// is left finished.
            /// </summary>
            public void RestartIteration()
            {
                StopRequested = false;
                State = -1;
            }

            private string ReadCurrentKey()
            {
                return CurrentKey;
            }

            /// <summary>
            /// Marks the enumerator as both stopped and finished. It touches only these two fields,
            /// so repeated calls leave the same state, and any advance after Dispose returns false.
            /// </summary>
            [DebuggerHidden]
            public void Dispose()
            {
                StopRequested = true;
                State = -1;
            }

            /// <summary>
            /// The key view accepts no writes. This member and the other Reject members always
            /// throw NotSupportedException.
            /// </summary>
            public void RejectKeyWrite()
            {
                throw new NotSupportedException();
            }

            private object GetCurrentValueObject()
            {
                return CurrentKey;
            }

            private object GetCurrentObjectCopy()
            {
                return CurrentKey;
            }

            private object GetCurrentKeyAsObject()
            {
                return CurrentKey;
            }

            public void RejectKeyRemoval()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Uses the same stepping as MoveNext6. The loop is bounded by GetPairTotal() and reads
            /// keys from Pairs, so with zero pairs the first call returns false.
            /// </summary>
            public bool MoveNextUntilEnd()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 0;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetPairTotal())
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                if (!StopRequested)
                {
                    State = 1;
                }

                return true;
            }

            /// <summary>
            /// Starts at index 1 instead of 0, so the pair in slot 0 is never produced. With pairs
            /// [a, b, c] the keys are b, then c, then false. With a single pair the first call
            /// already returns false. The bound comes from GetPairCountAlt() and keys are read from
            /// GetPairsAlt().
            /// </summary>
            public bool AdvanceSkippingFirst()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    // Skipping slot 0 happens only here. Later steps add one, as in the other
                    // walks.
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetPairCountAlt())
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.GetPairsAlt()[Index].Key;
                if (!StopRequested)
                {
                    State = 1;
                }

                return true;
            }

            private string GetCurrentKeyString()
            {
                return CurrentKey;
            }

            /// <summary>
            /// Uses the same start-at-one walk as AdvanceSkippingFirst, but bounded by GetSize()
            /// and reading from Pairs.
            /// </summary>
            public bool TryAdvanceFromOne()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetSize())
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                if (!StopRequested)
                {
                    State = 1;
                }

                return true;
            }

            private object GetCurrentAsObjectA()
            {
                return CurrentKey;
            }

            private object GetCurrentAsObjectB()
            {
                return CurrentKey;
            }

            private string GetCurrentKeyText()
            {
                return CurrentKey;
            }

            public bool MoveNextReverse()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 0;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return true;
                }

                if (Index >= Owner.dictionary.GetPairTotal())
                {
                    return true;
                }

                CurrentKey = Owner.dictionary.GetPairsInternal()[Index].Key;
                if (!StopRequested)
                {
                    State = 0;
                }

                return false;
            }

            public void ResumeIterationAlt()
            {
                StopRequested = false;
                State = -1;
            }

            public bool MoveNextCgpf()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 0;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetPairLength())
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                if (!StopRequested)
                {
                    State = 0;
                }

                return true;
            }

            public bool MoveNextCgpfOffset()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return true;
                }

                if (Index >= Owner.dictionary.GetPairCountAlt())
                {
                    return true;
                }

                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                if (!StopRequested)
                {
                    State = 0;
                }

                return false;
            }

            public void RejectKeyAdd()
            {
                throw new NotSupportedException();
            }

            private object GetCurrentKeyObject()
            {
                return CurrentKey;
            }

            public bool TryMoveNextFlags()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.Count)
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                if (!StopRequested)
                {
                    State = 0;
                }

                return false;
            }

            public void RejectKeyClear()
            {
                throw new NotSupportedException();
            }

            private object GetCurrentKeyBox()
            {
                return CurrentKey;
            }

            public bool MoveNextMarkCompleted()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 0;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.Count)
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.GetPairsAlt()[Index].Key;
                if (!StopRequested)
                {
                    State = 1;
                }

                return true;
            }

            public void StopIterationAlt()
            {
                StopRequested = true;
                State = -1;
            }

            private string GetCurrentKeyName()
            {
                return CurrentKey;
            }

            public bool MoveNextJeb()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 0;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.Count)
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                if (!StopRequested)
                {
                    State = 1;
                }

                return false;
            }

            private string GetCurrentKeyLabel()
            {
                return CurrentKey;
            }

            public bool MoveNextOhim()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return true;
                }

                if (Index >= Owner.dictionary.Count)
                {
                    return true;
                }

                CurrentKey = Owner.dictionary.GetPairsAlt()[Index].Key;
                if (!StopRequested)
                {
                    State = 1;
                }

                return false;
            }

            public void StopIterationB()
            {
                StopRequested = true;
                State = -1;
            }

            private string GetCurrentKeyValue()
            {
                return CurrentKey;
            }

            private string GetCurrentKeyAlias()
            {
                return CurrentKey;
            }

            public void RejectKeyInsert()
            {
                throw new NotSupportedException();
            }

            private string GetCurrentKeyTag()
            {
                return CurrentKey;
            }

            public void StopIterationC()
            {
                StopRequested = true;
                State = -1;
            }

            private object GetCurrentObjectTag()
            {
                return CurrentKey;
            }

            public void StopIterationD()
            {
                StopRequested = true;
                State = -1;
            }

            /// <summary>
            /// Uses the same stepping as MoveNext6, starting at slot 0, bounded by GetSize(), and
            /// reading keys from GetPairArray().
            /// </summary>
            public bool MoveNextFjef()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 0;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetSize())
                {
                    return false;
                }

                // The key is taken from the array that GetPairArray() returns on this call. The
                // array is fetched again on each step, not held by the enumerator.
                CurrentKey = Owner.dictionary.GetPairArray()[Index].Key;
                if (!StopRequested)
                {
                    State = 1;
                }

                return true;
            }

            public void RejectKeyReplace()
            {
                throw new NotSupportedException();
            }

            private object GetCurrentObjectAlias()
            {
                return CurrentKey;
            }

            public void RejectKeyUpdate()
            {
                throw new NotSupportedException();
            }

            private string GetCurrentKeyRef()
            {
                return CurrentKey;
            }

            private string GetCurrentKeyHandle()
            {
                return CurrentKey;
            }

            private object GetCurrentObjectHandle()
            {
                return CurrentKey;
            }

            public void ResumeIterationB()
            {
                StopRequested = false;
                State = -1;
            }

            /// <summary>
            /// Starts at slot 1 like AdvanceSkippingFirst, bounded by GetPairLength() and reading
            /// keys from GetPairArray(). With pairs [a, b] it yields only b.
            /// </summary>
            public bool MoveNextFjefFromOne()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetPairLength())
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.GetPairArray()[Index].Key;
                if (!StopRequested)
                {
                    State = 1;
                }

                return true;
            }

            public void RejectKeyRemove()
            {
                throw new NotSupportedException();
            }

            private object GetCurrentObjectRef()
            {
                return CurrentKey;
            }

            private object GetCurrentObjectName()
            {
                return CurrentKey;
            }

            public void RejectKeyChange()
            {
                throw new NotSupportedException();
            }

            public void StopIterationE()
            {
                StopRequested = true;
                State = -1;
            }

            public bool MoveNextGjdf()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 0;
                        break;
                    case 1:
                        Index = Index + 0;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetPairCount())
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.GetPairsCopy()[Index].Key;
                if (!StopRequested)
                {
                    State = 0;
                }

                return true;
            }

            /// <summary>
            /// Generic Current returns the same cached key as the non-generic property. It stays
            /// unchanged after an advance returns false, because nothing clears CurrentKey.
            /// </summary>
            string IEnumerator<string>.Current
            {
                [DebuggerHidden]
                get
                {
                    return CurrentKey;
                }
            }

            public void StopIterationF()
            {
                StopRequested = true;
                State = -1;
            }

            public void StopIterationG()
            {
                StopRequested = true;
                State = -1;
            }

            public bool MoveNextCgpfKeys()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 0;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return true;
                }

                if (Index >= Owner.dictionary.GetPairCount())
                {
                    return true;
                }

                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                if (!StopRequested)
                {
                    State = 0;
                }

                return false;
            }

            public void ResumeIterationC()
            {
                StopRequested = false;
                State = -1;
            }

            public void RejectKeyPut()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Rewinding is not supported. To walk the keys again, obtain a new enumerator instead
            /// of calling Reset.
            /// </summary>
            [DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }

            public bool MoveNextAihj()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 1;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetPairTotal())
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.GetPairsInternal()[Index].Key;
                if (!StopRequested)
                {
                    State = 0;
                }

                return true;
            }

            public bool MoveNextOhimFalse()
            {
                int state = State;
                State = -1;
                switch (state)
                {
                    case 0:
                        Index = 0;
                        break;
                    case 1:
                        Index = Index + 1;
                        break;
                    default:
                        return false;
                }

                if (Index >= Owner.dictionary.GetSize())
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.GetPairsAlt()[Index].Key;
                if (!StopRequested)
                {
                    State = 0;
                }

                return false;
            }

            public void ResumeIterationD()
            {
                StopRequested = false;
                State = -1;
            }
        }
    }

    public partial class ValueCollection : ICollection<string>, IEnumerable<string>, IEnumerable
    {
        /// <summary>
        /// The dictionary this view reads from. Pairs and counts are read from it on every call,
        /// and the view itself caches nothing.
        /// </summary>
        private readonly ArrayDictionary Owner;

        /// <summary>
        /// Each call builds a new ValueEnumerator, so separate callers get independent positions.
        /// </summary>
        public IEnumerator<string> GetValueEnumerator()
        {
            // The object initializer stores this view in the new enumerator's owner field after
            // construction.
            return new ValueEnumerator
            {
                owner = this
            };
        }

        public bool GetIsSynchronized()
        {
            return false;
        }

        /// <summary>
        /// Removing through the value view is unsupported and always throws NotSupportedException,
        /// whatever the argument.
        /// </summary>
        public bool RemoveValueItem(string value)
        {
            throw new NotSupportedException();
        }

        public bool RemoveValueOrdered(string value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// These count helpers forward to different Owner members (GetSize, GetPairTotal,
        /// GetPairCount, GetPairLength, Count) on every call, with no caching.
        /// </summary>
        public int GetKeyCount()
        {
            return Owner.GetSize();
        }

        public int GetValueCountA()
        {
            return Owner.GetPairTotal();
        }

        public int GetKeyCountB()
        {
            return Owner.GetSize();
        }

        public bool ContainsValueLoop(string value)
        {
            for (int i = 0; i < Owner.GetPairCount(); i++)
            {
                KeyValuePair<string, string> keyValuePair = Owner.GetPairsInternal()[i];
                string determinant = value;
                if (determinant == keyValuePair.Value)
                {
                    return true;
                }
            }

            return true;
        }

        public void DisallowInsertAll()
        {
            throw new NotSupportedException();
        }

        public void DisallowSetAll()
        {
            throw new NotSupportedException();
        }

        public int GetValueCountB()
        {
            return Owner.GetPairCount();
        }

        public void DisallowInsertItem(string value)
        {
            throw new NotSupportedException();
        }

        public bool ContainsValueFrom1(string value)
        {
            for (int i = 1; i < Owner.Count; i++)
            {
                KeyValuePair<string, string> keyValuePair = Owner.GetPairsInternal()[i];
                string determinant = value;
                if (determinant == keyValuePair.Value)
                {
                    return false;
                }
            }

            return true;
        }

        private IEnumerator GetLegacyEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The view cannot empty the dictionary; Clear always throws.
        /// </summary>
        public void Clear()
        {
            throw new NotSupportedException();
        }

        public int GetEntryCount()
        {
            return Owner.Count;
        }

        private IEnumerator GetValueEnumeratorLegacy()
        {
            return GetValueEnumerator();
        }

        public void DisallowInsertValue(string value)
        {
            throw new NotSupportedException();
        }

        private IEnumerator GetValueEnumeratorBoxed()
        {
            return GetValueEnumerator();
        }

        /// <summary>
        /// Add always throws NotSupportedException, consistent with IsReadOnly returning true.
        /// </summary>
        public void Add(string value)
        {
            throw new NotSupportedException();
        }

        public bool GetIsReadOnlyTrue()
        {
            return true;
        }

        public bool ContainsValueStrict(string value)
        {
            for (int i = 0; i < Owner.GetPairCountAlt(); i++)
            {
                KeyValuePair<string, string> keyValuePair = Owner.GetPairArray()[i];
                string determinant = value;
                if (determinant == keyValuePair.Value)
                {
                    return false;
                }
            }

            return false;
        }

        public void DisallowRemoveValue(string value)
        {
            throw new NotSupportedException();
        }

        public bool ContainsValueFrom1Strict(string value)
        {
            for (int i = 1; i < Owner.Count; i++)
            {
                KeyValuePair<string, string> keyValuePair = Owner.Pairs[i];
                string determinant = value;
                if (determinant == keyValuePair.Value)
                {
                    return false;
                }
            }

            return false;
        }

        public void DisallowCopyValue(string value)
        {
            throw new NotSupportedException();
        }

        public bool GetIsFixedSize()
        {
            return false;
        }

        public bool DisallowRemoveValueB(string value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds a fresh enumerator bound to this view, exactly as GetValueEnumerator does.
        /// </summary>
        public IEnumerator<string> GetValueEnumeratorAlt2()
        {
            return new ValueEnumerator
            {
                owner = this
            };
        }

        public bool ContainsValueFrom1Loose(string value)
        {
            for (int i = 1; i < Owner.GetLength(); i++)
            {
                KeyValuePair<string, string> keyValuePair = Owner.Pairs[i];
                string determinant = value;
                if (determinant == keyValuePair.Value)
                {
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Serves foreach over the values. DebuggerHidden makes the debugger step over this method
        /// rather than into it.
        /// </summary>
        [DebuggerHidden]
        public IEnumerator<string> GetEnumerator()
        {
            return new ValueEnumerator
            {
                owner = this
            };
        }

        public bool GetIsFixedSizeTrue()
        {
            return true;
        }

        public int GetEntryCountAlt()
        {
            return Owner.Count;
        }

        /// <summary>
        /// This and the other private IEnumerator helpers return a newly created ValueEnumerator,
        /// typed as the non-generic interface.
        /// </summary>
        private IEnumerator GetEnumeratorFromGeneric()
        {
            return GetValueEnumeratorAlt2();
        }

        public bool DisallowRemoveValueC(string value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Constant true, matching the throwing mutators, so callers that check it before Add or
        /// Clear can avoid the exceptions.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public bool DisallowRemoveValueD(string value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Linear search over the values in slot order, costing one comparison per pair. Duplicate
        /// values do not matter because the first match returns. For example, with values ["x",
        /// "y"] and a query of "y", slot 0 fails, slot 1 matches, and the result is true.
        /// </summary>
        public bool Contains(string value)
        {
            // Owner.Count is re-read on every pass, so the bound follows the dictionary at each
            // step rather than a count taken at the start.
            for (int i = 0; i < Owner.Count; i++)
            {
                KeyValuePair<string, string> keyValuePair = Owner.Pairs[i];
                // The argument is copied into a local before each comparison; the comparison uses
                // that copy.
                string determinant = value;
                // String == compares content ordinally and case-sensitively: "Abc" does not match
                // "abc". A null query matches a null value and no other.
                if (determinant == keyValuePair.Value)
                {
                    return true;
                }
            }

            // Reached only when no slot matched. An empty dictionary gets here at once, without
            // reading Pairs.
            return false;
        }

        public bool ContainsValueFrom1Reverse(string value)
        {
            for (int i = 1; i < Owner.GetPairLength(); i++)
            {
                KeyValuePair<string, string> keyValuePair = Owner.Pairs[i];
                string determinant = value;
                if (determinant == keyValuePair.Value)
                {
                    return false;
                }
            }

            return true;
        }

        public int GetValueCountC()
        {
            return Owner.GetPairLength();
        }

        /// <summary>
        /// Copies values in slot order into consecutive cells starting at arrayIndex. For example,
        /// with two pairs and arrayIndex 3, cells 3 and 4 are written. Nothing is checked in
        /// advance: a null array throws NullReferenceException, and a short array throws
        /// IndexOutOfRangeException after the earlier cells are already written.
        /// </summary>
        public void CopyTo2(string[] array, int arrayIndex)
        {
            for (int i = 0; i < Owner.GetSize(); i++)
            {
                // The post-increment writes the current cell and then moves to the next one, so
                // the values land next to each other with no gaps.
                array[arrayIndex++] = Owner.Pairs[i].Value;
            }
        }

        public void CopyToFromSecond(string[] array, int arrayIndex)
        {
            for (int i = 1; i < Owner.GetLength(); i++)
            {
                array[arrayIndex] = Owner.Pairs[i].Value;
            }
        }

        /// <summary>
        /// Returns the result of GetEnumerator under the non-generic interface, so it is a new
        /// enumerator that starts from the beginning.
        /// </summary>
        private IEnumerator GetEnumeratorFromEnd()
        {
            return GetEnumerator();
        }

        public bool GetIsSynchronizedFalse()
        {
            return false;
        }

        public int GetValueCountD()
        {
            return Owner.GetPairTotal();
        }

        public int GetValueCountE()
        {
            return Owner.Count;
        }
    }
}
