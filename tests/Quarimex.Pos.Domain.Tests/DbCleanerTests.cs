/*
 * Tests for the database cleaner. Each test sets XDG_DATA_HOME to its own folder, writes an order
 * file and stores a settings row, then checks where the backups of both databases end up and that
 * the working database is empty afterwards.
 */
using System;
using System.IO;
using System.Linq;
using braratroNet.Common.Domain.DAL;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Host;
using Xunit;

namespace Quarimex.Pos.Domain.Tests
{
    /// <summary>
    /// Points the application's data folder at this test's own folder through XDG_DATA_HOME.
    /// </summary>
    public class DbCleanerTests : DatabaseTest
    {
        private readonly string dataFolder;
        private readonly string orderDatabase;

        public DbCleanerTests()
        {
            // The environment variable applies to the whole process; LocalApplicationData follows
            // it, so the order store's path falls inside this test's folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            dataFolder = Path.Combine(folder, "midaRex");
            Directory.CreateDirectory(dataFolder);
            orderDatabase = Path.Combine(dataFolder, "Orders.db");
            // The content "orders" is checked later to show that the backup holds the original
            // data.
            File.WriteAllText(orderDatabase, "orders");
            // A stored row lets the test show that the backup still holds it after the working
            // database is emptied.
            sessionManager.CallTransacted(s => s.Save(new OrganizationSettings { Name = "Cafe" }));
        }

        [Fact]
        public void CleanDb_BacksUpBothDatabasesAndRecreatesTheWorkingOne()
        {
            DbCleaner.CleanDb(dbInitializer);

            Assert.Null(TryGetSettings());
            Assert.False(File.Exists(orderDatabase));
            // Exactly one moved order file is expected, with a time suffix before .bak.
            Assert.Equal("orders", File.ReadAllText(Assert.Single(Directory.GetFiles(dataFolder, "Orders.db*.bak"))));
            // A second initializer opens the backup file without recreating it, so the old row can
            // still be read.
            var backup = new DbInitializer(Assert.Single(Directory.GetFiles(dataFolder, "pos_*.db")), typeof(OrganizationSettings).Assembly);
            Assert.Equal("Cafe", new SessionManager(backup.SessionFactory).CallTransacted(OrganizationSettingsManager.TryGetSettings).Name);
        }

        [Fact]
        public void CleanDbAndBackupLiteDB_PutsBothBackupsInTheSubfolder()
        {
            DbCleaner.CleanDbAndBackupLiteDB(dbInitializer, "backup");

            Assert.Null(TryGetSettings());
            var subfolder = Path.Combine(dataFolder, "backup");
            // The order file is expected under its plain name, without a time suffix.
            Assert.Equal(new[] { "Orders.db" }, Directory.GetFiles(subfolder, "Orders*").Select(Path.GetFileName));
            Assert.Single(Directory.GetFiles(subfolder, "pos_*.db"));
            // The working database's backup is expected only in the subfolder, not in the data
            // folder itself.
            Assert.Empty(Directory.GetFiles(dataFolder, "pos_*.db"));
        }
    }
}
