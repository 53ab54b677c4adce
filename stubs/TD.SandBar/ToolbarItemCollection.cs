// Stand-in for the item collection of TD.SandBar bars and menus: keeps the bar items and puts
// their ToolStripItems into the owning ToolStrip / drop-down.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TD.SandBar
{
    public class ToolbarItemCollection : IEnumerable<ToolbarItemBase>
    {
        private readonly List<ToolbarItemBase> _items = new List<ToolbarItemBase>();
        private readonly ToolStripItemCollection _target;

        public ToolbarItemCollection(ToolStripItemCollection target)
        {
            _target = target;
        }

        public int Count => _items.Count;

        public ToolbarItemBase this[int index] => _items[index];

        public int Add(ToolbarItemBase item)
        {
            _items.Add(item);
            _target.Add(item.ToolStripItem);
            return _items.Count - 1;
        }

        public void AddRange(ToolbarItemBase[] items)
        {
            foreach (ToolbarItemBase item in items)
                Add(item);
        }

        public void Insert(int index, ToolbarItemBase item)
        {
            _items.Insert(index, item);
            _target.Insert(index, item.ToolStripItem);
        }

        public void Remove(ToolbarItemBase item)
        {
            _items.Remove(item);
            _target.Remove(item.ToolStripItem);
        }

        public bool Contains(ToolbarItemBase item) => _items.Contains(item);

        public int IndexOf(ToolbarItemBase item) => _items.IndexOf(item);

        public void Clear()
        {
            foreach (ToolbarItemBase item in _items)
                _target.Remove(item.ToolStripItem);
            _items.Clear();
        }

        public IEnumerator<ToolbarItemBase> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
