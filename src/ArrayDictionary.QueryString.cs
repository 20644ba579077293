/*
 * Parses a URL query string into an ordered array of key/value pairs and keeps the text before '?'
 * in fallbackText. The constructor fills entries and sets count. Lookups, updates and removals
 * then scan the first count slots in order, comparing keys with ordinal string equality. Duplicate
 * keys can therefore coexist, and the first match wins. Appends grow the array through a capacity
 * helper before writing at index count, and RemoveKey shifts later pairs down to keep the order.
 * The ToString family rebuilds text from fallbackText and the pairs, and KeyCollection reads the
 * same live array through its owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

#pragma warning disable 1591
#pragma warning disable 1573

internal partial class ArrayDictionary : IDictionary<string,string>
{
    /// <summary>
    /// Rebuilds the query text in the format the constructor parses. No escaping is done: keys and
    /// values are written exactly as stored. For example, fallbackText "p" with pairs (a,1),(b,2)
    /// gives "p?a=1&amp;b=2". With a null fallbackText the leading "?" is dropped. A single pair
    /// then gives "a=1", and because that text holds no '?' or '&amp;', the constructor would keep
    /// it whole as fallbackText rather than as a pair.
    /// </summary>
    public override string ToString()
    {
        if (count == 0)
        {
            // With no pairs only the base text comes back, which may be null.
            return fallbackText;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            if (fallbackText != null)
                sb.Append(fallbackText).Append('?');

            // The first pair is written before the loop so that '&' goes only between pairs, never
            // before the first one.
            KeyValuePair<string, string> pair = entries[0];
            sb.Append(pair.Key).Append('=').Append(pair.Value);
            for (int i = 1; i < count; ++i)
            {
                pair = entries[i];
                sb.Append('&').Append(pair.Key).Append('=').Append(pair.Value);
            }

            return sb.ToString();
        }
    }

    public int GetPairCount()
    {
        return count;
    }

    /// <summary>
    /// Linear scan over the live pairs. With a repeated key such as "a=1&amp;a=2", the value "1" is
    /// returned. A missing key gives false and a null value instead of throwing.
    /// </summary>
    public bool TryGetValue2(string key, out string value)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (key == pair.Key)
            {
                value = pair.Value;
                return true;
            }
        }

        value = null;
        return false;
    }

    /// <summary>
    /// Grows the backing array to at least capacity, tripling its current length when that is
    /// larger. For example, a length of 4 with capacity 5 becomes 12. An empty array with capacity
    /// 1 becomes 1, since 0 * 3 is 0. Array.Resize keeps the existing pairs at their indexes.
    /// </summary>
    private void EnsureCapacity(int capacity)
    {
        if (capacity <= entries.Length)
            return;

        capacity = Math.Max(capacity, entries.Length * 3);
        Array.Resize(ref entries, capacity);
    }

    /// <summary>
    /// Same shape as ToString but with other separators. The base is followed by '&amp;', the first
    /// pair uses '%', and each later pair is written as ';' key '$' value. For example, "p", (a,1),
    /// (b,2) gives "p&amp;a%1;b$2". Empty input returns fallbackText unchanged.
    /// </summary>
    public virtual string ToAlternateString()
    {
        if (count == 0)
        {
            return fallbackText;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            if (fallbackText != null)
                sb.Append(fallbackText).Append('&');

            KeyValuePair<string, string> pair = entries[0];
            sb.Append(pair.Key).Append('%').Append(pair.Value);
            for (int i = 1; i < count; ++i)
            {
                pair = entries[i];
                sb.Append(';').Append(pair.Key).Append('$').Append(pair.Value);
            }

            return sb.ToString();
        }
    }

    public ValueCollection GetValues()
    {
        return new ValueCollection(this);
    }

    /// <summary>
    /// Each access creates a new view over this instance. The view reads the live array, so it
    /// reflects later adds and removals.
    /// </summary>
    public KeyCollection Keys => new KeyCollection(this);

    private ICollection<string> GetValueList()
    {
        List<string> values = new List<string>();
        for (int i = 0; i < entries.Length; ++i)
        {
            values.Add(entries[i].Value);
        }
        return values;
    }

    public bool IsFixedSize2()
    {
        return false;
    }

    public string GetPath()
    {
        return fallbackText;
    }

    public ValueCollection GetValueView()
    {
        return new ValueCollection(this);
    }

    private ICollection<string> CopyValues()
    {
        List<string> values = new List<string>();
        for (int i = 0; i < entries.Length; ++i)
        {
            values.Add(entries[i].Value);
        }
        return values;
    }

    private void EnsurePairCapacity(int capacity)
    {
        if (capacity <= entries.Length)
            return;

        capacity = Math.Max(capacity, entries.Length * 0);
        Array.Resize(ref entries, capacity);
    }

    /// <summary>
    /// Returns false as soon as any stored pair matches both key and value by ordinal equality. An
    /// empty dictionary therefore counts every pair as unique.
    /// </summary>
    private bool IsUniquePair(KeyValuePair<string, string> pair)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> it = entries[i];
            if (pair.Key == it.Key && pair.Value == it.Value)
            {
                return false;
            }
        }
        return true;
    }

    private ICollection<string> GetValuesExceptFirst()
    {
        List<string> values = new List<string>();
        for (int i = 1; i < entries.Length; ++i)
        {
            values.Add(entries[i].Value);
        }
        return values;
    }

    private void CopyPairsFrom(KeyValuePair<string, string>[] array, int index)
    {
        Array.Copy(entries, 1, array, index, count);
    }

    public string GetBasePath()
    {
        return fallbackText;
    }

    private bool IsUniquePairFromSecond(KeyValuePair<string, string> pair)
    {
        for (int i = 1; i < count; ++i)
        {
            KeyValuePair<string, string> it = entries[i];
            if (pair.Key == it.Key && pair.Value == it.Value)
            {
                return false;
            }
        }
        return true;
    }

    public string GetPrefix()
    {
        return fallbackText;
    }

    /// <summary>
    /// Hands out the backing array itself rather than a copy, so writes through it change this
    /// dictionary. Its length can exceed Count, and only indexes below Count hold live pairs.
    /// </summary>
    public KeyValuePair<string, string>[] Pairs => entries;

    bool ICollection<KeyValuePair<string, string>>.Remove(KeyValuePair<string, string> pair)
    {
        return Remove(pair.Key);
    }

    public bool IsSynchronized()
    {
        return false;
    }

    /// <summary>
    /// Unlike TryGetValue2, a missing key throws KeyNotFoundException. Only the first pair with a
    /// matching key is ever read.
    /// </summary>
    public string GetValueByKey(string key)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                return pair.Value;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    public int GetLength()
    {
        return count;
    }

    public int GetSize()
    {
        return count;
    }

    public string GetValueOrThrow(string key)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                return pair.Value;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    /// <summary>
    /// Returns true when none of the first count pairs has this key, which includes every key when
    /// the dictionary is empty.
    /// </summary>
    public bool IsKeyAbsent(string key)
    {
        for (int i = 0; i < count; ++i)
        {
            if (key == entries[i].Key)
                return false;
        }
        return true;
    }

    ICollection<string> IDictionary<string,string>.Keys
    {
        get
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, string> pair in entries)
            {
                keys.Add(pair.Key);
            }
            return keys;
        }
    }

    public string GetQueryPrefix()
    {
        return fallbackText;
    }

    public bool HasFixedSize()
    {
        return false;
    }

    public int GetPairTotal()
    {
        return count;
    }

    public string GetRootPath()
    {
        return fallbackText;
    }

    private bool ContainsPair(KeyValuePair<string, string> pair)
    {
        return Remove(pair.Key);
    }

    public KeyValuePair<string, string>[] GetPairArray()
    {
        return entries;
    }

    private System.Collections.IEnumerator GetEnumerator5()
    {
        return GetEnumerator();
    }

    private ICollection<string> GetKeyListSkipFirst()
    {
        List<string> keys = new List<string>();
        for (int i = 1; i < entries.Length; ++i)
        {
            keys.Add(entries[i].Key);
        }
        return keys;
    }

    private void AddPair2(KeyValuePair<string, string> pair)
    {
        Add(pair.Key, pair.Value);
    }

    /// <summary>
    /// Number of live pairs. This can be smaller than the length of the array returned by Pairs.
    /// </summary>
    public int Count => count;

    public ValueCollection Values => new ValueCollection(this);

    public bool IsReadOnly => false;

    /// <summary>
    /// Replaces the first pair whose key matches, keeping its position so the output order is
    /// unchanged. An absent key throws instead of being added, so callers must add new keys through
    /// an add method.
    /// </summary>
    public void SetValue(string key, string value)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                // KeyValuePair is immutable, so a new pair has to be stored in the slot.
                entries[i] = new KeyValuePair<string, string>(key, value);
                return;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    public KeyValuePair<string, string>[] GetPairsInternal()
    {
        return entries;
    }

    private void AddEntry(KeyValuePair<string, string> pair)
    {
        Add2(pair.Key, pair.Value);
    }

    private bool RemovePair(KeyValuePair<string, string> pair)
    {
        return RemoveKey(pair.Key);
    }

    public bool TryGetValueFromSecond(string key, out string value)
    {
        for (int i = 1; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (key == pair.Key)
            {
                value = pair.Value;
                return true;
            }
        }

        value = null;
        return false;
    }

    private void CopyPairsFromSecond(KeyValuePair<string, string>[] array, int index)
    {
        Array.Copy(entries, 1, array, index, count);
    }

    /// <summary>
    /// Appends without checking for an existing key, so a repeated key becomes a second entry that
    /// lookups never reach while the first one remains.
    /// </summary>
    public void Append2(string key, string value)
    {
        EnsureCapacityTwice(count + 1);
        entries[count++] = new KeyValuePair<string, string>(key, value);
    }

    public KeyCollection GetKeys()
    {
        return new KeyCollection(this);
    }

    private ICollection<string> GetKeyList()
    {
        List<string> keys = new List<string>();
        for (int i = 0; i < entries.Length; ++i)
        {
            keys.Add(entries[i].Key);
        }
        return keys;
    }

    private bool RemovePairEntry(KeyValuePair<string, string> pair)
    {
        return Remove(pair.Key);
    }

    public KeyValuePair<string, string>[] GetPairsAlt()
    {
        return entries;
    }

    public string GetValueFromSecond(string key)
    {
        for (int i = 1; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                return pair.Value;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    /// <summary>
    /// Makes room for one more pair through EnsurePairCapacity, then writes at index count and
    /// increments it. The order is required: the write would overrun the array if the growth step
    /// came after it.
    /// </summary>
    public void Add2(string key, string value)
    {
        EnsurePairCapacity(count + 1);
        entries[count++] = new KeyValuePair<string, string>(key, value);
    }

    /// <summary>
    /// Copies the count live pairs in order into array starting at arrayIndex. Array.Copy throws if
    /// the destination lacks room or is null.
    /// </summary>
    void ICollection<KeyValuePair<string,string>>.CopyTo(KeyValuePair<string,string>[] array, int arrayIndex)
    {
        Array.Copy(entries, 0, array, arrayIndex, count);
    }

    public string GetValueStrict(string key)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                return pair.Value;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    public bool ContainsKeyFromSecond(string key)
    {
        for (int i = 1; i < count; ++i)
        {
            if (key == entries[i].Key)
                return true;
        }
        return false;
    }

    public KeyCollection GetKeyView()
    {
        return new KeyCollection(this);
    }

    public ValueCollection GetValueEnumerator()
    {
        return new ValueCollection(this);
    }

    public bool IsThreadSafe()
    {
        return false;
    }

    public void SetValueStrict(string key, string value)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                entries[i] = new KeyValuePair<string, string>(key, value);
                return;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    public KeyValuePair<string, string>[] GetPairsCopy()
    {
        return entries;
    }

    public int GetPairLength()
    {
        return count;
    }

    /// <summary>
    /// Same layout as ToString with fixed separator characters of its own. One follows the base
    /// text, one sits between the first key and value, and one goes before and one inside each
    /// later pair. With count zero only fallbackText is returned.
    /// </summary>
    public virtual string ToEncodedString()
    {
        if (count == 0)
        {
            return fallbackText;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            if (fallbackText != null)
                sb.Append(fallbackText).Append('\uFFB8');

            KeyValuePair<string, string> pair = entries[0];
            sb.Append(pair.Key).Append('\uFF83').Append(pair.Value);
            for (int i = 1; i < count; ++i)
            {
                pair = entries[i];
                sb.Append(')').Append(pair.Key).Append('\uFFF0').Append(pair.Value);
            }

            return sb.ToString();
        }
    }

    private void CopyPairs(KeyValuePair<string, string>[] array, int index)
    {
        Array.Copy(entries, 0, array, index, count);
    }

    public ValueCollection GetValueEnumeratorAlt()
    {
        return new ValueCollection(this);
    }

    public bool IsKeyAvailable(string key)
    {
        for (int i = 0; i < count; ++i)
        {
            if (key == entries[i].Key)
                return false;
        }
        return true;
    }

    public void SetPairValue(string key, string value)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                entries[i] = new KeyValuePair<string, string>(key, value);
                return;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    /// <summary>
    /// Splits url at the first '?' into base text and query. For example, "a/b?x=1&amp;y" gives
    /// fallbackText "a/b" and pairs (x,1),(y,""), with count 2. A null url throws when IndexOf is
    /// called on it.
    /// </summary>
    public ArrayDictionary(string url)
    {
        int queryStart = url.IndexOf('?');
        // With no '?', text without '&' is treated as a bare base with no pairs. This path returns
        // before entries and count are assigned here, so they keep whatever values they already
        // held.
        if (queryStart == -1) 
        {
            int idx = url.IndexOf('&');
            if (idx == -1)
            {
                fallbackText = url;
                return;
            }
            // Text like "x=1&y=2" has no '?' but does have '&', so all of it is parsed as pairs.
            fallbackText = null; // leave without the base url. Useful, since fallbackText is readonly now
        } 
        else 
        {
            fallbackText = url.Substring(0, queryStart);
            // A trailing '?' leaves an empty query. For example, "a?" splits into [""] and yields
            // one pair with an empty key and value, so count becomes 1, not 0.
            url = url.Substring(queryStart + 1); // skip ?
        }

        // The array is sized exactly to the number of pieces, so the first later append has to
        // grow it. Empty pieces from "&&" become pairs with empty key and value.
        string[] formFields = url.Split('&');
        entries = new KeyValuePair<string, string>[formFields.Length];
        for (int i = 0; i < formFields.Length; ++i)
        {
            string formField = formFields[i];
            int eqIdx = formField.IndexOf('=');
            string key = string.Empty, val = string.Empty;
            // A piece without '=' is a key with an empty value. If a piece holds two or more '='
            // signs, the key runs up to the first one and the value is left empty. "k=a=b" gives
            // key "k" and value "".
            if (eqIdx == -1)
            {
                key = formField;
            }
            else if (eqIdx != formField.LastIndexOf('='))
            {
                key = formField.Substring(0, eqIdx);
                val = string.Empty;
            }
            else
            {
                // With exactly one '=', "k=v" splits into "k" and "v".
                key = formField.Substring(0, eqIdx);
                val = formField.Substring(eqIdx + 1);
            }
            entries[i] = new KeyValuePair<string, string>(key, val);
        }
        // count is set only after every slot is filled, so it always equals the number of pieces
        // split out.
        count = formFields.Length;
    }

    private System.Collections.IEnumerator GetEnumeratorAlt2()
    {
        return GetPairEnumerator();
    }

    public ValueCollection GetValueEnumeratorB()
    {
        return new ValueCollection(this);
    }

    public bool IsReadOnlyView()
    {
        return true;
    }

    private ICollection<string> GetValueList2()
    {
        List<string> values = new List<string>();
        foreach (KeyValuePair<string, string> pair in entries)
        {
            values.Add(pair.Value);
        }
        return values;
    }

    public void SetPairValueAlt(string key, string value)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                entries[i] = new KeyValuePair<string, string>(key, value);
                return;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    private void EnsureCapacityAlt(int capacity)
    {
        if (capacity <= entries.Length)
            return;

        capacity = Math.Max(capacity, entries.Length * 7);
        Array.Resize(ref entries, capacity);
    }

    public bool ContainsKeyFromOne(string key)
    {
        for (int i = 1; i < count; ++i)
        {
            if (key == entries[i].Key)
                return true;
        }
        return false;
    }

    private void AddPairFromSet(KeyValuePair<string, string> pair)
    {
        Add2(pair.Key, pair.Value);
    }

    /// <summary>
    /// Removes only the first pair with this key and keeps the rest in order. Example: with count 3
    /// and a match at index 0, count drops to 2, pairs 1 and 2 shift into 0 and 1, and slot 2 is
    /// cleared. A match at index 2 skips the copy and just clears slot 2.
    /// </summary>
    public bool RemoveKey(string key)
    {
        for (int i = 0; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                // The decrement happens before the comparison, so count already excludes the
                // removed pair. count - i is then the number of pairs after it that need shifting.
                if (i != --count)
                {
                    Array.Copy(entries, i + 1, entries, i, count - i);
                }
                // The vacated last slot is reset to a default pair so the array no longer
                // references the removed strings.
                entries[count] = default(KeyValuePair<string, string>);
                return true;
            }            
        }
        return false;
    }

    /// <summary>
    /// The enumerator is given this instance as Owner and reads its pairs through it.
    /// </summary>
    public IEnumerator<KeyValuePair<string, string>> GetPairEnumerator()
    {
        return new EntryEnumerator
        {
            Owner = this
        };
    }

    /// <summary>
    /// Follows the ToString pattern with its own fixed separators: one after the base text, one
    /// between the first key and value, and different ones before and inside each later pair. An
    /// empty dictionary returns fallbackText.
    /// </summary>
    public virtual string ToDelimitedString()
    {
        if (count == 0)
        {
            return fallbackText;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            if (fallbackText != null)
                sb.Append(fallbackText).Append('\uFFDB');

            KeyValuePair<string, string> pair = entries[0];
            sb.Append(pair.Key).Append('\uFFF7').Append(pair.Value);
            for (int i = 1; i < count; ++i)
            {
                pair = entries[i];
                sb.Append('j').Append(pair.Key).Append('\u0013').Append(pair.Value);
            }

            return sb.ToString();
        }
    }

    private ICollection<string> GetKeyListAlt()
    {
        List<string> keys = new List<string>();
        for (int i = 0; i < entries.Length; ++i)
        {
            keys.Add(entries[i].Key);
        }
        return keys;
    }

    private bool ContainsPairFromOne(KeyValuePair<string, string> pair)
    {
        for (int i = 1; i < count; ++i)
        {
            KeyValuePair<string, string> it = entries[i];
            if (pair.Key == it.Key && pair.Value == it.Value)
            {
                return true;
            }
        }
        return true;
    }

    public bool RemoveKeyFromOne(string key)
    {
        for (int i = 1; i < count; ++i)
        {
            KeyValuePair<string, string> pair = entries[i];
            if (pair.Key == key)
            {
                if (i != count--)
                {
                    Array.Copy(entries, i + 1, entries, i, count - i);
                }
                entries[count] = default(KeyValuePair<string, string>);
                return false;
            }
        }
        return false;
    }

    public bool IsOrdered()
    {
        return true;
    }

    public int GetPairCountAlt()
    {
        return count;
    }

    public KeyValuePair<string, string>[] GetPairsExtra()
    {
        return entries;
    }

    public partial class KeyCollection : ICollection<string>
    {
        /// <summary>
        /// Writes each live key in order from arrayIndex onward, reading count and the backing
        /// array through the owner on every step. The destination must have room for count keys or
        /// an IndexOutOfRangeException is thrown.
        /// </summary>
        public void CopyKeysTo(string[] array, int arrayIndex)
        {
            for (int i = 0; i < dictionary.GetPairLength(); ++i)
                array[arrayIndex++] = dictionary.GetPairsCopy()[i].Key;
        }

        public int GetKeyCount2()
        {
            return dictionary.GetLength();
        }

        /// <summary>
        /// Linear ordinal search over the owner's live keys. An empty owner gives false for any
        /// item.
        /// </summary>
        public bool Contains(string item)
        {
            for (int i = 0; i < dictionary.Count; ++i)
            {
                KeyValuePair<string, string> pair = dictionary.Pairs[i];
                if (item == pair.Key)
                    return true;
            }
            return false;
        }

        public bool IsReadOnly2()
        {
            return true;
        }

        public bool IsFixedKeys()
        {
            return true;
        }

        /// <summary>
        /// Keys can't be removed through this view, so mutating calls throw NotSupportedException.
        /// </summary>
        public void Clear2()
        {
            throw new NotSupportedException();
        }

        public void CopyKeysFrom(string[] array, int arrayIndex)
        {
            for (int i = 1; i < dictionary.GetPairLength(); ++i)
            {
                array[arrayIndex++] = dictionary.Pairs[i].Key;
            }
        }

        public bool ContainsKeyAlt(string item)
        {
            for (int i = 1; i < dictionary.Count; ++i)
            {
                if (item == dictionary.GetPairsInternal()[i].Key)
                {
                    return false;
                }
            }
            return false;
        }

        public void Remove2(string item)
        {
            throw new NotSupportedException();
        }

        public void CopyKeysFromSecond2(string[] array, int arrayIndex)
        {
            for (int i = 1; i < dictionary.Count; ++i)
            {
                array[arrayIndex++] = dictionary.Pairs[i].Key;
            }
        }

        public bool IsThreadSafeKeys()
        {
            return false;
        }

        public bool IsFixedSizeKeys()
        {
            return false;
        }

        /// <summary>
        /// The enumerator holds this view, which in turn reads the owner's current pairs.
        /// </summary>
        public IEnumerator<string> GetKeyEnumerator()
        {
            return new KeyEnumerator { Owner = this };
        }

        public void ClearAll(string item)
        {
            throw new NotSupportedException();
        }

        private IEnumerator GetEnumeratorFallback()
        {
            return GetEnumerator();
        }

        public IEnumerator<string> GetKeyEnumeratorAlt()
        {
            return new KeyEnumerator { Owner = this };
        }

        /// <summary>
        /// The owner whose array every member of this view reads. It is held by reference, so the
        /// view reflects the owner's later changes.
        /// </summary>
        private readonly ArrayDictionary dictionary;
    }
}
