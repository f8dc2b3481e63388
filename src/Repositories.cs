using System;
using System.IO;
using braratroNet.Common;
using NHibernate;

namespace Quarimex.Pos.Domain
{
    /// <summary>
    /// The repositories of the domain's stores.
    /// </summary>
    public static class Repositories
    {
        /// <summary>
        /// Stores the OrganizationSettings row through the session it is given.
        /// </summary>
        public static class OrganizationSettings
        {
            public static void Add(ISession session, BO.OrganizationSettings settings)
            {
                session.Save(settings);
            }

            public static void Update(ISession session, BO.OrganizationSettings settings)
            {
                session.Update(settings);
            }
        }

        /// <summary>
        /// The order store, a LiteDB database file in the application's data folder. Where the file
        /// does not exist yet there is nothing to back up.
        /// </summary>
        public static class Order
        {
            private static string DatabasePath => Path.Combine(CommonConstants.GetAppDataLocation("midaRex"), "Orders.db");

            /// <summary>
            /// Keeps the database file beside itself under a backup name that carries the time, so
            /// the next start begins with an empty order store.
            /// </summary>
            public static void BackupAndDeleteDataBase()
            {
                if (File.Exists(DatabasePath))
                {
                    File.Move(DatabasePath, $"{DatabasePath}.{DateTime.Now:yyyyMMdd_HHmmss_fffffff}.bak");
                }
            }

            public static void BackupOldDatabaseFiles(string directory)
            {
                Directory.CreateDirectory(directory);
                if (File.Exists(DatabasePath))
                {
                    File.Copy(DatabasePath, Path.Combine(directory, Path.GetFileName(DatabasePath)), true);
                }
            }
        }
    }
}
