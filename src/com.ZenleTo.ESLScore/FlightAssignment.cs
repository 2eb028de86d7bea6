/*
 * An unchangeable pair of a winch number and a pilot short name, both set only by the constructor.
 */
namespace com.ZenleTo.ESLScore
{
    class FlightAssignment
    {
        public int winch { get; private set; }
        public string shortName { get; private set; }

        public FlightAssignment(int winch, string shortName)
        {
            this.winch = winch;
            this.shortName = shortName;
        }
    }
}
