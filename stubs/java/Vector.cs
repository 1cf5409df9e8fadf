// Replacement for java.util.Vector: a growable list over List<T>.
namespace java.util {
using System.Collections.Generic;

/// <summary>
/// Unlike java.util.Vector, none of these methods synchronize.
/// </summary>
public class Vector<T> {
    private readonly List<T> items_ = new List<T>();

    public void AddElement(T obj) { items_.Add(obj); }
    public int Size() { return items_.Count; }
    public T ElementAt(int index) { return items_[index]; }
    public int IndexOf(T obj) { return items_.IndexOf(obj); }
    public bool Contains(T obj) { return items_.Contains(obj); }
}

public class Vector : Vector<object> {
}

}
