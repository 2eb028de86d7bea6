// Stands in for the button part of the .NET Framework ToolStripSplitButton, whose click also clicks the
// DefaultItem (raising DropDownItemClicked for it). Mono's raises only ButtonClick, so the Web sync
// button did nothing when clicked. On Mono this button clicks its DefaultItem, as .NET does; elsewhere
// it is a plain ToolStripSplitButton.
namespace System.Windows.Forms
{
    public class DefaultItemSplitButton : ToolStripSplitButton
    {
        private static readonly bool mono = Type.GetType("Mono.Runtime") != null;

        protected override void OnButtonClick(EventArgs e)
        {
            if (mono)
                DefaultItem?.PerformClick();
            base.OnButtonClick(e);
        }
    }
}
