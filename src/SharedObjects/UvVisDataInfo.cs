/*
 * Declares enums for the analysis correction mode, measurement range, custom method concentration
 * units and molecular weight units, each with explicit integer values starting at zero. It also
 * declares a UV-Vis record that adds automatic pathlength and analytical wavelength options to the
 * base record, along with lists of wavelengths and absorbances.
 */
using System;
using System.Collections.Generic;

namespace DataStorage.SharedObjects
{
    public enum AnalysisCorrectionEnum
    {
      /// <summary>
      /// No analysis correction is applied.
      /// </summary>
      None = 0,
      SinglePoint = 1,
      SlopingBaseline = 2
    }

    public enum MeasurementRangeEnum
    {
        UvRange = 0,
        VisRange = 1,
        UvVisRange = 2,
        Custom = 3,
    }

    public enum CustomMethodUnitsEnum
    {
        M = 0,

        MolesL = 1,

        Mm = 2,

        Um = 3,

        PmoleUl = 4,

        Nm = 5,

        Gl = 6,

        MgL = 7,

        UgL = 8,

        GMl = 9,

        MgMl = 10,

        UgMl = 11,

        UgUl = 12,

        NgUl = 13,

		NgNl = 14,

        Percent = 15,

        Iu = 16,
    }

    public enum MoleWeightUnitsEnum
    {
        AtomicMassUnits = 0,

        Daltons = 1,

        KiloDaltons = 2
    }

    public class UvVisDataInfo : BaseAppDataInfo
    {
        public Boolean AutoPathlength { get; set; }
        public Boolean UseAnalyticalWavelength { get; set; }
        public double AnalyticalWavelength { get; set; }
        /// <summary>
        /// Neither list is created by this class, so both stay null until a caller assigns them.
        /// </summary>
        public List<Int32> UvViswavelength { get; set; }
        public List<Double> UvVisAbsorbance { get; set; }
    }
}
