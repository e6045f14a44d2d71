/*
 * Two-level dictionary whose indexer creates an empty inner dictionary the first time a key is
 * read, so d[a][b] = c needs no prior Add.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			if (!ContainsKey(key))
				Add(key, new Dictionary<T2, T3>());

			Dictionary<T2, T3> value;
			TryGetValue(key, out value);
			return value;
		}
	}

	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> dict;
		TryGetValue(key1, out dict);
		// A missing first key leaves dict null after TryGetValue, which gives false.
		if (dict == null) return false;
		return dict.ContainsKey(key2);
	}
}
