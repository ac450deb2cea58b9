/*
 * Holds a user-defined method: measurement range, analysis wavelength, result name and units,
 * analysis and baseline correction, pathlength, factor and coefficient settings, formulas and
 * standard curve terms. There is no constructor, so FormulaList, StandardList and AnalysisEquation
 * start null and each enum property starts at its zero value. The enum types come from the
 * SharedObjects_S namespace.
 */
using System;
using System.Collections.Generic;
using DataStorage.SharedObjects_S;

namespace DataStorage.SharedObjects
{
    public class CustomMethodParametersInfo
    {
        public bool IsValid { get; set; }
        public Guid MethodGroupDataId { get; set; }
        public string MethodName { get; set; }
        public string MethodDescription { get; set; }

        // Range
        public MeasurementRangeEnum MeasurementRange { get; set; }
        public double MeasurementStartWavelength { get; set; }
        public double MeasurementEndWavelength { get; set; }

        // Custom Ipurity Method Calculation
        public double AnalysisWavelength { get; set; }

        // Result
        public string ResultName { get; set; }
        public CustomMethodUnitsEnum ResultUnits { get; set; }

        // Analysis Correction
        public AnalysisCorrectionEnum AnalysisCorrection { get; set; }
        /// <summary>
        /// The single wavelength and the One and Two pair are separate fields, so both sets can be
        /// stored whichever correction is chosen.
        /// </summary>
        public double AnalysisCorrectionWavelengthSingle { get; set; }
        public double AnalysisCorrectionWavelengthOne { get; set; }
        public double AnalysisCorrectionWavelengthTwo { get; set; }

        // BaseLine Correction
        public bool BaselineCorrection { get; set; }
        public double BaselineWavelength { get; set; }

        // Parameter
        public bool AutoPathlength { get; set; }
        public bool AnalyticalWavelengthChecked { get; set; }
        public double AnalyticalWavelength { get; set; }
        /// <summary>
        /// Each factor and coefficient keeps its own units field, so changing one value's units
        /// does not change another's.
        /// </summary>
        public bool UseExtCoeff { get; set; }
        public double UserFactor { get; set; }
        public CustomMethodUnitsEnum UserFactorUnits { get; set; }
        public double ExtCoeff { get; set; }
        public CustomMethodUnitsEnum ExtCoeffUnits { get; set; }
        public double MolecularWeight { get; set; }
        public MoleWeightUnitsEnum MolecularWeightUnits { get; set; }

        // Formulas
        public List<EquationInfo> FormulaList { get; set; }

        // Method Terms
        public bool IsStandardCurveMethod { get; set; }
        public CurveTypeEnum CurveType { get; set; }
        public List<StandardInfo> StandardList { get; set; }
        /// <summary>
        /// Held apart from FormulaList as a single equation rather than a list entry.
        /// </summary>
        public EquationInfo AnalysisEquation { get; set; }
        public bool AnalysisWavelengthSelected { get; set; }
    }

    /// <summary>
    /// One standard for a standard curve method, pairing an identifier with its concentration.
    /// </summary>
    public class StandardInfo
    {
        public string StandardId { get; set; }

        /// <summary>
        /// Unlike the doubles elsewhere this is a float, so concentrations are held at single
        /// precision.
        /// </summary>
        public float StandardConcentration { get; set; }
    }
}
