/*
 * Adds in-memory sorting to BindingList. ApplySortCore reorders the wrapped items by one
 * property's values and records that sort, and the overridden Core properties report this state to
 * bound controls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// A BindingList that a DataGridView can sort by clicking a column or calling Sort.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        public SortableBindingList(IList<T> list) : base(list) { }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => isSorted;
        protected override PropertyDescriptor SortPropertyCore => sortProperty;
        protected override ListSortDirection SortDirectionCore => sortDirection;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // OrderBy is stable, so rows with equal values keep their order.
            List<T> sorted = (direction == ListSortDirection.Ascending)
                ? Items.OrderBy(item => prop.GetValue(item)).ToList()
                : Items.OrderByDescending(item => prop.GetValue(item)).ToList();
            // The list is refilled in place rather than replaced, so the same Items instance keeps
            // holding the rows.
            Items.Clear();
            foreach (T item in sorted)
            {
                Items.Add(item);
            }
            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            // A Reset event makes bound controls reread the whole list.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // The items keep their sorted order; only the recorded sort state is cleared.
            isSorted = false;
            sortProperty = null;
        }
    }
}
