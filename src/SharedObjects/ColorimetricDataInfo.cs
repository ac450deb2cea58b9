/*
 * Extends the shared sample record with standard and replicate grouping, a concentration, an
 * average absorbance, and per-replicate absorbances and vectors. StandardDataVectors groups a
 * standards vector, an absorbance-concentration pairs vector, a fit value and a curve type.
 */
using System;
using System.Collections.Generic;
using DataVectorInterfaces;

namespace DataStorage.SharedObjects
{
    public class ColorimetricDataInfo : BaseAppDataInfo
    {
        public bool IsStandard { get; set; }
        public Guid ReplicateGroupId { get; set; }
        public Guid ExperimentID { get; set; }
        public int NumReplicate { get; set; }
        public int ReplicateIndex { get; set; }
        public double Concentration { get; set; }
        public double AvgAbs { get; set; }
        public List<double> ReplicateAbs { get; set; }
        public List<IDataVector> ReplicateDataVector { get; set; }
    }

    public class StandardDataVectors
    {
        public IDataVector StandardsDataVector { get; set; }
        public IDataVector AbsConcPairsDataVector { get; set; }
        /// <summary>
        /// The fit value is held as text, not as a number.
        /// </summary>
        public string R2Value { get; set; }
        public string CurveType { get; set; }
    }
}
