/*
 * Accepts incoming connections and, when the acceptor was set up for ControlSession, wraps each in
 * a ControlSession carrying the response and event callbacks given at construction, using the SSL
 * stream when the protocol is SERVER_SSL. Each new session gets random upper bits added to its ID
 * and its remote address and port recorded. It is then added to the base session list and started.
 * Any exception is traced, and a session already created is disposed.
 */
using System;
using System.Diagnostics;

using NetworkLib;
using CommonLib.IManager;

namespace DllVmdAgentMan
{
    unsafe class ControlAcceptor : BaseAcceptor
    {
        DeleOnResponse Fire_OnResponse;
        DeleOnEvent Fire_OnEvent;

        public ControlAcceptor(Type SessionType, PROTOCOL_TYPE nPtclType, int nPort, 
            DeleOnResponse _OnResponse,
            DeleOnEvent _OnEvent)
        {
            base.Init(SessionType, nPtclType, null, nPort);
            Fire_OnResponse = _OnResponse;
            Fire_OnEvent = _OnEvent;
        }

        /// <summary>
        /// Same as the first constructor, but also passes the certificate string and password to
        /// Init for SSL listening.
        /// </summary>
        public ControlAcceptor(Type SessionType, PROTOCOL_TYPE nPtclType, int nPort, 
            DeleOnResponse _OnResponse,
            string strSslCerti, string strSslCertiPassword,
            DeleOnEvent _OnEvent)
        {
            base.Init(SessionType, nPtclType, null, nPort, strSslCerti, strSslCertiPassword);
            Fire_OnResponse = _OnResponse;
            Fire_OnEvent = _OnEvent;
        }

        protected override void OnAccepted(AcceptInfo Info)
        {
            BaseSession pSession = null;
            try
            {
                // Only ControlSession is handled; for any other SessionType no session is created.
                if (base.SessionType == typeof(ControlSession))
                {
                    Random rand = new Random();

                    if (Info.m_nPtclType == PROTOCOL_TYPE.SERVER_SSL)
                    {
                        pSession = new ControlSession(Info.m_Client, Fire_OnResponse, Fire_OnEvent, Info.m_SslClient);
                    }
                    else
                    {
                        pSession = new ControlSession(Info.m_Client, Fire_OnResponse, Fire_OnEvent);
                    }
                    // rand.Next(0xffff) gives 0 to 65534, shifted into the upper 16 bits; for
                    // example 3 adds 0x30000, turning an ID of 5 into 0x30005.
                    pSession.nSessID += (uint)(rand.Next(0xffff) << 16);
                    pSession.strAddress = ((System.Net.IPEndPoint)Info.RemoteEndPoint).Address.ToString();
                    pSession.nPort = ((System.Net.IPEndPoint)Info.RemoteEndPoint).Port;
                    // Session List에 추가
                    base.AddSession(pSession);
                    // 추가처리
                    pSession.OnAccepted();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] VmgAcceptor.OnAccepted : " + e.Message);
                if (pSession != null)
                    pSession.Dispose();
            }
        }
    }
}
