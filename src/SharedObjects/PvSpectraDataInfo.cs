/*
 * Collects data vectors for one replicate identified by a Guid, along with a pass/fail status,
 * display status and message; the constructor starts with an empty vector list.
 */
using System;
using System.Collections.Generic;
using DataVectorInterfaces;

namespace DataStorage.SharedObjects
{
    public class PvSpectraDataInfo : BaseAppDataInfo
    {
        public PvSpectraDataInfo()
        {
            DataInfoList = new List<IDataVector>();
        }
        public List<IDataVector> DataInfoList { get; set; }

        public Guid ReplicateId { get; set; }

        public string PassFailStatus { get; set; }
        public string PassFailDisplayStatus { get; set; }
        public string PassFailMessage { get; set; }
    }
}
