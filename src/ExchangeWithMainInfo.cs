/*
 * Records the time and outcome of the latest exchange with the main server, with successes and
 * errors kept apart.
 */
using System;

namespace Quarimex.Pos.Domain
{
    public class ExchangeWithMainInfo
    {
        public DateTime? LastExchangeTime { get; private set; }
        public DateTime? LastSuccessExchangeTime { get; private set; }
        public DateTime? LastErrorExchangeTime { get; private set; }
        public string LastErrorExchangeMessage { get; private set; }

        /// <summary>
        /// A success leaves the last error time and message untouched, so compare the two times to
        /// see which came last.
        /// </summary>
        public void ApplySuccessExchange(DateTime exchangeTime)
        {
            LastExchangeTime = exchangeTime;
            LastSuccessExchangeTime = exchangeTime;
        }

        public void ApplyErrorExchange(DateTime exchangeTime, string errorMessage)
        {
            LastExchangeTime = exchangeTime;
            LastErrorExchangeTime = exchangeTime;
            LastErrorExchangeMessage = errorMessage;
        }
    }
}
