/*
 * Holds POS synchronization and guest settings that the main server can change by command.
 * ApplyCommand deserializes the command's JSON parameters. For each value that is present and
 * differs from the current one, it assigns the value through the property setter, which logs a
 * warning with the old and new values. GuestsBatchSize also raises GuestsBatchSizeUpdated. Until a
 * command sets them, the fields keep their type defaults: 0, TimeSpan.Zero or false.
 */
using System;
using braratroNet.Common;
using braratroNet.Common.Logging;

namespace Quarimex.Pos.Domain
{
    public class PosSettingsManager
    {
        /// <summary>
        /// An instance field, so each manager holds its own logger reference.
        /// </summary>
        private readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(PosSettingsManager));
        
        public int GuestsBatchSize 
        { 
            get => guestsBatchSize;
            set
            {
                // Every setter logs at warning level, even when the value is set to what it
                // already was; only ApplyCommand filters out unchanged values.
                Log.WarnFormat($"{nameof(GuestsBatchSize)} has been changed from {guestsBatchSize} to {value}");
                guestsBatchSize = value;
                // Raised after the field is assigned, so a handler reading GuestsBatchSize sees
                // the new value. With no subscribers the null-conditional call does nothing.
                GuestsBatchSizeUpdated?.Invoke(value);
            }
        }

        /// <summary>
        /// Raised with the new batch size each time the GuestsBatchSize setter runs.
        /// </summary>
        public event Action<int> GuestsBatchSizeUpdated;

        /// <summary>
        /// This setter and the ones below only store and log the value; no event is raised for
        /// them.
        /// </summary>
        public TimeSpan OfflineThreshold 
        { 
            get => offlineThreshold;
            set
            {
                Log.WarnFormat($"{nameof(OfflineThreshold)} has been changed from {offlineThreshold} to {value}");
                offlineThreshold = value;
            }
        }

        public int SynchronizeTimeout 
        { 
            get => synchronizeTimeout;
            set
            {
                Log.WarnFormat($"{nameof(SynchronizeTimeout)} has been changed from {synchronizeTimeout} to {value}");
                synchronizeTimeout = value;
            }
        }

        public int SingleGuestSynchronizeTimeout 
        { 
            get => singleGuestSynchronizeTimeout;
            set
            {
                Log.WarnFormat($"{nameof(SingleGuestSynchronizeTimeout)} has been changed from {singleGuestSynchronizeTimeout} to {value}");
                singleGuestSynchronizeTimeout = value;
            }
        }

        public int GetCommandsTimeout 
        { 
            get => getCommandsTimeout;
            set
            {
                Log.WarnFormat($"{nameof(GetCommandsTimeout)} has been changed from {getCommandsTimeout} to {value}");
                getCommandsTimeout = value;
            }
        }

        public int SynchronizeTtl 
        { 
            get => synchronizeTtl;
            set
            {
                Log.WarnFormat($"{nameof(SynchronizeTtl)} has been changed from {synchronizeTtl} to {value}");
                synchronizeTtl = value;
            }
        }

        public TimeSpan SentDataExpirationPeriod 
        { 
            get => sentDataExpirationPeriod;
            set
            {
                Log.WarnFormat($"{nameof(SentDataExpirationPeriod)} has been changed from {sentDataExpirationPeriod} to {value}");
                sentDataExpirationPeriod = value;
            }
        }

        /// <summary>
        /// Only this flag changes; PosServerState.IsHttpSyncPermitted is a separate value that is
        /// not touched here.
        /// </summary>
        public bool UseHttpSync 
        { 
            get => useHttpSync;
            set
            {
                Log.WarnFormat($"{nameof(UseHttpSync)} has been changed from {useHttpSync} to {value}");
                useHttpSync = value;
            }
        }

        public int TimeSynchronizeTimeout 
        { 
            get => timeSynchronizeTimeout;
            set
            {
                Log.WarnFormat($"{nameof(TimeSynchronizeTimeout)} has been changed from {timeSynchronizeTimeout} to {value}");
                timeSynchronizeTimeout = value;
            }
        }

        public int SingleGuestSynchronizeTtl 
        { 
            get => singleGuestSynchronizeTtl;
            set
            {
                Log.WarnFormat($"{nameof(SingleGuestSynchronizeTtl)} has been changed from {singleGuestSynchronizeTtl} to {value}");
                singleGuestSynchronizeTtl = value;
            }
        }

        public TimeSpan OfflinePeriod 
        { 
            get => offlinePeriod;
            set
            {
                Log.WarnFormat($"{nameof(OfflinePeriod)} has been changed from {offlinePeriod} to {value}");
                offlinePeriod = value;
            }
        }

        public bool ComboAutoPickEnabled 
        { 
            get => comboAutoPickEnabled;
            set
            {
                Log.WarnFormat($"{nameof(ComboAutoPickEnabled)} has been changed from {comboAutoPickEnabled} to {value}");
                comboAutoPickEnabled = value;
            }
        }

        /// <summary>
        /// Kept apart from PosServerState.ResyncIntervalInSeconds; nothing in this class passes the
        /// value on or raises an event for it.
        /// </summary>
        public int ResyncIntervalInSeconds 
        { 
            get => resyncIntervalInSeconds;
            set
            {
                Log.WarnFormat($"{nameof(ResyncIntervalInSeconds)} has been changed from {resyncIntervalInSeconds} to {value}");
                resyncIntervalInSeconds = value;
            }
        }

        public bool UseOnewaySync 
        { 
            get => useOnewaySync;
            set
            {
                Log.WarnFormat($"{nameof(UseOnewaySync)} has been changed from {useOnewaySync} to {value}");
                useOnewaySync = value;
            }
        }

        public void ApplyCommand(Server.Contracts.Data.Synchronize.ServerCommands.ServerCommand command)
        {
            // FromJson is called on the JSON string, and its result is used without a null check,
            // so the parameters object itself must deserialize.
            var settingsParameters = command.CommandParametersJson
                .FromJson<Server.Contracts.Data.Synchronize.ServerCommands.Parameters.PosSettingsParameters>();

            // Each line applies one setting. The pattern "is int gbs" matches only a nullable with
            // a value, so an absent setting keeps the current one. Example: with the current value
            // at 500, an incoming null or 500 leaves it unchanged with no log. An incoming 1000
            // logs "changed from 500 to 1000" and raises GuestsBatchSizeUpdated.
            if (settingsParameters.GuestsBatchSize is int gbs && GuestsBatchSize != gbs) GuestsBatchSize = gbs;
            // Settings are applied in this order, so a GuestsBatchSizeUpdated handler runs while
            // the later fields below still hold their old values.
            if (settingsParameters.OfflineThreshold is TimeSpan ot && OfflineThreshold != ot) OfflineThreshold = ot;
            if (settingsParameters.SynchronizeTimeout is int st && SynchronizeTimeout != st) SynchronizeTimeout = st;
            if (settingsParameters.SingleGuestSynchronizeTimeout is int sgst && SingleGuestSynchronizeTimeout != sgst) SingleGuestSynchronizeTimeout = sgst;
            if (settingsParameters.GetCommandsTimeout is int gct && GetCommandsTimeout != gct) GetCommandsTimeout = gct;
            if (settingsParameters.SynchronizeTtl is int sttl && SynchronizeTtl != sttl) SynchronizeTtl = sttl;
            // TimeSpan values compare by ticks, so a period of equal length given in different
            // units is treated as unchanged.
            if (settingsParameters.SentDataExpirationPeriod is TimeSpan sdep && SentDataExpirationPeriod != sdep) SentDataExpirationPeriod = sdep;
            if (settingsParameters.UseHttpSync is bool uhs && UseHttpSync != uhs) UseHttpSync = uhs;
            if (settingsParameters.TimeSynchronizeTimeout is int tst && TimeSynchronizeTimeout != tst) TimeSynchronizeTimeout = tst;
            if (settingsParameters.SingleGuestSynchronizeTtl is int sgsttl && SingleGuestSynchronizeTtl != sgsttl) SingleGuestSynchronizeTtl = sgsttl;
            if (settingsParameters.OfflinePeriod is TimeSpan op && OfflinePeriod != op) OfflinePeriod = op;
            if (settingsParameters.ComboAutoPickEnabled is bool cape && ComboAutoPickEnabled != cape) ComboAutoPickEnabled = cape;
            if (settingsParameters.ResyncIntervalInSeconds is int riis && ResyncIntervalInSeconds != riis) ResyncIntervalInSeconds = riis;
            if (settingsParameters.UseOnewaySync is bool uos && UseOnewaySync != uos) UseOnewaySync = uos;
        }
        
        /// <summary>
        /// Backing fields for the properties above; they are declared after the methods but hold
        /// their defaults before any member runs.
        /// </summary>
        private int guestsBatchSize;
        private TimeSpan offlineThreshold;
        private int synchronizeTimeout;
        private int singleGuestSynchronizeTimeout;
        private int getCommandsTimeout;
        private int synchronizeTtl;
        private TimeSpan sentDataExpirationPeriod;
        private bool useHttpSync;
        private int timeSynchronizeTimeout;
        private int singleGuestSynchronizeTtl;
        private TimeSpan offlinePeriod;
        private bool comboAutoPickEnabled;
        private int resyncIntervalInSeconds;
        private bool useOnewaySync;
    }
}
