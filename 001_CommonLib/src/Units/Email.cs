using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Units
{
    // The e-mail alert record _SystemInfo.SendMail sends (the units library's Email, EmailReceiver, EmailCC).

    [Serializable]
    public class EmailReceiver : Unit
    {
        public String m_strAddress;

        public EmailReceiver()
        {
            m_strAddress = "";
        }
    }

    [Serializable]
    public class EmailCC : Unit
    {
        public String m_strAddress;

        public EmailCC()
        {
            m_strAddress = "";
        }
    }

    [Serializable]
    public class Email : Unit
    {
        public String m_strSubject;			// 표제
        public List<EmailReceiver> m_lstReceiver;
        public List<EmailCC> m_lstCC;

        public List<Camera> m_lstCamera;

        public String m_strSenderName;
        public String m_strSenderAddr;
        public String m_strSenderServer;
        public Int32 m_nUseAuthentication;
        public String m_strSenderID;
        public String m_strSenderPwd;
        public Int32 m_nSMTPPort;
        public Int32 m_bUseSSL;

        /// <summary>
        /// The event fields below are not set by the constructor. m_Camera and m_btEventImage stay
        /// null until an event fills them.
        /// </summary>
        public Camera m_Camera;
        public CAMERA_EVENT_TYPE m_CameraEventType;
        public DateTime m_tEventTime;
        public RECORD_TYPE m_nRecType;
        public Int32 m_nWidth;					// 분배기로 부터 넘어온 넓이
        public Int32 m_nHeight;				// 분배기로 부터 넘어온 높이
        public Byte[] m_btEventImage;			// 이벤트 시점에 캡쳐된 이미지 (jpeg)

        public Email()
        {
            m_nType = UNIT_TYPE.EMAIL;
            m_strSubject = "";
            m_lstReceiver = new List<EmailReceiver>();
            m_lstCC = new List<EmailCC>();

            m_lstCamera = new List<Camera>();

            m_strSenderName = "";
            m_strSenderAddr = "";
            m_strSenderServer = "";
            m_nUseAuthentication = 0;
            m_strSenderID = "";
            m_strSenderPwd = "";
            // Defaults to 25, the standard SMTP port, with SSL off.
            m_nSMTPPort = 25;
            m_bUseSSL = 0;
        }
    }

}
