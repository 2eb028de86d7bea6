/*
 * Holds one two-day grand champion standing: place, short name, total score and total raw score.
 */
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    public class TwoDayGrandChampion
    {
        public int Place { get; set; }
        public string ShortName { get; set; }
        public double TotalScore { get; set; }
        public double TotalRaw { get; set; }
    }
}
