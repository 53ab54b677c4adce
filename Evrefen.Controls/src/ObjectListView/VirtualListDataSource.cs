using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// Data source over a fixed list of model objects of type T.
    /// </summary>
    public class VirtualListDataSource<T> : IVirtualListDataSource
    {
        private readonly List<T> _objects;

        public VirtualListDataSource(VirtualObjectListView listView, IEnumerable<T> objects)
        {
            ListView = listView;
            _objects = objects == null ? new List<T>() : objects.ToList();
        }

        public VirtualObjectListView ListView { get; }

        public int GetObjectCount() => _objects.Count;

        public object GetNthObject(int n) => n >= 0 && n < _objects.Count ? (object)_objects[n] : null;

        public int GetObjectIndex(object model) => model is T t ? _objects.IndexOf(t) : -1;

        public IEnumerable GetObjects() => _objects;
    }
}
