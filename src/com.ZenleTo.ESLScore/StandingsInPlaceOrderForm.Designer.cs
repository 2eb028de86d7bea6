namespace com.ZenleTo.ESLScore
{
    partial class StandingsInPlaceOrderForm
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
            this.Name = "StandingsInPlaceOrderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Standings in Place Order";
            this.Load += new System.EventHandler(this.StandingsInPlaceOrderForm_Load);
            this.ResumeLayout(false);
        }
    }
}
