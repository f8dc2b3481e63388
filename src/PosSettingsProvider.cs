/*
 * Reads the single PosSettings record for callers, with each call going through its own
 * CallTransacted on the injected session manager.
 */
using Quarimex.Pos.Domain.BO;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate;
using NHibernate;

namespace Quarimex.Pos.Domain
{
    public class PosSettingsProvider : IPosSettingsProvider
    {
        private readonly ISessionManager sessionManager;

        public PosSettingsProvider(ISessionManager sessionManager)
        {
            this.sessionManager = sessionManager;
        }

        public PosSettings GetPosSettings()
        {
            // GetPosSettings uses GetSingleton and TryGetPosSettings uses TryGetSingleton; the
            // rest of this code treats the Try form as yielding null when no record exists.
            return this.sessionManager.CallTransacted(
                (ISession session) =>
                {
                    return session.GetSingleton<PosSettings>();
                });
        }

        public PosSettings TryGetPosSettings()
        {
            return this.sessionManager.CallTransacted(
                (ISession session) =>
                {
                    return session.TryGetSingleton<PosSettings>();
                });
        }
    }
}
