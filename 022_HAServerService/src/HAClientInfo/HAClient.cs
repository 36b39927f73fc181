/*
 * Tracks one high-availability client's addresses, mode and a small state machine made of a
 * current state, a pending target held while the state is WAITING, and the last real state before
 * the latest change. The constructor runs InitStatus to create the status lock and an initial
 * FAILURE state before assigning the requested state. A new client therefore already reports
 * FAILURE as its previous state. ChangeState moves the client and, from its mode and previous
 * state, stamps failure and recovery times into ReplacementInfo. UpdateState later promotes a
 * pending target out of WAITING.
 */
using System;
using HAUtility.DataDefinition;

namespace HAServerService.HAClientInfo
{
    public sealed class HAClient
    {
        //////////////
        // Variable //
        //////////////

        #region Variable

        public HAClientMode ClientMode { get; set; }
        public String ControlAddress { get; set; }
        public String ServiceAddress { get; set; }
        public String ServiceSubnet { get; set; }

        public String clientNetworkCardMAC { get; set; }
        public Int64 Timestamp { get; set; }
        public bool ApprovalWaitingEnd { get; set; } //從客戶端收到 : 待機 or 失效 狀態後為 true，收到等待核准後為 false。

        public ReplacementInformation ReplacementInfo { get; set; }

        /// <summary>
        /// Each write keeps history: leaving WAITING drops the pending target, and leaving a real
        /// state (not WAITING or NULL) saves it as OldState. Any new value other than FAILURE
        /// clears ErrInfo.
        /// </summary>
        public HAClientState State
        {
            get
            {
                lock (lockStatus) return _State;
            }
            set
            {
                lock (lockStatus)
                {
                    if (_State == HAClientState.WAITING)
                        _WaitingState = HAClientState.NULL;

                    if (_State != HAClientState.WAITING && _State != HAClientState.NULL)
                        _OldState = _State;

                    if (value != HAClientState.FAILURE)
                        _ErrInfo = null;

                    _State = value;
                }
            }
        }

        /// <summary>
        /// Parks the client in WAITING, with waitingState as the target that UpdateState applies
        /// later; a NULL or WAITING target is ignored. OldState is overwritten only when the client
        /// is not already waiting, so repeated calls keep the state from before the first wait.
        /// </summary>
        public void SetWaitingState(HAClientState waitingState)
        {
            lock (lockStatus)
            {
                switch (waitingState)
                {
                    case HAClientState.NULL:
                    case HAClientState.WAITING:
                        break; //已經存在的狀態及等待狀態不設定

                    default:
                        _WaitingState = waitingState;

                        if (_State != HAClientState.WAITING && _State != HAClientState.NULL)
                            _OldState = _State;

                        _State = HAClientState.WAITING;
                        break;
                }
            }
        }

        public HAClientState WaitingState
        {
            get { lock (lockStatus) return _WaitingState; }
        }

        public HAClientState OldState
        {
            get { lock (lockStatus) return _OldState; }
        }

        /// <summary>
        /// Applies the pending target without touching OldState, so after going from ACTIVE to
        /// WAITING to STANDBY, OldState still reads ACTIVE.
        /// </summary>
        public void UpdateState()
        {
            lock (lockStatus)
            {
                if (_State == HAClientState.WAITING && _WaitingState != HAClientState.NULL)
                {
                    _State = _WaitingState;
                    _WaitingState = HAClientState.NULL;
                }
            }
        }

        public ErrorInfo ErrInfo
        {
            get
            {
                lock (lockStatus) return _ErrInfo;
            }
            set
            {
                lock (lockStatus) _ErrInfo = value;
            }
        }

        /// <summary>
        /// lockStatus guards the state fields through the accessors above, while _lockData
        /// separately serializes ChangeState and ResetTimestamp.
        /// </summary>
        private Object lockStatus { get; set; }

        private HAClientState _State { get; set; }
        private HAClientState _WaitingState { get; set; }
        private HAClientState _OldState { get; set; }

        private ErrorInfo _ErrInfo { get; set; }

        private Object _lockData;

        #endregion // Variable

        ///////////////////////
        // Method Procedures //
        ///////////////////////

        #region Method Procedures

        public void InitStatus()
        {
            // Fields are set directly rather than through State because the State accessors lock
            // on lockStatus, which only exists after the last line here.
            _State = HAClientState.FAILURE;
            _OldState = HAClientState.NULL;
            _WaitingState = HAClientState.NULL;
            lockStatus = new Object();
        }

        //Constructor
        public HAClient(String controlAddress, String serviceAddress, String serviceSubnet, HAClientState state, HAClientState waitState, String clientNetworkCardMAC)
        {
            _lockData = new Object();

            // Must run before State is assigned below, so that assignment finds a lock and records
            // FAILURE as OldState.
            InitStatus();

            //Init Clientinfo variable
            this.ControlAddress = controlAddress;
            this.ServiceAddress = serviceAddress;
            this.ServiceSubnet = serviceSubnet;
            this.clientNetworkCardMAC = clientNetworkCardMAC;
            if (serviceAddress != null)
                this.ClientMode = HAClientMode.ACTIVE;
            else
                this.ClientMode = HAClientMode.STANDBY;
            this.State = state;
            // Milliseconds from DateTime's zero point in local time; for example, 1,500,000 ticks
            // / 10,000 = 150 ms.
            this.Timestamp = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            this.ReplacementInfo = new ReplacementInformation();

            // A NULL or WAITING target leaves the client WAITING with no target, and
            // ApprovalWaitingEnd keeps its default false. A real target leaves OldState at FAILURE
            // because the client is already WAITING.
            if (state == HAClientState.WAITING)
            {
                switch (waitState)
                {
                    case HAClientState.NULL:
                    case HAClientState.WAITING:
                        return;

                    default:
                        SetWaitingState(waitState);
                        this.ApprovalWaitingEnd = false;
                        return;
                }
            }
            else
            {
                this.ApprovalWaitingEnd = true;
                return;
            }
        }

        /// <summary>
        /// Assigns state, then a real waitState overrides it with WAITING. For example, from
        /// FAILURE, ChangeState(ACTIVE, STANDBY) ends WAITING with target STANDBY and OldState
        /// ACTIVE, so no timing rule below fires.
        /// </summary>
        public void ChangeState(HAClientState state, HAClientState waitState)
        {
            lock (_lockData)
            {
                this.State = state;

                if (waitState != HAClientState.NULL && waitState != HAClientState.WAITING)
                {
                    this.SetWaitingState(waitState);
                    this.ApprovalWaitingEnd = false;
                }

                // An ACTIVE-mode client fails from STANDBY and recovers to STANDBY; other modes
                // fail from ACTIVE or FAKEACTIVE and recover to ACTIVE. Resetting RecoveryTime to
                // MinValue marks a failure as still open.
                if (this.ClientMode == HAClientMode.ACTIVE)
                {
                    if (this.State == HAClientState.FAILURE && this.OldState == HAClientState.STANDBY)
                    {
                        this.ReplacementInfo.FailureTime = DateTime.Now;
                        this.ReplacementInfo.RecoveryTime = DateTime.MinValue;
                    }

                    if (this.State == HAClientState.STANDBY && this.OldState == HAClientState.FAILURE)
                        this.ReplacementInfo.RecoveryTime = DateTime.Now;
                }
                else
                {
                    if (this.State == HAClientState.FAILURE)
                    {
                        if (this.OldState == HAClientState.ACTIVE || this.OldState == HAClientState.FAKEACTIVE)
                        {
                            this.ReplacementInfo.FailureTime = DateTime.Now;
                            this.ReplacementInfo.RecoveryTime = DateTime.MinValue;
                        }
                    }

                    if (this.State == HAClientState.ACTIVE && this.OldState == HAClientState.FAILURE)
                        this.ReplacementInfo.RecoveryTime = DateTime.Now;
                }
            }
        }

        public void ResetTimestamp()
        {
            lock (_lockData)
            {
                this.Timestamp = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            }
        }
        #endregion // Method Procedures
    }
}
