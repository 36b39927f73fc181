using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;

namespace CommonLib
{
    // The sending half of CMailSender: builds the message and hands it to the SMTP server.
    public partial class CMailSender
    {
        /// <summary>
        /// Sends the mail, with the file szAttachFile attached when it names one.
        /// </summary>
        public int SendMail(string szFrom, List<string> szTo, List<string> szCC, string szSubject, string szBody, string szAttachFile)
        {
            return SendMail(szFrom, szTo, szCC, szSubject, szBody, szAttachFile, null, 0);
        }

        /// <summary>
        /// Sends the mail; the first nFileSize bytes of btFile are attached as szFileName when both
        /// are given, else the file szFileName is attached when it exists. Returns MAIL_ERR.OK, or
        /// MAIL_ERR.SEND_FAIL with GetLastErrorMessage() telling why.
        /// </summary>
        public int SendMail(string szFrom, List<string> szTo, List<string> szCC, string szSubject, string szBody, string szFileName, byte[] btFile, int nFileSize)
        {
            try
            {
                using (MailMessage message = new MailMessage())
                {
                    message.From = new MailAddress(szFrom);
                    foreach (string to in szTo)
                        message.To.Add(to);
                    if (szCC != null)
                    {
                        foreach (string cc in szCC)
                            message.CC.Add(cc);
                    }
                    message.Subject = szSubject;
                    message.Body = szBody;

                    if (!String.IsNullOrEmpty(szFileName))
                    {
                        if (btFile != null && nFileSize > 0)
                            message.Attachments.Add(new Attachment(new MemoryStream(btFile, 0, Math.Min(nFileSize, btFile.Length)), szFileName));
                        else if (File.Exists(szFileName))
                            message.Attachments.Add(new Attachment(szFileName));
                    }

                    using (SmtpClient client = new SmtpClient(m_szSmtpServer, m_nPortNo))
                    {
                        client.EnableSsl = m_bUseSSL;
                        if (m_bUseAuthentication)
                            client.Credentials = new NetworkCredential(m_szID, m_szPW);
                        else
                            client.Credentials = m_Credential;
                        client.Send(message);
                    }
                }

                m_szErrorMessage = "";
                return (int)MAIL_ERR.OK;
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
                return (int)MAIL_ERR.SEND_FAIL;
            }
        }
    }
}
