/*
 * Pins down the rules behind MeasurementTableRowProcessor's application readers: how WIB status
 * strings rank, how several WIB results combine into one status, what cuvette and heater settings
 * default to, and when a row yields no data vector. Rows come from the Rows helper, so each value
 * reaches the processor as serialized text in the blob.
 */
using System;
using DataStorage.SharedObjects;
using Xunit;

namespace DataStorage.Tests
{
    /// <summary>
    /// The rules the application readers rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void WibStatusLevelsOrderTheStatuses()
        {
            // Good and Unknown share level 0, CantCalculate is 1, and both warnings are 2.
            Assert.Equal(0, MeasurementTableRowProcessor.WibStatusStringToStatusLevel("Good"));
            Assert.Equal(0, MeasurementTableRowProcessor.WibStatusStringToStatusLevel("Unknown"));
            Assert.Equal(1, MeasurementTableRowProcessor.WibStatusStringToStatusLevel("CantCalculate"));
            Assert.Equal(2, MeasurementTableRowProcessor.WibStatusStringToStatusLevel("WarningAboveLimit"));
            Assert.Equal(2, MeasurementTableRowProcessor.WibStatusStringToStatusLevel("WarningBelowLimit"));
            // Matching is case-sensitive: a lowercase warning, like null, falls to level 0.
            Assert.Equal(0, MeasurementTableRowProcessor.WibStatusStringToStatusLevel("warningabovelimit"));
            Assert.Equal(0, MeasurementTableRowProcessor.WibStatusStringToStatusLevel(null));
        }

        [Fact]
        public void LaterWibResultsOnlyRaiseTheStatus()
        {
            // The purity and bad-blank results feed one combined status, while the deconvolution
            // result is reported on its own.
            var row = Rows.Row("Sample", "IDataVector", Rows.Spectrum(), "quant", Rows.Quant("A260", "1"),
                "WibAnalysisResults_Purity_260_230", Rows.Wib("Good"),
                "WibAnalysisResults_Purity_260_280", Rows.Wib("CantCalculate"),
                "WibAnalysisResults_BadBlank", Rows.Wib("Good"),
                "WibAnalysisResults_Deconvolution", Rows.Wib("WarningAboveLimit"));

            NucleicAcidDataInfo info = MeasurementTableRowProcessor.GetNucleicAcidDataInfo(row);

            // The results arrive as Good (0), CantCalculate (1), Good (0). The later Good does not
            // lower the level, so CantCalculate stays.
            Assert.Equal("CantCalculate", info.WibAnalysisStatus);
            Assert.Equal("WarningAboveLimit", info.DeconvolutionStatus);
        }

        [Fact]
        public void CuvetteSettingsDefaultOrComeFromTheRow()
        {
            // With collectStatus null, the spectrum has no sampling device or pathlength, and the
            // blob has no stir or heater keys.
            var plain = Rows.Row("Sample", "IDataVector", Rows.Spectrum(collectStatus: null), "quant", Rows.Quant("A260", "1"));
            var stored = Rows.Row("Sample", "IDataVector", Rows.Spectrum("Sample 1", "{ActualPathlength1:10,SamplingDeviceName:Cuvette}"),
                "quant", Rows.Quant("A260", "1"),
                "stirspeed", "300", "heatertemp", "36.5", "heatertarget", "40", "heateron", "True");

            NucleicAcidDataInfo plainInfo = MeasurementTableRowProcessor.GetNucleicAcidDataInfo(plain);
            NucleicAcidDataInfo storedInfo = MeasurementTableRowProcessor.GetNucleicAcidDataInfo(stored);

            // The defaults are no cuvette, pathlength 0, stir speed 0, heater temperature and
            // target 37, and heater off.
            Assert.Equal((false, 0d, 0, 37d, 37d, false),
                (plainInfo.UseCuvette, plainInfo.CuvettePathlength, plainInfo.StirSpeed, plainInfo.HeaterTemp, plainInfo.HeaterTarget, plainInfo.HeaterOn));
            // Without a collect status there is no baseline.
            Assert.False(plainInfo.BaselineCorrection);
            // Blob strings are parsed into numbers and a bool, with "True" giving true. The
            // Cuvette device name with ActualPathlength1 10 gives UseCuvette true and pathlength
            // 10.
            Assert.Equal((true, 10d, 300, 36.5, 40d, true),
                (storedInfo.UseCuvette, storedInfo.CuvettePathlength, storedInfo.StirSpeed, storedInfo.HeaterTemp, storedInfo.HeaterTarget, storedInfo.HeaterOn));
        }

        [Fact]
        public void RowsWithoutMeasurementDataGiveAnEmptyInfo()
        {
            var noBlank = Rows.Row("Sample", "IDataVector", Rows.Spectrum(), "quant", Rows.Quant("A260", "1"));
            // The builder sets a random BlankId, so the empty id is set here to model a row with
            // no blank.
            noBlank.BlankId = Guid.Empty;
            var noQuant = Rows.Row("Sample", "IDataVector", Rows.Spectrum(), "WorkflowArgs", Rows.Args("applicationtype", "UvVis"));
            var noVector = Rows.Row("Sample", "quant", Rows.Quant("A260", "1"));

            // Each reader still returns an info object, not null, with DataVector null when the
            // blank, the quant results or the IDataVector entry is missing.
            Assert.Null(MeasurementTableRowProcessor.GetNucleicAcidDataInfo(noBlank).DataVector);
            Assert.Null(MeasurementTableRowProcessor.GetProteinDataInfo(noQuant).DataVector);
            Assert.Null(MeasurementTableRowProcessor.GetCellCultureDataInfo(noVector).DataVector);
            // UV-Vis, colorimetric, custom, chemometric and kinetics rows need no quant results.
            Assert.NotNull(MeasurementTableRowProcessor.GetUvVisDataInfo(noQuant).DataVector);
        }
    }
}
