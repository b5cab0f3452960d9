using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dictionary the inspector can fill: keys and values are two serialized lists, the value of a
/// key at the same place as the key.
/// </summary>
[Serializable]
public class UDictionary<TKey, TValue>
{
    [SerializeField]
    private List<TKey> keys = new List<TKey>();
    [SerializeField]
    private List<TValue> values = new List<TValue>();

    public TValue this[TKey key]
    {
        get
        {
            int index = keys.IndexOf(key);
            if (index < 0)
            {
                throw new KeyNotFoundException(key.ToString());
            }
            return values[index];
        }
    }
}
