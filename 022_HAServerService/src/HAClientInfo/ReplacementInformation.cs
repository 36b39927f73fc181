/*
 * Holds a client identifier string plus failure and recovery times, each read and written under
 * one private lock. The identifier starts null and both times start at DateTime.MinValue, the
 * value HAClient.ChangeState writes to RecoveryTime while a failure is open.
 */
using System;

namespace HAServerService.HAClientInfo
{
    public sealed class ReplacementInformation
    {
        String _ReplaceClientId;
        public String ReplaceClientId
        {
            get { lock (_lockData) { return _ReplaceClientId; } }
            set { lock (_lockData) { _ReplaceClientId = value; } }
        }

        DateTime _FailureTime;
        public DateTime FailureTime
        {
            get { lock (_lockData) { return _FailureTime; } }
            set { lock (_lockData) { _FailureTime = value; } }
        }

        DateTime _RecoveryTime;
        public DateTime RecoveryTime
        {
            get { lock (_lockData) { return _RecoveryTime; } }
            set { lock (_lockData) { _RecoveryTime = value; } }
        }

        object _lockData;

        public ReplacementInformation()
        {
            // The lock is created first because each property setter below locks on it.
            _lockData = new object();
            this.ReplaceClientId = null;
            this.FailureTime = DateTime.MinValue;
            this.RecoveryTime = DateTime.MinValue;
        }
    }
}
