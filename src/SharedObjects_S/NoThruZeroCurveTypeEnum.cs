/*
 * Without through-zero variants, the numbers shift: SecondOrderPoly is 2 here but 3 in
 * CurveTypeEnum.
 */
namespace DataStorage.SharedObjects_S
{
    public enum NoThruZeroCurveTypeEnum
    {
        Interpolation = 0,

        Linear = 1,

        SecondOrderPoly = 2,
			
        ThirdOrderPoly = 3
    }
}
