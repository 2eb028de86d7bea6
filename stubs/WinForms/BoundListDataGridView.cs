// Stands in for two events that the .NET Framework DataGridView raises for its bound list and Mono's
// lacks: RowsAdded for the rows it makes when the list is bound or reset (Mono adds them silently),
// and DataBindingComplete after each change of the list (Mono raises it only when it binds). So the
// contest rows of Link To Web stayed blank (their text is written in RowsAdded), and the Online
// Scores status did not follow its filter, the entries fetched or those accepted. On Mono this grid
// raises both; elsewhere it is a plain DataGridView.
using System.ComponentModel;

namespace System.Windows.Forms
{
    public class BoundListDataGridView : DataGridView
    {
        private static readonly bool mono = Type.GetType("Mono.Runtime") != null;
        // The list Mono's grid has bound; this grid hears its changes after Mono's grid has shown them.
        private CurrencyManager list;

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            if (mono)
            {
                if (list != null)
                    list.ListChanged -= listChanged;
                list = DataSource == null || BindingContext == null ? null : BindingContext[DataSource, DataMember] as CurrencyManager;
                if (list != null)
                    list.ListChanged += listChanged;
            }
            raise(e);
        }

        private void listChanged(object sender, ListChangedEventArgs e) => OnBoundListChanged(list, e);

        // On Mono, each change of the bound list once Mono's grid has shown it.
        protected virtual void OnBoundListChanged(CurrencyManager list, ListChangedEventArgs e)
        {
            // (a grid whose data source was set to null no longer shows the list)
            if (DataSource != null)
                raise(new DataGridViewBindingCompleteEventArgs(e.ListChangedType));
        }

        private void raise(DataGridViewBindingCompleteEventArgs e)
        {
            if (mono && e.ListChangedType == ListChangedType.Reset && Rows.Count > 0)
                OnRowsAdded(new DataGridViewRowsAddedEventArgs(0, Rows.Count));
            base.OnDataBindingComplete(e);
        }
    }
}
