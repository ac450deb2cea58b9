/*
 * Holds one named result with a list of data strings, a pass/fail status, display status and
 * message, and a count of completed measurements.
 */
using System;
using System.Collections.Generic;

namespace DataStorage.SharedObjects
{
    public class PvResultsInfo
    {
        public PvResultsInfo()
        {
            DataList = new List<String>();
        }
        public string ResultName { get; set; }
        public List<String> DataList { get; set; }

        public string PassFailStatus { get; set; }
        public string PassFailDisplayStatus { get; set; }
        public string PassFailMessage { get; set; }
        public int NumMeasurementsComplete { get; set; }
    }
}
