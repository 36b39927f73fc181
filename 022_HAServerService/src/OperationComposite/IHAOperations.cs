#region Using Directives
using System;
using System.Linq;
using HAServerService.HAClientInfo;
using HAUtility.DataDefinition;
#endregion

namespace HAServerService.OperationComposite
{
    // Interface for HAOperation
    public interface IHAOperations : IDisposable
    {
        // Send error message
        void SendErrorMessage(HAClient haclient, REDIS_MESSAGE requestMessage);
        // Request from host - enable
        void Enable(HAClient haclient, REDIS_MESSAGE requestMessage);
        // Request from host - disable
        void Disable(HAClient haclient, REDIS_MESSAGE requestMessage, bool failure);
        // Request from host - failover
        void FailoverRequest(HAClient activeClient, HAClient standbyClient);
        // Service detection - failover success
        void FailoverSuccess(HAClient activeClient, HAClient standbyClient);
        // Service detection - failover failed
        void FailoverFailed(HAClient activeClient, HAClient standbyClient);
        // Request from host - failback
        void FailbackRequest(HAClient standbyClient, HAClient activeClient);
        // Service detection - failback success
        void FailbackSuccess(HAClient standbyClient, HAClient activeClient);
        // Service detection - failback failed
        void FailbackFailed(HAClient standbyClient, HAClient activeClient);
    }
}
