/*
 * Holds one instrument connection entry: raw and formatted IP address text, instrument and PC
 * descriptions, a validity flag, status text and an enabled flag.
 */
namespace DataStorage.SharedObjects_S
{
    public class InstrumentConnectionInfo
    {
        public string StrIpAddress { get; set; }
        public string StrFormattedIpAddress { get; set; }
        public string Description { get; set; }
        public string PcDescription { get; set; }
        public bool ConnectionValid { get; set; }
        public string ConnectionStatus { get; set; }
        public bool Enabled { get; set; }
    }
}
