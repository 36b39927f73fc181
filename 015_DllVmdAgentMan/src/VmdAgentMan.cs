/*
 * Runs a TCP control listener, plus an optional SSL listener, and relays traffic between connected
 * control sessions and a system-side input sink. StartService opens the plain TCP acceptor on an
 * explicit or registry-configured port, starts the IP auto-scan, derives an identifier from a MAC
 * address and arms a one-shot heartbeat timer. That timer rewrites a registry tick value and
 * re-arms itself every ten seconds. Requests are handled locally by command and then forwarded to
 * the first connected ControlSession, while acceptor responses and events go to the sink created
 * by AcceptInput. An SSL status update loads and stores the certificate, then starts, restarts or
 * stops the SSL acceptor; the resulting SSL flag, port and host name are later copied into login
 * replies.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using System.Threading;
using NetworkLib;
using System.Net.Sockets;
using CommonLib.IManager;
using IManager = CommonLib.IManager;
using System.Diagnostics;
using CommonLib.SVM;
using System.Globalization;

using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DllVmdAgentMan
{
    public class VmdAgentMan : BaseMan
    {
        /// <summary>
        /// Built by GetVmdOID in StartService. The SSL update path also passes it as the
        /// certificate password to CheckCertificate, InstallCertificate and the SSL acceptor.
        /// </summary>
        private string m_strVmdOID;

        /// <summary>
        /// Set by StartSslServer and copied into every login reply by Req_LogIn, so a login answers
        /// with the state of the most recent SSL update.
        /// </summary>
        private bool m_bUseSSL;
        private ushort m_nSSLPort;
        /// <summary>
        /// Filled from the CN entry of the loaded certificate's issuer by InstallCertificate; stays
        /// empty until a certificate file loads.
        /// </summary>
        private string m_strSSLHostName = "";
        /// <summary>
        /// The same store and location are used both to look up and to install certificates, so the
        /// comparisons in InstallCertificate see what it writes.
        /// </summary>
        private StoreName m_storeName = StoreName.My;
        private StoreLocation m_storeLocation = StoreLocation.LocalMachine;
        /// <summary>
        /// Set whenever InstallCertificate loads the file, even if the store is left unchanged. The
        /// SSL update compares against it only once it is non-null.
        /// </summary>
        private X509Certificate2 m_sslCertificate;
        /// <summary>
        /// mgmtServer and vmginfo persist across SSL updates, so a request that omits one of them
        /// reuses the previous value; vmginfo starts as an empty Vmg.
        /// </summary>
        private ManagementServer mgmtServer;
        private Vmg vmginfo = new Vmg();

        /// <summary>
        /// Owns every acceptor, both plain and SSL. Session lookups for forwarding and login
        /// replies go through it.
        /// </summary>
        private NetServerMan m_ServerMan = new NetServerMan();
        /// <summary>
        /// Zero makes StartService read the port from the registry; only StartService(int) sets it.
        /// </summary>
        private int m_TcpPort;
        /// <summary>
        /// True only after StartService(int). The heartbeat registry value then gets a port suffix,
        /// so instances on different ports keep separate ticks.
        /// </summary>
        private bool m_bIsIPWall = false;

        /// <summary>
        /// Registers one ISystemInputSink at construction; AcceptInput adds further sinks for
        /// system-manager input.
        /// </summary>
        public VmdAgentMan()
        {
            m_nManType = MAN_TYPE.MAN_SVM_AGENT;

            CommonLib.IManager.IManInputSink sink;
            sink = new ISystemInputSink(this);

            AddInputSink(sink);
        }
        /// <summary>
        /// Finalization calls StopService, which waits for any running timer callback before
        /// stopping the listeners.
        /// </summary>
        ~VmdAgentMan()
        {
            Release();
        }

        private IPAutoScanServer m_IPAutoScan = new IPAutoScanServer();

        public void Release()
        {
            StopService();
        }

        /// <summary>
        /// Records the port and switches the heartbeat to per-port naming before delegating; always
        /// returns 0.
        /// </summary>
        public int StartService(int port)
        {
            m_TcpPort = port;
            m_bIsIPWall = true;

            StartService();

            return 0;
        }

        public override int StartService()
        {
            // Status stays at SS_INITIALIZE until a REQ_START_SERVER request succeeds in Request,
            // which is what lets non-exempt events through OnEvent.
            m_nStatus = SERVICE_STATUS.SS_INITIALIZE;

            if (m_TcpPort == 0)
                Req_StartService();
            else
                Req_StartService(m_TcpPort);

            // m_strVmdOID is set here, after listening starts, and is later read by the SSL update
            // path as the certificate password.
            m_IPAutoScan.DoWork();
            m_strVmdOID = GetVmdOID();

            // Writes the tick at once so the value is fresh before the timer first fires one
            // second later.
            RenewWatchdocTime();

            //여기서 타이머를 발동시키고, 타이머 내에서 시간을 등록해준다.
            m_HeartbeatTimer = new System.Threading.Timer(new TimerCallback(OnTimer_WriteHeartbeatTime), this, 1000, 0);

            return 0;
        }

        /// <summary>
        /// Builds a 10-byte array from a type tag, six MAC octets, a version byte and two zero
        /// bytes, then converts it with ConvertbyteOIDTostrOID. For example, "00:1A:2B:3C:4D:5E"
        /// becomes "001A2B3C4D5E" and fills indexes 1 to 6 with 0x00, 0x1A, 0x2B, 0x3C, 0x4D and
        /// 0x5E.
        /// </summary>
        public string GetVmdOID()
        {
            string f_strOID = "";

            byte[] OID_PREFIX = new byte[10];
            string strMacAddress = SystemConfig.GetValue("MacAddress", "");
            // The configured "MacAddress" wins; otherwise the first adapter address from CommUtil
            // is used. If both are empty, the Substring calls below throw.
            if (strMacAddress.Length == 0)
            {
                var macList = CommUtil.GetMacAddressList();

                if (macList.Count > 0)
                {
                    strMacAddress = macList[0];
                }

            }

            OID_PREFIX[0] = (byte)CommonLib.SVM.ASN1_SVM_OID.BER_INTERGER;
            // Only colons are removed, so the rest must be at least 12 hex digits. Shorter text
            // throws ArgumentOutOfRangeException and non-hex text throws FormatException.
            strMacAddress = strMacAddress.Replace(":", "");
            OID_PREFIX[1] = System.Byte.Parse(strMacAddress.Substring(0, 2), NumberStyles.HexNumber);
            OID_PREFIX[2] = System.Byte.Parse(strMacAddress.Substring(2, 2), NumberStyles.HexNumber);
            OID_PREFIX[3] = System.Byte.Parse(strMacAddress.Substring(4, 2), NumberStyles.HexNumber);
            OID_PREFIX[4] = System.Byte.Parse(strMacAddress.Substring(6, 2), NumberStyles.HexNumber);
            OID_PREFIX[5] = System.Byte.Parse(strMacAddress.Substring(8, 2), NumberStyles.HexNumber);
            OID_PREFIX[6] = System.Byte.Parse(strMacAddress.Substring(10, 2), NumberStyles.HexNumber);
            OID_PREFIX[7] = (byte)VERSION_INFO.VERSION_VMD;
            OID_PREFIX[8] = 0;
            OID_PREFIX[9] = 0;


            CommUtil.ConvertbyteOIDTostrOID(ref f_strOID, OID_PREFIX);
            return f_strOID;
        }

        /// <summary>
        /// Stores DateTime.Now.Ticks (100-nanosecond units). With an explicit port, for example
        /// 9000, the value name becomes "LastCheckTicks:9000".
        /// </summary>
        private void RenewWatchdocTime()
        {
            if (m_bIsIPWall == true)
            {
                CommonLib.CommUtil.SetRegValue("SVM(VMD)\\LastCheckTicks:" + m_TcpPort.ToString(), DateTime.Now.Ticks);
            }
            else
            {
                CommonLib.CommUtil.SetRegValue("SVM(VMD)\\LastCheckTicks", DateTime.Now.Ticks);
            }
        }

        /// <summary>
        /// Runs the shutdown steps and always returns 0.
        /// </summary>
        public override int StopService()
        {
            m_nStatus = CommonLib.SERVICE_STATUS.SS_STOP;

            if (m_HeartbeatTimer != null)
            {
                // Dispose(WaitHandle) signals the handle only after any callback in progress has
                // finished. The infinite wait therefore guarantees no heartbeat write happens
                // after this block.
                System.Threading.WaitHandle wh = new System.Threading.AutoResetEvent(false);
                m_HeartbeatTimer.Dispose(wh);
                wh.WaitOne(-1, false);
                wh.Close();
                m_HeartbeatTimer = null;
            }

            // Listeners stop only after the timer is gone; all acceptors, plain and SSL, are then
            // removed.
            m_IPAutoScan.Dispose();
            m_ServerMan.StopListen();
            m_ServerMan.DeleteAcceptorAll();

            return 0;
        }

        private System.Threading.Timer m_HeartbeatTimer;
        /// <summary>
        /// The timer has period 0 and fires once per arming. The finally block re-arms it for 10
        /// seconds, so a failed registry write does not end the heartbeat.
        /// </summary>
        private void OnTimer_WriteHeartbeatTime(Object state)
        {
            try
            {
                //현재시간을 레지스트리에 기록
                RenewWatchdocTime();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] VmdAgentMan.OnTimer_WriteHeartbeatTime() : " + e.Message);
            }
            finally
            {
                try
                {
                    // StopService may dispose the timer while this callback runs. The resulting
                    // ObjectDisposedException is swallowed so shutdown ends quietly.
                    m_HeartbeatTimer.Change(10000, 0);
                }
                catch (ObjectDisposedException)
                {
                }
            }

        }

        /// <summary>
        /// Set only by AcceptInput; OnResponse and OnEvent forward everything to it.
        /// </summary>
        private IManInputSink m_ISystemSink; //MAN_SYSTEM
        /// <summary>
        /// Accepts only MAN_SYSTEM input and returns -1 for any other type. Each call creates and
        /// registers a new sink, and the field keeps the latest one.
        /// </summary>
        public override int AcceptInput(IManInput Input)
        {
            MAN_TYPE man_type = Input.ManType;

            switch (man_type)
            {
                case MAN_TYPE.MAN_SYSTEM:
                    m_ISystemSink = new ISystemInputSink(this);
                    // the system manager keeps addressing this input by the type it made it for
                    m_ISystemSink.ManType = Input.DestManType;
                    AddInputSink(m_ISystemSink);
                    // The sink is registered before it handles the input, so it is already listed
                    // when processing begins.
                    m_ISystemSink.AcceptInput(Input);
                    break;

                default:
                    return -1;
            }

            return 0;
        }

        #region Request ---------------------------------------------
        /// <summary>
        /// Commands that break fall through to RequestEx, as do unlisted commands, so a controller
        /// session also receives them. REQ_START_SERVER and REQ_STOP_SERVICE return 0 without that
        /// general forward.
        /// </summary>
        public override int Request(ref RequestObj ReqObj)
        {
            switch (ReqObj.m_nCommand)
            {
                case REQ_TYPE.REQ_START_SERVICE:
                    Req_StartService();
                    break;
                case REQ_TYPE.REQ_SVM_VMD_LOGIN:
                    Req_LogIn(ReqObj);
                    break;
                case REQ_TYPE.REQ_START_SERVER:
                    Req_SSL_Status_Update(ReqObj);
                    // Reads m_nResCode as it arrived; the return value of Req_SSL_Status_Update is
                    // not stored in it. The request is forwarded only when the result is SUCCESS.
                    if (ReqObj.m_nResCode == RES_CODE.SUCCESS)
                    {
                        m_nStatus = SERVICE_STATUS.SS_RUNNING;
                        RequestEx(ref ReqObj);
                    }
                    return 0;
                case REQ_TYPE.REQ_STOP_SERVICE:
                    StopService();
                    return 0;
                case REQ_TYPE.REQ_SVM_VMD_CHG_CAM_RESULT:
                    Req_VmdChangeCameraResult(ReqObj);
                    break;
                case REQ_TYPE.REQ_SVM_VMD_SSL_STATUS_UPDATE:
                    Req_SSL_Status_Update(ReqObj);
                    break;
            }

            return RequestEx(ref ReqObj);
        }

        /// <summary>
        /// Hands the request to the first connected ControlSession only. With none connected, the
        /// request is dropped; the method always returns 0.
        /// </summary>
        public int RequestEx(ref RequestObj ReqObj)
        {
            List<BaseSession> sessionList = m_ServerMan.GetSessionListWithType(typeof(ControlSession));
            foreach (BaseSession session in sessionList)
            {
                if (session.IsConnected == true)
                {
                    ((ControlSession)session).Request(ref ReqObj);
                    break;
                }
            }


            return 0;
        }
        #endregion ---------------------------------------------
        #region Response and Event ---------------------------------------------
        /// <summary>
        /// The switch has only a default, so every response reaches m_ISystemSink.
        /// </summary>
        public override int OnResponse(RequestObj ResObj)
        {
            switch (ResObj.m_nCommand)
            {
                default:
                    break;
            }

            return m_ISystemSink.OnResponse(ResObj);
        }

        /// <summary>
        /// Before the status is SS_RUNNING, only device-status, video-metadata and task-list-add
        /// events pass; all others get SVR_NOT_READY.
        /// </summary>
        public override int OnEvent(EventObj EvtObj)
        {
            // (the controller's DEVICE_REG is what lets a standalone VMD log in and run)
            if (m_nStatus != SERVICE_STATUS.SS_RUNNING &&
                EvtObj.m_nCommand != EVENT_TYPE.EVENT_DEVICE_STATUS &&
                EvtObj.m_nCommand != EVENT_TYPE.EVT_SVM_VIDEO_METADATA &&
                EvtObj.m_nCommand != EVENT_TYPE.EVT_VMD_TASKLIST_ADD)
            {
                //Run 상태 아니면 VMD 센서 이벤트 무시, Metadata는 예외, VMD Task list는 예외
                return (int)RES_CODE.SVR_NOT_READY;
            }

            return m_ISystemSink.OnEvent(EvtObj);
        }
        #endregion ---------------------------------------------

        #region Service control  

        /// <summary>
        /// The acceptor's callbacks route session traffic back into OnResponse and OnEvent on this
        /// instance.
        /// </summary>
        public int Req_StartService(int port)
        {
            ControlAcceptor acceptor = new ControlAcceptor(typeof(ControlSession), PROTOCOL_TYPE.TCP, port,
                this.OnResponse, OnEvent);

            m_ServerMan.AddAcceptor(acceptor);
            m_ServerMan.StartListen();

            return 0;
        }

        /// <summary>
        /// Uses the registry "VMDPort" value; a missing or zero value falls back to
        /// DEFAULT_REMOTE_PORT + 5.
        /// </summary>
        public int Req_StartService()
        {
            int nLoadingPort = 0;

            if (CommUtil.GetRegValue("SVM(VMD)\\VMDPort", ref nLoadingPort) == false || nLoadingPort == 0)
            {
                nLoadingPort = DEF_VALUE.DEFAULT_REMOTE_PORT + 5;
            }

            ControlAcceptor acceptor = new ControlAcceptor(typeof(ControlSession), PROTOCOL_TYPE.TCP, nLoadingPort,
                OnResponse, OnEvent);

            m_ServerMan.AddAcceptor(acceptor);
            m_ServerMan.StartListen();

            return 0;
        }

        /// <summary>
        /// SSL 상태 업데이트
        /// </summary>
        /// <param name="ReqObj"></param>
        /// <returns></returns>
        public int Req_SSL_Status_Update(RequestObj ReqObj)
        {
            // Type matching is exact, so subclasses are ignored. A later matching item overrides
            // an earlier one in the same list.
            foreach (BaseObj obj in ReqObj.m_lstData)
            {
                if (obj.GetType() == typeof(ManagementServer))
                    mgmtServer = (ManagementServer)obj;
                if (obj.GetType() == typeof(Vmg))
                    vmginfo = (Vmg)obj;

            }
            // Fails only if no management server has ever arrived, in this request or an earlier
            // one.
            if (mgmtServer == null)
                return (int)RES_CODE.ERR_WRONG_PARAM;
            // SSL is served only when both sides enable it. A restart is needed if the file's
            // certificate differs from the current one, or if InstallCertificate replaced a
            // different certificate in the store.
            if (mgmtServer.NetInfo.m_bUseSSL== true && vmginfo.NetInfo.m_bUseSSL == true)
            {
                bool restartSSLServer = false;
                // 인증서 파일이 설치되었는지 확인
                if (this.m_sslCertificate != null)
                {
                    //파일명이 바뀌었는지 확인
                    restartSSLServer = CheckCertificate(mgmtServer.m_strCertFileName, m_strVmdOID);
                }
                // 인증서 파일을 SVM으로부터 받아왔는지 확인
                if (InstallCertificate(mgmtServer.m_strCertFileName, m_strVmdOID))
                {
                    //SVM으로부터 인증서 파일을 받아왔다면 SSL 서버 재시작이 필요함
                    restartSSLServer = true;
                }
                // The first argument is true on this branch, so only the restart flag decides
                // between keeping and recreating the SSL acceptor.
                StartSslServer( (mgmtServer.NetInfo.m_bUseSSL == true && vmginfo.NetInfo.m_bUseSSL == true), mgmtServer.m_strCertFileName , m_strVmdOID, restartSSLServer);
            }
            else
            {
                //둘다 SSL을 사용하지 않으면 SSL 서버를 동작하지 않아도 된다.
                StartSslServer(false, mgmtServer.m_strCertFileName, m_strVmdOID, false);
            }
            return 0;
        }

        /// <summary>
        /// 인증서 파일을 읽어 인증서 저장소를 읽어 인증서를 반환 또는 null
        /// </summary>
        /// <param name="certName">인증서 저장소에서 읽을 인증서 이름</param>
        /// <returns>정상이면 인증서,오류면 null</returns>
        private X509Certificate2 GetCertificateFromStore(string certName)
        {
            X509Store store = new X509Store(m_storeName, m_storeLocation);
            try
            {
                store.Open(OpenFlags.ReadOnly);

                X509Certificate2Collection certCollection = store.Certificates;

                X509Certificate2Collection currentCertificate = certCollection.Find(
                  X509FindType.FindByTimeValid, DateTime.Now, false);

                X509Certificate2Collection signingCert = currentCertificate.Find(
                  X509FindType.FindByIssuerName, certName, false);

                if (signingCert.Count == 0)
                    return null;

                return signingCert[0];
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// SVM으로 부터 받아온 인증서 파일을 서버에 저장
        /// </summary>
        /// <param name="fileName">서버에 저장할 파일 이름</param>
        /// <param name="password">인증서 비밀번호</param>
        /// <returns>기존 인증서가 교체된 경우 true 이외 경우 및 오류 발생시 false</returns>
        public bool InstallCertificate(string fileName, string password)
        {
            X509Certificate2 installedCertificate = null;
            try
            {
                installedCertificate = new X509Certificate2(fileName, password,
                    X509KeyStorageFlags.MachineKeySet |
                    X509KeyStorageFlags.Exportable |
                            X509KeyStorageFlags.PersistKeySet);
                m_sslCertificate = installedCertificate;
            }
            catch (Exception)
            {
            }
            // A file that fails to load leaves the store and the host name untouched and returns
            // false.
            if (installedCertificate != null)
            {
                string issuerString = installedCertificate.Issuer;
                string[] arrIssuer = issuerString.Split(',');
                string hostName = "";
                foreach (string strIssuer in arrIssuer)
                {
                    string tempIssuer = strIssuer.Trim();
                    string[] item = tempIssuer.Split('=');
                    if (item[0] == "CN")
                    {
                        hostName = item[1];
                        break;
                    }
                }
                m_strSSLHostName = hostName;
                X509Certificate2 installedCert = this.GetCertificateFromStore(hostName);
                if (installedCert == null)
                {
                    X509Store store = new X509Store(m_storeName, m_storeLocation);
                    try
                    {
                        store.Open(OpenFlags.ReadWrite);
                        store.Add(installedCertificate);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        store.Close();
                    }
                    return false;
                }
                else if (installedCert.Equals(installedCertificate) == false)
                {
                    X509Store store = new X509Store(m_storeName, m_storeLocation);
                    try
                    {
                        store.Open(OpenFlags.ReadWrite);
                        store.Remove(installedCert);
                        store.Add(installedCertificate);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        store.Close();
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// SVM으로 부터 받아온 인증서 파일과 현재 들록되어 있는 인증서 파일이 다른지 체크
        /// </summary>
        /// <param name="fileName">서버에 저장할 파일 이름</param>
        /// <param name="password">인증서 비밀번호</param>
        /// <returns>변경 되었으면 true 이외 경우 및 오류 발생시 false</returns>
        public bool CheckCertificate(string fileName, string password)
        {
            X509Certificate2 installedCertificate = null;
            try
            {
                installedCertificate = new X509Certificate2(fileName, password,
                    X509KeyStorageFlags.MachineKeySet |
                    X509KeyStorageFlags.Exportable |
                            X509KeyStorageFlags.PersistKeySet);
            }
            catch (Exception)
            {
            }
            if (installedCertificate != null)
            {
                if (m_sslCertificate.Equals(installedCertificate) == false)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Reads the port from "SSLPort", falling back to the default. An existing SSL acceptor is
        /// torn down on restart or when SSL is off, and one is created only if SSL is on and none
        /// remains.
        /// </summary>
        public void StartSslServer(bool useSSL, string FileName, string password, bool bRestartSSLServer)
        {
            int sslPort = SystemConfig.GetValue("SSLPort", (int)DEF_VALUE.DEFAULT_VMD_SSL_PORT);
            m_nSSLPort = (ushort)sslPort;
            m_bUseSSL = useSSL;
            if (bRestartSSLServer == true || useSSL == false)
            {
                ControlAcceptor acceptor = (ControlAcceptor)m_ServerMan.GetAcceptor(typeof(ControlSession), PROTOCOL_TYPE.SSL_TCP, sslPort);
                if (acceptor != null)
                {
                    acceptor.StopListen();
                    m_ServerMan.DeleteAcceptor(typeof(ControlSession), PROTOCOL_TYPE.SSL_TCP, sslPort);
                }
            }
            if (useSSL == true && m_ServerMan.GetAcceptor(typeof(ControlSession), PROTOCOL_TYPE.SSL_TCP, sslPort) == null)
            {
                ControlAcceptor acceptor = new ControlAcceptor(typeof(ControlSession), PROTOCOL_TYPE.SSL_TCP, sslPort,
                   this.OnResponse, FileName , password , OnEvent);

                m_ServerMan.AddAcceptor(acceptor);
                acceptor.StartListen();
            }

        }
        #endregion

        #region Request Process  

        /// <summary>
        /// Replies only to the connected session whose ID matches the request. An empty list
        /// returns ERR_WRONG_PARAM, while a null first item or no matching session returns 0
        /// without a reply.
        /// </summary>
        public int Req_LogIn(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
            {
                return (int)RES_CODE.ERR_WRONG_PARAM;
            }

            List<BaseSession> sessionList = m_ServerMan.GetSessionListWithType(typeof(ControlSession));
            foreach (BaseSession session in sessionList)
            {
                if (session.IsConnected == true && session.nSessID == ReqObj.m_nSessID)
                {
                    if (ReqObj.m_lstData[0] == null) break;
                    // The first data item is cast to VmdLogInInfo and filled with the current SSL
                    // state. The command is rewritten in place, so the caller's object changes
                    // too.
                    VmdLogInInfo logininfo = (VmdLogInInfo)ReqObj.m_lstData[0];
                    logininfo.m_bUseSSL = m_bUseSSL;
                    logininfo.m_nSSLPort = m_nSSLPort;
                    logininfo.m_strHostName = m_strSSLHostName;
                    // the session answers it under the controller's own command
                    ReqObj.m_nCommand = REQ_TYPE.VMD_LOGIN;
                    ((ControlSession)session).OnResponse(ReqObj);
                    break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns ERR_WRONG_PARAM on an empty list. Data types other than those handled below are
        /// ignored, and the method returns 0.
        /// </summary>
        public int Req_VmdChangeCameraResult(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
            {
                return (int)RES_CODE.ERR_WRONG_PARAM;
            }

            List<BaseSession> sessionList = m_ServerMan.GetSessionListWithType(typeof(ControlSession));

            // A camera result is matched to its pending request by camera UUID and monitor index,
            // a layout or multi-screen step result by m_nParam. Only the first connected session is searched; if it
            // holds no match, no other session is tried.
            if (ReqObj.m_lstData[0].GetType() == typeof(CameraItem))
            {
                foreach (BaseSession session in sessionList)
                {
                    if (session.IsConnected == true)
                    {
                        CameraItem camItem = (CameraItem)ReqObj.m_lstData[0];

                        RequestObj reqCamStart = ((ControlSession)session).PopRequest(camItem.m_CameraUuid, camItem.m_nMonitorIndex);
                        if (reqCamStart == null) break;

                        // The popped original request carries the reply. Only its result code is
                        // taken from the incoming result.
                        reqCamStart.m_nResCode = ReqObj.m_nResCode;
                        ((ControlSession)session).OnResponse(reqCamStart);

                        break;
                    }
                }
            }
            else if (ReqObj.m_lstData[0].GetType() == typeof(MonitorLayoutInfo) ||
                ReqObj.m_lstData[0].GetType() == typeof(MonitorLayoutInfoEx) ||
                ReqObj.m_lstData[0].GetType() == typeof(CSvmPattern))
            {
                foreach (BaseSession session in sessionList)
                {
                    if (session.IsConnected == true)
                    {
                        RequestObj reqChgMonitor = ((ControlSession)session).PopRequest((uint)ReqObj.m_nParam);
                        if (reqChgMonitor == null) break;

                        reqChgMonitor.m_nResCode = ReqObj.m_nResCode;
                        ((ControlSession)session).OnResponse(reqChgMonitor);

                        break;
                    }
                }
            }


            return 0;
        }
        #endregion
    }
}
