namespace com.ZenleTo.ESLScore
{
    partial class CombinedRankingForm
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
            this.Name = "CombinedRankingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Combined Expert / Sportsman Rankings";
            this.Load += new System.EventHandler(this.CombinedRankingForm_Load);
            this.ResumeLayout(false);
        }
    }
}
