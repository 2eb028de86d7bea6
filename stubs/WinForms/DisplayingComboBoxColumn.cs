// Stands in for the display of the .NET Framework DataGridViewComboBoxColumn, which Mono's lacks:
// Mono shows a combo cell's stored value (a flight class as 0, 1, 2) instead of the choice's
// DisplayMember, starts its drop-down at the first choice and stores the picked DisplayMember. This
// column's cells show the DisplayMember of the choice whose ValueMember is the value, start the
// drop-down at it and store the picked choice's ValueMember, as .NET does; elsewhere they do the same
// as the framework's.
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
                return Choice(ValueMember, value, DisplayMember) ?? base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                return Choice(DisplayMember, formattedValue, ValueMember) ?? base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                ComboBox comboBox = (ComboBox)DataGridView.EditingControl;
                comboBox.SelectedIndex = comboBox.FindStringExact(initialFormattedValue as string);
            }

            // The member `to` of the choice whose member `from` is `value` (null if none).
            private object Choice(string from, object value, string to)
            {
                if (DataSource is IList choices && !string.IsNullOrEmpty(DisplayMember) && !string.IsNullOrEmpty(ValueMember))
                    foreach (object choice in choices)
                        if (Equals(TypeDescriptor.GetProperties(choice)[from].GetValue(choice), value))
                            return TypeDescriptor.GetProperties(choice)[to].GetValue(choice);
                return null;
            }
        }
    }
}
