using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Evrefen.App
{
    /// <summary>
    /// An <see cref="ObservableCollection{T}"/> that adds many items with a single Reset notice.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Adds straight to Items to skip one CollectionChanged per item. The single Reset makes
        /// bound views reload the list, even when nothing was added. CheckReentrancy throws when
        /// this is called from a CollectionChanged handler.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            CheckReentrancy();
            foreach (var item in collection)
                Items.Add(item);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            // "Item[]" is the indexer name bindings listen to, as the base class raises it.
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
