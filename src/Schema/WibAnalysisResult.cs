namespace DataStorage.Schema
{
    /// <summary>
    /// One stored analysis result; WibResults and WibSpectra each hold a Dictionary&lt;string, object&gt;.
    /// </summary>
    public class WibAnalysisResult
    {
        public string ComponentName { get; set; }
        public string HelpStatus { get; set; }
        public object WibResults { get; set; }
        public object WibSpectra { get; set; }
    }
}
