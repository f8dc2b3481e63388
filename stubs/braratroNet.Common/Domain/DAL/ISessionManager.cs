// Stand-in for the maker's braratroNet.Common library, which no registry serves: only the members
// the project calls.
using System;
using NHibernate;

namespace braratroNet.Common.Domain.DAL
{
    public interface ISessionManager
    {
        /// <summary>
        /// Opens a session, runs the call in a transaction, commits and returns the call's result.
        /// </summary>
        T CallTransacted<T>(Func<ISession, T> call);
    }
}
