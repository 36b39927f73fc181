/*
 * Logs a client in to a management server and keeps the resulting session, user and group in
 * fields for the rest of the program. Each login entry point runs the same chain: probe the server
 * and switch to the SSL port it reports, start the message-queue stub to learn the client address,
 * send the login request, load the user and its parent group, register the session with the queue
 * manager, and switch the queue manager to the management-server key. m_nPlainPort holds the
 * caller's port before any SSL switch, and most failure paths copy it back into m_nServerPort.
 * UIUnlock repeats the chain for an already logged-in user, and ClearSessionInfo resets the web
 * sessions.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;
using LogLib;
using CommonMessageForms;
using Channels = CommonLib.Channels;

namespace DllDataMan
{
    /// <summary>
    /// Login results are kept in fields rather than returned, so the getters report whatever the
    /// most recent login, unlock or reset left behind.
    /// </summary>
    public class LoginFunc
    {
        #region Constant
        /// <summary>
        /// Result codes from the server's login request. The login methods compare nRet against
        /// them to pick a message or to decide what to return. COMMON and SESSION_CREATE_FAIL share
        /// the value 600, so comparing with either one matches both.
        /// </summary>
        public const int SW_VERSION_CHECK_FAIL              = 403;    
        public const int COMMON                         = 600;
        public const int SESSION_CREATE_FAIL            = 600;
        public const int SESSION_CHECK_FAIL             = 601;
        public const int DB_SELECT_FAIL                 = 602;
        public const int DB_INSERT_FAIL                 = 603;
        public const int DB_UPDATE_FAIL                 = 604;
        public const int DB_DELETE_FAIL                 = 605;
        public const int DB_IMPORT_FAIL                 = 606;
        public const int DB_INIT_FAIL                   = 607;
        public const int DATABASE_CONNECTION_FAIL       = 610;
        public const int FRAMEWORK_ERROR                = 611;
        public const int SESSION_DESTROY_FAIL	        = 612;
        public const int NO_AUTHORITY                   = 613;
        /// <summary>
        /// Codes from 700 up concern the account itself. LogIn, LogInWithSMInfo and UIUnlock give
        /// most of them a specific localized message, and any other code gets a generic failure
        /// text.
        /// </summary>
        public const int LOGIN_ID_ERROR                 = 700;
        public const int LOGIN_PASSWORD_ERROR           = 701;
        public const int DUPLICATE_LOGIN                = 702;
        public const int NOT_EXIST_UID_INFO             = 703;
        public const int USER_LOCK                      = 704;
        public const int USER_ALREADY_LOCKED            = 705;
        public const int NEED_PASSWORD_UPDATE           = 706;
        public const int DIFFERENT_PARAMETER            = 707;
        public const int ALREADY_LOGIN_ADMINGROUP       = 710;
        /// <summary>
        /// This code is handled apart from the others: it opens a LicenseWarningForm instead of a
        /// OneBtnForm, and in LogInWithSMInfo it leaves strLogInResponse unchanged.
        /// </summary>
        public const int CONCURRENT_USER_LIMIT = 711;


        #endregion Constant


        #region Declare - Func/Event
        /// <summary>
        /// Parameterless signature matching CloseUILockDlg, so that ExitUILockDlg can start that
        /// method asynchronously.
        /// </summary>
        public delegate void Dele_UILockExit();
        #endregion Declare - Func/Event

        #region Declare - Class
        private CommonLib.IManager.DeleRequestEx RequestEx;
        /// <summary>
        /// Queue manager passed in by the caller. Every login starts its stub, registers the
        /// session ID with it and switches its key.
        /// </summary>
        private MQManager m_MQManager;
        #endregion Declare - Class

        #region Private Member
        /// <summary>
        /// Server address of the current or last attempted login; LogIn pre-fills its dialog with
        /// it.
        /// </summary>
        private string m_strServerIp;
        /// <summary>
        /// Holds the caller's port until a probe reports SSL, then the SSL port; failure paths
        /// restore it from m_nPlainPort.
        /// </summary>
        private int m_nServerPort;
        private WebServiceManager m_LogInWebService;
        /// <summary>
        /// Site UUID parsed from the server's login response, or set directly through
        /// SetLoginUserSiteUID.
        /// </summary>
        private Guid m_nLoginUserSiteUID;
        private bool m_bLocalMode;
        private bool m_bMulticast;
        private string m_LoginUserID;
        /// <summary>
        /// Copy of the system info from the last login that supplied one; UIUnlock hands it to the
        /// lock dialog.
        /// </summary>
        private CommonLib.Channels.SystemInfo m_SystemInfo;
        /// <summary>
        /// Owner whose Status UIUnlock moves between unstable, locked and connected; SetParentMan
        /// must have set it before UIUnlock runs.
        /// </summary>
        private DataMan m_parentMan;
        /// <summary>
        /// Created by LogIn just before it calls PasswordChange; PasswordChange uses it without
        /// creating it.
        /// </summary>
        private CommonMessageForms.PasswordChangeForm m_pwdChangeBox;
        /// <summary>
        /// Created by UIUnlock for each lock; CloseUILockDlg exits it when it exists.
        /// </summary>
        private CommonMessageForms.UILockForm m_UILockDlg;
        private uint m_nLicenseStatus;
        private uint m_nLicenseFeatureID;
        private uint m_nLicenseCap;
        #endregion Private Member

        #region Public Member
        /// <summary>
        /// DefaultGuid addresses the web-service session, and DEFAULT_SM_ZERO addresses the queue
        /// session used before the key switch. These fields are public, static and writable, so
        /// assigning one changes the key that every login path in this class uses.
        /// </summary>
        public static Guid DefaultGuid = Guid.Empty;
        public static Guid DEFAULT_SM_KEY = Guid.Empty;
        public static Guid DEFAULT_SM_ZERO = Guid.Empty;

        /// <summary>
        /// User loaded after a successful login. Its m_strPassword is overwritten with the plain
        /// password, and m_nLogInSMKey with the management server UUID when that lookup succeeds.
        /// </summary>
        public Channels.User m_LogInUser;
        public Channels.UserGroup m_LogInUserGroup;
        public bool m_bSaveID;
        public bool m_bAutoLogin;
        public string m_strSessionID;
        public string m_strSessionName;
        /// <summary>
        /// LogIn, LogInWithSMInfo and LogInWithLogInInfo write this only after a successful
        /// request; UIUnlock writes it before its request. It differs from m_strClientIP only in
        /// letter case.
        /// </summary>
        public string m_strClientIp;
        /// <summary>
        /// Viewer number chosen in the login dialog's viewer selection; AutoLogIn presets it to 1
        /// before it may fall back.
        /// </summary>
        public int m_SelectedViewer;
        /// <summary>
        /// Written as soon as the queue stub starts and reports the client address, even when the
        /// login request then fails; GetClientIP returns this field.
        /// </summary>
        public string m_strClientIP;
        /// <summary>
        /// Kept so each freshly loaded user can receive it in m_strPassword, including the user
        /// that UIUnlock reloads.
        /// </summary>
        public string m_strPlainPassword;
        /// <summary>
        /// Lock time from the last login response, stored whether or not the request succeeded.
        /// </summary>
        public uint m_nLockTime;
        /// <summary>
        /// 0 when the last probe returned 0 (plain), 1 when it reported an SSL port.
        /// </summary>
        public uint m_nSSLOption;
        /// <summary>
        /// Port as given by the caller or dialog, before any SSL switch; failure paths copy it back
        /// into m_nServerPort.
        /// </summary>
        public int m_nPlainPort;
        #endregion Public Member

        /// <summary>
        /// Registers a session under DefaultGuid with a new web service manager and with the queue
        /// manager before any login runs. m_parentMan stays null until SetParentMan is called.
        /// </summary>
        public LoginFunc(MQManager alredorMan, CommonLib.IManager.DeleRequestEx del_RequestEx)
        {
            m_MQManager = alredorMan;
            RequestEx = del_RequestEx;

            m_bSaveID = false;
            m_bAutoLogin = false;

            m_strServerIp = "";
            m_nServerPort = 0;

            m_LogInWebService = new WebServiceManager();
            m_LogInWebService.AddWebSession(DefaultGuid);
            m_MQManager.AddMQSession(DefaultGuid);

            m_bLocalMode = false;
            m_bMulticast = false;
            m_strSessionID = "";
            m_strSessionName = "";
            m_strClientIp = "";

            m_parentMan = null;
            m_UILockDlg = null;
            m_nLicenseFeatureID = 0;
            m_nLicenseFeatureID = 0;
            m_nLicenseCap = 0;
        }

        public void SetParentMan(DataMan parent)
        {
            m_parentMan = parent;
        }

        #region Interface Func
        public string GetServerIp()
        {
            return m_strServerIp;
        }
        public string GetClientIP()
        {
            return m_strClientIP;
        }

        public int GetServerPort()
        {
            return m_nServerPort;
        }

        /// <summary>
        /// Returns the port from before the SSL switch, while GetServerPort returns the port
        /// actually in use.
        /// </summary>
        public int GetServerPlainPort()
        {
            return m_nPlainPort;
        }

        /// <summary>
        /// Overrides the site UUID that the login paths parse from the server response.
        /// </summary>
        public void SetLoginUserSiteUID(Guid nLoginUserSiteUID)
        {
            m_nLoginUserSiteUID = nLoginUserSiteUID;
        }

        public Guid GetLoginUserSiteUID()
        {
            return m_nLoginUserSiteUID;
        }

        /// <summary>
        /// Returns the session ID read after the last login request; several entry points read it
        /// even when the request failed.
        /// </summary>
        public string GetSeesionID()
        {
            return m_strSessionID;
        }

        public string GetSessionName()
        {
            return m_strSessionName;
        }

        public uint GetLicenseStatus()
        {
            return m_nLicenseFeatureID;
        }
        public uint GetLicenseFeatureID()
        {

            return m_nLicenseFeatureID;
        }
        public uint GetLicenseCap()
        {
            return m_nLicenseCap;
        }

        public uint GetSSLOption()
        {
            return m_nSSLOption;
        }
        #endregion Interface Func

        /// <summary>
        /// Empties the stored session ID and name first, so SetSessionInfo pushes those empty
        /// values under the user's SM key. It then drops every web session and registers
        /// DefaultGuid again.
        /// </summary>
        public void ClearSessionInfo()
        {
            m_strSessionID = "";
            m_strSessionName = "";

            if (m_LogInWebService != null)
            {
                // Skipped before the first successful login, because no user and so no SM key
                // exists yet.
                if (m_LogInUser != null)
                {
                    m_LogInWebService.SetSessionInfo(m_LogInUser.m_nLogInSMKey, m_strSessionName, m_strSessionID);
                }
                m_LogInWebService.ClearAllSession();
                // Restores the session that the constructor registered, so the manager holds the
                // same DefaultGuid session as it did right after construction.
                m_LogInWebService.AddWebSession(DefaultGuid);
            }
        }

        public bool IsLocalMode()
        {
            return m_bLocalMode;
        }

        public bool IsMulticast()
        {
            return m_bMulticast;
        }

        public void SetLogInUserID(string strID)
        {
            m_LoginUserID = strID;
        }

        /// <summary>
        /// Stores the values that LogIn later pre-fills into its dialog.
        /// </summary>
        public void SetServerInfo(bool bLocal, string strIP, int nPort)
        {
            m_bLocalMode = bLocal;
            m_strServerIp = strIP;
            m_nServerPort = nPort;
        }

        public void SetMulticastInfo(bool bMulticast)
        {
            m_bMulticast = bMulticast;
        }


        #region Auto LogIn
        /// <summary>
        /// Logs in with given credentials without asking the user. After the server-status dialog,
        /// every failure falls back to the interactive LogIn and returns that method's result.
        /// Returns 4101 when the OS check fails, and 0 after a direct success.
        /// </summary>
        public int AutoLogIn(string strIp, int nPort, string strID, string strPwd, CommonLib.Channels.SystemInfo sysInfo)
        {
            m_SystemInfo = sysInfo.Copy();
            // The login form is not shown with ShowDialog here. It is used for the OS check and,
            // after success, for viewer selection.
            LogInForm logInDlg = new LogInForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN"), sysInfo);

            if (logInDlg.CheckSupportOS() == false)
            {
                logInDlg.Close();
                return 4101;
            }

            string strUserUUID      = "";
            string strUserGroupUUID = "";
            string strUserSiteUUID = "";
            uint nFailCnt           = 0;
            uint nLockTime          = 0;
            uint nLoginCnt          = 0;
            uint nLicenseStatus = 0;
            uint nLicenseFeatureID = 0;
            uint nLicenseCap = 0;

            m_strServerIp = strIp;
            m_nServerPort = nPort;
            int nRet = 0;
            string strClientIP2 = "";
            uint nOutMQErrorCode = 0;

            int nOutSSLPort = 0;

            // Remembers the caller's port before the probe may replace m_nServerPort with an SSL
            // port; fallback paths restore it.
            m_nPlainPort = m_nServerPort;

            // Cancelling the status dialog moves control to the interactive login instead of
            // returning an error.
            ServerStatusCheckForm serverStatusCheckDlg = new ServerStatusCheckForm(m_strServerIp, (uint)m_nServerPort);
            if (serverStatusCheckDlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return LogIn(sysInfo);
            }

            nRet = m_LogInWebService.IsAliveServer_withSSL(DefaultGuid, m_strServerIp, m_nServerPort, ref nOutSSLPort);

            // A failed probe is only logged here, and the steps below still run; the queue or
            // login step decides whether to fall back.
            if (nRet == ERROR_CODE.MGMT_ERR_FAIL_CONN)
            {
                LogManager.OutputDebugString(1, this, "Server Status is fail.", SUB_LOG_TYPE.LOGIN);
            }

            // A probe result of 0 means plain transport on the given port; any other result
            // switches to SSL and to nOutSSLPort. Example: port 8080 with a nonzero result and
            // nOutSSLPort 8443 sets m_nServerPort to 8443 while m_nPlainPort stays 8080.
            if (nRet == 0)
            {
                m_nSSLOption = 0;   
            }
            else
            {
                m_nSSLOption = 1;
                m_nServerPort = nOutSSLPort;
            }

            // Starts the queue stub under DEFAULT_SM_ZERO. On success it fills strClientIP2 with
            // the client address that the login request and the session registration use; on
            // failure the error comes back in nOutMQErrorCode.
            bool bRet = m_MQManager.InitMOMStub(DEFAULT_SM_ZERO, m_strServerIp, 61616, ref strClientIP2, ref nOutMQErrorCode);

            // Set before any fallback, so the field has a value; a direct success overwrites it
            // with the dialog's viewer number.
            m_SelectedViewer = 1;
            if (bRet == false)
            {
                logInDlg.Close();
                m_nServerPort = m_nPlainPort;
                return LogIn(sysInfo);
            }
            
            m_strClientIP = strClientIP2;
            m_strPlainPassword = strPwd;

            string clientHashText = "";
            // Here the web service is pointed at the server after the probe, so it receives the
            // SSL port when the probe switched to one.
            m_LogInWebService.SetWebServerInfo(DefaultGuid, m_strServerIp, m_nServerPort);
           
            // Returns 0 on success. It also fills the user, group and site UUIDs, lock time, login
            // and fail counts, and the license values.
            nRet = m_LogInWebService.LogInRequest(strID, strPwd, ref strUserUUID, ref strUserGroupUUID, ref strUserSiteUUID, ref nLockTime, ref nLoginCnt, strClientIP2, ref nFailCnt, ref clientHashText, ref nLicenseStatus, ref nLicenseFeatureID, ref nLicenseCap);
            // Session ID and name are read before nRet is checked, so a failed request still
            // overwrites the stored session strings.
            m_strSessionID = m_LogInWebService.GetSeesionID();
            m_strSessionName = m_LogInWebService.GetSessionName();

            if (nRet != 0)
            {
                logInDlg.Close();
                m_nServerPort = m_nPlainPort;
                return LogIn(sysInfo);
            }

            // TryParse sets m_nLoginUserSiteUID to the default Guid when the string is not a valid
            // GUID, where the other entry points use new Guid and throw.
            Guid.TryParse(strUserSiteUUID, out m_nLoginUserSiteUID);
            // new Guid throws FormatException if the server reports success but returns a user
            // UUID that is not a valid GUID.
            m_LogInUser = (Channels.User)m_LogInWebService.SelectUnit(DefaultGuid, new Guid(strUserUUID), typeof(Channels.User));

            if (m_LogInUser != null)
            {
                // The loaded user object carries the plain password from here on.
                m_LogInUser.m_strPassword = m_strPlainPassword;
                // Registers the session with the queue manager, passing the client address,
                // session ID, user UUID and the user's parent UUID as the group.
                m_MQManager.SetSessionID(DEFAULT_SM_ZERO, strClientIP2, m_strSessionID, new Guid(strUserUUID), m_LogInUser.ParentUuid);
                m_LogInUserGroup = (Channels.UserGroup)m_LogInWebService.SelectUnit(DefaultGuid, m_LogInUser.ParentUuid, typeof(Channels.UserGroup));

                if (m_LogInUserGroup == null)
                {
                    logInDlg.Close();
                    return LogIn(sysInfo);
                }

                Channels.ManagementServer smInfo = new Channels.ManagementServer(Guid.Empty, Guid.Empty);
                Channels.ClientConfig clientConfigInfo = new Channels.ClientConfig(Guid.Empty, Guid.Empty);
                Channels.GISServerInfo gisInfo = new Channels.GISServerInfo();
                // Only the management server's Uuid is used. It becomes the user's SM key and the
                // queue manager's new key. On a nonzero result both keep their previous values,
                // and the login still counts as a success.
                int nRetSM = m_LogInWebService.SelectMgmt(DefaultGuid, ref smInfo, ref clientConfigInfo, ref gisInfo);

                if(nRetSM == 0)
                {
                    m_LogInUser.m_nLogInSMKey = smInfo.Uuid;
                    m_MQManager.ChangeSMKey(DEFAULT_SM_ZERO, m_LogInUser.m_nLogInSMKey);
                }
            }
            else
            {
                logInDlg.Close();
                return LogIn(sysInfo);
            }

            
            m_nLicenseFeatureID = nLicenseFeatureID;
            
            // Both flags become true, so a later LogIn pre-fills the saved ID and the auto-login
            // setting.
            m_bSaveID = true;
            m_bAutoLogin = true;

            // m_LogInUserGroup is non-null here because a null group falls back earlier; its
            // permission value is passed to the dialog before viewer selection.
            logInDlg.ViewerCap = m_LogInUserGroup.m_nPermission;

            logInDlg.ViewerSelectLogin();
            m_SelectedViewer = logInDlg.ViewerNum;

            logInDlg.Close();

            return 0;
        }
        #endregion Auto LogIn

        #region Open LogIn
        /// <summary>
        /// A login with no UI. Connection and queue failures return an error code at once. Any
        /// login error code from the server is returned to the caller.
        /// </summary>
        public int OpenLogIn(string strIp, int nPort, string strID, string strPwd)
        {
            // License outputs are declared outside the loop so the values from the final request
            // survive the break.
            uint strLicenseStatus = 0;
            uint OutLicenseFeatureID = 0;
            uint OutLicenseCap = 0;

            int nRet = 0;
            bool bRet = false;
            string strClientIp      = "";
            // The loop repeats the whole handshake when the user or group lookup returns null. It
            // ends only through a return, or through a break after a successful request.
            while (true)
            {
                string strUserUUID      = "";
                string strUserSiteUUID  = "";
                string strUserGroupUUID = "";
                uint nLockTime          = 0;
                uint nLoginCnt          = 0;
                uint nFailCnt           = 0;

                // Each pass resets the address, the port and both modes from the arguments, which
                // undoes any SSL port switch from the previous pass.
                m_strServerIp    = strIp;
                m_nServerPort    = nPort;
                m_bLocalMode     = false;
                m_bMulticast     = false;

                m_strPlainPassword = strPwd;
                m_nPlainPort = m_nServerPort;

                // Unlike AutoLogIn, the web service receives the plain port before the probe runs.
                m_LogInWebService.SetWebServerInfo(DefaultGuid, m_strServerIp, m_nServerPort);

                int nOutSSLPort = 0;

                nRet = m_LogInWebService.IsAliveServer_withSSL(DefaultGuid, m_strServerIp, m_nServerPort, ref nOutSSLPort);

                if (nRet == ERROR_CODE.MGMT_ERR_FAIL_CONN)
                {
                    LogManager.OutputDebugString(1, this, "Server Status is fail.", SUB_LOG_TYPE.LOGIN);
                    // The connection failure is returned to the caller.
                    return ERROR_CODE.MGMT_ERR_FAIL_CONN;
                }

                if (nRet == 0)
                {
                    m_nSSLOption = 0;
                }
                else
                {
                    m_nSSLOption = 1;
                    m_nServerPort = nOutSSLPort;
                }
            
                uint nOutMQErrorCode = 0;
                bRet = m_MQManager.InitMOMStub(DEFAULT_SM_ZERO, m_strServerIp, 61616, ref strClientIp, ref nOutMQErrorCode);
                if (bRet == false)
                {
                    m_nServerPort = m_nPlainPort;
                    LogManager.OutputDebugString(1, this, "Open MQ Init Fail! error : " + nOutMQErrorCode, SUB_LOG_TYPE.LOGIN);
                    // The queue manager's error code is returned as the method result, after the
                    // port is restored.
                    return (int)nOutMQErrorCode;
                }
                m_strClientIP = strClientIp;
                string clientHashText = "";

                nRet = m_LogInWebService.LogInRequest(strID, strPwd, ref strUserUUID, ref strUserGroupUUID, ref strUserSiteUUID, ref nLockTime, ref nLoginCnt, strClientIp, ref nFailCnt, ref clientHashText, ref strLicenseStatus, ref OutLicenseFeatureID, ref OutLicenseCap);
                // Stored before the result check, so callers can read the lock time after
                // USER_LOCK or USER_ALREADY_LOCKED.
                m_nLockTime = nLockTime;

                if (nRet != 0)
                {
                    // Restored before returning, so GetServerPort and the next call see the
                    // caller's port. Each branch below returns the same nRet.
                    m_nServerPort = m_nPlainPort;
                    if (nRet == LOGIN_ID_ERROR)
                        return nRet;

                    if (nRet == SW_VERSION_CHECK_FAIL)
                        return nRet;

                    if (nRet == LOGIN_PASSWORD_ERROR)
                        return nRet;

                    if (nRet == DUPLICATE_LOGIN)
                        return nRet;

                    if (nRet == USER_LOCK)
                        return nRet;

                    if (nRet == USER_ALREADY_LOCKED)
                        return nRet;

                    if (nRet == NEED_PASSWORD_UPDATE)
                        return nRet;

                    if (nRet == NO_AUTHORITY)
                        return nRet;

                    return nRet;
                }

                m_strSessionID = m_LogInWebService.GetSeesionID();
                m_strSessionName = m_LogInWebService.GetSessionName();

                // new Guid throws FormatException when the site UUID string is not a valid GUID.
                m_nLoginUserSiteUID = new Guid(strUserSiteUUID);

                m_LogInUser = (Channels.User)m_LogInWebService.SelectUnit(DefaultGuid, new Guid(strUserUUID), typeof(Channels.User));

                if (m_LogInUser != null)
                {
                    m_LogInUser.m_strPassword = m_strPlainPassword;

                    m_LogInUserGroup = (Channels.UserGroup)m_LogInWebService.SelectUnit(DefaultGuid, m_LogInUser.ParentUuid, typeof(Channels.UserGroup));

                    // A missing group restarts with the plain port, which means a new probe, a new
                    // queue init and a new login request.
                    if (m_LogInUserGroup == null)
                    {
                        m_nServerPort = m_nPlainPort;
                        continue;
                    }
                    m_MQManager.SetSessionID(DEFAULT_SM_ZERO, strClientIp, m_strSessionID, new Guid(strUserUUID), m_LogInUser.ParentUuid);

                    Channels.ManagementServer smInfo = new Channels.ManagementServer(Guid.Empty, Guid.Empty);
                    Channels.ClientConfig clientConfigInfo = new Channels.ClientConfig(Guid.Empty, Guid.Empty);
                    Channels.GISServerInfo gisInfo = new Channels.GISServerInfo();
                    int nRetSM = m_LogInWebService.SelectMgmt(DefaultGuid, ref smInfo, ref clientConfigInfo, ref gisInfo);

                    // On a failed lookup the loop ends as a success. The queue manager keeps the
                    // DEFAULT_SM_ZERO key, and the user's SM key is not updated here.
                    if (nRetSM != 0)
                    {
                        break;
                    }

                    m_LogInUser.m_nLogInSMKey = smInfo.Uuid;
                    m_MQManager.ChangeSMKey(DEFAULT_SM_ZERO, m_LogInUser.m_nLogInSMKey);
                }
                else
                {
                    m_nServerPort = m_nPlainPort;
                    continue;
                }

                break;
            }

            // Headless login clears both flags, so a later LogIn does not pre-fill the ID or the
            // auto-login setting.
            m_bSaveID = false;
            m_bAutoLogin = false;

            m_nLicenseFeatureID = OutLicenseFeatureID;
            m_nLicenseCap = OutLicenseCap;

            return 0;
        }
        #endregion Open LogIn

        #region Change Password
        /// <summary>
        /// Shows m_pwdChangeBox for strID and returns true only if the user confirms and the server
        /// accepts the change; cancelling or any server error returns false. m_pwdChangeBox must
        /// already exist, and LogIn creates it before calling.
        /// </summary>
        public bool PasswordChange(string strID)
        {
            m_pwdChangeBox.TopMost = true;
            
            m_pwdChangeBox.SetLogInUserID(strID);

            if (m_pwdChangeBox.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strNewPwd = m_pwdChangeBox.GetNewPwd();
                string strOldPwd = m_pwdChangeBox.GetOldPwd();

                bool ret = DoPasswordChange(strID, strNewPwd, strOldPwd);
                if (ret) return true;
            }
            else
            {
                return false;
            }
            return false;
        }

        public bool DoPasswordChange(string strID, string strNewPwd, string strOldPwd)
        {
            int nRet = 0;
            // strNewPwd is passed for both of the last two arguments. Only a result of 0 counts as
            // success, and every other code becomes false.
            nRet = m_LogInWebService.PasswordChange(strID, strOldPwd, strNewPwd, strNewPwd);
            if (nRet == 0)
            {
                return true;
            }

            return false;
        }
        #endregion Change Password

        #region for popup
        /// <summary>
        /// Logs in to the server described by smInfo without the login dialog. bErrorPopUp decides
        /// whether failures are shown. For rejected logins, strLogInResponse receives the failure
        /// text whether or not a popup appears, except for the concurrent-user limit. On success
        /// smInfo receives the SM key and copies of the user and group.
        /// </summary>
        public int LogInWithSMInfo(ref Channels.User.ServerInfo smInfo, bool bErrorPopUp, ref string strLogInResponse)
        {
            int nRet = 0;
            bool bRet = false;

            string strClientIp       = "";
            string strUserUUID       = "";
            string strUserSiteUUID   = "";
            string strUserGroupUUID  = "";
            uint nLockTime           = 0;
            uint nLoginCnt           = 0;
            uint nFailCnt            = 0;
            uint nLicenseStatus      = 0;
            uint nLicenseFeatureID   = 0;
            uint nLicenseCap         = 0;

            m_strServerIp = smInfo.m_strServerIp;
            m_nServerPort = smInfo.m_nServerPort;
            m_strPlainPassword = smInfo.m_strPassword;
            // Remembers the caller's port so failure paths can undo an SSL switch.
            m_nPlainPort = m_nServerPort;

            // Built from the plain port before the probe, so the text appended to failure messages
            // names the port the caller gave even after an SSL switch.
            string strServerInfo = string.Format("[Server IP : {0} Port: {1}]", m_strServerIp, m_nServerPort);

            // An empty address or a zero port returns at once, before any network call, with no
            // popup and no response text.
            if (m_strServerIp.Length == 0)
            {
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            if (m_nServerPort == 0)
            {
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            m_LogInWebService.SetWebServerInfo(DefaultGuid, m_strServerIp, m_nServerPort);

            int nOutSSLPort = 0;

            nRet = m_LogInWebService.IsAliveServer_withSSL(DefaultGuid, m_strServerIp, m_nServerPort, ref nOutSSLPort);

            if (nRet == ERROR_CODE.MGMT_ERR_FAIL_CONN)
            {
                LogManager.OutputDebugString(1, this, "Server Status is fail.", SUB_LOG_TYPE.LOGIN);
                string strFailServerInfo = string.Format("[Server IP : {0} Port: {1}]", m_strServerIp, m_nServerPort);
                // The warning is built even when bErrorPopUp is false but shown only when it is
                // true; strLogInResponse is not filled on this path.
                OneBtnForm connWarning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, (Screen)null);
                connWarning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(" + CommonLib.Language.GetInstance().GetTextByErrorCode(string.Format("{0}", nRet)) + ")";
                connWarning.MessageText = connWarning.MessageText + strFailServerInfo;
                connWarning.TopMost = true;
                if (bErrorPopUp)
                {
                    connWarning.ShowDialog();
                }
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            if (nRet == 0)
            {
                m_nSSLOption = 0;
            }
            else
            {
                m_nSSLOption = 1;
                m_nServerPort = nOutSSLPort;
            }

            uint nOutMQErrorCode = 0;
            // As in the other entry points, the queue stub starts under DEFAULT_SM_ZERO, and a
            // failure returns its error code with no popup.
            bRet = m_MQManager.InitMOMStub(DEFAULT_SM_ZERO, m_strServerIp, 61616, ref strClientIp, ref nOutMQErrorCode);
            if (bRet == false)
            {
                m_nServerPort = m_nPlainPort;
                LogManager.OutputDebugString(1, this, "Open MQ Init Fail! error : " + nOutMQErrorCode, SUB_LOG_TYPE.LOGIN);
                return (int)nOutMQErrorCode;
            }
            m_strClientIP = strClientIp;

            string clientHashText = "";
            // A request is sent only when both ID and password are non-empty. An empty password is
            // reported first. Example: ID "" with password "" yields LOGIN_PASSWORD_ERROR, and
            // only an ID "" with a non-empty password yields LOGIN_ID_ERROR.
            if (smInfo.m_strPassword.Length > 0 && smInfo.m_strId.Length > 0)
            {
                nRet = m_LogInWebService.LogInRequest(smInfo.m_strId, smInfo.m_strPassword,
                                                        ref strUserUUID, ref strUserGroupUUID, ref strUserSiteUUID,
                                                        ref nLockTime, ref nLoginCnt, strClientIp, ref nFailCnt, ref clientHashText,
                                                        ref nLicenseStatus, ref nLicenseFeatureID, ref nLicenseCap);
            }
            else if (smInfo.m_strPassword.Length == 0)
            {
                nRet = LOGIN_PASSWORD_ERROR;
            }
            else
            {
                nRet = LOGIN_ID_ERROR;
            }

            // Read even when no request was sent, so the values are whatever the web service holds
            // from its last exchange.
            m_strSessionID = m_LogInWebService.GetSeesionID();
            m_strSessionName = m_LogInWebService.GetSessionName();

            // Stored before the result check so the lock time is kept for failed attempts.
            m_nLockTime = nLockTime;

            if (nRet != 0)
            {
                m_nServerPort = m_nPlainPort;

                // The license warning appears only with bErrorPopUp, and in this branch
                // strLogInResponse keeps its incoming value.
                if (nRet == CONCURRENT_USER_LIMIT)
                {
                    if (bErrorPopUp)
                    {
                        LicenseWarningForm licenseWarning = new LicenseWarningForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, Screen.PrimaryScreen, 1);
                        licenseWarning.ShowDialog();
                    }
                }
                else
                {
                    OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, (Screen)null);

                    if (nRet == LOGIN_ID_ERROR)
                    {
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_WRONG_ID");
                    }
                    else if (nRet == SW_VERSION_CHECK_FAIL)
                    {
                        // Takes four characters starting at index 1 of the version string; a
                        // version shorter than five characters makes Substring throw
                        // ArgumentOutOfRangeException.
                        string swVersion = CommonLib.CommUtil.GetVersion();
                        string swVersion1 = swVersion.Substring(1, 4);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_ERR_VERSION_INCOMPATIBLE") + "[S/W Version :" + swVersion1 + "]";
                    }
                    else if (nRet == LOGIN_PASSWORD_ERROR)
                    {
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_NOTMATCH_PW");
                    }
                    else if (nRet == DUPLICATE_LOGIN)
                    {
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_USER_CONFLICT");
                    }
                    else if (nRet == USER_LOCK)
                    {
                        // nFailCnt and nLockTime from the response fill the two format
                        // placeholders. For example, 5 failures and a lock time of 30 give the
                        // fail-count text with 5, followed by the retry text with 30 in
                        // parentheses.
                        warning.MessageText = string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_FAIL_NUM"), nFailCnt) + "(" + string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_TRY_AGAIN"), nLockTime) + ")";
                    }
                    else if (nRet == USER_ALREADY_LOCKED)
                    {
                        warning.MessageText = string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_FAIL_NUM"), nFailCnt) + "(" + string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_TRY_AGAIN"), nLockTime) + ")";
                    }
                    else if (nRet == NEED_PASSWORD_UPDATE)
                    {
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_PWD_MONTH_CHECK");
                    }
                    else if (nRet == NO_AUTHORITY)
                    {
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_NONE_PERMISSION");
                    }
                    else
                    {
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(" + CommonLib.Language.GetInstance().GetTextByErrorCode(string.Format("{0}", nRet)) + ")";
                    }

                    // Every OneBtnForm failure message ends with the server address and plain port
                    // built earlier.
                    warning.MessageText = warning.MessageText + strServerInfo;
                    warning.TopMost = true;
                    if (bErrorPopUp)
                    {
                        warning.ShowDialog();
                    }
                    // Set whether or not the popup was shown, so a caller that passes bErrorPopUp
                    // false still receives the text.
                    strLogInResponse = warning.MessageText;
                }
                return nRet;
            }

            // Set only after a successful request on this path.
            m_strClientIp = strClientIp;
            m_nLoginUserSiteUID = new Guid(strUserSiteUUID);

            m_LogInUser = (Channels.User)m_LogInWebService.SelectUnit(DefaultGuid, new Guid(strUserUUID), typeof(Channels.User));

            // A missing user after a successful request returns MGMT_ERR_FAIL_CONN with no popup
            // and no response text.
            if (m_LogInUser == null)
            {
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            m_LogInUser.m_strPassword = m_strPlainPassword;

            m_LogInUserGroup = (Channels.UserGroup)m_LogInWebService.SelectUnit(DefaultGuid, m_LogInUser.ParentUuid, typeof(Channels.UserGroup));

            if (m_LogInUserGroup == null)
            {
                m_nServerPort = m_nPlainPort;
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            Channels.ManagementServer mgmtInfo = new Channels.ManagementServer(Guid.Empty, Guid.Empty);
            Channels.ClientConfig clientConfigInfo = new Channels.ClientConfig(Guid.Empty, Guid.Empty);
            Channels.GISServerInfo gisInfo = new Channels.GISServerInfo();
            int nRetSM = m_LogInWebService.SelectMgmt(DefaultGuid, ref mgmtInfo, ref clientConfigInfo, ref gisInfo);

            // If the lookup fails, smInfo.m_nSMKey keeps the value the caller passed in.
            if (nRetSM == 0)
            {
                smInfo.m_nSMKey = mgmtInfo.Uuid;
                m_LogInUser.m_nLogInSMKey = mgmtInfo.Uuid;
            }

            m_MQManager.SetSessionID(DEFAULT_SM_ZERO, strClientIp, m_strSessionID, new Guid(strUserUUID), m_LogInUser.ParentUuid);
            // Switches the queue manager to smInfo.m_nSMKey. That is the new server UUID after a
            // successful lookup, and the caller's own key otherwise.
            m_MQManager.ChangeSMKey(DEFAULT_SM_ZERO, smInfo.m_nSMKey);

            // m_LogInUserGroup was checked for null above, so Copy can run here.
            smInfo.m_LogInUserGroup = m_LogInUserGroup.Copy();
            smInfo.m_LogInUser = m_LogInUser.Copy();

            // nRet is 0 on this path, because every nonzero result returned earlier.
            return nRet;
        }
        #endregion for popup

        /// <summary>
        /// Logs in from a LogInInfo record without any UI. It writes the fail count and license
        /// feature ID back into the record. Returns 0 on success, MGMT_ERR_FAIL_CONN for an empty
        /// address, a zero port, a failed probe or a missing user or group, the queue error code,
        /// or the server's login code.
        /// </summary>
        public int LogInWithLogInInfo(CommonLib.Channels.SystemInfo sysInfo, CommonLib.Control.LogInInfo logInInfo)
        {
            // A null sysInfo keeps the system info stored earlier, which UIUnlock later hands to
            // its lock dialog.
            if (sysInfo != null)
            {
                m_SystemInfo = sysInfo.Copy();
            }

            int nRet = 0;
            bool bRet = false;

            string strClientIp      = "";
            string strUserUUID      = "";
            string strUserGroupUUID = "";
            string strUserSiteUUID  = "";
            uint nLockTime          = 0;
            uint nLoginCnt          = 0;
            uint nFailCnt          = 0;
            uint nLicenseStatus = 0;
            uint nLicenseFeatureID  = 0;
            uint nLicenseCap = 0;
     
            // These checks test the address and port supplied in logInInfo.
            if (logInInfo.m_strAddress.Length == 0)
            {
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            if (logInInfo.m_nPort == 0)
            {
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            m_strServerIp    = logInInfo.m_strAddress;
            m_nServerPort    = (int)logInInfo.m_nPort;
            // The record stores the access mode as an integer; any nonzero value counts as local.
            m_bLocalMode     = logInInfo.m_IsLocalAccess == 0 ? false : true;
            m_bMulticast     = logInInfo.m_bMulticast;
            m_strPlainPassword = logInInfo.m_strPassword;
            // Remembers the record's port so failure paths can undo an SSL switch.
            m_nPlainPort = m_nServerPort;

            m_LogInWebService.SetWebServerInfo(DefaultGuid, m_strServerIp, m_nServerPort);         

            int nOutSSLPort = 0;

            nRet = m_LogInWebService.IsAliveServer_withSSL(DefaultGuid, m_strServerIp, m_nServerPort, ref nOutSSLPort);

            if (nRet == ERROR_CODE.MGMT_ERR_FAIL_CONN)
            {
                LogManager.OutputDebugString(1, this, "Server Status is fail.", SUB_LOG_TYPE.LOGIN);
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            if (nRet == 0)
            {
                m_nSSLOption = 0;
            }
            else
            {
                m_nSSLOption = 1;
                m_nServerPort = nOutSSLPort;
            }          

            uint nOutMQErrorCode = 0;
            bRet = m_MQManager.InitMOMStub(DEFAULT_SM_ZERO, m_strServerIp, 61616, ref strClientIp, ref nOutMQErrorCode);

            if (bRet == false)
            {
                m_nServerPort = m_nPlainPort;
                LogManager.OutputDebugString(1, this, "Open MQ Init Fail! error : " + nOutMQErrorCode, SUB_LOG_TYPE.LOGIN);
                return (int)nOutMQErrorCode;
            }
            m_strClientIP = strClientIp;

            string clientHashText = "";
            // m_bForceLogIn sends ForceLogInRequest instead of LogInRequest with the same
            // arguments; the rest of the flow is the same.
            if (logInInfo.m_bForceLogIn)
            {
                nRet = m_LogInWebService.ForceLogInRequest(logInInfo.m_strID, logInInfo.m_strPassword,
                                                            ref strUserUUID, ref strUserGroupUUID, ref strUserSiteUUID,
                                                            ref nLockTime, ref nLoginCnt, strClientIp, ref nFailCnt, ref clientHashText, ref nLicenseStatus,
                                                            ref nLicenseFeatureID, ref nLicenseCap);
            }
            else
            {
                nRet = m_LogInWebService.LogInRequest(logInInfo.m_strID, logInInfo.m_strPassword,
                                                        ref strUserUUID, ref strUserGroupUUID, ref strUserSiteUUID,
                                                        ref nLockTime, ref nLoginCnt, strClientIp, ref nFailCnt, ref clientHashText, ref nLicenseStatus,
                                                        ref nLicenseFeatureID, ref nLicenseCap);
            }

            m_strSessionID = m_LogInWebService.GetSeesionID();
            m_strSessionName = m_LogInWebService.GetSessionName();

            m_nLockTime = nLockTime;
            // Written back before the result is checked, so the caller sees the fail count for
            // rejected attempts too.
            logInInfo.m_nLogInFailCnt = nFailCnt;

            if (nRet != 0)
            {
                // The server's code is returned unchanged after the port is restored.
                m_nServerPort = m_nPlainPort;                
                return nRet;   
            }

            m_strClientIp = strClientIp;

            m_LogInUser = (Channels.User)m_LogInWebService.SelectUnit(DefaultGuid, new Guid(strUserUUID), typeof(Channels.User));

            if (m_LogInUser == null)
            {
                m_nServerPort = m_nPlainPort;
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            m_LogInUser.m_strPassword = m_strPlainPassword;

            m_LogInUserGroup = (Channels.UserGroup)m_LogInWebService.SelectUnit(DefaultGuid, m_LogInUser.ParentUuid, typeof(Channels.UserGroup));

            if (m_LogInUserGroup == null)
            {
                m_nServerPort = m_nPlainPort;
                return ERROR_CODE.MGMT_ERR_FAIL_CONN;
            }

            m_MQManager.SetSessionID(DEFAULT_SM_ZERO, strClientIp, m_strSessionID, new Guid(strUserUUID), m_LogInUser.ParentUuid);

            Channels.ManagementServer smInfo = new Channels.ManagementServer(Guid.Empty, Guid.Empty);
            Channels.ClientConfig clientConfigInfo = new Channels.ClientConfig(Guid.Empty, Guid.Empty);
            Channels.GISServerInfo gisInfo = new Channels.GISServerInfo();
            int nRetSM = m_LogInWebService.SelectMgmt(DefaultGuid, ref smInfo, ref clientConfigInfo, ref gisInfo);

            // A failed management server lookup leaves the SM key unchanged and still returns
            // success.
            if (nRetSM == 0)
            {
                m_LogInUser.m_nLogInSMKey = smInfo.Uuid;
                m_MQManager.ChangeSMKey(DEFAULT_SM_ZERO, m_LogInUser.m_nLogInSMKey);
            }
           
            // Integer flags from the record: any nonzero value counts as true.
            m_bSaveID = logInInfo.m_IsSaveID == 0 ? false : true;
            m_bAutoLogin = logInInfo.m_IsAutoLogIn == 0 ? false : true;
            logInInfo.m_nLicenseFeatureID = nLicenseFeatureID;
            m_nLicenseFeatureID = nLicenseFeatureID;
            m_nLicenseCap = nLicenseCap;
            
            return nRet;
        }
        #region LogIn/LogOut
        /// <summary>
        /// Interactive login that shows LogInForm in a loop until a login succeeds or the user
        /// cancels. Input errors, connection failures and rejected logins each show a warning and
        /// reopen the dialog. Cancelling stores the dialog's server settings and flags and returns
        /// MGMT_ERR_CANCEL_APP. Success runs viewer selection and returns 0. An unsupported OS
        /// returns 4101 before the dialog is shown.
        /// </summary>
        public int LogIn(CommonLib.Channels.SystemInfo sysInfo)
        {
            m_SystemInfo = sysInfo.Copy();
            
            uint strLicenseStatus = 0;
            uint OutLicenseFeatureID = 0;
            uint OutLicenseCap = 0;

            CommonMessageForms.LogInForm logInDlg = new CommonMessageForms.LogInForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN"), sysInfo);

            if (logInDlg.CheckSupportOS() == false)
            {
                logInDlg.Close();
                return 4101;
            }

            // Pre-fills the dialog with the server settings stored by SetServerInfo or by earlier
            // attempts.
            logInDlg.SetServerInfo(m_strServerIp, (uint)m_nServerPort, m_bLocalMode, m_bMulticast);

            // Warnings and the password change form open on the screen that holds the login
            // dialog.
            Screen screen = Screen.FromControl(logInDlg);

            int nRet = 0;
            bool bRet = false;

            // The stored ID is offered only when saving the ID is enabled and an ID has been set.
            if (m_LoginUserID != null && m_bSaveID == true)
            {
                logInDlg.UserID = m_LoginUserID;
            }

            logInDlg.SaveID = m_bSaveID;
            logInDlg.AutoLogin = m_bAutoLogin;

            string strClientIp = "";
            // Stays null until the first OK; each attempt creates a new splash and closes it
            // before any warning or after success.
            CommonMessageForms.SplashForm splashForm = null;

            while (true)
            {
                if (logInDlg.ShowDialog() == DialogResult.OK)
                {
                    Point location = logInDlg.Location; 
                    splashForm = new CommonMessageForms.SplashForm(location.X, logInDlg.Location.Y);
                    splashForm.Show();
                    splashForm.RefreshALL();

                    string strUserUUID = "";
                    string strUserGroupUUID = "";
                    string strUserSiteUUID = "";
                    uint nLockTime = 0;
                    uint nLoginCnt = 0;
                    uint nFailCnt = 0;

                    m_strServerIp = logInDlg.GetServerIP();
                    m_nServerPort = (int)logInDlg.GetServerPort();
                    m_bLocalMode = logInDlg.GetServerMode();
                    m_bMulticast = logInDlg.IsMulticast();
                    m_strPlainPassword = logInDlg.Password;
                    // Remembers the dialog's port so failure paths can undo an SSL switch.
                    m_nPlainPort = m_nServerPort;

                    m_LogInWebService.SetWebServerInfo(DefaultGuid, m_strServerIp, m_nServerPort);

                    // A password change requested from the dialog is handled instead of a login.
                    // The result is shown, and the dialog reopens with its change request cleared,
                    // so the next OK attempts a login.
                    if (logInDlg.IsApplyPwdChange())
                    {
                        splashForm.CloseForm();
                        string strID = logInDlg.GetPwdChangeID();
                        string strNewPwd = logInDlg.GetPwdNewPwd();
                        string strOldPwd = logInDlg.GetPwdOldPwd();

                        bool ret = DoPasswordChange(strID, strNewPwd, strOldPwd);
                        CommonMessageForms.OneBtnForm changedBox = new CommonMessageForms.OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);

                        if (ret == true)
                        {
                            changedBox.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_PWD_SUCCESS");
                        }
                        else
                        {
                            changedBox.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_PWD_FAIL");
                        }

                        changedBox.TopMost = true;
                        changedBox.ShowDialog();
                        logInDlg.ClearApplyPwdChange();
                        continue;
                    }

                    // Input checks run before any network call: an empty address, a zero port, an
                    // ID that is empty or longer than 64 characters, and a password longer than 32
                    // characters. An empty password passes here and is left to the server.
                    if (m_strServerIp.Length == 0)
                    {
                        splashForm.CloseForm();
                        OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(Sever IP)";
                        warning.TopMost = true;
                        warning.ShowDialog();
                        continue;
                    }

                    if (m_nServerPort == 0)
                    {
                        splashForm.CloseForm();
                        OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(Server Port)";
                        warning.TopMost = true;
                        warning.ShowDialog();
                        continue;
                    }

                    if (logInDlg.UserID.Length == 0 || logInDlg.UserID.Length > 64)
                    {
                        splashForm.CloseForm();
                        OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_WRONG_ID");
                        warning.TopMost = true;
                        warning.ShowDialog();
                        continue;
                    }

                    if (logInDlg.Password.Length > 32)
                    {
                        splashForm.CloseForm();
                        OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_NOTMATCH_PW");
                        warning.TopMost = true;
                        warning.ShowDialog();
                        continue;
                    }

                    int nOutSSLPort = 0;

                    // Same probe rule as the other paths: 0 keeps plain transport,
                    // MGMT_ERR_FAIL_CONN reopens the dialog, and any other result switches to the
                    // SSL port.
                    nRet = m_LogInWebService.IsAliveServer_withSSL(DefaultGuid, m_strServerIp, m_nServerPort, ref nOutSSLPort);

                    if (nRet == ERROR_CODE.MGMT_ERR_FAIL_CONN)
                    {
                        splashForm.CloseForm();
                        LogManager.OutputDebugString(1, this, "Server Status is fail.", SUB_LOG_TYPE.LOGIN);
                        OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(" + CommonLib.Language.GetInstance().GetTextByErrorCode(string.Format("{0}", ERROR_CODE.MGMT_ERR_FAIL_CONN)) + ")";
                        warning.TopMost = true;
                        warning.ShowDialog();

                        continue;
                    }

                    if (nRet == 0)
                    {
                        m_nSSLOption = 0;
                    }
                    else
                    {
                        m_nSSLOption = 1;
                        m_nServerPort = nOutSSLPort;
                    }

                    uint nOutMQErrorCode = 0;
                    // A queue failure shows its error code as text and reopens the dialog with the
                    // plain port restored.
                    bRet = m_MQManager.InitMOMStub(DEFAULT_SM_ZERO, m_strServerIp, 61616, ref strClientIp, ref nOutMQErrorCode);
                    if (bRet == false)
                    {
                        m_nServerPort = m_nPlainPort;
                        splashForm.CloseForm();
                        LogManager.OutputDebugString(1, this, "Open MQ Init Fail! error : " + nOutMQErrorCode, SUB_LOG_TYPE.LOGIN);
                        OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(" + CommonLib.Language.GetInstance().GetTextByErrorCode(string.Format("{0}", nOutMQErrorCode)) + ")";
                        warning.TopMost = true;
                        warning.ShowDialog();
                        continue;
                    }
                    m_strClientIP = strClientIp;

                    string clientHashText = "";

                    nRet = m_LogInWebService.LogInRequest(logInDlg.UserID, logInDlg.Password, ref strUserUUID, 
                                                            ref strUserGroupUUID, ref strUserSiteUUID,  ref nLockTime, 
                                                            ref nLoginCnt, strClientIp, ref nFailCnt, ref clientHashText, ref strLicenseStatus,
                                                            ref OutLicenseFeatureID, ref OutLicenseCap);
                
                    #region nDBErrorCode
                    // Stored before the result check, so the lock time is kept for rejected
                    // attempts.
                    m_nLockTime = nLockTime;
                    if (nRet != 0)
                    {
                        // Every rejected login restores the plain port, closes the splash and
                        // reopens the dialog after the messages.
                        m_nServerPort = m_nPlainPort;
                        splashForm.CloseForm();

                        if (nRet == CONCURRENT_USER_LIMIT)
                        {
                            LicenseWarningForm warning = new LicenseWarningForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, 1);
                            warning.ShowDialog();
                        }
                        else
                        {
                            OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);

                            if (nRet == LOGIN_ID_ERROR)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_WRONG_ID");
                            }
                            else if (nRet == SW_VERSION_CHECK_FAIL)
                            {
                                string swVersion = CommonLib.CommUtil.GetVersion();
                                string swVersion1 = swVersion.Substring(1, 4);
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_ERR_VERSION_INCOMPATIBLE") + "[S/W Version :" + swVersion1 + "]";
                            }
                            else if (nRet == LOGIN_PASSWORD_ERROR)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_NOTMATCH_PW");
                            }
                            else if (nRet == DUPLICATE_LOGIN)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_USER_CONFLICT");
                            }
                            else if (nRet == USER_LOCK)
                            {
                                warning.MessageText = string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_FAIL_NUM"), nFailCnt) + "(" + string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_TRY_AGAIN"), nLockTime) + ")";
                            }
                            else if (nRet == USER_ALREADY_LOCKED)
                            {
                                warning.MessageText = string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_FAIL_NUM"), nFailCnt) + "(" + string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_TRY_AGAIN"), nLockTime) + ")";
                            }
                            else if (nRet == NEED_PASSWORD_UPDATE)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_PWD_MONTH_CHECK");
                            }
                            else if (nRet == NO_AUTHORITY)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_NONE_PERMISSION");
                            }
                            else
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(" + CommonLib.Language.GetInstance().GetTextByErrorCode(string.Format("{0}", nRet)) + ")";
                            }

                            warning.TopMost = true;
                            warning.ShowDialog();

                            // After the warning, code 4113 or NEED_PASSWORD_UPDATE opens a
                            // password change form for the typed ID. Whatever the outcome, the
                            // loop then reopens the login dialog rather than retrying the login.
                            if (nRet == 4113 || nRet == NEED_PASSWORD_UPDATE)
                            {
                                // Creating the form here gives PasswordChange the m_pwdChangeBox
                                // it relies on.
                                m_pwdChangeBox = new CommonMessageForms.PasswordChangeForm(screen);
                                bool changeRet = PasswordChange(logInDlg.UserID);
                                CommonMessageForms.OneBtnForm changedBox = new CommonMessageForms.OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);

                                if (changeRet == true)
                                {
                                    changedBox.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_PWD_SUCCESS");
                                }
                                else
                                {
                                    changedBox.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_PWD_FAIL");
                                }

                                changedBox.TopMost = true;
                                changedBox.ShowDialog();
                            }
                        }
                        continue;
                    }
                    #endregion
                    else
                    {
                        // Selected type 2 sets the shared DDNS flag; any other type clears it and
                        // empties the SMDDNS registry value under COMMON.
                        if (logInDlg.GetSelectedType() == 2)
                        {
                            CommonLib.Channels.DataCenter.GetInstance().SysInfo.m_bUseDDNS = true;
                        }
                        else
                        {
                            CommonLib.Channels.DataCenter.GetInstance().SysInfo.m_bUseDDNS = false;
                            CommonLib.CommUtil.SetRegValueEx("COMMON", "SMDDNS", "");
                        }

                        m_strClientIp = strClientIp;

                        // On this path the session ID and name are read only after a successful
                        // request, so a rejected attempt keeps the previous values.
                        m_strSessionID = m_LogInWebService.GetSeesionID();
                        m_strSessionName = m_LogInWebService.GetSessionName();

                        m_LogInUser = (Channels.User)m_LogInWebService.SelectUnit(DefaultGuid, new Guid(strUserUUID), typeof(Channels.User));

                        if (m_LogInUser != null)
                        {
                            m_LogInUser.m_strPassword = m_strPlainPassword;

                            m_LogInUserGroup = (Channels.UserGroup)m_LogInWebService.SelectUnit(DefaultGuid, m_LogInUser.ParentUuid, typeof(Channels.UserGroup));

                            // A missing group shows a connection warning marked "(SM.)" and
                            // reopens the dialog with the plain port.
                            if (m_LogInUserGroup == null)
                            {
                                m_nServerPort = m_nPlainPort;
                                splashForm.CloseForm();

                                OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(SM.)";
                                warning.TopMost = true;
                                warning.ShowDialog();
                                continue;
                            }
                            m_MQManager.SetSessionID(DEFAULT_SM_ZERO, strClientIp, m_strSessionID, new Guid(strUserUUID), m_LogInUser.ParentUuid);

                            Channels.ManagementServer smInfo = new Channels.ManagementServer(Guid.Empty, Guid.Empty);
                            Channels.ClientConfig clientConfigInfo = new Channels.ClientConfig(Guid.Empty, Guid.Empty);
                            Channels.GISServerInfo gisInfo = new Channels.GISServerInfo();
                            int nRetSM = m_LogInWebService.SelectMgmt(DefaultGuid, ref smInfo, ref clientConfigInfo, ref gisInfo);

                            // A failed management server lookup leaves the loop as a success
                            // without updating the SM key.
                            if (nRetSM != 0)
                            {
                                break;
                            }

                            m_LogInUser.m_nLogInSMKey = smInfo.Uuid;
                            m_MQManager.ChangeSMKey(DEFAULT_SM_ZERO, m_LogInUser.m_nLogInSMKey);
                            break;
                        }
                        else
                        {
                            m_nServerPort = m_nPlainPort;
                            splashForm.CloseForm();

                            OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, logInDlg);
                            warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(SM.)";
                            warning.TopMost = true;
                            warning.ShowDialog();
                            continue;
                        }
                    }
                }
                else
                {
                    // Cancelling still stores the dialog's server settings and flags, so the next
                    // LogIn call pre-fills them.
                    m_strServerIp = logInDlg.GetServerIP();
                    m_nServerPort = (int)logInDlg.GetServerPort();
                    m_bLocalMode = logInDlg.GetServerMode();
                    m_bMulticast = logInDlg.IsMulticast();
                    m_bSaveID = logInDlg.SaveID;
                    m_bAutoLogin = logInDlg.AutoLogin;

                    return ERROR_CODE.MGMT_ERR_CANCEL_APP;
                }
            }

            // Reached only through a break after the user and group loaded, so m_LogInUserGroup is
            // non-null and splashForm exists.
            m_bSaveID = logInDlg.SaveID;
            m_bAutoLogin = logInDlg.AutoLogin;
            logInDlg.ViewerCap = m_LogInUserGroup.m_nPermission;

            logInDlg.ViewerSelectLogin();
            m_SelectedViewer = logInDlg.ViewerNum;

            splashForm.CloseForm();

            // License values come from the last successful request, because the outputs are reused
            // across loop passes.
            m_nLicenseFeatureID = OutLicenseFeatureID;
            m_nLicenseCap = OutLicenseCap;

            return 0;
        }

        /// <summary>
        /// Returns 0 without contacting the server or clearing any state; ClearSessionInfo is the
        /// method that empties the stored session.
        /// </summary>
        public int LogOut()
        {
            return 0;
        }
        #endregion LogIn/LogOut

        #region Unlock

        /// <summary>
        /// Runs CloseUILockDlg through the delegate's BeginInvoke, so the caller does not wait for
        /// the dialog to exit; no EndInvoke is called.
        /// </summary>
        public void ExitUILockDlg()
        {
            Dele_UILockExit exitCloseForm = new Dele_UILockExit(CloseUILockDlg);
            exitCloseForm.BeginInvoke(null, null);
        }

        /// <summary>
        /// Has no effect until UIUnlock has created a lock dialog.
        /// </summary>
        public void CloseUILockDlg()
        {
            if (m_UILockDlg != null)
            {
                m_UILockDlg.Exit();
            }
        }
        /// <summary>
        /// Holds the user behind a lock dialog until they log in again. It serves both a manual UI
        /// lock and, with bSMDisconnect, a lost server connection. Returns 65535 with no logged-in
        /// user, ERROR_CODE.OK at once if the owner is already unstable, 0 after a successful
        /// re-login, MGMT_ERR_CANCEL_APP on Abort and 4127 on Ignore.
        /// </summary>
        public int UIUnlock(bool bSMDisconnect, uint nMonitorIndex)
        {
            if (m_LogInUser == null)
            {
                return 65535;
            }
            string strMessage = "";
            uint nLicenseStatus = 0;
            uint nLicenseFeatureID = 0;
            uint OutLicenseCap = 0;

            if (bSMDisconnect)
            {
                // A disconnect reported while the owner is already unstable returns without a
                // second dialog; this method moves the status on to connected only after a
                // successful unlock.
                if (m_parentMan.Status == CommonLib.SERVICE_STATUS.SS_UNSTABLE)
                {
                    // Only ReTrial
                    return ERROR_CODE.OK;
                }

                m_parentMan.Status = CommonLib.SERVICE_STATUS.SS_UNSTABLE;    
                // On disconnect the lock dialog's message is the warning title, and the heartbeat
                // failure text is shown first in a separate form.
                strMessage = CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING");

                OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, nMonitorIndex);
                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_HEARTBEAT_FAIL1") + "\n" + CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_HEARTBEAT_FAIL2");
                warning.TopMost = true;
                warning.ShowDialog();
                
            }
            else
            {
                m_parentMan.Status = CommonLib.SERVICE_STATUS.SS_LOCKED;
                strMessage = CommonLib.Language.GetInstance().GetText("IDS_CMS_UILOCK");
            }


            // The dialog uses the stored system info and the given monitor; its user ID is fixed
            // to the logged-in user's name.
            m_UILockDlg = new CommonMessageForms.UILockForm(strMessage, m_SystemInfo, bSMDisconnect, nMonitorIndex);
            m_UILockDlg.UserID = m_LogInUser.Name;
            m_UILockDlg.TopMost = true;

            string strUserUUID = "";
            string strUserSiteUUID = "";
            string strUserGroupUUID = "";
            uint nLockTime = 0;
            uint nLoginCnt = 0;
            uint nFailCnt = 0;
            string strHashClientText = "";

            Screen screen = Screen.FromControl(m_UILockDlg);

            // Starts from the plain port because the earlier login may have left the SSL port in
            // m_nServerPort; the probe below switches again if needed.
            m_nServerPort = m_nPlainPort;
            while (true)
            {
                // OK tries to log in again. Abort returns MGMT_ERR_CANCEL_APP, Ignore leaves the
                // loop and returns 4127, and any other result shows the dialog again.
                DialogResult dlgResult = m_UILockDlg.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    int nOutSSLPort = 0;

                    int nRet = m_LogInWebService.IsAliveServer_withSSL(DefaultGuid, m_strServerIp, m_nServerPort, ref nOutSSLPort);                 

                    if (nRet == ERROR_CODE.MGMT_ERR_FAIL_CONN)
                    {
                        LogManager.OutputDebugString(1, this, "Server Status is fail.", SUB_LOG_TYPE.LOGIN);
                        OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, m_UILockDlg);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(" + CommonLib.Language.GetInstance().GetTextByErrorCode(string.Format("{0}", ERROR_CODE.MGMT_ERR_FAIL_CONN)) + ")";
                        warning.TopMost = true;
                        warning.ShowDialog();

                        continue;
                    }

                    if (nRet == 0)
                    {
                        m_nSSLOption = 0;
                    }
                    else
                    {
                        m_nSSLOption = 1;
                        m_nServerPort = nOutSSLPort;
                    }
                         
                    uint nOutMQErrorCode = 0;
                    // The queue stub is restarted under the user's current SM key instead of
                    // DEFAULT_SM_ZERO. The client address it reports goes into both client IP
                    // fields.
                    bool  bRet = m_MQManager.InitMOMStub(m_LogInUser.m_nLogInSMKey, m_strServerIp, 61616, ref strHashClientText, ref nOutMQErrorCode);
                    if (bRet == false)
                    {
                        m_nServerPort = m_nPlainPort;
                        LogManager.OutputDebugString(1, this, "Open MQ Init Fail! error : " + nOutMQErrorCode, SUB_LOG_TYPE.LOGIN);
                        OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, m_UILockDlg);
                        warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_HEARTBEAT_FAIL1") + "\n" + CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_HEARTBEAT_FAIL2");
                        warning.TopMost = true;
                        warning.ShowDialog();
                        continue;
                    }

                    m_strClientIP = strHashClientText;

                    m_strClientIp = strHashClientText;

                    string clientHashText = "";

                    // An empty password is treated as LOGIN_PASSWORD_ERROR without sending a
                    // request.
                    if (m_UILockDlg.Password.Length > 0)
                        nRet = m_LogInWebService.LogInRequest(m_UILockDlg.UserID, m_UILockDlg.Password, 
                                                                ref strUserUUID, ref strUserGroupUUID, ref strUserSiteUUID, ref nLockTime,
                                                                ref nLoginCnt, m_strClientIp, ref nFailCnt, ref clientHashText, ref nLicenseStatus,
                                                                ref nLicenseFeatureID, ref OutLicenseCap);
                    else
                        nRet = LOGIN_PASSWORD_ERROR;

                    // Every failure restores the plain port and shows a message; codes without
                    // their own branch, such as NO_AUTHORITY or SW_VERSION_CHECK_FAIL, get the
                    // generic server-check text.
                    if (nRet != 0)
                    {
                        m_nServerPort = m_nPlainPort;

                        if (nRet == CONCURRENT_USER_LIMIT)
                        {
                            LicenseWarningForm warning = new LicenseWarningForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, 1);
                            warning.ShowDialog();
                        }
                        else
                        {
                            OneBtnForm warning = new OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.E_ERR, screen, m_UILockDlg);

                            if (nRet == LOGIN_ID_ERROR)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_WRONG_ID");
                            }
                            else if (nRet == LOGIN_PASSWORD_ERROR)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_NOTMATCH_PW");
                            }
                            else if (nRet == DUPLICATE_LOGIN)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_POP_USER_CONFLICT");
                            }
                            else if (nRet == USER_LOCK)
                            {
                                warning.MessageText = string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_FAIL_NUM"), nFailCnt) + "(" + string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_TRY_AGAIN"), nLockTime) + ")";
                            }
                            else if (nRet == USER_ALREADY_LOCKED)
                            {
                                warning.MessageText = string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_FAIL_NUM"), nFailCnt) + "(" + string.Format(CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_TRY_AGAIN"), nLockTime) + ")";
                            }
                            else if (nRet == NEED_PASSWORD_UPDATE)
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_PWD_MONTH_CHECK");
                            }
                            else
                            {
                                warning.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_SERVER_CHECK_ERROR");
                            }

                            warning.TopMost = true;
                            warning.ShowDialog();
                        }
                        continue;
                    }

                    m_strSessionID = m_LogInWebService.GetSeesionID();
                    m_strSessionName = m_LogInWebService.GetSessionName();
                  
                    // The SM key is kept aside and put back on the reloaded user, so the queue
                    // calls below keep using the key set at login.
                    Guid tempUUID = m_LogInUser.m_nLogInSMKey;
                    Channels.User reloadedUser = (Channels.User)m_LogInWebService.SelectUnit(DefaultGuid, new Guid(strUserUUID), typeof(Channels.User));
                    
                    // A missing user restores the plain port and reopens the lock dialog without a
                    // message.
                    if (reloadedUser == null)
                    {
                        m_nServerPort = m_nPlainPort;
                        continue;
                    }
                    m_LogInUser = reloadedUser;

                    // The password stored on the reloaded user is the one kept from the earlier
                    // login, not the one typed into the lock dialog.
                    m_LogInUser.m_strPassword = m_strPlainPassword;
                    m_LogInUser.m_nLogInSMKey = tempUUID;

                    // Here the group comes from the group UUID in the login response, while the
                    // other paths use the user's parent UUID.
                    m_LogInUserGroup = (Channels.UserGroup)m_LogInWebService.SelectUnit(DefaultGuid, new Guid(strUserGroupUUID), typeof(Channels.UserGroup));

                    string strErrMsg = "";
                    // strErrMsg is passed by value, so nothing the call might report through it is
                    // read back here.
                    m_MQManager.PostLogin(m_LogInUser.m_nLogInSMKey, new Guid(strUserUUID), new Guid(strUserGroupUUID), strErrMsg);

                    m_MQManager.SetSessionID(m_LogInUser.m_nLogInSMKey, m_strClientIp, m_strSessionID, new Guid(strUserUUID), m_LogInUser.ParentUuid);
                    // On the console model the session ID is also written to the registry under
                    // CONSOLE, with a name built from the SM key, for example "SessionID:"
                    // followed by the key.
                    if(CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.MODEL_VC_CONSOLE)
                    {
                        CommonLib.CommUtil.SetRegValueEx("CONSOLE", "SessionID:" + m_LogInUser.m_nLogInSMKey, m_strSessionID);
                    }
                    // Only this success path sets the owner back to connected.
                    m_parentMan.Status = CommonLib.SERVICE_STATUS.SS_CONNECTED;
                    return 0;
                }
                else
                {
                    if (dlgResult == DialogResult.Abort)
                    {
                        return ERROR_CODE.MGMT_ERR_CANCEL_APP;
                    }

                    if (dlgResult == DialogResult.Ignore)
                    {
                        break;
                    }
                }
            }
            // Reached only when the lock dialog returns Ignore.
            return 4127;
        }

        #endregion Unlock
    }
}
