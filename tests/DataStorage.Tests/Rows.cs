/*
 * Builds MeasurementTableRow fixtures whose Blob holds text in the serialized form the processor
 * parses: spectra, quant results, workflow arguments and WIB analysis objects. The helpers return
 * strings or objects, which callers pass to Row as alternating key and value arguments to assemble
 * the blob.
 */
using System;
using System.Collections.Generic;
using DataStorage.Schema;
using ServiceStack.Text;

namespace DataStorage.Tests
{
    /// <summary>
    /// Builds measurement rows the way they are stored: a Blob dictionary of serialized texts.
    /// </summary>
    internal static class Rows
    {
        public static readonly DateTime Time = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Default collect status for Spectrum: a baseline entry, pathlength 1 and the Pedestal
        /// device. RuleTests shows that a Cuvette device name turns UseCuvette on.
        /// </summary>
        public const string CollectStatus = "{BaselineWL1:340,BaselineValue1:0.02,ActualPathlength1:1,SamplingDeviceName:Pedestal}";

        public static string Spectrum(string title = "Sample 1", string collectStatus = CollectStatus)
        {
            string text = "{Title:" + title + ",Time:2026-03-01T10:00:00Z,Wavelengths:[230,260,280,340,562],Absorbances:[0.91,1.52,0.82,0.02,0.4]";
            // A null collect status leaves the CollectStatus field out entirely, which builds a
            // spectrum without baseline data.
            return collectStatus == null ? text + "}" : text + ",CollectStatus:" + collectStatus + "}";
        }

        /// <summary>
        /// A quant result: one container group holding one entry for each name and value.
        /// </summary>
        public static string Quant(params string[] namesAndValues)
        {
            List<string> entries = new List<string>();
            // Arguments are read in name, value pairs, and an odd count makes index + 1 run past
            // the array and throw IndexOutOfRangeException. Each pair becomes its own entry with
            // one Params item.
            for (int index = 0; index < namesAndValues.Length; index += 2)
            {
                entries.Add("{Params:[{Name:" + namesAndValues[index] + ",Value:" + namesAndValues[index + 1] + "}]}");
            }
            return "{SubComponents:[{SubComponents:[" + string.Join(",", entries) + "]}]}";
        }

        public static string Args(params string[] keysAndValues)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            for (int index = 0; index < keysAndValues.Length; index += 2)
            {
                // The indexer lets a repeated key overwrite the earlier value instead of throwing.
                args[keysAndValues[index]] = keysAndValues[index + 1];
            }
            return TypeSerializer.SerializeToString(args);
        }

        public static WibAnalysisResult Wib(string helpStatus, Dictionary<string, object> results = null, Dictionary<string, object> spectra = null)
        {
            // Null collections are replaced with empty ones, so readers can enumerate them.
            return new WibAnalysisResult
            {
                HelpStatus = helpStatus,
                WibResults = results ?? new Dictionary<string, object>(),
                WibSpectra = spectra ?? new Dictionary<string, object>()
            };
        }

        /// <summary>
        /// A sample row that references a blank; the blob holds the given keys and values.
        /// </summary>
        public static MeasurementTableRow Row(string measurementType, params object[] keysAndValues)
        {
            Dictionary<string, object> blob = new Dictionary<string, object>();
            for (int index = 0; index < keysAndValues.Length; index += 2)
            {
                // Keys must be strings or the cast throws. Values are stored as given, either
                // serialized text or objects such as WibAnalysisResult, and a repeated key keeps
                // the last value.
                blob[(string)keysAndValues[index]] = keysAndValues[index + 1];
            }
            // Random ids give every row a non-empty BlankId; tests that need a row without a blank
            // reset it to Guid.Empty afterward.
            return new MeasurementTableRow
            {
                Id = Guid.NewGuid(),
                ExperimentId = Guid.NewGuid(),
                BlankId = Guid.NewGuid(),
                MeasurementType = measurementType,
                Blob = blob
            };
        }
    }
}
