// Does the host's part once: creates the database, the session manager and the classes, and calls
// each job, printing what it returns.
using System;
using System.IO;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Logging;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Host;
using Quarimex.Pos.Server.Contracts.Data.Synchronize.ServerCommands;

// One temporary folder holds the working database and, later, the application data folder that
// XDG_DATA_HOME is pointed at, so every file this run writes stays together.
var folder = Directory.CreateTempSubdirectory("pos-example").FullName;
var dbInitializer = new DbInitializer(Path.Combine(folder, "pos.db"), typeof(OrganizationSettings).Assembly);
// Drops and creates the schema before any session is opened, so every job below starts from empty
// tables.
dbInitializer.RecreateWorkingDb();
// Each CallTransacted below opens its own session and transaction and commits only after the
// lambda returns, so an exception inside a job leaves nothing written.
var sessionManager = new SessionManager(dbInitializer.SessionFactory);
var log = BraratroBizLogManager.GetLogger(typeof(OrganizationSettingsManager));

// The fixed OrganizationId makes both updates describe the same organization; only the name
// differs between them.
OrganizationSettings NewSettings(string name) => new OrganizationSettings
{
    OrganizationId = new Guid("6f1c3d2a-0000-4000-8000-000000000001"),
    Name = name, CultureName = "en-US", CurrencyIsoName = "EUR", MinimumDenomination = 0.01m,
};

// Jobs 1-3: organization settings.
sessionManager.CallTransacted(s => { OrganizationSettingsManager.UpdateSettings(s, NewSettings("Cafe"), log); return 0; });
// The domain tests expect this second call to update the one stored row in place and to log only
// the name change.
sessionManager.CallTransacted(s => { OrganizationSettingsManager.UpdateSettings(s, NewSettings("Cafe Nord"), log); return 0; });
sessionManager.CallTransacted(s =>
{
    // GetSettings throws InvalidOperationException when no row is stored, as the tests show; here
    // the row exists from the calls above.
    var settings = OrganizationSettingsManager.GetSettings(s);
    Console.WriteLine($"Settings: {settings.Name}, {settings.CurrencyIsoName}; uses category masks: {OrganizationSettingsManager.UsesCategoriesMasks(s)}; request new guests data: {OrganizationSettingsManager.NeedRequestNewGuestsDataFromMain(s)}");
    OrganizationSettingsManager.UpdateRecalculateDate(s, new DateTime(2026, 12, 1), log);
    return 0;
});
// The date is read back in a new session, so it shows what the previous transaction committed.
Console.WriteLine($"Recalculation date: {sessionManager.CallTransacted(s => OrganizationSettingsManager.GetSettings(s).LastCountersRecalculateDate)}");

// Job 4: the node's POS settings.
sessionManager.CallTransacted(s => s.Save(new PosSettings()));
// The provider opens its own session through the session manager; GetPosSettings would throw
// without the row saved just above.
Console.WriteLine($"PosSettings: {new PosSettingsProvider(sessionManager).GetPosSettings().Id}");

// Job 5: a settings command from the server.
var posSettingsManager = new PosSettingsManager();
posSettingsManager.GuestsBatchSizeUpdated += size => Console.WriteLine($"Guests batch size updated: {size}");
// The keys match PosSettingsParameters; TimeSpan values come as "hh:mm:ss" strings, and keys left
// out keep their settings as they are.
posSettingsManager.ApplyCommand(new ServerCommand { CommandParametersJson = "{\"GuestsBatchSize\": 500, \"OfflineThreshold\": \"00:05:00\", \"UseHttpSync\": true}" });
Console.WriteLine($"Applied: {posSettingsManager.GuestsBatchSize}, {posSettingsManager.OfflineThreshold}, {posSettingsManager.UseHttpSync}");

// Job 6: the node's link state.
var serverState = new PosServerState();
// The last argument, 60, is the starting resync interval; the tests show it being restored to that
// value.
serverState.Init(new Version(1, 2, 3), Guid.NewGuid(), null, "localhost", 8080, true, "crm-1", 60);
foreach (var property in serverState.GetProperties())
{
    Console.WriteLine($"{property.Key}: {property.Value}");
}
// The handler's answer becomes TryUpdateResyncInterval's result; this one accepts any positive
// interval.
serverState.ResyncIntervalInSecondsChanged += seconds => seconds > 0;
// Since 120 > 0, this prints True and 120.
Console.WriteLine($"Resync interval accepted: {serverState.TryUpdateResyncInterval(120)}, now {serverState.ResyncIntervalInSeconds}");

// Jobs 7-8: database cleaning, into the data folder under a temporary XDG_DATA_HOME.
Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
Directory.CreateDirectory(Path.Combine(folder, "midaRex"));
File.WriteAllText(Path.Combine(folder, "midaRex", "Orders.db"), "orders");
// The cleaner tests expect this call to back up both databases, move Orders.db aside and leave the
// working database empty.
DbCleaner.CleanDb(dbInitializer);
// After the previous clean, Orders.db no longer sits at its own path, so there is no order file to
// copy into the subfolder.
DbCleaner.CleanDbAndBackupLiteDB(dbInitializer, "backup");
// The method group fits Func<ISession, T>; after cleaning there is no row, so this prints "none".
Console.WriteLine($"Cleaned; settings now: {sessionManager.CallTransacted(OrganizationSettingsManager.TryGetSettings)?.Name ?? "none"}");
// The listing is recursive, so it takes in the backup subfolder and the timestamped .bak files.
foreach (var file in Directory.GetFiles(Path.Combine(folder, "midaRex"), "*", SearchOption.AllDirectories))
{
    Console.WriteLine($"Backup: {Path.GetRelativePath(folder, file)}");
}
