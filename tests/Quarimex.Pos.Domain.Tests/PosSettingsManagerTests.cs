/*
 * Tests for applying a server settings command: keys in the JSON change their settings and absent
 * keys leave theirs unchanged. The batch-size event is raised only for a new size, and a malformed
 * body throws without changing anything.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quarimex.Pos.Server.Contracts.Data.Synchronize.ServerCommands;
using Xunit;

namespace Quarimex.Pos.Domain.Tests
{
    public class PosSettingsManagerTests
    {
        private static ServerCommand Command(string json)
        {
            return new ServerCommand { CommandParametersJson = json };
        }

        [Fact]
        public void ApplyCommand_ChangesTheGivenSettingsAndLeavesTheAbsentOnes()
        {
            // Values set beforehand show that settings missing from the JSON are left as they
            // were.
            var manager = new PosSettingsManager { SynchronizeTimeout = 30, UseHttpSync = true };

            // "01:30:00" is read as 90 minutes.
            manager.ApplyCommand(Command("{\"GuestsBatchSize\": 500, \"OfflinePeriod\": \"01:30:00\", \"UseOnewaySync\": true}"));

            Assert.Equal(500, manager.GuestsBatchSize);
            Assert.Equal(TimeSpan.FromMinutes(90), manager.OfflinePeriod);
            Assert.True(manager.UseOnewaySync);
            Assert.Equal(30, manager.SynchronizeTimeout);
            Assert.True(manager.UseHttpSync);
        }

        [Fact]
        public void GuestsBatchSizeUpdated_IsRaisedOnceForANewSize()
        {
            var manager = new PosSettingsManager();
            var sizes = new List<int>();
            manager.GuestsBatchSizeUpdated += sizes.Add;

            manager.ApplyCommand(Command("{\"GuestsBatchSize\": 200}"));
            // The same size again raises no second event.
            manager.ApplyCommand(Command("{\"GuestsBatchSize\": 200}"));

            Assert.Equal(new[] { 200 }, sizes);
        }

        [Fact]
        public void ApplyCommand_WithAMalformedBodyThrowsAndChangesNothing()
        {
            var manager = new PosSettingsManager { GuestsBatchSize = 100 };

            // The truncated JSON is expected to fail with a JsonException subtype, and the earlier
            // value 100 must stay.
            Assert.ThrowsAny<JsonException>(() => manager.ApplyCommand(Command("{\"GuestsBatchSize\": 300,")));
            Assert.Equal(100, manager.GuestsBatchSize);
        }
    }
}
