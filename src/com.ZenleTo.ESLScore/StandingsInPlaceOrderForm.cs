using System;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Prints the standings in place order (the text StandingsReport) when shown, then closes.
    /// </summary>
    public partial class StandingsInPlaceOrderForm : Form
    {
        private int round;
        private ESLScoreForm eslScoreForm;

        public StandingsInPlaceOrderForm(int round, ESLScoreForm eslScoreForm)
        {
            InitializeComponent();
            this.round = round;
            this.eslScoreForm = eslScoreForm;
        }

        private void StandingsInPlaceOrderForm_Load(object sender, EventArgs e)
        {
            new StandingsReport(round, eslScoreForm);
            Close();
        }
    }
}
