using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Elements in a circle: the chain order of the players. Right is the next element, left the one
/// before, both wrapping around the ends.
/// </summary>
public class Ring<T>
{
    private readonly List<T> data;

    public Ring(IEnumerable<T> elements)
    {
        data = elements.ToList();
    }

    public IEnumerable<T> Data => data;

    public void Shuffle()
    {
        data.Shuffle();
    }

    /// <summary>
    /// The element steps places to the left of element; 0 steps gives element itself.
    /// </summary>
    public T GetLeft(T element, uint steps)
    {
        return At(data.IndexOf(element) - (long)steps);
    }

    /// <summary>
    /// The element steps places to the right of element.
    /// </summary>
    public T GetRight(T element, int steps)
    {
        return At(data.IndexOf(element) + (long)steps);
    }

    private T At(long index)
    {
        return data[(int)((index % data.Count + data.Count) % data.Count)];
    }

    public void Replace(T old, T now)
    {
        data.Replace(old, now);
    }

    public void Remove(T element)
    {
        data.Remove(element);
    }
}
