// Stand-in for the maker's braratroNet.Common library, which no registry serves: the working
// database as one SQLite file, mapped by the hbm.xml resources of the given assembly.
using System;
using System.IO;
using System.Reflection;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Tool.hbm2ddl;

namespace braratroNet.Common.Domain.DAL
{
    public class DbInitializer
    {
        private readonly string databasePath;
        private readonly Configuration configuration;
        private ISessionFactory sessionFactory;

        public DbInitializer(string databasePath, Assembly mappingsAssembly)
        {
            this.databasePath = databasePath;
            configuration = new Configuration().DataBaseIntegration(db =>
            {
                db.Dialect<SQLiteDialect>();
                db.Driver<SqliteDriver>();
                db.ConnectionString = "Data Source=" + databasePath;
                db.KeywordsAutoImport = Hbm2DDLKeyWords.None;
            });
            configuration.AddAssembly(mappingsAssembly);
        }

        public ISessionFactory SessionFactory => sessionFactory ??= configuration.BuildSessionFactory();

        /// <summary>
        /// Copies the working database file into the folder, which is created when missing; each
        /// copy's name carries the time it was taken.
        /// </summary>
        public void BackupDatabase(string directory)
        {
            Directory.CreateDirectory(directory);
            var backupName = $"{Path.GetFileNameWithoutExtension(databasePath)}_{DateTime.Now:yyyyMMdd_HHmmss_fffffff}{Path.GetExtension(databasePath)}";
            File.Copy(databasePath, Path.Combine(directory, backupName));
        }

        /// <summary>
        /// Drops and recreates the schema of the mapped entities, leaving the working database empty.
        /// </summary>
        public void RecreateWorkingDb()
        {
            new SchemaExport(configuration).Create(false, true);
        }
    }
}
