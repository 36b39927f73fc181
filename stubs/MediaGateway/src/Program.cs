// Stands in for the media gateway (the VMG server, not in the tree) that 011 DllMediaMan's control
// and media sessions connect to. It speaks what 011 sends: TCP, the 'TSM' header (CS_HEADER_PACKET)
// with a JSON body on the control port, the CS_LOGIN_PACKET log-in and the media packets
// (CS_MEDIA_HEADER_PACKET_EX + frame) on the media port (control port + 1).
// Control LOGIN is checked against the gateway's id and password (as the SM holds them for it);
// MEDIA_OPEN for one of its cameras streams the frames of an H.264 clip (made by make-clip.sh) on
// the media session of that control session until MEDIA_CLOSE; a playback open serves the same
// clip from the asked time (or from the time a MEDIA_CONTROL moves it to). PTZ and talk are answered and recorded. Every request is written to
// the log (stdout, and --log FILE). GET_OBJECT MG_LNK_CAM (what MediaMan asks after the login and
// on a heartbeat) is answered with the gateway, its recorder (--recorder, as the SM holds it) and its
// cameras under it, connected and in use, with live video, playback and audio in (the talk it takes); a
// camera given by --ptz-camera is served as the others and reported PTZ (PTZ control: pan, tilt, zoom).
//
//   MediaGateway.exe --port P --id ID --password PW [--recorder UUID] --camera UUID [--camera UUID ...] [--ptz-camera UUID ...] [--clip FILE] [--log FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using CommonLib;
using CommonLib.Control;
using CommonLib.Json;
using CommonLib.Network;
using DllMediaMan;
using Newtonsoft.Json;

namespace MediaGateway
{
    static class Program
    {
        static void Main(string[] args)
        {
            Gateway gw = new Gateway();
            int port = 9000;
            string clip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "clip.h264");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--id": gw.ID = args[i + 1]; break;
                    case "--password": gw.Password = args[i + 1]; break;
                    case "--camera": gw.Cameras.Add(new Guid(args[i + 1])); break;
                    case "--ptz-camera": gw.Cameras.Add(new Guid(args[i + 1])); gw.PtzCameras.Add(new Guid(args[i + 1])); break;
                    case "--recorder": gw.Recorder = new Guid(args[i + 1]); break;
                    case "--clip": clip = args[i + 1]; break;
                    case "--log": gw.LogFile = args[i + 1]; break;
                }
            }
            gw.LoadClip(clip);
            gw.Start(port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>One connection (control or media) and what it logged in as.</summary>
    class Conn
    {
        public TcpClient Client;
        public NetworkStream Stream;
        public uint SessID;
        public uint ParentSessID;
        public STREAM_TYPE SessType;
        public bool LoggedIn;

        public void Send(CS_HEADER_PACKET header, byte[] body)
        {
            byte[] packet = CS_HEADER_PACKET.Binary_StructuresToBytes(header, body);
            lock (this)
            {
                Stream.Write(packet, 0, packet.Length);
            }
        }
    }

    class Gateway
    {
        public string ID = "";
        public string Password = "";
        public List<Guid> Cameras = new List<Guid>();
        public List<Guid> PtzCameras = new List<Guid>();
        public Guid Recorder = Guid.NewGuid();
        public string LogFile;

        // The clip's picture size and rate, as make-clip.sh makes it.
        const ushort WIDTH = 320, HEIGHT = 240, FPS = 10;

        readonly List<byte[]> m_lstFrame = new List<byte[]>();
        readonly List<Conn> m_lstConn = new List<Conn>();
        // Streams running, by the media id given in the open's answer: set to stop them.
        readonly Dictionary<uint, ManualResetEvent> m_dicStream = new Dictionary<uint, ManualResetEvent>();
        // the time a playback stream was moved to by MEDIA_CONTROL, until its thread takes it
        readonly Dictionary<uint, DateTime> m_dicSeek = new Dictionary<uint, DateTime>();
        int m_nNextSessID = 100;
        int m_nNextMediaID = 500;

        static readonly int HEAD = Marshal.SizeOf(typeof(CS_HEADER_PACKET));
        static readonly int MEDIA_HEAD = Marshal.SizeOf(typeof(CS_MEDIA_HEADER_PACKET_EX));

        public void Log(string line)
        {
            line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
            lock (this)
            {
                Console.WriteLine(line);
                if (LogFile != null) File.AppendAllText(LogFile, line + Environment.NewLine);
            }
        }

        /// <summary>Cuts the Annex-B clip into frames at its access-unit delimiters (NAL type 9).</summary>
        public void LoadClip(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            List<int> starts = new List<int>();
            for (int i = 0; i + 4 < data.Length; i++)
            {
                if (data[i] == 0 && data[i + 1] == 0 && data[i + 2] == 0 && data[i + 3] == 1 && (data[i + 4] & 0x1f) == 9)
                    starts.Add(i);
            }
            starts.Add(data.Length);
            for (int k = 0; k + 1 < starts.Count; k++)
            {
                byte[] frame = new byte[starts[k + 1] - starts[k]];
                Buffer.BlockCopy(data, starts[k], frame, 0, frame.Length);
                m_lstFrame.Add(frame);
            }
            Log(string.Format("clip {0}: {1} frames", path, m_lstFrame.Count));
        }

        static bool IsKeyFrame(byte[] frame)
        {
            for (int i = 0; i + 3 < frame.Length; i++)
            {
                if (frame[i] == 0 && frame[i + 1] == 0 && frame[i + 2] == 1 && (frame[i + 3] & 0x1f) == 5)
                    return true;
            }
            return false;
        }

        public void Start(int port)
        {
            Listen(port, ServeControl);
            Listen(port + 1, ServeMedia);
            Log(string.Format("listening: control {0}, media {1}; id '{2}', cameras {3}", port, port + 1, ID, string.Join(",", Cameras)));
        }

        void Listen(int port, Action<Conn> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Conn conn = new Conn { Client = client, Stream = client.GetStream() };
                    lock (m_lstConn) m_lstConn.Add(conn);
                    new Thread(() =>
                    {
                        try { serve(conn); }
                        catch (Exception ex) { Log("connection ended: " + ex.Message); }
                        lock (m_lstConn) m_lstConn.Remove(conn);
                        client.Close();
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        static bool ReadFull(NetworkStream s, byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int n = s.Read(buf, offset, count);
                if (n <= 0) return false;
                offset += n; count -= n;
            }
            return true;
        }

        /// <summary>Reads one packet: header, body and extra body.</summary>
        static bool ReadPacket(Conn conn, out CS_HEADER_PACKET header, out byte[] body, out byte[] ext)
        {
            header = default(CS_HEADER_PACKET); body = null; ext = null;
            byte[] head = new byte[HEAD];
            if (!ReadFull(conn.Stream, head, 0, HEAD)) return false;
            header = CS_HEADER_PACKET.Read_BytesToHeader(head);
            if (header.delimeter[0] != 'T' || header.delimeter[1] != 'S' || header.delimeter[2] != 'M' || header.delimeter[3] != 0)
                return false;
            body = new byte[header.nBodySize];
            ext = new byte[header.nExtBodySize];
            return ReadFull(conn.Stream, body, 0, body.Length) && ReadFull(conn.Stream, ext, 0, ext.Length);
        }

        static CS_HEADER_PACKET Answer(CS_HEADER_PACKET req, RES_CODE res, uint sessID, int bodySize)
        {
            CS_HEADER_PACKET header = req;
            header.delimeter = new byte[] { (byte)'T', (byte)'S', (byte)'M', 0 };
            header.nResCode = (ushort)res;
            header.nSessID = sessID;
            header.nBodySize = bodySize;
            header.nExtBodySize = 0;
            return header;
        }

        void Reply(Conn conn, CS_HEADER_PACKET req, RES_CODE res, List<BaseObj> data)
        {
            byte[] body = new byte[0];
            if (data != null)
            {
                body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data, Formatting.None,
                    new JsonSerializerSettings { ContractResolver = new JsonContractResolver(MessageType.NONE) }));
            }
            conn.Send(Answer(req, res, conn.SessID, body.Length), body);
        }

        // ---------------------------------------------------------------- control port

        void ServeControl(Conn conn)
        {
            CS_HEADER_PACKET header; byte[] body, ext;
            while (ReadPacket(conn, out header, out body, out ext))
            {
                REQ_TYPE cmd = (REQ_TYPE)header.nCommand;
                List<BaseObj> data = null;
                if (header.nBodyType == CS_PACKET_TYPE.REQQUEST_JSON && body.Length > 0)
                    data = JsonConvert.DeserializeObject<List<BaseObj>>(Encoding.UTF8.GetString(body), new JsonObjectConverter());
                BaseObj first = (data != null && data.Count > 0) ? data[0] : null;

                if (cmd == REQ_TYPE.LOGIN)
                {
                    LogInMedia login = first as LogInMedia;
                    if (login == null || login.m_strID != ID || login.m_strPassword != Password)
                    {
                        Log(string.Format("LOGIN refused id '{0}'", login != null ? login.m_strID : ""));
                        Reply(conn, header, RES_CODE.ERR_AUTHORITY, null);
                        continue;
                    }
                    conn.SessID = (uint)Interlocked.Increment(ref m_nNextSessID);
                    conn.SessType = login.m_nSessType;
                    conn.LoggedIn = true;
                    login.m_nSessID = conn.SessID;
                    Log(string.Format("LOGIN control id '{0}' client {1} session {2}", login.m_strID, login.m_nClientType, conn.SessID));
                    Reply(conn, header, RES_CODE.NOERR, data);
                    continue;
                }
                if (!conn.LoggedIn || header.nSessID != conn.SessID)
                {
                    Log(string.Format("{0} refused: not logged in", cmd));
                    Reply(conn, header, RES_CODE.ERR_AUTHORITY, null);
                    continue;
                }

                switch (cmd)
                {
                    case REQ_TYPE.HEART_BEAT:
                        Reply(conn, header, RES_CODE.NOERR, data);
                        break;

                    case REQ_TYPE.MEDIA_OPEN:
                    case REQ_TYPE.MEDIA_TALK:
                        {
                            MediaReq req = (MediaReq)first;
                            if (!Cameras.Contains(req.Uuid))
                            {
                                Log(string.Format("{0} camera {1}: no such camera", cmd, req.Uuid));
                                Reply(conn, header, RES_CODE.ERR_NO_OBJECT, data);
                                break;
                            }
                            req.m_nMediaID = (uint)Interlocked.Increment(ref m_nNextMediaID);
                            string from = (req.m_lstTime.Count > 0) ? " from " + req.m_lstTime[0].m_tStart.ToDateTime().ToString("yyyy-MM-dd HH:mm:ss") : "";
                            // the live and playback kinds by fixed names of theirs: the name Mono prints for a value with aliases moves as aliases are added
                            string stream = req.m_nStreamType == STREAM_TYPE.LIVE ? nameof(STREAM_TYPE.LIVE_STREAM) : req.m_nStreamType == STREAM_TYPE.PLAYBACK ? nameof(STREAM_TYPE.LOW_PLAYBACK_STREAM) : req.m_nStreamType.ToString();
                            Log(string.Format("{0} camera {1} stream {2} profile {3}{4}: media id {5}", cmd, req.Uuid, stream, req.m_nProfile, from, req.m_nMediaID));
                            Reply(conn, header, RES_CODE.NOERR, data);
                            if (cmd == REQ_TYPE.MEDIA_OPEN)
                                StartStream(conn, req);
                        }
                        break;

                    case REQ_TYPE.MEDIA_CLOSE:
                        {
                            MediaReq req = (MediaReq)first;
                            ManualResetEvent stop = null;
                            lock (m_dicStream)
                            {
                                if (m_dicStream.TryGetValue(req.m_nMediaID, out stop)) m_dicStream.Remove(req.m_nMediaID);
                            }
                            if (stop != null) stop.Set();
                            Log(string.Format("MEDIA_CLOSE camera {0} media id {1}{2}", req.Uuid, req.m_nMediaID, stop == null ? ": not open" : ""));
                            Reply(conn, header, stop == null ? RES_CODE.ERR_NO_OBJECT : RES_CODE.NOERR, data);
                        }
                        break;

                    case REQ_TYPE.MEDIA_CONTROL:
                        {
                            // a playback stream is moved to the time asked (a seek, or a play from it)
                            MediaCtrl ctrl = (MediaCtrl)first;
                            bool open;
                            lock (m_dicStream) open = m_dicStream.ContainsKey(ctrl.m_nMediaID);
                            if (open && ctrl.m_tStart.wYear != 0)
                                lock (m_dicSeek) m_dicSeek[ctrl.m_nMediaID] = ctrl.m_tStart.ToDateTime();
                            Log(string.Format("MEDIA_CONTROL camera {0} media id {1} control {2} from {3}{4}", ctrl.Uuid, ctrl.m_nMediaID, ctrl.m_nControl,
                                ctrl.m_tStart.ToDateTime().ToString("yyyy-MM-dd HH:mm:ss"), open ? "" : ": not open"));
                            Reply(conn, header, open ? RES_CODE.NOERR : RES_CODE.ERR_NO_OBJECT, data);
                        }
                        break;

                    case REQ_TYPE.MEDIA_PTZ:
                        {
                            PtzCtrl ptz = (PtzCtrl)first;
                            Log(string.Format("MEDIA_PTZ camera {0} command {1} action {2}", ptz.Uuid, ptz.m_nCommand, ptz.m_nAction));
                            Reply(conn, header, Cameras.Contains(ptz.Uuid) ? RES_CODE.NOERR : RES_CODE.ERR_NO_OBJECT, data);
                        }
                        break;

                    case REQ_TYPE.MEDIA_TALK_CONTROL:
                    case REQ_TYPE.MEDIA_TALK_DATA:
                    case REQ_TYPE.MEDIA_TALK_SEND:
                        {
                            MediaTalkCtrl talk = (MediaTalkCtrl)first;
                            List<string> cams = new List<string>();
                            foreach (MediaTalkCtrl.TalkEntry e in talk.m_lstEntry) cams.Add(e.m_Uuid.ToString());
                            Log(string.Format("{0} control {1} codec {2} cameras {3} audio {4} bytes", cmd, talk.m_nControl, talk.m_nCodec, string.Join(",", cams), ext.Length));
                            Reply(conn, header, RES_CODE.NOERR, data);
                        }
                        break;

                    case REQ_TYPE.GET_OBJECT:
                        if ((SUB_REQ_TYPE)header.nSubCommand == SUB_REQ_TYPE.MG_LNK_CAM && first != null)
                        {
                            List<BaseObj> linked = new List<BaseObj> { first, new CommonLib.Channels.Recorder(Recorder, first.Uuid, CommonLib.Channels.RECORDER_TYPE.NONE) };
                            foreach (Guid cam in Cameras)
                            {
                                CommonLib.Channels.Camera camera = new CommonLib.Channels.Camera(cam, Recorder);
                                camera.Status = ENTITY_STATUS.CONNECT | ENTITY_STATUS.STATUS_INUSE;
                                camera.Capability = ENTITY_CAPABILITY.CAP_LIVE_VIDEO | ENTITY_CAPABILITY.PLAYBACK | ENTITY_CAPABILITY.HAS_AUDIOIN;
                                if (PtzCameras.Contains(cam))
                                {
                                    camera.Capability |= ENTITY_CAPABILITY.PTZ_CONTROL;
                                    camera.m_nPtzCap = CommonLib.Channels.Entities.PTZ_CAP_TYPE.PAN | CommonLib.Channels.Entities.PTZ_CAP_TYPE.TILT | CommonLib.Channels.Entities.PTZ_CAP_TYPE.ZOOM;
                                }
                                linked.Add(camera);
                            }
                            Log(string.Format("GET_OBJECT MG_LNK_CAM: recorder {0}, {1} cameras", Recorder, Cameras.Count));
                            Reply(conn, header, RES_CODE.NOERR, linked);
                            break;
                        }
                        goto default;

                    default:
                        Log(string.Format("{0}/{1}: not served", cmd, (SUB_REQ_TYPE)header.nSubCommand));
                        Reply(conn, header, RES_CODE.ERR_DEVICE_NOT_SUPPORTED, null);
                        break;
                }
            }
            Log(string.Format("control session {0} closed", conn.SessID));
        }

        // ---------------------------------------------------------------- media port

        void ServeMedia(Conn conn)
        {
            CS_HEADER_PACKET header; byte[] body, ext;
            while (ReadPacket(conn, out header, out body, out ext))
            {
                if (header.nBodyType != CS_PACKET_TYPE.LOGIN_MEDIA) continue;

                if (header.nCommand == (ushort)LOGIN_MEDIA.REQUEST_LOGIN && body.Length == Marshal.SizeOf(typeof(CS_LOGIN_PACKET)))
                {
                    IntPtr ptr = Marshal.AllocHGlobal(body.Length);
                    Marshal.Copy(body, 0, ptr, body.Length);
                    CS_LOGIN_PACKET login = (CS_LOGIN_PACKET)Marshal.PtrToStructure(ptr, typeof(CS_LOGIN_PACKET));
                    Marshal.FreeHGlobal(ptr);

                    // A media session belongs to a control session that has logged in.
                    bool parent;
                    lock (m_lstConn) parent = m_lstConn.Exists(c => c.LoggedIn && c.SessID == login.nParentSessID && c.ParentSessID == 0);
                    if (!parent)
                    {
                        Log(string.Format("LOGIN media refused: no control session {0}", login.nParentSessID));
                        return;
                    }
                    conn.SessID = (uint)Interlocked.Increment(ref m_nNextSessID);
                    conn.ParentSessID = login.nParentSessID;
                    conn.SessType = login.nSessType;
                    conn.LoggedIn = true;
                    Log(string.Format("LOGIN media type {0} session {1} of control session {2}", (ushort)login.nSessType, conn.SessID, conn.ParentSessID));
                    CS_HEADER_PACKET answer = Answer(header, RES_CODE.NOERR, conn.SessID, body.Length);
                    answer.nCommand = (ushort)LOGIN_MEDIA.RESPONSE_LOGIN;
                    conn.Send(answer, body);
                }
                else if (header.nCommand == (ushort)LOGIN_MEDIA.REQUEST_LOGOUT)
                {
                    Log(string.Format("LOGOUT media session {0}", conn.SessID));
                    CS_HEADER_PACKET answer = Answer(header, RES_CODE.NOERR, conn.SessID, 0);
                    answer.nCommand = (ushort)LOGIN_MEDIA.RESPONSE_LOGOUT;
                    conn.Send(answer, null);
                    return;
                }
            }
        }

        /// <summary>
        /// Streams the clip, over and over, on the media session of the control session that asked
        /// (LIVE for a live open, PLAYBACK for a playback open), until the close or the session ends.
        /// Live frames carry the time now; playback frames the asked start time plus their place in the clip.
        /// </summary>
        void StartStream(Conn control, MediaReq req)
        {
            ManualResetEvent stop = new ManualResetEvent(false);
            lock (m_dicStream) m_dicStream[req.m_nMediaID] = stop;
            ushort sessType = (ushort)(req.m_nStreamType == STREAM_TYPE.LIVE ? 2 : req.m_nStreamType == STREAM_TYPE.PLAYBACK ? 4 : 16);
            bool playback = sessType != 2;
            DateTime start = (playback && req.m_lstTime.Count > 0) ? req.m_lstTime[0].m_tStart.ToDateTime() : DateTime.Now;

            new Thread(() =>
            {
                Conn media = null;
                lock (m_lstConn) media = m_lstConn.Find(c => c.LoggedIn && c.ParentSessID == control.SessID && (ushort)c.SessType == sessType);
                if (media == null)
                {
                    Log(string.Format("media id {0}: no media session of type {1} for control session {2}", req.m_nMediaID, sessType, control.SessID));
                    return;
                }
                uint seq = 0;
                int sent = 0;
                try
                {
                    while (!stop.WaitOne(1000 / FPS))
                    {
                        DateTime seek;
                        lock (m_dicSeek)
                            if (playback && m_dicSeek.TryGetValue(req.m_nMediaID, out seek)) { m_dicSeek.Remove(req.m_nMediaID); start = seek; seq = 0; }
                        byte[] frame = m_lstFrame[(int)(seq % m_lstFrame.Count)];
                        DateTime t = playback ? start.AddMilliseconds(seq * 1000.0 / FPS) : DateTime.Now;
                        CS_MEDIA_HEADER_PACKET_EX mh = new CS_MEDIA_HEADER_PACKET_EX();
                        mh.uuid = req.Uuid;
                        mh.nMediaID = req.m_nMediaID;
                        mh.nStreamType = req.m_nStreamType;
                        mh.nMediaType = MEDIA_TYPE.VIDEO;
                        mh.nCodecType = (uint)CODEC_TYPE.H264;
                        mh.nSequence = seq;
                        mh.tRecTime = new SYSTEM_TIME(t);
                        mh.nTimeStamp = (uint)(seq * 1000 / FPS);
                        mh.nFrameType = (uint)(IsKeyFrame(frame) ? FRAME_TYPE.I_FRAME : FRAME_TYPE.P_FRAME);
                        mh.nFrameRate = FPS;
                        mh.nWidth = WIDTH;
                        mh.nHeight = HEIGHT;

                        byte[] payload = new byte[MEDIA_HEAD + frame.Length];
                        IntPtr ptr = Marshal.AllocHGlobal(MEDIA_HEAD);
                        Marshal.StructureToPtr(mh, ptr, false);
                        Marshal.Copy(ptr, payload, 0, MEDIA_HEAD);
                        Marshal.FreeHGlobal(ptr);
                        Buffer.BlockCopy(frame, 0, payload, MEDIA_HEAD, frame.Length);

                        CS_HEADER_PACKET header = new CS_HEADER_PACKET();
                        header.delimeter = new byte[] { (byte)'T', (byte)'S', (byte)'M', 0 };
                        header.nBodyType = CS_PACKET_TYPE.MEDIA;
                        header.nSessID = media.SessID;
                        header.nBodySize = payload.Length;
                        media.Send(header, payload);
                        seq++;
                        sent++;
                    }
                }
                catch (Exception) { }
                Log(string.Format("media id {0}: stream ended after {1} frames", req.m_nMediaID, sent));
            }) { IsBackground = true }.Start();
        }
    }
}
