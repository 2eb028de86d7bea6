using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using com.ZenleTo.ESLScore;
using com.ZenleTo.ESLScore.Properties;

namespace ESLScore.Tests
{
    /// <summary>
    /// Starts the main window as the program does and reaches its controls and handlers by name,
    /// so a test runs a job the way a click runs it.
    /// </summary>
    static class Window
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>A new empty folder, made the default contest folder.</summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ESLScoreTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Settings.Default.DefaultFileDirectory = dir;
            return dir;
        }

        /// <summary>The main window, loaded and shown, with no contest (the test host's arguments name none).</summary>
        public static ESLScoreForm Start()
        {
            ESLScoreForm main = new ESLScoreForm();
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>The main window with a new contest of the given pilots (class 0-2, channel) open in it.</summary>
        public static ESLScoreForm StartWithContest(Contest.Format format, Contest.LandingFormat landing, int groupSize, params (string last, int flightClass, string channel)[] pilots)
        {
            string dir = NewFolder();
            ESLScoreForm main = Start();
            Contest contest = new Contest(dir, "Test " + format, new DateTime(2026, 5, 16), "Spring test", format, groupSize, landing, "A", 100, 0, 100, false, "Club", "CD");
            main.setCurrentContest(new Contest(contest.getFullyQualifiedName()));
            int n = 0;
            foreach (var p in pilots)
                main.pilotTableAdapter.Insert("Pilot" + n, p.last, p.channel, false, p.flightClass, 0d, "T" + (n++));
            main.setCurrentContest(main.currentContest);
            return main;
        }

        public static T Get<T>(object owner, string name)
        {
            Type type = owner.GetType();
            FieldInfo field = type.GetField(name, Members);
            return field != null ? (T)field.GetValue(owner) : (T)type.GetProperty(name, Members).GetValue(owner);
        }

        /// <summary>Runs an event handler of a form (or any method) by name.</summary>
        public static object Run(object owner, string method, params object[] args)
        {
            MethodInfo m = owner.GetType().GetMethod(method, Members);
            if (args.Length == 0 && m.GetParameters().Length == 2)
                args = new object[] { owner, EventArgs.Empty };
            try
            {
                return m.Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Clicks a menu item or button of the form, as the user does.</summary>
        public static void Click(object owner, string control)
        {
            object c = Get<object>(owner, control);
            if (c is ToolStripItem item)
                item.PerformClick();
            else
                ((Button)c).PerformClick();
            Application.DoEvents();
        }
    }
}
