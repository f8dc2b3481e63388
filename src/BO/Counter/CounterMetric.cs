namespace Quarimex.Pos.Domain.BO.Counter
{
	/// <summary>
	/// Values are implicit from 0; new metrics should be appended at the end so existing numbers
	/// stay the same.
	/// </summary>
	public enum CounterMetric
	{
		/// <summary>
		/// пополнение денежного счета
		/// </summary>
		RefillWalletCount,
		/// <summary>
		/// сумма счета
		/// </summary>
		OrdersSum,
		/// <summary>
		/// количество счетов
		/// </summary>
		OrdersCount,
		/// <summary>
		/// оплата со счета
		/// </summary>
		PayFromWallet
	}
}
