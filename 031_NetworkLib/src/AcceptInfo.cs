/*
 * Carries the state of one pending accept or UDP receive through the asynchronous callback: which
 * listener produced it, the accepted socket or SSL stream, and the peer endpoint. RemoteEndPoint
 * prefers the connected socket's peer for TCP and TCP_SSL, and otherwise falls back to m_RemoteEP.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.Security;

namespace NetworkLib
{
    public class AcceptInfo
    {
        //#region Data Member

        public PROTOCOL_TYPE m_nPtclType;
        public Socket		m_Listener;
        public TcpListener	m_SslListener;

        public Socket		m_Client;			
        public SslStream	m_SslClient;
        public EndPoint		m_RemoteEP;
        public RecvPacket	m_RecvPacket;		// UDP 전용(recvfrom)

        //#endregion

        //#region Constructor

        public AcceptInfo(PROTOCOL_TYPE nPtclType, Socket listener, RecvPacket packet)
        {
            m_nPtclType = nPtclType;
            m_Listener = listener;

            if (nPtclType == PROTOCOL_TYPE.UDP)
            {
                // BeginReceiveFrom takes the endpoint by ref and replaces it with the sender's
                // address, so it needs a non-null IPv4 instance to start from.
                m_RemoteEP = new IPEndPoint(IPAddress.Any, 0);
            }

            m_RecvPacket = packet;
        }

        public AcceptInfo(PROTOCOL_TYPE nPtclType, TcpListener listener, RecvPacket packet)
        {
            m_nPtclType = nPtclType;
            m_SslListener = listener;

            m_RecvPacket = packet;
        }

        //#endregion

        //#region Property

        public EndPoint RemoteEndPoint
        {
            get
            {
                if (m_nPtclType == PROTOCOL_TYPE.TCP || m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                {
                    // Before the accept completes m_Client is null, so this falls through to
                    // m_RemoteEP, which stays null for TCP until the callback copies the peer into
                    // it.
                    if (m_Client != null)
                        return m_Client.RemoteEndPoint;
                }
                return m_RemoteEP;
            }
        }

        public EndPoint LocalEndPoint
        {
            get
            {
                // Null until a TCP accept completes or the callback creates the per-datagram UDP
                // socket.
                if (m_Client != null)
                    return m_Client.LocalEndPoint;
                return null;
            }
        }

        //#endregion
    }
}
