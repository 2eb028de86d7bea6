using System;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Runs the combined expert/sportsman rankings report for two contests when shown, then
    /// closes. The printing classes do the printing and any preview.
    /// </summary>
    public partial class CombinedRankingForm : Form
    {
        private Contest expertContest;
        private Contest sportsmanContest;
        private ESLScoreForm parent;

        public CombinedRankingForm(Contest expertContest, Contest sportsmanContest, ESLScoreForm parent)
        {
            InitializeComponent();
            this.expertContest = expertContest;
            this.sportsmanContest = sportsmanContest;
            this.parent = parent;
        }

        private void CombinedRankingForm_Load(object sender, EventArgs e)
        {
            new CombinedExpertSportsmanRankingsReport(expertContest, sportsmanContest, parent);
            Close();
        }
    }
}
