/*
 * Exposes the values of an ArrayDictionary, read from its Pairs array at positions 0 through Count
 * minus one, and enumerates either those values or the whole entries. Both enumerators are
 * hand-written state machines: state 0 means not started, 1 means positioned on an item, and -1
 * means finished or disposed. Each step reads Owner.Count and Pairs afresh, so changes made to the
 * dictionary between steps appear in the iteration instead of raising an error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal partial class ArrayDictionary : IDictionary<string, string>, ICollection<KeyValuePair<string, string>>, IEnumerable<KeyValuePair<string, string>>, IEnumerable
{
	public partial class ValueCollection : ICollection<string>, IEnumerable<string>, IEnumerable
	{
		private sealed class ValueEnumerator : IEnumerator, IDisposable, IEnumerator<string>
		{
			internal int index;

			/// <summary>
			/// The constructor does not set this, so it must be assigned before the first MoveNext.
			/// </summary>
			internal ValueCollection owner;

			internal string current;

			internal bool disposed;

			internal int state;

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			string IEnumerator<string>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			public ValueEnumerator()
			{
			}

			[DebuggerHidden]
			public void Dispose()
			{
				disposed = true;
				state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}

			public bool MoveNext()
			{
				// Setting state to -1 before advancing means an exception during the step leaves
				// the enumerator finished rather than half-moved.
				int previous = state;
				state = -1;
				switch (previous)
				{
				case 0:
					index = 0;
					break;
				case 1:
					index++;
					break;
				default:
					return false;
				}
				if (index < owner.Owner.Count)
				{
					current = owner.Owner.Pairs[index].Value;
					if (!disposed)
					{
						state = 1;
					}
					return true;
				}
				state = -1;
				return false;
			}
		}

		public int Count => Owner.Count;

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public ValueCollection(ArrayDictionary owner)
		{
			this.Owner = owner;
		}

		public void CopyTo(string[] array, int arrayIndex)
		{
			// For example, with Count 3 and arrayIndex 2 it writes slots 2, 3 and 4, so the array
			// needs a length of at least 5; nothing checks this before writing.
			for (int i = 0; i < Owner.Count; i++)
			{
				array[arrayIndex++] = Owner.Pairs[i].Value;
			}
		}

		public bool Remove(string item)
		{
			throw new NotSupportedException();
		}
	}

	private sealed partial class EntryEnumerator : IEnumerator, IDisposable, IEnumerator<KeyValuePair<string, string>>
	{
		internal int Position;

		internal ArrayDictionary Owner;

		internal KeyValuePair<string, string> CurrentEntry;

		internal bool Pooled;

		internal int State;

		object IEnumerator.Current => CurrentEntry;

		KeyValuePair<string, string> IEnumerator<KeyValuePair<string, string>>.Current => CurrentEntry;

		public void Dispose()
		{
			Pooled = true;
			State = -1;
		}

		public void Reset()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Uses the same three-state scheme as the value enumerator, but yields each whole
		/// key-value pair.
		/// </summary>
		public bool MoveNext()
		{
			int previous = State;
			State = -1;
			switch (previous)
			{
			case 0:
				Position = 0;
				break;
			case 1:
				Position++;
				break;
			default:
				return false;
			}
			if (Position < Owner.Count)
			{
				CurrentEntry = Owner.Pairs[Position];
				if (!Pooled)
				{
					State = 1;
				}
				return true;
			}
			return false;
		}
	}
}
