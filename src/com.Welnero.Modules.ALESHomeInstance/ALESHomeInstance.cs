/*
 * Holds contest records: the nested Contest class carries an id, shared tab module id, name, date,
 * CDName and club name, all settable.
 */
using System;
using System.Xml.XPath;

namespace com.Welnero.Modules.ALESHomeInstance
{
    public class ALESHomeInstance
    {
        public ALESHomeInstance()
        {
        }
        /// <summary>
        /// Creating a Contest needs no ALESHomeInstance object, because C# nested classes hold no
        /// outer reference.
        /// </summary>
        public class Contest
        {
            public int ContestId { get; set; }
            public int SharedTabModuleId { get; set; }
            public String ContestName { get; set; }
            public DateTime ContestDate { get; set; }
            public String CDName { get; set; }
            public String ClubName { get; set; }
        }
    }
}
