/*
 * Extends the shared sample record for one kinetics reading with its method parameters, stage
 * number, vector name and time, and lists of absorbance and change in absorbance per wavelength.
 * Those lists are not created here, so they start null.
 */
using System.Collections.Generic;
using DataStorage.SharedObjects;

namespace DataStorage.SharedObjects_S
{
    public class KineticsMethodDataInfo : BaseAppDataInfo
    {
        public KineticsMethodParametersInfo MethodParametersInfo { get; set; }
        public int StageNumber { get; set; }
        public string VectorName { get; set; }
        public double VectorTime { get; set; }
        public List<double> WavelengthAbsorbanceList { get; set; }
        public List<double> WavelengthDeltaAbsorbanceList { get; set; }
    }
}
