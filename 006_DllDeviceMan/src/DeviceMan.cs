/*
 * Routes requests into device work and sends each response back to the manager that asked for it.
 * Request switches on the command. Connect, disconnect, update and auto-scan work is handed to a
 * DeviceCenter, and anything else goes upstream through OnResponseEx. OnResponseEx pops the next
 * requestor off the RequestObj and calls that manager's input sink. Events and media go only to
 * the system sink, which AcceptInput creates. Release stops the auto-scan timer first and then
 * clears the sinks and the DeviceCenter, so no scan callback can reschedule against released
 * state.
 */
using System;
using System.Threading;
using CommonLib.Channels;
using System.Diagnostics;
using CommonLib;
using CommonLib.Control;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using CommonLib.IManager;

namespace DllDeviceMan
{
    public class DeviceMan : BaseMan, IDisposable
    {
        /// <summary>
        /// Passed as the first argument to DeviceCenter.PushXnsReqData when an update request
        /// carries the GET_XNS_INFO subcommand.
        /// </summary>
        private const uint UPDATE_XNS = 33;

        /// <summary>
        /// Stays null until AcceptInput receives a system-type input, and Release sets it back to
        /// null; while it is null, OnEvent and OnMedia return error codes instead of forwarding.
        /// </summary>
        IManInputSink m_ISystemSink;
        DeviceCenter m_DevCenter;
        /// <summary>
        /// Created on the first auto-scan request and reused afterwards; it runs one-shot and is
        /// re-armed by its own callback.
        /// </summary>
        Timer m_hAutoScanTimer;
        /// <summary>
        /// Number of scans still to run; Req_DeviceAutoScan sets it and OnTimer_AutoScan counts it
        /// down.
        /// </summary>
        int m_nAutoScanIterator;

        public DeviceMan(MAN_TYPE nManType)
        {
            // The flag becomes true only after every field is assigned, so if anything throws
            // first, the finally block disposes the partly built object and the exception still
            // propagates to the caller.
            bool bOnExceptionBreak = false;

            try
            {
                m_nManType = nManType;
                m_DevCenter = new DeviceCenter(this);

                m_ISystemSink = null;
                m_hAutoScanTimer = null;
                m_nAutoScanIterator = 0;

                bOnExceptionBreak = true;

            }
            finally
            {
                if (bOnExceptionBreak == false)
                {
                    Dispose();
                }
            }
        }

        private void DisposeManaged()
        {
            Debug.WriteLine("[ENTER] MediaMan::~MediaMan()");

            Release();
            //Uninstall resource

            Debug.WriteLine("[EXIT] MediaMan::~MediaMan()");

        }

        public override int OnResponse(RequestObj ResObj)
        {
            REQ_TYPE request = ResObj.m_nCommand;

            return OnResponseEx(ResObj);
        }

        public override int OnEvent(EventObj EvtObj)
        {
            // The field is read once into a local so the null check and the call use the same
            // reference even if Release clears the field in between.
            IManInputSink Receiver = m_ISystemSink;
            if (Receiver == null)
            {
                return 260;
            }

            return Receiver.OnEvent(EvtObj);
        }

        public override int OnMedia(MediaObj MedObj)
        {
            IManInputSink Receiver = m_ISystemSink;
            if (Receiver == null)
            {
                return 1077;
            }

            return Receiver.OnMedia(MedObj);
        }

        public override int OnResponseEx(RequestObj ResObj)
        {
            int nRet;
            IManInputSink Receiver = null;
            MAN_TYPE nNextMan = default(MAN_TYPE);
            try
            {
                // Each hop removes one requestor from the RequestObj, so the response walks back
                // along the chain of managers that forwarded the request.
                if (ResObj.PopRequestor(ref nNextMan) < 0)
                {
                    // POST
                    nRet = 1;
                }
                else
                {
                    Receiver = this.GetInputSink(nNextMan);
                    if (Receiver == null)
                    {
                        // error
                        nRet = 1077;
                    }
                    else
                    {
                        nRet = Receiver.OnResponse(ResObj);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from the upstream sink becomes ERR_UNKNOWN rather than reaching
                // the caller of Request.
                nRet = (int)RES_CODE.ERR_UNKNOWN;
            }

            return nRet;
        }

        public override int Request(ref RequestObj ReqObj)
        {
            switch (ReqObj.m_nCommand)
            {
                case REQ_TYPE.SERVICE_START:
                    return Req_ServiceStart(ReqObj);
                case REQ_TYPE.SERVICE_STOP:
                    return Req_ServiceStop(ReqObj);
                case REQ_TYPE.ADD_OBJECT:
                    return Req_AddObject(ReqObj);
                case REQ_TYPE.DELETE_OBJECT:
                    return Req_DeleteObject(ReqObj);
                case REQ_TYPE.UPDATE_OBJECT:
                    return Req_UpdateObject(ReqObj);
                case REQ_TYPE.GET_OBJECT:
                    return Req_GetObject(ReqObj);
                case REQ_TYPE.DEVICE_AUTOSCAN:
                    return Req_DeviceAutoScan(ReqObj);
                default:
                    // Commands with no local handler are not processed here and go straight back
                    // upstream.
                    return OnResponse(ReqObj);
            }
        }

        public override int AcceptInput(IManInput Input)
        {
            // Only system-type input is accepted; any other input returns -1 and no sink is
            // created.
            if (Input.ManType != MAN_TYPE.MAN_SYSTEM)
                return -1;

            m_ISystemSink = new ISystemInputSink(this);
            AddInputSink(m_ISystemSink);
            return m_ISystemSink.AcceptInput(Input);
        }

        public override int StartService() //INITIALIZATION
        {
            m_nStatus = SERVICE_STATUS.SS_RUNNING;
            return 0;
        }

        public override int StopService() //DESTRUCTION
        {
            // The status is set to stopped before device sessions are torn down; Req_ServiceStart
            // relies on this status to decide whether a restart is needed.
            m_nStatus = SERVICE_STATUS.SS_STOPPED;

            m_DevCenter.Req_CallbackEvent(false, 0);
            m_DevCenter.DeleteAllDeviceSession();

            return 0;
        }

        public void AC_OnResponse(IAsyncResult ar)
        {
            RequestObj ResObj = (RequestObj)ar.AsyncState;
        }

        public void Release()
        {
            WaitHandle WaitObj = null;

            if (m_hAutoScanTimer != null)
            {
                Timer hTimer = m_hAutoScanTimer;
                // The field is cleared before disposal so a callback finishing at that moment sees
                // null in its finally block and does not re-arm the timer.
                m_hAutoScanTimer = null;
                WaitObj = new AutoResetEvent(false);
                // Dispose(WaitHandle) signals the event once pending callbacks have completed, and
                // the wait gives up after 2000 ms so Release cannot block forever on a long scan.
                hTimer.Dispose(WaitObj);
                WaitObj.WaitOne(2000, false);
                WaitObj.Close();
            }

            m_hAutoScanTimer = null;

            m_ISystemSink = null;

            ClearInputSink();
            m_DevCenter.Release();
        }

        protected int Req_ServiceStart(RequestObj ReqObj)
        {
            // A start request while already running performs a full stop first, so any existing
            // device sessions are deleted before the restart.
            if (m_nStatus == SERVICE_STATUS.SS_RUNNING)
            {
                StopService();
            }
            StartService();


            //Send the info back through up-stream
            return OnResponseEx(ReqObj);
        }

        protected int Req_ServiceStop(RequestObj ReqObj)
        {
            StopService();

            //Send the info back through up-stream
            return OnResponseEx(ReqObj);
        }

        protected int Req_AddObject(RequestObj ReqObj)
        {
            int nRet = 0;

            // An empty data list is rejected with -1 before the subcommand is looked at.
            if (ReqObj.m_lstData.Count == 0)
            {
                nRet = -1;
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DEVICE_CONNECT ||
                    ReqObj.m_nSubCommand == SUB_REQ_TYPE.WALL_CONNECT)
            {
                nRet = m_DevCenter.Req_DeviceConnect(ReqObj);
            }
            else
            {
                nRet = OnResponse(ReqObj);
            }

            return nRet;
        }

        protected int Req_DeleteObject(RequestObj ReqObj)
        {
            int nRet = 0;

            DeviceSession pDevSess = null;

            if (ReqObj.m_lstData.Count == 0)
            {
                nRet = -1;
            }
            else
            {
                pDevSess = null;

                // Only the first element is checked, and the exact runtime type is compared, so
                // subclasses of VideoWall or DecoderServer fall through to OnResponse.
                if (ReqObj.m_lstData[0].GetType() == typeof(VideoWall) ||
                                ReqObj.m_lstData[0].GetType() == typeof(DecoderServer))
                {
                    nRet = m_DevCenter.Req_DeviceDisConnect(ReqObj);
                }
                else
                {
                    nRet = OnResponse(ReqObj);
                }
            }

            return nRet;
        }

        protected int Req_UpdateObject(RequestObj ReqObj)
        {

            DeviceSession pDevSess = null;
            BaseUnit pUnit, pUnitDev;
            int nRet;
            pUnitDev = null;
            pDevSess = null;
            Guid newID;
            if (ReqObj.m_lstData.Count == 0)
            {
                nRet = -1;
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DEVICE_CONNECT)
            {
                // Only the first data element is used for a connect update.
                pUnitDev = (BaseUnit)ReqObj.m_lstData[0];

                // check the SDK hanlde is already exist in the currnet map
                pDevSess = m_DevCenter.GetDeviceSession(pUnitDev.Uuid);
                if (pDevSess != null)
                {
                    // if there is, udpate the 'BASE_UNIT' object 
                    pDevSess.UpdateObject(pUnitDev);
                }

                // The connect runs whether or not a session already existed, so an existing
                // session is first refreshed with the new unit and then connected again.
                nRet = m_DevCenter.Req_DeviceConnect(ReqObj);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.GET_XNS_INFO)
            {
                m_DevCenter.PushXnsReqData(UPDATE_XNS, ReqObj);
                nRet = 0;
            }
            else
            {
                // Every element is cast to BaseUnit; an element of another type throws
                // InvalidCastException, which this method does not catch.
                foreach (BaseObj obj in ReqObj.m_lstData)
                {
                    pUnit = (BaseUnit)obj;
                    if (pUnit.GetType() == typeof(VideoWall) ||
                                pUnit.GetType() == typeof(DecoderServer))
                    {
                        // The session is found by the OID derived from the unit rather than by its
                        // Uuid, so a unit whose Uuid has changed still matches its session.
                        pDevSess = m_DevCenter.GetDeviceSession(CommUtil.GetOIDFromBaseUnit(pUnit));
                        if (pDevSess != null)
                        {
                            //If Status is Inconsistent, Update Status
                            newID = pUnit.Uuid;
                            pDevSess.Uuid = newID;
                            // The center is re-sorted after each Uuid change and before the
                            // session's object is updated.
                            m_DevCenter.Sort();

                            pDevSess.UpdateObject(pUnit);
                        }
                    }
                }

                nRet = OnResponse(ReqObj);
            }

            return nRet;

        }

        protected int Req_GetObject(RequestObj ReqObj)
        {
            return OnResponse(ReqObj);
        }

        protected int Req_DeviceAutoScan(RequestObj ReqObj)
        {
            // Each request resets the count to three, so a request made during a scan run restarts
            // the count. The first tick comes after 1 ms, and a period of 0 makes the timer
            // one-shot.
            m_nAutoScanIterator = 3;

            if (m_hAutoScanTimer == null)
            {
                m_hAutoScanTimer = new Timer(new TimerCallback(OnTimer_AutoScan));
            }

            m_hAutoScanTimer.Change(1, 0);
            return 0;
        }

        protected void OnTimer_AutoScan(object state)
        {
            DeviceIpScan DevIpScan;
            RequestObj ReqObj = null;
            DevIpScan = null;

            try
            {

                ReqObj = new RequestObj(REQ_TYPE.DEVICE_MGMT);
                DevIpScan = new DeviceIpScan();

                DevIpScan.m_nScanWaitTime = 10;

                ReqObj.m_lstData.Add(DevIpScan);

                m_DevCenter.Req_DeviceAutoScan(ReqObj);

                // The count only drops when the scan call returns normally. A throwing scan is
                // still rescheduled with the count unchanged, so failures keep retrying. With
                // three successes, scans start at about 0, 4 and 8 seconds plus scan time, and the
                // count ends at 0.
                --m_nAutoScanIterator;


            }
            catch (Exception)
            {
            }
            finally
            {
                Timer hTimer = m_hAutoScanTimer;
                if (hTimer != null && m_nAutoScanIterator > 0)
                {
                    try
                    {
                        // Release may dispose the timer between the read above and this call; the
                        // resulting ObjectDisposedException is ignored, which ends the run.
                        hTimer.Change(4 * 1000, 0);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
            }
        }

        #region Dispose Patterns
        /// <summary>
        /// Eventual acquisition as prescribed in the Destructor Pattern.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            // Nothing is released when fDisposing is false; base.Dispose sits in finally so it
            // runs even if DisposeManaged throws.
            if (fDisposing == true)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose();
                }
            }
            return;
        }

        /// <summary>
        /// The Dispose pattern.
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed because all cleanup has already run through
            // Dispose(true).
            Dispose(true);
            GC.SuppressFinalize(this);
            return;
        }
        #endregion
    }
}
