/*
 * Converts flight classes between display names, integer values, colors and short labels. A static
 * list holds one name/value pair for each of the three classes and is returned by GetChoices.
 * Static switch methods convert in either direction, and each one falls back to a default on input
 * it does not recognise. Name and Value can only be set by the constructor.
 */
using System.Collections.Generic;
using System.Drawing;

namespace com.ZenleTo.ESLScore
{
    class FlightClassTranslator
    {
        #region PRIVATE VARIABLES

        // Named possible choices.
        private static readonly List<FlightClassTranslator>
            possibleChoices = new List<FlightClassTranslator>
            {
                new FlightClassTranslator("Novice",(int)FlightClass.Novice),
                new FlightClassTranslator("Sportsman",(int)FlightClass.Sportsman),
                new FlightClassTranslator("Expert",(int)FlightClass.Expert)
            };

        #endregion

        #region PUBLIC PROPERTIES

        // Properties for name and value
        public string Name { get; private set; }

        public int Value { get; private set; }

        #endregion

        #region Constructor
        public FlightClassTranslator(string name, int value)
        {
            Name = name;
            Value = value;
        }
        #endregion

        /// <summary>
        /// Returns the shared static list itself rather than a copy, so any change a caller makes
        /// is seen by every later caller.
        /// </summary>
        public static List<FlightClassTranslator> GetChoices()
        {
            return possibleChoices;
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any other name, null included, returns the Novice
        /// value instead of failing.
        /// </summary>
        public static int toValue(string name)
        {
            switch (name)
            {
                case "Novice": return (int)FlightClass.Novice;
                case "Sportsman": return (int)FlightClass.Sportsman;
                case "Expert": return (int)FlightClass.Expert;
                default: return (int)FlightClass.Novice;
            }
        }

        /// <summary>
        /// A number that matches no class returns Black.
        /// </summary>
        public static Color toColor(int number)
        {
            switch (number)
            {
                case (int)FlightClass.Novice: return Color.Cyan;
                case (int)FlightClass.Sportsman: return Color.Yellow;
                case (int)FlightClass.Expert: return Color.Green;
                default: return Color.Black;
            }
        }

        /// <summary>
        /// A static overload taking an int, not an override of object.ToString; unknown numbers
        /// give "&lt;unknown&gt;", which toValue would turn back into Novice.
        /// </summary>
        public static string ToString(int number)
        {
            switch (number)
            {
                case (int)FlightClass.Novice: return "Novice";
                case (int)FlightClass.Sportsman: return "Sportsman";
                case (int)FlightClass.Expert: return "Expert";
                default: return "<unknown>";
            }
        }
        /// <summary>
        /// Abbreviated labels; an unknown number returns "?".
        /// </summary>
        public static string ToShortString(int number)
        {
            switch (number)
            {
                case (int)FlightClass.Novice: return "N";
                case (int)FlightClass.Sportsman: return "SP";
                case (int)FlightClass.Expert: return "EX";
                default: return "?";
            }
        }

    }

}
