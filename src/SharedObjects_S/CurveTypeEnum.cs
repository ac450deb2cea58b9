/*
 * Lists curve fit types numbered 0 to 6, including the through-zero variants.
 */
namespace DataStorage.SharedObjects_S
{
	public enum CurveTypeEnum
	{
		Interpolation = 0,
		
		Linear = 1,
		
		LinearThruZero = 2,
		
		SecondOrderPoly = 3,
		
		SecondOrderPolyThruZero = 4,
		
		ThirdOrderPoly = 5,
		
		ThirdOrderPolyThruZero = 6
	}
}
