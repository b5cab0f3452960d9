using System.Collections.Generic;

/// <summary>
/// Pairs looked up from either side, one to one, kept in the order they were added. FirstTypes
/// and SecondTypes are copies, so the dictionary may change while they are walked.
/// </summary>
public class BidirectionalDictionary<T1, T2>
{
    private readonly List<T1> firsts = new List<T1>();
    private readonly List<T2> seconds = new List<T2>();

    /// <summary>
    /// Setting a key already held replaces its partner in place; a partner already paired with
    /// another key leaves that pair.
    /// </summary>
    public T2 this[T1 key]
    {
        get => seconds[firsts.IndexOf(key)];
        set
        {
            int other = IndexOf(seconds, value);
            if (other >= 0 && !EqualityComparer<T1>.Default.Equals(firsts[other], key))
            {
                RemoveAt(other);
            }

            int index = firsts.IndexOf(key);
            if (index >= 0)
            {
                seconds[index] = value;
            }
            else
            {
                firsts.Add(key);
                seconds.Add(value);
            }
        }
    }

    public int Count => firsts.Count;

    public IEnumerable<T1> FirstTypes => firsts.ToArray();

    public IEnumerable<T2> SecondTypes => seconds.ToArray();

    public bool Contains(T1 key)
    {
        return firsts.Contains(key);
    }

    public void Remove(T2 value)
    {
        int index = IndexOf(seconds, value);
        if (index >= 0)
        {
            RemoveAt(index);
        }
    }

    /// <summary>
    /// As a Dictionary finds a key: by hash code, then Equals. A destroyed Unity object equals every
    /// other destroyed one (the lobby players, once a game is launched), so Equals alone would find
    /// another player's entry.
    /// </summary>
    private static int IndexOf<T>(List<T> list, T item) => list.FindIndex(x =>
        EqualityComparer<T>.Default.GetHashCode(x) == EqualityComparer<T>.Default.GetHashCode(item) && EqualityComparer<T>.Default.Equals(x, item));

    private void RemoveAt(int index)
    {
        firsts.RemoveAt(index);
        seconds.RemoveAt(index);
    }
}
