using System;

namespace HAServerService.HAClientInfo
{
    /// <summary>
    /// Request to move service from the active client to the standby. Key is set to the active
    /// client's key, so two requests for the same active client share a key.
    /// </summary>
    public sealed class FailoverRequestData
    {
        ///////////////////////
        // Data Declarations //
        ///////////////////////

        #region Data Declarations

        /// <summary>
        /// The key of the client to failover.
        /// </summary>
        public String Key;

        /// <summary>
        /// The key of the current active client.
        /// </summary>
        public String ActiveKey;

        /// <summary>
        /// The key of the current standby client.
        /// </summary>
        public String StandbyKey;

        /// <summary>
        /// The time at which the failover was initiated.
        /// </summary>
        public DateTime RequestTime;

        #endregion // Data Declarations

        /////////////////////////
        // Constructor/Cleanup //
        /////////////////////////

        #region Constructor/Cleanup

        /// <summary>
        /// Initializes a new instance of the FailoverRequestData class.
        /// </summary>
        public FailoverRequestData()
        {
            this.Key = null;
            this.ActiveKey = null;
            this.StandbyKey = null;
            this.RequestTime = DateTime.MinValue;
        }

        /// <summary>
        /// Initializes a new instance of the FailoverRequestData class.
        /// </summary>
        public FailoverRequestData(string activeKey, string standbyKey, DateTime requestTime)
        {
            this.ActiveKey = activeKey;
            this.StandbyKey = standbyKey;
            this.RequestTime = requestTime;
            // Key is taken from ActiveKey after it is assigned; a null activeKey leaves Key null
            // as well.
            this.Key = this.ActiveKey;
        }

        #endregion // Constructor/Cleanup
    }
}
