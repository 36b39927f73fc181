/*
 * Wraps an outgoing byte array with send progress: SentLength counts bytes already sent,
 * RestLength is Length − SentLength, and IsDone is true once RestLength reaches 0. RemoteEndPoint
 * is an optional target for datagram sends, while nParam and nTryToSendLength only store caller
 * values.
 */
using System;
using System.Net;	
using System.Net.Sockets;

namespace NetworkLib
{
    //패킷 송신용 클래스
    public class SendPacket : IDisposable
    {
        //#region Data Member

        private object m_Client;
        private EndPoint m_RemoteEP;

        private int m_nLength;
        private int m_nSentLength;
        private byte[] m_btBuffer;

        private int m_nParam;
        private int m_nTryToSendLength;

        //#endregion

        //#region Constructor / Destructor

        public SendPacket(object client, byte[] btBuffer)
        {
            m_Client = client;
            // A null btBuffer throws here; otherwise Length starts as the array size and
            // SentLength as 0.
            m_nLength = btBuffer.Length;
            m_btBuffer = btBuffer;
        }

        public SendPacket(object client, byte[] btBuffer, EndPoint ep)
            : this(client, btBuffer)
        {
            m_RemoteEP = ep;
        }

        ~SendPacket()
        {
            m_Client = null;
            m_btBuffer = null;
        }

        //#endregion

        //#region Method

        public void Dispose()
        {
            m_Client = null;
            m_btBuffer = null;
            GC.SuppressFinalize(this);
        }

        public bool IsDone()
        {
            // Only an exact 0 counts as done; a SentLength above Length makes RestLength negative
            // and IsDone false.
            if (RestLength == 0)
                return true;
            return false;
        }

        //#endregion

        //#region Property

        public object Client
        {
            get { return m_Client; }
        }

        public int Length
        {
            get { return m_nLength; }
            set
            {
                // Length can only grow: the whole old array is copied and the new tail is
                // zero-filled, so 100 set to 150 appends 50 zero bytes, while a smaller value is
                // ignored.
                if (m_nLength < value)
                {
                    byte[] btTemp = new byte[value];
                    System.Buffer.BlockCopy(m_btBuffer, 0, btTemp, 0, m_btBuffer.Length);
                    m_nLength = value;
                    m_btBuffer = null;
                    m_btBuffer = btTemp;
                }
            }
        }

        public int SentLength
        {
            get { return m_nSentLength; }
            set { m_nSentLength = value; }
        }

        public int RestLength
        {
            get { return m_nLength - m_nSentLength; }
        }

        public byte[] Buffer
        {
            get { return m_btBuffer; }
            set
            {
                // Replacing the buffer restarts progress, so the new array is sent from its first
                // byte.
                m_nLength = (value != null) ? value.Length : 0;
                m_nSentLength = 0;
                m_btBuffer = value;
            }
        }

        public int nParam
        {
            get { return m_nParam; }
            set { m_nParam = value; }
        }

        public EndPoint RemoteEndPoint
        {
            get { return m_RemoteEP; }
        }

        public int nTryToSendLength
        {
            get { return m_nTryToSendLength; }
            set { m_nTryToSendLength = value; }
        }
        //#endregion
    }
}
