namespace com.ZenleTo.ESLScore
{
    partial class StandingsInGroupOrderForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(400, 60);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "StandingsInGroupOrderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Standings in Group Order";
            this.Load += new System.EventHandler(this.StandingsInGroupOrderForm_Load);
            this.ResumeLayout(false);
        }
    }
}
