using System;

namespace DataStorage.Schema
{
    /// <summary>
    /// One stored measurement row. Blob holds a Dictionary&lt;string, object&gt; with the serialized
    /// spectrum, quant results, workflow arguments and analysis results.
    /// </summary>
    public class MeasurementTableRow
    {
        public Guid Id { get; set; }
        public Guid ExperimentId { get; set; }
        public Guid BlankId { get; set; }
        public string MeasurementType { get; set; }
        public object Blob { get; set; }
    }
}
