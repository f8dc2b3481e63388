/*
 * Tests for the node's link state. They cover the identity that GetProperties gives after Init,
 * and how TryUpdateResyncInterval treats having no handler, a handler's answer and a handler that
 * throws. They also check that a success after an error keeps the error details.
 */
using System;
using Xunit;

namespace Quarimex.Pos.Domain.Tests
{
    public class PosServerStateTests
    {
        private static PosServerState InitState()
        {
            var state = new PosServerState();
            // The last argument, 60, is the interval the throwing-handler test expects to be
            // restored.
            state.Init(new Version(1, 2, 3), new Guid("6f1c3d2a-0000-4000-8000-000000000002"), null, "localhost", 8080, true, "crm-1", 60);
            return state;
        }

        [Fact]
        public void GetProperties_AfterInitGivesTheNodesIdentity()
        {
            var properties = InitState().GetProperties();

            // The Guid is expected as a lowercase hyphenated string, and the Version as "1.2.3".
            Assert.Equal("6f1c3d2a-0000-4000-8000-000000000002", properties["PosId"]);
            Assert.Equal("crm-1", properties["CrmId"]);
            Assert.Equal("1.2.3", properties["AssemblyVersion"]);
        }

        [Fact]
        public void TryUpdateResyncInterval_KeepsTheIntervalWithoutAHandlerAndReturnsTheHandlersAnswer()
        {
            var state = InitState();

            // With no handler the call returns false, yet the new value 90 is kept.
            Assert.False(state.TryUpdateResyncInterval(90));
            Assert.Equal(90, state.ResyncIntervalInSeconds);

            state.ResyncIntervalInSecondsChanged += seconds => seconds == 120;
            Assert.True(state.TryUpdateResyncInterval(120));
            // A handler that answers false, as it does for 150, still leaves 150 in place.
            Assert.False(state.TryUpdateResyncInterval(150));
            Assert.Equal(150, state.ResyncIntervalInSeconds);
        }

        [Fact]
        public void TryUpdateResyncInterval_RestoresThePreviousIntervalWhenTheHandlerThrows()
        {
            var state = InitState();
            state.ResyncIntervalInSecondsChanged += seconds => throw new InvalidOperationException();

            // Only a handler that throws makes the state go back to the previous value, 60.
            Assert.False(state.TryUpdateResyncInterval(90));
            Assert.Equal(60, state.ResyncIntervalInSeconds);
        }

        [Fact]
        public void ExchangeWithMainInfo_SuccessAfterAnErrorKeepsTheError()
        {
            var info = InitState().SyncExchangeInfo;
            var errorTime = new DateTime(2026, 12, 1, 10, 0, 0);
            var successTime = errorTime.AddMinutes(1);

            info.ApplyErrorExchange(errorTime, "timeout");
            // The success updates the last exchange and last success times but leaves the error
            // time and message as they were.
            info.ApplySuccessExchange(successTime);

            Assert.Equal(successTime, info.LastExchangeTime);
            Assert.Equal(successTime, info.LastSuccessExchangeTime);
            Assert.Equal(errorTime, info.LastErrorExchangeTime);
            Assert.Equal("timeout", info.LastErrorExchangeMessage);
        }
    }
}
