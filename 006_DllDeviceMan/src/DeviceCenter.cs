using System;
using System.Collections.Generic;
using System.Threading;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;

namespace DllDeviceMan
{
    /// <summary>
    /// A device search in flight: the connection it was started on and the session it answers.
    /// </summary>
    class SearchToken
    {
        public uint m_nCnxID;
        public uint m_nSessID;
    }

    /// <summary>
    /// The system manager's end of the link into the device manager.
    /// </summary>
    class ISystemInputSink : IManInputSink
    {
        public ISystemInputSink(BaseMan baseMan)
        {
            m_nManType = MAN_TYPE.MAN_DEVICE;
            m_nDestManType = MAN_TYPE.MAN_SYSTEM;
            m_BaseMan = baseMan;
        }

        public override int Request(ref RequestObj ReqObj)
        {
            return m_BaseMan.Request(ref ReqObj);
        }
    }

    /// <summary>
    /// The device manager's sessions: one DeviceSession per connected video wall or decoder,
    /// found by Uuid or by object id (OID), with the units the device reported; the media
    /// sessions opened on them; the XNS requests waiting for the device; and the LAN search.
    /// </summary>
    class DeviceCenter : IDisposable
    {
        private readonly BaseMan m_DevMan;
        private readonly MediaCenter m_MedCen;
        private readonly List<DeviceSession> m_lstDevSess = new List<DeviceSession>();
        private readonly List<XnsReqData> m_lstXnsReq = new List<XnsReqData>();
        private AutoScanClient m_AutoScan;
        private uint m_nNextCnxID;
        private bool m_bCallbackEvent = true;

        public DeviceCenter(BaseMan DevMan)
        {
            m_DevMan = DevMan;
            m_MedCen = new MediaCenter(DevMan, this);
        }

        public void Dispose()
        {
            Release();
        }

        public void Release()
        {
            if (m_AutoScan != null)
            {
                m_AutoScan.Dispose();
                m_AutoScan = null;
            }
            m_MedCen.Release();
            DeleteAllDeviceSession();
            lock (m_lstXnsReq) { m_lstXnsReq.Clear(); }
        }

        /// <summary>
        /// 0 when the two 10-byte object ids are equal, otherwise the sign of the first differing
        /// byte.
        /// </summary>
        public static int CompareOID(byte[] OID1, byte[] OID2)
        {
            for (int i = 0; i < 10; i++)
            {
                if (OID1[i] != OID2[i])
                    return (OID1[i] < OID2[i]) ? -1 : 1;
            }
            return 0;
        }

        /// <summary>
        /// As CompareOID, leaving out bytes 1..6 (the MAC address): the same unit on another NIC.
        /// </summary>
        public static int CompareOIDWithoutMAC(byte[] OID1, byte[] OID2)
        {
            for (int i = 0; i < 10; i++)
            {
                if (i >= 1 && i <= 6)
                    continue;
                if (OID1[i] != OID2[i])
                    return (OID1[i] < OID2[i]) ? -1 : 1;
            }
            return 0;
        }

        public uint GetNextSeqID()
        {
            return CommUtil.GetNextSeqID();
        }

        /// <summary>
        /// Whether device events go up to the system; StopService turns them off.
        /// </summary>
        public void Req_CallbackEvent(bool bEnable, int nParam)
        {
            m_bCallbackEvent = bEnable;
        }

        /// <summary>
        /// Opens (or refreshes) a session for each video wall and decoder in the request, marks
        /// its units connected and answers the request.
        /// </summary>
        public int Req_DeviceConnect(RequestObj ReqObj)
        {
            foreach (BaseObj obj in ReqObj.m_lstData)
            {
                BaseComponent device = obj as BaseComponent;
                if (device == null || (obj.GetType() != typeof(VideoWall) && obj.GetType() != typeof(DecoderServer)))
                    continue;

                DeviceSession session = GetDeviceSession(device.Uuid);
                if (session == null)
                {
                    string strAddress = device.NetInfo.GetAddress(ADDRESS_TYPE.TCP) ?? "";
                    session = new DeviceSession(++m_nNextCnxID, m_MedCen, strAddress, device.NetInfo.GetPort(ADDRESS_TYPE.TCP));
                    session.Uuid = device.Uuid;
                    session.m_btOID = CommUtil.GetOIDFromBaseUnit(device);
                    lock (m_lstDevSess)
                    {
                        m_lstDevSess.Add(session);
                    }
                    Sort();
                }
                session.AddObject(device);
                session.nStatus = ENTITY_STATUS.CONNECT;
                RaiseEvent(EVENT_TYPE.DEVICE_CONNECT, device);
            }

            ReqObj.m_nResCode = RES_CODE.NOERR;
            return m_DevMan.OnResponse(ReqObj);
        }

        /// <summary>
        /// Closes the sessions of the video walls and decoders in the request and answers it.
        /// </summary>
        public int Req_DeviceDisConnect(RequestObj ReqObj)
        {
            foreach (BaseObj obj in ReqObj.m_lstData)
            {
                BaseUnit unit = obj as BaseUnit;
                if (unit == null)
                    continue;

                DeviceSession session = GetDeviceSession(unit.Uuid);
                if (session == null)
                    continue;

                session.nStatus = ENTITY_STATUS.DISCONNECT;
                lock (m_lstDevSess)
                {
                    m_lstDevSess.Remove(session);
                }
                session.Dispose();
                RaiseEvent(EVENT_TYPE.DEVICE_DISCONNECT, unit);
            }

            ReqObj.m_nResCode = RES_CODE.NOERR;
            return m_DevMan.OnResponse(ReqObj);
        }

        public DeviceSession GetDeviceSession(Guid Uuid)
        {
            lock (m_lstDevSess)
            {
                return m_lstDevSess.Find(s => s.Uuid == Uuid);
            }
        }

        public DeviceSession GetDeviceSession(byte[] btOID)
        {
            if (btOID == null)
                return null;
            lock (m_lstDevSess)
            {
                return m_lstDevSess.Find(s => s.m_btOID != null && CompareOID(s.m_btOID, btOID) == 0);
            }
        }

        /// <summary>A unit of any connected device, by its Uuid.</summary>
        public BaseUnit GetUnitWithUID(Guid Uuid)
        {
            lock (m_lstDevSess)
            {
                foreach (DeviceSession session in m_lstDevSess)
                {
                    BaseUnit unit = session.GetObject(Uuid);
                    if (unit != null)
                        return unit;
                }
            }
            return null;
        }

        /// <summary>Keeps the sessions ordered by Uuid after one has taken a new Uuid.</summary>
        public void Sort()
        {
            lock (m_lstDevSess)
            {
                m_lstDevSess.Sort((a, b) => a.Uuid.CompareTo(b.Uuid));
            }
        }

        public void DeleteAllDeviceSession()
        {
            lock (m_lstDevSess)
            {
                foreach (DeviceSession session in m_lstDevSess)
                    session.Dispose();
                m_lstDevSess.Clear();
            }
        }

        /// <summary>Queues an XNS request for the device; it waits there for the device's answer.</summary>
        public void PushXnsReqData(uint nXnsCmd, RequestObj ReqObj)
        {
            XnsReqData data = new XnsReqData();
            data.m_nXnsCmd = nXnsCmd;
            data.m_nSeqID = ReqObj.m_nSeqID;
            data.m_ReqObj = ReqObj;
            lock (m_lstXnsReq)
            {
                m_lstXnsReq.Add(data);
            }
        }

        /// <summary>
        /// Searches the LAN for decoders for the scan's wait time; what answers comes up as
        /// events.
        /// </summary>
        public void Req_DeviceAutoScan(RequestObj ReqObj)
        {
            DeviceIpScan scan = (ReqObj.m_lstData.Count > 0) ? ReqObj.m_lstData[0] as DeviceIpScan : null;
            if (m_AutoScan == null)
            {
                m_AutoScan = new AutoScanClient();
                m_AutoScan.OnEvent = m_DevMan.OnEvent;
            }
            m_AutoScan.Start(CHANNEL_TYPE.DEVICE_DECODER, (scan != null ? (int)scan.m_nScanWaitTime : 10) * 1000);
        }

        private void RaiseEvent(EVENT_TYPE nEvent, BaseObj unit)
        {
            if (!m_bCallbackEvent)
                return;
            EventObj EvtObj = new EventObj(nEvent);
            EvtObj.Uuid = unit.Uuid;
            EvtObj.m_lstData.Add(unit);
            m_DevMan.OnEvent(EvtObj);
        }
    }
}
