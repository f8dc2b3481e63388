/*
 * Two certificate kinds, with default int values 0 and 1 in declaration order.
 */
namespace Quarimex.Pos.Domain.BO.Certificate
{
	public enum CertificateType
	{
		SingleUse,
		MultipleUse
	}
}
