/*
 * Declares one callback that receives a recovery Redis message as a string.
 */
using System;

using HAUtility.DataDefinition;

namespace HAServerService.Handler
{
    public interface IRecoveryRedisListener
    {
        void OnRecoveryRedisMessage(String message);
    }
}
