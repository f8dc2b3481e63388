/*
 * The target for deserializing a settings command's JSON. Every property is nullable, so a key
 * that is absent from the JSON stays null and its setting is left unchanged. Newtonsoft.Json
 * matches keys to property names.
 */
using System;

namespace Quarimex.Pos.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
    /// <summary>
    /// Parameters of a settings command; a null value leaves that setting as it is.
    /// </summary>
    public class PosSettingsParameters
    {
        public int? GuestsBatchSize { get; set; }
        /// <summary>
        /// TimeSpan values are read from strings such as "00:05:00".
        /// </summary>
        public TimeSpan? OfflineThreshold { get; set; }
        public int? SynchronizeTimeout { get; set; }
        public int? SingleGuestSynchronizeTimeout { get; set; }
        public int? GetCommandsTimeout { get; set; }
        public int? SynchronizeTtl { get; set; }
        public TimeSpan? SentDataExpirationPeriod { get; set; }
        public bool? UseHttpSync { get; set; }
        public int? TimeSynchronizeTimeout { get; set; }
        public int? SingleGuestSynchronizeTtl { get; set; }
        public TimeSpan? OfflinePeriod { get; set; }
        public bool? ComboAutoPickEnabled { get; set; }
        public int? ResyncIntervalInSeconds { get; set; }
        public bool? UseOnewaySync { get; set; }
    }
}
