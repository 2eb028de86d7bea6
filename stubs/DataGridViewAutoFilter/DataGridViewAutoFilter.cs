// Stand-in for the DataGridViewAutoFilter library (column header cells that filter a bound
// DataGridView). Only the members the program calls: a header cell that filters the grid's bound
// view (BindingSource or DataView) on its column, the filter status text, and removing all filters.
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DataGridViewAutoFilter
{
    public class DataGridViewAutoFilterColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// The value this column is filtered on, or null when it is not filtered.
        /// </summary>
        internal string filterValue;

        public DataGridViewAutoFilterColumnHeaderCell(DataGridViewColumnHeaderCell oldHeaderCell)
        {
            Value = oldHeaderCell.Value;
            Style = oldHeaderCell.Style;
            ToolTipText = oldHeaderCell.ToolTipText;
            Tag = oldHeaderCell.Tag;
            // A cell that replaces a filtering cell keeps its filter.
            filterValue = (oldHeaderCell as DataGridViewAutoFilterColumnHeaderCell)?.filterValue;
        }

        /// <summary>
        /// Shows only the rows whose value in this column equals value, together with the filters
        /// of the grid's other columns.
        /// </summary>
        public void UpdateFilter(string value)
        {
            filterValue = value;
            applyFilters(DataGridView);
        }

        /// <summary>
        /// "Filtered: n of m records" while the grid's view is filtered, otherwise an empty string.
        /// </summary>
        public static string GetFilterStatus(DataGridView dataGridView)
        {
            IBindingListView view = boundView(dataGridView);
            // Filtered as its cells say: while the list resets, Mono's BindingSource still gives the old Filter.
            if ((view == null) || !dataGridView.Columns.Cast<DataGridViewColumn>().Any(c => (c.HeaderCell as DataGridViewAutoFilterColumnHeaderCell)?.filterValue != null))
            {
                return "";
            }
            DataView dataView = ((view as BindingSource)?.List ?? view) as DataView;
            int total = (dataView != null) ? dataView.Table.Rows.Count : view.Count;
            return string.Format("Filtered: {0} of {1} records", view.Count, total);
        }

        internal static IBindingListView boundView(DataGridView dataGridView)
        {
            return (dataGridView.DataSource as IBindingListView) ?? (dataGridView.DataSource as DataTable)?.DefaultView;
        }

        internal static void applyFilters(DataGridView dataGridView)
        {
            IBindingListView view = boundView(dataGridView);
            if (view == null)
            {
                return;
            }
            var filters = from DataGridViewColumn column in dataGridView.Columns
                          let cell = column.HeaderCell as DataGridViewAutoFilterColumnHeaderCell
                          where (cell != null) && (cell.filterValue != null)
                          select string.Format("[{0}] = '{1}'", column.DataPropertyName, cell.filterValue.Replace("'", "''"));
            string filter = string.Join(" AND ", filters);
            if (filter.Length == 0)
            {
                view.RemoveFilter();
            }
            else
            {
                view.Filter = filter;
            }
        }
    }

    public class DataGridViewAutoFilterTextBoxColumn : DataGridViewTextBoxColumn
    {
        /// <summary>
        /// Clears the filter of every column, so the grid shows all rows.
        /// </summary>
        public static void RemoveFilter(DataGridView dataGridView)
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                if (column.HeaderCell is DataGridViewAutoFilterColumnHeaderCell cell)
                {
                    cell.filterValue = null;
                }
            }
            DataGridViewAutoFilterColumnHeaderCell.applyFilters(dataGridView);
        }
    }
}
