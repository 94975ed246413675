// Stand-in for the CRM host's Act.Framework SDK, which no registry serves: sorting of records.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Act.Shared.Collections
{
    /// <summary>
    /// Sorts records by a field's value in a direction.
    /// </summary>
    public class SortCriteria
    {
        private PropertyDescriptor fField;
        private ListSortDirection fDirection;

        public SortCriteria(PropertyDescriptor field, ListSortDirection direction)
        {
            fField = field;
            fDirection = direction;
        }

        // Orders two records by this criterion's field.
        internal int Compare(object x, object y)
        {
            int result = System.Collections.Comparer.Default.Compare(fField.GetValue(x), fField.GetValue(y));
            return fDirection == ListSortDirection.Ascending ? result : -result;
        }

        // The records sorted by each criterion in turn; null criteria keep their order.
        internal static List<T> Sort<T>(IEnumerable<T> items, SortCriteria[] sortCriteria)
        {
            if (sortCriteria == null)
                return items.ToList();
            return items.OrderBy(item => item, Comparer<T>.Create(
                (x, y) => sortCriteria.Select(s => s.Compare(x, y)).FirstOrDefault(r => r != 0))).ToList();
        }
    }
}
