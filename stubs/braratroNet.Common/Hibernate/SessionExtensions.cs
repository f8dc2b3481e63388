// Stand-in for the maker's braratroNet.Common library, which no registry serves: only the members
// the project calls.
using System;
using System.Linq;
using NHibernate;

namespace braratroNet.Common.Hibernate
{
    public static class SessionExtensions
    {
        /// <summary>
        /// The one stored row of T, or null when there is none.
        /// </summary>
        public static T TryGetSingleton<T>(this ISession session) where T : class
        {
            return session.Query<T>().SingleOrDefault();
        }

        public static T GetSingleton<T>(this ISession session) where T : class
        {
            return session.TryGetSingleton<T>() ??
                throw new InvalidOperationException($"{typeof(T).Name} does not exist.");
        }
    }
}
