/*
 * Runs as a hidden form whose job is the notification-area icon for the HA client. The constructor
 * loads one icon per HAClientState, starts a one-second timer that polls the HA client service,
 * subscribes to configuration file changes, creates a PipeHandler with this form as its listener
 * and asks it for the service status, builds the tray context menu, and creates the HAClient
 * window. Pipe callbacks arrive through IPipeListener; most take lockObj, update the shared
 * clientStatus or the icon, and forward to the HAClient window, which is null only before the
 * constructor assigns it. Double-click, the menu item and the tray-icon pipe message all open that
 * window through ViewtheHAClientConfigration.
 */
#region USING

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using ServiceController = HostServiceControl.ServiceController;
using System.Windows.Forms;
using HAClientUi.Handler;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using log4net;
using HAUtility.LangLib;

#endregion

/// <summary>
/// 네임스페이스
/// </summary>
namespace HAClientUi
{
    #region HAClient Form

    /// <summary>
    /// Tray 클래스.
    /// </summary>
    public partial class SystemTray
        : Form, IPipeListener
    {
        #region FIELD

        /// <summary>
        /// 로그 필드
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 트레이 아이콘 맵
        /// </summary>
        private readonly Dictionary<HAClientState, Icon> iconMap;

        /// <summary>
        /// 파이프 핸들러 필드
        /// </summary>
        private readonly PipeHandler pipeHandler;

        /// <summary>
        /// 환경설정파일 객체 필드
        /// </summary>
        private readonly ClientConfigurations configuration;

        /// <summary>
        /// HAClient UI
        /// </summary>
        private HAClient menu;

        /// <remarks>
        /// UI HAClientStatus 인스턴스 초기화.
        /// </remarks>
        private HAClientStatus clientStatus = HAClientStatus.GetInstance();

        /// <summary>
        /// lockobject for Tray Client Status
        /// </summary>
        private Object lockObj = new Object();

        #endregion

        #region PUBLIC FUNCTION

        /// <summary>
        /// HA UI Tray 실행
        /// </summary>
        public SystemTray()
        {
            this.InitializeComponent();

            // Holds exactly four states; any other state, such as WAITING or NULL, has no icon.
            iconMap = new Dictionary<HAClientState, Icon>();
            // These relative paths resolve against the process's current directory, and a missing
            // file throws from the constructor.
            iconMap.Add(HAClientState.DISABLE, new Icon("icon\\Disable.ico"));
            iconMap.Add(HAClientState.ACTIVE, new Icon("icon\\Active.ico"));
            iconMap.Add(HAClientState.STANDBY, new Icon("icon\\Standby.ico"));
            iconMap.Add(HAClientState.FAKEACTIVE, new Icon("icon\\FakeActive.ico"));
            // Polling starts before the pipe and the HAClient window exist; the tick checks menu
            // for null before using it.
            this.timerCheckServiceStatus.Interval = 1000; // 1second
            this.timerCheckServiceStatus.Start();

            // The tray shows the disabled icon until a status update selects another.
            this.trayIcon.Icon = iconMap[HAClientState.DISABLE];

            this.configuration = ClientConfigurations.GetInstance();
            this.configuration.OnFileChanged += this.OnConfigFileChangedToUI;
            // Created before the HAClient window because that window takes this handler. Pipe
            // callbacks can therefore arrive while menu is still null.
            this.pipeHandler = new PipeHandler(this); // Register Child Pipe
            this.pipeHandler.RequestServiceStatus();  // Slave 상태 수신

            // Tray Icon 등록
            this.trayIcon.MouseDoubleClick += this.trayIcon_MouseDoubleClick;
            // Index 47 is read again in trayIcon_MouseDown so the text follows language changes.
            string viewConfigurationText = LangManager.TransLanguage(47);
            var cm = new ContextMenu();

            // Tray Icon 클릭시 기본으로 실행됨.
            var menuViewConfiguration = new MenuItem(viewConfigurationText);
            menuViewConfiguration.Click += this.menuItem_ViewtheHAClientConfigration;
            cm.MenuItems.Add(menuViewConfiguration);

            this.trayIcon.ContextMenu = cm;

            // HAClient 생성
            this.menu = new HAClient(this.configuration, this.pipeHandler);
            this.menu.UpdateUIFromClientStatus();
            this.menu.WindowState = FormWindowState.Minimized;    // 최초 실행시 Tray 처리를 강제로 수행
            this.menu.Show();
            this.menu.Activate();
            // Hidden right after Show, so the window stays off screen until
            // ViewtheHAClientConfigration restores it to Normal.
            this.menu.Hide();
        }

        #endregion

        /// <summary>
        /// Configfile 변경 사항 UI 전달
        /// </summary>
        private void OnConfigFileChangedToUI(WatcherChangeTypes chageType)
        {
            this.log.Debug(string.Format("[SystemTray] OnConfigFileChangedToUI : ConfigFile Changed State[{0}] ChangeType[{1}]", this.clientStatus.State, chageType));

            // Client 설정파일 변경
            this.configuration.LoadConfiguration(false);
            if (null != this.menu)
            {
                this.menu.UpdateUIFromConfigFile();
            }
        }

        /// <summary>
        /// TrayIcon 선택시 ViewConfiguration Event
        /// </summary>
        private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.ViewtheHAClientConfigration();
        }

        /// <summary>
        /// HAService.exe Service 상태확인
        /// </summary>
        private void timerCheckServiceStatus_Tick(object sender, EventArgs e)
        {
            try
            {
                using (var sc = new ServiceController(HAEnvironment.HA_CLIENT_SERVICE_NAME))
                {
                    // Only a non-Running status changes anything. A Running service leaves the
                    // icon and state as they are, and a later pipe status update restores them.
                    if (ServiceControllerStatus.Running != sc.Status)
                    {
                        this.trayIcon.Icon = iconMap[HAClientState.DISABLE];

                        this.clientStatus.State = HAClientState.DISABLE;
                        // The service status text is stored as the error detail for the HAClient
                        // window to show.
                        this.clientStatus.ErrInfo =
                            new ErrorInfo(ERROR_CODE.SERVICE_STATUS_FAILED, ErrorMessageType.STRING, sc.Status.ToString());
                        if (null != this.menu)
                        {
                            this.menu.UpdateUIFromClientStatus();
                        }
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                this.log.Error(string.Format("[SystemTray] timerCheckServiceStatus_Tick : InvalidOperationException - {0}", ex.Message));
            }
            catch (System.ComponentModel.Win32Exception Wex)
            {
                this.log.Error(string.Format("[SystemTray] timerCheckServiceStatus_Tick : Win32Exception - {0}", Wex.Message));
            }
            catch (ArgumentException ax)
            {
                this.log.Error(string.Format("[SystemTray] timerCheckServiceStatus_Tick : ArgumentException - {0}", ax.Message));
            }
        }

        /// <summary>
        /// 화면 숨김
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            // Always passes false, so this form never shows; only the tray icon and the HAClient
            // window are visible.
            base.SetVisibleCore(false);
        }

        #region IPipeListener 멤버

        /// <summary>
        /// 참조 HAClientStatus 객체 Service 변경사항 갱신
        /// </summary>
        public void OnUpdateServiceStatus(HAClientStatus status)
        {
            lock (this.lockObj)
            {
                this.log.Debug("[SystemTray] OnUpdateServiceStatus : Update HAClientStatus");
                // Copy gets the shared field by ref, so the update lands in the instance that the
                // timer and the HAClient window also use.
                status.Copy(ref this.clientStatus);

                // WAITING and NULL have no entry in iconMap, so the indexer would throw; for them
                // the previous icon stays.
                if (this.clientStatus.State != HAClientState.WAITING && this.clientStatus.State != HAClientState.NULL)
                {
                    this.trayIcon.Icon = iconMap[this.clientStatus.State];
                }

                if (null != this.menu)
                {
                    this.menu.UpdateUIFromClientStatus();
                }
            }
        }

        /// <summary>
        /// 파일 변경시 Config 정보 갱신
        /// </summary>
        public void OnUpdateConfigFile()
        {
            lock (this.lockObj)
            {
                // 최초 화면 설정이 진행 중일때 Customer Pipe에서 전달된 설정정보 갱신
                if (null != this.menu)
                {
                    this.menu.UpdateUIFromConfigFile();
                }
                else
                {
                    this.log.Debug(string.Format("[SystemTray] OnUpdateConfigFile : Load Config Result\r\n                    ClientAddress = {0}\r\n                    TargetAddress1 = {1} \r\n                    TargetAddress2 = {2} \r\n                    ServerAddress =  {3}\r\n                    ServerPort =  {4}\r\n                    IsActive =  {5}\r\n                    IsHAEnable = {6}\r\n                    ClientNetworkCard = {7} \r\n                    TargetNetworkCard1 =  {8}\r\n                    TargetNetworkCard2 =  {9}\r\n                    ClientNetworkCardMAC = {10} \r\n                    TargetNetworkCardMAC1 =  {11}\r\n                    TargetNetworkCardMAC2 =  {12}\r\n                    HAStartTimeout = {13}"
                        , this.configuration.ClientAddress
                        , this.configuration.TargetAddress1
                        , this.configuration.TargetAddress2
                        , this.configuration.ServerAddress
                        , this.configuration.ServerPort
                        , this.configuration.IsActive
                        , this.configuration.IsHAEnable
                        , this.configuration.ClientNetworkCard
                        , this.configuration.TargetNetworkCard1
                        , this.configuration.TargetNetworkCard2
                        , this.configuration.ClientNetworkCardMAC
                        , this.configuration.TargetNetworkCardMAC1
                        , this.configuration.TargetNetworkCardMAC2
                        , this.configuration.HAStartTimeout));
                }
            }
        }

        /// <summary>
        /// PIPE 메시지 TRAY ICON 요청
        /// </summary>
        public void OnPipeMessageForTrayIcon(byte[] message)
        {
            // Icon Double Click 과 동일 동작 수행
            this.ViewtheHAClientConfigration();
        }

        /// <summary>
        /// PIPE 메시지 SERVICE PROGRESS
        /// </summary>
        /// <param name="svrProgress">타겟서버 작업진행 상태</param>
        public void OnUpdateServiceProgress(string svrProgress)
        {
            lock (this.lockObj)
            {
                if (null != this.menu)
                {
                    this.menu.OnUpdateServiceProgress(svrProgress);
                }
            }
        }

        /// <summary>
        /// PIPE 메시지 파일리스트 정보
        /// </summary>
        /// <param name="fileLst">경로를 제외한 파일리스트</param>
        public void OnUpdateTargetFileInfo(string fileLst)
        {
            // Unlike the other forwarding callbacks, this one does not take lockObj.
            if (null == this.menu)
            {
                return;
            }

            this.menu.OnUpdateTargetFileInfo(fileLst);
        }

        /// <summary>
        /// HAClientConfiguration Form을 보여줌
        /// </summary>
        public void ViewtheHAClientConfigration()
        {
            if (null == this.menu)
            {
                return;
            }

            // Refreshed before showing so the window opens with the latest state.
            this.menu.UpdateUIFromClientStatus();

            if (!this.menu.Visible)
            {
                this.menu.Show();
                // Set after Show to undo the Minimized state given at startup.
                this.menu.WindowState = FormWindowState.Normal;
            }

            this.menu.Activate();
            // Called on every open, so a language change made elsewhere shows the next time the
            // window appears.
            this.menu.LoadLanguage();
        }

        /// <summary>
        /// 구현하지 않음.
        /// </summary>
        public void OnToRecFileRecovery(byte[] message)
        {
        }

        /// <summary>
        /// PIPE 메시지 REC File Recovery 상태 
        /// </summary>
        /// <param name="message">message</param>
        public void OnPipeMessageFromRecFileRecovery(byte[] message)
        {
            if (null == this.menu)
            {
                return;
            }

            this.menu.OnPipeMessageFromRecFileRecovery(message);
        }

        #endregion

        /// <summary>
        /// Tray Menu에 Show HA Client Configration 이벤트 삽입.
        /// </summary>
        private void menuItem_ViewtheHAClientConfigration(object sender, EventArgs e)
        {
            this.ViewtheHAClientConfigration();
        }

        /// <summary>
        /// 트레이 메뉴 언어 변경
        /// </summary>
        private void trayIcon_MouseDown(object sender, MouseEventArgs e)
        {
            // Runs on any mouse press, before the context menu opens, so item 0, the only item,
            // shows the current language.
            this.trayIcon.ContextMenu.MenuItems[0].Text = LangManager.TransLanguage(47);
        }
    }

    #endregion
}
