/*
 * Tests for reading the node's PosSettings row: GetPosSettings throws when there is no row, and
 * TryGetPosSettings returns null.
 */
using System;
using Quarimex.Pos.Domain.BO;
using Xunit;

namespace Quarimex.Pos.Domain.Tests
{
    public class PosSettingsProviderTests : DatabaseTest
    {
        [Fact]
        public void GetPosSettings_ReadsTheStoredRow()
        {
            // Save returns the generated Id, which CallTransacted passes back after the commit.
            var id = sessionManager.CallTransacted(s => s.Save(new PosSettings()));

            Assert.Equal(id, new PosSettingsProvider(sessionManager).GetPosSettings().Id);
        }

        [Fact]
        public void WithoutARow_GetPosSettingsThrowsAndTryGetPosSettingsReturnsNull()
        {
            var provider = new PosSettingsProvider(sessionManager);

            Assert.Throws<InvalidOperationException>(() => provider.GetPosSettings());
            Assert.Null(provider.TryGetPosSettings());
        }
    }
}
