/*
 * Each property loads a new Bitmap from the embedded resource named after it, resolved against
 * ESLScoreForm's namespace. Every read therefore returns a separate object that the caller may
 * keep or dispose.
 */
using System.Drawing;

namespace com.ZenleTo.ESLScore.Properties
{
    /// <summary>
    /// Status-strip images, embedded from Resources/ as com.ZenleTo.ESLScore.&lt;name&gt;.png.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// For example, greenStopwatch loads com.ZenleTo.ESLScore.greenStopwatch.png; a name with
        /// no matching resource makes the constructor throw on first read.
        /// </summary>
        private static Bitmap Load(string name) { return new Bitmap(typeof(ESLScoreForm), name + ".png"); }

        public static Bitmap greenStopwatch { get { return Load("greenStopwatch"); } }
        public static Bitmap greenAttentionStopwatch { get { return Load("greenAttentionStopwatch"); } }
        public static Bitmap yellowStopwatch { get { return Load("yellowStopwatch"); } }
        public static Bitmap yellowAttentionStopwatch { get { return Load("yellowAttentionStopwatch"); } }
        public static Bitmap greyStopwatch { get { return Load("greyStopwatch"); } }
        public static Bitmap GrayLight { get { return Load("GrayLight"); } }
        public static Bitmap RedLight { get { return Load("RedLight"); } }
        public static Bitmap GreenLight { get { return Load("GreenLight"); } }
        public static Bitmap YellowLight { get { return Load("YellowLight"); } }
    }
}
