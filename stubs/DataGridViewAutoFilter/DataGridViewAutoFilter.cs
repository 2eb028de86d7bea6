// Stand-in for the DataGridViewAutoFilter library (column header cells that filter a bound
// DataGridView). Only the members the program calls: a header cell that filters the grid's bound
// view (BindingSource or DataView) on its column, the filter status text, and removing all filters.
// The cell draws a drop-down button at the right edge of its header; a left click on it lists
// "(All)" and the column's values in the bound table, and picking one filters on it ("(All)" clears
// the column's filter). A click on the rest of the header sorts the column, as the grid does.
using System.ComponentModel;
using System.Data;
using System.Drawing;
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

        /// <summary>
        /// The list of the drop-down button: "(All)", then the column's values.
        /// </summary>
        private readonly ContextMenuStrip list = new ContextMenuStrip();
        private const int buttonWidth = 16;

        public DataGridViewAutoFilterColumnHeaderCell(DataGridViewColumnHeaderCell oldHeaderCell)
        {
            Value = oldHeaderCell.Value;
            Style = oldHeaderCell.Style;
            ToolTipText = oldHeaderCell.ToolTipText;
            Tag = oldHeaderCell.Tag;
            // A cell that replaces a filtering cell keeps its filter.
            filterValue = (oldHeaderCell as DataGridViewAutoFilterColumnHeaderCell)?.filterValue;
            // Header cells get no mouse events of their own on Mono: the grid's header clicks come to
            // headerClick, which sorts these columns itself, so that a click on the button does not sort.
            oldHeaderCell.OwningColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            oldHeaderCell.DataGridView.ColumnHeaderMouseClick -= headerClick;
            oldHeaderCell.DataGridView.ColumnHeaderMouseClick += headerClick;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value,
            object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // the header's text and sort glyph left of the button
            base.Paint(graphics, clipBounds, new Rectangle(cellBounds.X, cellBounds.Y, cellBounds.Width - buttonWidth, cellBounds.Height), rowIndex, dataGridViewElementState,
                value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Rectangle button = new Rectangle(cellBounds.Right - buttonWidth, cellBounds.Y, buttonWidth, cellBounds.Height);
            graphics.FillRectangle(SystemBrushes.Control, button);
            ControlPaint.DrawComboButton(graphics, button, ButtonState.Normal);
        }

        private static void headerClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            DataGridViewColumn column = grid.Columns[e.ColumnIndex];
            if (!(column.HeaderCell is DataGridViewAutoFilterColumnHeaderCell cell))
            {
                return;
            }
            if ((e.Button != MouseButtons.Left) || (e.X < column.Width - buttonWidth))
            {
                grid.Sort(column, ((grid.SortedColumn == column) && (grid.SortOrder == SortOrder.Ascending)) ? ListSortDirection.Descending : ListSortDirection.Ascending);
                return;
            }
            cell.list.Items.Clear();
            cell.list.Items.Add("(All)", null, (item, click) => cell.UpdateFilter(null));
            foreach (object value in boundTable(boundView(grid)).Select().Select(row => row[column.DataPropertyName]).Distinct().OrderBy(v => v))
            {
                cell.list.Items.Add(value.ToString(), null, (item, click) => cell.UpdateFilter(((ToolStripItem)item).Text));
            }
            Rectangle header = grid.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
            cell.list.Show(grid, header.Left, header.Bottom);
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
            DataTable table = boundTable(view);
            // Select() leaves out a row being removed: the status is asked while it is still in Rows.
            int total = (table != null) ? table.Select().Length : view.Count;
            return string.Format("Filtered: {0} of {1} records", view.Count, total);
        }

        internal static IBindingListView boundView(DataGridView dataGridView)
        {
            return (dataGridView.DataSource as IBindingListView) ?? (dataGridView.DataSource as DataTable)?.DefaultView;
        }

        internal static DataTable boundTable(IBindingListView view)
        {
            return (((view as BindingSource)?.List ?? view) as DataView)?.Table;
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
