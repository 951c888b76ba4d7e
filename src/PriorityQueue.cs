using System.Collections.Generic;

/// <summary>
/// A binary heap. The element the comparer ranks greatest comes out first; elements that compare
/// equal come out in the order they were pushed, so timed queues stay deterministic.
/// </summary>
public class PriorityQueue<T>
{
    private struct Node
    {
        public T Item;
        public long Order;
    }

    private readonly IComparer<T> _comparer;
    private readonly List<Node> _heap = new List<Node>();
    private long _pushed;

    public PriorityQueue(IComparer<T> comparer)
    {
        _comparer = comparer ?? Comparer<T>.Default;
    }

    public int Count
    {
        get { return _heap.Count; }
    }

    public void Push(T item)
    {
        _heap.Add(new Node { Item = item, Order = _pushed++ });
        int i = _heap.Count - 1;
        while (i > 0)
        {
            int parent = (i - 1) / 2;
            if (!Before(_heap[i], _heap[parent]))
            {
                break;
            }
            Swap(i, parent);
            i = parent;
        }
    }

    /// <summary>
    /// Removes and returns the first element, or default(T) when the queue is empty.
    /// </summary>
    public T Pop()
    {
        if (_heap.Count == 0)
        {
            return default(T);
        }
        T top = _heap[0].Item;
        int last = _heap.Count - 1;
        _heap[0] = _heap[last];
        _heap.RemoveAt(last);
        int i = 0;
        while (true)
        {
            int left = i * 2 + 1;
            int right = left + 1;
            int best = i;
            if (left < _heap.Count && Before(_heap[left], _heap[best]))
            {
                best = left;
            }
            if (right < _heap.Count && Before(_heap[right], _heap[best]))
            {
                best = right;
            }
            if (best == i)
            {
                break;
            }
            Swap(i, best);
            i = best;
        }
        return top;
    }

    /// <summary>
    /// The first element without removing it, or default(T) when the queue is empty.
    /// </summary>
    public T Top()
    {
        return _heap.Count == 0 ? default(T) : _heap[0].Item;
    }

    // a goes out before b: it ranks greater, or ranks the same and was pushed earlier.
    private bool Before(Node a, Node b)
    {
        int c = _comparer.Compare(a.Item, b.Item);
        return c > 0 || (c == 0 && a.Order < b.Order);
    }

    private void Swap(int i, int j)
    {
        Node t = _heap[i];
        _heap[i] = _heap[j];
        _heap[j] = t;
    }
}
