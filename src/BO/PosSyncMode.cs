/*
 * Byte-backed sync modes; FullSync is 0 and the default when unset.
 */
namespace Quarimex.Pos.Domain.BO
{
	public enum PosSyncMode : byte
	{
		FullSync,
		SyncVisitedGuests,
		DoNotSync,
	}
}
