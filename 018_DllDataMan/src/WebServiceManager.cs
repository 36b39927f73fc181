using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;

namespace DllDataMan
{
    /// <summary>
    /// Holds one WebServiceImplementation (REST session) per management server, keyed by the SM
    /// key, as MQManager holds the broker sessions. A key that is not registered falls back to the
    /// first session, so calls made before the real SM key is known (LoginFunc's DefaultGuid) reach
    /// the session added first. (DllTSMan has a class of the same name for the transaction servers.)
    /// </summary>
    public class WebServiceManager
    {
        private readonly List<WebServiceImplementation> ltWebServiceImpl = new List<WebServiceImplementation>();
        private readonly List<MQManager.SMServerInfo> ltSMServerInfo = new List<MQManager.SMServerInfo>();

        public WebServiceManager()
        {
        }

        public bool IsExistWebSession(Guid nSMKey)
        {
            lock (ltSMServerInfo)
            {
                foreach (MQManager.SMServerInfo info in ltSMServerInfo)
                {
                    if (info.IsSMKey(nSMKey))
                        return true;
                }
            }
            return false;
        }

        /// <summary>Adds a session for the server; a key already present is not added again.</summary>
        public void AddWebSession(Guid nSMKey)
        {
            lock (ltSMServerInfo)
            {
                if (IsExistWebSession(nSMKey))
                    return;
                ltWebServiceImpl.Add(new WebServiceImplementation(nSMKey));
                ltSMServerInfo.Add(new MQManager.SMServerInfo((uint)(ltWebServiceImpl.Count - 1), nSMKey));
            }
        }

        public bool ChangeSMKey(Guid nOriginSMKey, Guid nNewSMKey)
        {
            lock (ltSMServerInfo)
            {
                foreach (MQManager.SMServerInfo info in ltSMServerInfo)
                {
                    if (info.IsSMKey(nOriginSMKey))
                    {
                        info.ChangeKey(nNewSMKey);
                        return true;
                    }
                }
            }
            return false;
        }

        public void ClearAllSession()
        {
            lock (ltSMServerInfo)
            {
                foreach (WebServiceImplementation impl in ltWebServiceImpl)
                    impl.Release();
                ltWebServiceImpl.Clear();
                ltSMServerInfo.Clear();
            }
        }

        /// <summary>The session of the server; the first session when the key is unknown, null when there is none.</summary>
        public WebServiceImplementation GetWebService(Guid nSMKey)
        {
            lock (ltSMServerInfo)
            {
                if (ltWebServiceImpl.Count == 0)
                    return null;
                for (int i = 0; i < ltSMServerInfo.Count; i++)
                {
                    if (ltSMServerInfo[i].IsSMKey(nSMKey))
                        return ltWebServiceImpl[i];
                }
                return ltWebServiceImpl[0];
            }
        }

        private WebServiceImplementation Default
        {
            get { return GetWebService(LoginFunc.DefaultGuid); }
        }

        public void SetWebServerInfo(Guid nSMKey, string strIp, int nPort)
        {
            GetWebService(nSMKey).SetWebServerInfo(strIp, nPort);
        }

        public void SetSessionInfo(Guid nSMKey, string strName, string strSessionID)
        {
            GetWebService(nSMKey).SetSessionInfo(strName, strSessionID);
        }

        public int IsAliveServer_withSSL(Guid nSMKey, string strIp, int nPort, ref int nSSLPort)
        {
            return GetWebService(nSMKey).IsAliveServer_withSSL(strIp, nPort, ref nSSLPort);
        }

        public int LogInRequest(string strID, string strPwd, ref string LogInUserUID, ref string LogInUserGroupUID, ref string LogInSiteUID, ref uint LockTime, ref uint PasswordChangePeriod, string strIp, ref uint nLogInFailCnt, ref string strSessionID, ref uint nLicenseStatus, ref uint nLicenseFeatureID, ref uint nLicenseCap)
        {
            return Default.LogInRequest(strID, strPwd, ref LogInUserUID, ref LogInUserGroupUID, ref LogInSiteUID, ref LockTime, ref PasswordChangePeriod, strIp, ref nLogInFailCnt, ref strSessionID, ref nLicenseStatus, ref nLicenseFeatureID, ref nLicenseCap);
        }

        public int ForceLogInRequest(string strID, string strPwd, ref string LogInUserUID, ref string LogInUserGroupUID, ref string LogInSiteUID, ref uint LockTime, ref uint PasswordChangePeriod, string strIp, ref uint nLogInFailCnt, ref string strSessionID, ref uint nLicenseStatus, ref uint nLicenseFeatureID, ref uint nLicenseCap)
        {
            return Default.ForceLogInRequest(strID, strPwd, ref LogInUserUID, ref LogInUserGroupUID, ref LogInSiteUID, ref LockTime, ref PasswordChangePeriod, strIp, ref nLogInFailCnt, ref strSessionID, ref nLicenseStatus, ref nLicenseFeatureID, ref nLicenseCap);
        }

        public int LogOutRequest(Guid nSMKey)
        {
            return GetWebService(nSMKey).LogOutRequest();
        }

        public string GetSeesionID()
        {
            return Default.GetSeesionID();
        }

        public string GetSessionName()
        {
            return Default.GetSessionName();
        }

        public int PasswordChange(string strID, string strOldPwd, string strNewPwd, string strConfirmPassword)
        {
            return Default.PasswordChange(strID, strOldPwd, strNewPwd, strConfirmPassword);
        }

        public BaseObj SelectUnit(Guid nSMKey, Guid nUID, Type tID)
        {
            return GetWebService(nSMKey).SelectUnit(nUID, tID);
        }

        public int SelectMgmt(Guid nSMKey, ref ManagementServer mgmtServer, ref ClientConfig clientConfig, ref GISServerInfo gisServerInfo)
        {
            return GetWebService(nSMKey).SelectMgmt(ref mgmtServer, ref clientConfig, ref gisServerInfo);
        }
    }
}
