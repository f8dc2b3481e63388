namespace Quarimex.Pos.Domain.BO.Transaction
{
    using System;

    /// <summary>
    /// Holds the time and amount of one closed order; CreatedOn keeps its UTC offset.
    /// </summary>
    public sealed class CloseOrderTransactionInfo
    {
        /// <summary>
        ///     Gets or sets created on.
        /// </summary>
        public DateTimeOffset CreatedOn { get; set; }

        /// <summary>
        ///     Gets or sets sum.
        /// </summary>
        public decimal Sum { get; set; }
    }
}
