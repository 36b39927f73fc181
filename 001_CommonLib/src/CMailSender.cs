/*
 * Stores SMTP settings (server, port, SSL flag, login) set through the constructor and setters,
 * and keeps the last error text for GetLastErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;

namespace CommonLib
{
    public partial class CMailSender : IDisposable
    {
        private int m_nPortNo;
        private bool m_bUseSSL;
        private bool m_bUseAuthentication;
        private string m_szID;
        private string m_szPW;
        private string m_szSmtpServer;
        private string m_szErrorMessage;

        private ICredentialsByHost m_Credential;

        /// <summary>
        /// Defaults are port 25, no SSL and the current user's default network credentials;
        /// authentication stays off until SetCredentials runs.
        /// </summary>
        public CMailSender(string szSmtpServer)
        {
            m_szSmtpServer = szSmtpServer;
            m_nPortNo = 25;         // Default Value
            m_bUseSSL = false;      // Default Value
            m_szErrorMessage = "";  // Default Value

            m_Credential = CredentialCache.DefaultNetworkCredentials;
        }

        /// <summary>
        /// Leaves every field at its type default, so the port is 0 and the server null until the
        /// setters run, and GetLastErrorMessage returns null rather than an empty string.
        /// </summary>
        public CMailSender()
        {

        }

        public void SetSmtpServer(string szSmtpServer)
        {
            m_szSmtpServer = szSmtpServer;
        }

        public void SetPortNumber(int nPortNo)
        {
            m_nPortNo = nPortNo;
        }

        /// <summary>
        /// Storing a login also switches authentication on; nothing here switches it back off.
        /// </summary>
        public void SetCredentials(string szID, string szPassword)
        {
            m_szID = szID;
            m_szPW = szPassword;
            m_bUseAuthentication = true;
        }

        public void SetUeSSL(bool bUseSSL)
        {
            m_bUseSSL = bUseSSL;
        }

        /// <summary>
        /// Forwards to the six-argument overload with an empty string as the final argument.
        /// </summary>
        public int SendMail(string szFrom, List<string> szTo, List<string> szCC, string szSubject, string szBody)
        {
            string szFake = "";

            return SendMail(szFrom, szTo, szCC, szSubject, szBody, szFake);
        }

       

        public string GetLastErrorMessage()

        {

            return m_szErrorMessage;

        }
       

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
