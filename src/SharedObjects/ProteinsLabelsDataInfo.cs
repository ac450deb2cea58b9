/*
 * Has the same correction and two-dye fields as MicroArrayDataInfo, with an added sloping dye
 * correction flag, but builds on the protein record rather than the nucleic-acid one.
 */
using System;

namespace DataStorage.SharedObjects
{
    public class ProteinsLabelsDataInfo : ProteinDataInfo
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
        public Boolean SlopingDyeCorrection { get; set; }
    }
}
