// Stands in for the display of the .NET Framework DataGridViewComboBoxColumn, which Mono's lacks:
// Mono shows a combo cell's stored value (a flight class as 0, 1, 2) instead of the choice's
// DisplayMember. This column's cells show the DisplayMember of the choice whose ValueMember is
// the value, as .NET does; elsewhere they do the same as the framework's.
using System.Collections;
using System.ComponentModel;

namespace System.Windows.Forms
{
    public class DisplayingComboBoxColumn : DataGridViewComboBoxColumn
    {
        public DisplayingComboBoxColumn()
        {
            CellTemplate = new DisplayingComboBoxCell();
        }

        private class DisplayingComboBoxCell : DataGridViewComboBoxCell
        {
            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter,
                TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                if (DataSource is IList choices && !string.IsNullOrEmpty(DisplayMember) && !string.IsNullOrEmpty(ValueMember))
                    foreach (object choice in choices)
                        if (Equals(TypeDescriptor.GetProperties(choice)[ValueMember].GetValue(choice), value))
                            return TypeDescriptor.GetProperties(choice)[DisplayMember].GetValue(choice);
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
        }
    }
}
