/*
 * Stores values under a key pair by nesting one inner dictionary per first key.
 */
using System.Collections.Generic;
using UnityEngine;


public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	
	public MultiKeyDictionary()
	{
		
	}
	
    /// <summary>
    /// Reading an unknown first key adds and returns an empty inner dictionary, so this indexer
    /// never throws for a missing key.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
		{
			if (!ContainsKey(key))
			{
				Add(key, new Dictionary<T2, T3>());
			}
			Dictionary<T2, T3> inner; TryGetValue(key, out inner); return inner;
		}
    }

   	public bool ContainsKey(T1 key1, T2 key2)
   	{
		Dictionary<T2, T3> inner; TryGetValue(key1, out inner); if (inner == null) return false;
		return inner.ContainsKey(key2);
   	}	
}
