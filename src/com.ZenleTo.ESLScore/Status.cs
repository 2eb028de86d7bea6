/*
 * Keeps one StatusStrip, which Initialize must set first. Shows or reads a named item's text,
 * cutting longer shown text to 80 characters plus "...".
 */
using System;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    class Status
    {
        static StatusStrip ss;
        public static void Initialize(StatusStrip ss)
        {
            Status.ss = ss;
        }
        public static void Show(String item, String s)
        {
            if (s.Length > 80) 
            {
                s = s.Substring(0, 80) + "...";
            }
            ss.Items[item].Text = s;
            ss.Update();
           
         }
        public static String Get(String item)
        {
            return ss.Items[item].Text;
        }
    }
}
