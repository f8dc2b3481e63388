/*
 * Holds the in-process runtime state of a POS server: the endpoint and permission for syncing with
 * the main server, session and POS ids, exchange records and a set of flags. The constructor
 * prepares fresh exchange records, captures the machine name and generates a SessionId, and Init
 * then fills in the configured values. GetProperties exposes a few of these values as strings.
 * TryUpdateResyncInterval changes the resync interval, reports it to a subscriber and rolls back
 * on an exception.
 */
using System;
using System.Collections.Generic;
using braratroNet.Common;

namespace Quarimex.Pos.Domain
{
    public class PosServerState : IPropertiesProvider
    {
        private string bizDomainToSync;
        private int bizPortToSync;
        private string crmId;
        private bool isHttpSyncPermitted;
        private Guid? lastConfirmedSessionId;
        private Guid sessionId;
        private Guid posId;
        private readonly string machineName;
        private string assemblyVersion;
        private ExchangeWithMainInfo syncExchangeInfo;
        private ExchangeWithMainInfo getCommandsExchangeInfo;
        private bool isRabbitMqAvailable;
        private bool isLastVersion;
        private bool databaseEncryptionChanged;
        private long knownCommandsRevision;
        private bool maintenanceOnMain;
        private int resyncIntervalInSeconds;
        private bool needRestart;
        /// <summary>
        /// Only these two flags are volatile, so their latest value is read across threads without
        /// locking. Synchronization starts enabled.
        /// </summary>
        private volatile bool isStandaloneMode;
        private volatile bool isSynchronizationEnabled = true;

        public PosServerState()
        {
            // Runs first so SyncExchangeInfo and GetCommandsExchangeInfo are never null, even
            // before Init.
            ResetExchangeInfo();
            machineName = Environment.MachineName;
            // Each constructed instance gets a new random SessionId; LastConfirmedSessionId is a
            // separate value that comes from Init.
            SessionId = Guid.NewGuid();
        }
        
        public string BizDomainToSync
        {
            get { return bizDomainToSync; }
            set { bizDomainToSync = value; }
        }
        
        public int BizPortToSync
        {
            get { return bizPortToSync; }
            set { bizPortToSync = value; }
        }
        
        public string CrmId
        {
            get { return crmId; }
            set { crmId = value; }
        }
        
        public bool IsHttpSyncPermitted
        {
            get { return isHttpSyncPermitted; }
            set { isHttpSyncPermitted = value; }
        }

        public bool IsSynchronizationEnabled
        {
            get { return isSynchronizationEnabled; }
            set { isSynchronizationEnabled = value; }
        }

        public Guid? LastConfirmedSessionId
        {
            get { return lastConfirmedSessionId; }
            set { lastConfirmedSessionId = value; }
        }

        public Guid SessionId
        {
            get { return sessionId; }
            private set { sessionId = value; }
        }

        public Guid PosId
        {
            get { return posId; }
            private set { posId = value; }
        }
        
        public string MachineName
        {
            get { return machineName; }
        }

        public string AssemblyVersion
        {
            get { return assemblyVersion; }
            private set { assemblyVersion = value; }
        }

        public ExchangeWithMainInfo SyncExchangeInfo
        {
            get { return syncExchangeInfo; }
            private set { syncExchangeInfo = value; }
        }

        public ExchangeWithMainInfo GetCommandsExchangeInfo
        {
            get { return getCommandsExchangeInfo; }
            private set { getCommandsExchangeInfo = value; }
        }

        public bool IsRabbitMqAvailable
        {
            get { return isRabbitMqAvailable; }
            set { isRabbitMqAvailable = value; }
        }

        public bool IsLastVersion
        {
            get { return isLastVersion; }
            set { isLastVersion = value; }
        }

        public bool DatabaseEncryptionChanged
        {
            get { return databaseEncryptionChanged; }
            set { databaseEncryptionChanged = value; }
        }

        public long KnownCommandsRevision
        {
            get { return knownCommandsRevision; }
            set { knownCommandsRevision = value; }
        }

        public bool MaintenanceOnMain
        {
            get { return maintenanceOnMain; }
            set { maintenanceOnMain = value; }
        }

        public int ResyncIntervalInSeconds
        {
            get { return resyncIntervalInSeconds; }
        }

        /// <summary>
        /// Because this is a Func event, invoking it with several subscribers returns only the last
        /// handler's result.
        /// </summary>
        public event Func<int, bool> ResyncIntervalInSecondsChanged;

        public bool NeedRestart
        {
            get { return needRestart; }
            set { needRestart = value; }
        }

        public bool IsStandaloneMode
        {
            get { return isStandaloneMode; }
            set { isStandaloneMode = value; }
        }

        /// <summary>
        /// assemblyVersion must not be null, since ToString is called on it. The interval is
        /// written straight to the field, so ResyncIntervalInSecondsChanged is not raised here.
        /// </summary>
        public void Init(Version assemblyVersion, Guid posId, Guid? lastConfirmedSessionId, string bizDomainToSync, int bizPortToSync, bool isHttpSyncPermitted, string crmId, int resyncIntervalInSeconds)
        {
            AssemblyVersion = assemblyVersion.ToString();
            PosId = posId;
            LastConfirmedSessionId = lastConfirmedSessionId;
            IsHttpSyncPermitted = isHttpSyncPermitted;
            BizDomainToSync = bizDomainToSync;
            BizPortToSync = bizPortToSync;
            CrmId = crmId;
            this.resyncIntervalInSeconds = resyncIntervalInSeconds;
        }

        /// <summary>
        /// Replaces both records with new empty ones; references obtained earlier keep their old
        /// values.
        /// </summary>
        internal void ResetExchangeInfo()
        {
            SyncExchangeInfo = new ExchangeWithMainInfo();
            GetCommandsExchangeInfo = new ExchangeWithMainInfo();
        }

        public IDictionary<string, string> GetProperties()
        {
            // A new dictionary is built on each call; CrmId and AssemblyVersion are null until
            // Init sets them.
            return new Dictionary<string, string>
            {
                {nameof(PosId), PosId.ToString()},
                {nameof(CrmId), CrmId},
                {nameof(AssemblyVersion), AssemblyVersion},
                {nameof(MachineName), MachineName},
                {nameof(IsStandaloneMode), IsStandaloneMode.ToString()}
            };
        }

        /// <summary>
        /// Разово меняет интервал пересинхронизации настроек с центральным сервером.
        /// Если интервал был изменён, то вызывается <see cref="ResyncIntervalInSecondsChanged"/> для обновления состояния планировщика.
        /// </summary>
        /// <returns>результат обработчика <see cref="ResyncIntervalInSecondsChanged"/>; false - если обработчика нет или произошла ошибка</returns>
        public bool TryUpdateResyncInterval(int resyncInSeconds)
        {
            // prevIntervalRef is assigned before anything that can throw, so in the catch it
            // always holds the old interval. The handler is invoked even when the value is
            // unchanged.
            int? prevIntervalRef = null;
            try
            {
                prevIntervalRef = resyncIntervalInSeconds;
                // The new value is stored before the handler runs, so the handler sees it through
                // ResyncIntervalInSeconds. Example: with the interval at 60 and a call with 30,
                // the field stays 30 and false is returned when there is no handler. The field
                // also stays 30 when the handler returns false.
                resyncIntervalInSeconds = resyncInSeconds;
                return ResyncIntervalInSecondsChanged != null ? ResyncIntervalInSecondsChanged(resyncInSeconds) : false;
            }
            catch
            {
                // Example: with the interval at 60, a call with 30 and a handler that throws, the
                // field is restored to 60 and false is returned.
                if (prevIntervalRef != null)
                {
                    resyncIntervalInSeconds = prevIntervalRef.Value;
                }
                
                return false;
            }
        }
    }
}
