/*
 * Adds pass/fail status, display text, message and spectrum type strings to the shared sample
 * record.
 */
namespace DataStorage.SharedObjects
{
    public class IntensityCheckSpectraDataInfo : BaseAppDataInfo
    {
        public string PassFailStatus { get; set; }
        public string PassFailDisplayStatus { get; set; }
        public string PassFailMessage { get; set; }
        public string SpectrumType { get; set; }
    }
}
