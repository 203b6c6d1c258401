/*
 * Batches changes to an observable collection so listeners get one reset notification instead of
 * one per item. A flag checked in the collection-changed override holds back events. The bulk add
 * and remove methods set the flag and make their changes. In a finally block they clear it and
 * raise a single Reset, so listeners are told even when a batch throws partway.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Skyline.Classic.Classes
{
    public class FastObservableCollection<T> : ObservableCollection<T>
    {
        private bool _disableNotifyCollectionChanged;

        public FastObservableCollection()
        {

        }

        public FastObservableCollection(IEnumerable<T> e) : base(e)
        {

        }

        /// <summary>
        /// While the flag is set, each collection-changed event is dropped rather than queued, so
        /// listeners must rescan the whole collection on the later Reset.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_disableNotifyCollectionChanged)
                base.OnCollectionChanged(e);
        }

        public void DisableNotifyCollectionChanged()
        {
            _disableNotifyCollectionChanged = true;
        }

        public void NotifyCollectionChanged()
        {
            // The flag is cleared before raising, otherwise the override would drop the Reset
            // itself.
            _disableNotifyCollectionChanged = false;

            NotifyCollectionChangedEventArgs arg = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(arg);
        }

        public void AddItems(List<T> items)
        {
            AddItems(items, false);
        }

        public void AddItems(List<T> items, bool clearItems)
        {
            DisableNotifyCollectionChanged();
            try
            {
                if (clearItems)
                {
                    ClearItems();
                }
                foreach (var item in items)
                {
                    // Inserting at Count appends and keeps input order, e.g. adding [a, b] to [x]
                    // gives [x, a, b].
                    InsertItem(Count, item);
                }
            }
            finally
            {
                NotifyCollectionChanged();
            }
        }


        public void AddItems(IEnumerable<T> items)
        {
            AddItems(items, false);
        }
        public void AddItems(IEnumerable<T> items, bool clearItems)
        {
            DisableNotifyCollectionChanged();
            try
            {
                if (clearItems)
                {
                    ClearItems();
                }
                foreach (var item in items)
                {
                    InsertItem(Count, item);
                }
            }
            finally
            {
                NotifyCollectionChanged();
            }
        }

        public void RemoveItems(IEnumerable<T> items)
        {
            DisableNotifyCollectionChanged();
            try
            {
                foreach (var item in items)
                {
                    // Remove drops only the first equal element and skips items not present, so
                    // each duplicate in the input removes one occurrence.
                    Remove(item);
                }
            }
            finally
            {
                NotifyCollectionChanged();
            }
        }
    }
}
