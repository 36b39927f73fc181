using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using CommonLib;
using CommonLib.IManager;

using DllSystemMan;
using DllDataMan;
using DllMediaMan;
using DllVmdAgentMan;
using DllInstantMan;
using DllVmdViewMan;
using DllTSMan;

namespace Vmd
{
    public partial class VmdForm : Form
    {
        bool  bIsThisForIPVideoWall = false;
		bool bIsLogin = false;

		bool m_bInit = false;

		private string strServerIP              = "127.0.0.1";
		private int    iServerPort              = 5000;
		private int    iTcpPort                 = 10000;
		private Guid   iVmgUuid                 = new Guid();
        private Guid   iUserGroupUuid           = new Guid();

        private readonly int MaximumTcpPortSearchCount = 10000;

        SystemMan     m_SysMan = null;
		DataMan       m_DataMan = null;
        MediaMan      m_MedMan = null;
		VmdAgentMan   m_VmdAgentMan = null;
        InstantMan    m_InstantMan = null;
        VmdViewMan    m_VmdViewMan = null;
        TSMan         m_TSMan = null;

        BackgroundWorker m_bgHeartbeatWorker = new BackgroundWorker();

        public VmdForm()
        {
            // VMD가 독립적으로 실행될 경우.
            InitializeComponent();

	        m_bgHeartbeatWorker.DoWork += new DoWorkEventHandler(DoWork_HeartbeatWorker);
	        m_bgHeartbeatWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnCompleted_HeartbeatWorker);
	        // Only the standalone constructor answers the supervisor's heartbeat. The video-wall
	        // constructor does not start this worker.
	        m_bgHeartbeatWorker.RunWorkerAsync();
        }

        public VmdForm(string serverIP, int serverPort, int commPort, Guid vmgUuid, Guid userGroupUuid, bool isLogin)
        {
            // VMS가 관리하는 IPVIDEOWALL에서 VMD와 IPV가 같은 App에서 실행될 경우.
		    InitializeComponent();
            bIsThisForIPVideoWall = true;

	        strServerIP = serverIP;
	        iServerPort = serverPort;
	        iTcpPort = commPort;
			iVmgUuid = vmgUuid;
            iUserGroupUuid = userGroupUuid;
	        bIsLogin = isLogin;
        }

        private void DoWork_HeartbeatWorker(object sender, DoWorkEventArgs e)
        {
            // The named events are shared with the supervising process, which signals the request
            // and waits for the reply.
            EventWaitHandle reqEvent = new EventWaitHandle(false, EventResetMode.ManualReset, "HEARTBEAT_SVM_VMD_REQ");
            EventWaitHandle ackEvent = new EventWaitHandle(false, EventResetMode.ManualReset, "HEARTBEAT_SVM_VMD_RES");

            m_bInit = true;
            while (m_bInit)
            {
                Thread.Sleep(10);
                Trace.WriteLine("[LOG] Waiting for Event(HEARTBEAT_VMD)!!!!!");

                // The request event is manual-reset, so it must be reset after answering or the
                // next wait would return at once and send another reply.
                if (reqEvent.WaitOne())
                {
                    ackEvent.Set();
                    reqEvent.Reset();
                    Trace.WriteLine("[LOG] Received Event(HEARTBEAT_VMD)!!!!!");
                }
                else
                {
                    Trace.WriteLine("[LOG] Unknonw Error(HEARTBEAT_VMD)!!!!!");
                    break;
                }
            }

            if (reqEvent != null) reqEvent.Close();
            if (ackEvent != null) ackEvent.Close();
        }

        private void OnCompleted_HeartbeatWorker(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        private void DetermineTcpPort()
        {
            // The search tries up to MaximumTcpPortSearchCount ports upward from the configured
            // one. From 10000, with 10000 and 10001 taken, it settles on 10002. If none is free,
            // iTcpPort keeps its starting value.
            for (int i = 0; i < MaximumTcpPortSearchCount; ++i)
            {
                if (Vmd.Util.NetworkInfo.IsThePortAvailableForSocketServer(iTcpPort + i))
                {
                    iTcpPort = iTcpPort + i;
                    break;
                }
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            
            Initialize();

            // The port must be fixed before StartService, because on a video wall the agent is
            // started on iTcpPort.
            DetermineTcpPort();     // 포트번호 선정

		    StartService();

            if(!bIsThisForIPVideoWall)
            {
                m_VmdViewMan.StartLoinThread();
            }
            else
            {
				// the SM it logs in at, also when its port is registered there already
				m_VmdViewMan.SetServerInfo(strServerIP, iServerPort);
				if(bIsLogin == false)
				{
                    ArrayList alRegistedPorts = IPWallInfo.GetRegistredPorts();

                    // A port already recorded as registered is not registered with the server
                    // again, so restarts on the same port do not add duplicates.
                    if (alRegistedPorts.Count > 0 && alRegistedPorts.Contains(iTcpPort.ToString()))
					{
					}
					else
					{
						m_VmdViewMan.RegisterOwnVMDToSystemManager(
							strServerIP, iServerPort, Vmd.Util.NetworkInfo.GetFirstIPv4(), iTcpPort, iVmgUuid, iUserGroupUuid,
							m_DataMan);
                        
                        IPWallInfo.AddRegistredPort(iTcpPort);
					}

					m_VmdViewMan.SetLoginRequestInfo(
						Vmd.Util.NetworkInfo.GetFirstIPv4(), iTcpPort, iVmgUuid, iUserGroupUuid,
						bIsLogin);
					m_VmdViewMan.StartLoinThread();					
				}
				else
				{
					// An already logged-in video wall passes empty group and user identifiers
					// instead of the ones given to the constructor.
					m_VmdViewMan.SetLoginRequestInfo(
						Vmd.Util.NetworkInfo.GetFirstIPv4(), iTcpPort, new Guid(), new Guid(),
						bIsLogin);
					m_VmdViewMan.StartLoinThread();
				}
            }
        }

        private void VmdForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        	try
        	{
        	    StopService();
                Environment.Exit(0);
				Release();
        	}
        	catch(Exception ex)
        	{
        	    Trace.WriteLine("[ERROR] VmdForm_FormClosing() : " + ex.Message);	
        	}
        }

        private BaseFormMan CreateViewMan(MAN_TYPE nManType)
        {
            BaseFormMan p = null;
			switch (nManType)
			{
				// Every other manager type yields null.
				case MAN_TYPE.MAN_VMD_VIEW:		p = new VmdViewMan(); break;
			}
            return p;
        }

        private void Initialize()
        {
            CommUtil.SetModelType(MODEL_TYPE.MODEL_VMD);

            int iLangType = 0;
  
            Language.GetInstance().InitLanguage();
            EX_LANGUAGE_TYPE.InitLanguageTypes();

            // A missing registry value, or a value of zero or less, falls back to Korean.
            if (CommUtil.GetRegValue("Language", ref iLangType) && iLangType > 0)
            {
                Language.GetInstance().SetLanguage((LANGUAGE_TYPE)iLangType);
            }
            else
            {
                Language.GetInstance().SetLanguage(LANGUAGE_TYPE.KOREAN);
            }            

            m_SysMan = new DllSystemMan.SystemMan();
            m_DataMan = new DllDataMan.DataMan();
            m_MedMan = new DllMediaMan.MediaMan();
            m_VmdAgentMan = new DllVmdAgentMan.VmdAgentMan();
            m_InstantMan = new DllInstantMan.InstantMan();
            m_TSMan = new DllTSMan.TSMan();

            m_VmdViewMan = new DllVmdViewMan.VmdViewMan();
			
            // Show forces each form's window to be created, and Hide then keeps it off screen.
            m_VmdViewMan.Show();
            m_SysMan.Show();
            m_SysMan.Hide();

            m_InstantMan.WindowState = FormWindowState.Minimized;
            m_InstantMan.ShowInTaskbar = false;

            m_InstantMan.Show();
            m_InstantMan.Hide();

            IManInput pInput;

            // The system manager's outputs feed the media, data, TS and agent managers. The
            // instant and view managers feed events back into the system manager. A null input
            // leaves that link unmade.
            if((pInput = m_SysMan.GetInput(MAN_TYPE.MAN_MEDIA)) != null)
                m_MedMan.AcceptInput(pInput);

            if((pInput = m_SysMan.GetInput(MAN_TYPE.MAN_DATA)) != null)
                m_DataMan.AcceptInput(pInput);

            if ((pInput = m_SysMan.GetInput(MAN_TYPE.MAN_TS)) != null)
                m_TSMan.AcceptInput(pInput);

            if((pInput = m_SysMan.GetInput(MAN_TYPE.MAN_VMD_AGENT)) != null)
                m_VmdAgentMan.AcceptInput(pInput);

            if((pInput = m_InstantMan.GetInput(MAN_TYPE.MAN_INSTANT_EVENT)) != null)
                m_SysMan.AcceptInput(pInput);

            if((pInput = m_VmdViewMan.GetInput(MAN_TYPE.MAN_INSTANT_EVENT)) != null)
                m_SysMan.AcceptInput(pInput);

            // The system manager asks this form to build view managers and to close the host.
            m_SysMan.Fire_CreateViewMan += new Dele_CreateViewMan(CreateViewMan);
            m_SysMan.Fire_Close += new Dele_Close(Close);
        }

        private void Release()
        {
            m_VmdViewMan.Close();

            m_DataMan.Release();
            m_MedMan.Release();
            m_VmdAgentMan.Release();
            m_InstantMan.Release();
            m_SysMan.Release();
            m_TSMan.Release();          
       }

        private void StartService()
        {
            if (!bIsThisForIPVideoWall)
            {
                m_VmdAgentMan.StartService();
            }
            else
            {
                // On a video wall the agent listens on the port chosen by DetermineTcpPort.
                m_VmdAgentMan.StartService(iTcpPort);
            }
            m_DataMan.StartService();
            m_MedMan.StartService();
            m_InstantMan.StartService();
            m_SysMan.StartService();
            m_VmdViewMan.StartService();
            m_TSMan.StartService();
        }

        private void StopService()
        {
            // Services stop with the view manager first, roughly the reverse of start order.
            m_VmdViewMan.StopService();
            m_SysMan.StopService();
            m_InstantMan.StopService();
            m_VmdAgentMan.StopService();
            m_DataMan.StopService();
            m_MedMan.StopService();
            m_TSMan.StopService();          
        }
    }
}
