/*
 * Holds the client's high-availability status as one shared record: current state, previous state,
 * a staged target state and error details, all guarded by one lock object. Callers either assign
 * State directly or stage a change with SetWaitingState, which parks the state at WAITING until
 * UpdateState promotes the staged target. For example, from DISABLE, SetWaitingState(X) gives
 * State WAITING, WaitingState X and OldState DISABLE. UpdateState then gives State X and
 * WaitingState NULL, while OldState stays DISABLE. Copy moves all four fields into another
 * instance.
 */
using System;

namespace HAUtility.DataDefinition
{
    [Serializable]
    public class HAClientStatus
    {
        /// <summary>
        /// Created lazily on the first GetInstance call. The constructor is private, so GetInstance
        /// is the only way outside code gets an instance.
        /// </summary>
        private static HAClientStatus _HAClientStatus;
        public static HAClientStatus GetInstance()
        {
            if (_HAClientStatus == null)
            {
                _HAClientStatus = new HAClientStatus();
            }

            return _HAClientStatus;
        }

        /// <summary>
        /// A fresh record reports DISABLE with no previous or staged state, and its error details
        /// are an empty ErrorInfo rather than null.
        /// </summary>
        private HAClientStatus()
        {
            _State = HAClientState.DISABLE;
            _OldState = HAClientState.NULL;
            _WaitingState = HAClientState.NULL;
            _ErrInfo = new ErrorInfo();
            lockStatus = new Object();
        }

        #region Definition

        private object lockStatus { get; set; }

        private HAClientState _State { get; set; }
        public HAClientState State
        {
            get
            {
                bool locked = false;
                try
                {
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
                // A direct assignment cancels any staged change. For example, with State WAITING
                // and target X, setting DISABLE drops X and leaves OldState at whatever preceded
                // the wait.
                bool locked = false;
                try
                {
                    System.Threading.Monitor.Enter(lockStatus, ref locked); //동기화시킴.. 쓰레드끼리 접근 못하게..
                    if (_State == HAClientState.WAITING)
                    {
                        _WaitingState = HAClientState.NULL;
                    }
                    // WAITING and NULL are never recorded as OldState, so OldState keeps the last
                    // real state across a wait.
                    if (_State != HAClientState.WAITING && _State != HAClientState.NULL)
                    {
                        _OldState = _State;
                    }
                    // Every value except DISABLE discards the error details, so an error recorded
                    // before disabling stays readable.
                    if (value != HAClientState.DISABLE)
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

        /// <summary>
        /// Staged target of a two-step change. Within this class it is non-NULL only while _State
        /// is WAITING, because every path that leaves WAITING clears it.
        /// </summary>
        private HAClientState _WaitingState { get; set; }
        public void SetWaitingState(HAClientState waitingState)
        {
            bool locked = false;
            try
            {
                System.Threading.Monitor.Enter(lockStatus, ref locked);
                // NULL and WAITING are silently ignored and no field changes, so a staged target
                // is never NULL or WAITING.
                switch (waitingState)
                {
                    case HAClientState.NULL:
                    case HAClientState.WAITING:
                        break;
                    default:
                        _WaitingState = waitingState;
                        // Staging again while already WAITING only replaces the target; OldState
                        // still holds the state from before the first call.
                        if (_State != HAClientState.WAITING && _State != HAClientState.NULL)
                        {
                            _OldState = _State;
                        }
                        _State = HAClientState.WAITING;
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
        public HAClientState WaitingState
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

        private HAClientState _OldState { get; set; }
        public HAClientState OldState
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
                // This is a no-op unless a target is staged. After State is assigned WAITING
                // directly, the staged value is NULL and the state stays WAITING.
                if (_State == HAClientState.WAITING && _WaitingState != HAClientState.NULL)
                {
                    _State = _WaitingState;
                    _WaitingState = HAClientState.NULL;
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
        /// Becomes null on any State assignment other than DISABLE, so readers must expect null.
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
        /// Writes the target's backing fields directly, so the State setter's rules do not run and
        /// OldState and WaitingState arrive unchanged. The target must be non-null, or the first
        /// field access throws NullReferenceException.
        /// </summary>
        public void Copy(ref HAClientStatus clientStatus)
        {
            if (_ErrInfo != null)
            {
                if (clientStatus._ErrInfo == null)
                {
                    clientStatus._ErrInfo = new ErrorInfo();
                }
                clientStatus._ErrInfo = _ErrInfo;
            }
            else
            {
                clientStatus._ErrInfo = null;
            }

            clientStatus._OldState = _OldState;
            clientStatus._State = _State;
            clientStatus._WaitingState = _WaitingState;
        }

        #endregion Definition
    }
}
