/*
 * Five program kinds, numbered 0 to 4 in declaration order.
 */
namespace Quarimex.Pos.Domain.BO
{
	public enum ProgramType
	{
		Money,
		Bonus,
		Product,
		Discount,
		Certificate,
	}


}
