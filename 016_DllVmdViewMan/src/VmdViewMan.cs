using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;
using DllDataMan;

namespace DllVmdViewMan
{
    /// <summary>
    /// The display agent's view manager: a form joined to the system manager that opens one
    /// VmdViewForm (an XScreen of tiles) over each monitor of the wall, up to four, and logs the
    /// VMD in to the management server (SM).
    /// </summary>
    public partial class VmdViewMan : BaseFormMan
    {
        public const int MaxMonitorCount = 4;
        public const int MaxTileCount = 16;
        /// <summary>Pause between two login attempts.</summary>
        public static int LoginRetryMilliseconds = 10000;

        private readonly MonitorCalculator m_MonitorCalculator = new MonitorCalculator();
        private readonly List<VmdViewForm> m_lstViewForm = new List<VmdViewForm>();

        private Thread m_LoginThread = null;
        private volatile bool m_bRunLogin = false;
        private volatile bool m_bLogin = false;

        private string m_strServerIP = "";
        private int m_nServerPort = 0;
        private string m_strOwnIP = "";
        private int m_nTcpPort = 0;
        private Guid m_VmgUuid = Guid.Empty;
        private Guid m_UserGroupUuid = Guid.Empty;
        private Guid m_VmdUuid = Guid.Empty;

        public VmdViewMan()
        {
            m_nManType = MAN_TYPE.MAN_VMD_VIEW;
            m_nStatus = SERVICE_STATUS.SERVICE_DOWN;

            Text = "VMD";
            ShowInTaskbar = false;

            // the input the host hands to the system manager (VmdForm asks for it by this type)
            AddInput(new IVmdInput(this, MAN_TYPE.MAN_INSTANT_EVENT));
        }

        public List<VmdViewForm> ViewForms
        {
            get { return m_lstViewForm; }
        }

        public bool IsLogin
        {
            get { return m_bLogin; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            int nMonitorCount = Math.Min(Screen.AllScreens.Length, MaxMonitorCount);
            for (int i = 0; i < nMonitorCount; i++)
            {
                VmdViewForm viewForm = new VmdViewForm((uint)i, new DeleRequest(RequestToSystem), MaxTileCount);
                viewForm.Location = Screen.AllScreens[i].Bounds.Location;
                viewForm.Size = m_MonitorCalculator.GetResolution(i);
                viewForm.Show();
                m_lstViewForm.Add(viewForm);
            }
            // the walls are the view forms: the manager's own window, shown by the host to be made, goes
            // out of sight as the host's other managers do (a Hide within Load would not hold)
            BeginInvoke(new MethodInvoker(Hide));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (VmdViewForm viewForm in m_lstViewForm)
                viewForm.Close();
            m_lstViewForm.Clear();

            base.OnFormClosed(e);
        }

        public override int StartService()
        {
            StartMsgThread();
            m_nStatus = SERVICE_STATUS.SERVICE_IDLE;
            return 0;
        }

        public override int StopService()
        {
            m_bRunLogin = false;
            if (m_LoginThread != null)
            {
                m_LoginThread.Join(2000);
                m_LoginThread = null;
            }

            StopMsgThread();
            m_nStatus = SERVICE_STATUS.SERVICE_DOWN;
            return 0;
        }

        /// <summary>A request of this manager or its tiles, handed to the system manager.</summary>
        private int RequestToSystem(ref RequestObj ReqObj)
        {
            // joined, the input is addressed to the system manager, whose answers come back by the input's own type
            IManInput input = GetInput(MAN_TYPE.MAN_SYSTEM);
            if (input == null || input.Request == null)
                return (int)RESULT.NOT_EXIST_MAN;

            if (ReqObj.m_nSeqID == 0)
                ReqObj.m_nSeqID = GetNextSeqID();
            ReqObj.PushRequestor(input.ManType);
            return input.Request(ref ReqObj);
        }

        public override int OnResponse(RequestObj ResObj)
        {
            if (ResObj.m_nCommand == REQ_TYPE.REQ_LOGIN
                && (ResObj.m_nResCode == RES_CODE.SUCCESS || ResObj.m_nResCode == RES_CODE.ALREADY_LOGIN))
            {
                // the SM's answer names this VMD's Uuid (the decoder it knows by its OID)
                DecoderServer decoder = ResObj.m_lstData.Find(obj => obj is DecoderServer) as DecoderServer;
                if (decoder != null)
                    m_VmdUuid = decoder.Uuid;
                m_bLogin = true;
            }
            // the answers to a screen's own requests (a tile's media open: its camera and the user group's rights) to that screen
            foreach (VmdViewForm form in m_lstViewForm)
                if (form.MonitorIndex == ResObj.m_nScreenID)
                    form.BeginInvoke(new Func<RequestObj, int>(form.m_xScreen.OnResponse), ResObj);
            return 0;
        }

        public override int OnEvent(EventObj EvtObj)
        {
            if (EvtObj.m_nCommand == EVENT_TYPE.EVT_LOGOUT)
                m_bLogin = false;
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVT_SM_STATUS && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_EVT_VMD_LOGIN)
                return Evt_ControllerLogIn(EvtObj);
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_DEVICE_STATUS && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_EVT_REGISTER_DEVICE)
                return Evt_RegisterToSM(EvtObj);
            else if (EvtObj.m_nCommand == EVENT_TYPE.UPDATE_OBJECT || EvtObj.m_nCommand == EVENT_TYPE.CHANGE_MEDIAGATEWAY)
                return Evt_SmChangeToScreens(EvtObj);
            // the controller's wall commands, applied to the monitors' screens (VmdViewMan.Events.cs)
            return ApplyViewerEvent(EvtObj);
        }

        /// <summary>
        /// What the SM changed, for what the wall shows: each screen takes the units read again (a
        /// camera's name on its tiles) as EVENT_UPDATE_OBJECT, and devices moved to another media
        /// gateway as EVENT_CHANGE_MEDIAGATEWAY_INFO.
        /// </summary>
        private int Evt_SmChangeToScreens(EventObj EvtObj)
        {
            EventObj evtScreen = new EventObj(EvtObj.m_nCommand == EVENT_TYPE.UPDATE_OBJECT ? EVENT_TYPE.EVENT_UPDATE_OBJECT : EVENT_TYPE.EVENT_CHANGE_MEDIAGATEWAY_INFO);
            evtScreen.m_lstData.AddRange(EvtObj.m_lstData.FindAll(obj => obj is BaseUnit || obj is ChangeMediagatewayInfo));
            foreach (VmdViewForm form in m_lstViewForm)
                form.BeginInvoke(new Func<EventObj, int>(form.m_xScreen.OnEvent), evtScreen);
            return 0;
        }

        /// <summary>
        /// Registers this VMD with the SM at serverIP:serverPort as an IP decoder of the wall:
        /// its address and agent port, the VMG it belongs to and the user group it serves.
        /// </summary>
        public int RegisterOwnVMDToSystemManager(string serverIP, int serverPort, string ownIP, int tcpPort,
            Guid vmgUuid, Guid userGroupUuid, DataMan dataMan)
        {
            SetServerInfo(serverIP, serverPort);

            DecoderServer decoder = CreateOwnDecoder(Guid.NewGuid(), ownIP, tcpPort, vmgUuid, userGroupUuid);

            try
            {
                return dataMan.RegisterDecoder(serverIP, serverPort, decoder);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[ERROR] VmdViewMan.RegisterOwnVMDToSystemManager : " + ex.Message);
                return (int)RES_CODE.RES_FAIL;
            }
        }

        /// <summary>
        /// This VMD as the SM knows it: an IP decoder named after its host, at its address and agent port, under its VMG,
        /// serving its user group, with the MAC its OID is made of (the one the agent's discovery
        /// answers with: SVM(VMD)\MACAddress, else the first adapter's).
        /// </summary>
        private DecoderServer CreateOwnDecoder(Guid uuid, string ownIP, int tcpPort, Guid vmgUuid, Guid userGroupUuid)
        {
            DecoderServer decoder = new DecoderServer(uuid, vmgUuid);
            decoder.Name = Environment.MachineName;
            decoder.m_UserGroupUuid = userGroupUuid;
            decoder.m_nDecoderType = DECODER_TYPE.IP_DECODER;
            decoder.m_nMaxMonitorCnt = Math.Min(Screen.AllScreens.Length, MaxMonitorCount);
            decoder.NetInfo.SetAddress(ADDRESS_TYPE.TCP, ownIP, (ushort)tcpPort);     // the address the SM keeps (networkInfo.addressList.tcp)

            string strMacAddress = "";
            if (!CommUtil.GetRegValue("SVM(VMD)\\MACAddress", ref strMacAddress) || strMacAddress.Length == 0)
            {
                List<string> lstMacAddress = CommUtil.GetMacAddressList();
                if (lstMacAddress.Count > 0)
                    strMacAddress = lstMacAddress[0];
            }
            decoder.NetInfo.m_strMacAddress = strMacAddress;
            return decoder;
        }

        /// <summary>The SM this VMD registers and logs in at.</summary>
        public void SetServerInfo(string serverIP, int serverPort)
        {
            m_strServerIP = serverIP;
            m_nServerPort = serverPort;
        }

        /// <summary>Who this VMD logs in as: its address and agent port, its VMG and user group.</summary>
        public void SetLoginRequestInfo(string ownIP, int tcpPort, Guid vmgUuid, Guid userGroupUuid, bool isLogin)
        {
            m_strOwnIP = ownIP;
            m_nTcpPort = tcpPort;
            m_VmgUuid = vmgUuid;
            m_UserGroupUuid = userGroupUuid;
            m_bLogin = isLogin;
        }

        /// <summary>Starts the thread that asks the system manager to log in until a login is answered.</summary>
        public void StartLoinThread()
        {
            if (m_LoginThread != null && m_LoginThread.IsAlive)
                return;

            m_bRunLogin = true;
            m_LoginThread = new Thread(LoginThread);
            m_LoginThread.IsBackground = true;
            m_LoginThread.Name = "VmdViewMan.Login";
            m_LoginThread.Start();
        }

        private void LoginThread()
        {
            while (m_bRunLogin && !m_bLogin)
            {
                RequestObj ReqObj = new RequestObj(REQ_TYPE.REQ_LOGIN);

                LogInInfo logInInfo = new LogInInfo();
                logInInfo.m_strAddress = m_strServerIP;
                logInInfo.m_nPort = (uint)m_nServerPort;
                ReqObj.m_lstData.Add(logInInfo);

                VmdLogInInfo vmdLogInInfo = new VmdLogInInfo();
                vmdLogInInfo.m_strHostName = m_strOwnIP;
                vmdLogInInfo.Uuid = m_VmgUuid;
                vmdLogInInfo.ParentUuid = m_UserGroupUuid;
                ReqObj.m_nParam = m_nTcpPort;
                ReqObj.m_lstData.Add(vmdLogInInfo);

                // the decoder it registered, which the SM checks by its OID (DataMan's device login)
                ReqObj.m_lstData.Add(CreateOwnDecoder(Guid.Empty, m_strOwnIP, m_nTcpPort, m_VmgUuid, m_UserGroupUuid));

                try
                {
                    RequestToSystem(ref ReqObj);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("[ERROR] VmdViewMan.LoginThread : " + ex.Message);
                }

                for (int i = 0; i < LoginRetryMilliseconds / 100 && m_bRunLogin && !m_bLogin; i++)
                    Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The wall controller's VMD_LOGIN (EVT_SM_STATUS / SUB_EVT_VMD_LOGIN from the agent): the
        /// agent answers it with this VMD's Uuid on the controller's session (REQ_SVM_VMD_LOGIN).
        /// </summary>
        private int Evt_ControllerLogIn(EventObj EvtObj)
        {
            RequestObj ReqObj = new RequestObj(REQ_TYPE.REQ_SVM_VMD_LOGIN);
            VmdLogInInfo logInInfo = new VmdLogInInfo();
            logInInfo.Uuid = m_VmdUuid;
            ReqObj.m_lstData.Add(logInInfo);
            ReqObj.m_nSessID = EvtObj.m_nSessID;
            return RequestToSystem(ref ReqObj);
        }
            /// <summary>
        /// The controller's DEVICE_REG (EVENT_DEVICE_STATUS / SUB_EVT_REGISTER_DEVICE from the agent):
        /// the SM it names is where this VMD registers (its address and agent port as the controller
        /// found them, its Uuid, VMG and user group); the login thread then logs in there.
        /// </summary>
        private int Evt_RegisterToSM(EventObj EvtObj)
        {
            RegisterToSM regData = EvtObj.m_lstData.Find(obj => obj is RegisterToSM) as RegisterToSM;
            if (regData == null)
                return (int)RES_CODE.ERR_WRONG_PARAM;

            m_strServerIP = regData.m_strSMIPAddr;
            m_nServerPort = (int)regData.m_nSMPort;
            m_strOwnIP = regData.m_strIPAddr;
            m_nTcpPort = (int)regData.m_nPort;
            m_VmgUuid = regData.ParentUuid;
            m_UserGroupUuid = regData.m_UserGroupUuid;

            RequestObj ReqObj = new RequestObj(REQ_TYPE.DEVICE_REG);
            LogInInfo logInInfo = new LogInInfo();
            logInInfo.m_strAddress = m_strServerIP;
            logInInfo.m_nPort = (uint)m_nServerPort;
            ReqObj.m_lstData.Add(logInInfo);
            ReqObj.m_lstData.Add(CreateOwnDecoder(regData.Uuid, m_strOwnIP, m_nTcpPort, m_VmgUuid, m_UserGroupUuid));
            int nRet = RequestToSystem(ref ReqObj);
            StartLoinThread();
            return nRet;
        }
    }
}
