/*
 * Client session to a media server over a framed TCP protocol. Each packet starts with a fixed
 * header carrying the delimiter T, S, M, NUL, a body type, a command and a body size. Connect
 * opens the socket, OnConnected sends a login built from the SetLogInInfo values, and the login
 * response received in OnReceived marks the session connected and releases CheckLogInStatus.
 * IsDoneRecvPacket tells the base receiver when a whole packet has arrived, and OnReceived then
 * decodes it as a login reply, a media frame, or a marshalled request, event or media object, each
 * routed to its callback. Failed connects and drops retry through ReConnect every three seconds
 * until Dispose signals the exit event, and DisConnect sends a logout and waits up to five seconds
 * for its reply before closing.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using NetworkLib;
using CommonLib;
using CommonLib.IManager;
using CommonLib.Network;
using CommonLib.Control;
using MEDIA_CODEC_TYPE = CommonLib.CODEC_TYPE;

namespace DllMediaMan
{
    class MediaSession : BaseSession
    {
        /////////////////////////////////////////////////////////////////////////
        string m_strVersion = "1.60.00";
        /// <summary>
        /// ID and password are copied into the login packet by OnConnected and stay empty until
        /// SetLogInInfo is called.
        /// </summary>
        string m_strID = "";
        string m_strPassword = "";
        /// <summary>
        /// Session state: INIT after DisConnect, CONNECTING during Connect and ReConnect, and
        /// CONNECTED only after a login response with R_OK. OnConnected and OnDisConnected read it
        /// to decide whether to reconnect.
        /// </summary>
        SESSION_STAT m_nSessionStatus;
        public SESSION_STAT nSessionStatus
        {
            get { return m_nSessionStatus; }
        }

        /////////////////////////////////////////////////////////////////////////
        ManualResetEvent m_hExitEvent = null;

        /// <summary>
        /// Reset by Connect and set by any login response, whatever its result code, so
        /// CheckLogInStatus can stop waiting early.
        /// </summary>
        ManualResetEvent m_hLogInEvent = null;
        /// <summary>
        /// Created inside DisConnect only when the socket is connected, and set by the logout
        /// response.
        /// </summary>
        ManualResetEvent m_hLogOutEvent = null;

        /////////////////////////////////////////////////////////////////////////
        DeleOnResponse D_OnResponse = null;
        DeleOnEvent D_OnEvent = null;
        DeleOnMedia D_OnMedia = null;

        /// <summary>
        /// Optional hooks installed by SetSessionEvent; when the disconnect hook is set,
        /// OnDisConnected leaves reconnecting to it.
        /// </summary>
        DeleOnConnected Fire_OnConnected = null;
        DeleOnDisConnected Fire_OnDisConnected = null;

        /////////////////////////////////////////////////////////////////////////
        public MediaSession(SESSION_TYPE nSessType, Guid mg_uuid, DeleOnResponse _OnResponse, DeleOnEvent _OnEvent, DeleOnMedia _OnMedia)
        {
            m_bThreadPool = false;

            // The session type is stored as ushort; Key and the login packet cast it back.
            m_nSessType = (ushort)nSessType;
            m_Uuid = mg_uuid;
            // Both events start unsignalled; the logout event is created later, on each
            // DisConnect.
            m_hExitEvent = new ManualResetEvent(false);

            m_hLogInEvent = new ManualResetEvent(false);

            D_OnResponse = _OnResponse;
            D_OnEvent = _OnEvent;
            D_OnMedia = _OnMedia;
        }

        ~MediaSession()
        {
        }

        public override void Dispose()
        {
            // Signalling the exit event first lets a ReConnect that is waiting on it return at
            // once instead of starting another connect.
            if (m_hExitEvent != null)
            {
                m_hExitEvent.Set();
            }
            
            // The exit event is still signalled, and not yet disposed, while the base cleanup
            // runs.
            base.Dispose();

            if (m_hLogInEvent != null)
            {
                m_hLogInEvent.Dispose();
            }

            m_hLogInEvent = null;

            if (m_hLogOutEvent != null)
            {
                m_hLogOutEvent.Dispose();
            }

            if (m_hExitEvent != null)
            {
                m_hExitEvent.Dispose();
            }
        }

        ////////////////////////////////////////////////////
        /// <summary>
        /// 청크서버의 메타데이터(XML) 길이 반환
        /// </summary>
        /// <param name="bXmlLength">길이</param>
        /// <returns>변경된 길이</returns>
        public static int GetXmlLength(byte[] bXmlLength)
        {
            // The length is read as little-endian. On a big-endian host the four bytes are
            // reversed in place before conversion, so the caller's array is changed. Example:
            // bytes 10 00 00 00 give 16.
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(bXmlLength);
            }
            return BitConverter.ToInt32(bXmlLength, 0);
        }

        public void SetLogInInfo(string strVersion, string strID, string strPassword)
        {
            // string.Copy stores separate string instances; a null argument throws.
            m_strVersion = string.Copy(strVersion);
            m_strID = string.Copy(strID);
            m_strPassword = string.Copy(strPassword);
        }

        public int Connect(string strAddress, UInt16 nPort,UInt16 nSSLPort)
        {
            LogLib.LogManager.OutputDebugString(LogLib.DBG_LOG_LEVEL.VERB, this, string.Format("[LOG] MediaSession.Connect() [IP:Port({0}:{1}), MgUUID({2})]", strAddress, nPort, m_Uuid));
            // An empty or all-zero address is rejected before any state changes.
            if(strAddress.Length == 0 || strAddress == "0.0.0.0") {
                LogLib.LogManager.OutputDebugString(LogLib.DBG_LOG_LEVEL.VERB, this, string.Format("[ERR] MediaSession.Connect() [IP:Port({0}:{1}), MgUUID({2})] : Invalid IP Address", strAddress, nPort, m_Uuid));
                return (int)VIDEO_ERR_CODE.ERR_INVALID_IP_ADDRESS;
            }

            // Status must be CONNECTING before the socket opens, so a failed OnConnected retries
            // and CheckLogInStatus waits for the login reply.
            m_nSessionStatus = SESSION_STAT.STAT_CONNECTING;

            // Clears the signal from an earlier login so CheckLogInStatus waits for this attempt's
            // reply.
            m_hLogInEvent.Reset();
            
            // Returns the base connect result as is; the login itself is sent later from
            // OnConnected.
            return base.Connect(strAddress, (int)nPort, (int)nSSLPort, null);
        }

        public void DisConnect()
        {
            LogLib.LogManager.OutputDebugString(LogLib.DBG_LOG_LEVEL.VERB, this, string.Format("[LOG] MediaSession.DisConnect() [IP:Port({0}:{1}), MgUUID({2})]", strAddress, nPort, m_Uuid));
            // Status goes to INIT first so that a failed OnConnected afterwards does not start a
            // retry.
            m_nSessionStatus = SESSION_STAT.STAT_INIT;

            if (IsConnected)
            {
                // A fresh logout event for each call; OnReceived sets it when the logout response
                // arrives.
                m_hLogOutEvent = new ManualResetEvent(false);

                Req_LogOutMedia();

                if (m_hLogOutEvent != null)
                {
                    // Waits at most five seconds for the logout response, then closes whether or
                    // not it came.
                    m_hLogOutEvent.WaitOne(5000);
                }
            }

            base.Close();
        }

        public int ReConnect()
        {
            try
            {
                LogLib.LogManager.OutputDebugString(LogLib.DBG_LOG_LEVEL.VERB, this, string.Format("[LOG] MediaSession.Reconnct[IP({0}:{1}), ProtocolType({2}), MgUUID({3})]", m_strAddress, GetConnectPort(), m_nPtclType, m_Uuid));

                // Pauses three seconds between attempts; if Dispose signals the exit event during
                // the wait, it returns 0xFFFF without connecting.
                if (m_hExitEvent.WaitOne(3000, false))
                {
                    return 0xFFFF;
                }
                m_nSessionStatus = SESSION_STAT.STAT_CONNECTING;
                // Reuses the address and ports the base class kept from the previous connect.
                return base.Connect(strAddress, nPort, nSSLPort, null);
            }
            catch (Exception ex)
            {
                LogLib.LogManager.OutputDebugString(LogLib.DBG_LOG_LEVEL.VERB, this, string.Format("[EXCEPTION] MediaSession.Reconnct[IP({0}:{1}), ProtocolType({2}), MgUUID({3})] : {4}", m_strAddress, GetConnectPort(), m_nPtclType, m_Uuid, ex.Message));
            }
            
            // 0xFFFF is also the result when an exception is caught and logged.
            return 0xFFFF;
        }

        /// <summary>
        /// Framing check for the base receiver: it returns true only once a full header plus body
        /// is in and records the packet length; false means keep reading.
        /// </summary>
        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            // Fewer bytes than one header cannot be decoded yet.
            if (packet.RecvLength < nHeaderSize)
            {
                return false;
            }

            try
            {
                CS_HEADER_PACKET header = CS_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);

                // A header that does not start with T, S, M, NUL means the stream is out of step,
                // so the connection is closed.
                if (header.delimeter[0] != 'T' || header.delimeter[1] != 'S' || header.delimeter[2] != 'M' || header.delimeter[3] != '\0')
                {
                    LogLib.LogManager.OutputDebugString(LogLib.DBG_LOG_LEVEL.VERB, this, string.Format("[LOG] MediaSession.IsDoneRecvPacket() [IP:Port({0}:{1}), MgUUID({2})] : Close by Error delimeter", strAddress, nPort, m_Uuid));
                    base.Close();

                    return false;
                }

                // When the body is incomplete, the expected length is raised to header plus body
                // if it is smaller, so reading goes on until the whole packet is in. Example: with
                // an H-byte header and nBodySize 1000, H + 1000 bytes are required.
                if (packet.RecvLength < nHeaderSize + header.nBodySize)
                {
                    if (packet.Length < nHeaderSize + header.nBodySize)
                    {
                        packet.Length = nHeaderSize + header.nBodySize;
                    }

                    return false;
                }

                // PacketLength is header plus body size, not the count of bytes received.
                packet.PacketLength = nHeaderSize + header.nBodySize;
                return true;
            }
            catch (Exception ex)
            {
                // Any decode error is treated as an incomplete packet.
                Trace.WriteLine("[EXCEPTION] MediaSession.IsDoneRecvPacket " + ex.Message);
                return false;
            }
        }

        public override void OnConnected(int nErrCode, object state)
        {
            LogLib.LogManager.OutputDebugString(LogLib.DBG_LOG_LEVEL.VERB, this, string.Format("[LOG] MediaSession.OnConnected() [IP:Port({0}:{1}), MgUUID({2}), ErrorCode({3})]", strAddress, nPort, m_Uuid, nErrCode));

            // On failure it retries only while the status is not INIT, so a DisConnect stops the
            // retry loop.
            if (nErrCode != 0)
            {
                if (m_nSessionStatus != SESSION_STAT.STAT_INIT)
                {
                    ReConnect();
                }
            }
            else
            {
                // On success the login packet is built from the stored version, credentials,
                // session type and parent session ID, and sent at once.
                CS_LOGIN_PACKET packet = new CS_LOGIN_PACKET();

                packet.strProtocolVersion = m_strVersion;
                packet.strID = m_strID;
                packet.strPassword = m_strPassword;
                packet.nSessType = (STREAM_TYPE)m_nSessType;
                packet.nParentSessID = m_nParentSessID;

                Req_LoginMedia(packet);
            }

            // The hook runs after the retry or login send, for both success and failure.
            if (Fire_OnConnected != null)
            {
                Fire_OnConnected(nErrCode, this);
            }
        }

		public override void OnDisConnected()
        {
			// With a disconnect hook installed, reconnecting is left to the hook and this method
			// returns.
			if(Fire_OnDisConnected != null) {
				Fire_OnDisConnected(this);
				return;
			}

			// Without a hook, it reconnects unless the status equals zero.
			if(m_nSessionStatus != 0) {
				ReConnect();
			}
        }

		/// <summary>
		/// Blocks up to five seconds while a connect is in progress, then returns true only if the
		/// login response carried R_OK.
		/// </summary>
		public bool CheckLogInStatus()
		{
			SESSION_STAT stat = m_nSessionStatus;

			if (stat == SESSION_STAT.STAT_CONNECTING)
			{
				// WaitOne returns early when any login response arrives, including a failed one.
				m_hLogInEvent.WaitOne(5000);
			}

			if (m_nSessionStatus != SESSION_STAT.STAT_CONNECTED)
			{
				return false;
			}

			return true;
		}

        public override void OnReceived(RecvPacket packet)
        {
            try
            {
                // The buffer starts with the fixed header; the body type in it selects one of
                // three decoding paths.
                byte[] buffer = packet.Buffer;

                int nHeaderSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

                // The header bytes are copied into unmanaged memory, marshalled back as a
                // structure, and the memory is freed.
                IntPtr ptr = Marshal.AllocHGlobal(nHeaderSize);
                Marshal.Copy(buffer, 0, ptr, nHeaderSize);
                CS_HEADER_PACKET header = (CS_HEADER_PACKET)Marshal.PtrToStructure(ptr, typeof(CS_HEADER_PACKET));
                Marshal.FreeHGlobal(ptr);

                if (header.nBodyType == CS_PACKET_TYPE.LOGIN_MEDIA)
                {
                    if (header.nCommand == (int)LOGIN_MEDIA.RESPONSE_LOGIN)
                    {
                        int nBodySize = Marshal.SizeOf(typeof(CS_LOGIN_PACKET));
                        // A login response whose body size differs from the login structure is
                        // dropped without signalling the login event.
                        if (nBodySize != header.nBodySize)
                        {
                            return;
                        }

                        // The login body is read the same way, starting right after the header.
                        IntPtr loginPtr = Marshal.AllocHGlobal(nBodySize);
                        Marshal.Copy(buffer, nHeaderSize, loginPtr, nBodySize);
                        CS_LOGIN_PACKET loginPacket = (CS_LOGIN_PACKET)Marshal.PtrToStructure(loginPtr, typeof(CS_LOGIN_PACKET));
                        Marshal.FreeHGlobal(loginPtr);

                        LogInMedia logInMedia = new LogInMedia();
                        logInMedia.Uuid = m_Uuid;
                        logInMedia.m_strID = loginPacket.strID;
                        logInMedia.m_strPassword = loginPacket.strPassword;
                        logInMedia.m_nSessType = loginPacket.nSessType;
                        logInMedia.m_nParentSessID = loginPacket.nParentSessID;
                                                              
                        RequestObj reqObj = new RequestObj(REQ_TYPE.MEDIA);
                        reqObj.m_nSeqID = header.nSeqID;
                        reqObj.m_nSessID = m_nSessID;
                        reqObj.m_nResCode = (RES_CODE)header.nResCode;
                        reqObj.m_lstData.Add(logInMedia);

                        // Only R_OK marks the session connected; any other result still releases
                        // CheckLogInStatus, which then returns false.
                        if (reqObj.m_nResCode == RES_CODE.R_OK)
                        {
                            m_nSessionStatus = SESSION_STAT.STAT_CONNECTED;
                        }
                        if (m_hLogInEvent != null)
                        {
                            m_hLogInEvent.Set();
                        }

                        return;
                    }
                    else if (header.nCommand == (int)LOGIN_MEDIA.RESPONSE_LOGOUT)
                    {
                        // Releases the five-second wait in DisConnect.
                        if (m_hLogOutEvent != null)
                        {
                            m_hLogOutEvent.Set();
                        }
                    }
                }
                else if (header.nBodyType == CS_PACKET_TYPE.MEDIA)
                {
                    // A media body begins with an extended media header; the payload follows it,
                    // with an optional length-prefixed XML block in front.
                    int nMediaHeaderSize = Marshal.SizeOf(typeof(CS_MEDIA_HEADER_PACKET_EX));

                    IntPtr mediaPtr = Marshal.AllocHGlobal(nMediaHeaderSize);
                    Marshal.Copy(buffer, nHeaderSize, mediaPtr, nMediaHeaderSize);
                    CS_MEDIA_HEADER_PACKET_EX mediaHeader = (CS_MEDIA_HEADER_PACKET_EX)Marshal.PtrToStructure(mediaPtr, typeof(CS_MEDIA_HEADER_PACKET_EX));
                    Marshal.FreeHGlobal(mediaPtr);


                    if (mediaHeader.nMediaType == MEDIA_TYPE.VIDEO && mediaHeader.nWidth * mediaHeader.nHeight > 15000000)         // 6000 x 2500 = 15,000,000
                    {
                        Trace.WriteLine("[EXCEPTION] MediaSession.OnReceived : Wrong Video Frame Width: " + mediaHeader.nWidth + " / Wrong Video Frame Height: " + mediaHeader.nHeight);
                        return;
                    }

                    // Bodies at or above the record frame buffer size are dropped before any
                    // payload is copied.
                    if (header.nBodySize >= (int)CS_SIZE_MAX.RECORD_FRAME_BUF_SIZE)
                    {
                        Trace.WriteLine("[EXCEPTION] MediaSession.OnReceived : too big Frame size: " + header.nBodySize);
                        return;
                    }

                    MediaObj mediaObj = new MediaObj();
                    BaseFrame baseFrame = null;

                    // The session ID comes from the packet header, not from this session.
                    mediaObj.m_nSessID = header.nSessID;

                    mediaObj.m_nMediaID = mediaHeader.nMediaID;
                    mediaObj.m_nMediaControlID = mediaHeader.nMediaCtrlSeqID;
                    mediaObj.m_Uuid = mediaHeader.uuid;
                    mediaObj.m_nStreamType = mediaHeader.nStreamType;
                    mediaObj.m_nViewMode = mediaHeader.nViewMode;
                    
                    // The media type picks the frame class. VIDEO and AUDIO carry their own
                    // fields, the JPG and file types use a VideoFrame tagged with that type, and
                    // EVENT, TEXT and POSLOG use a MetaFrame. Other types leave baseFrame null.
                    if (mediaHeader.nMediaType == MEDIA_TYPE.VIDEO)
                    {
                        baseFrame = new VideoFrame();
                        baseFrame.m_nSequence = mediaHeader.nSequence;
                        baseFrame.m_tRecTime = mediaHeader.tRecTime;
                        baseFrame.m_nTimeStamp = mediaHeader.nTimeStamp;
                        baseFrame.m_nCodecType = (MEDIA_CODEC_TYPE)mediaHeader.nCodecType;
                        ((VideoFrame)baseFrame).m_nFrameType = (FRAME_TYPE)mediaHeader.nFrameType;
                        ((VideoFrame)baseFrame).m_nIGroupCount = mediaHeader.nIGroupCount;
                        ((VideoFrame)baseFrame).m_nPGroupCount = mediaHeader.nPGroupCount;
                        ((VideoFrame)baseFrame).m_nFrameRate = mediaHeader.nFrameRate;
                        ((VideoFrame)baseFrame).m_nWidth = mediaHeader.nWidth;
                        ((VideoFrame)baseFrame).m_nHeight = mediaHeader.nHeight;
                        ((VideoFrame)baseFrame).m_bATCEnable = (mediaHeader.nATCEnable == 1) ? true : false;
                    }
                    else if (mediaHeader.nMediaType == MEDIA_TYPE.AUDIO)
                    { 
                        baseFrame = new AudioFrame();
                        baseFrame.m_nSequence = mediaHeader.nSequence;
                        baseFrame.m_tRecTime = mediaHeader.tRecTime;
                        baseFrame.m_nTimeStamp = mediaHeader.nTimeStamp;
                        baseFrame.m_nCodecType = (MEDIA_CODEC_TYPE)mediaHeader.nCodecType;
                        ((AudioFrame)baseFrame).m_nChannel = (int)mediaHeader.nChannel;
                        ((AudioFrame)baseFrame).m_nSampling = mediaHeader.nSampling;
                        ((AudioFrame)baseFrame).m_nBits = mediaHeader.nBits;
                    }
                    else if (mediaHeader.nMediaType == MEDIA_TYPE.JPG_IMAGE)
                    {
                        baseFrame = new VideoFrame(MEDIA_TYPE.JPG_IMAGE);
                        baseFrame.m_nSequence = mediaHeader.nSequence;
                        baseFrame.m_tRecTime = mediaHeader.tRecTime;
                        baseFrame.m_nTimeStamp = mediaHeader.nTimeStamp;
                        baseFrame.m_nCodecType = (MEDIA_CODEC_TYPE)mediaHeader.nCodecType;
                    }
                    else if (mediaHeader.nMediaType == MEDIA_TYPE.FILE_TMNAIL)
                    {
                        baseFrame = new VideoFrame(MEDIA_TYPE.FILE_TMNAIL);
                        baseFrame.m_nSequence = mediaHeader.nSequence;
                        baseFrame.m_tRecTime = mediaHeader.tRecTime;
                        baseFrame.m_nTimeStamp = mediaHeader.nTimeStamp;
                        baseFrame.m_nCodecType = (MEDIA_CODEC_TYPE)mediaHeader.nCodecType;
                    }
                    else if (mediaHeader.nMediaType == MEDIA_TYPE.FILE_ZVIDEO)
                    {
                        baseFrame = new VideoFrame(MEDIA_TYPE.FILE_ZVIDEO);
                        baseFrame.m_nSequence = mediaHeader.nSequence;
                        baseFrame.m_tRecTime = mediaHeader.tRecTime;
                        baseFrame.m_nTimeStamp = mediaHeader.nTimeStamp;
                        baseFrame.m_nCodecType = (MEDIA_CODEC_TYPE)mediaHeader.nCodecType;
                    }
                    else if (mediaHeader.nMediaType == MEDIA_TYPE.FILE_ZAUDIO)
                    {
                        baseFrame = new VideoFrame(MEDIA_TYPE.FILE_ZAUDIO);
                        baseFrame.m_nSequence = mediaHeader.nSequence;
                        baseFrame.m_tRecTime = mediaHeader.tRecTime;
                        baseFrame.m_nTimeStamp = mediaHeader.nTimeStamp;
                        baseFrame.m_nCodecType = (MEDIA_CODEC_TYPE)mediaHeader.nCodecType;
                    }
                    else if (mediaHeader.nMediaType == MEDIA_TYPE.EVENT || mediaHeader.nMediaType == MEDIA_TYPE.TEXT || mediaHeader.nMediaType == MEDIA_TYPE.POSLOG)
                    {
                        baseFrame = new MetaFrame(mediaHeader.nMediaType);
                        baseFrame.m_nSequence = mediaHeader.nSequence;
                        baseFrame.m_tRecTime = mediaHeader.tRecTime;
                        baseFrame.m_nTimeStamp = mediaHeader.nTimeStamp;
                        baseFrame.m_nCodecType = (MEDIA_CODEC_TYPE)mediaHeader.nCodecType;
                    }

                    
                    // Without XML, everything in the body after the media header is frame payload.
                    // Example: nBodySize 1000 with a 100-byte media header gives a 900-byte frame.
                    if (mediaHeader.nXmlExtPktLen == 0)
                    {
                        if (baseFrame != null && header.nBodySize - nMediaHeaderSize > 0)
                        {
                            baseFrame.m_btFrame = new byte[header.nBodySize - nMediaHeaderSize];
                            Buffer.BlockCopy(buffer, nHeaderSize + nMediaHeaderSize, baseFrame.m_btFrame, 0, baseFrame.nLength);
                        }

                    }
                    else
                    {
                        ///////////////////////////////////////////////////////////////////////////////////
                        // META DATA
                        ///////////////////////////////////////////////////////////////////////////////////
                        byte[] btXmlLenth = new byte[4];
                        // The first four bytes after the media header hold the XML length, which
                        // GetXmlLength decodes as little-endian.
                        Buffer.BlockCopy(buffer, nHeaderSize + nMediaHeaderSize, btXmlLenth, 0, 4);
                        int nXmlLength = GetXmlLength(btXmlLenth);
                        // Rejects a negative length, or one that would run past the body once the
                        // 4-byte prefix is taken into account.
                        if (nXmlLength < 0 || nXmlLength > header.nBodySize - nMediaHeaderSize - btXmlLenth.Length)
                        {
                            Trace.WriteLine("[EXCEPTION] MediaSession.OnReceived : Wrong Xml Length: " + nXmlLength);
                            return;
                        }
                        byte[] btXmlData = new byte[nXmlLength];
                        Buffer.BlockCopy(buffer, nHeaderSize + nMediaHeaderSize + btXmlLenth.Length, btXmlData, 0, nXmlLength);

                        String metadata = Encoding.ASCII.GetString(btXmlData);

                        {
                            if (mediaObj.m_MetaInfo == null)
                            {
                                mediaObj.m_MetaInfo = new MetaInfo();
                            }

                            if (mediaObj.m_MetaInfo.m_btMetaData == null)
                            {
                                mediaObj.m_MetaInfo.m_btMetaData = new byte[btXmlData.Length];
                            }

                            mediaObj.m_MetaInfo.m_btMetaData = btXmlData;

                            // The frame payload is what is left of the body after the media
                            // header, the length prefix and the XML; the header size cancels out.
                            // Example: body 1000, media header 100 and XML 200 leave 696 bytes.
                            if (baseFrame != null && nHeaderSize + header.nBodySize - (nHeaderSize + nMediaHeaderSize + btXmlLenth.Length + btXmlData.Length) > 0)
                            {
                                baseFrame.m_btFrame = new byte[(nHeaderSize + header.nBodySize - (nHeaderSize + nMediaHeaderSize + btXmlLenth.Length + btXmlData.Length))];
                                Buffer.BlockCopy(buffer, nHeaderSize + nMediaHeaderSize + btXmlLenth.Length + btXmlData.Length, baseFrame.m_btFrame, 0, baseFrame.m_btFrame.Length);
                            }
                        }
                    }

                    mediaObj.m_lstFrame.Add(baseFrame);

                    if (D_OnMedia != null)
                        D_OnMedia(mediaObj);
                }
                else
                {
                    // Other body types are unmarshalled into a RequestObj, EventObj or MediaObj by
                    // the shared header helper; a null result is ignored.
                    object result = CS_HEADER_PACKET.UnMarshal_BytesToObject(packet.Buffer);
                    if (result == null) return;

                    if (result.GetType() == typeof(RequestObj))
                    {
                        RequestObj reqObj = (RequestObj)result;

                        // A MEDIA request updates the session ID. Unless it is a live-worker
                        // login, it also records the parent session ID and is not forwarded.
                        if (reqObj.m_nCommand == REQ_TYPE.MEDIA)
                        {
                            LogInMedia logInMedia = (LogInMedia)reqObj.m_lstData[0];

                            m_nSessID = reqObj.m_nSessID;

                            if (logInMedia.m_nSessType != STREAM_TYPE.LIVE_WORKER_TYPE)
                            {
                                m_nParentSessID = logInMedia.m_nParentSessID;
                                return;
                            }
                        }

                        if (result != null)
                        {
                            // Live-worker MEDIA requests and all other requests reach the response
                            // callback.
                            D_OnResponse((RequestObj)result);
                        }
                    }
                    else if (result.GetType() == typeof(EventObj))
                    {
                        EventObj eventObj = (EventObj)result;
                        if (D_OnEvent != null)
                        {
                            D_OnEvent(eventObj);
                        }
                    }
                    else if (result.GetType() == typeof(MediaObj))
                    {
                        MediaObj mediaObj = (MediaObj)result;
                        // Marshalled media objects are stamped with the parent session ID before
                        // delivery.
                        mediaObj.m_nSessID = m_nParentSessID;
                        if (D_OnMedia != null)
                            D_OnMedia(mediaObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaSession.OnReceived : " + ex.Message + " \n " + "Err Loacate: " + ex.StackTrace);
            }
        }

        public override void OnSent(SendPacket packet)
        {
            // Each packet is disposed once the base reports it sent.
            packet.Dispose();
        }

        public override void OnBlockSendBuffer()
        {
        }

        public void SetSessionEvent(DeleOnConnected _OnConnected, DeleOnDisConnected _OnDisConnected)
        {
            Fire_OnConnected = _OnConnected;
            Fire_OnDisConnected = _OnDisConnected;
        }

        //////////////////////////////////////////////////////////////////////////
        //////////////////////////////////////////////////////////////////////////
        public int Request(RequestObj ReqObj)
        {
            // Fails fast when not connected. Otherwise it stamps the current session ID on
            // non-MEDIA requests, marshals the object and queues an asynchronous send, so R_OK
            // means queued, not delivered.
            if (!IsConnected)
            {
                return (int)RES_CODE.R_FAIL_MSG_SEND;
            }
            byte[] send = null;
            SendPacket packet = null;

            try
            {
                if (ReqObj.m_nCommand != REQ_TYPE.MEDIA)
                {
                    ReqObj.m_nSessID = m_nSessID;
                }

                send = CS_HEADER_PACKET.Marshal_ObjectToBytes(ReqObj, typeof(RequestObj), m_nSessID);
                // A null marshalling result is reported as R_INVALID_PARAM.
                if (send == null) return (int)RES_CODE.R_INVALID_PARAM;

                packet = new SendPacket(Client, send);
                BeginSend(packet, true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaSession.RequestObj : " + ex.Message);
                return (int)RES_CODE.UNEXPECTED_ERROR;
            }

            ///////////////////////////////////////
            return (int)RES_CODE.R_OK;
        }

        /////////////////////////////////////////////////////////////////////////
        uint Req_LoginMedia(CS_LOGIN_PACKET packet)
        {
            // Frames the login packet by hand: a header with the delimiter, LOGIN_MEDIA body type,
            // sequence 1, REQUEST_LOGIN and the login structure's size, followed by the marshalled
            // structure.
            CS_HEADER_PACKET header = new CS_HEADER_PACKET();

            int nHeaderSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            try
            {
                header.delimeter = new byte[4];

                header.delimeter[0] = (int)'T';
                header.delimeter[1] = (int)'S';
                header.delimeter[2] = (int)'M';
                header.delimeter[3] = (int)'\0';

                header.nBodyType = CS_PACKET_TYPE.LOGIN_MEDIA;
                header.nSessID = m_nSessID;

                header.nSeqID = 1;

                header.nCommand = (int)LOGIN_MEDIA.REQUEST_LOGIN;
                header.nBodySize = Marshal.SizeOf(typeof(CS_LOGIN_PACKET));

                // Header and body sit back to back in one buffer, the layout IsDoneRecvPacket
                // checks on the receiving side.
                byte[] data = new byte[nHeaderSize + header.nBodySize];

                IntPtr ptr = Marshal.AllocHGlobal(nHeaderSize);
                Marshal.StructureToPtr(header, ptr, false);
                Marshal.Copy(ptr, data, 0, nHeaderSize);
                Marshal.FreeHGlobal(ptr);

                IntPtr ptr2 = Marshal.AllocHGlobal(header.nBodySize);
                // The login structure goes through its own unmanaged buffer and is copied in right
                // after the header bytes.
                Marshal.StructureToPtr(packet, ptr2, false);
                Marshal.Copy(ptr2, data, nHeaderSize, header.nBodySize);
                Marshal.FreeHGlobal(ptr2);

                SendPacket send = new SendPacket(Client, data);
                BeginSend(send, true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaSession.Req_LoginMedia : " + ex.Message);
                return (uint)RES_CODE.UNEXPECTED_ERROR;
            }

            ///////////////////////////////////////
            return (uint)RES_CODE.R_OK;
        }

        uint Req_LogOutMedia()
        {
            // Logout uses the same header with REQUEST_LOGOUT and an empty body, so the packet is
            // the header alone.
            CS_HEADER_PACKET header = new CS_HEADER_PACKET();

            int nHeaderSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            try
            {
                header.delimeter = new byte[4];

                header.delimeter[0] = (int)'T';
                header.delimeter[1] = (int)'S';
                header.delimeter[2] = (int)'M';
                header.delimeter[3] = (int)'\0';

                header.nBodyType = CS_PACKET_TYPE.LOGIN_MEDIA;
                header.nSessID = m_nSessID;

                header.nSeqID = 1;

                header.nCommand = (int)LOGIN_MEDIA.REQUEST_LOGOUT;
                header.nBodySize = 0;

                byte[] data = new byte[nHeaderSize + header.nBodySize];

                IntPtr ptr = Marshal.AllocHGlobal(nHeaderSize);
                Marshal.StructureToPtr(header, ptr, false);
                Marshal.Copy(ptr, data, 0, nHeaderSize);
                Marshal.FreeHGlobal(ptr);

                SendPacket send = new SendPacket(Client, data);
                BeginSend(send, true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaSession.Req_LoginMedia : " + ex.Message);
                return (uint)RES_CODE.UNEXPECTED_ERROR;
            }

            ///////////////////////////////////////
            return (uint)RES_CODE.R_OK;
        }

        public override string Key
        {
            // Key is the session type's enum name, an underscore, then the UUID string.
            get { return ((SESSION_TYPE)this.m_nSessType).ToString() + "_" + m_Uuid.ToString(); }
        }
    }
}
