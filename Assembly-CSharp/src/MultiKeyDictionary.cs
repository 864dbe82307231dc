/*
 * Nests a dictionary under each outer key, so a value is found by a pair of keys, as d[a][b].
 */
using UnityEngine;
using System.Collections.Generic;

//http://stackoverflow.com/questions/2502581/multiple-keys-for-a-dictionary
public class MultiKeyDictionary<T1, T2, T3>: Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// This get-only indexer hides the base one and adds an empty inner dictionary on first access,
    /// so d[a][b] = v works for a new a, and even a plain read adds the key.
    /// </summary>
    public Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> value;
            TryGetValue(key, out value);
            return value;
        }
    }

    /// <summary>
    /// Checks both levels without adding anything; a missing outer key leaves value null and gives
    /// false.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> value;
        TryGetValue(key1, out value);
        if (value == null)
        {
            return false;
        }
        return value.ContainsKey(key2);
    }
}
