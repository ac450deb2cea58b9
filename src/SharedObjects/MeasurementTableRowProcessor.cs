/*
 * Turns rows read from the measurement table into per-application data-info objects. Each public
 * Get…DataInfo method casts the row's blob to a string-keyed dictionary, deserializes the spectrum
 * stored under the data-vector key and reads its settings from the serialized workflow arguments.
 * Where quantitation results are present, it passes them to the matching Populate… method, which
 * copies named double entries into fields. Wib analysis results stored in the blob are then
 * attached and folded into one worst status, and for nucleic acid and protein rows a deconvolution
 * result is unpacked into pure and impurity values that depend on fields set earlier. Blank rows
 * take a shared blank path when asked for, and diagnostics rows become performance-verification,
 * intensity-check and pedestal-image records built from serialized string dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DataStorage.Schema;
using DataStorage.SharedObjects_S;
using DataVectorInterfaces;
using DataVectorOperations;
using NDO.CommonUtilities;
using NDO.Resources;
using NServiceKit.Text;
using RobsonDefines;
using SpectrumFileFormat;
using UVCollectParameters;

namespace DataStorage.SharedObjects
{
    /// <summary>
    /// Converts stored measurement rows into application specific data info objects.
    /// </summary>
    public static class MeasurementTableRowProcessor
    {
        /// <summary>
        /// Compared with ordinal string equality against the row's MeasurementType, so any other
        /// spelling or casing takes the sample path instead of the blank path.
        /// </summary>
        private const string BlankMeasurementType = "Blank";
        /// <summary>
        /// Blob key for the serialized spectrum. Its presence is one of the conditions
        /// HasMeasurementData checks before any getter tries to deserialize it.
        /// </summary>
        private const string DataVectorKey = "IDataVector";
        /// <summary>
        /// Blob key for the quantitation output. Most getters read it as a spectrum-results tree,
        /// but the kinetics getter reads the same key as a plain serialized dictionary.
        /// </summary>
        private const string QuantKey = "quant";
        /// <summary>
        /// Blob key for the workflow arguments, stored as one serialized string. Some callers read
        /// it as string-to-string and the diagnostics header reader reads it as string-to-object.
        /// </summary>
        private const string WorkflowArgsKey = "WorkflowArgs";
        private const string LongestPedestalPathlengthKey = "LongestPedestalPathlength";
        private const string PassFailStatusKey = "DiagnosticsPassFailStatus";
        /// <summary>
        /// These five keys hold WibAnalysisResult objects directly rather than serialized strings;
        /// AddWibResult casts the stored value without parsing it.
        /// </summary>
        private const string Purity260230Key = "WibAnalysisResults_Purity_260_230";
        private const string Purity260280Key = "WibAnalysisResults_Purity_260_280";
        private const string BubblesKey = "WibAnalysisResults_Bubbles";
        private const string BadBlankKey = "WibAnalysisResults_BadBlank";
        private const string DeconvolutionKey = "WibAnalysisResults_Deconvolution";
        /// <summary>
        /// Name passed to GetParamObjectByName to find the collect-status parameter object in a
        /// spectrum's parameter list.
        /// </summary>
        private const string UvCollectStatusName = "UVCollectParameters.UVCollectStatus";

        /// <summary>
        /// Fixed level order for performance verification. Each result row's DataList gets one
        /// entry per key, in this order, so a display column is tied to a position here.
        /// </summary>
        private static readonly string[] PvLevelKeys = { "1000", "200", "100", "50", "30" };

        /// <summary>
        /// Aligned by index with the localized resultNames array in BuildPvResultList and with the
        /// cases in GetPvResultDigits. Reordering one of them changes which label and rounding a
        /// value gets.
        /// </summary>
        private static readonly string[] PvResultKeys =
        {
            "TargetAbsorbance", "CurrentAbsorbance", "AverageAbsorbance", "PercentError",
            "StandardDeviation", "MeasurementWL", "CorrectionWL", "IntergrationMS"
        };

        #region --- Helpers ---

        /// <summary>
        /// The cast throws InvalidCastException if the blob holds any other type; a null blob gives
        /// null, and most callers then fail on the first ContainsKey.
        /// </summary>
        private static Dictionary<string, object> GetBlob(MeasurementTableRow row)
        {
            return (Dictionary<string, object>)row.Blob;
        }

        /// <summary>
        /// The quant requirement is optional because the UV-Vis, colorimetric, custom, chemometric
        /// and kinetics getters can work from the spectrum alone.
        /// </summary>
        private static bool HasMeasurementData(MeasurementTableRow row, bool requireQuant)
        {
            // A row with an empty BlankId is treated as having no usable measurement, so the
            // getters return an info object with only default values.
            return row.BlankId != Guid.Empty
                && GetBlob(row).ContainsKey(DataVectorKey)
                && (!requireQuant || GetBlob(row).ContainsKey(QuantKey));
        }

        /// <summary>
        /// Returns null rather than an empty dictionary when the key is absent, and each caller
        /// then keeps its local defaults for every setting.
        /// </summary>
        private static Dictionary<string, string> GetWorkflowArgs(Dictionary<string, object> blob)
        {
            if (!blob.ContainsKey(WorkflowArgsKey))
            {
                return null;
            }
            // The stored value must be a string; the cast throws if the blob holds anything else
            // under this key.
            return TypeSerializer.DeserializeFromString<Dictionary<string, string>>((string)blob[WorkflowArgsKey]);
        }

        /// <summary>
        /// Converts the spectrum timestamp to local time and formats it with the current culture.
        /// The vector must be non-null, which every caller here ensures except where noted.
        /// </summary>
        private static string FormatSampleTime(IDataVector dataVector)
        {
            return dataVector.Time.ToLocalTime().ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Any, so "1,234.5" gives 1234.5
        /// whatever the machine locale is.
        /// </summary>
        private static double ParseInvariantDouble(string text)
        {
            double value;
            // The TryParse result is ignored: null, empty or malformed text leaves value at 0
            // rather than throwing, so a missing setting and an explicit zero look the same to
            // callers.
            double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
            return value;
        }

        /// <summary>
        /// Uses the blob indexer, so callers must check the key first. Parsing uses the current
        /// culture and no number styles, so text such as "1.5" or "abc" gives 0.
        /// </summary>
        private static int GetPedestalPathLength(Dictionary<string, object> blob)
        {
            int pathLength;
            int.TryParse((string)blob[LongestPedestalPathlengthKey], out pathLength);
            return pathLength;
        }

        /// <summary>
        /// Flattens the two-level result tree. Top-level nodes with no report parameters are
        /// containers, and their children that carry at least one parameter are the result entries.
        /// For example, a container holding "A260" and "A280" yields both, while a top-level node
        /// that has its own parameter is skipped. Being an iterator, it runs only as the caller
        /// enumerates.
        /// </summary>
        private static IEnumerable<IReportable> GetResultEntries(IReportable quantResults)
        {
            // A null result tree yields nothing, so the Populate methods leave every field at its
            // current value.
            if (quantResults == null)
            {
                yield break;
            }
            foreach (IReportable group in quantResults.SubComponents)
            {
                // Top-level nodes that carry their own parameters are not containers and are left
                // out together with any children they have.
                if (group.GetReportParamCount() != 0)
                {
                    continue;
                }
                foreach (IReportable entry in group.SubComponents)
                {
                    // Children with no parameters are skipped, which guarantees that callers can
                    // read parameter 0 of every yielded entry.
                    if (entry.GetReportParamCount() > 0)
                    {
                        yield return entry;
                    }
                }
            }
        }

        /// <summary>
        /// Compares the full type name of the first parameter, so only System.Double values pass;
        /// floats, ints and strings are all rejected before the caller casts the value to double.
        /// </summary>
        private static bool IsDoubleEntry(IReportable entry)
        {
            return entry.GetReportParamType(0).ToString().Equals("System.Double");
        }

        /// <summary>
        /// Adds the stored analysis result with the given key to the data info, if present.
        /// </summary>
        private static WibAnalysisResult AddWibResult(Dictionary<string, object> blob, string key, string componentName, BaseAppDataInfo dataInfo)
        {
            // The blob value is used as stored, with no parsing; a value of another type under
            // this key throws on the cast below.
            object value;
            if (!blob.TryGetValue(key, out value))
            {
                // Null tells callers that no result exists, so they skip status merging and any
                // deconvolution work.
                return null;
            }
            WibAnalysisResult result = (WibAnalysisResult)value;
            // Overwrites the component name on the result taken from the blob before adding it to
            // the data info's list, so the list shows the name the caller chose rather than any
            // stored one.
            result.ComponentName = componentName;
            dataInfo.WibResultList.Add(result);
            return result;
        }

        /// <summary>
        /// Adds the stored analysis result and keeps the most severe status on the data info.
        /// </summary>
        private static void AddWibResultKeepWorstStatus(Dictionary<string, object> blob, string key, string componentName, BaseAppDataInfo dataInfo)
        {
            // Status levels come from WibStatusStringToStatusLevel. For example, a current
            // "CantCalculate" (level 1) is replaced by a new "WarningAboveLimit" (level 2), but
            // not by "Good" (level 0).
            WibAnalysisResult result = AddWibResult(blob, key, componentName, dataInfo);
            // The comparison is strict, so an equal level keeps the existing status string;
            // "WarningBelowLimit" does not replace "WarningAboveLimit".
            if (result != null &&
                WibStatusStringToStatusLevel(dataInfo.WibAnalysisStatus) < WibStatusStringToStatusLevel(result.HelpStatus))
            {
                dataInfo.WibAnalysisStatus = result.HelpStatus;
            }
        }

        /// <summary>
        /// Must run before any other Wib result is merged into a data info. The 260/230 step
        /// overwrites WibAnalysisStatus outright, which would discard a worse status already merged
        /// from bubbles or bad-blank checks.
        /// </summary>
        private static void AddPurityWibResults(Dictionary<string, object> blob, BaseAppDataInfo dataInfo)
        {
            WibAnalysisResult purity230 = AddWibResult(blob, Purity260230Key, "A260A230", dataInfo);
            if (purity230 != null)
            {
                // Assigned without comparison: the 260/230 status becomes the starting point even
                // if it is "Good", replacing whatever status the data info held.
                dataInfo.WibAnalysisStatus = purity230.HelpStatus;
            }
            // The 260/280 result is then merged by level, so the worse of the two purity statuses
            // survives.
            AddWibResultKeepWorstStatus(blob, Purity260280Key, "A260A280", dataInfo);
        }

        /// <summary>
        /// Builds one impurity from three optional entries. The impurity is created by whichever of
        /// the concentration, confidence or spectrum keys is found first, and null is returned when
        /// none of the three is present, so callers add an impurity only if the results mention it.
        /// </summary>
        private static DeconImpurity ReadImpurity(Dictionary<string, object> results, Dictionary<string, object> spectra,
            string componentName, string concentrationKey, string confidenceKey, string spectrumKey)
        {
            DeconImpurity impurity = null;
            if (results.ContainsKey(concentrationKey))
            {
                impurity = new DeconImpurity { ImpurityComponentName = componentName };
                // ParseInvariantDouble gives 0 for unparseable text, so a malformed concentration
                // still creates an impurity, with concentration 0.
                impurity.ImpurityConcentration = ParseInvariantDouble(results[concentrationKey].ToString());
            }
            if (results.ContainsKey(confidenceKey))
            {
                if (impurity == null)
                {
                    impurity = new DeconImpurity { ImpurityComponentName = componentName };
                }
                // The confidence level is kept as text, unlike the purity confidence levels, which
                // the extract methods parse to double.
                impurity.ImpurityConfidenceLevel = results[confidenceKey].ToString();
            }
            if (spectra.ContainsKey(spectrumKey))
            {
                if (impurity == null)
                {
                    impurity = new DeconImpurity { ImpurityComponentName = componentName };
                }
                // The spectrum dictionary is separate from the results dictionary, so a spectrum
                // can create the impurity even when both numeric keys are missing.
                impurity.ImpuritySpectrum = SerializeUtils.DeserializeDVFromString(spectra[spectrumKey].ToString());
            }
            return impurity;
        }

        /// <summary>
        /// Maps the stored PV state to a localized display status and message. Only three exact
        /// lowercase state strings are recognised; the two wider failures share the fail text.
        /// </summary>
        private static void GetPvDisplayStatus(string pvState, out string displayStatus, out string message)
        {
            if (pvState == "narrowfailure")
            {
                displayStatus = NDOStrings.strWarning;
                message = NDOStrings.strPvNarrowPassMessage;
            }
            else if (pvState == "widefailure" || pvState == "grossfailure")
            {
                displayStatus = NDOStrings.strFail;
                message = NDOStrings.strPvFailMessage;
            }
            else
            {
                displayStatus = NDOStrings.strPass;
                message = NDOStrings.strPvPassMessage;
            }
        }

        /// <summary>
        /// Both outputs are reset first, so a blob without workflow arguments yields an empty Guid
        /// and an empty name.
        /// </summary>
        private static void ReadPvHeader(Dictionary<string, object> blob, out Guid replicateId, out string sampleName)
        {
            replicateId = Guid.Empty;
            sampleName = "";
            if (blob.ContainsKey(WorkflowArgsKey))
            {
                string workflowArgs = blob[WorkflowArgsKey] as string;
                if (!string.IsNullOrEmpty(workflowArgs))
                {
                    // Read as a string-to-object dictionary here, so each value is cast or
                    // converted separately below.
                    Dictionary<string, object> args = TypeSerializer.DeserializeFromString<Dictionary<string, object>>(workflowArgs);
                    object replicateGroupId;
                    args.TryGetValue("replicategroupid", out replicateGroupId);
                    // A missing key gives null, and Guid.TryParse on null or malformed text leaves
                    // replicateId as Guid.Empty without throwing.
                    Guid.TryParse((string)replicateGroupId, out replicateId);
                    object name;
                    args.TryGetValue("samplename", out name);
                    // A missing or non-string name makes sampleName null, replacing the empty
                    // default set above.
                    sampleName = name as string;
                }
            }
        }

        /// <summary>
        /// Uses the blob indexer, so callers check PassFailStatusKey first. It returns null when
        /// the status is empty or has no "PVState" entry.
        /// </summary>
        private static string ReadPvState(Dictionary<string, object> blob)
        {
            string pvState = null;
            // The "as" cast turns a non-string value into null, which is then treated as no
            // status.
            string passFail = blob[PassFailStatusKey] as string;
            if (!string.IsNullOrEmpty(passFail))
            {
                TypeSerializer.DeserializeFromString<Dictionary<string, string>>(passFail).TryGetValue("PVState", out pvState);
            }
            return pvState;
        }

        /// <summary>
        /// Null passes through so that missing level values stay missing. Otherwise the text is
        /// parsed with the invariant culture, which throws on non-numeric input. It is then
        /// rounded, midpoint to even, and formatted with the current culture: "0.123456" with 3
        /// digits gives "0.123".
        /// </summary>
        private static string FormatRounded(string text, int digits)
        {
            return text == null ? null : Math.Round(double.Parse(text, CultureInfo.InvariantCulture), digits).ToString("F" + digits);
        }

        /// <summary>
        /// A missing key leaves value null, TryParse fails and the result is 0. A value that is
        /// present but not a string throws on the cast.
        /// </summary>
        private static int GetInvariantInt(Dictionary<string, object> values, string key)
        {
            object value;
            values.TryGetValue(key, out value);
            int result;
            // NumberStyles.Any accepts a decimal point, but int.TryParse still fails on "12.5", so
            // fractional text also gives 0.
            int.TryParse((string)value, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
            return result;
        }

        /// <summary>
        /// Same lookup as GetInvariantInt, but parsed as float; missing or malformed text gives 0.
        /// </summary>
        private static float GetInvariantFloat(Dictionary<string, object> values, string key)
        {
            object value;
            values.TryGetValue(key, out value);
            float result;
            float.TryParse((string)value, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
            return result;
        }

        #endregion --- Helpers ---

        /// <summary>
        /// Fills the shared blank fields on any data-info subtype. Rows whose type is not the blank
        /// type are left unchanged, and unlike the sample path no BlankId check is made.
        /// </summary>
        private static void GetBlankDataInfo(MeasurementTableRow row, BaseAppDataInfo dataInfo)
        {
            if (row.MeasurementType != BlankMeasurementType)
            {
                return;
            }
            Dictionary<string, object> blob = GetBlob(row);
            // Without a stored spectrum only the Wib results are added; identity, name, time and
            // cuvette fields keep their defaults.
            if (blob.ContainsKey(DataVectorKey))
            {
                IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
                dataInfo.DataBaseId = row.Id;
                dataInfo.DataVector = dataVector;
                dataInfo.SampleName = NDOStrings.strBlank;
                dataInfo.SampleTime = FormatSampleTime(dataVector);
                dataInfo.IsSample = false;
                // Must follow the DataVector assignment only in the sense that it reads the same
                // vector; cuvette fields come from the spectrum's collect status and from blob
                // keys.
                GetCuvetteSettings(row, dataVector, dataInfo);
            }
            // Bad-blank then bubbles, each merged by level, so the blank's WibAnalysisStatus ends
            // as the worse of the two, or stays unchanged if neither is stored.
            AddWibResultKeepWorstStatus(blob, BadBlankKey, "Blank", dataInfo);
            AddWibResultKeepWorstStatus(blob, BubblesKey, "Bubbles", dataInfo);
        }

        /// <summary>
        /// Builds the nucleic acid view of a row. Blank rows are routed to the blank path only when
        /// getBlank is true; otherwise every row must pass HasMeasurementData with quant required,
        /// or an empty info is returned.
        /// </summary>
        public static NucleicAcidDataInfo GetNucleicAcidDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            NucleicAcidDataInfo info = new NucleicAcidDataInfo();
            // A blank row with getBlank false falls through and is treated like a sample, so it is
            // accepted only if it has a BlankId, a spectrum and quant results.
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, true))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
            string oligoSequence = string.Empty;
            if (blob.ContainsKey("oligosequence"))
            {
                // The cast requires a string value; the oligo sequence stays empty when the key is
                // absent.
                oligoSequence = (string)blob["oligosequence"];
            }
            string sampleType = "";
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                // Once workflow arguments exist, "sampletype" is required; the indexer throws
                // KeyNotFoundException if it is missing.
                sampleType = workflowArgs["sampletype"];
            }

            info.DataBaseId = row.Id;
            info.OligoSequence = oligoSequence;
            info.ApplicationType = "NucleicAcid";
            info.ApplicationSubType = sampleType;
            GetCuvetteSettings(row, dataVector, info);
            // GetBaselineFromDv returns 0 when the spectrum carries no collect status, and any
            // value up to 0 turns baseline correction off and leaves BaselineAbs unset.
            info.BaselineWavelength = GetBaselineFromDv(dataVector);
            if (info.BaselineWavelength <= 0d)
            {
                info.BaselineCorrection = false;
            }
            else
            {
                info.BaselineCorrection = true;
                // The baseline absorbance is looked up by parameter name, a different path from
                // the wavelength lookup above, and is NaN if that lookup finds no status.
                info.BaselineAbs = GetBaselineCorrectionAbs(dataVector);
            }
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            // The Populate method returns the same instance it is given. It must run before the
            // deconvolution step because that step multiplies by the Factor set here.
            info = PopulateNucleicAcidDataInfo(info, quantResults);
            info.DataVector = dataVector;

            // Purity results are merged first because their 260/230 step overwrites the status;
            // bubbles and bad-blank are merged afterwards by level.
            AddPurityWibResults(blob, info);
            AddWibResultKeepWorstStatus(blob, BubblesKey, "Bubbles", info);
            AddWibResultKeepWorstStatus(blob, BadBlankKey, "Blank", info);
            WibAnalysisResult deconvolution = AddWibResult(blob, DeconvolutionKey, "WibDeconvolutionResult", info);
            if (deconvolution != null)
            {
                // Deconvolution keeps its own status field and does not take part in the
                // worst-status merge.
                info.DeconvolutionStatus = deconvolution.HelpStatus;
                // Scales the pure concentration by the Factor read from the "Nucleic AcidFactor"
                // result entry; with no such entry the Factor keeps its default value.
                ExtractNucleicAcidWibDeconvolution(deconvolution, info);
            }
            return info;
        }

        /// <summary>
        /// Copies double result entries into fields by exact, case-sensitive name. Entries of other
        /// types and unknown names are ignored. Entries are visited in tree order, so a later entry
        /// with the same name overwrites an earlier one.
        /// </summary>
        public static NucleicAcidDataInfo PopulateNucleicAcidDataInfo(NucleicAcidDataInfo appDataInfo, IReportable quantResults)
        {
            foreach (IReportable entry in GetResultEntries(quantResults))
            {
                if (!IsDoubleEntry(entry))
                {
                    continue;
                }
                string name = entry.GetReportParamName(0);
                // The value cast is valid because IsDoubleEntry checked that parameter 0 is a
                // System.Double.
                double value = (double)entry.GetReportParamValue(0);
                switch (name)
                {
                    case "Nucleic Acid":
                        appDataInfo.AvgConc = value;
                        break;
                    case "Nucleic AcidFactor":
                        appDataInfo.Factor = value;
                        break;
                    case "A260":
                        appDataInfo.AvgA260 = value;
                        break;
                    case "A280":
                        appDataInfo.AvgA280 = value;
                        break;
                    case "260/230":
                        appDataInfo.AvgA260230 = value;
                        break;
                    case "260/280":
                        appDataInfo.AvgA260280 = value;
                        break;
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the microarray view. The flow matches the nucleic acid getter, plus up to two dye
        /// descriptions and a background-correction absorbance read from the spectrum; there is no
        /// deconvolution step.
        /// </summary>
        public static MicroArrayDataInfo GetMicroArrayDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            MicroArrayDataInfo info = new MicroArrayDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, true))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
            string oligoSequence = string.Empty;
            if (blob.ContainsKey("oligosequence"))
            {
                oligoSequence = (string)blob["oligosequence"];
            }
            string sampleType = "";
            bool useBackgroundCorrection = false;
            double backgroundCorrectionWavelength = 0d;
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                sampleType = workflowArgs["sampletype"];
                // Each dye is optional and serialized as its own DyeInfo string inside the
                // workflow arguments; a missing dye leaves its name and units at their defaults.
                if (workflowArgs.ContainsKey("dye1"))
                {
                    DyeInfo dye1 = TypeSerializer.DeserializeFromString<DyeInfo>(workflowArgs["dye1"]);
                    info.Dye1Name = dye1.Name;
                    info.Dye1Units = dye1.Unit;
                }
                if (workflowArgs.ContainsKey("dye2"))
                {
                    DyeInfo dye2 = TypeSerializer.DeserializeFromString<DyeInfo>(workflowArgs["dye2"]);
                    info.Dye2Name = dye2.Name;
                    info.Dye2Units = dye2.Unit;
                }
                // "usebackgroundcorrection" and "backgroundcorrectionwl" are required keys once
                // arguments exist. Unparseable text gives false and 0 rather than throwing.
                bool.TryParse(workflowArgs["usebackgroundcorrection"], out useBackgroundCorrection);
                backgroundCorrectionWavelength = ParseInvariantDouble(workflowArgs["backgroundcorrectionwl"]);
            }

            info.DataBaseId = row.Id;
            info.OligoSequence = oligoSequence;
            info.ApplicationType = "MicroArray";
            info.ApplicationSubType = sampleType;
            info.AnalysisCorrection = useBackgroundCorrection;
            info.AnalysisCorrectionWavelength = backgroundCorrectionWavelength;
            // Only a positive wavelength triggers the extraction, so a missing or unparseable
            // wavelength (0) leaves AnalysisCorrectionWavelengthAbs at its default.
            if (backgroundCorrectionWavelength > 0d)
            {
                double correctionAbs;
                VectorTools.ExtractElement(dataVector, backgroundCorrectionWavelength, out correctionAbs);
                info.AnalysisCorrectionWavelengthAbs = correctionAbs;
            }
            GetCuvetteSettings(row, dataVector, info);
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            // Reassigns the returned instance, which is the same object, before DataVector is
            // stored; the mapping reads only the result tree.
            info = PopulateMicroArrayDataInfo(info, quantResults);
            info.DataVector = dataVector;

            // Purity first, then bubbles and bad-blank by level, in the same order as the nucleic
            // acid getter so the 260/230 overwrite cannot hide a worse status.
            AddPurityWibResults(blob, info);
            AddWibResultKeepWorstStatus(blob, BubblesKey, "Bubbles", info);
            AddWibResultKeepWorstStatus(blob, BadBlankKey, "Blank", info);
            return info;
        }

        /// <summary>
        /// Same name-to-field mapping as the nucleic acid version, extended with dye concentrations
        /// and dye absorbances for "Dye 1" and "Dye 2"; unmatched names are ignored.
        /// </summary>
        public static MicroArrayDataInfo PopulateMicroArrayDataInfo(MicroArrayDataInfo appDataInfo, IReportable quantResults)
        {
            foreach (IReportable entry in GetResultEntries(quantResults))
            {
                if (!IsDoubleEntry(entry))
                {
                    continue;
                }
                string name = entry.GetReportParamName(0);
                double value = (double)entry.GetReportParamValue(0);
                switch (name)
                {
                    case "Nucleic Acid":
                        appDataInfo.AvgConc = value;
                        break;
                    case "Nucleic AcidFactor":
                        appDataInfo.Factor = value;
                        break;
                    case "A260":
                        appDataInfo.AvgA260 = value;
                        break;
                    case "A280":
                        appDataInfo.AvgA280 = value;
                        break;
                    case "260/280":
                        appDataInfo.AvgA260280 = value;
                        break;
                    case "260/230":
                        appDataInfo.AvgA260230 = value;
                        break;
                    case "Dye 1":
                        appDataInfo.Dye1Conc = value;
                        break;
                    case "Dye 1 Abs":
                        appDataInfo.Dye1Abs = value;
                        break;
                    case "Dye 2":
                        appDataInfo.Dye2Conc = value;
                        break;
                    case "Dye 2 Abs":
                        appDataInfo.Dye2Abs = value;
                        break;
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the protein A280 view. Extinction coefficients and molecular weight come from the
        /// workflow arguments, and deconvolution results are converted using the extinction
        /// coefficient.
        /// </summary>
        public static ProteinDataInfo GetProteinDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            ProteinDataInfo info = new ProteinDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, true))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
            double extCoeff = 0d;
            double extCoeff1000 = 0d;
            double molWeight = 0d;
            string subTypeName = "";
            string proteinSubType = "";
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                // "extcoef", "mw", "e1000" and "sampletype" are all required once arguments exist;
                // the numbers parse with the invariant culture and become 0 if malformed.
                extCoeff = ParseInvariantDouble(workflowArgs["extcoef"]);
                molWeight = ParseInvariantDouble(workflowArgs["mw"]);
                extCoeff1000 = ParseInvariantDouble(workflowArgs["e1000"]);
                proteinSubType = workflowArgs["sampletype"];
                subTypeName = proteinSubType;
                // A non-empty custom name replaces only the display subtype; ProteinSubType keeps
                // the raw sample type.
                if (workflowArgs.ContainsKey("customproteinname"))
                {
                    string customName = workflowArgs["customproteinname"];
                    if (!string.IsNullOrEmpty(customName))
                    {
                        subTypeName = customName;
                    }
                }
            }

            info.DataBaseId = row.Id;
            // ExtCoeff is assigned here, before the deconvolution step, which divides the
            // deconvolved protein concentration by it.
            info.ExtCoeff = extCoeff;
            info.ExtCoeff1000 = extCoeff1000;
            info.MolWeight = molWeight;
            info.ProteinSubType = proteinSubType;
            GetCuvetteSettings(row, dataVector, info);
            info.BaselineWavelength = GetBaselineFromDv(dataVector);
            if (info.BaselineWavelength <= 0d)
            {
                info.BaselineCorrection = false;
            }
            else
            {
                info.BaselineCorrection = true;
                info.BaselineAbs = GetBaselineCorrectionAbs(dataVector);
            }
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            info = PopulateProteinDataInfo(info, quantResults);
            info.DataVector = dataVector;

            // Purity is merged first because it overwrites the status; deconvolution, bubbles and
            // bad-blank follow.
            AddPurityWibResults(blob, info);
            WibAnalysisResult deconvolution = AddWibResult(blob, DeconvolutionKey, "WibDeconvolutionResult", info);
            if (deconvolution != null)
            {
                info.DeconvolutionStatus = deconvolution.HelpStatus;
                ExtractProteinWibDeconvolution(deconvolution, info);
            }
            AddWibResultKeepWorstStatus(blob, BubblesKey, "Bubbles", info);
            AddWibResultKeepWorstStatus(blob, BadBlankKey, "Blank", info);

            // Application type and display subtype are set last, after all result processing, from
            // the values prepared above.
            info.ApplicationType = "ProteinA280";
            info.ApplicationSubType = subTypeName;
            return info;
        }

        /// <summary>
        /// Maps "Protein A280" to the concentration plus the A280, A260 and 260/280 values; other
        /// names and non-double entries are ignored.
        /// </summary>
        public static ProteinDataInfo PopulateProteinDataInfo(ProteinDataInfo appDataInfo, IReportable quantResults)
        {
            foreach (IReportable entry in GetResultEntries(quantResults))
            {
                if (!IsDoubleEntry(entry))
                {
                    continue;
                }
                string name = entry.GetReportParamName(0);
                double value = (double)entry.GetReportParamValue(0);
                switch (name)
                {
                    case "Protein A280":
                        appDataInfo.AvgConc = value;
                        break;
                    case "A280":
                        appDataInfo.AvgA280 = value;
                        break;
                    case "260/280":
                        appDataInfo.AvgA260280 = value;
                        break;
                    case "A260":
                        appDataInfo.AvgA260 = value;
                        break;
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the protein A205 view. It has no purity or deconvolution steps, so bubbles and
        /// bad-blank are the only Wib results merged.
        /// </summary>
        public static ProteinA205DataInfo GetProteinA205DataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            ProteinA205DataInfo info = new ProteinA205DataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, true))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
            string sampleType = "";
            double extCoeff = 0d;
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                sampleType = workflowArgs["sampletype"];
                // "sampletype" and "extcoef" are required once arguments exist; the coefficient
                // becomes 0 if malformed.
                extCoeff = ParseInvariantDouble(workflowArgs["extcoef"]);
            }

            // Merging this early is harmless because no later step in this getter overwrites
            // WibAnalysisStatus.
            AddWibResultKeepWorstStatus(blob, BubblesKey, "Bubbles", info);
            AddWibResultKeepWorstStatus(blob, BadBlankKey, "Blank", info);

            info.ExtCoeff = extCoeff;
            info.DataBaseId = row.Id;
            GetCuvetteSettings(row, dataVector, info);
            info.BaselineWavelength = GetBaselineFromDv(dataVector);
            if (info.BaselineWavelength <= 0d)
            {
                info.BaselineCorrection = false;
            }
            else
            {
                info.BaselineCorrection = true;
                info.BaselineAbs = GetBaselineCorrectionAbs(dataVector);
            }
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            info = PopulateProteinA205DataInfo(info, quantResults);
            info.DataVector = dataVector;
            info.ApplicationType = "ProteinA205";
            info.ApplicationSubType = sampleType;
            return info;
        }

        /// <summary>
        /// Maps "Protein A205" to the concentration plus the A280 and A205 values.
        /// </summary>
        public static ProteinA205DataInfo PopulateProteinA205DataInfo(ProteinA205DataInfo appDataInfo, IReportable quantResults)
        {
            foreach (IReportable entry in GetResultEntries(quantResults))
            {
                if (!IsDoubleEntry(entry))
                {
                    continue;
                }
                string name = entry.GetReportParamName(0);
                double value = (double)entry.GetReportParamValue(0);
                switch (name)
                {
                    case "Protein A205":
                        appDataInfo.AvgConc = value;
                        break;
                    case "A280":
                        appDataInfo.AvgA280 = value;
                        break;
                    case "A205":
                        appDataInfo.AvgA205 = value;
                        break;
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the cell-culture view. It merges no Wib results and reads its cursor wavelength
        /// and OD600 factor from the workflow arguments.
        /// </summary>
        public static CellCultureDataInfo GetCellCultureDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            CellCultureDataInfo info = new CellCultureDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, true))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
            double cursorWavelength = 0d;
            double od600Factor = 0d;
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                // "cursorhorizontal" and "applicationtype" are required keys once arguments exist;
                // "od600Factor" is optional and defaults to 0.
                cursorWavelength = ParseInvariantDouble(workflowArgs["cursorhorizontal"]);
                if (workflowArgs.ContainsKey("od600Factor"))
                {
                    od600Factor = ParseInvariantDouble(workflowArgs["od600Factor"]);
                }
                // Without workflow arguments ApplicationType is never assigned here and keeps its
                // default.
                info.ApplicationType = workflowArgs["applicationtype"];
            }

            GetCuvetteSettings(row, dataVector, info);
            info.DataBaseId = row.Id;
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            info = PopulateCellCultureDataInfo(info, quantResults);
            info.DataVector = dataVector;
            // AbsCorr receives the cursor wavelength from the arguments, while Nm and AbsAtNm come
            // from the result entries mapped by the Populate step.
            info.AbsCorr = cursorWavelength;
            info.A600Factor = od600Factor;
            return info;
        }

        /// <summary>
        /// Builds the UV-Vis view. Quant results are not required; absorbances are read straight
        /// from the spectrum at the wavelengths listed in the workflow arguments.
        /// </summary>
        public static UvVisDataInfo GetUvVisDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            UvVisDataInfo info = new UvVisDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, false))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            bool autoPathlength = false;
            bool useAnalyticalWavelength = false;
            double analyticalWavelength = 0d;
            bool useBaselineCorrection = false;
            double baselineWavelength = double.NaN;
            List<int> wavelengths = new List<int>();
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                if (workflowArgs.ContainsKey("autopathlength"))
                {
                    bool.TryParse(workflowArgs["autopathlength"], out autoPathlength);
                }
                if (workflowArgs.ContainsKey("useanalyticalwavelength"))
                {
                    bool.TryParse(workflowArgs["useanalyticalwavelength"], out useAnalyticalWavelength);
                }
                if (workflowArgs.ContainsKey("analyticalwavelength"))
                {
                    // These two double parses use the current culture, unlike
                    // ParseInvariantDouble, so "260.5" parses differently on a machine that uses a
                    // comma decimal separator.
                    double.TryParse(workflowArgs["analyticalwavelength"], out analyticalWavelength);
                }
                if (workflowArgs.ContainsKey("usebaselinecorrection"))
                {
                    bool.TryParse(workflowArgs["usebaselinecorrection"], out useBaselineCorrection);
                }
                if (workflowArgs.ContainsKey("baselinept1"))
                {
                    // The baseline wavelength defaults to NaN, but a present and unparseable
                    // "baselinept1" makes TryParse store 0, so the two cases give different
                    // values.
                    double.TryParse(workflowArgs["baselinept1"], out baselineWavelength);
                }
                if (workflowArgs.ContainsKey("uvvislist"))
                {
                    // Wavelengths are whole numbers; the list stays empty when the key is absent,
                    // so no absorbances are extracted.
                    wavelengths = TypeSerializer.DeserializeFromString<List<int>>(workflowArgs["uvvislist"]);
                }
                // "applicationtype" is required once arguments exist; the indexer throws if it is
                // missing.
                info.ApplicationType = workflowArgs["applicationtype"];
            }

            GetCuvetteSettings(row, dataVector, info);
            info.DataBaseId = row.Id;
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            info.AutoPathlength = autoPathlength;
            info.UseAnalyticalWavelength = useAnalyticalWavelength;
            info.AnalyticalWavelength = analyticalWavelength;
            info.BaselineCorrection = useBaselineCorrection;
            info.BaselineWavelength = baselineWavelength;
            info.DataVector = dataVector;
            info.UvViswavelength = wavelengths;
            // A fresh list is assigned here because PopulateUvVisDataInfo appends to it and reads
            // DataVector, so both must be set before that call.
            info.UvVisAbsorbance = new List<double>();
            info = PopulateUvVisDataInfo(info);
            if (blob.ContainsKey(LongestPedestalPathlengthKey))
            {
                // Only assigned when the key exists; the value is parsed with the current culture
                // and becomes 0 if it is not an integer.
                info.PedestalPathLength = GetPedestalPathLength(blob);
            }
            return info;
        }

        /// <summary>
        /// Appends one absorbance per configured wavelength, in the same order, so
        /// UvVisAbsorbance[i] belongs to UvViswavelength[i]. For example, wavelengths [260, 280]
        /// give two absorbances read from the spectrum at 260 and 280.
        /// </summary>
        private static UvVisDataInfo PopulateUvVisDataInfo(UvVisDataInfo dataInfo)
        {
            for (int index = 0; index < dataInfo.UvViswavelength.Count; index++)
            {
                int wavelength = dataInfo.UvViswavelength[index];
                double absorbance;
                VectorTools.ExtractElement(dataInfo.DataVector, wavelength, out absorbance);
                dataInfo.UvVisAbsorbance.Add(absorbance);
            }
            return dataInfo;
        }

        /// <summary>
        /// Maps "A600", "PosCursor", "ACursor" and "CellCount" to the absorbance, cursor position,
        /// cursor absorbance and cell count fields.
        /// </summary>
        public static CellCultureDataInfo PopulateCellCultureDataInfo(CellCultureDataInfo appDataInfo, IReportable quantResults)
        {
            foreach (IReportable entry in GetResultEntries(quantResults))
            {
                if (!IsDoubleEntry(entry))
                {
                    continue;
                }
                string name = entry.GetReportParamName(0);
                double value = (double)entry.GetReportParamValue(0);
                switch (name)
                {
                    case "A600":
                        appDataInfo.Abs600 = value;
                        break;
                    case "PosCursor":
                        appDataInfo.Nm = value;
                        break;
                    case "ACursor":
                        appDataInfo.AbsAtNm = value;
                        break;
                    case "CellCount":
                        appDataInfo.NumberCellsML = value;
                        break;
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the proteins-and-labels view. It combines the protein A280 arguments with
        /// background and sloping-dye correction flags and up to two dyes, then runs purity,
        /// deconvolution, bubbles and bad-blank in that order.
        /// </summary>
        public static ProteinsLabelsDataInfo GetProteinsLabelsDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            ProteinsLabelsDataInfo info = new ProteinsLabelsDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, true))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
            double extCoeff = 0d;
            double extCoeff1000 = 0d;
            double molWeight = 0d;
            string subTypeName = "";
            bool useBackgroundCorrection = false;
            double backgroundCorrectionWavelength = 0d;
            bool useSlopingDyeCorrection = false;
            string proteinSubType = "";
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                extCoeff = ParseInvariantDouble(workflowArgs["extcoef"]);
                molWeight = ParseInvariantDouble(workflowArgs["mw"]);
                extCoeff1000 = ParseInvariantDouble(workflowArgs["e1000"]);
                proteinSubType = workflowArgs["sampletype"];
                subTypeName = proteinSubType;
                if (workflowArgs.ContainsKey("customproteinname"))
                {
                    string customName = workflowArgs["customproteinname"];
                    if (!string.IsNullOrEmpty(customName))
                    {
                        subTypeName = customName;
                    }
                }
                // "usebackgroundcorrection", "backgroundcorrectionwl" and
                // "useslopingdyecorrection" are required once arguments exist; malformed text
                // gives false or 0.
                bool.TryParse(workflowArgs["usebackgroundcorrection"], out useBackgroundCorrection);
                backgroundCorrectionWavelength = ParseInvariantDouble(workflowArgs["backgroundcorrectionwl"]);
                bool.TryParse(workflowArgs["useslopingdyecorrection"], out useSlopingDyeCorrection);
                if (workflowArgs.ContainsKey("dye1"))
                {
                    DyeInfo dye1 = TypeSerializer.DeserializeFromString<DyeInfo>(workflowArgs["dye1"]);
                    info.Dye1Name = dye1.Name;
                    info.Dye1Units = dye1.Unit;
                }
                if (workflowArgs.ContainsKey("dye2"))
                {
                    DyeInfo dye2 = TypeSerializer.DeserializeFromString<DyeInfo>(workflowArgs["dye2"]);
                    info.Dye2Name = dye2.Name;
                    info.Dye2Units = dye2.Unit;
                }
            }

            info.DataBaseId = row.Id;
            // Assigned before the deconvolution step, which divides by ExtCoeff.
            info.ProteinSubType = proteinSubType;
            info.ExtCoeff = extCoeff;
            info.ExtCoeff1000 = extCoeff1000;
            info.MolWeight = molWeight;
            info.SlopingDyeCorrection = useSlopingDyeCorrection;
            info.AnalysisCorrection = useBackgroundCorrection;
            info.AnalysisCorrectionWavelength = backgroundCorrectionWavelength;
            // Only a positive background wavelength leads to reading an absorbance from the
            // spectrum.
            if (backgroundCorrectionWavelength > 0d)
            {
                double correctionAbs;
                VectorTools.ExtractElement(dataVector, backgroundCorrectionWavelength, out correctionAbs);
                info.AnalysisCorrectionWavelengthAbs = correctionAbs;
            }
            GetCuvetteSettings(row, dataVector, info);
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            // Maps the labeled-protein results; it must run before deconvolution only through the
            // instance it returns, since the deconvolution step reads ExtCoeff rather than these
            // fields.
            info = PopulateProteinsLabelsDataInfo(info, quantResults);
            info.DataVector = dataVector;

            // Purity results come first because their 260/230 step overwrites the status outright.
            AddPurityWibResults(blob, info);
            WibAnalysisResult deconvolution = AddWibResult(blob, DeconvolutionKey, "WibDeconvolutionResult", info);
            if (deconvolution != null)
            {
                info.DeconvolutionStatus = deconvolution.HelpStatus;
                // The proteins-and-labels info is passed where a ProteinDataInfo is expected, so
                // it gets the same protein deconvolution conversion, including the division by
                // ExtCoeff.
                ExtractProteinWibDeconvolution(deconvolution, info);
            }
            AddWibResultKeepWorstStatus(blob, BubblesKey, "Bubbles", info);
            AddWibResultKeepWorstStatus(blob, BadBlankKey, "Blank", info);

            info.ApplicationType = "ProteinsAndLabels";
            info.ApplicationSubType = subTypeName;
            return info;
        }

        /// <summary>
        /// Maps "Proteins and Labels" to the concentration, plus the A280, A260, 260/280 and both
        /// dyes' concentrations and absorbances.
        /// </summary>
        public static ProteinsLabelsDataInfo PopulateProteinsLabelsDataInfo(ProteinsLabelsDataInfo appDataInfo, IReportable quantResults)
        {
            foreach (IReportable entry in GetResultEntries(quantResults))
            {
                if (!IsDoubleEntry(entry))
                {
                    continue;
                }
                string name = entry.GetReportParamName(0);
                double value = (double)entry.GetReportParamValue(0);
                switch (name)
                {
                    case "Proteins and Labels":
                        appDataInfo.AvgConc = value;
                        break;
                    case "A280":
                        appDataInfo.AvgA280 = value;
                        break;
                    case "260/280":
                        appDataInfo.AvgA260280 = value;
                        break;
                    case "A260":
                        appDataInfo.AvgA260 = value;
                        break;
                    case "Dye 1":
                        appDataInfo.Dye1Conc = value;
                        break;
                    case "Dye 1 Abs":
                        appDataInfo.Dye1Abs = value;
                        break;
                    case "Dye 2":
                        appDataInfo.Dye2Conc = value;
                        break;
                    case "Dye 2 Abs":
                        appDataInfo.Dye2Abs = value;
                        break;
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the colorimetric assay view. A row needs only a blank id and a non-empty spectrum
        /// string. Quant results are optional, and for standards the absorbance is read from the
        /// spectrum at the configured wavelength.
        /// </summary>
        public static ColorimetricDataInfo GetColorimetricDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            ColorimetricDataInfo info = new ColorimetricDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, false))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = null;
            // The key is guaranteed by HasMeasurementData, but its text may be empty, in which
            // case no deserialization is attempted.
            string serializedVector = (string)blob[DataVectorKey];
            if (!string.IsNullOrEmpty(serializedVector))
            {
                dataVector = SerializeUtils.DeserializeDVFromString(serializedVector);
            }
            // An empty string or a null result from deserialization returns the info with only
            // default values.
            if (dataVector == null)
            {
                return info;
            }

            string sampleType = "";
            string proteinWavelength = "";
            bool isStandard = false;
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                sampleType = workflowArgs["sampletype"];
                // "sampletype" and "isstandard" are required once arguments exist; unparseable
                // "isstandard" text counts as not a standard.
                bool.TryParse(workflowArgs["isstandard"], out isStandard);
                info.IsStandard = isStandard;
                // Replicate and concentration settings are read only for standards; for other
                // samples these fields keep their defaults.
                if (isStandard)
                {
                    if (workflowArgs.ContainsKey("concentration"))
                    {
                        // This concentration may be overwritten later by
                        // PopulateColorimetricDataInfo if the result tree has a matching entry for
                        // the sample type.
                        info.Concentration = ParseInvariantDouble(workflowArgs["concentration"]);
                    }
                    if (workflowArgs.ContainsKey("currentloadreplicateindex"))
                    {
                        int replicateIndex;
                        int.TryParse(workflowArgs["currentloadreplicateindex"], out replicateIndex);
                        info.ReplicateIndex = replicateIndex;
                    }
                    if (workflowArgs.ContainsKey("numreplicates"))
                    {
                        int numReplicates;
                        int.TryParse(workflowArgs["numreplicates"], out numReplicates);
                        info.NumReplicate = numReplicates;
                    }
                    if (workflowArgs.ContainsKey("replicategroupid"))
                    {
                        Guid replicateGroupId;
                        Guid.TryParse(workflowArgs["replicategroupid"], out replicateGroupId);
                        info.ReplicateGroupId = replicateGroupId;
                    }
                }
                if (workflowArgs.ContainsKey("proteinwave"))
                {
                    proteinWavelength = workflowArgs["proteinwave"];
                }
            }

            // Bubbles and bad-blank are the only Wib results here, so merging them before the
            // other fields are set affects nothing else.
            AddWibResultKeepWorstStatus(blob, BubblesKey, "Bubbles", info);
            AddWibResultKeepWorstStatus(blob, BadBlankKey, "Blank", info);

            info.DataBaseId = row.Id;
            info.ExperimentID = row.ExperimentId;
            GetCuvetteSettings(row, dataVector, info);
            info.BaselineWavelength = GetBaselineFromDv(dataVector);
            if (info.BaselineWavelength <= 0d)
            {
                info.BaselineCorrection = false;
            }
            else
            {
                info.BaselineCorrection = true;
                info.BaselineAbs = GetBaselineCorrectionAbs(dataVector);
            }
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            // Without quant results, Concentration and AvgAbs keep whatever the arguments or
            // defaults gave them.
            if (blob.ContainsKey(QuantKey))
            {
                IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
                info = PopulateColorimetricDataInfo(info, quantResults, sampleType);
            }
            // Runs after the Populate step, so for standards the absorbance read from the spectrum
            // replaces any AvgAbs taken from the results.
            if (isStandard)
            {
                double absorbance;
                // A missing "proteinwave" leaves the empty string, which parses to 0, and the
                // extraction is then asked for wavelength 0.
                double wavelength = ParseInvariantDouble(proteinWavelength);
                VectorTools.ExtractElement(dataVector, wavelength, out absorbance);
                info.AvgAbs = absorbance;
            }
            info.DataVector = dataVector;
            info.ApplicationType = "Colorimetrics";
            info.ApplicationSubType = sampleType;
            return info;
        }

        /// <summary>
        /// Matches results to fields only when the entry name fits the sample type, so results for
        /// other assays in the same tree are ignored. "ProteinPierce" entries pair with the
        /// "ProteinPierce660nm" sample type, while the other three names equal their sample types.
        /// </summary>
        public static ColorimetricDataInfo PopulateColorimetricDataInfo(ColorimetricDataInfo appDataInfo, IReportable quantResults, string sampletype)
        {
            foreach (IReportable entry in GetResultEntries(quantResults))
            {
                string type = entry.GetReportParamType(0).ToString();
                string name = entry.GetReportParamName(0);
                // A string-typed result for the matching assay marks the concentration as NaN; the
                // string itself is never read.
                if (type.Equals("System.String"))
                {
                    if (name == "ProteinBCA" && sampletype == "ProteinBCA")
                    {
                        appDataInfo.Concentration = double.NaN;
                    }
                    if (name == "ProteinBradford" && sampletype == "ProteinBradford")
                    {
                        appDataInfo.Concentration = double.NaN;
                    }
                    if (name == "ProteinLowry" && sampletype == "ProteinLowry")
                    {
                        appDataInfo.Concentration = double.NaN;
                    }
                    if (name == "ProteinPierce" && sampletype == "ProteinPierce660nm")
                    {
                        appDataInfo.Concentration = double.NaN;
                    }
                }
                // A double result for the matching assay sets the concentration, so within one
                // tree a later entry overwrites an earlier NaN or value.
                if (type.Equals("System.Double"))
                {
                    double value = (double)entry.GetReportParamValue(0);
                    if (name == "ProteinBCA" && sampletype == "ProteinBCA")
                    {
                        appDataInfo.Concentration = value;
                    }
                    if (name == "ProteinLowry" && sampletype == "ProteinLowry")
                    {
                        appDataInfo.Concentration = value;
                    }
                    if (name == "ProteinBradford" && sampletype == "ProteinBradford")
                    {
                        appDataInfo.Concentration = value;
                    }
                    if (name == "ProteinPierce" && sampletype == "ProteinPierce660nm")
                    {
                        appDataInfo.Concentration = value;
                    }
                    // Each assay takes its absorbance from one fixed entry: "A562" for ProteinBCA,
                    // "A595" for ProteinBradford, "A650" for ProteinLowry and "A660" for
                    // ProteinPierce660nm.
                    if (name == "A562" && sampletype == "ProteinBCA")
                    {
                        appDataInfo.AvgAbs = value;
                    }
                    if (name == "A595" && sampletype == "ProteinBradford")
                    {
                        appDataInfo.AvgAbs = value;
                    }
                    if (name == "A650" && sampletype == "ProteinLowry")
                    {
                        appDataInfo.AvgAbs = value;
                    }
                    if (name == "A660" && sampletype == "ProteinPierce660nm")
                    {
                        appDataInfo.AvgAbs = value;
                    }
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the custom-method view. The stored method parameters decide how results are
        /// mapped and which correction absorbances are read from the spectrum; quant results are
        /// optional.
        /// </summary>
        public static CustomMethodDataInfo GetCustomMethodDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            CustomMethodDataInfo info = new CustomMethodDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, false))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            CustomMethodParametersInfo methodParameters = null;
            string sampleType = "";
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                if (workflowArgs.ContainsKey("sampletype"))
                {
                    sampleType = workflowArgs["sampletype"];
                }
                // Unlike the colorimetric getter, both "sampletype" and "isstandard" are optional
                // here; a missing flag is treated as "false".
                string isStandardText = "false";
                if (workflowArgs.ContainsKey("isstandard"))
                {
                    isStandardText = workflowArgs["isstandard"];
                }
                bool isStandard;
                bool.TryParse(isStandardText, out isStandard);
                info.IsStandard = isStandard;
                if (isStandard)
                {
                    if (workflowArgs.ContainsKey("concentration"))
                    {
                        // For standards the configured concentration goes into AvgConc, the same
                        // field the results would otherwise use.
                        info.AvgConc = ParseInvariantDouble(workflowArgs["concentration"]);
                    }
                    if (workflowArgs.ContainsKey("replicategroupid"))
                    {
                        Guid replicateGroupId;
                        Guid.TryParse(workflowArgs["replicategroupid"], out replicateGroupId);
                        info.ReplicateGroupId = replicateGroupId;
                    }
                }
                if (workflowArgs.ContainsKey("MethodParams"))
                {
                    // The outer method-parameter map is parsed as JSON, while the inner custom
                    // parameter string is parsed with TypeSerializer, so the two layers use
                    // different text formats.
                    Dictionary<string, object> methodParams = JsonSerializer.DeserializeFromString<Dictionary<string, object>>(workflowArgs["MethodParams"]);
                    if (methodParams.ContainsKey("CustomMethod_Params"))
                    {
                        // A non-string value becomes null through "as", and TypeSerializer then
                        // gets null.
                        methodParameters = TypeSerializer.DeserializeFromString<CustomMethodParametersInfo>(methodParams["CustomMethod_Params"] as string);
                    }
                }
            }

            info.DataBaseId = row.Id;
            GetCuvetteSettings(row, dataVector, info);
            info.BaselineWavelength = GetBaselineFromDv(dataVector);
            if (info.BaselineWavelength <= 0d)
            {
                info.BaselineCorrection = false;
            }
            else
            {
                info.BaselineCorrection = true;
                info.BaselineAbs = GetBaselineCorrectionAbs(dataVector);
                // Both baseline fields hold the same absorbance; BaselineCorrectionAbs is set only
                // when correction is on.
                info.BaselineCorrectionAbs = info.BaselineAbs;
            }
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            // Must be assigned before PopulateCustomMethodDataInfo, which reads
            // MethodParametersInfo and returns early when it is null.
            info.MethodParametersInfo = methodParameters;
            if (blob.ContainsKey(QuantKey))
            {
                IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
                info = PopulateCustomMethodDataInfo(info, quantResults);
            }
            info.DataVector = dataVector;
            // Correction absorbances are read only when parameters exist: one wavelength for
            // single-point correction, and a start and an end wavelength for a sloping baseline.
            // Other correction modes read nothing.
            if (info.MethodParametersInfo != null)
            {
                if (info.MethodParametersInfo.AnalysisCorrection == AnalysisCorrectionEnum.SinglePoint)
                {
                    double singleAbs;
                    VectorTools.ExtractElement(dataVector, info.MethodParametersInfo.AnalysisCorrectionWavelengthSingle, out singleAbs);
                    info.AnalysisCorrectionSingleAbs = singleAbs;
                }
                else if (info.MethodParametersInfo.AnalysisCorrection == AnalysisCorrectionEnum.SlopingBaseline)
                {
                    double startAbs;
                    VectorTools.ExtractElement(dataVector, info.MethodParametersInfo.AnalysisCorrectionWavelengthOne, out startAbs);
                    info.AnalysisCorrectionSloppingStartAbs = startAbs;
                    double endAbs;
                    VectorTools.ExtractElement(dataVector, info.MethodParametersInfo.AnalysisCorrectionWavelengthTwo, out endAbs);
                    info.AnalysisCorrectionSloppingEndAbs = endAbs;
                }
            }
            info.ApplicationType = "Customs";
            info.ApplicationSubType = sampleType;
            if (blob.ContainsKey(LongestPedestalPathlengthKey))
            {
                info.PedestalPathLength = GetPedestalPathLength(blob);
            }
            return info;
        }

        /// <summary>
        /// Extracts the method's main result, the per-formula results and the analysis-wavelength
        /// absorbance from the result tree. Which equation name belongs to which top-level
        /// component depends on whether the method uses a standard curve and on whether an
        /// "AnalysisWL" entry has been seen.
        /// </summary>
        public static CustomMethodDataInfo PopulateCustomMethodDataInfo(CustomMethodDataInfo appDataInfo, IReportable quantResults)
        {
            // The formula list is reset before any early return, so callers get an empty list
            // rather than a stale one even when parameters or results are missing.
            appDataInfo.ResultsFormulaList = new List<double>();
            CustomMethodParametersInfo methodParameters = appDataInfo.MethodParametersInfo;
            if (methodParameters == null)
            {
                return appDataInfo;
            }

            int formulaCount = 0;
            int formulaIndexOffset = 1;
            int firstFormulaComponent = 0;
            if (methodParameters.FormulaList != null)
            {
                formulaCount = methodParameters.FormulaList.Count;
            }
            bool hasStandards = methodParameters.StandardList != null && methodParameters.StandardList.Count > 0;
            // A method counts as a standard curve when it is flagged as one or has at least one
            // standard, unless an analysis wavelength is selected, which overrides both.
            bool isStandardCurve = (methodParameters.IsStandardCurveMethod | hasStandards) && !methodParameters.AnalysisWavelengthSelected;
            if (isStandardCurve)
            {
                formulaIndexOffset = 0;
            }

            if (quantResults == null || quantResults.SubComponents == null)
            {
                return appDataInfo;
            }

            for (int componentIndex = 0; componentIndex < quantResults.SubComponents.Count; componentIndex++)
            {
                IReportable component = quantResults.SubComponents[componentIndex];
                int paramCount = component.GetReportParamCount();
                string equationName = "";
                // Component 0 never gets an equation name. Later components get one only while the
                // method has formulas and the index has passed firstFormulaComponent.
                if (componentIndex > firstFormulaComponent && formulaCount > 0)
                {
                    int formulaIndex = componentIndex - formulaIndexOffset;
                    // For a standard curve, component k maps to formula k−1, so component 1 reads
                    // FormulaList[0].
                    if (isStandardCurve)
                    {
                        formulaIndex = componentIndex - 1;
                    }
                    // Components beyond the last formula keep an empty equation name, so no result
                    // entry can match them.
                    if (formulaIndex < formulaCount && methodParameters.FormulaList != null)
                    {
                        equationName = methodParameters.FormulaList[formulaIndex].EquationName;
                    }
                }
                // The equation name is worked out before this check, but a component that carries
                // its own parameters is not a container, so its children are never read.
                if (paramCount != 0)
                {
                    continue;
                }

                foreach (IReportable entry in component.SubComponents)
                {
                    if (entry.GetReportParamCount() <= 0)
                    {
                        continue;
                    }
                    string type = entry.GetReportParamType(0).ToString();
                    string name = entry.GetReportParamName(0);
                    if (type.Equals("System.Double"))
                    {
                        double value = (double)entry.GetReportParamValue(0);
                        // Any container may supply the main result; if several carry the
                        // ResultName, the last one visited wins.
                        if (name == methodParameters.ResultName)
                        {
                            appDataInfo.ResultValue = value;
                        }
                        // Only an entry whose name equals this component's equation name is added,
                        // so formula results are appended in component order.
                        if (formulaCount > 0 && componentIndex > 0 && name == equationName)
                        {
                            appDataInfo.ResultsFormulaList.Add(value);
                        }
                        // Seeing "AnalysisWL" shifts the mapping for later components: offset
                        // becomes 2 and component 1 is excluded. Without it, component 1 maps to
                        // formula 0; after it is seen in component 0, component 2 maps to formula
                        // 0, and excluding component 1 keeps its index from going to −1.
                        if (name == "AnalysisWL" && !isStandardCurve)
                        {
                            appDataInfo.AnalysisWavelengthAbs = value;
                            formulaIndexOffset = 2;
                            firstFormulaComponent = 1;
                        }
                        // Any name containing "XValue" also sets the analysis absorbance, whatever
                        // the standard-curve setting, and may overwrite a value set from
                        // "AnalysisWL".
                        if (name.Contains("XValue"))
                        {
                            appDataInfo.AnalysisWavelengthAbs = value;
                        }
                        // An entry named with a leading underscore before the ResultName is added
                        // to the formula list whatever the component index is.
                        if (name == "_" + methodParameters.ResultName)
                        {
                            appDataInfo.ResultsFormulaList.Add(value);
                        }
                    }
                    else if (type.Equals("System.String") &&
                             ((string)entry.GetReportParamValue(0)).ToLowerInvariant().Contains("out of range"))
                    {
                        // A string entry mentioning "out of range", in any casing, marks the main
                        // result as NaN; a later double entry with the ResultName can set it
                        // again.
                        appDataInfo.ResultValue = double.NaN;
                    }
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the chemometric view. Quant results are optional and are mapped per configured
        /// quant component, so the result list follows the method's component order, not the tree's
        /// order.
        /// </summary>
        public static ChemometricMethodDataInfo GetChemometricMethodDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            ChemometricMethodDataInfo info = new ChemometricMethodDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, false))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            ChemometricMethodParametersInfo methodParameters = null;
            string sampleType = "";
            Dictionary<string, string> workflowArgs = GetWorkflowArgs(blob);
            if (workflowArgs != null)
            {
                if (workflowArgs.ContainsKey("sampletype"))
                {
                    sampleType = workflowArgs["sampletype"];
                }
                if (workflowArgs.ContainsKey("MethodParams"))
                {
                    Dictionary<string, object> methodParams = JsonSerializer.DeserializeFromString<Dictionary<string, object>>(workflowArgs["MethodParams"]);
                    if (methodParams.ContainsKey("ChemometricMethod_Params"))
                    {
                        // An empty parameter string gives null parameters, and then no
                        // component results.
                        methodParameters = GetChemometricMethodParametersInfo(methodParams["ChemometricMethod_Params"] as string);
                    }
                }
            }

            info.DataBaseId = row.Id;
            GetCuvetteSettings(row, dataVector, info);
            info.BaselineWavelength = GetBaselineFromDv(dataVector);
            if (info.BaselineWavelength <= 0d)
            {
                info.BaselineCorrection = false;
            }
            else
            {
                info.BaselineCorrection = true;
                info.BaselineAbs = GetBaselineCorrectionAbs(dataVector);
            }
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            info.DataVector = dataVector;
            // Must be set before PopulateChemometricMethodDataInfo, which returns without adding
            // results when the parameters are null.
            info.MethodParametersInfo = methodParameters;
            if (blob.ContainsKey(QuantKey))
            {
                IReportable quantResults = SerializeUtils.DeSerializeSpectrumResults((string)blob[QuantKey]);
                info = PopulateChemometricMethodDataInfo(info, quantResults);
            }
            info.ApplicationType = "Chemometrics";
            info.ApplicationSubType = sampleType;
            if (blob.ContainsKey(LongestPedestalPathlengthKey))
            {
                info.PedestalPathLength = GetPedestalPathLength(blob);
            }
            return info;
        }

        /// <summary>
        /// Adds exactly one result per configured component, in the configured order. Each
        /// component takes the first double entry with the same name, compared by case-sensitive
        /// ordinal equality, in the first container that has one.
        /// </summary>
        public static ChemometricMethodDataInfo PopulateChemometricMethodDataInfo(ChemometricMethodDataInfo appDataInfo, IReportable quantResults)
        {
            if (quantResults == null || quantResults.SubComponents == null || appDataInfo.MethodParametersInfo == null)
            {
                return appDataInfo;
            }

            for (int componentIndex = 0; componentIndex < appDataInfo.MethodParametersInfo.QuantComponentList.Count; componentIndex++)
            {
                string componentName = appDataInfo.MethodParametersInfo.QuantComponentList[componentIndex].ComponentName;
                bool found = false;
                foreach (IReportable group in quantResults.SubComponents)
                {
                    if (group.GetReportParamCount() != 0)
                    {
                        continue;
                    }
                    foreach (IReportable entry in group.SubComponents)
                    {
                        // Only double entries match; a string entry with the component's name is
                        // passed over, and the search goes on.
                        if (entry.GetReportParamCount() > 0 &&
                            IsDoubleEntry(entry) &&
                            string.Equals(entry.GetReportParamName(0), componentName))
                        {
                            double value = (double)entry.GetReportParamValue(0);
                            appDataInfo.AddResult(componentName, value);
                            found = true;
                            break;
                        }
                    }
                    // Stops at the first match across all containers, so duplicates in later
                    // containers are ignored.
                    if (found)
                    {
                        break;
                    }
                }
                if (!found)
                {
                    // −1 marks a component with no matching result. For example, configured
                    // components X and Y with only X = 0.5 in the tree give results X = 0.5 and Y
                    // = −1.
                    appDataInfo.AddResult(componentName, -1d);
                }
            }
            return appDataInfo;
        }

        /// <summary>
        /// Builds the kinetics view. It reads the spectrum, the monitored-wavelength settings and a
        /// stage number and elapsed time, kept in the quant key as a plain dictionary rather than a
        /// result tree.
        /// </summary>
        public static KineticsMethodDataInfo GetKineticsMethodDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            KineticsMethodDataInfo info = new KineticsMethodDataInfo();
            if (row.MeasurementType == BlankMeasurementType && getBlank)
            {
                GetBlankDataInfo(row, info);
                return info;
            }
            if (!HasMeasurementData(row, false))
            {
                return info;
            }

            Dictionary<string, object> blob = GetBlob(row);
            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            info.DataVector = dataVector;
            info.SampleTime = FormatSampleTime(dataVector);
            info.SampleName = dataVector.Title;
            info.DataBaseId = row.Id;
            GetCuvetteSettings(row, dataVector, info);
            // Forced to true after GetCuvetteSettings, replacing whatever the spectrum's sampling
            // device implied.
            info.UseCuvette = true;

            // Reads WorkflowArgs with the blob indexer rather than GetWorkflowArgs, so this getter
            // requires the key to be present.
            Dictionary<string, string> workflowArgs = TypeSerializer.DeserializeFromString<Dictionary<string, string>>((string)blob[WorkflowArgsKey]);
            if (workflowArgs != null)
            {
                if (workflowArgs.ContainsKey("pathlength"))
                {
                    string pathlength = workflowArgs["pathlength"];
                    if (!string.IsNullOrEmpty(pathlength))
                    {
                        // A non-empty "pathlength" argument overrides the pathlength that
                        // GetCuvetteSettings took from the spectrum; empty text keeps the
                        // spectrum's value.
                        info.CuvettePathlength = ParseInvariantDouble(pathlength);
                    }
                }
                if (workflowArgs.ContainsKey("sampletype"))
                {
                    info.ApplicationSubType = workflowArgs["sampletype"];
                }
                if (workflowArgs.ContainsKey("settings"))
                {
                    info.MethodParametersInfo = TypeSerializer.DeserializeFromString<KineticsMethodParametersInfo>(workflowArgs["settings"]);
                    List<double> absorbances = new List<double>();
                    // One absorbance per monitored wavelength, in the same order, so
                    // WavelengthAbsorbanceList[i] belongs to WavelengthsToMonitor[i].
                    foreach (double wavelength in info.MethodParametersInfo.WavelengthsToMonitor)
                    {
                        double absorbance;
                        VectorTools.ExtractElement(dataVector, wavelength, out absorbance);
                        absorbances.Add(absorbance);
                    }
                    info.WavelengthAbsorbanceList = absorbances;
                }
            }

            if (blob.ContainsKey(QuantKey))
            {
                // Unlike the other getters, the quant text here is a serialized dictionary holding
                // kinetics progress values.
                Dictionary<string, object> quant = TypeSerializer.DeserializeFromString<Dictionary<string, object>>((string)blob[QuantKey]);
                if (quant.ContainsKey("StageNumber"))
                {
                    string stageNumber = quant["StageNumber"] as string;
                    if (!string.IsNullOrEmpty(stageNumber))
                    {
                        // int.Parse uses the current culture and throws on non-integer text; an
                        // empty or missing value leaves StageNumber unchanged.
                        info.StageNumber = int.Parse(stageNumber);
                    }
                }
                if (quant.ContainsKey("TotalElapsedTime"))
                {
                    string elapsedTime = quant["TotalElapsedTime"] as string;
                    if (!string.IsNullOrEmpty(elapsedTime))
                    {
                        TimeSpan totalElapsed = TypeSerializer.DeserializeFromString<TimeSpan>(elapsedTime);
                        // Elapsed time is reported in seconds only when settings exist and ask for
                        // seconds; otherwise in minutes, so 90 s of elapsed time gives 1.5.
                        if (info.MethodParametersInfo != null &&
                            info.MethodParametersInfo.TimeUnits == TimeUnitsEnum.Seconds)
                        {
                            info.VectorTime = totalElapsed.TotalSeconds;
                        }
                        else
                        {
                            info.VectorTime = totalElapsed.TotalMinutes;
                        }
                    }
                }
            }
            info.ApplicationType = "Kinetics";
            info.ApplicationSubType = "BasicKinetics";
            return info;
        }

        /// <summary>
        /// Maps each custom-method unit value to its display text, using the µ sign for micro
        /// units.
        /// </summary>
        public static string GetCustomMethodUnitsEnumString(CustomMethodUnitsEnum unitsEnum)
        {
            switch (unitsEnum)
            {
                case CustomMethodUnitsEnum.M:
                    return "M";
                case CustomMethodUnitsEnum.MolesL:
                    return "moles/L";
                case CustomMethodUnitsEnum.Mm:
                    return "mM";
                case CustomMethodUnitsEnum.Um:
                    return "µM";
                case CustomMethodUnitsEnum.PmoleUl:
                    return "pmole/µL";
                case CustomMethodUnitsEnum.Nm:
                    return "nM";
                case CustomMethodUnitsEnum.Gl:
                    return "g/L";
                case CustomMethodUnitsEnum.MgL:
                    return "mg/L";
                case CustomMethodUnitsEnum.UgL:
                    return "µg/L";
                case CustomMethodUnitsEnum.GMl:
                    return "g/mL";
                case CustomMethodUnitsEnum.MgMl:
                    return "mg/mL";
                case CustomMethodUnitsEnum.UgMl:
                    return "µg/mL";
                case CustomMethodUnitsEnum.UgUl:
                    return "µg/µL";
                case CustomMethodUnitsEnum.NgUl:
                    return "ng/µL";
                case CustomMethodUnitsEnum.NgNl:
                    return "ng/nL";
                case CustomMethodUnitsEnum.Percent:
                    return "%";
                case CustomMethodUnitsEnum.Iu:
                    return "IU";
                // Any value not listed, including new enum members, gives an empty string rather
                // than throwing.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns localized text for the three molecular-weight units and an empty string for any
        /// other value.
        /// </summary>
        public static string GetMoleWeightUnitsEnumString(MoleWeightUnitsEnum unitsEnum)
        {
            switch (unitsEnum)
            {
                case MoleWeightUnitsEnum.AtomicMassUnits:
                    return NDOStrings.strMoleWeightUnitsAtomicMass;
                case MoleWeightUnitsEnum.Daltons:
                    return NDOStrings.strMoleWeightUnitsDaltons;
                case MoleWeightUnitsEnum.KiloDaltons:
                    return NDOStrings.strMoleWeightUnitsKiloDaltons;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Looks up the collect-status parameter by name and returns its first baseline value; NaN
        /// means the spectrum has no parameter list or no such status.
        /// </summary>
        public static double GetBaselineCorrectionAbs(IDataVector dvSample)
        {
            IParamObjectList paramList = dvSample as IParamObjectList;
            double baselineAbs = double.NaN;
            if (paramList == null)
            {
                return baselineAbs;
            }
            UVCollectStatus status = paramList.GetParamObjectByName(UvCollectStatusName) as UVCollectStatus;
            if (status != null)
            {
                baselineAbs = status.BaselineValue1;
            }
            return baselineAbs;
        }

        /// <summary>
        /// Finds the baseline wavelength by scanning a UV spectrum's sub-components for the first
        /// collect status. Callers treat the 0 returned for other vectors, or for a spectrum
        /// without a status, as "no baseline correction".
        /// </summary>
        public static double GetBaselineFromDv(IDataVector dv)
        {
            UVSpectrum spectrum = dv as UVSpectrum;
            if (spectrum != null)
            {
                foreach (IReportable component in spectrum.SubComponents)
                {
                    UVCollectStatus status = component as UVCollectStatus;
                    if (status != null)
                    {
                        return status.BaselineWL1;
                    }
                }
            }
            return 0d;
        }

        /// <summary>
        /// Ranks status strings so merges can keep the most severe one: "Good" and "Unknown" are 0,
        /// "CantCalculate" is 1, and both warning limits are 2.
        /// </summary>
        public static int WibStatusStringToStatusLevel(string statusString)
        {
            switch (statusString)
            {
                case "Good":
                case "Unknown":
                    return 0;
                case "CantCalculate":
                    return 1;
                case "WarningAboveLimit":
                case "WarningBelowLimit":
                    return 2;
                // Unknown strings and null also rank 0, so they never replace a status and are
                // replaced by any ranked one.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Unpacks a protein deconvolution into pure values and up to four impurities. ExtCoeff
        /// must already be set, since the protein concentration is divided by it.
        /// </summary>
        public static void ExtractProteinWibDeconvolution(WibAnalysisResult analysisResult, ProteinDataInfo measurement)
        {
            if (measurement == null)
            {
                return;
            }
            // Both dictionaries are cast directly from the analysis result, so this method depends
            // on both being string-to-object dictionaries.
            Dictionary<string, object> results = (Dictionary<string, object>)analysisResult.WibResults;
            Dictionary<string, object> spectra = (Dictionary<string, object>)analysisResult.WibSpectra;

            if (results.ContainsKey("PureAvrA260280"))
            {
                measurement.DeconvolutionData.PureAvrA260280 = double.MinValue;
            }
            if (results.ContainsKey("PureAvrConc"))
            {
                // A later "ProteinConcentration" entry overwrites this value, because that step
                // runs after this one.
                measurement.DeconvolutionData.PureAvrConc = ParseInvariantDouble(results["PureAvrConc"].ToString());
            }
            if (results.ContainsKey("ProteinConfidenceLevel"))
            {
                measurement.DeconvolutionData.PurityConfidenceLevel = ParseInvariantDouble(results["ProteinConfidenceLevel"].ToString());
            }
            if (spectra.ContainsKey("PureSpectrum"))
            {
                measurement.DeconvolutionData.PureSpectrum = SerializeUtils.DeserializeDVFromString(spectra["PureSpectrum"].ToString());
            }
            if (results.ContainsKey("ProteinConcentration"))
            {
                double proteinConcentration = ParseInvariantDouble(results["ProteinConcentration"].ToString());
                // Converts the deconvolved concentration with the extinction coefficient: 1.5 × 10
                // / 15 gives 1.0.
                measurement.DeconvolutionData.PureAvrConc = proteinConcentration * 10d / measurement.ExtCoeff;
            }

            // Impurities are appended in the order of these four calls, and only those that
            // ReadImpurity finds in the results or spectra.
            DeconImpurity impurity = ReadImpurity(results, spectra, NDOStrings.deconImpurityNA,
                "NucleicAcidConcentration", "NucleicAcidConfidenceLevel", "NucleicAcidSpectrum");
            if (impurity != null)
            {
                measurement.DeconvolutionData.Impurities.Add(impurity);
            }
            impurity = ReadImpurity(results, spectra, NDOStrings.deconImpurityPhenol,
                "PhenolConcentration", "PhenolConfidenceLevel", "PhenolSpectrum");
            if (impurity != null)
            {
                measurement.DeconvolutionData.Impurities.Add(impurity);
            }
            impurity = ReadImpurity(results, spectra, NDOStrings.deconImpurityGUHCL,
                "GuanadineHClConcentration", "GuanadineConfidenceLevel", "GuanadineHCl_Spectrum");
            if (impurity != null)
            {
                measurement.DeconvolutionData.Impurities.Add(impurity);
            }
            impurity = ReadImpurity(results, spectra, NDOStrings.deconImpurityGUITC,
                "GuanadineITCConcentration", "GuanadineITCConfidenceLevel", "GuanadineITC_Spectrum");
            if (impurity != null)
            {
                measurement.DeconvolutionData.Impurities.Add(impurity);
            }
        }

        /// <summary>
        /// Unpacks a nucleic acid deconvolution into pure values and up to four impurities. Factor
        /// must already hold the value mapped from the quant results, because the pure
        /// concentration is scaled by it.
        /// </summary>
        public static void ExtractNucleicAcidWibDeconvolution(WibAnalysisResult analysisResult, NucleicAcidDataInfo measurement)
        {
            if (measurement == null)
            {
                return;
            }
            Dictionary<string, object> results = (Dictionary<string, object>)analysisResult.WibResults;
            Dictionary<string, object> spectra = (Dictionary<string, object>)analysisResult.WibSpectra;

            if (results.ContainsKey("PureAvrA260280"))
            {
                measurement.DeconvolutionData.PureAvrA260280 = double.MinValue;
            }
            if (results.ContainsKey("PureAvrA260230"))
            {
                measurement.DeconvolutionData.PureAvrA260230 = double.MinValue;
            }
            if (results.ContainsKey("PureAvrConc"))
            {
                double pureConcentration = ParseInvariantDouble(results["PureAvrConc"].ToString());
                // A stored pure concentration of 1.2 with a Factor of 50 gives 60.
                measurement.DeconvolutionData.PureAvrConc = pureConcentration * measurement.Factor;
            }
            if (spectra.ContainsKey("PureSpectrum"))
            {
                measurement.DeconvolutionData.PureSpectrum = SerializeUtils.DeserializeDVFromString(spectra["PureSpectrum"].ToString());
            }
            if (results.ContainsKey("PureConfidenceLevel"))
            {
                measurement.DeconvolutionData.PurityConfidenceLevel = ParseInvariantDouble(results["PureConfidenceLevel"].ToString());
            }

            // Impurities are appended in the order of these four calls; the first one reads
            // protein keys instead of nucleic acid keys.
            DeconImpurity impurity = ReadImpurity(results, spectra, NDOStrings.deconImpurityProtein,
                "ProteinConcentration", "ProteinConfidenceLevel", "ProteinSpectrum");
            if (impurity != null)
            {
                measurement.DeconvolutionData.Impurities.Add(impurity);
            }
            impurity = ReadImpurity(results, spectra, NDOStrings.deconImpurityPhenol,
                "PhenolConcentration", "PhenolConfidenceLevel", "PhenolSpectrum");
            if (impurity != null)
            {
                measurement.DeconvolutionData.Impurities.Add(impurity);
            }
            impurity = ReadImpurity(results, spectra, NDOStrings.deconImpurityGUHCL,
                "GuanadineHClConcentration", "GuanadineConfidenceLevel", "GuanadineHCl_Spectrum");
            if (impurity != null)
            {
                measurement.DeconvolutionData.Impurities.Add(impurity);
            }
            impurity = ReadImpurity(results, spectra, NDOStrings.deconImpurityGUITC,
                "GuanadineITCConcentration", "GuanadineITCConfidenceLevel", "GuanadineITC_Spectrum");
            if (impurity != null)
            {
                measurement.DeconvolutionData.Impurities.Add(impurity);
            }
        }

        /// <summary>
        /// Turns a serialized intensity-check dictionary into a result record. Empty input returns
        /// null, and every missing key gives null text or, for numeric fields, 0.
        /// </summary>
        public static IntensityCheckResultsInfo GetIntensityCheckResultsInfo(string dicString)
        {
            if (string.IsNullOrEmpty(dicString))
            {
                return null;
            }
            IntensityCheckResultsInfo info = new IntensityCheckResultsInfo();
            Dictionary<string, string> values = TypeSerializer.DeserializeFromString<Dictionary<string, string>>(dicString);

            string serialNumber, useCuvette, uvStatus, visStatus, biasStatus, uvTime, visTime;
            string bias, wavelengthShift, maxOffset, wave1, wave2, wave3, wave4, wave5;
            values.TryGetValue("serialnumber", out serialNumber);
            values.TryGetValue("usecuvette", out useCuvette);
            values.TryGetValue("UVStatus", out uvStatus);
            values.TryGetValue("VisStatus", out visStatus);
            values.TryGetValue("BiasStatus", out biasStatus);
            values.TryGetValue("IntegrationTimeUV", out uvTime);
            values.TryGetValue("IntegrationTimeVis", out visTime);
            values.TryGetValue("Bias", out bias);
            values.TryGetValue("WLShift", out wavelengthShift);
            values.TryGetValue("maxoffset", out maxOffset);
            // The five wave values are read by the exact stored key text and go into ValWave1
            // through ValWave5 in this order.
            values.TryGetValue("xe-260.70", out wave1);
            values.TryGetValue("xe-362.41", out wave2);
            values.TryGetValue("xe-484.43", out wave3);
            values.TryGetValue("xe-529.20", out wave4);
            values.TryGetValue("xe-823.16", out wave5);

            info.SerialNumber = serialNumber;
            // Only the exact lowercase "true" counts, so "True" or a missing value give false.
            info.UseCuvette = useCuvette == "true";
            info.UvStatus = uvStatus;
            info.VisStatus = visStatus;
            info.BiasStatus = biasStatus;
            info.StrUvTime = uvTime;
            info.StrVisTime = visTime;
            // Numeric values parse with the invariant culture; missing or malformed text gives 0.
            info.ValBias = ParseInvariantDouble(bias);
            info.ValOffset = ParseInvariantDouble(maxOffset);
            info.ValShift = ParseInvariantDouble(wavelengthShift);
            info.ValWave1 = ParseInvariantDouble(wave1);
            info.ValWave2 = ParseInvariantDouble(wave2);
            info.ValWave3 = ParseInvariantDouble(wave3);
            info.ValWave4 = ParseInvariantDouble(wave4);
            info.ValWave5 = ParseInvariantDouble(wave5);
            return info;
        }

        /// <summary>
        /// Builds a performance-verification spectrum record. Unlike the application getters, a
        /// blank row returns null when getBlank is false, and no BlankId or quant check is made.
        /// </summary>
        public static PvSpectraDataInfo GetPvSpectraDataInfo(MeasurementTableRow row, bool getBlank = false)
        {
            PvSpectraDataInfo info = new PvSpectraDataInfo();
            if (row.MeasurementType == BlankMeasurementType)
            {
                if (getBlank)
                {
                    GetBlankDataInfo(row, info);
                    return info;
                }
                return null;
            }

            Dictionary<string, object> blob = GetBlob(row);
            Guid replicateId;
            string sampleName;
            ReadPvHeader(blob, out replicateId, out sampleName);
            // The database id is the replicate group id rather than the row id, so rows of one
            // replicate group share it; it is Guid.Empty when the group id is missing or
            // malformed.
            info.DataBaseId = replicateId;
            info.ReplicateId = replicateId;
            info.SampleName = sampleName;
            info.ApplicationType = "Diagnostics";
            info.ApplicationSubType = "DiagnosticsPV";
            if (blob.ContainsKey(PassFailStatusKey))
            {
                string passFail = blob[PassFailStatusKey] as string;
                if (!string.IsNullOrEmpty(passFail))
                {
                    // The state is read only when the stored status text is non-empty, so the
                    // display status and message stay unset when there is no status.
                    info.PassFailStatus = ReadPvState(blob);
                    string displayStatus;
                    string message;
                    GetPvDisplayStatus(info.PassFailStatus, out displayStatus, out message);
                    info.PassFailDisplayStatus = displayStatus;
                    info.PassFailMessage = message;
                }
            }
            // The spectrum is optional; without it the record has no data vectors and no sample
            // time.
            if (blob.ContainsKey(DataVectorKey))
            {
                IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
                info.DataInfoList.Add(dataVector);
                info.SampleTime = FormatSampleTime(dataVector);
            }
            return info;
        }

        /// <summary>
        /// Same record as GetPvSpectraDataInfo without display text. Blank rows return null in
        /// every case, and a null spectrum is tolerated when formatting the time.
        /// </summary>
        public static PvSpectraDataInfo GetPvSpectraDataInfoWithoutMessage(MeasurementTableRow row)
        {
            if (row.MeasurementType == BlankMeasurementType)
            {
                return null;
            }
            PvSpectraDataInfo info = new PvSpectraDataInfo();
            Dictionary<string, object> blob = GetBlob(row);
            Guid replicateId;
            string sampleName;
            ReadPvHeader(blob, out replicateId, out sampleName);
            info.DataBaseId = replicateId;
            info.ReplicateId = replicateId;
            info.SampleName = sampleName;
            info.ApplicationType = "Diagnostics";
            info.ApplicationSubType = "DiagnosticsPV";
            if (blob.ContainsKey(PassFailStatusKey))
            {
                string passFail = blob[PassFailStatusKey] as string;
                if (!string.IsNullOrEmpty(passFail))
                {
                    info.PassFailStatus = ReadPvState(blob);
                }
            }
            if (blob.ContainsKey(DataVectorKey))
            {
                IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
                info.DataInfoList.Add(dataVector);
                // The vector is added even when deserialization returns null, but the time is
                // formatted only for a non-null vector.
                if (dataVector != null)
                {
                    info.SampleTime = FormatSampleTime(dataVector);
                }
            }
            return info;
        }

        /// <summary>
        /// Builds an intensity-check record for one spectrum. The spectrum title selects which of
        /// the UV, Vis or bias statuses applies; the beam path chooses between cuvette and pedestal
        /// cleaning messages.
        /// </summary>
        public static IntensityCheckSpectraDataInfo GetIntensityCheckSpectraDataInfo(MeasurementTableRow row)
        {
            IntensityCheckSpectraDataInfo info = new IntensityCheckSpectraDataInfo();
            string uvStatus = "";
            string visStatus = "";
            string biasStatus = "";
            bool useCuvette = false;
            Dictionary<string, object> blob = GetBlob(row);

            if (blob.ContainsKey(PassFailStatusKey))
            {
                string passFail = blob[PassFailStatusKey] as string;
                if (!string.IsNullOrEmpty(passFail))
                {
                    Dictionary<string, string> statuses = TypeSerializer.DeserializeFromString<Dictionary<string, string>>(passFail);
                    // TryGetValue sets the out value to null when a key is missing, replacing the
                    // empty default, so a missing status is null, not "".
                    statuses.TryGetValue("UVStatus", out uvStatus);
                    statuses.TryGetValue("VisStatus", out visStatus);
                    statuses.TryGetValue("BiasStatus", out biasStatus);
                }
            }
            if (blob.ContainsKey(WorkflowArgsKey))
            {
                string workflowArgs = blob[WorkflowArgsKey] as string;
                if (!string.IsNullOrEmpty(workflowArgs))
                {
                    string beamPath;
                    TypeSerializer.DeserializeFromString<Dictionary<string, string>>(workflowArgs).TryGetValue("beampath", out beamPath);
                    // Only the exact text "cuvette" selects cuvette messages; any other or missing
                    // beam path uses the pedestal message.
                    if (beamPath == "cuvette")
                    {
                        useCuvette = true;
                    }
                }
            }
            // Without a spectrum the record keeps only defaults, even though statuses may have
            // been read above.
            if (!blob.ContainsKey(DataVectorKey))
            {
                return info;
            }

            IDataVector dataVector = SerializeUtils.DeserializeDVFromString((string)blob[DataVectorKey]);
            info.DataVector = dataVector;
            info.DataBaseId = row.Id;
            info.SampleTime = FormatSampleTime(dataVector);
            info.ApplicationType = "Diagnostics";
            info.ApplicationSubType = "DiagnosticsIntensityCheck";
            string cleanMessage = useCuvette ? NDOStrings.strNeedToCleanCuvette : NDOStrings.strNeedToCleanPedestal;
            // Any title other than exactly "UV" or "Vis" is treated as the bias spectrum.
            if (dataVector.Title == "UV")
            {
                info.SampleName = NDOStrings.strUV;
                info.PassFailStatus = uvStatus;
                info.PassFailMessage = NDOStrings.strUvDataOK;
                info.PassFailDisplayStatus = NDOStrings.strPass;
                // Only the exact lowercase "fail" changes the display to a failure; any other
                // status, including null, shows a pass.
                if (uvStatus == "fail")
                {
                    info.PassFailDisplayStatus = NDOStrings.strFail;
                    info.PassFailMessage = cleanMessage;
                }
            }
            else if (dataVector.Title == "Vis")
            {
                info.SampleName = NDOStrings.strVis;
                info.PassFailStatus = visStatus;
                info.PassFailMessage = NDOStrings.strVisDataOK;
                info.PassFailDisplayStatus = NDOStrings.strPass;
                if (visStatus == "fail")
                {
                    info.PassFailDisplayStatus = NDOStrings.strFail;
                    info.PassFailMessage = cleanMessage;
                }
            }
            else
            {
                info.SampleName = NDOStrings.strBias;
                info.PassFailStatus = biasStatus;
                info.PassFailMessage = NDOStrings.strBiasDataOK;
                info.PassFailDisplayStatus = NDOStrings.strPass;
                if (biasStatus == "fail")
                {
                    // A bias failure gets its own message instead of the cleaning message used for
                    // UV and Vis failures.
                    info.PassFailDisplayStatus = NDOStrings.strFail;
                    info.PassFailMessage = NDOStrings.strInstrumentInCold;
                }
            }
            return info;
        }

        /// <summary>
        /// Builds the eight PV result rows with localized pass/fail text and display rounding.
        /// </summary>
        public static List<PvResultsInfo> GetPvResultList(string dicString)
        {
            return BuildPvResultList(dicString, true);
        }

        /// <summary>
        /// Builds the same rows without display text, using 4-decimal rounding for the error and
        /// absorbance rows.
        /// </summary>
        public static List<PvResultsInfo> GetPvResultListWithoutPassFaillMessage(string dicString)
        {
            return BuildPvResultList(dicString, false);
        }

        /// <summary>
        /// Produces one row per result name, each with one value per level in PvLevelKeys order.
        /// Every row shares the overall PV state and measurement count, and the display status and
        /// message are filled in only when withMessage is true.
        /// </summary>
        private static List<PvResultsInfo> BuildPvResultList(string dicString, bool withMessage)
        {
            Dictionary<string, string> values = TypeSerializer.DeserializeFromString<Dictionary<string, string>>(dicString);
            int measurementCount = 0;
            string measurementCountText;
            values.TryGetValue("NumberOfMeasurements", out measurementCountText);
            if (!string.IsNullOrEmpty(measurementCountText))
            {
                // int.TryParse uses the current culture; malformed text leaves the count at 0.
                int.TryParse(measurementCountText, out measurementCount);
            }
            string pvState;
            values.TryGetValue("PVState", out pvState);

            List<Dictionary<string, string>> levels = new List<Dictionary<string, string>>();
            // A missing level key leaves levelText null; the loop below treats a null level
            // dictionary as having no values.
            foreach (string levelKey in PvLevelKeys)
            {
                string levelText;
                values.TryGetValue(levelKey, out levelText);
                levels.Add(TypeSerializer.DeserializeFromString<Dictionary<string, string>>(levelText));
            }

            string displayStatus = null;
            string message = null;
            if (withMessage)
            {
                GetPvDisplayStatus(pvState, out displayStatus, out message);
            }

            // Must keep the same length and order as PvResultKeys, because both are indexed by
            // resultIndex.
            string[] resultNames =
            {
                NDOStrings.strTargetAbs, NDOStrings.strCurrentAbs, NDOStrings.strAverageAbs, NDOStrings.strPercentError,
                NDOStrings.strStdDev, NDOStrings.strMeasNm, NDOStrings.strCorrNm, NDOStrings.strIntMs
            };
            List<PvResultsInfo> results = new List<PvResultsInfo>();
            for (int resultIndex = 0; resultIndex < resultNames.Length; resultIndex++)
            {
                PvResultsInfo result = new PvResultsInfo
                {
                    ResultName = resultNames[resultIndex],
                    PassFailStatus = pvState,
                    NumMeasurementsComplete = measurementCount
                };
                if (withMessage)
                {
                    result.PassFailMessage = message;
                    result.PassFailDisplayStatus = displayStatus;
                }

                result.DataList = new List<string>();
                foreach (Dictionary<string, string> level in levels)
                {
                    string levelValue = null;
                    if (level != null)
                    {
                        // A missing level or key adds null, keeping DataList at one entry per
                        // level so columns stay aligned.
                        level.TryGetValue(PvResultKeys[resultIndex], out levelValue);
                    }
                    result.DataList.Add(levelValue);
                }

                // Rounding is applied per value; nulls stay null, but non-numeric text makes
                // FormatRounded throw.
                int digits = GetPvResultDigits(resultIndex, withMessage);
                if (digits >= 0)
                {
                    for (int levelIndex = 0; levelIndex < result.DataList.Count; levelIndex++)
                    {
                        result.DataList[levelIndex] = FormatRounded(result.DataList[levelIndex], digits);
                    }
                }
                results.Add(result);
            }
            return results;
        }

        /// <summary>
        /// Number of decimals shown for a performance verification result row, or -1 to keep the raw text.
        /// </summary>
        private static int GetPvResultDigits(int resultIndex, bool withMessage)
        {
            switch (resultIndex)
            {
                case 0:
                    return 5;
                case 1:
                case 2:
                case 4:
                    // With display text these rows round to 3 decimals; without it to 4, so
                    // "0.123456" becomes "0.123" or "0.1235".
                    return withMessage ? 3 : 4;
                case 3:
                    // The percent-error row rounds to 1 decimal with display text, so "2.345" is
                    // shown as "2.3".
                    return withMessage ? 1 : 4;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Casts the row's blob and reads its pedestal image data through the dictionary overload.
        /// </summary>
        public static PedestalImageCheckResultInfo GetPedestalImageResultInfo(MeasurementTableRow measurement)
        {
            return GetPedestalImageResultInfo((Dictionary<string, object>)measurement.Blob);
        }

        /// <summary>
        /// Reads the pedestal image check values from the serialized "DiagnosticsImageData" entry.
        /// Each numeric field defaults to 0 when missing or malformed, so a 0 cannot be told apart
        /// from an absent value.
        /// </summary>
        public static PedestalImageCheckResultInfo GetPedestalImageResultInfo(Dictionary<string, object> measurementBlob)
        {
            object imageData;
            measurementBlob.TryGetValue("DiagnosticsImageData", out imageData);
            Dictionary<string, object> values = TypeSerializer.DeserializeFromString<Dictionary<string, object>>((string)imageData);
            PedestalImageCheckResultInfo info = new PedestalImageCheckResultInfo();

            info.OffCenterOffsetPix = GetInvariantInt(values, "OffCenterOffsetPix");
            info.ClearColumnDiamPix = GetInvariantInt(values, "ClearColumnDiamPix");
            info.SymmetryCoefficient = GetInvariantFloat(values, "SymmetryCoefficient");
            info.LightScatterFactor = GetInvariantFloat(values, "LightScatterFactor");
            info.BubblenessFactor = GetInvariantFloat(values, "BubblenessFactor");
            info.DetectedBlobAreaPix = GetInvariantInt(values, "DetectedBlobAreaPix");
            info.AverageRoiIntensity = GetInvariantInt(values, "AverageROIIntensity");
            info.Sharpness = GetInvariantFloat(values, "Sharpness");
            object completionCode;
            values.TryGetValue("CompletionCode", out completionCode);
            // A missing completion code becomes an empty string rather than null.
            info.CompletionCode = (string)completionCode ?? string.Empty;
            info.DetectedPathlength = GetInvariantInt(values, "DetectedPathlength");
            info.LightScatterBackgroundStdDev = GetInvariantFloat(values, "LightScatterBackgroundStdDev");
            info.MaxFiltRingRad = GetInvariantInt(values, "MaxFiltRingRad");
            info.MinFiltRingRad = GetInvariantInt(values, "MinFiltRingRad");
            info.GrayscaleBackgroundAverage = GetInvariantInt(values, "GrayscaleBackgroundAverage");
            info.GrayscaleBackgroundStdDev = GetInvariantFloat(values, "GrayscaleBackgroundStdDev");
            info.NumberOfDetectedHorizontalEdges = GetInvariantInt(values, "NumberOfDetectedHorizontalEdges");
            info.SharpnessMin = GetInvariantFloat(values, "SharpnessMin");
            info.SharpnessMax = GetInvariantFloat(values, "SharpnessMax");
            info.BackgroundQualityMin = GetInvariantFloat(values, "BackgroundQualityMin");
            info.BackgroundQualityMax = GetInvariantFloat(values, "BackgroundQualityMax");
            info.BackgroundExposureMin = GetInvariantInt(values, "BackgroundExposureMin");
            info.BackgroundExposureMax = GetInvariantInt(values, "BackgroundExposureMax");
            info.EdgeMin = GetInvariantInt(values, "EdgeMin");
            info.EdgeMax = GetInvariantInt(values, "EdgeMax");
            return info;
        }

        /// <summary>
        /// Returns null for empty input, so callers can treat missing parameters and empty
        /// parameters alike.
        /// </summary>
        public static CustomMethodParametersInfo GetCustomMethodParametersInfo(string dicString)
        {
            if (string.IsNullOrEmpty(dicString))
            {
                return null;
            }
            return TypeSerializer.DeserializeFromString<CustomMethodParametersInfo>(dicString);
        }

        /// <summary>
        /// Returns null for empty input; the chemometric getter then skips mapping component
        /// results.
        /// </summary>
        public static ChemometricMethodParametersInfo GetChemometricMethodParametersInfo(string dicString)
        {
            if (string.IsNullOrEmpty(dicString))
            {
                return null;
            }
            return TypeSerializer.DeserializeFromString<ChemometricMethodParametersInfo>(dicString);
        }

        /// <summary>
        /// Copies cuvette and heater settings onto a data info. Returns without changes if any
        /// argument or the blob is null. Use-cuvette and pathlength come from the spectrum; stir
        /// and heater values come from optional blob keys.
        /// </summary>
        public static void GetCuvetteSettings(MeasurementTableRow row, IDataVector dvSample, BaseAppDataInfo dataInfo)
        {
            if (row == null || row.Blob == null || dvSample == null || dataInfo == null)
            {
                return;
            }
            Dictionary<string, object> blob = GetBlob(row);
            bool useCuvette = GetUseCuvette(dvSample);
            double pathlength = GetCuvettePathlength(dvSample);
            int stirSpeed = 0;
            if (blob.ContainsKey("stirspeed"))
            {
                // Present values must be invariant-culture integer strings; malformed text throws
                // FormatException instead of falling back to 0.
                stirSpeed = int.Parse((string)blob["stirspeed"], CultureInfo.InvariantCulture);
            }
            // Both heater temperatures default to 37 when their keys are absent.
            double heaterTemp = 37d;
            if (blob.ContainsKey("heatertemp"))
            {
                heaterTemp = double.Parse((string)blob["heatertemp"], CultureInfo.InvariantCulture);
            }
            double heaterTarget = 37d;
            if (blob.ContainsKey("heatertarget"))
            {
                heaterTarget = double.Parse((string)blob["heatertarget"], CultureInfo.InvariantCulture);
            }
            bool heaterOn = false;
            if (blob.ContainsKey("heateron"))
            {
                // bool.Parse ignores case, so "True" and "true" both work, but any other text
                // throws.
                heaterOn = bool.Parse((string)blob["heateron"]);
            }
            dataInfo.UseCuvette = useCuvette;
            dataInfo.CuvettePathlength = pathlength;
            dataInfo.StirSpeed = stirSpeed;
            dataInfo.HeaterTemp = heaterTemp;
            dataInfo.HeaterTarget = heaterTarget;
            dataInfo.HeaterOn = heaterOn;
        }

        /// <summary>
        /// Returns the first actual pathlength from the collect-status parameter, or 0 when the
        /// vector has no parameter list or no such status.
        /// </summary>
        public static double GetCuvettePathlength(IDataVector dvSample)
        {
            IParamObjectList paramList = dvSample as IParamObjectList;
            if (paramList != null)
            {
                UVCollectStatus status = paramList.GetParamObjectByName(UvCollectStatusName) as UVCollectStatus;
                if (status != null)
                {
                    return status.ActualPathlength1;
                }
            }
            return 0d;
        }

        public static bool GetUseCuvette(IDataVector dvSample)
        {
            bool useCuvette = false;
            IParamObjectList paramList = dvSample as IParamObjectList;
            if (paramList != null)
            {
                UVCollectStatus status = paramList.GetParamObjectByName(UvCollectStatusName) as UVCollectStatus;
                if (status != null)
                {
                    // Cuvette use is inferred from the sampling device name containing "Cuvette",
                    // compared case-sensitively; anything else, or no status at all, means
                    // pedestal.
                    useCuvette = status.SamplingDeviceName.Contains("Cuvette");
                }
            }
            return useCuvette;
        }
    }
}
