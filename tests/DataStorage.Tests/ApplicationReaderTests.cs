/*
 * xUnit tests that feed hand-built measurement rows to MeasurementTableRowProcessor, one reader
 * per test, and check the fields of the info object each reader returns. Rows are made through the
 * Rows helpers from key and value pairs: the spectrum, a quant results tree, workflow arguments
 * and WIB analysis results. Most rows share the default spectrum. The asserts show that spectrum
 * holding 1.52 at 260 nm, 0.82 at 280 nm and 0.02 at 340 nm, so values expected at other
 * wavelengths follow linear interpolation between those points.
 */
using System;
using System.Collections.Generic;
using DataStorage.Schema;
using DataStorage.SharedObjects;
using DataStorage.SharedObjects_S;
using NDO.Resources;
using ServiceStack.Text;
using Xunit;

namespace DataStorage.Tests
{
    public class ApplicationReaderTests
    {
        /// <summary>
        /// JSV text for a dye's name and unit, stored as the dye1 and dye2 workflow arguments.
        /// </summary>
        private const string Dye1 = "{Name:Cy3,Unit:pmol/µL}";
        private const string Dye2 = "{Name:Cy5,Unit:pmol/µL}";

        [Fact]
        public void NucleicAcidRowIsReadEndToEnd()
        {
            // Holds four WIB results: CantCalculate, two warnings and Good. This lets the status
            // ranking, the component name mapping and the deconvolution reading all be checked on
            // one row.
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("Nucleic Acid", "1520.4", "Nucleic AcidFactor", "50", "A260", "30.41", "A280", "16.4", "260/280", "1.85", "260/230", "2.1"),
                "WorkflowArgs", Rows.Args("sampletype", "dsDNA"),
                "WibAnalysisResults_Purity_260_230", Rows.Wib("WarningBelowLimit"),
                "WibAnalysisResults_Purity_260_280", Rows.Wib("CantCalculate"),
                "WibAnalysisResults_Bubbles", Rows.Wib("WarningAboveLimit"),
                "WibAnalysisResults_Deconvolution", Rows.Wib("Good",
                    new Dictionary<string, object> { { "PureAvrConc", "1.5" }, { "PhenolConfidenceLevel", "High" }, { "ProteinConcentration", "0.3" } },
                    new Dictionary<string, object> { { "GuanadineITC_Spectrum", Rows.Spectrum("ITC") } }));

            NucleicAcidDataInfo info = MeasurementTableRowProcessor.GetNucleicAcidDataInfo(row);

            Assert.Equal(row.Id, info.DataBaseId);
            Assert.Equal("Sample 1", info.SampleName);
            // The expected text is built the same way, local time in the current culture, so the
            // assert holds in any time zone.
            Assert.Equal(Rows.Time.ToLocalTime().ToString(), info.SampleTime);
            Assert.Equal("NucleicAcid", info.ApplicationType);
            Assert.Equal("dsDNA", info.ApplicationSubType);
            Assert.Equal(1520.4, info.AvgConc);
            Assert.Equal(50, info.Factor);
            Assert.Equal(30.41, info.AvgA260);
            Assert.Equal(16.4, info.AvgA280);
            Assert.Equal(1.85, info.AvgA260280);
            Assert.Equal(2.1, info.AvgA260230);
            // These four asserts expect the baseline and path settings to be read from the default
            // spectrum's collect status. The blank test's cuvette device with a 10 mm path gives
            // the opposite UseCuvette.
            Assert.True(info.BaselineCorrection);
            Assert.Equal(340, info.BaselineWavelength);
            Assert.Equal(0.02, info.BaselineAbs);
            Assert.False(info.UseCuvette);
            Assert.Equal(1, info.CuvettePathlength);
            Assert.NotNull(info.DataVector);
            // 260/230 sets the status; the 260/280 result is lower and the bubbles result only ties.
            Assert.Equal("WarningBelowLimit", info.WibAnalysisStatus);
            // The stored keys map to fixed component names, for example Purity_260_230 to
            // A260A230. The expected list keeps the order in which the blob lists them.
            Assert.Equal(new[] { "A260A230", "A260A280", "Bubbles", "WibDeconvolutionResult" }, info.WibResultList.ConvertAll(result => result.ComponentName));
            Assert.Equal("Good", info.DeconvolutionStatus);
            // 75 matches the stored PureAvrConc of 1.5 times the row's factor of 50.
            Assert.Equal(75, info.DeconvolutionData.PureAvrConc);
            List<DeconImpurity> impurities = info.DeconvolutionData.Impurities;
            // The expected order is protein, phenol, GuanadineITC, which is not the order of the
            // stored keys. The indexes below rely on that order.
            Assert.Equal(new[] { NDOStrings.deconImpurityProtein, NDOStrings.deconImpurityPhenol, NDOStrings.deconImpurityGUITC },
                impurities.ConvertAll(impurity => impurity.ImpurityComponentName));
            Assert.Equal(0.3, impurities[0].ImpurityConcentration);
            Assert.Equal("High", impurities[1].ImpurityConfidenceLevel);
            Assert.Equal("ITC", impurities[2].ImpuritySpectrum.Title);
        }

        [Fact]
        public void BlankRowIsReadOnlyWhenAskedFor()
        {
            var row = Rows.Row("Blank",
                "IDataVector", Rows.Spectrum("Blank 1", "{ActualPathlength1:10,SamplingDeviceName:Cuvette 10 mm}"),
                "WibAnalysisResults_BadBlank", Rows.Wib("CantCalculate"),
                "WibAnalysisResults_Bubbles", Rows.Wib("WarningAboveLimit"));

            NucleicAcidDataInfo blank = MeasurementTableRowProcessor.GetNucleicAcidDataInfo(row, true);

            // The stored title Blank 1 is expected to be replaced by the blank string.
            Assert.Equal(NDOStrings.strBlank, blank.SampleName);
            Assert.False(blank.IsSample);
            Assert.Equal(row.Id, blank.DataBaseId);
            Assert.True(blank.UseCuvette);
            Assert.Equal(10, blank.CuvettePathlength);
            // Bubbles' WarningAboveLimit is expected to outrank BadBlank's CantCalculate.
            Assert.Equal("WarningAboveLimit", blank.WibAnalysisStatus);
            // The same row read without the blank flag is expected to carry no spectrum.
            Assert.Null(MeasurementTableRowProcessor.GetNucleicAcidDataInfo(row).DataVector);
        }

        [Fact]
        public void MicroArrayRowReadsDyesAndBackgroundCorrection()
        {
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("Nucleic Acid", "40.2", "Dye 1", "12.5", "Dye 1 Abs", "0.19", "Dye 2", "8.1", "Dye 2 Abs", "0.25"),
                "WorkflowArgs", Rows.Args("sampletype", "dsDNA", "dye1", Dye1, "dye2", Dye2,
                    "usebackgroundcorrection", "true", "backgroundcorrectionwl", "310"));

            MicroArrayDataInfo info = MeasurementTableRowProcessor.GetMicroArrayDataInfo(row);

            Assert.Equal("MicroArray", info.ApplicationType);
            Assert.Equal(40.2, info.AvgConc);
            // Dye names and units come from the dye1 and dye2 workflow arguments. Concentrations
            // and absorbances come from the quant entries Dye 1 and Dye 1 Abs.
            Assert.Equal(("Cy3", "pmol/µL", 12.5, 0.19), (info.Dye1Name, info.Dye1Units, info.Dye1Conc, info.Dye1Abs));
            Assert.Equal(("Cy5", "pmol/µL", 8.1, 0.25), (info.Dye2Name, info.Dye2Units, info.Dye2Conc, info.Dye2Abs));
            Assert.True(info.AnalysisCorrection);
            Assert.Equal(310, info.AnalysisCorrectionWavelength);
            // Halfway between 280 nm (0.82) and 340 nm (0.02).
            Assert.Equal(0.42, info.AnalysisCorrectionWavelengthAbs, 10);
        }

        [Fact]
        public void ProteinA280RowReadsConstantsAndDeconvolution()
        {
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("Protein A280", "1.23", "A280", "0.82", "A260", "0.5"),
                "WorkflowArgs", Rows.Args("sampletype", "OtherProteinEmw", "customproteinname", "Enzyme X",
                    "extcoef", "20", "mw", "66.4", "e1000", "0.66"),
                "WibAnalysisResults_Deconvolution", Rows.Wib("Good",
                    new Dictionary<string, object> { { "ProteinConcentration", "2.0" }, { "NucleicAcidConcentration", "0.1" } }));

            ProteinDataInfo info = MeasurementTableRowProcessor.GetProteinDataInfo(row);

            Assert.Equal("ProteinA280", info.ApplicationType);
            // With a customproteinname argument, ApplicationSubType is expected to show that name,
            // while ProteinSubType keeps the sampletype.
            Assert.Equal("Enzyme X", info.ApplicationSubType);
            Assert.Equal("OtherProteinEmw", info.ProteinSubType);
            Assert.Equal((20d, 66.4, 0.66), (info.ExtCoeff, info.MolWeight, info.ExtCoeff1000));
            Assert.Equal((1.23, 0.82, 0.5), (info.AvgConc, info.AvgA280, info.AvgA260));
            // Both protein deconvolution tests store 2.0 with extcoef 20 and expect 1.0. The test
            // below ties this scaling to the row's extcoef.
            Assert.Equal(1.0, info.DeconvolutionData.PureAvrConc);
            // Only NucleicAcidConcentration is stored besides the protein, so exactly one impurity
            // is expected.
            Assert.Equal(NDOStrings.deconImpurityNA, Assert.Single(info.DeconvolutionData.Impurities).ImpurityComponentName);
        }

        [Fact]
        public void ProteinA205RowReadsConcentrationAndStatus()
        {
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("Protein A205", "3.1", "A205", "0.95", "A280", "0.2"),
                "WorkflowArgs", Rows.Args("sampletype", "ProteinA205Method31", "extcoef", "31"),
                "WibAnalysisResults_Bubbles", Rows.Wib("WarningAboveLimit"),
                "WibAnalysisResults_BadBlank", Rows.Wib("CantCalculate"));

            ProteinA205DataInfo info = MeasurementTableRowProcessor.GetProteinA205DataInfo(row);

            Assert.Equal(("ProteinA205", "ProteinA205Method31"), (info.ApplicationType, info.ApplicationSubType));
            Assert.Equal((3.1, 0.95, 0.2, 31d), (info.AvgConc, info.AvgA205, info.AvgA280, info.ExtCoeff));
            // Both WIB results are kept in the list. As in the blank test, the warning is expected
            // to set the status over CantCalculate.
            Assert.Equal("WarningAboveLimit", info.WibAnalysisStatus);
            Assert.Equal(2, info.WibResultList.Count);
        }

        [Fact]
        public void ProteinsLabelsRowReadsProteinAndDyes()
        {
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("Proteins and Labels", "2.4", "A280", "0.82", "Dye 1", "3.3", "Dye 2 Abs", "0.07"),
                "WorkflowArgs", Rows.Args("sampletype", "Bsa", "extcoef", "6.67", "mw", "66.4", "e1000", "0.667",
                    "usebackgroundcorrection", "false", "backgroundcorrectionwl", "260", "useslopingdyecorrection", "true",
                    "dye1", Dye1, "dye2", Dye2));

            ProteinsLabelsDataInfo info = MeasurementTableRowProcessor.GetProteinsLabelsDataInfo(row);

            // Without customproteinname, both subtypes are expected to equal the sampletype.
            Assert.Equal(("ProteinsAndLabels", "Bsa", "Bsa"), (info.ApplicationType, info.ApplicationSubType, info.ProteinSubType));
            Assert.Equal((6.67, 66.4, 0.667), (info.ExtCoeff, info.MolWeight, info.ExtCoeff1000));
            Assert.Equal((2.4, 0.82, 3.3, 0.07), (info.AvgConc, info.AvgA280, info.Dye1Conc, info.Dye2Abs));
            Assert.Equal(("Cy3", "Cy5"), (info.Dye1Name, info.Dye2Name));
            Assert.True(info.SlopingDyeCorrection);
            // Expected to follow usebackgroundcorrection, here false.
            Assert.False(info.AnalysisCorrection);
            // The absorbance is read at a positive wavelength even with the correction off.
            Assert.Equal(1.52, info.AnalysisCorrectionWavelengthAbs);
        }

        [Fact]
        public void ProteinsLabelsDeconvolutionUsesTheRowsExtinctionCoefficient()
        {
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("Proteins and Labels", "2.4"),
                "WorkflowArgs", Rows.Args("sampletype", "Bsa", "extcoef", "20", "mw", "66.4", "e1000", "0.667",
                    "usebackgroundcorrection", "false", "backgroundcorrectionwl", "0", "useslopingdyecorrection", "false"),
                "WibAnalysisResults_Deconvolution", Rows.Wib("Good", new Dictionary<string, object> { { "ProteinConcentration", "2.0" } }));

            ProteinsLabelsDataInfo info = MeasurementTableRowProcessor.GetProteinsLabelsDataInfo(row);

            Assert.Equal(1.0, info.DeconvolutionData.PureAvrConc);
            Assert.Equal(20, info.ExtCoeff);
        }

        [Fact]
        public void CellCultureRowReadsA600AndCursor()
        {
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("A600", "0.75", "PosCursor", "600", "ACursor", "0.74", "CellCount", "6E+08"),
                "WorkflowArgs", Rows.Args("cursorhorizontal", "600", "od600Factor", "8E+08", "applicationtype", "Od600"));

            CellCultureDataInfo info = MeasurementTableRowProcessor.GetCellCultureDataInfo(row);

            Assert.Equal("Od600", info.ApplicationType);
            // 6E+08 and 8E+08 are exponent notation, expected to read as 6e8 cells and a factor of
            // 8e8.
            Assert.Equal((0.75, 600d, 0.74, 6e8, 8e8), (info.Abs600, info.Nm, info.AbsAtNm, info.NumberCellsML, info.A600Factor));
        }

        [Fact]
        public void UvVisRowReadsOneAbsorbancePerWavelengthInOrder()
        {
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "WorkflowArgs", Rows.Args("uvvislist", "[340,260,300]", "applicationtype", "UvVis", "usebaselinecorrection", "true"),
                "LongestPedestalPathlength", "1");

            UvVisDataInfo info = MeasurementTableRowProcessor.GetUvVisDataInfo(row);

            // The wavelengths keep the order of the uvvislist argument and are not sorted.
            Assert.Equal(new[] { 340, 260, 300 }, info.UvViswavelength);
            Assert.Equal(3, info.UvVisAbsorbance.Count);
            Assert.Equal(0.02, info.UvVisAbsorbance[0]);
            Assert.Equal(1.52, info.UvVisAbsorbance[1]);
            // 300 nm lies 20 of the 60 nm from 280 to 340, so 0.82 + (0.02 - 0.82) / 3 ≈ 0.5533.
            // Ten decimal places absorb rounding in doubles.
            Assert.Equal(0.82 - 0.8 / 3, info.UvVisAbsorbance[2], 10);
            // Read from the row's own LongestPedestalPathlength blob entry, not from WorkflowArgs.
            Assert.Equal(1, info.PedestalPathLength);
            Assert.True(info.BaselineCorrection);
            // NaN even with the correction on. This differs from the nucleic acid test, where the
            // same spectrum gives 340.
            Assert.True(double.IsNaN(info.BaselineWavelength));
            Assert.Equal("UvVis", info.ApplicationType);
        }

        [Fact]
        public void ColorimetricSampleAndStandardRows()
        {
            var sample = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("ProteinBCA", "Out of range", "A562", "0.41", "ProteinBradford", "5", "A595", "0.9"),
                "WorkflowArgs", Rows.Args("sampletype", "ProteinBCA", "isstandard", "false"));
            Guid groupId = Guid.NewGuid();
            var standard = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum("Standard 1"),
                "WorkflowArgs", Rows.Args("sampletype", "ProteinBCA", "isstandard", "true", "concentration", "2",
                    "currentloadreplicateindex", "1", "numreplicates", "3", "replicategroupid", groupId.ToString(), "proteinwave", "562"));

            ColorimetricDataInfo sampleInfo = MeasurementTableRowProcessor.GetColorimetricDataInfo(sample);
            ColorimetricDataInfo standardInfo = MeasurementTableRowProcessor.GetColorimetricDataInfo(standard);

            Assert.Equal(("Colorimetrics", "ProteinBCA"), (sampleInfo.ApplicationType, sampleInfo.ApplicationSubType));
            // The non-numeric quant value Out of range is expected to become NaN, not an error.
            Assert.True(double.IsNaN(sampleInfo.Concentration));
            // For ProteinBCA, A562 is expected to give the absorbance. A595 is ignored.
            Assert.Equal(0.41, sampleInfo.AvgAbs);
            Assert.False(sampleInfo.IsStandard);
            Assert.True(standardInfo.IsStandard);
            Assert.Equal(standard.ExperimentId, standardInfo.ExperimentID);
            // The replicate group id is expected to parse back from its text form into the same
            // Guid.
            Assert.Equal((2d, 1, 3, groupId), (standardInfo.Concentration, standardInfo.ReplicateIndex, standardInfo.NumReplicate, standardInfo.ReplicateGroupId));
            Assert.Equal(0.4, standardInfo.AvgAbs);
        }

        [Fact]
        public void CustomMethodRowReadsResultFormulasAndCorrections()
        {
            // Two top-level branches. The first holds the named result Conc and a text value, and
            // the second holds Ratio, which matches the formula name below.
            string quant = "{SubComponents:[{SubComponents:[{Params:[{Name:Conc,Value:5.5}]},{Params:[{Name:Note,Value:ok}]}]},"
                + "{SubComponents:[{Params:[{Name:Ratio,Value:1.85}]}]}]}";
            List<EquationInfo> formulas = new List<EquationInfo> { new EquationInfo { EquationName = "Ratio", Equation = "A260/A280" } };
            var single = new CustomMethodParametersInfo { ResultName = "Conc", FormulaList = formulas,
                AnalysisCorrection = AnalysisCorrectionEnum.SinglePoint, AnalysisCorrectionWavelengthSingle = 310 };
            var sloping = new CustomMethodParametersInfo { ResultName = "Conc",
                AnalysisCorrection = AnalysisCorrectionEnum.SlopingBaseline, AnalysisCorrectionWavelengthOne = 260, AnalysisCorrectionWavelengthTwo = 340 };

            CustomMethodDataInfo singleInfo = MeasurementTableRowProcessor.GetCustomMethodDataInfo(CustomRow(single, quant));
            CustomMethodDataInfo slopingInfo = MeasurementTableRowProcessor.GetCustomMethodDataInfo(CustomRow(sloping, quant));

            Assert.Equal(("Customs", "Custom A"), (singleInfo.ApplicationType, singleInfo.ApplicationSubType));
            Assert.Equal("Conc", singleInfo.MethodParametersInfo.ResultName);
            // Found by the parameters' ResultName, Conc.
            Assert.Equal(5.5, singleInfo.ResultValue);
            // One value for each formula in FormulaList, matched by name, so Ratio gives 1.85.
            // With no formulas, as in the sloping case, the list is empty.
            Assert.Equal(new[] { 1.85 }, singleInfo.ResultsFormulaList);
            // 310 nm is halfway from 280 (0.82) to 340 (0.02), so 0.82 + 0.5 × (0.02 - 0.82) =
            // 0.42.
            Assert.Equal(0.42, singleInfo.AnalysisCorrectionSingleAbs, 10);
            Assert.Equal(0.02, singleInfo.BaselineCorrectionAbs);
            Assert.Empty(slopingInfo.ResultsFormulaList);
            // The sloping correction reads the spectrum at its two wavelengths, 260 nm and 340 nm.
            Assert.Equal((1.52, 0.02), (slopingInfo.AnalysisCorrectionSloppingStartAbs, slopingInfo.AnalysisCorrectionSloppingEndAbs));
        }

        /// <summary>
        /// MethodParams is JSON whose CustomMethod_Params entry holds the parameters as JSV text,
        /// so the reader needs both serializers in that nesting.
        /// </summary>
        private static MeasurementTableRow CustomRow(CustomMethodParametersInfo parameters, string quant)
        {
            string methodParams = JsonSerializer.SerializeToString(new Dictionary<string, string>
            {
                { "CustomMethod_Params", TypeSerializer.SerializeToString(parameters) }
            });
            return Rows.Row("Sample", "IDataVector", Rows.Spectrum(), "quant", quant,
                "WorkflowArgs", Rows.Args("sampletype", "Custom A", "MethodParams", methodParams));
        }

        [Fact]
        public void ChemometricRowGivesOneResultPerComponentInOrder()
        {
            var parameters = new ChemometricMethodParametersInfo
            {
                QuantComponentList = new List<ComponentInfo>
                {
                    new ComponentInfo { ComponentName = "Protein" }, new ComponentInfo { ComponentName = "DNA" }, new ComponentInfo { ComponentName = "Salt" }
                }
            };
            string methodParams = JsonSerializer.SerializeToString(new Dictionary<string, string>
            {
                { "ChemometricMethod_Params", TypeSerializer.SerializeToString(parameters) }
            });
            var row = Rows.Row("Sample", "IDataVector", Rows.Spectrum(), "quant", Rows.Quant("DNA", "12", "Protein", "3.5"),
                "WorkflowArgs", Rows.Args("sampletype", "Mix", "MethodParams", methodParams));

            ChemometricMethodDataInfo info = MeasurementTableRowProcessor.GetChemometricMethodDataInfo(row);

            Assert.Equal("Chemometrics", info.ApplicationType);
            // Results follow QuantComponentList order, not quant order. Salt has no quant value,
            // so it gets -1.
            Assert.Equal(new[] { ("Protein", 3.5), ("DNA", 12d), ("Salt", -1d) },
                info.QuantComponentResultsList.ConvertAll(component => (component.ComponentName, component.Result)));
            // AddResult on an existing name is expected to replace that component's result in
            // place, not append one.
            info.AddResult("DNA", 20);
            Assert.Equal(3, info.QuantComponentResultsList.Count);
            Assert.Equal(20, info.QuantComponentResultsList[1].Result);

            var withoutParameters = Rows.Row("Sample", "IDataVector", Rows.Spectrum(), "quant", Rows.Quant("DNA", "12"),
                "WorkflowArgs", Rows.Args("sampletype", "Mix"));
            // Without MethodParams, the list is expected to be null rather than empty.
            Assert.Null(MeasurementTableRowProcessor.GetChemometricMethodDataInfo(withoutParameters).QuantComponentResultsList);
        }

        /// <summary>
        /// The same 90 second elapsed time is expected as 90 in seconds and as 1.5 in minutes.
        /// </summary>
        [Theory]
        [InlineData(TimeUnitsEnum.Seconds, 90)]
        [InlineData(TimeUnitsEnum.Minutes, 1.5)]
        public void KineticsRowReadsStageTimeAndAbsorbances(TimeUnitsEnum timeUnits, double expectedTime)
        {
            var settings = new KineticsMethodParametersInfo { TimeUnits = timeUnits, WavelengthsToMonitor = new List<double> { 260, 310 } };
            // The kinetics quant is a flat JSV dictionary, with the TimeSpan itself serialized as
            // JSV inside it, not a results tree.
            string quant = TypeSerializer.SerializeToString(new Dictionary<string, string>
            {
                { "StageNumber", "2" }, { "TotalElapsedTime", TypeSerializer.SerializeToString(TimeSpan.FromSeconds(90)) }
            });
            var row = Rows.Row("Sample", "IDataVector", Rows.Spectrum(), "quant", quant,
                "WorkflowArgs", Rows.Args("pathlength", "0.5", "settings", TypeSerializer.SerializeToString(settings)));

            KineticsMethodDataInfo info = MeasurementTableRowProcessor.GetKineticsMethodDataInfo(row);

            Assert.Equal(2, info.StageNumber);
            Assert.Equal(expectedTime, info.VectorTime, 10);
            Assert.Equal(2, info.WavelengthAbsorbanceList.Count);
            // One absorbance per monitored wavelength: 260 nm gives 1.52, and 310 nm interpolates
            // to 0.42.
            Assert.Equal(1.52, info.WavelengthAbsorbanceList[0]);
            Assert.Equal(0.42, info.WavelengthAbsorbanceList[1], 10);
            Assert.Equal(0.5, info.CuvettePathlength);
            // The pathlength argument of 0.5 is expected to give a cuvette reading.
            Assert.True(info.UseCuvette);
            Assert.Equal(("Kinetics", "BasicKinetics"), (info.ApplicationType, info.ApplicationSubType));
        }
    }
}
