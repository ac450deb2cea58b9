using System.Collections.Generic;
using DataStorage.SharedObjects;
using Xunit;

namespace DataStorage.Tests
{
    public class ApplicationReaderTests
    {
        [Fact]
        public void NucleicAcidRowIsReadEndToEnd()
        {
            var row = Rows.Row("Sample",
                "IDataVector", Rows.Spectrum(),
                "quant", Rows.Quant("Nucleic Acid", "1520.4", "Nucleic AcidFactor", "50", "A260", "30.41", "A280", "16.4", "260/280", "1.85", "260/230", "2.1"),
                "WorkflowArgs", Rows.Args("sampletype", "dsDNA"));

            NucleicAcidDataInfo info = MeasurementTableRowProcessor.GetNucleicAcidDataInfo(row);

            Assert.Equal(row.Id, info.DataBaseId);
            Assert.Equal("Sample 1", info.SampleName);
            Assert.Equal(Rows.Time.ToLocalTime().ToString(), info.SampleTime);
            Assert.Equal("NucleicAcid", info.ApplicationType);
            Assert.Equal("dsDNA", info.ApplicationSubType);
            Assert.Equal(1520.4, info.AvgConc);
            Assert.Equal(50, info.Factor);
            Assert.Equal(30.41, info.AvgA260);
            Assert.Equal(16.4, info.AvgA280);
            Assert.Equal(1.85, info.AvgA260280);
            Assert.Equal(2.1, info.AvgA260230);
            Assert.True(info.BaselineCorrection);
            Assert.Equal(340, info.BaselineWavelength);
            Assert.Equal(0.02, info.BaselineAbs);
            Assert.False(info.UseCuvette);
            Assert.Equal(1, info.CuvettePathlength);
            Assert.NotNull(info.DataVector);
        }
    }
}
