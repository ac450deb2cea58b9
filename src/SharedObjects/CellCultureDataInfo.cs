/*
 * Adds six absorbance, factor and cell-count values to the shared sample record; it only stores
 * data and computes nothing.
 */
namespace DataStorage.SharedObjects
{
    public class CellCultureDataInfo : BaseAppDataInfo
    {
        public double Abs600 { get; set; }
        public double AbsCorr { get; set; }
        public double Nm { get; set; }
        public double AbsAtNm { get; set; }
        public double A600Factor { get; set; }
        public double NumberCellsML { get; set; }
    }
}
