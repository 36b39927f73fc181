/*
 * Keeps one server-side high-availability status record: current state, previous state, a staged
 * target state and error details, each access serialized on a private lock object. A state change
 * happens either at once through the State setter or in two steps. In the two-step path,
 * SetWaitingState parks the state at WAITING and UpdateState later promotes the staged target. The
 * transition rules match HAClientStatus, over HAServerState values. Copy pushes the four fields
 * into another instance without applying those rules.
 */
using System;

namespace HAUtility.DataDefinition
{
    /// <summary>
    /// Server Status
    /// </summary>
    [Serializable]
    public class HAServerStatus
    {
        #region Singletion
        /// <summary>
        /// Created on the first GetInstance call. The constructor is protected, so derived classes
        /// can build separate instances, while GetInstance always returns this base-type one.
        /// </summary>
        private static HAServerStatus _HAServerStatus;
        public static HAServerStatus GetInstance()
        {
            if (_HAServerStatus == null)
            {
                _HAServerStatus = new HAServerStatus();
            }

            return _HAServerStatus;
        }
        #endregion Singletion

        /// <summary>
        /// Constructor
        /// </summary>
        protected HAServerStatus()
        {
            // A new record is DISABLE with NULL previous and staged states and a non-null
            // ErrorInfo.
            _State = HAServerState.DISABLE;
            _OldState = HAServerState.NULL;
            _WaitingState = HAServerState.NULL;
            _ErrInfo = new ErrorInfo();
            lockStatus = new Object();
        }

        #region Definition

        /// <summary>
        /// Shared by every locked member, so each multi-field update in the setter, SetWaitingState
        /// and UpdateState completes as one step with respect to the others.
        /// </summary>
        private object lockStatus { get; set; }

        private HAServerState _State { get; set; }
        public HAServerState State
        {
            get
            {
                bool locked = false;
                try
                {
                    // Monitor.Enter with a ref flag sets locked only once the monitor is held, so
                    // the finally block exits only a monitor this thread entered.
                    System.Threading.Monitor.Enter(lockStatus, ref locked);
                    return _State;
                }
                finally
                {
                    if (locked)
                    {
                        System.Threading.Monitor.Exit(lockStatus);
                    }
                }
            }
            // 대기 모드로 판단된다면, 다음 상태를 수정.
            set
            {
                bool locked = false;
                try
                {
                    System.Threading.Monitor.Enter(lockStatus, ref locked); //동기화시킴.. 쓰레드끼리 접근 못하게..
                    // Assigning while WAITING drops the staged target. For example, with State
                    // WAITING and target X, then State = DISABLE: WaitingState becomes NULL,
                    // OldState is unchanged, State becomes DISABLE, and a later UpdateState does
                    // nothing.
                    if (_State == HAServerState.WAITING)
                    {
                        _WaitingState = HAServerState.NULL;
                    }
                    if (_State != HAServerState.WAITING && _State != HAServerState.NULL)
                    {
                        _OldState = _State;
                    }
                    // Only DISABLE preserves existing error details; every other value nulls them
                    // before the new state is stored.
                    if (value != HAServerState.DISABLE)
                    {
                        _ErrInfo = null; //에러 정보 지우기.
                    }
                    _State = value;
                }
                finally
                {
                    if (locked)
                    {
                        System.Threading.Monitor.Exit(lockStatus); //Release Lock
                    }
                }
            }
        }

        private HAServerState _WaitingState { get; set; }
        public void SetWaitingState(HAServerState waitingState)
        {
            bool locked = false;
            try
            {
                System.Threading.Monitor.Enter(lockStatus, ref locked);
                switch (waitingState)
                {
                    case HAServerState.NULL:
                    case HAServerState.WAITING:
                        break;
                    default:
                        _WaitingState = waitingState;
                        // OldState is taken only from a real state, so staging again while already
                        // WAITING keeps the state recorded before the first wait.
                        if (_State != HAServerState.WAITING && _State != HAServerState.NULL)
                        {
                            _OldState = _State;
                        }
                        _State = HAServerState.WAITING;
                        break;
                }
            }
            finally
            {
                if (locked)
                {
                    System.Threading.Monitor.Exit(lockStatus); //Release Lock
                }
            }
        }

        public HAServerState WaitingState
        {
            get
            {
                bool locked = false;
                try
                {
                    System.Threading.Monitor.Enter(lockStatus, ref locked);
                    return _WaitingState;
                }
                finally
                {
                    if (locked)
                    {
                        System.Threading.Monitor.Exit(lockStatus);
                    }
                }
            }
        }

        private HAServerState _OldState { get; set; }
        public HAServerState OldState
        {
            get
            {
                bool locked = false;
                try
                {
                    System.Threading.Monitor.Enter(lockStatus, ref locked);
                    return _OldState;
                }
                finally
                {
                    if (locked)
                    {
                        System.Threading.Monitor.Exit(lockStatus);
                    }
                }
            }
        }

        public void UpdateState()
        {
            bool locked = false;
            try
            {
                System.Threading.Monitor.Enter(lockStatus, ref locked);
                // Promotion needs both WAITING and a staged target. The target is consumed, so a
                // second UpdateState call is a no-op.
                if (_State == HAServerState.WAITING && _WaitingState != HAServerState.NULL)
                {
                    _State = _WaitingState;
                    _WaitingState = HAServerState.NULL;
                }
            }
            finally
            {
                if (locked)
                {
                    System.Threading.Monitor.Exit(lockStatus); //Release Lock
                }
            }
        }


        /// <summary>
        /// Starts non-null but becomes null on any State assignment other than DISABLE, and the
        /// ErrInfo setter may also store null.
        /// </summary>
        private ErrorInfo _ErrInfo { get; set; }

        public ErrorInfo ErrInfo
        {
            get
            {
                bool locked = false;
                try
                {
                    System.Threading.Monitor.Enter(lockStatus, ref locked);
                    return _ErrInfo;
                }
                finally
                {
                    if (locked)
                    {
                        System.Threading.Monitor.Exit(lockStatus);
                    }
                }
            }
            set
            {
                bool locked = false;
                try
                {
                    System.Threading.Monitor.Enter(lockStatus, ref locked);
                    _ErrInfo = value;
                }
                finally
                {
                    if (locked)
                    {
                        System.Threading.Monitor.Exit(lockStatus); //Release Lock
                    }
                }
            }
        }

        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="serverStatus">serverStatus</param>
        public void Copy(ref HAServerStatus serverStatus)
        {
            // The target's error details end up as this instance's value, or null when this
            // instance has none.
            if (_ErrInfo != null)
            {
                if (serverStatus._ErrInfo == null)
                {
                    serverStatus._ErrInfo = new ErrorInfo();
                }
                serverStatus._ErrInfo = _ErrInfo;
            }
            else
            {
                serverStatus._ErrInfo = null;
            }

            // These three fields are written in a batch without calling the setter, so OldState is
            // not recomputed and a staged WAITING change carries over as it is.
            serverStatus._OldState = _OldState;
            serverStatus._State = _State;
            serverStatus._WaitingState = _WaitingState;
        }

        #endregion Definition
    }
}
