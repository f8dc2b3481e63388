// Stand-in for the maker's braratroNet.Common library, which no registry serves: the session
// manager over an NHibernate session factory.
using System;
using NHibernate;

namespace braratroNet.Common.Domain.DAL
{
    public class SessionManager : ISessionManager
    {
        private readonly ISessionFactory sessionFactory;

        public SessionManager(ISessionFactory sessionFactory)
        {
            this.sessionFactory = sessionFactory;
        }

        public T CallTransacted<T>(Func<ISession, T> call)
        {
            using (var session = sessionFactory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                var result = call(session);
                transaction.Commit();
                return result;
            }
        }
    }
}
