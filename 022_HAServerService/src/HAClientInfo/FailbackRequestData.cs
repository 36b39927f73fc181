using System;

namespace HAServerService.HAClientInfo
{
    /// <summary>
    /// Request to move service back. As with failover, Key equals the active client's key; only the
    /// type tells the two requests apart.
    /// </summary>
    public sealed class FailbackRequestData
    {
        ///////////////////////
        // Data Declarations //
        ///////////////////////

        #region Data Declarations

        /// <summary>
        /// The key of the active client to failback.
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
        /// The time at which the failback was initiated.
        /// </summary>
        public DateTime RequestTime;

        #endregion // Data Declarations

        /////////////////////////
        // Constructor/Cleanup //
        /////////////////////////

        #region Constructor/Cleanup

        /// <summary>
        /// Initializes a new instance of the FailbackRequestData class.
        /// </summary>
        public FailbackRequestData()
        {
            this.Key = null;
            this.ActiveKey = null;
            this.StandbyKey = null;
            this.RequestTime = DateTime.MinValue;
        }

        /// <summary>
        /// Initializes a new instance of the FailbackRequestData class.
        /// </summary>
        public FailbackRequestData(string activeKey, string standbyKey, DateTime requestTime)
        {
            this.ActiveKey = activeKey;
            this.StandbyKey = standbyKey;
            this.RequestTime = requestTime;
            // Key copies the argument directly, so it always matches ActiveKey at construction.
            this.Key = activeKey;
        }

        #endregion // Constructor/Cleanup
    }
}
