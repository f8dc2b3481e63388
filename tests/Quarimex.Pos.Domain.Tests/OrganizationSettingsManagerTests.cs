/*
 * Tests for how organization settings are stored and read. The first update creates the single row
 * and later updates change that row in place. The log gets every field on creation, only the
 * changed fields on update and nothing when the settings are equal. Reads throw until a row
 * exists, and a recalculation date is stored only when it differs from the stored one.
 */
using System;
using System.Linq;
using braratroNet.Common.Enums;
using NHibernate.Linq;
using Quarimex.Pos.Domain.BO;
using Xunit;

namespace Quarimex.Pos.Domain.Tests
{
    public class OrganizationSettingsManagerTests : DatabaseTest
    {
        /// <summary>
        /// A new log for each test instance, so the messages never carry over between tests.
        /// </summary>
        private readonly RecordingLog log = new RecordingLog();

        /// <summary>
        /// The mask mode Enabled and RequestNewGuestsDataFromMain = true are what make the flag
        /// checks below return true.
        /// </summary>
        private static OrganizationSettings NewSettings(string name)
        {
            return new OrganizationSettings
            {
                OrganizationId = new Guid("6f1c3d2a-0000-4000-8000-000000000001"),
                Name = name,
                CultureName = "en-US",
                CurrencyIsoName = "EUR",
                MinimumDenomination = 0.5m,
                GuestCategoryMasksMode = GuestCategoryMasksMode.Enabled,
                RequestNewGuestsDataFromMain = true,
            };
        }

        private void UpdateSettings(OrganizationSettings settings)
        {
            // Returns 0 only because CallTransacted needs a result; the lambda commits when it
            // returns.
            sessionManager.CallTransacted(s => { OrganizationSettingsManager.UpdateSettings(s, settings, log); return 0; });
        }

        [Fact]
        public void UpdateSettings_StoresTheFirstAndUpdatesThatRowInPlace()
        {
            UpdateSettings(NewSettings("Cafe"));
            // The first Id is kept to show that the later update does not insert a new row.
            var firstId = TryGetSettings().Id;

            var changed = NewSettings("Cafe Nord");
            changed.CultureName = "de-DE";
            UpdateSettings(changed);

            // Reads every row, not just the singleton, so a duplicate row would fail
            // Assert.Single.
            var rows = sessionManager.CallTransacted(s => s.Query<OrganizationSettings>().ToList());
            var row = Assert.Single(rows);
            Assert.Equal(firstId, row.Id);
            Assert.Equal("Cafe Nord", row.Name);
            Assert.Equal("de-DE", row.CultureName);
            Assert.Equal(0.5m, row.MinimumDenomination);
        }

        [Fact]
        public void UpdateSettings_LogsEveryFieldOnCreationOnlyChangesOnUpdateAndNothingWhenEqual()
        {
            UpdateSettings(NewSettings("Cafe"));
            // On creation, one message lists every field.
            var created = Assert.Single(log.Messages);
            Assert.StartsWith("OrganizationSettings created:", created);
            Assert.Contains("Organization name changed to Cafe", created);
            Assert.Contains("Organization minimum denomination changed to 0.5", created);
            Assert.Contains("Organization requestNewGuestsDataFromMain changed to True", created);

            log.Messages.Clear();
            UpdateSettings(NewSettings("Cafe Nord"));
            var updated = Assert.Single(log.Messages);
            // An update message is a header followed by one line per changed field, each line
            // ending in Environment.NewLine.
            Assert.Equal(
                "OrganizationSettings updated:" + Environment.NewLine + "Organization name changed to Cafe Nord" + Environment.NewLine,
                updated);

            log.Messages.Clear();
            UpdateSettings(NewSettings("Cafe Nord"));
            Assert.Empty(log.Messages);
        }

        [Fact]
        public void GetSettings_ThrowsBeforeTheFirstSynchronizationAndReadsFlagsAfterIt()
        {
            Assert.Null(TryGetSettings());
            // Before the first update, both reads are expected to throw InvalidOperationException
            // rather than return null.
            Assert.Throws<InvalidOperationException>(() => sessionManager.CallTransacted(OrganizationSettingsManager.GetSettings));
            Assert.Throws<InvalidOperationException>(() => sessionManager.CallTransacted(OrganizationSettingsManager.UsesCategoriesMasks));

            UpdateSettings(NewSettings("Cafe"));

            Assert.Equal("Cafe", sessionManager.CallTransacted(OrganizationSettingsManager.GetSettings).Name);
            Assert.True(sessionManager.CallTransacted(OrganizationSettingsManager.UsesCategoriesMasks));
            Assert.True(sessionManager.CallTransacted(OrganizationSettingsManager.NeedRequestNewGuestsDataFromMain));
        }

        [Fact]
        public void UpdateRecalculateDate_StoresANewDateAndSkipsAnEqualOne()
        {
            UpdateSettings(NewSettings("Cafe"));
            log.Messages.Clear();
            var date = new DateTime(2026, 12, 1, 3, 0, 0);

            sessionManager.CallTransacted(s => { OrganizationSettingsManager.UpdateRecalculateDate(s, date, log); return 0; });
            Assert.Equal(date, TryGetSettings().LastCountersRecalculateDate);
            // A new date logs one message.
            Assert.Single(log.Messages);

            sessionManager.CallTransacted(s => { OrganizationSettingsManager.UpdateRecalculateDate(s, date, log); return 0; });
            // Storing the same date again adds no message.
            Assert.Single(log.Messages);
        }
    }
}
