/*
 * Builds flat lists of device units for one user group. Both methods take a group from the
 * user-group dictionary and deep-copy its site table under the site-table lock. They then walk the
 * camera, sensor and relay dictionaries one lock at a time, keeping units whose Uuid has a node in
 * that copy. Either method returns an empty list when there is no group or no site table for it.
 */
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using VMM.Model;

namespace VMM
{
    public partial class DataCenter : IDataCenter
    {
        /// <summary>
        /// Any recorder whose type is not HRDIP, HRDIP2, ANALOG or UNKNOWN is added without a
        /// site-table check. The stored objects themselves are added, not copies.
        /// </summary>
        public List<BaseUnit> SelectExternalDeviceUnitList()
        {
            List<BaseUnit> baseUnitList = new List<BaseUnit>();

            UserGroup userGroup = null;
            // With several groups, the loop leaves userGroup set to the last one enumerated. With
            // none, userGroup stays null and the method returns the empty list.
            lock (m_dicUserGroupLock)
            {
                foreach (UserGroup user in m_dicUserGroup.Values)
                {
                    userGroup = user;
                }
            }

            SiteTable siteTable = null;
            if (userGroup != null)
            {
                lock (m_dicSiteTableLock)
                {
                    if (m_dicSiteTable.ContainsKey(userGroup.Uuid))
                    {
                        // Copying here lets the later GetNode calls run after the site-table lock
                        // is released, so no two locks are held at once.
                        siteTable = m_dicSiteTable[userGroup.Uuid].DeepCopy();
                    }
                    else
                    {
                        return baseUnitList;
                    }
                }
            }
            else
            {
                return baseUnitList;
            }

            lock (m_dicDeviceLock)
            {
                foreach (Recorder recorder in m_dicDevice.Values)
                {
                    if (recorder.RecorderType != RECORDER_TYPE.HRDIP && recorder.RecorderType != RECORDER_TYPE.HRDIP2 && recorder.RecorderType != RECORDER_TYPE.ANALOG && recorder.RecorderType != RECORDER_TYPE.UNKNOWN)
                    {
                        baseUnitList.Add(recorder);
                    }
                }
            }

            lock (m_dicCameraLock)
            {
                foreach (Camera camera in m_dicCamera.Values)
                {
                    // The parent test only scans units already in the list. A recorder or earlier
                    // unit whose ParentUuid equals this camera's Uuid keeps the camera out.
                    if (siteTable.GetNode(camera.Uuid) != null && baseUnitList.Find(f => f.ParentUuid == camera.Uuid) == null)
                    {
                        baseUnitList.Add(camera);
                    }
                }
            }

            lock (m_dicAlarmInLock)
            {
                foreach (Sensor alarmIn in m_dicAlarmIn.Values)
                {
                    if (siteTable.GetNode(alarmIn.Uuid) != null && baseUnitList.Find(f => f.ParentUuid == alarmIn.Uuid) == null)
                    {
                        baseUnitList.Add(alarmIn);
                    }
                }
            }

            lock (m_dicAlarmOutLock)
            {
                foreach (Relay alarmOut in m_dicAlarmOut.Values)
                {
                    if (siteTable.GetNode(alarmOut.Uuid) != null && baseUnitList.Find(f => f.ParentUuid == alarmOut.Uuid) == null)
                    {
                        baseUnitList.Add(alarmOut);
                    }
                }
            }

            return baseUnitList;
        }

        /// <summary>
        /// Every unit added here is a Copy, and recorders are not filtered by type. A recorder
        /// appears only as the parent of a kept unit, appended after all units.
        /// </summary>
        public List<BaseUnit> SelectAllDeviceUnitList()
        {
            List<BaseUnit> baseUnitList = new List<BaseUnit>();

            UserGroup userGroup = null;
            lock (m_dicUserGroupLock)
            {
                foreach (UserGroup user in m_dicUserGroup.Values)
                {
                    userGroup = user;
                }
            }

            SiteTable siteTable = null;
            if (userGroup != null)
            {
                lock (m_dicSiteTableLock)
                {
                    if (m_dicSiteTable.ContainsKey(userGroup.Uuid))
                    {
                        siteTable = m_dicSiteTable[userGroup.Uuid].DeepCopy();
                    }
                    else
                    {
                        return baseUnitList;
                    }
                }
            }
            else
            {
                return baseUnitList;
            }

            lock (m_dicCameraLock)
            {
                foreach (Camera camera in m_dicCamera.Values)
                {
                    if (siteTable.GetNode(camera.Uuid) != null)
                    {
                        baseUnitList.Add(camera.Copy());
                    }
                }
            }

            lock (m_dicAlarmInLock)
            {
                foreach (Sensor alarmIn in m_dicAlarmIn.Values)
                {
                    if (siteTable.GetNode(alarmIn.Uuid) != null)
                    {
                        baseUnitList.Add(alarmIn.Copy());
                    }
                }
            }

            lock (m_dicAlarmOutLock)
            {
                foreach (Relay alarmOut in m_dicAlarmOut.Values)
                {
                    if (siteTable.GetNode(alarmOut.Uuid) != null)
                    {
                        baseUnitList.Add(alarmOut.Copy());
                    }
                }
            }

            // For example, two cameras with ParentUuid P and a sensor with ParentUuid Q give one
            // copy each of P and Q. The result is the three units followed by those two recorders.
            // A ParentUuid missing from m_dicDevice adds nothing.
            List<BaseUnit> unitList = new List<BaseUnit>();
            foreach (BaseUnit unit in baseUnitList)
            {
                if (unitList.Find(f => f.Uuid == unit.ParentUuid) == null)
                {
                    // The device lock is taken per unit, so the dictionary may change between one
                    // parent lookup and the next.
                    lock (m_dicDeviceLock)
                    {
                        if (m_dicDevice.ContainsKey(unit.ParentUuid))
                        {
                            unitList.Add(m_dicDevice[unit.ParentUuid].Copy());
                        }
                    }
                }
            }

            baseUnitList.AddRange(unitList);

            return baseUnitList;
        }
    }
}
