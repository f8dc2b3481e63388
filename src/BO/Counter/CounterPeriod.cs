/*
 * Eight counter periods; AllTime is value 0, so it is the default.
 */
namespace Quarimex.Pos.Domain.BO.Counter
{
	public enum CounterPeriod
	{
		AllTime,
		Day,
		Week,
		Month,
		Quarter,
		Year, 
		WeekBegin,
		MonthBegin
	}
}
