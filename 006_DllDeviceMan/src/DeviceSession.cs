/*
 * Keeps the state of one device connection: its connection ID, address and port, the units (video
 * walls, decoder servers, decoder monitors and others) reported for it, and the search tokens
 * opened on it. Units are added, replaced, looked up and removed by OID, by OID ignoring the MAC
 * part, or by Uuid. Each of these methods locks the relevant list with Monitor on the list object
 * itself. AddObject goes through UpdateObject first, so a unit whose OID matches an existing one
 * apart from the MAC replaces it in place instead of being appended. The device time zone comes
 * from the first video wall or decoder server unit, and MediaCenter reads it when it opens a media
 * session.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using System.Runtime.InteropServices;
using System.Threading;
using CommonLib.Control;
using CommonLib.Channels;
using CommonLib.IManager;
using CommonLib.Channels.Entities;

namespace DllDeviceMan
{
    /// <summary>
    /// Both lists are public and serve as their own lock objects, so any code that changes them
    /// should take the same Monitor to stay consistent with the methods here.
    /// </summary>
    class DeviceSession : IComparable<DeviceSession>, IDisposable
    {/***** Public Fields ******/
        #region Public Fields
        /// <summary>
        /// Owning media center, kept as a reference; the methods of this class do not call into it.
        /// </summary>
        public MediaCenter m_MedCen;
        /// <summary>
        /// Starts as Guid.Empty and is not set by the constructor; CompareTo treats two sessions as
        /// equal when their Uuid values match.
        /// </summary>
        public Guid Uuid = Guid.Empty;
        /// <summary>
        /// Connection ID; IsEmptyBaseSearchToken looks for a search token carrying this same value.
        /// </summary>
        public uint m_nCnxID;
        public byte[] m_btOID;
        public String m_strAddress;
        public int m_nPort;
        public List<CommonLib.BaseUnit> m_lstUnit;
        public List<SearchToken> m_lstSearchToken;
        #endregion

        /***** Constructor *****/
        #region Constructor
        public DeviceSession(uint nCnxID, MediaCenter MedCen, String strAddress, int nPort)
        {
            m_nCnxID = nCnxID;
            m_MedCen = MedCen;
            // String.Copy gives this session its own string instance for the address and throws
            // ArgumentNullException if strAddress is null.
            m_strAddress = String.Copy(strAddress);
            m_nPort = nPort;
            // Ten-byte buffer, the same size GetObject allocates when converting a unit's OID
            // string.
            m_btOID = new byte[10];

            m_lstUnit = new List<CommonLib.BaseUnit>();
            m_lstSearchToken = new List<SearchToken>();
        }
        #endregion

        /***** Object Operation *****/
        #region Object Operation

        /// <summary>
        /// Release all of resource for DeviceSession class
        /// </summary>
        private void Release()
        {
            // After Release the unit list is null, so any later method that locks it throws
            // ArgumentNullException; the search token list is left as is.
            m_btOID = null;
            m_lstUnit = null;
        }

        /// <summary>
        /// Returns 0 for an equal Uuid and 1 otherwise, never -1, so it acts as an equality check
        /// rather than an ordering.
        /// </summary>
        public virtual int CompareTo(
            DeviceSession session)
        {
            if (session.Uuid != this.Uuid)
                return 1;

            return 0;
        }

        /// <summary>
        /// Add an object
        /// </summary>
        /// <param name="unit">
        /// A pointer of CBaseEntity object
        /// </param>
        public void AddObject(CommonLib.BaseUnit unit)
        {
            CommonLib.BaseUnit newUnit = null;

            // The lock is still held when UpdateObject takes it again; Monitor is reentrant for
            // the same thread, so the check and the append happen as one step with no other thread
            // inserting in between.
            Monitor.Enter(m_lstUnit);

            // UpdateObject returns 0 when it has already replaced a unit whose OID matches apart
            // from the MAC, so nothing is appended in that case.
            if (UpdateObject(unit) == 0)
            {
                Monitor.Exit(m_lstUnit);
                return;
            }

            // Types are matched exactly, so a subclass of these three falls to the last branch;
            // VideoWall and DecoderServer are stored as DeepCopy results, DecoderMonitor as Copy,
            // and any other unit by reference, shared with the caller.
            if (unit.GetType() == typeof(VideoWall))
                newUnit = ((VideoWall)unit).DeepCopy();
            else if (unit.GetType() == typeof(DecoderServer))
                newUnit = ((DecoderServer)unit).DeepCopy();
            else if (unit.GetType() == typeof(DecoderMonitor))
                newUnit = ((DecoderMonitor)unit).Copy();
            else
                newUnit = unit;

            m_lstUnit.Add(newUnit);
            Monitor.Exit(m_lstUnit);
        }

        /// <summary>
        /// Get an object with OID
        /// </summary>
        /// <param name="btOID"></param>
        /// <returns></returns>
        public CommonLib.BaseUnit GetObject(byte[] btOID)
        {
            byte[] btUnitOID = null;

            Monitor.Enter(m_lstUnit);
            foreach (BaseUnit listUnit in m_lstUnit)
            {
                // Units without an OID entry in their temporary parameters cannot match and are
                // skipped.
                if (!listUnit.m_lstTempParam.ContainsKey("OID"))
                    continue;

                btUnitOID = new byte[10];
                // The OID string is converted into a fresh ten-byte array for each unit before the
                // full comparison, MAC included.
                CommUtil.ConvertstrOIDTbyteOID(ref btUnitOID, listUnit.m_lstTempParam["OID"]);

                // Returns the stored unit itself, not a copy, so changes made by the caller affect
                // the list entry.
                if (DeviceCenter.CompareOID(btOID, btUnitOID) == 0)
                {
                    Monitor.Exit(m_lstUnit);
                    return listUnit;
                }
            }

            Monitor.Exit(m_lstUnit);
            return null;
        }

        /// <summary>
        /// Get The Pointer of object
        /// </summary>
        /// <param name="Uuid">
        /// Device Uuid
        /// </param>
        /// <returns>
        /// Found object pointer
        /// if no found object, it return null
        /// </returns>
        public CommonLib.BaseUnit GetObject(Guid Uuid)
        {
            Monitor.Enter(m_lstUnit);
            foreach (BaseUnit listUnit in m_lstUnit)
            {
                // Returns the first unit whose Uuid equals the argument, or null when none does.
                if(listUnit.Uuid == Uuid)
                {
                    Monitor.Exit(m_lstUnit);
                    return listUnit;
                }
            }

            Monitor.Exit(m_lstUnit);
            return null;
        }

        /// <summary>
        /// An interface to get object without MAC address
        /// </summary>
        /// <param name="btOID"></param>
        /// <returns></returns>
        public CommonLib.BaseUnit GetObjectWithoutMAC(byte[] btOID)
        {
            byte[] btUnitOID = null;

            Monitor.Enter(m_lstUnit);
            foreach (BaseUnit listUnit in m_lstUnit)
            {
                btUnitOID = CommUtil.GetOIDFromBaseUnit(listUnit);

                // Matches on the OID while ignoring the MAC part, the same rule UpdateObject uses,
                // and returns the first such unit.
                if (DeviceCenter.CompareOIDWithoutMAC(btOID, btUnitOID) == 0)
                {
                    Monitor.Exit(m_lstUnit);
                    return listUnit;
                }
            }

            Monitor.Exit(m_lstUnit);
            return null;
        }

        /// <summary>
        /// Delete Object From List
        /// </summary>
        /// <param name="unit"> BaseUnit </param>
        /// <returns></returns>
        public int DeleteObject(BaseUnit unit)
        {
            BaseUnit storedUnit = null;
            byte[] OID = null; ;
            byte[] storedOID = null;

            // Initialize Field
            storedUnit = null; storedOID = null;

            Monitor.Enter(m_lstUnit);
            // Units are matched on the full OID, MAC included, unlike UpdateObject; if the given
            // unit yields no OID, every entry is skipped and the result is -1.
            OID = CommUtil.GetOIDFromBaseUnit(unit);
            foreach (BaseUnit listUnit in m_lstUnit)
            {
                storedUnit = listUnit;
                storedOID = CommUtil.GetOIDFromBaseUnit(storedUnit);

                // Stored units with no OID are never removed here.
                if (OID == null || storedOID == null)
                    continue;

                if (DeviceCenter.CompareOID(OID, storedOID) == 0)
                {
                    // The method returns right after Remove; continuing the foreach after changing
                    // the list would make the enumerator throw InvalidOperationException.
                    m_lstUnit.Remove(storedUnit);
                    Monitor.Exit(m_lstUnit);

                    return 0;
                }
            }

            Monitor.Exit(m_lstUnit);
            return -1;
        }

        /// <summary>
        /// Update an existing object
        /// </summary>
        /// <param name="unit">
        /// The new device information
        /// </param>
        /// <returns>
        /// If device information is updated, return 0
        /// but, if there is no object, This function return -1
        /// </returns>
        public int UpdateObject(CommonLib.BaseUnit unit)
        {
            int i = 0;

            byte[] OID = null;
            byte[] storedOID = null;

            BaseUnit storedUnit = null;
            BaseUnit newUnit = null;

            Monitor.Enter(m_lstUnit);

            OID = CommUtil.GetOIDFromBaseUnit(unit);

            foreach (BaseUnit listUnit in m_lstUnit)
            {
                storedUnit = listUnit;

                storedOID = CommUtil.GetOIDFromBaseUnit(storedUnit);

                if (OID == null || storedOID == null)
                {
                    // The index is advanced on every path, skips included, so i always equals the
                    // position of listUnit in the list.
                    ++i;
                    continue;
                }

                // Example: with units at positions 0, 1 and 2 where position 1 matches apart from
                // the MAC, i is 1, the copy replaces position 1 and the other units keep their
                // order.
                if (DeviceCenter.CompareOIDWithoutMAC(OID, storedOID) == 0)
                {
                    // Same copy rules as AddObject, so the list never holds the caller's own
                    // VideoWall, DecoderServer or DecoderMonitor instance.
                    if (unit.GetType() == typeof(VideoWall))
                        newUnit = ((VideoWall)unit).DeepCopy();
                    else if (unit.GetType() == typeof(DecoderServer))
                        newUnit = ((DecoderServer)unit).DeepCopy();
                    else if (unit.GetType() == typeof(DecoderMonitor))
                        newUnit = ((DecoderMonitor)unit).Copy();
                    else
                        newUnit = unit;

                    // Replacing by index keeps the unit's place in the list, and returning right
                    // away avoids continuing the foreach over a changed list.
                    m_lstUnit.RemoveAt(i);
                    m_lstUnit.Insert(i, newUnit);

                    Monitor.Exit(m_lstUnit);
                    return 0;
                }

                ++i;
            }

            Monitor.Exit(m_lstUnit);
            return -1;
        }

        /// <summary>
        /// Append tempory searchtoken object to list
        /// </summary>
        /// <param name="token"></param>
        public void AddSearchToken(SearchToken token)
        {
            Monitor.Enter(m_lstSearchToken);
            // Tokens are appended without a duplicate check, so several tokens can share a
            // connection ID.
            m_lstSearchToken.Add(token);
            Monitor.Exit(m_lstSearchToken);
        }

        /// <summary>
        /// Get a SearchToken object
        /// </summary>
        /// <param name="nCnxID"></param>
        /// <returns></returns>
        public SearchToken GetSearchToken(uint nCnxID)
        {
            SearchToken token = null;

            Monitor.Enter(m_lstSearchToken);
            
            foreach (SearchToken tempToken in m_lstSearchToken)
            {
                token = tempToken;

                // Returns the first token with this connection ID, in order of addition.
                if (token.m_nCnxID == nCnxID)
                {
                    Monitor.Exit(m_lstSearchToken);
                    return token;
                }
            }

            Monitor.Exit(m_lstSearchToken);
            return null;
        }

        /// <summary>
        /// Get a SearchToken object with SessID field
        /// </summary>
        /// <param name="nSessID"></param>
        /// <returns></returns>
        public SearchToken GetSearchTokenBySessID(uint nSessID)
        {
            SearchToken token = null;

            Monitor.Enter(m_lstSearchToken);
            foreach (SearchToken tempToken in m_lstSearchToken)
            {
                token = tempToken;

                // Looks up by the session ID field instead of the connection ID; the first match
                // wins.
                if (token.m_nSessID == nSessID)
                {
                    Monitor.Exit(m_lstSearchToken);
                    return token;
                }
            }

            Monitor.Exit(m_lstSearchToken);
            return null;
        }

        /// <summary>
        /// Delete a searchtoken object. 
        /// </summary>
        /// <param name="nCnxID"></param>
        public void DeleteSearchToken(uint nCnxID)
        {
            int i;
            SearchToken token = null;

            Monitor.Enter(m_lstSearchToken);
            // An index loop lets RemoveAt take the position directly; only the first token with
            // the ID is removed, and later ones stay.
            for (i = 0; i < m_lstSearchToken.Count; ++i)
            {
                token = m_lstSearchToken[i];

                if (token.m_nCnxID == nCnxID)
                {
                    m_lstSearchToken.RemoveAt(i);

                    Monitor.Exit(m_lstSearchToken);
                    return;
                }
            }

            Monitor.Exit(m_lstSearchToken);
        }

        /// <summary>
        /// Check whether there is no search token for this connection
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEmptyBaseSearchToken()
        {
            SearchToken token = null;

            // Only a token carrying this session's own connection ID counts; tokens under other
            // connection IDs do not make the result false.
            token = GetSearchToken(m_nCnxID);
            if (token == null)
                return true;

            return false;
        }

        /// <summary>
        /// get a baseunit object
        /// If there is nobaseunit object, this function return null
        /// </summary>
        /// <returns></returns>
        public BaseComponent GetDevice()
        {
            BaseUnit unit = null;

            Monitor.Enter(m_lstUnit);
            foreach (BaseUnit tempUnit in m_lstUnit)
            {
                unit = tempUnit;

                // Exact type check: the first VideoWall or DecoderServer in list order is taken as
                // the device, and other unit types are passed over.
                if (unit.GetType() == typeof(VideoWall) ||
                    unit.GetType() == typeof(DecoderServer))
                {
                    Monitor.Exit(m_lstUnit);
                    return (BaseComponent)unit;
                }
            }

            Monitor.Exit(m_lstUnit);
            return null;
        }

        /// <summary>
        /// Get time zone information of the device
        /// </summary>
        /// <returns></returns>
        public TimeZoneInfo2 GetTimeZoneInfo()
        {
            BaseComponent device = null;
            device = GetDevice();
            // Returns the device's own TimeZoneInfo2 reference, which MediaCenter copies before
            // keeping it; null when no device unit is present.
            if (device != null)
                return device.m_TimeZone;

            return null;
        }

        /// <summary>
        /// Set dev status all
        /// </summary>
        public ENTITY_STATUS nStatus
        {
            // Write-only: assigning a status sets Status on every unit in the list under its lock;
            // with an empty list nothing changes.
            set
            {
                BaseUnit unit = null;

                Monitor.Enter(m_lstUnit);
                foreach (BaseUnit tempUnit in m_lstUnit)
                {
                    unit = tempUnit;

                    unit.Status = value;
                }

                Monitor.Exit(m_lstUnit);
            }
        }
        #endregion

        /***** Interface for IDisposable *****/
        #region Interface for IDisposable ( Using Statement )
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing) 
        {         
            // Only the disposing path releases; this class has no finalizer, so Dispose(false)
            // does nothing here.
            if (disposing)
                this.Release();
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime to skip finalization once resources are released.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
