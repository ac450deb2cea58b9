/*
 * Extends the base record with a protein subtype string, an extinction coefficient, a molecular
 * weight and a second coefficient value.
 */
using System;

namespace DataStorage.SharedObjects
{
    public class ProteinDataInfo : BaseAppDataInfo
    {
        public String ProteinSubType { get; set; }
        public double ExtCoeff { get; set; }
        public double MolWeight { get; set; }
        public double ExtCoeff1000 { get; set; }
    }
}
