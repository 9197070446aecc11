/*
 * Two-level dictionary: the new indexer adds an empty inner dictionary for a missing outer key,
 * and the two-key ContainsKey checks both levels.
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
            Dictionary<T2, T3> t;
            TryGetValue(key, out t);
            return t;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> t;
        // A missing outer key leaves t null, giving false.
        TryGetValue(key1, out t);
        if (t == null)
            return false;
        return t.ContainsKey(key2);
    }
}
