using System.Collections.Generic;

/// <summary>
/// Dictionary 3 dimension.
/// </summary>
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>> {
    /// <summary>
    /// Indexers the specified key.
    /// </summary>
    /// <returns>The indexer.</returns>
    /// <param name="key">Key.</param>
    public Dictionary<T2, T3> this[T1 key]
    {
        // Reading an absent key inserts and returns an empty inner table, so ContainsKey(key) is
        // true afterwards.
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }

            Dictionary<T2, T3> v;
            TryGetValue(key, out v);
            return v;
        }
    }

    /// <summary>
    /// Determines whether key1, key2 pair exists.
    /// </summary>
    /// <returns><c>true</c> if this instance contains the specified key1 key2; otherwise, <c>false</c>.</returns>
    /// <param name="key1">Key1.</param>
    /// <param name="key2">Key2.</param>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> v;
        TryGetValue(key1, out v);

        // An absent key1 leaves v null. Unlike the indexer, this check never adds entries.
        if (v == null)
        {
            return false;
        }

        return v.ContainsKey(key2);
    }
}
