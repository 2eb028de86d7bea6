using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Shown while FlightAuditController fetches online scores; Cancel stops the worker. The worker
    /// closes it with DialogResult OK when it is done.
    /// </summary>
    public partial class FlightAuditCancelForm : Form
    {
        public FlightAuditCancelForm()
        {
            InitializeComponent();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FlightAuditCancelForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK && FlightAuditController.singleWorkerThread != null && FlightAuditController.singleWorkerThread.IsAlive)
            {
                FlightAuditController.singleWorkerThread.Abort();
            }
            FlightAuditController.cancelFormIsActive = false;
        }
    }
}
