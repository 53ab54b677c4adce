using System;
using System.Collections.ObjectModel;

namespace Evrefen.Controls
{
    /// <summary>
    /// The entries of a CollapsibleListView; every change lays the view out again and raises
    /// its ListItemsChanged.
    /// </summary>
    public class CollapsibleListItemCollection : Collection<CollapsibleListItem>
    {
        private readonly CollapsibleListView _owner;

        internal CollapsibleListItemCollection(CollapsibleListView owner)
        {
            _owner = owner;
        }

        public bool Exists(Predicate<CollapsibleListItem> match)
        {
            foreach (CollapsibleListItem item in this)
                if (match(item))
                    return true;
            return false;
        }

        public CollapsibleListItem Find(Predicate<CollapsibleListItem> match)
        {
            foreach (CollapsibleListItem item in this)
                if (match(item))
                    return item;
            return null;
        }

        protected override void InsertItem(int index, CollapsibleListItem item)
        {
            base.InsertItem(index, item);
            _owner.OnItemAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            CollapsibleListItem item = this[index];
            base.RemoveItem(index);
            _owner.OnItemRemoved(item);
        }

        protected override void SetItem(int index, CollapsibleListItem item)
        {
            CollapsibleListItem old = this[index];
            base.SetItem(index, item);
            _owner.OnItemRemoved(old);
            _owner.OnItemAdded(item);
        }

        protected override void ClearItems()
        {
            var old = new CollapsibleListItem[Count];
            CopyTo(old, 0);
            base.ClearItems();
            foreach (CollapsibleListItem item in old)
                _owner.OnItemRemoved(item);
        }
    }
}
