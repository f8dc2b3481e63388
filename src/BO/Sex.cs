/*
 * NotSpecified is value 0, so an unset Sex defaults to it.
 */
namespace Quarimex.Pos.Domain.BO
{
	public enum Sex
	{
		NotSpecified,
		
		Male,
		
		Female
	}
}
