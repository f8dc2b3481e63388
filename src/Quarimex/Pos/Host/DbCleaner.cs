/*
 * Backs up the working database and order storage to an app-data folder, then recreates the
 * working database.
 */
using System.IO;
using braratroNet.Common;
using braratroNet.Common.Domain.DAL;

namespace Quarimex.Pos.Host
{
    public static class DbCleaner
    {
        public static void CleanDb(DbInitializer dbInitializer)
        {
            dbInitializer.BackupDatabase(CommonConstants.GetAppDataLocation("midaRex"));
            Quarimex.Pos.Domain.Repositories.Order.BackupAndDeleteDataBase();

            // Recreation runs last so both backups capture the data before it is replaced.
            dbInitializer.RecreateWorkingDb();
        }

        /// <summary>
        /// Same order as CleanDb, but backups go to a subDirectory of that folder and order data
        /// uses BackupOldDatabaseFiles.
        /// </summary>
        public static void CleanDbAndBackupLiteDB(DbInitializer dbInitializer, string subDirectory)
        {
            var dbBackupDirectory = Path.Combine(CommonConstants.GetAppDataLocation("midaRex"), subDirectory);

            dbInitializer.BackupDatabase(dbBackupDirectory);

            Quarimex.Pos.Domain.Repositories.Order.BackupOldDatabaseFiles(dbBackupDirectory);

            dbInitializer.RecreateWorkingDb();
        }
    }
}
