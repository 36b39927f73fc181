/*
 * Runs as a hidden form that owns the tray icon and the hidden HAServer settings window, and
 * reflects the state of the HA server service in both. State arrives two ways: pipe callbacks
 * through the IPipeListener methods, which may be raised off the UI thread and are re-posted onto
 * it, and a one-second timer that polls the Windows service controller. Both paths write into the
 * shared HAServerStatus instance and then ask the settings window to refresh. The constructor must
 * run first, because it builds the icon map, the pipe handler and the settings window that every
 * handler relies on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using log4net;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using HAServerUi.Handler;
using HAUtility.LangLib;


namespace HAServerUi
{
    public partial class SystemTray : Form, IPipeListener
    {
        private readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private readonly ServerConfigurationHandler configuration;
        private readonly PipeHandler pipeHandler;
        private HAServer menu;

        /// <summary>
        /// Refers to the shared instance returned by GetInstance, so it is filled in place by Copy
        /// rather than replaced.
        /// </summary>
        private HAServerStatus serverStatus = HAServerStatus.GetInstance();
        /// <summary>
        /// Holds entries only for DISABLE and ENABLE, loaded in the constructor.
        /// </summary>
        private readonly Dictionary<HAServerState, Icon> iconMap;
        /// <summary>
        /// Captured on the UI thread together with uiThreadId so that pipe callbacks can be
        /// marshalled back to it.
        /// </summary>
        private readonly System.Threading.SynchronizationContext uiContext;
        private readonly int uiThreadId;

        public SystemTray()
        {
            // Must come first, since it creates trayIcon and timerCheckServiceStatus, which the
            // following lines configure.
            InitializeComponent();
            uiContext = System.Threading.SynchronizationContext.Current;
            uiThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

            //아이콘 분류
            iconMap = new Dictionary<HAServerState, Icon>();
            // The icon paths are relative, so they resolve against the process's current working
            // directory.
            iconMap.Add(HAServerState.DISABLE, new Icon("icon\\Disable.ico"));
            iconMap.Add(HAServerState.ENABLE, new Icon("icon\\Enable.ico"));

            //타이머 주기 설정
            timerCheckServiceStatus.Interval = 1000;
            // With an interval of 1000 ms, the service poll in timerCheckServiceStatus_Tick runs
            // about once a second from here on.
            timerCheckServiceStatus.Start();

            //trayicon의 아이콘 설정
            trayIcon.Icon = iconMap[HAServerState.DISABLE];
            trayIcon.Visible = false;

            //configration파일로부터 옵션을 할당
            configuration = ServerConfigurationHandler.GetInstance();
            //리스너를 실행
            pipeHandler = new PipeHandler(this);

            //Service의 상태를 확인
            pipeHandler.RequestServiceStatus();

            // Double-clicking the icon opens the settings window through the same path as the
            // context menu.
            trayIcon.MouseDoubleClick += trayIcon_MouseDoubleClick;

            //server의 옵션 불러옴
            configuration.LoadConfiguration(false);

            //메뉴에 옵션이 있음.
            string strMenu0 = LangManager.TransLanguage(LANG_KEY.LK_VIEW_SERVER_CONFIG);

            //현재 프로그램의 상황을 보여준는 메뉴를 가지고 있음
            ContextMenu contextMenu = new ContextMenu();
            // This is the only item in the menu, which trayIcon_MouseDown relies on when it
            // indexes item 0.
            MenuItem menuItem0 = new MenuItem(strMenu0);
            menuItem0.Click += menuItem_ViewtheHAServerConfigration;
            contextMenu.MenuItems.Add(menuItem0);
            trayIcon.ContextMenu = contextMenu;

            //ha server ui 시작
            menu = new HAServer(configuration, pipeHandler);
            // Showing the window minimized, activating it and then hiding it creates the settings
            // form without leaving it on screen. Later ViewtheHAServerConfigration calls can then
            // simply show it again.
            menu.WindowState = FormWindowState.Minimized;
            menu.Show();
            menu.Activate();
            menu.Hide();
        }
        protected override void SetVisibleCore(bool value)    // 실행 시 UI 숨김
        {
            // The requested value is ignored, so this tray host form stays invisible even when it
            // is shown as the application's main form.
            base.SetVisibleCore(false);
        }

        //ha server ui 시작시킴
        public void ViewtheHAServerConfigration()
        {
            // menu is only null before the constructor has created it, so early calls do nothing.
            if (menu == null)
                return;

            //ha server ui가 숨겨져 있으면 다시 띄움
            if (menu.Visible == false)
            {
                menu.Show();
                menu.WindowState = FormWindowState.Normal;
            }

            menu.Activate();

            // Reapplies the current language each time the window is brought up.
            menu.LoadLanguage();
        }

        private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ViewtheHAServerConfigration();
        }

        public void OnUpdateServiceStatus(HAServerStatus status)
        {
            // When the pipe raises this callback on another thread, it is re-posted to the UI
            // context and the method returns at once. The posted call runs on the UI thread, so it
            // passes this check and continues below.
            if (uiContext != null && System.Threading.Thread.CurrentThread.ManagedThreadId != uiThreadId)
            {
                uiContext.Post(state => OnUpdateServiceStatus(status), null);
                return;
            }
            log.Debug("[SystemTray] OnUpdateServiceStatus : Update HAServerStatus");

            //모든 상태를 출력함
            status.Copy(ref serverStatus);

            //active랑 stand by일때는 로딩중이므로 icon을 바꾸지 않음
            if (serverStatus.State != HAServerState.WAITING && serverStatus.State != HAServerState.WAITING)
            {
                log.Debug("[SystemTray] OnUpdateServiceStatus : " + serverStatus.State + "Tray Icon을 갱신");
                // Picks the tray icon matching the copied state from the two entries in iconMap.
                trayIcon.Icon = iconMap[serverStatus.State];
            }

            if (menu != null)
            {
                log.Debug("[SystemTray] OnUpdateServiceStatus : " + serverStatus.State + "ServerUI를 갱신");
                menu.UpdateUIFromServerStatus();
            }
        }

        //config 파일의 정보를 갱신
        public void OnUpdateConfigFile()
        {
            // When the settings window exists, it handles the reload itself; otherwise the
            // configuration is reloaded and logged here.
            if (menu != null)
            {
                menu.UpdateUIFromConfigFile();
            }
            else
            {
                //ha server.config에 있는 정보로 configuration을 변경함
                configuration.LoadConfiguration(false);

                // The password is written as a fixed mask so that its value never reaches the log.
                log.DebugFormat("[SystemTray] OnUpdateConfigFile : Update Config Result\r\n" +
                   "                    ServerAddress = {0}\r\n" +
                   "                    ServerPort = {1} \r\n" +
                   "                    SMAddress =  {2}\r\n" +
                   "                    SMPort =  {3}\r\n" +
                   "                    FailureDetectionTime =  {4}\r\n" +
                   "                    FailoverSuccessTime =  {5}\r\n" +
                   "                    FailbackSuccessTime =  {6}\r\n" +
                   "                    NetworkCard = {7}\r\n" + 
                   "                    Password = {8}\r\n" +
                   "                    IsHAServerEnable = {9}",
                    configuration.ServerAddress,
                    configuration.ServerPort,
                    configuration.SMAddress,
                    configuration.SMPort,
                    configuration.FailureDetectionTime,
                    configuration.FailoverSuccessTime,
                    configuration.FailbackSuccessTime,
                    configuration.NetworkCard,
                    "********",
                    configuration.IsHAServerEnable
                    );
            }
        }

        public void OnUpdateClinetStatus()
        {
            if (menu != null)
            {
                menu.OnUpdateClinetStatus();
            }
        }

        public void OnChangeLicense(bool isLicenseAuthorized)
        {
            log.Debug("[SystemTray] OnChangeLicense : isLicenseAuthorized");

            if (menu != null)
            {
                log.Debug("[SystemTray] OnChangeLicense : " + isLicenseAuthorized);

                // The flag is set before ChangeLicense so that the window reads the new value.
                menu.isLicenseAuthorized = isLicenseAuthorized;
                menu.ChangeLicense();
            }
        }

        private void timerCheckServiceStatus_Tick(object sender, EventArgs e)
        {
            ServiceController sc = null;

            try
            {
                //process를 체크
                sc = new ServiceController(HAEnvironment.HA_SERVER_SERVICE_NAME);

                // Only a service that is not Running is handled here, so while it runs the state
                // stays whatever the pipe last reported.
                try
                {
                    //service 프로세스가 동작하고 있지 않으면
                    if (sc.Status != ServiceControllerStatus.Running)
                    {
                        //error code를 지움
                        if (serverStatus.ErrInfo != null)
                            serverStatus.ErrInfo = null;

                        //띄우는 아이콘은 setting되지 않았다는 의미의 stop으로
                        trayIcon.Icon = iconMap[HAServerState.DISABLE];
                        //프로세스의 상태는 STOP으로 바꿈
                        serverStatus.State = HAServerState.DISABLE;
                        // Records the controller status text, for example Stopped, as the error
                        // detail that the settings window displays.
                        serverStatus.ErrInfo = new ErrorInfo(ERROR_CODE.FR_ERROR_CODE_TOPOPEN, ErrorMessageType.STRING, sc.Status.ToString());

                        if (menu != null)
                        {
                            //error message를 보낸후
                            menu.UpdateUIFromServerStatus();
                        }
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // Failures while reading the service status are only logged, and the next tick
                    // tries again.
                    log.Error(string.Format("[SystemTray] timerCheckServiceStatus_Tick : InvalidOperationException - {0}", ex.Message));
                }
                catch (Win32Exception ex)
                {
                    log.Error(string.Format("[SystemTray] timerCheckServiceStatus_Tick : Win32Exception - {0}", ex.Message));
                }
                finally
                {
                    if (sc != null)
                    {
                        // Every tick creates a new controller, so disposing it here keeps one
                        // handle from being left open per second.
                        sc.Dispose();
                    }
                }
            }
            catch (ArgumentException ex)    //noservice일때
            {
                // An ArgumentException raised while creating the controller is logged, and the
                // tick ends without changing the state.
                log.Error(string.Format("[SystemTray] timerCheckServiceStatus_Tick : ArgumentException - {0}", ex.Message));
            }
            catch (NotImplementedException)    // no service manager to ask (Mono): the state comes over the pipe
            {
            }
        }

        private void menuItem_ViewtheHAServerConfigration(object sender, EventArgs e)
        {
            ViewtheHAServerConfigration();
        }

        /// <summary>
        /// The message content is not read; any tray-icon pipe message simply brings up the
        /// settings window.
        /// </summary>
        public void OnPipeMessageForTrayIcon(byte[] message)
        {
            ViewtheHAServerConfigration();
        }

        private void trayIcon_MouseDown(object sender, MouseEventArgs e)
        {
            // The menu text is translated again on every mouse press, so a language change made
            // since the last click appears before the menu opens.
            trayIcon.ContextMenu.MenuItems[0].Text = LangManager.TransLanguage(LANG_KEY.LK_VIEW_SERVER_CONFIG);
        }

    }
}
