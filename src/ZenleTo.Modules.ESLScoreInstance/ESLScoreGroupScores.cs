/*
 * Collects flight scores under one instance ID; FlightScoreList is a public field, not a property,
 * and stays null until a caller assigns it.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace ZenleTo.Modules.ESLScoreInstance
{
    public class ESLScoreGroupScores
    {
        /// <summary>
        /// ESLScoreInstanceID
        /// </summary>
        public int ESLScoreInstanceID { get; set; }
        public List<FlightScore> FlightScoreList;

        public ESLScoreGroupScores()
            : base()
        {

        }
    }

}
