/*
 * Base class for the database tests. xUnit builds a new instance for each test, so each
 * constructor creates its own SQLite file in a new temporary folder, recreates the schema and
 * wraps the file in a session manager. RecordingLog collects the logged text so the tests can
 * assert on it.
 */
using System.Collections.Generic;
using System.IO;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Logging;
using Quarimex.Pos.Domain.BO;

namespace Quarimex.Pos.Domain.Tests
{
    /// <summary>
    /// A fresh working database in its own temporary folder for each test.
    /// </summary>
    public abstract class DatabaseTest
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so folder is already set when
        /// the database path is built from it.
        /// </summary>
        protected readonly string folder = Directory.CreateTempSubdirectory("pos-tests").FullName;
        protected readonly DbInitializer dbInitializer;
        protected readonly ISessionManager sessionManager;

        protected DatabaseTest()
        {
            dbInitializer = new DbInitializer(Path.Combine(folder, "pos.db"), typeof(OrganizationSettings).Assembly);
            dbInitializer.RecreateWorkingDb();
            sessionManager = new SessionManager(dbInitializer.SessionFactory);
        }

        protected OrganizationSettings TryGetSettings()
        {
            // Runs in its own session, so it sees only data that earlier calls have committed.
            return sessionManager.CallTransacted(OrganizationSettingsManager.TryGetSettings);
        }
    }

    public class RecordingLog : ILog
    {
        public List<string> Messages { get; } = new List<string>();

        public void Debug(string message)
        {
            Messages.Add(message);
        }

        public void WarnFormat(string format, params object[] args)
        {
            // Formats each message with its arguments, so the tests compare the final text.
            Messages.Add(string.Format(format, args));
        }
    }
}
