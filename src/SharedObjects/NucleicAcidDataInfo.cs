/*
 * Adds a factor and an oligo sequence to the base application record.
 */
using System;

namespace DataStorage.SharedObjects
{
    public class NucleicAcidDataInfo : BaseAppDataInfo
    {
        public double Factor { get; set; }
        public String OligoSequence { get; set; }
    }
}
