/*
 * Checks how MeasurementTableRowProcessor turns diagnostic measurements into display info. It
 * covers intensity-check result text, intensity-check and performance-verification spectrum rows,
 * the per-level performance-verification result table, and pedestal image results. Rows come from
 * the Rows helper, which stores each value as serialized text in the row's Blob, so every test
 * exercises the parsing as well as the mapping to NDOStrings resources. Expected messages are
 * compared against the resource properties rather than literal text.
 */
using System;
using System.Collections.Generic;
using DataStorage.SharedObjects;
using NDO.Resources;
using ServiceStack.Text;
using Xunit;

namespace DataStorage.Tests
{
    public class DiagnosticsTests
    {
        [Fact]
        public void IntensityCheckResultsAreReadFromText()
        {
            // The input is one brace-delimited key:value text. The two xe- entries show that the
            // value after the colon, not the wavelength in the key, becomes ValWave1 and ValWave5.
            IntensityCheckResultsInfo info = MeasurementTableRowProcessor.GetIntensityCheckResultsInfo(
                "{serialnumber:AZ123,usecuvette:true,UVStatus:pass,VisStatus:fail,BiasStatus:pass,IntegrationTimeUV:12,"
                + "Bias:0.5,WLShift:-0.1,maxoffset:2.5,xe-260.70:260.71,xe-823.16:823.2}");

            // IntegrationTimeUV stays the raw text "12" in StrUvTime, while the usecuvette text
            // "true" becomes a bool.
            Assert.Equal(("AZ123", true, "pass", "fail", "12"), (info.SerialNumber, info.UseCuvette, info.UvStatus, info.VisStatus, info.StrUvTime));
            Assert.Equal((0.5, -0.1, 2.5, 260.71, 823.2), (info.ValBias, info.ValShift, info.ValOffset, info.ValWave1, info.ValWave5));
            // No key in the text feeds ValWave2, so it keeps its default of zero instead of
            // failing the parse.
            Assert.Equal(0, info.ValWave2);
            // Empty input yields null rather than an object with default fields.
            Assert.Null(MeasurementTableRowProcessor.GetIntensityCheckResultsInfo(""));
        }

        /// <summary>
        /// The spectrum title picks the channel. All three status fields carry the same value, so
        /// each case's status is what its channel reports.
        /// </summary>
        [Theory]
        [InlineData("UV", "cuvette", "fail")]
        [InlineData("UV", "pedestal", "fail")]
        [InlineData("Vis", "pedestal", "pass")]
        [InlineData("Vis", "cuvette", "fail")]
        [InlineData("Bias", "cuvette", "fail")]
        [InlineData("Bias", "pedestal", "pass")]
        public void IntensityCheckSpectraGiveTheirChannelsMessage(string title, string beamPath, string status)
        {
            var row = Rows.Row("Sample", "IDataVector", Rows.Spectrum(title),
                "DiagnosticsPassFailStatus", "{UVStatus:" + status + ",VisStatus:" + status + ",BiasStatus:" + status + "}",
                "WorkflowArgs", Rows.Args("beampath", beamPath));
            // A UV or Vis failure tells the user to clean whichever surface the beampath workflow
            // argument names. In every case here, a Bias failure ignores the beam path and gives
            // strInstrumentInCold.
            string cleanMessage = beamPath == "cuvette" ? NDOStrings.strNeedToCleanCuvette : NDOStrings.strNeedToCleanPedestal;
            // Indexing by title makes an unexpected title throw KeyNotFoundException and fail the
            // case.
            var expected = new Dictionary<string, (string Name, string Ok, string Failed)>
            {
                { "UV", (NDOStrings.strUV, NDOStrings.strUvDataOK, cleanMessage) },
                { "Vis", (NDOStrings.strVis, NDOStrings.strVisDataOK, cleanMessage) },
                { "Bias", (NDOStrings.strBias, NDOStrings.strBiasDataOK, NDOStrings.strInstrumentInCold) }
            }[title];

            IntensityCheckSpectraDataInfo info = MeasurementTableRowProcessor.GetIntensityCheckSpectraDataInfo(row);

            Assert.Equal(expected.Name, info.SampleName);
            Assert.Equal(status, info.PassFailStatus);
            // Status "fail" maps to strFail and "pass" to strPass, while PassFailStatus keeps the
            // raw text.
            Assert.Equal(status == "fail" ? NDOStrings.strFail : NDOStrings.strPass, info.PassFailDisplayStatus);
            Assert.Equal(status == "fail" ? expected.Failed : expected.Ok, info.PassFailMessage);
            Assert.Equal("DiagnosticsIntensityCheck", info.ApplicationSubType);
        }

        /// <summary>
        /// narrowfailure counts as a warning with its own message, while wide and gross failures
        /// share the fail display and message. Resource names are passed as strings because
        /// attribute arguments must be constants, then resolved through ResourceManager.
        /// </summary>
        [Theory]
        [InlineData("narrowfailure", "strWarning", "strPvNarrowPassMessage")]
        [InlineData("widefailure", "strFail", "strPvFailMessage")]
        [InlineData("grossfailure", "strFail", "strPvFailMessage")]
        [InlineData("pass", "strPass", "strPvPassMessage")]
        public void PerformanceVerificationSpectraGiveTheStatesMessage(string state, string displayName, string messageName)
        {
            // A fresh id per run proves the value comes from the replicategroupid argument.
            Guid replicateId = Guid.NewGuid();
            var row = Rows.Row("Sample", "IDataVector", Rows.Spectrum("PV"),
                "DiagnosticsPassFailStatus", "{PVState:" + state + "}",
                "WorkflowArgs", Rows.Args("replicategroupid", replicateId.ToString(), "samplename", "Level 1000"));

            PvSpectraDataInfo info = MeasurementTableRowProcessor.GetPvSpectraDataInfo(row);
            PvSpectraDataInfo plain = MeasurementTableRowProcessor.GetPvSpectraDataInfoWithoutMessage(row);

            // Both DataBaseId and ReplicateId come from replicategroupid, and SampleName comes
            // from the samplename argument rather than the spectrum title.
            Assert.Equal((replicateId, replicateId, "Level 1000", state), (info.DataBaseId, info.ReplicateId, info.SampleName, info.PassFailStatus));
            Assert.Equal(NDOStrings.ResourceManager.GetString(displayName), info.PassFailDisplayStatus);
            Assert.Equal(NDOStrings.ResourceManager.GetString(messageName), info.PassFailMessage);
            // The row's one spectrum becomes one data info entry carrying the spectrum's title.
            Assert.Equal("PV", Assert.Single(info.DataInfoList).Title);
            // The without-message variant keeps the raw state but leaves display status and
            // message null, and it still collects the spectrum.
            Assert.Equal((state, (string)null, (string)null), (plain.PassFailStatus, plain.PassFailDisplayStatus, plain.PassFailMessage));
            Assert.Single(plain.DataInfoList);
        }

        [Fact]
        public void PerformanceVerificationBlankRowIsNullUnlessAskedFor()
        {
            // Measurement type Blank is what marks this row as a blank.
            var blank = Rows.Row("Blank", "IDataVector", Rows.Spectrum());

            Assert.Null(MeasurementTableRowProcessor.GetPvSpectraDataInfo(blank));
            Assert.Null(MeasurementTableRowProcessor.GetPvSpectraDataInfoWithoutMessage(blank));
            // Passing true builds info for the blank and names it with strBlank instead of
            // returning null.
            Assert.Equal(NDOStrings.strBlank, MeasurementTableRowProcessor.GetPvSpectraDataInfo(blank, true).SampleName);
        }

        /// <summary>
        /// Top-level keys hold the count and state, plus one nested serialized dictionary per
        /// level. Every level has the same readings except IntergrationMS, which is set to the
        /// level text so the integration row shows the column order.
        /// </summary>
        private static string PvResults()
        {
            Dictionary<string, string> results = new Dictionary<string, string> { { "NumberOfMeasurements", "3" }, { "PVState", "narrowfailure" } };
            foreach (string level in new[] { "1000", "200", "100", "50", "30" })
            {
                results[level] = TypeSerializer.SerializeToString(new Dictionary<string, string>
                {
                    { "TargetAbsorbance", "1.0000049" }, { "CurrentAbsorbance", "0.987654" }, { "AverageAbsorbance", "0.98766" },
                    { "PercentError", "1.23456" }, { "StandardDeviation", "0.000449" }, { "MeasurementWL", "280.5" },
                    { "CorrectionWL", "750" }, { "IntergrationMS", level }
                });
            }
            return TypeSerializer.SerializeToString(results);
        }

        [Fact]
        public void PerformanceVerificationResultsAreRoundedPerRow()
        {
            List<PvResultsInfo> results = MeasurementTableRowProcessor.GetPvResultList(PvResults());

            // One row per reading comes back in this order, each with a DataList holding one value
            // per level.
            Assert.Equal(new[] { NDOStrings.strTargetAbs, NDOStrings.strCurrentAbs, NDOStrings.strAverageAbs, NDOStrings.strPercentError,
                NDOStrings.strStdDev, NDOStrings.strMeasNm, NDOStrings.strCorrNm, NDOStrings.strIntMs }, results.ConvertAll(result => result.ResultName));
            // Each row rounds by its own rule. 1.0000049 gives "1.00000" (five decimals); 0.987654
            // gives "0.988" and 0.000449 gives "0.000" (three); 1.23456 gives "1.2" (one). The
            // wavelengths 280.5 and 750 pass through as written.
            Assert.Equal(new[] { "1.00000", "0.988", "0.988", "1.2", "0.000", "280.5", "750" }, results.GetRange(0, 7).ConvertAll(result => result.DataList[0]));
            // Columns follow the level order 1000, 200, 100, 50, 30, as the IntergrationMS values
            // show.
            Assert.Equal(new[] { "1000", "200", "100", "50", "30" }, results[7].DataList);
            // The top-level count and state, with the matching display status and message, are
            // copied onto every row.
            Assert.All(results, result => Assert.Equal((3, "narrowfailure", NDOStrings.strWarning, NDOStrings.strPvNarrowPassMessage),
                (result.NumMeasurementsComplete, result.PassFailStatus, result.PassFailDisplayStatus, result.PassFailMessage)));

            // Removing level 30 and cutting level 50 down to CorrectionWL alone checks how missing
            // readings are filled.
            Dictionary<string, string> partial = TypeSerializer.DeserializeFromString<Dictionary<string, string>>(PvResults());
            partial.Remove("30");
            partial["50"] = TypeSerializer.SerializeToString(new Dictionary<string, string> { { "CorrectionWL", "750" } });
            List<PvResultsInfo> gaps = MeasurementTableRowProcessor.GetPvResultList(TypeSerializer.SerializeToString(partial));
            // DataList keeps five slots. A level that is missing entirely, or that lacks the
            // reading, leaves null in its slot, so columns stay aligned with levels.
            Assert.Equal(new[] { "1.00000", "1.00000", "1.00000", null, null }, gaps[0].DataList);
            Assert.Equal(new[] { "750", "750", "750", "750", null }, gaps[6].DataList);
        }

        [Fact]
        public void PerformanceVerificationResultsWithoutMessageKeepFourDecimals()
        {
            List<PvResultsInfo> results = MeasurementTableRowProcessor.GetPvResultListWithoutPassFaillMessage(PvResults());

            // DataList[4] is level 30. This variant rounds the absorbance, error and deviation
            // rows to four decimals: 0.987654 gives "0.9877" and 0.000449 gives "0.0004". Target
            // absorbance keeps five decimals and the wavelengths stay as written.
            Assert.Equal(new[] { "1.00000", "0.9877", "0.9877", "1.2346", "0.0004", "280.5", "750" }, results.GetRange(0, 7).ConvertAll(result => result.DataList[4]));
            Assert.All(results, result => Assert.Null(result.PassFailMessage));
        }

        [Fact]
        public void PedestalImageCheckReadsIntegerAndFloatFields()
        {
            // The image result text sits under the DiagnosticsImageData key, with no spectrum in
            // the row.
            var row = Rows.Row("Sample", "DiagnosticsImageData",
                "{OffCenterOffsetPix:12,ClearColumnDiamPix:340,SymmetryCoefficient:0.93,Sharpness:41.5,AverageROIIntensity:128,DetectedPathlength:1000,SharpnessMin:20,EdgeMax:4}");

            PedestalImageCheckResultInfo info = MeasurementTableRowProcessor.GetPedestalImageResultInfo(row);

            // Pixel counts, intensity, pathlength and EdgeMax are read as integers; the
            // coefficient and sharpness values are read as floats.
            Assert.Equal((12, 340, 128, 1000, 4), (info.OffCenterOffsetPix, info.ClearColumnDiamPix, info.AverageRoiIntensity, info.DetectedPathlength, info.EdgeMax));
            Assert.Equal((0.93f, 41.5f, 20f), (info.SymmetryCoefficient, info.Sharpness, info.SharpnessMin));
            // EdgeMin and CompletionCode are absent from the text: the integer falls back to zero
            // and the code to an empty string, not null.
            Assert.Equal(0, info.EdgeMin);
            Assert.Equal(string.Empty, info.CompletionCode);
        }
    }
}
