/*
 * Adds a subtype string, an average A205 value and an extinction coefficient to the base record.
 */
using System;

namespace DataStorage.SharedObjects
{
    public class ProteinA205DataInfo : BaseAppDataInfo
    {
        public String ProteinA205SubType { get; set; }
        public double AvgA205 { get; set; }
        public double ExtCoeff { get; set; }
    }
}
