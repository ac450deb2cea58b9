/*
 * Holds the per-sample state shared by every application data type in this set: identity and
 * selection flags, averaged absorbance readings, the spectrum vector, baseline, cuvette, stirrer
 * and heater settings, and analysis results. The other sample record classes here derive from it
 * and add only their own fields. The constructor creates an empty result list and an empty
 * deconvolution record, so readers need no null checks on a fresh instance. IsSample starts true
 * and all other values start at their defaults.
 */
using System;
using System.Collections.Generic;
using DataStorage.Schema;
using DataVectorInterfaces;

namespace DataStorage.SharedObjects
{
    public class BaseAppDataInfo
    {
        public BaseAppDataInfo()
        {
            WibResultList = new List<WibAnalysisResult>();
            DeconvolutionData = new DeconDataInfo();
            IsSample = true;
        }

        public bool IsSample { get; set; }
        public bool IsDirty { get; set; }
        public Guid DataBaseId { get; set; }
        public string SampleName { get; set; }
        public string SampleTime { get; set; }
        public bool Selected { get; set; }
        public double AvgConc { get; set; }
        public double AvgA260 { get; set; }
        public double AvgA280 { get; set; }
        public double AvgA260280 { get; set; }
        public double AvgA260230 { get; set; }
        public IDataVector DataVector { get; set; }
        public bool SelectedForUpdateName { get; set; }
        public bool BaselineCorrection { get; set; }
        public double BaselineWavelength { get; set; }
        public double BaselineAbs { get; set; }
        public string ApplicationType { get; set; }
        public string ApplicationSubType { get; set; }
        public bool UseCuvette { get; set; }
        public double CuvettePathlength { get; set; }
        public int StirSpeed { get; set; }
        public double HeaterTemp { get; set; }
        public double HeaterTarget { get; set; }
        public bool HeaterOn { get; set; }
        public string WibAnalysisStatus { get; set; }
        /// <summary>
        /// The private setter means callers add to or clear the list made in the constructor and
        /// cannot swap in another list.
        /// </summary>
        public List<WibAnalysisResult> WibResultList { get; private set; }
        public bool ShowWib { get; set; }
        public string DeconvolutionStatus { get; set; }
        /// <summary>
        /// Unlike WibResultList this has a public setter, so it can be replaced or set to null
        /// after construction.
        /// </summary>
        public DeconDataInfo DeconvolutionData { get; set; }
        public bool ShowDecon { get; set; }
        public int PedestalPathLength { get; set; }
    }
}
