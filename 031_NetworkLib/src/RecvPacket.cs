/*
 * Receive buffer that collects bytes for one socket and tracks how many have arrived (RecvLength),
 * how much room is left (RestLength = Length − RecvLength), and the expected size of the current
 * packet (PacketLength, 0 when unknown). Callers move RecvLength forward after each receive.
 * IsDone judges completion from these counters, and ExtractPacketBuffer cuts a finished packet off
 * the front into a new RecvPacket and shifts the rest down.
 */
using System;
using System.Net;	
using System.Net.Sockets;	

namespace NetworkLib
{
    //패킷 수신용 클래스
    public class RecvPacket : IDisposable
    {
        //#region Data Member
        object m_ClientSock;
        public EndPoint m_RemoteEP; // 수신시 상대정보

        private byte[] m_btBuffer; // 수신버퍼
        private int m_nLength; // 전체 수신버퍼 길이

        private int m_nPacketLength; // 현재 수신중인 패킷 대상 길이 - 패킷 별 유효패킷길이임
        private int m_nRecvLength;

        private int m_nParam; // 기타 정보 저장용
        //#endregion

        //#region Constructor/Destructor
		public RecvPacket ( object client )
		{
			m_ClientSock = client;
			// Default capacity of 1600 bytes.
			m_nLength = 1600;
			m_btBuffer = new byte[m_nLength];
		}

		public RecvPacket ( object client, int nLength )
		{
			m_ClientSock = client;
			m_nLength = nLength;
			m_btBuffer = new byte[m_nLength];
		}

		public RecvPacket ( object client, int nLength, EndPoint RemoteEP ) : this ( client, nLength )
		{
			m_RemoteEP = RemoteEP;
		}

		~RecvPacket ()
		{
			m_ClientSock = null;
			m_RemoteEP = null;
			m_btBuffer = null;
		}
		//#endregion
		
		//#region Method
		public void Dispose ()
		{
			m_ClientSock = null;
			m_RemoteEP = null;
			m_btBuffer = null;
			GC.SuppressFinalize(this);
		}

		public bool IsDone () // 패킷 수신 완료 여부
		{
			// With PacketLength 100, any RecvLength of 100 or more counts as done; with
			// PacketLength 0 it is done only when the buffer is full; a negative PacketLength is
			// never done.
			if ( m_nPacketLength > 0 )
			{
				if ( m_nPacketLength <= m_nRecvLength )
				{
					return true;
				}
			}
			else if ( m_nPacketLength == 0 && this.RestLength == 0 )
			{
				return true;
			}
			return false;
		}
		
		public RecvPacket ExtractPacketBuffer(int nLength)
        {
            // Returns null without a client object or when fewer than nLength bytes have arrived.
            // Example: RecvLength 150, nLength 100 gives a 100-byte packet, the last 50 bytes
            // moved to offset 0, RecvLength 50, and PacketLength reset to 0.
            if (this.ClientSock == null)
            {
                return null;
            }
            if (m_nRecvLength < nLength)
            {
				return null;
			}
            RecvPacket pPacket = new RecvPacket(this.ClientSock, nLength);
            
            System.Buffer.BlockCopy(this.Buffer, 0, pPacket.Buffer, 0, nLength);
            pPacket.RecvLength = nLength;

            if (m_nRecvLength > nLength)
            {
                // Buffer.BlockCopy handles overlapping source and destination in the same array.
                System.Buffer.BlockCopy(m_btBuffer, nLength, m_btBuffer, 0, m_nRecvLength - nLength);
            }
            m_nRecvLength -= nLength;
            m_nPacketLength = 0; // 패킷 정보 초기화

            return pPacket;
        }
        //#endregion

        //#region Property
        public object ClientSock
		{
			get
			{
                return m_ClientSock;
			}
		}
		
		public EndPoint RemoteEP
		{
			get
			{
                return m_RemoteEP;
			}
		}

        public byte[] Buffer
        {
            get { return m_btBuffer; }
            set
            {
                // A new array is treated as empty: capacity follows its size and the received
                // count resets to 0.
                m_nLength = (value != null) ? value.Length : 0;
                m_nRecvLength = 0;
                m_btBuffer = value;
            }
        }
		
		public int Length
		{
            get { return m_nLength; }
            set
            {
                // Received bytes are kept in every case. With Length 1600 and RecvLength 200: 3000
                // grows the buffer, 500 shrinks it, and 100 is ignored because it would cut
                // received data.
                if (m_nLength < value)
                {
                    byte[] btNewBuffer = new byte[value];
                    System.Buffer.BlockCopy(m_btBuffer, 0, btNewBuffer, 0, m_nRecvLength);
                    m_nLength = value;
                    m_btBuffer = null;
                    m_btBuffer = btNewBuffer;
                }
                else if ( m_nRecvLength < value )
                {
                    byte[] btNewBuffer = new byte[value];
                    System.Buffer.BlockCopy(m_btBuffer, 0, btNewBuffer, 0, m_nRecvLength);
                    m_nLength = value;
                    m_btBuffer = null;
                    m_btBuffer = btNewBuffer;
                }
            }
		}
		
		public int PacketLength
		{
			get
			{
				return m_nPacketLength;
			}
			set
			{
				m_nPacketLength = value;
			}
		}
		
		public int RecvLength
		{
			get
			{
				return m_nRecvLength;
			}
			set
			{
				m_nRecvLength = value;
			}
		}
		
		public int RestLength
		{
			get
			{
				return m_nLength - m_nRecvLength;
			}
		}
		
		public int Param
		{
			get
			{
                return m_nParam;
			}
			set
			{
				m_nParam = value;
			}
		}
        //#endregion
    }
}
