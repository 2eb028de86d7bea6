// Stands in for the row validation of the .NET Framework DataGridView, which Mono's DataGridView
// lacks: Mono never raises RowValidating/RowValidated and never marks the current row dirty, so
// the grids that save a row when the user leaves it would save nothing. On Mono this grid raises
// both events when the current cell moves from one row to another (not while they are being
// handled), after committing the cell being edited, holds the row's edits in its bound item until
// then, and reports the row dirty once one of its cells changed; the new row of a bound list gets
// its item as in .NET (see SetCurrentCellAddressCore), and Escape gives the grid the focus back.
// Elsewhere it is a plain DataGridView. It raises the events of its bound list as BoundListDataGridView does.
using System.ComponentModel;
using System.Reflection;

namespace System.Windows.Forms
{
    public class RowValidatingDataGridView : BoundListDataGridView
    {
        private static readonly FieldInfo monoCellDirty = Type.GetType("Mono.Runtime") == null ? null
            : typeof(DataGridView).GetField("isCurrentCellDirty", BindingFlags.NonPublic | BindingFlags.Instance);

        private bool validating;
        // Column of the current cell while Mono reloads the rows of the bound list (-1 otherwise).
        private int reloadColumn = -1;
        // The row of the item the new row added to the list, until the row is validated or dropped: Mono's
        // EndEdit commits that item to the list when a value typed into one of its cells is refused.
        private System.Data.DataRow newRow;

        // A reload clears the current cell and sets it again: that is no cell left by the user (the
        // flights grid goes on to the row after the one left), and the column stays as in .NET.
        protected override void OnCellLeave(DataGridViewCellEventArgs e)
        {
            if (reloadColumn < 0)
                base.OnCellLeave(e);
        }

        // Mono moves the current cell on a right click too; .NET only on a left click. The flights grid
        // picks the flight of its context menu itself, and a move into a read-only cell would send it
        // to another row once the menu is open.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (monoCellDirty == null || e.Button != MouseButtons.Right)
                base.OnMouseDown(e);
        }

        // As in .NET, a row's edits are held by its bound item until the row is left (so a sorted
        // list is not reordered and the table's rules are not checked while the user types).
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            if (monoCellDirty != null && !e.Cancel)
                (Rows[e.RowIndex].DataBoundItem as IEditableObject)?.BeginEdit();
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (monoCellDirty != null && CurrentCell != null && e.RowIndex == CurrentCell.RowIndex)
                monoCellDirty.SetValue(this, true);
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            DataGridViewCell left = CurrentCell;
            if (monoCellDirty != null && left != null && rowIndex < 0)
                reloadColumn = left.ColumnIndex;
            else if (monoCellDirty != null && left == null && rowIndex >= 0 && reloadColumn >= 0)
            {
                columnIndex = Math.Min(reloadColumn, ColumnCount - 1);
                reloadColumn = -1;
            }
            CurrencyManager bound = Bound;
            if (left != null && rowIndex >= 0 && rowIndex != left.RowIndex && droppedUntouchedNewRow(left))
                return SetCurrentCellAddressCore(columnIndex, Math.Min(rowIndex, RowCount - 1), setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            // Mono moves the list's position to its last item as the new row gets the current cell (the cell
            // goes there, and so does what the user types), then takes the new row out of the grid, adds the
            // list's item and shows its row as new, without values. As in .NET, the row left is validated,
            // the list adds an item, the new row shows it and the grid's next row is the new row. The grid is
            // a row behind the list as the list gets its first item (its position moves before the grid adds
            // the row: the cell waits for the row) and a row ahead as the current item goes (the cell goes to
            // the list's last item, as in .NET).
            if (bound != null && rowIndex >= 0 && rowIndex == NewRowIndex)
            {
                if (rowIndex > bound.Count && bound.Count > 0)
                    return SetCurrentCellAddressCore(columnIndex, bound.Count - 1, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
                Func<bool> leave = () => base.SetCurrentCellAddressCore(-1, -1, false, false, false);
                if (rowIndex != bound.Count)
                {
                    leave();
                    return false;
                }
                if (left != null && !validating && !validateRow(left, leave))
                    return false;
                leave(); // a row validated may have reloaded the list
                rowIndex = NewRowIndex;
                bound.AddNew();
                newRow = (bound.Current as System.Data.DataRowView)?.Row;
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }
            if (monoCellDirty == null || validating || left == null || rowIndex < 0 || rowIndex == left.RowIndex)
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            if (!validateRow(left, () => base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick)))
                return false;
            // A row left by a click ends on the cell clicked, which Mono selects next, though RowValidated moved
            // the current cell on (the flights grid goes to the row after the one left, for Return and Tab).
            return !throughMouseClick || CurrentCellAddress == new Drawing.Point(columnIndex, rowIndex) || rowIndex >= RowCount
                || base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        // A DataView repeats ItemAdded for the new item it commits (as IBindingList documents it); Mono adds
        // a row for each ItemAdded, so the grid would show a row more than the list has (.NET's does not).
        // Mono's grid has added its row when this is raised: the repeated row is dropped after it.
        protected override void OnBoundListChanged(CurrencyManager list, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded && RowCount - (NewRowIndex < 0 ? 0 : 1) > list.Count)
                Rows.Remove(Rows[RowCount - (NewRowIndex < 0 ? 1 : 2)]);
            base.OnBoundListChanged(list, e);
        }

        // Mono's Escape hides the editing control and leaves the focus on it, so the keys typed next went nowhere;
        // as in .NET, the grid takes the focus back.
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            bool editing = IsCurrentCellInEditMode;
            bool done = base.ProcessDataGridViewKey(e);
            if (monoCellDirty != null && editing && e.KeyCode == Keys.Escape)
                Focus();
            return done;
        }

        private CurrencyManager Bound => monoCellDirty == null || DataSource == null ? null : (CurrencyManager)BindingContext[DataSource, DataMember];

        // As in .NET, the current row is validated too when the grid loses the focus (the flights grid
        // saves the last row typed, left with Tab).
        protected override void OnLeave(EventArgs e)
        {
            if (monoCellDirty != null && !validating && CurrentCell != null && !droppedUntouchedNewRow(CurrentCell))
                validateRow(CurrentCell, () => true);
            base.OnLeave(e);
        }

        // The bound list has an item for the new row once it gets the current cell and saves it when the
        // row is left, so an untouched, empty row breaks the table's rules (or is saved empty); .NET drops
        // it. The cell typed in counts once committed.
        private bool droppedUntouchedNewRow(DataGridViewCell left)
        {
            CurrencyManager bound = Bound;
            if (bound == null || bound.Position != left.RowIndex || !(bound.Current is System.Data.DataRowView added) || !added.IsNew && added.Row != newRow
                || IsCurrentCellInEditMode && !EndEdit() || IsCurrentRowDirty)
                return false;
            base.SetCurrentCellAddressCore(-1, -1, false, false, false);
            bound.CancelCurrentEdit();
            if (added.Row.RowState == System.Data.DataRowState.Added)
                added.Row.Delete();
            newRow = null;
            return true;
        }

        private bool validateRow(DataGridViewCell left, Func<bool> move)
        {
            if (IsCurrentCellInEditMode && !EndEdit())
                return false;
            validating = true;
            try
            {
                DataGridViewCellCancelEventArgs e = new DataGridViewCellCancelEventArgs(left.ColumnIndex, left.RowIndex);
                OnRowValidating(e);
                if (e.Cancel)
                    return false;
                bool moved = move();
                monoCellDirty.SetValue(this, false);
                newRow = null;
                // the row's held edits go to the bound list once it is validated
                (left.OwningRow.DataBoundItem as IEditableObject)?.EndEdit();
                OnRowValidated(new DataGridViewCellEventArgs(left.ColumnIndex, left.RowIndex));
                return moved;
            }
            finally
            {
                validating = false;
            }
        }
    }
}
