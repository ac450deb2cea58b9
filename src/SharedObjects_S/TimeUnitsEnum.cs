/*
 * Time units, with seconds as 0 and minutes as 1.
 */
namespace DataStorage.SharedObjects_S
{
	public enum TimeUnitsEnum
	{
		Seconds = 0,

		Minutes = 1
	}
}
