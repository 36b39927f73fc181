/*
 * Keeps the client-side model of the managed system: one Guid-keyed dictionary per entity kind
 * (sites, VMGs, decoders, video walls with their layouts, sequences and spots, recorders, cameras,
 * alarm inputs and outputs), each paired with its own lock object, plus an event table, a session
 * string and a selected-wall key. The constructor builds every store and initialises the event
 * table, so the readers can be called right after construction. Callers register callbacks through
 * SetEventHandler, read entities through SelectItemList, GetSelectedWall and GetEventTable, and
 * empty the entity stores with RemoveAll. Some readers return copies and others return the stored
 * objects, as noted at each case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonLib;
using CommonLib.Channels;

using CommonLib.Control;
using VMM.Model;

using LogLib;


using System.Windows;


namespace VMM
{
    public partial class DataCenter : IDataCenter
    {
        /// <summary>
        /// Response callback, stored by SetEventHandler; because the setter is public, a caller can
        /// also replace it on its own without touching OnEvent.
        /// </summary>
        public DeleOnResponse OnResponse { get; set; }
        public DeleOnEvent OnEvent { get; set; }


        #region System server

        /// <summary>
        /// Entity stores, each keyed by the unit's Guid and each guarded by the lock object with
        /// the same name plus a Lock suffix, which the constructor creates next to it.
        /// </summary>
        private Dictionary<Guid, FederationSiteInfo> m_dicFederationSite = null;
        private Dictionary<Guid, Site> m_dicSite = null;
        private Dictionary<Guid, UserGroup> m_dicUserGroup = null;
        private Dictionary<Guid, Vmg> m_dicVmg = null;
        private Dictionary<Guid, DecoderServer> m_dicDecoder = null;
        private Dictionary<Guid, VideoWall> m_dicWallDevice = null;
        private Dictionary<Guid, WallLayout> m_dicWallLayout = null;
        private Dictionary<Guid, WallSequence> m_dicWallSequence = null;
        private Dictionary<Guid, WallSpot> m_dicWallSpot = null;
        private Dictionary<Guid, MonitorSpot> m_dicMonitorSpot = null;
        private Dictionary<Guid, TileSpot> m_dicTileSpot = null;
        private Dictionary<Guid, MonitorSequence> m_dicMonitorSequence = null;
        private Dictionary<Guid, Layout> m_dicMonitorLayout = null;
        private Dictionary<Guid, Recorder> m_dicDevice = null;
        private Dictionary<Guid, Camera> m_dicCamera = null;
        private Dictionary<Guid, Sensor> m_dicAlarmIn = null;
        private Dictionary<Guid, Relay> m_dicAlarmOut = null;
        /// <summary>
        /// A single table rather than a dictionary; guarded by m_EventTableLock and handed out by
        /// GetEventTable only as a deep copy, so callers cannot change the shared instance.
        /// </summary>
        private EventTable m_EventTable = null;

        /// <summary>
        /// Together with m_dicLayoutAssign, this store is left untouched by RemoveAll, so its
        /// contents survive a reset of the entity stores.
        /// </summary>
        private Dictionary<Guid, SiteTable> m_dicSiteTable = null;
        protected Dictionary<Guid, LayoutTable> m_dicLayoutAssign = null;
        protected ManagementServer m_MGMTServer = null;

        /// <summary>
        /// Key looked up in m_dicWallDevice by GetSelectedWall. It starts as Guid.Empty, so at
        /// first a wall is returned only if one is stored under the empty key.
        /// </summary>
        private Guid m_nSelectedWallUuid = System.Guid.Empty;
        
        /// <summary>
        /// Starts empty, and SetSession turns null into empty, so GetSession never returns null.
        /// </summary>
        private string m_sessionString = "";
        #endregion


        /// <summary>
        /// 생성자
        /// </summary>
        public DataCenter()
        {
            //Local objects
            m_dicFederationSiteLock = new object();
            m_dicFederationSite = new Dictionary<Guid, FederationSiteInfo>();
            m_dicSiteLock = new object();
            m_dicSite = new Dictionary<Guid, Site>();
            m_dicUserGroupLock = new object();
            m_dicUserGroup = new Dictionary<Guid, UserGroup>();
            m_dicVmgLock = new object();
            m_dicVmg = new Dictionary<Guid, Vmg>();
            m_dicDecoderLock = new object();
            m_dicDecoder = new Dictionary<Guid, DecoderServer>();
            m_dicWallDeviceLock = new object();
            m_dicWallDevice = new Dictionary<Guid, VideoWall>();
            m_dicWallLayoutLock = new object();
            m_dicWallLayout = new Dictionary<Guid, WallLayout>();
            m_dicWallSequenceLock = new object();
            m_dicWallSequence = new Dictionary<Guid, WallSequence>();
            m_dicWallSpotLock = new object();
            m_dicWallSpot = new Dictionary<Guid, WallSpot>();
            m_dicMonitorSpotLock = new object();
            m_dicMonitorSpot = new Dictionary<Guid, MonitorSpot>();
            m_dicTileSpotLock = new object();
            m_dicTileSpot = new Dictionary<Guid, TileSpot>();
            m_dicMonitorSequenceLock = new object();
            m_dicMonitorSequence = new Dictionary<Guid, MonitorSequence>();
            m_dicMonitorLayoutLock = new object();
            m_dicMonitorLayout = new Dictionary<Guid, Layout>();
            m_dicDeviceLock = new object();
            m_dicDevice = new Dictionary<Guid, Recorder>();
            m_dicCameraLock = new object();
            m_dicCamera = new Dictionary<Guid, Camera>();
            m_dicAlarmInLock = new object();
            m_dicAlarmIn = new Dictionary<Guid, Sensor>();
            m_dicAlarmOutLock = new object();
            m_dicAlarmOut = new Dictionary<Guid, Relay>();
            m_EventTableLock = new object();
            m_EventTable = new EventTable();
            // Init runs once here, so the first deep copy taken by GetEventTable is of an
            // initialised table.
            m_EventTable.Init();
            m_dicSiteTableLock = new object();
            m_dicSiteTable = new Dictionary<Guid, SiteTable>();
            m_dicLayoutAssignLock = new object();
            m_dicLayoutAssign = new Dictionary<Guid, LayoutTable>();
            ManagementServer emptyServer = new ManagementServer(Guid.Empty, Guid.Empty);


            m_dicAppLock = new object();
      
        }
        /// <summary>
        /// 소멸자
        /// </summary>
        ~DataCenter()
        {

        }

      
        /// <summary>
        /// 이벤트 리스너 설정
        /// </summary>
        /// <param>이벤트 리스너</param>
        public void SetEventHandler(DeleOnEvent _OnEvent, DeleOnResponse _OnResponse)
        {
            // Both callbacks are replaced together; passing null for either one clears it.
            OnEvent = _OnEvent;
            OnResponse = _OnResponse;
        }
        /// <summary>
        /// 모든 정보 초기화
        /// </summary>
        public void RemoveAll()
        {
            // Clears the seventeen entity dictionaries, from federation sites to alarm outputs.
            // The event table, site table, layout assignments, session string and selected-wall
            // key keep their values, and the lock objects stay in place for later use.
            m_dicFederationSite.Clear();
            m_dicSite.Clear();
            m_dicUserGroup.Clear();
            m_dicVmg.Clear();
            m_dicDecoder.Clear();
            m_dicWallDevice.Clear();
            m_dicWallLayout.Clear();
            m_dicWallSequence.Clear();
            m_dicWallSpot.Clear();
            m_dicMonitorSpot.Clear();
            m_dicTileSpot.Clear();
            m_dicMonitorSequence.Clear();
            m_dicMonitorLayout.Clear();
            m_dicDevice.Clear();
            m_dicCamera.Clear();
            m_dicAlarmIn.Clear();
            m_dicAlarmOut.Clear();
        }
        /// <summary>
        /// 세션 정보 반환
        /// </summary>
        /// <returns>세션 정보</returns>
        public string GetSession()
        {
            return m_sessionString;
        }
        /// <summary>The SM session of the login (SystemManager.SVMC_GetServerSession).</summary>
        public void SetSession(string strSession) { m_sessionString = strSession ?? ""; }
        /// <summary>
        /// 선택된 비디오월 반환
        /// </summary>
        /// <returns>비디오월</returns>
        public object GetSelectedWall()
        {
            // The lookup and the deep copy both happen under the wall lock, so the caller gets a
            // snapshot of one consistent wall. The result is typed object, so callers cast it, and
            // they get null when no wall has the selected key.
            lock (m_dicWallDeviceLock)
            {
                if(m_dicWallDevice.ContainsKey(m_nSelectedWallUuid))
                {
                    return m_dicWallDevice[m_nSelectedWallUuid].DeepCopy();
                }
                else
                {
                    return null;
                }
            }
            
        }
        /// <summary>
        /// 이벤트 테이블 반환
        /// </summary>
        /// <returns>이벤트 테이블</returns>
        public EventTable GetEventTable()
        {
            lock (m_EventTableLock)
            {
                // The copy is taken while holding the lock, and the caller works on that copy,
                // never on the stored table.
                return m_EventTable.DeepCopy();
            }
        }
        /// <summary>
        /// 딕셔너리 반환
        /// </summary>
        /// <param>딕셔너리 타입</param>
        /// <returns>딕셔너리</returns>
        public object SelectItemList(CHANNEL_TYPE UnitType, string type = "list")
        {

            // Both containers are built up front, but a branch fills and returns only one of them.
            // A "list" request returns a List<BaseUnit>; any other value returns a
            // Dictionary<Guid, BaseUnit>. Since the return type is object, the caller must cast to
            // the type that matches the string it passed.
            List<BaseUnit> result = new List<BaseUnit>();
            Dictionary<Guid, BaseUnit> resultMap = new Dictionary<Guid, BaseUnit>();
            switch (UnitType)
            {
                //Site
                case CHANNEL_TYPE.CH_SITE:
                    // An exact, case-sensitive string match, so "List" or "LIST" falls through to
                    // the dictionary branch. Example: if the site store holds keys Guid.Empty and
                    // A, "list" returns two sites and any other string returns a map with only A.
                    if (type == "list")
                    {
                        //Copy 떠서 넘기기
                        foreach (KeyValuePair<Guid, Site> item in m_dicSite)
                        {
                            // Sites are added as the stored values themselves, with no Copy or
                            // DeepCopy call, unlike the VMG, decoder and video wall cases.
                            result.Add(item.Value);
                        }
                        return result;
                    }
                    else
                    {
                        //Guid.Empty 제거 후 Copy 하기
                        var items = m_dicSite.Where(x => x.Key != System.Guid.Empty);
                        // The filter drops only the Guid.Empty key. Keys in the source dictionary
                        // are unique, so the Add below cannot hit a duplicate key.
                        foreach (KeyValuePair<Guid, Site> item in items)
                        {
                            resultMap.Add(item.Key, item.Value);
                        }
                        return resultMap;
                    }
                //Vmg
                case CHANNEL_TYPE.CH_VMG:
                    if (type == "list")
                    {
                        //Copy 떠서 넘기기
                        foreach (KeyValuePair<Guid, Vmg> item in m_dicVmg)
                        {
                            // VMGs go through Copy, while decoders and video walls below use
                            // DeepCopy. The list branch keeps the entry stored under Guid.Empty.
                            result.Add(item.Value.Copy());
                        }
                        return result;
                    }
                    else
                    {
                        //Guid.Empty 제거 후 Copy 하기
                        var items = m_dicVmg.Where(x => x.Key != System.Guid.Empty);
                        foreach (KeyValuePair<Guid, Vmg> item in items)
                        {
                            resultMap.Add(item.Key, item.Value.Copy());
                        }
                        return resultMap;
                    }
                //Decoder
                case CHANNEL_TYPE.CH_DECODER:
                    if (type == "list")
                    {
                        //Copy 떠서 넘기기
                        foreach (KeyValuePair<Guid, DecoderServer> item in m_dicDecoder)
                        {
                            // Each decoder is deep-copied, so the caller gets separate objects in
                            // both the list and the map branches.
                            result.Add(item.Value.DeepCopy());
                        }
                        return result;
                    }
                    else
                    {
                        //Guid.Empty 제거 후 Copy 하기
                        var items = m_dicDecoder.Where(x => x.Key != System.Guid.Empty);
                        foreach (KeyValuePair<Guid, DecoderServer> item in items)
                        {
                            resultMap.Add(item.Key, item.Value.DeepCopy());
                        }
                        return resultMap;
                    }
                //WallDevice
                case CHANNEL_TYPE.CH_VIDEOWALL:
                    if (type == "list")
                    {
                        //Copy 떠서 넘기기
                        foreach (KeyValuePair<Guid, VideoWall> item in m_dicWallDevice)
                        {
                            // Video walls are deep-copied in the same way as in GetSelectedWall.
                            result.Add(item.Value.DeepCopy());
                        }
                        return result;
                    }
                    else
                    {
                        //Guid.Empty 제거 후 Copy 하기
                        var items = m_dicWallDevice.Where(x => x.Key != System.Guid.Empty);
                        foreach (KeyValuePair<Guid, VideoWall> item in items)
                        {
                            resultMap.Add(item.Key, item.Value.DeepCopy());
                        }
                        return resultMap;
                    }
                //Device
                case CHANNEL_TYPE.CH_RECORDER:
                    if (type == "list")
                    {
                        //Copy 떠서 넘기기
                        foreach (KeyValuePair<Guid, Recorder> item in m_dicDevice)
                        {
                            // Recorders, cameras, alarm inputs and alarm outputs are added as the
                            // stored values themselves, with no copy method, in both branches.
                            result.Add(item.Value);
                        }
                        return result;
                    }
                    else
                    {
                        //Guid.Empty 제거 후 Copy 하기
                        var items = m_dicDevice.Where(x => x.Key != System.Guid.Empty);
                        foreach (KeyValuePair<Guid, Recorder> item in items)
                        {
                            resultMap.Add(item.Key, item.Value);
                        }
                        return resultMap;
                    }
                //Camera
                case CHANNEL_TYPE.CH_CAM:
                    if (type == "list")
                    {
                        //Copy 떠서 넘기기
                        foreach (KeyValuePair<Guid, Camera> item in m_dicCamera)
                        {
                            // Cameras follow the recorder pattern: all entries for "list", and
                            // only non-empty keys for any other string.
                            result.Add(item.Value);
                        }
                        return result;
                    }
                    else
                    {
                        //Guid.Empty 제거 후 Copy 하기
                        var items = m_dicCamera.Where(x => x.Key != System.Guid.Empty);
                        foreach (KeyValuePair<Guid, Camera> item in items)
                        {
                            resultMap.Add(item.Key, item.Value);
                        }
                        return resultMap;
                    }
                //AlarmIn
                case CHANNEL_TYPE.CH_ALARM_IN:
                    if (type == "list")
                    {
                        //Copy 떠서 넘기기
                        foreach (KeyValuePair<Guid, Sensor> item in m_dicAlarmIn)
                        {
                            // Alarm inputs come from m_dicAlarmIn, keyed by Guid like the other
                            // stores.
                            result.Add(item.Value);
                        }
                        return result;
                    }
                    else
                    {
                        //Guid.Empty 제거 후 Copy 하기
                        var items = m_dicAlarmIn.Where(x => x.Key != System.Guid.Empty);
                        foreach (KeyValuePair<Guid, Sensor> item in items)
                        {
                            resultMap.Add(item.Key, item.Value);
                        }
                        return resultMap;
                    }
                //AlarmOut
                case CHANNEL_TYPE.CH_ALARM_OUT:
                    if (type == "list")
                    {
                        //Copy 떠서 넘기기
                        foreach (KeyValuePair<Guid, Relay> item in m_dicAlarmOut)
                        {
                            // Alarm outputs come from m_dicAlarmOut; the empty-key entry is kept
                            // only in the list branch.
                            result.Add(item.Value);
                        }
                        return result;
                    }
                    else
                    {
                        //Guid.Empty 제거 후 Copy 하기
                        var items = m_dicAlarmOut.Where(x => x.Key != System.Guid.Empty);
                        foreach (KeyValuePair<Guid, Relay> item in items)
                        {
                            resultMap.Add(item.Key, item.Value);
                        }
                        return resultMap;
                    }
                // Channel types without a case here, including federation sites, user groups and
                // the wall layout, sequence and spot stores, return null rather than an empty
                // collection, so callers should check for null before casting.
                default:
                    return null;
            }
        }


    }



}
