/*
 * Exposes the keys of an ArrayDictionary as a read-only collection that reads the dictionary's
 * Pairs directly, so Count and enumeration reflect the dictionary's contents at the time of each
 * call. Enumeration goes through KeyEnumerator, whose MoveNext walks Pairs from index 0 up to the
 * dictionary's Count. Add, Remove and Clear throw NotSupportedException.
 */
using System.Collections;
using System.Collections.Generic;
using System;
internal partial class ArrayDictionary : global::System.Collections.Generic.IDictionary<string, string>, global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, string>>, global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, string>>, global::System.Collections.IEnumerable
{
    public partial class KeyCollection : global::System.Collections.Generic.ICollection<string>, global::System.Collections.Generic.IEnumerable<string>, global::System.Collections.IEnumerable
    {
        public KeyCollection(ArrayDictionary dictionary) { this.dictionary = dictionary; }
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
        [global::System.Diagnostics.DebuggerHidden]
        public global::System.Collections.Generic.IEnumerator<string> GetEnumerator()
        {
            // State defaults to 0, so the first MoveNext starts at index 0.
            return new KeyEnumerator { Owner = this };
        }
        public int Count { get { return dictionary.Count; } }
        public void Add(string key)
        {
            throw new NotSupportedException();
        }
        public bool Remove(string key)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Copies keys in Pairs order; the array needs room for Count entries from arrayIndex, or
        /// the array access throws IndexOutOfRangeException.
        /// </summary>
        public void CopyTo(string[] array, int arrayIndex)
        {
            for (int i = 0; i < dictionary.Count; i++)
            {
                array[arrayIndex++] = dictionary.Pairs[i].Key;
            }
        }
        public bool IsReadOnly { get { return true; } }
        public void Clear()
        {
            throw new NotSupportedException();
        }

        private sealed partial class KeyEnumerator : global::System.Collections.IEnumerator, global::System.IDisposable, global::System.Collections.Generic.IEnumerator<string>
        {
            internal int Index;
            internal KeyCollection Owner;
            internal string CurrentKey;
            internal bool StopRequested;
            /// <summary>
            /// 0 means not started, 1 means a key was yielded and the walk may continue, and -1
            /// means finished.
            /// </summary>
            internal int State;

            public bool MoveNext()
            {
                int previous = State;
                // Setting -1 before anything else leaves the enumerator finished on every exit
                // path that does not set 1, so later calls return false.
                State = -1;
                if (previous == 0)
                {
                    Index = 0;
                }
                else if (previous == 1)
                {
                    Index++;
                }
                else
                {
                    return false;
                }

                // Count is read on every call; with Count 2, indices 0 and 1 are yielded and the
                // third call, at Index 2, returns false.
                if (Index >= Owner.dictionary.Count)
                {
                    return false;
                }

                CurrentKey = Owner.dictionary.Pairs[Index].Key;
                // When StopRequested is set, State stays -1, so this key is the last one yielded.
                if (!StopRequested)
                {
                    State = 1;
                }
                return true;
            }
        }
    }
}
