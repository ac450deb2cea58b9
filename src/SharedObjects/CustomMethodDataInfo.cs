/*
 * Extends the shared sample record with a custom method's parameters, the final result, the
 * absorbances read at the analysis, baseline and correction points, a list of formula results and
 * standard grouping fields.
 */
using System.Collections.Generic;

namespace DataStorage.SharedObjects
{
    public class CustomMethodDataInfo : BaseAppDataInfo
    {
        public CustomMethodParametersInfo MethodParametersInfo { get; set; }
        public double ResultValue { get; set; }
        public double AnalysisWavelengthAbs { get; set; }
        public double BaselineCorrectionAbs { get; set; }
        public double AnalysisCorrectionSingleAbs { get; set; }
        public double AnalysisCorrectionSloppingStartAbs { get; set; }
        public double AnalysisCorrectionSloppingEndAbs { get; set; }
        public List<double> ResultsFormulaList { get; set; }
        public bool IsStandard { get; set; }
        public System.Guid ReplicateGroupId { get; set; }
    }
}
