using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CommonLib.GroupTree;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib;
using LogLib;
using XmlLib;
using CommonLib.Events;
using CommonMessageForms;
using System.IO.Ports;
using ErrorCodeDef;
using System.Net;
using Newtonsoft.Json;

namespace DllDataMan
{
    public class SystemControl
    {
        public delegate void Dele_UILockExit();

        public static int COMMON = 600;
        public static int SESSION_CHECK_FAIL = 601;
        public static int LOGIN_ID_ERROR = 700;
        public static int LOGIN_PASSWORD_ERROR = 701;
        public static int DUPLICATE_LOGIN = 702;
        public static int NOT_EXIST_UID_INFO = 703;
        public static int USER_LOCK = 704;
        public static int USER_ALREADY_LOCKED = 705;
        public static int NEED_PASSWORD_UPDATE = 706;
        public static int DIFFERENT_PARAMETER = 707;

        public static int SESSION_CREATE_FAIL = 600;
        public static int DB_SELECT_FAIL = 602;
        public static int DB_INSERT_FAIL = 603;
        public static int DB_UPDATE_FAIL = 604;
        public static int DB_DELETE_FAIL = 605;
        public static int DB_IMPORT_FAIL = 606;
        public static int DB_INIT_FAIL = 607;
        public static int DATABASE_CONNECTION_FAIL = 610;
        public static int FRAMEWORK_ERROR = 611;
        public static int SESSION_DESTROY_FAIL = 612;
        public static int NO_AUTHORITY = 613;

        private CommonLib.IManager.DeleRequestEx RequestEx;
        private AlredorManager m_ALREDORManager;

        //webservice variable
        // http://yyy.yyy.yyy.yyy:port// => 멀티캐스트 IP로 들어옴
        // yyy.yyy.yyy.yyy
        // http://xxx.xxx.xxx.xxx:port
        // 서버 IP
        private string m_strHttp;
        private string m_strServerIp;
        private int m_nServerPort;

        private WebServiceManager m_WebSrvManager;

        // 로그인 시점에 지정된 웹서비스의 Uuid 정보
        private System.ValueType m_LoginUserSiteUuid;

        //<-- Login이 완료된 이후의 Login User, UserGroup
        public User m_LogInUser;
        public UserGroup m_LogInUserGroup;
        //-->

        public bool m_bSaveID;
        public bool m_bAutoLogin;
        private bool m_bLocalMode;

        private bool m_bMulticast;

        private string m_LoginUserID;

        private string m_strGroupLevel;

        private SystemInfo m_SystemInfo;

        //set Login info
        public string m_strSessionID;
        public string m_strSessionName;
        public string m_strClientIp;

        public int m_SelectedViewer;

        private DataMan m_parentMan;

        public string m_strClientIP;
        private PasswordChangeForm m_pwdChangeBox;
        public string m_strPlainPassword;
        public UInt32 m_nLockTime;
        private UILockForm m_UILockDlg;
        private string m_strSSLCertificationName;
        private string m_strSSLExpireDate;

        #region Constructors

        /// <summary>
        /// 생성자
        /// </summary>
        public SystemControl(AlredorManager alredorMan, DeleRequestEx Request, WebServiceManager webserviceMgr)
        {
            m_ALREDORManager = alredorMan;
            RequestEx = Request;
            m_bSaveID = false;
            m_bAutoLogin = false;

            //ServerAddress
            m_strHttp = "http://";
            m_strServerIp = "";
            m_nServerPort = 0;
            
            m_LoginUserSiteUuid = System.Guid.Empty;
            m_WebSrvManager = webserviceMgr;

            m_bLocalMode = false;

            m_bMulticast = false;

            m_strSessionID = "";
            m_strSessionName = "";
            m_strClientIp = "";
            m_parentMan = null;

            m_UILockDlg = null;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public SystemControl(AlredorManager alredorMan, DeleRequestEx Request)
        {
            m_ALREDORManager = alredorMan;
            RequestEx = Request;
            m_bSaveID = false;
            m_bAutoLogin = false;
            //ServerAddress
            m_strHttp = "http://";
            m_strServerIp = "";
            m_nServerPort = 0;

            m_LoginUserSiteUuid = System.Guid.Empty;
            m_WebSrvManager = new WebServiceManager();

            m_bLocalMode = false;

            m_bMulticast = false;

            m_strSessionID = "";
            m_strSessionName = "";
            m_strClientIp = "";
            m_parentMan = null;

            m_UILockDlg = null;

            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback(this.AcceptAllCertifications); // 통신대상 정보를 확인 = SSL Connection을 맺고자 하는 시스템이 신뢰 가능한 시스템인지 확인
        }
        #endregion

        #region GetMethods

        /// <summary>
        /// 로컬 설정 정보를 반환한다.
        /// </summary>
        /// <returns>[BOOL] - true = 로컬 설정 / false = 원격설정</returns>
        public bool IsLocalMode()
        {
            return m_bLocalMode;
        }

        /// <summary>
        /// 멀티캐스트 설정 정보를 반환한다.
        /// </summary>
        /// <returns>[BOOL] - 멀티캐스트 설정 여부</returns>
        public bool IsMulticast()
        {
            return m_bMulticast;
        }

        /// <summary>
        /// Http String 반환
        /// </summary>
        /// <returns>[string] - Http String 반환</returns>
        public string GetHttpString()
        {
            return m_strHttp;
        }

        /// <summary>
        /// GetServerIp
        /// </summary>
        /// <returns>[string] - 스트링 형태의 IP</returns>
        public string GetServerIp()
        {
            return m_strServerIp;
        }

        /*------------------------------------------------------------------*/
        /// <summary>
        /// GetServerPort
        /// </summary>
        /// <returns>[int] - Rest, Web Service Port</returns>
        public int GetServerPort()
        {
            return m_nServerPort;
        }

        /// <summary>
        /// GetLoginUserSiteUID
        /// </summary>
        /// <returns>[uint] - Login User Site UID</returns>
        public uint GetLoginUserSiteUID()
        {

            // Always returns 2, whatever site UUID was set through SetLoginUserSiteUID.
            uint uid = 2;

            return uid;
        }

        /// <summary>
        /// GetSeesionID
        /// </summary>
        /// <returns>[string] - Rest, Web Service Session ID</returns>
        public string GetSeesionID()
        {
            return m_strSessionID;
        }

        /// <summary>
        /// GetSeesionName
        /// </summary>
        /// <returns>[string] - Rest, Web Service Session Name</returns>
        public string GetSessionName()
        {
            return m_strSessionName;
        }

        /// <summary>
        /// Returns m_strClientIP, which is a different field from m_strClientIp, the one the
        /// constructors clear.
        /// </summary>
        public string GetClientIP()
        {
            return m_strClientIP;
        }
        #endregion // Get Methods

        #region SetMethods

        /// <summary>
        /// Client Server Info 설정
        /// </summary>
        /// <returns>void - None</returns>
        public void SetServerInfo(bool bLocal, string strIP, UInt32 nPort)
        {
            m_bLocalMode = bLocal;
            m_strServerIp = strIP;
            // Ports above int.MaxValue wrap to negative values in this cast; valid TCP ports fit.
            m_nServerPort = (int)nPort;
        }

        /*------------------------------------------------------------------*/

        /// <summary>
        /// Client Server Info 설정
        /// </summary>
        /// <returns>void - None</returns>
        public void SetMulticastInfo(bool bMulticast)
        {
            m_bMulticast = bMulticast;
        }

        /// <summary>
        /// Login UserID 설정
        /// </summary>
        /// <param name="strID">[in] - 로그인 User ID</param>
        public void SetLogInUserID(string strID)
        {
            m_LoginUserID = strID;
        }

        /// <summary>
        /// SetParentMan
        /// </summary>
        public void SetParentMan(DataMan parent)
        {
            m_parentMan = parent;
        }
        #endregion

        #region ETC Methods
        /// <summary>
        /// Login User Uuid 설정
        /// </summary>
        /// <param name="LoginUserSiteUuid">[in] - 로그인 User Uuid</param>
        public void SetLoginUserSiteUID(System.ValueType LoginUserSiteUuid)
        {
            m_LoginUserSiteUuid = LoginUserSiteUuid;
        }

        /// <summary>
        /// LogOut
        /// </summary>
        public int LogOut()
        {
            int nRetVal = 0;
            return nRetVal;
        }

        /// <summary>
        /// IsAdministratorGroup
        /// </summary>
        /// <returns>[bool] - 관리자 권한 체크</returns>
        public bool IsAdministratorGroup()
        {
            // With no group logged in, the user is treated as not an administrator.
            if (m_LogInUserGroup == null)
                return false;

            // Every bit of EVERYTHING must be set; a partial permission set is not enough.
            if ((m_LogInUserGroup.m_nPermission & (Int64)Permission.EVERYTHING) == (Int64)Permission.EVERYTHING)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// PasswordChange
        /// </summary>
        /// <returns>[bool] - </returns>
        public bool PasswordChange(string strID)
        {
            bool bRet = true;
            // A new dialog is created for each call so no earlier input is carried over.
            m_pwdChangeBox = new PasswordChangeForm(Screen.PrimaryScreen);
            m_pwdChangeBox.TopMost = true;
            if (m_pwdChangeBox.ShowDialog() == DialogResult.OK)
            {
                string strNewPwd = m_pwdChangeBox.GetNewPwd();
                string strOldPwd = m_pwdChangeBox.GetOldPwd();

                bool bSuccess = this.DoPasswordChange(strID, strNewPwd, strOldPwd);
                if (bSuccess == bRet)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// DoPasswordChange
        /// </summary>
        /// <returns>[bool] - </returns>
        public bool DoPasswordChange(string szID, string szNewPwd, string szOldPwd)
        {
            bool bRetVal = false;
            int nRetVal = 0;

            // The new password is passed twice, once as the new value and once as its
            // confirmation.
            nRetVal = m_WebSrvManager.PasswordChange(szID, szOldPwd, szNewPwd, szNewPwd);
            if (nRetVal == (int)Result.SUCCESS)
                bRetVal = true;
            else
                bRetVal = false;

            return bRetVal;
        }

        public void ClearSessionInfo()
        {
            m_strSessionID = "";
            m_strSessionName = "";

            // The cleared values are pushed to the web service manager so later requests no longer
            // carry the old session.
            m_WebSrvManager.SetSessionInfo(m_strSessionName, m_strSessionID);
        }

        /// <summary>
        /// ExitUILockDlg
        /// </summary>
        /// <returns>void - </returns>
        public void ExitUILockDlg()
        {
            Dele_UILockExit dele = null;
            dele = new Dele_UILockExit(CloseUILockDlg);
            // The close is started asynchronously on a thread-pool thread so the caller does not
            // wait for the dialog; any exception in CloseUILockDlg goes unobserved.
            dele.BeginInvoke(null, null);
        }
        /// <summary>
        /// CloseUILockDlg
        /// </summary>
        /// <returns>void - </returns>
        public void CloseUILockDlg()
        {
            if (m_UILockDlg != null)
            {
                m_UILockDlg.Exit();
            }
        }
        // webservice ssl 인증서 callback함수 - 인증서 정보를 저장하고 검증 결과를 반환한다.
        private bool AcceptAllCertifications(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certification, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            m_strSSLCertificationName = certification.GetIssuerName();
            m_strSSLExpireDate = certification.GetExpirationDateString();

            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        #endregion
    }
}
