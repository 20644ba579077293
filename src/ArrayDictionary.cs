/*
 * Keeps string pairs in an insertion-ordered array whose first count slots are live, and answers
 * each lookup by a linear scan using string equality on keys. Add appends through
 * EnsureCapacityTwice without looking for an existing key, so lookups, Remove and the indexer act
 * on the first matching entry. Remove shifts later entries down, so the remaining pairs keep their
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal partial class ArrayDictionary : IDictionary<string, string>, ICollection<KeyValuePair<string, string>>, IEnumerable<KeyValuePair<string, string>>, IEnumerable
{
	public bool Remove(string key)
	{
		int num = 0;
		while (num < this.count)
		{
			KeyValuePair<string, string> keyValuePair = this.entries[num];
			if (keyValuePair.Key == key)
			{
				// Decrements count before comparing. With count 3 and a match at index 0, count
				// becomes 2 and the two later entries move down one slot. A match at the last
				// index needs no copy.
				if (num != --this.count)
				{
					Array.Copy(this.entries, num + 1, this.entries, num, this.count - num);
				}
				// Clears the vacated last slot so no stale pair stays beyond count.
				this.entries[this.count] = default(KeyValuePair<string, string>);
				return true;
			}
			num++;
		}
		return false;
	}

	public string Fallback
	{
		get
		{
			return this.fallbackText;
		}
	}

	void ICollection<KeyValuePair<string, string>>.Add(KeyValuePair<string, string> pair)
	{
		this.Add(pair.Key, pair.Value);
	}

	public void Add(string key, string value)
	{
		this.EnsureCapacityTwice(this.count + 1);
		KeyValuePair<string, string>[] array = this.entries;
		int num;
		// Stores at the old count and then advances it, once room for count + 1 is ensured.
		this.count = (num = this.count) + 1;
		array[num] = new KeyValuePair<string, string>(key, value);
	}

	private void EnsureCapacityTwice(int capacity)
	{
		if (capacity > this.entries.Length)
		{
			// Grows to at least double the length: length 4 asked for 5 gives 8, and length 0
			// asked for 1 gives 1.
			capacity = Math.Max(capacity, this.entries.Length * 2);
			Array.Resize<KeyValuePair<string, string>>(ref this.entries, capacity);
		}
	}

	public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
	{
		return new ArrayDictionary.EntryEnumerator
		{
			Owner = this
		};
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	bool ICollection<KeyValuePair<string, string>>.Contains(KeyValuePair<string, string> pair)
	{
		int num = 0;
		while (num < this.count)
		{
			KeyValuePair<string, string> keyValuePair = this.entries[num];
			if (pair.Key == keyValuePair.Key && pair.Value == keyValuePair.Value)
			{
				return true;
			}
			num++;
		}
		return false;
	}

	public bool ContainsKey(string key)
	{
		int num = 0;
		while (num < this.count)
		{
			if (key == this.entries[num].Key)
			{
				return true;
			}
			num++;
		}
		return false;
	}

	public bool TryGetValue(string key, out string value)
	{
		int num = 0;
		while (num < this.count)
		{
			KeyValuePair<string, string> keyValuePair = this.entries[num];
			if (key == keyValuePair.Key)
			{
				value = keyValuePair.Value;
				return true;
			}
			num++;
		}
		value = null;
		return false;
	}

	public void Clear()
	{
		if (this.count == 0)
		{
			return;
		}
		// Zeroes only the live slots and keeps the array's capacity for reuse.
		Array.Clear(this.entries, 0, this.count);
		this.count = 0;
	}

	ICollection<string> IDictionary<string, string>.Values
	{
		get
		{
			// Builds a fresh copy, so later changes to the dictionary do not show in it.
			List<string> list = new List<string>();
			int num = 0;
			while (num < this.count)
			{
				list.Add(this.entries[num].Value);
				num++;
			}
			return list;
		}
	}

	public string this[string key]
	{
		get
		{
			int num = 0;
			while (num < this.count)
			{
				KeyValuePair<string, string> keyValuePair = this.entries[num];
				if (keyValuePair.Key == key)
				{
					return keyValuePair.Value;
				}
				num++;
			}
			throw new KeyNotFoundException();
		}
		set
		{
			// Overwrites an existing key in its own slot, keeping order. A key that is not present
			// throws rather than being added.
			int num = 0;
			while (num < this.count)
			{
				KeyValuePair<string, string> keyValuePair = this.entries[num];
				if (keyValuePair.Key == key)
				{
					this.entries[num] = new KeyValuePair<string, string>(key, value);
					return;
				}
				num++;
			}
			throw new KeyNotFoundException();
		}
	}

	private int count;

	private readonly string fallbackText;

	private KeyValuePair<string, string>[] entries;
}
