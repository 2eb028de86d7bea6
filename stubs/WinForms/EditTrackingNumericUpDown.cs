// Stands in for the .NET Framework NumericUpDown, whose Value follows the text the user typed. Mono's
// marks its own change of the shown text and clears the mark when the text box reports the change; a
// text set to what it already was reports none, so the mark stays and the user's first key (a digit
// typed over the selected value) is taken for the box's own change: Value kept the old number. As in
// .NET, on Mono this box clears the mark once its text is set. Elsewhere it is a plain NumericUpDown.
namespace System.Windows.Forms
{
    public class EditTrackingNumericUpDown : NumericUpDown
    {
        private static readonly bool mono = Type.GetType("Mono.Runtime") != null;

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (mono)
                    ChangingText = false;
            }
        }
    }
}
