/*
 * A collection of T tagged with a Key of type K. It is filled from the given items in enumeration
 * order at construction, and its Key cannot be changed afterwards.
 */
using System.Collections.Generic;
using Skyline.Classic.Classes;

namespace VelraTra.Classes
{
    // Grouping Classes
    public class FilterGrouping<K, T> : FastObservableCollection<T>
    {
        public FilterGrouping(K key, IEnumerable<T> items) 
        {
            Key = key;

            foreach (var item in items)
                Items.Add(item);
        }
        public K Key { get; private set; }
    }
}
