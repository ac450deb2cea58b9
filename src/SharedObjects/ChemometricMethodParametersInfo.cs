/*
 * Holds the settings of a chemometric quantitation method and defines ComponentInfo, the entry
 * type used both for a method's component list and for per-sample results in
 * ChemometricMethodDataInfo. Only the measurement range gets a default.
 */
using System;
using System.Collections.Generic;

namespace DataStorage.SharedObjects
{
    public class ChemometricMethodParametersInfo
    {
        /// <summary>
        /// The range starts at 220 to 350; IsValid starts false and QuantComponentList starts null.
        /// </summary>
        public ChemometricMethodParametersInfo()
        {
            MeasurementStartWavelength = 220;
            MeasurementEndWavelength = 350;
        }

        public bool IsValid { get; set; }
        public Guid MethodGroupDataId { get; set; }
        public string MethodName { get; set; }
        public string MethodDescription { get; set; }
        public double MeasurementStartWavelength { get; set; }
        public double MeasurementEndWavelength { get; set; }
        public bool AutoPathlength { get; set; }
        public bool AnalyticalWavelengthChecked { get; set; }
        public double AnalyticalWavelength { get; set; }
        public string QuantFileFullPath { get; set; }
        public string QuantFileName { get; set; }
        public string QuantMethodDetails { get; set; }
        public List<ComponentInfo> QuantComponentList { get; set; }
    }

    /// <summary>
    /// AddResult in ChemometricMethodDataInfo finds entries by ComponentName and writes only
    /// Result, leaving display name, decimals and units untouched.
    /// </summary>
    public class ComponentInfo
    {
        public bool SelectedForLcDisplay { get; set; }
        public string ComponentName { get; set; }
        public string ComponentDisplayName { get; set; }
        public double Result { get; set; }
        public int DecimalPoints { get; set; }
        public string Units { get; set; }
    }
}
