// Stands in for the row validation of the .NET Framework DataGridView, which Mono's DataGridView
// lacks: Mono never raises RowValidating/RowValidated and never marks the current row dirty, so
// the grids that save a row when the user leaves it would save nothing. On Mono this grid raises
// both events when the current cell moves from one row to another (not while they are being
// handled), after committing the cell being edited, holds the row's edits in its bound item until
// then, and reports the row dirty once one of its cells changed. Elsewhere it is a plain
// DataGridView. It raises the events of its bound list as BoundListDataGridView does.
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
            // Mono adds a row to the bound list when the new row gets the current cell and saves it when
            // the cell leaves, so an untouched, empty row breaks the table's rules; .NET drops it.
            CurrencyManager bound = monoCellDirty == null || DataSource == null ? null : (CurrencyManager)BindingContext[DataSource, DataMember];
            if (bound != null && left != null && rowIndex >= 0 && rowIndex != left.RowIndex && !IsCurrentRowDirty
                && bound.Position == left.RowIndex && bound.Current is System.Data.DataRowView added && added.IsNew)
            {
                base.SetCurrentCellAddressCore(-1, -1, false, false, false);
                bound.CancelCurrentEdit();
                return base.SetCurrentCellAddressCore(columnIndex, Math.Min(rowIndex, RowCount - 1), setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }
            if (monoCellDirty == null || validating || left == null || rowIndex < 0 || rowIndex == left.RowIndex)
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            return validateRow(left, () => base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick));
        }

        // As in .NET, the current row is validated too when the grid loses the focus (the flights grid
        // saves the last row typed, left with Tab).
        protected override void OnLeave(EventArgs e)
        {
            if (monoCellDirty != null && !validating && CurrentCell != null)
                validateRow(CurrentCell, () => true);
            base.OnLeave(e);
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
