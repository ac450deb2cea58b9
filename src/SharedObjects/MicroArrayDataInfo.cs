/*
 * Holds microarray settings and results on top of the inherited nucleic-acid fields: an analysis
 * correction flag with its wavelength and absorbance, and name, absorbance, concentration and
 * units for each of two dyes.
 */
using System;

namespace DataStorage.SharedObjects
{
    public class MicroArrayDataInfo : NucleicAcidDataInfo
    {
        public Boolean AnalysisCorrection { get; set; }
        public double AnalysisCorrectionWavelength { get; set; }
        public double AnalysisCorrectionWavelengthAbs { get; set; }
        public String Dye1Name { get; set; }
        public double Dye1Abs { get; set; }
        public double Dye1Conc { get; set; }
        public String Dye1Units { get; set; }
        public String Dye2Name { get; set; }
        public double Dye2Abs { get; set; }
        public double Dye2Conc { get; set; }
        public String Dye2Units { get; set; }
    }
}
