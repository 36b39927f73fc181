using System;
using HAServerService.HAClientInfo;
using HAUtility.DataDefinition;
using Xunit;

namespace Tests.HAServer
{
    public class HAServerRuleTests
    {
        // The waiting rule failover and failback rest on: a client put in WAITING keeps the state
        // it is heading for and the one it left; NULL or WAITING as a target changes nothing, and
        // UpdateState lands on the target.
        [Fact]
        public void AClientWaitsForItsTargetStateAndKeepsTheOneItLeft()
        {
            HAClient standby = new HAClient("127.0.0.3", null, null, HAClientState.STANDBY, HAClientState.NULL, "127003");

            standby.SetWaitingState(HAClientState.NULL);
            Assert.Equal(HAClientState.STANDBY, standby.State);

            standby.SetWaitingState(HAClientState.FAKEACTIVE);
            Assert.Equal(HAClientState.WAITING, standby.State);
            Assert.Equal(HAClientState.FAKEACTIVE, standby.WaitingState);
            Assert.Equal(HAClientState.STANDBY, standby.OldState);

            standby.UpdateState();
            Assert.Equal(HAClientState.FAKEACTIVE, standby.State);
            Assert.Equal(HAClientState.NULL, standby.WaitingState);
        }

        // A client that fails while running gets its failure time, and its recovery time when it
        // runs again; a failure is not timed when it was not running.
        [Fact]
        public void FailureAndRecoveryAreTimedFromARunningState()
        {
            HAClient client = new HAClient("127.0.0.3", null, null, HAClientState.ACTIVE, HAClientState.NULL, "127003");
            client.ChangeState(HAClientState.FAILURE, HAClientState.NULL);
            Assert.NotEqual(DateTime.MinValue, client.ReplacementInfo.FailureTime);
            Assert.Equal(DateTime.MinValue, client.ReplacementInfo.RecoveryTime);
            client.ChangeState(HAClientState.ACTIVE, HAClientState.NULL);
            Assert.NotEqual(DateTime.MinValue, client.ReplacementInfo.RecoveryTime);

            HAClient idle = new HAClient("127.0.0.4", null, null, HAClientState.DISABLE, HAClientState.NULL, "127004");
            idle.ChangeState(HAClientState.FAILURE, HAClientState.NULL);
            Assert.Equal(DateTime.MinValue, idle.ReplacementInfo.FailureTime);
        }
    }
}
