/*
 * ObservableCollection carrying a read-only Key; the constructor fills Items directly, which
 * raises no change notifications, and a null item sequence throws.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Wellevel.Models
{
    public class Grouping<K, T>: ObservableCollection<T>
    {
        public K Key { get; private set; }

        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            foreach (var item in items)
                this.Items.Add(item);
        }
    }
}
