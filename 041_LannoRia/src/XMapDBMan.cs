/*
 * Converts the map view held by a MapTile to and from a Layout record. SaveLayoutInfo copies the
 * parent's current map plane settings, each non-line map object, GPS marker, wall and tile entry
 * into one Layout.Map, whose entries form a flat MapEntry list told apart by entry type.
 * LoadLayoutInfo walks that list back: it builds a fresh XMapPlane for each stored map, rebuilds
 * objects by type, and then replaces the parent's plane. The only state is the parent reference,
 * and both methods read and write the parent's plane, tile entry list and object list directly. An
 * object with two icons is written as two consecutive entries, and loading needs the first entry
 * to have created the object before the second one (sub UID above 1) updates it.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XTile;
using CommonLib;
using LogLib;
using CommonLib.Channels;
using CommonLib.Control;
using System.Drawing;
#endregion Using

namespace LannoRia
{
    internal class XMapDBMan
    {
        #region Field
        /// <summary>
        /// Owner whose map plane, tile entries, object list, device and lookup methods both public
        /// methods use; set once by the constructor.
        /// </summary>
        private MapTile m_Parent = null;
        #endregion Field

        #region Constructor
        public XMapDBMan(MapTile sendParent)
        {
            m_Parent = sendParent;
        }
        #endregion Constructor

        #region Puclic Function
        /// <summary>
        /// Returns a Layout carrying the parent's UID and name. When the parent has no map plane,
        /// the map list stays empty; otherwise exactly one map is added, after all of its entries
        /// have been collected.
        /// </summary>
        public Layout SaveLayoutInfo()
        {
            Layout MapLayoutInfo = new Layout();

            MapLayoutInfo.Uuid = m_Parent.LayoutUID;
            MapLayoutInfo.Name = m_Parent.LayoutName;
            if (m_Parent.m_plMapPlane != null)
            {
                Layout.Map MapInfo = new Layout.Map();
                MapInfo.m_strDescription = m_Parent.m_plMapPlane.MapDescription;
                MapInfo.m_fMapPosX = m_Parent.m_plMapPlane.fMapPosX;
                MapInfo.m_fMapPosY = m_Parent.m_plMapPlane.fMapPosY;
                MapInfo.m_fMapPosZ = m_Parent.m_plMapPlane.fMapPosZ;
                MapInfo.m_fMapAngY = m_Parent.m_plMapPlane.fMapAngleY;
                MapInfo.m_fMapAngX = m_Parent.m_plMapPlane.fMapAngleX;
                MapInfo.m_nMapImageWidth = m_Parent.m_plMapPlane.nMapImageWidth;
                MapInfo.m_nMapImageHeight = m_Parent.m_plMapPlane.nMapImageHeight;
                MapInfo.m_fIconScale = m_Parent.m_plMapPlane.fIconScale;
                MapInfo.m_nFontSize = m_Parent.m_plMapPlane.nTextSize;
                MapInfo.m_nTextLocation = (int)m_Parent.m_plMapPlane.nTextLocation;
                MapInfo.m_b3DMapMode = m_Parent.m_plMapPlane.m_bIs3DMode;
                MapInfo.m_fMapZoom = m_Parent.m_plMapPlane.fMapScale;
                
                MapInfo.m_nCoordType = m_Parent.m_plMapPlane.m_nMapCoordType;

                // The floor is always written as 0, and LoadLayoutInfo does not read it back.
                MapInfo.m_nFloor = 0;

                // The plane itself fills image and custom icon data into MapInfo through the ref
                // parameter, before any entries are appended.
                m_Parent.m_plMapPlane.Save_MapImage(ref MapInfo);
                m_Parent.m_plMapPlane.Save_CustomIcons(ref MapInfo);

                //Object MapEntry Data(array) Saving..
                for (int i = 0; i < m_Parent.m_plMapPlane.m_ObjectsList.Count; i++)
                {
                    // Line objects are not written at all, so they do not come back after a save
                    // and load.
                    if (m_Parent.m_plMapPlane.m_ObjectsList[i].m_ObjectKind != MAP_OBJECT_TYPE.LINE)
                    {
                        Layout.Map.MapEntry EntryInfo = new Layout.Map.MapEntry();
                        // Only map-link objects carry the linked layout GUID. Loading looks the
                        // linked config up by this GUID and creates no object when the lookup
                        // fails.
                        if (m_Parent.m_plMapPlane.m_ObjectsList[i].m_ObjectKind == MAP_OBJECT_TYPE.MAP)
                        {
                            EntryInfo.m_nLinkedLayoutGUID = m_Parent.m_plMapPlane.m_ObjectsList[i].LinkedUID;
                        }

                        EntryInfo.m_strEntryName = m_Parent.m_plMapPlane.m_ObjectsList[i].ObjectName;
                        // The object's uid becomes the entry GUID. LoadLayoutInfo uses it to find
                        // the object again when a second-icon entry follows.
                        EntryInfo.m_nEntryGUID = m_Parent.m_plMapPlane.m_ObjectsList[i].uid;
                        EntryInfo.m_nParentGUID = m_Parent.m_plMapPlane.m_ObjectsList[i].pid;
                        EntryInfo.m_nEntryType = m_Parent.m_plMapPlane.m_ObjectsList[i].m_ObjectKind;
                        EntryInfo.m_fX = m_Parent.m_plMapPlane.m_ObjectsList[i].m_fPosition_X;
                        EntryInfo.m_fY = m_Parent.m_plMapPlane.m_ObjectsList[i].m_fPosition_Y;
                        EntryInfo.m_fAngle = m_Parent.m_plMapPlane.m_ObjectsList[i].m_fDegree;
                        EntryInfo.m_fSize = m_Parent.m_plMapPlane.m_ObjectsList[i].SizeRatio;
                        EntryInfo.m_strEntryImageName = m_Parent.m_plMapPlane.m_ObjectsList[i].strNorImgName;
                        // For Bookmark, one object has 2 Icon
                        EntryInfo.m_nEntrySubUID = 1;
                        MapInfo.m_lstEntry.Add(EntryInfo);
                        // Objects with a sub_uid of 2 or more get a second entry with the same
                        // GUID, the second position and angle, and the real sub_uid. The first
                        // entry always says 1, so loading can tell the two apart.
                        if (m_Parent.m_plMapPlane.m_ObjectsList[i].sub_uid >= 2)
                        {
                            EntryInfo = new Layout.Map.MapEntry();
                            EntryInfo.m_strEntryName = m_Parent.m_plMapPlane.m_ObjectsList[i].ObjectName;
                            EntryInfo.m_nEntryGUID = m_Parent.m_plMapPlane.m_ObjectsList[i].uid;
                            EntryInfo.m_nParentGUID = m_Parent.m_plMapPlane.m_ObjectsList[i].pid;
                            EntryInfo.m_nEntryType = m_Parent.m_plMapPlane.m_ObjectsList[i].m_ObjectKind;
                            EntryInfo.m_fX = m_Parent.m_plMapPlane.m_ObjectsList[i].m_fPosition_X2;
                            EntryInfo.m_fY = m_Parent.m_plMapPlane.m_ObjectsList[i].m_fPosition_Y2;
                            EntryInfo.m_fAngle = m_Parent.m_plMapPlane.m_ObjectsList[i].Degree2;
                            EntryInfo.m_fSize = m_Parent.m_plMapPlane.m_ObjectsList[i].SizeRatio;
                            EntryInfo.m_strEntryImageName = m_Parent.m_plMapPlane.m_ObjectsList[i].strNorImgName;
                            EntryInfo.m_nEntrySubUID = m_Parent.m_plMapPlane.m_ObjectsList[i].sub_uid;
                            MapInfo.m_lstEntry.Add(EntryInfo);
                        }
                    }
                }
                // Each GPS marker stores an empty entry GUID and puts the marker's uid in the
                // parent GUID, with latitude and longitude in their own fields.
                for (int i = 0; i < m_Parent.m_plMapPlane.m_lstGPSObjList.Count; i++)
                {
                    Layout.Map.MapEntry EntryInfo = new Layout.Map.MapEntry();

                    EntryInfo.m_strEntryName = m_Parent.m_plMapPlane.m_lstGPSObjList[i].ObjectName;
                    // LoadLayoutInfo picks the marker from the last byte of the parent GUID first,
                    // so the uid written here has to end in the marker's 1-based list position for
                    // that path to be taken.
                    EntryInfo.m_nEntryGUID = Guid.Empty;
                    EntryInfo.m_nParentGUID = m_Parent.m_plMapPlane.m_lstGPSObjList[i].uid;
                    EntryInfo.m_nEntryType = m_Parent.m_plMapPlane.m_lstGPSObjList[i].m_ObjectKind;
                    EntryInfo.m_fX = m_Parent.m_plMapPlane.m_lstGPSObjList[i].Position_X;
                    EntryInfo.m_fY = m_Parent.m_plMapPlane.m_lstGPSObjList[i].Position_Y;
                    EntryInfo.m_fAngle = m_Parent.m_plMapPlane.m_lstGPSObjList[i].m_fDegree;
                    EntryInfo.m_fSize = m_Parent.m_plMapPlane.m_lstGPSObjList[i].SizeRatio;
                    EntryInfo.m_fLatitude = m_Parent.m_plMapPlane.m_lstGPSObjList[i].Latitude;
                    EntryInfo.m_fLongitude = m_Parent.m_plMapPlane.m_lstGPSObjList[i].Longitude;

                    MapInfo.m_lstEntry.Add(EntryInfo);
                }

                // Each wall becomes one entry, with its start point in X/Y and its end point in
                // the latitude and longitude fields. LoadLayoutInfo passes these to Set3DWallList
                // in the same order.
                for (int i = 0; i < m_Parent.m_plMapPlane.m_lstWall.Count; i++)
                {
                    Layout.Map.MapEntry EntryInfo = new Layout.Map.MapEntry();

                    EntryInfo.m_strEntryName = "Wall";
                    // The entry GUID for a wall is empty and the parent GUID holds the wall's
                    // 1-based index in its last digits. The values are only placeholders, because
                    // loading reads nothing from a wall entry except its coordinates.
                    EntryInfo.m_nEntryGUID = Guid.Empty;
                    // ToString("x32") pads to 32 hex digits, a form the Guid string constructor
                    // accepts without hyphens. For i = 0 this gives thirty-one zeros followed by
                    // 1.
                    EntryInfo.m_nParentGUID = new System.Guid((i + 1).ToString("x32"));
                    EntryInfo.m_nEntryType = MAP_OBJECT_TYPE.WALL;
                    EntryInfo.m_fX = m_Parent.m_plMapPlane.m_lstWall[i].StartPos.X;
                    EntryInfo.m_fY = m_Parent.m_plMapPlane.m_lstWall[i].StartPos.Y;
                    EntryInfo.m_fAngle = 0.0f;
                    EntryInfo.m_fSize = 1.0f;
                    EntryInfo.m_fLatitude = m_Parent.m_plMapPlane.m_lstWall[i].EndPos.X;
                    EntryInfo.m_fLongitude = m_Parent.m_plMapPlane.m_lstWall[i].EndPos.Y;

                    MapInfo.m_lstEntry.Add(EntryInfo);
                }

                // Tile entries are kept on the parent as MapEntry values and are copied field by
                // field. Name and image are not carried, because loading keeps only type, GUIDs,
                // position, angle and size for tiles.
                for (int i = 0; i < m_Parent.m_lstTileEntrys.Count; i++)
                {
                    Layout.Map.MapEntry EntryInfo = new Layout.Map.MapEntry();

                    EntryInfo.m_nEntryType = m_Parent.m_lstTileEntrys[i].m_nEntryType;

                    EntryInfo.m_nEntryGUID = m_Parent.m_lstTileEntrys[i].m_nEntryGUID;
                    EntryInfo.m_nParentGUID = m_Parent.m_lstTileEntrys[i].m_nParentGUID;
                    EntryInfo.m_fX = m_Parent.m_lstTileEntrys[i].m_fX;
                    EntryInfo.m_fY = m_Parent.m_lstTileEntrys[i].m_fY;
                    EntryInfo.m_fAngle = m_Parent.m_lstTileEntrys[i].m_fAngle;
                    EntryInfo.m_fSize = m_Parent.m_lstTileEntrys[i].m_fSize;

                    MapInfo.m_lstEntry.Add(EntryInfo);
                }
                MapLayoutInfo.m_lstMap.Add(MapInfo);
            }

            return MapLayoutInfo;
        }

        /// <summary>
        /// Rebuilds the parent's map plane from a layout. Each stored map produces a new plane that
        /// is assigned to the parent at the end of its pass, so when there are several maps the
        /// last one remains.
        /// </summary>
        public int LoadLayoutInfo(Layout MapLayoutInfo)
        {
            if (MapLayoutInfo.m_lstMap.Count > 0)
            {
                for (int i = 0; i < MapLayoutInfo.m_lstMap.Count; i++)
                {
                    Layout.Map MapInfo = MapLayoutInfo.m_lstMap[i];

                    XMapPlane MapPlane = new XMapPlane(m_Parent.dxDevice, m_Parent);

                    MapPlane.MapName = MapInfo.m_strMapName;
                    // The plane description comes from the layout-level Description, not from the
                    // map's own entry.
                    MapPlane.MapDescription = MapLayoutInfo.Description;
                    MapPlane.fMapPosX = MapInfo.m_fMapPosX;
                    MapPlane.fMapPosY = MapInfo.m_fMapPosY;
                    MapPlane.fMapPosZ = MapInfo.m_fMapPosZ;
                    MapPlane.fMapAngleY = MapInfo.m_fMapAngY;
                    MapPlane.fMapAngleX = MapInfo.m_fMapAngX;
                    MapPlane.nImageRevNum = MapInfo.m_nMapImageRevNum;
                    MapPlane.nMapImageWidth = MapInfo.m_nMapImageWidth;
                    MapPlane.nMapImageHeight = MapInfo.m_nMapImageHeight;
                    MapPlane.fIconScale = MapInfo.m_fIconScale;
                    MapPlane.nTextSize = MapInfo.m_nFontSize;
                    MapPlane.nTextLocation = (MapLayout.TEXT_LOCATION)MapInfo.m_nTextLocation;
                    MapPlane.m_bIs3DMode = MapInfo.m_b3DMapMode;
                    MapPlane.fMapScale = MapInfo.m_fMapZoom;

                    if (MapPlane.m_bIs3DMode)
                    {
                        // In 3D mode the stored X angle is replaced by 45 degrees in radians, π ×
                        // 0.25 ≈ 0.785.
                        MapPlane.fMapAngleX = (float)(Math.PI * (double)(45f / 180f));
                    }

                    // Zoom values of 100 or more are treated as percentages: 150 becomes 1.5,
                    // while 99.5 is kept as it is.
                    if (MapPlane.fMapScale >= 100)
                    {
                        MapPlane.fMapScale = MapPlane.fMapScale / 100;
                    }

                    MapPlane.m_nMapCoordType = MapInfo.m_nCoordType;

                    if (MapInfo.m_lstEntry.Count > 0)
                    {
                        // Entries are handled in stored order. This matters because a second-icon
                        // entry can only update an object that an earlier entry has already added
                        // to the list.
                        for (int j = 0; j < MapInfo.m_lstEntry.Count; j++)
                        {
                            CommonLib.Channels.Layout.Map.MapEntry EntryInfo = new CommonLib.Channels.Layout.Map.MapEntry();
                            EntryInfo = MapInfo.m_lstEntry[j];
                            XMapObjects MapObject = null;

                            // For Bookmark, one object has 2 Icon
                            if (EntryInfo.m_nEntrySubUID > 1)
                            {
                                #region Second Icon
                                // Every object with a matching uid is updated, not just the first.
                                // If none matches, the entry has no effect.
                                for (int k = 0; k < MapPlane.m_ObjectsList.Count; k++)
                                {
                                    if (MapPlane.m_ObjectsList[k].uid == EntryInfo.m_nEntryGUID)
                                    {
                                        MapPlane.m_ObjectsList[k].m_fPosition_X2 = EntryInfo.m_fX;
                                        MapPlane.m_ObjectsList[k].m_fPosition_Y2 = EntryInfo.m_fY;
                                        MapPlane.m_ObjectsList[k].Degree2 = EntryInfo.m_fAngle;
                                        MapPlane.m_ObjectsList[k].sub_uid = EntryInfo.m_nEntrySubUID;
                                    }
                                }
                                #endregion Second Icon
                            }
                            else
                            {
                                if (EntryInfo.m_nEntryType == MAP_OBJECT_TYPE.MAP)
                                {
                                    BaseConfig MapUnit;
                                    // The linked layout must exist in the parent's configuration;
                                    // otherwise nothing is created for this entry.
                                    MapUnit = m_Parent.GetConfigObject(EntryInfo.m_nLinkedLayoutGUID);

                                    //Object Data Saving..
                                    if (MapUnit != null)
                                    {
                                        MapObject = new XMapObjects(m_Parent.dxDevice, MapPlane);
                                        // The object unit is a new Layout that holds only the
                                        // linked config's name, and the object is always marked
                                        // connected.
                                        MapObject.ObjectUnit = new Layout();
                                        (MapObject.ObjectUnit as Layout).Name = MapUnit.Name;
                                        MapObject.ObjectName = MapUnit.Name;
                                        MapObject.m_ObjectKind = EntryInfo.m_nEntryType;
                                        MapObject.m_ObjectSubKind = MapPlane.GetMapObjectSubType(MapUnit);
                                        MapObject.uid = EntryInfo.m_nEntryGUID;
                                        MapObject.pid = EntryInfo.m_nParentGUID;
                                        MapObject.Position_X = EntryInfo.m_fX;
                                        MapObject.Position_Y = EntryInfo.m_fY;
                                        MapObject.m_fDegree = EntryInfo.m_fAngle;
                                        MapObject.bConnected = true;
                                        MapObject.LinkedUID = EntryInfo.m_nLinkedLayoutGUID;
                                        MapObject.strNorImgName = EntryInfo.m_strEntryImageName;
                                        MapObject.SizeRatio = EntryInfo.m_fSize;
                                        MapPlane.m_ObjectsList.Add(MapObject);
                                    }
                                }
                                else if (EntryInfo.m_nEntryType == MAP_OBJECT_TYPE.TILE)
                                {
                                    // The entry's type, GUIDs, position, angle and size are
                                    // appended to the parent's tile list, which SaveLayoutInfo
                                    // writes back out. The list is not cleared here, so each load
                                    // adds to what it already holds.
                                    CommonLib.Channels.Layout.Map.MapEntry nEntryInfo = new CommonLib.Channels.Layout.Map.MapEntry();
                                    nEntryInfo.m_nEntryType = EntryInfo.m_nEntryType;
                                    nEntryInfo.m_nEntryGUID = EntryInfo.m_nEntryGUID;
                                    nEntryInfo.m_nParentGUID = EntryInfo.m_nParentGUID;
                                    nEntryInfo.m_fSize = EntryInfo.m_fSize;
                                    nEntryInfo.m_fX = EntryInfo.m_fX;
                                    nEntryInfo.m_fY = EntryInfo.m_fY;
                                    nEntryInfo.m_fAngle = EntryInfo.m_fAngle;

                                    m_Parent.m_lstTileEntrys.Add(nEntryInfo);
                                }
                                else if (EntryInfo.m_nEntryType == MAP_OBJECT_TYPE.GPS)
                                {
                                    // The marker comes from the plane's GPS list and is picked by
                                    // the last byte of a GUID; ToByteArray index 15 matches the
                                    // last two hex digits of the GUID string. For a parent GUID
                                    // ending in 03 with at least three markers, index 2 is used
                                    // and takes the parent GUID. Otherwise the entry GUID's last
                                    // byte minus one is the index.
                                    int OjbID = (int)EntryInfo.m_nParentGUID.ToByteArray()[15];
                                    int iPID = (int)EntryInfo.m_nEntryGUID.ToByteArray()[15] - 1;
                                    if (OjbID > 0 && MapPlane.m_lstGPSObjList.Count >= OjbID)
                                    {
                                        MapObject = MapPlane.m_lstGPSObjList[OjbID - 1];
                                        MapObject.uid = EntryInfo.m_nParentGUID;
                                    }
                                    else
                                    {
                                        // An index outside the list, including -1 when the entry
                                        // GUID's last byte is 0, makes the list indexer throw
                                        // ArgumentOutOfRangeException.
                                        MapObject = MapPlane.m_lstGPSObjList[iPID];
                                        MapObject.uid = EntryInfo.m_nEntryGUID;
                                    }
                                    // The existing marker is changed in place: its parent is
                                    // cleared, and its position, angle, size and coordinates are
                                    // taken from the entry.
                                    MapObject.pid = Guid.Empty;
                                    MapObject.m_ObjectKind = EntryInfo.m_nEntryType;
                                    MapObject.Position_X = EntryInfo.m_fX;
                                    MapObject.Position_Y = EntryInfo.m_fY;
                                    MapObject.m_fDegree = EntryInfo.m_fAngle;
                                    MapObject.SizeRatio = EntryInfo.m_fSize;
                                    MapObject.Longitude = EntryInfo.m_fLongitude;
                                    MapObject.Latitude = EntryInfo.m_fLatitude;
                                }
                                else if (EntryInfo.m_nEntryType == MAP_OBJECT_TYPE.WALL)
                                {
                                    // The entry's latitude and longitude fields hold the wall's
                                    // end point, as SaveLayoutInfo wrote them.
                                    MapPlane.Set3DWallList(EntryInfo.m_fX, EntryInfo.m_fY, EntryInfo.m_fLatitude, EntryInfo.m_fLongitude);
                                }
                                else
                                {
                                    // Any other type is treated as a channel. It is created only
                                    // when the parent resolves the GUID to a channel object and
                                    // that GUID also appears in the chosen site table.
                                    BaseUnit MapUnit = m_Parent.GetChannelObject(EntryInfo.m_nEntryGUID);
                                    SiteTable pSiteTable = null;
                                    // When the screen type has the bits of the GPS object type
                                    // set, the default site table is used; otherwise the table of
                                    // the current user group is used.
                                    if (((int)m_Parent.m_rParams.nScreenType & ((int)MAP_OBJECT_TYPE.GPS)) == (int)MAP_OBJECT_TYPE.GPS)
                                        pSiteTable = m_Parent.m_DataCenter.GetSiteTable(DEF_VALUE.DEFAULT_SITE_UID);
                                    else
                                        pSiteTable = m_Parent.m_DataCenter.GetSiteTable(m_Parent.m_DataCenter.UserGroupUuid);
                                    //Object Data Saving..
                                    if (MapUnit != null)
                                    {
                                        if (pSiteTable.List.Exists(channel => channel.m_Uuid == EntryInfo.m_nEntryGUID))
                                        {
                                            MapObject = new XMapObjects(m_Parent.dxDevice, MapPlane);
                                            MapObject.ObjectUnit = MapUnit;
                                            // The unit is also appended to the parent's object
                                            // list, and the cast requires MapUnit to be a BaseObj.
                                            m_Parent.m_lstObjectList.Add((BaseObj)MapUnit);
                                            MapObject.m_ObjectKind = EntryInfo.m_nEntryType;
                                            MapObject.m_ObjectSubKind = MapPlane.GetMapObjectSubType(MapUnit);
                                            MapObject.uid = EntryInfo.m_nEntryGUID;
                                            MapObject.pid = EntryInfo.m_nParentGUID;
                                            MapObject.Position_X = EntryInfo.m_fX;
                                            MapObject.Position_Y = EntryInfo.m_fY;
                                            MapObject.m_fDegree = EntryInfo.m_fAngle;
                                            MapObject.SizeRatio = EntryInfo.m_fSize;
                                            MapObject.strNorImgName = EntryInfo.m_strEntryImageName;
                                            // Connection state comes from status flags. The
                                            // connected bit sets it, the disconnected bit alone
                                            // clears it, and with neither bit set bConnected keeps
                                            // whatever value the new object already had.
                                            if(((long)(MapUnit.Status & ENTITY_STATUS.CONNECTION_CONNECTED)) == (long)ENTITY_STATUS.CONNECTION_CONNECTED)
                                            {
                                               MapObject.bConnected = true;
                                            }
                                            else if(((long)MapUnit.Status & (long)ENTITY_STATUS.CONNECTION_DISCONNECTED) ==  (long)ENTITY_STATUS.CONNECTION_DISCONNECTED)
                                            {
                                                MapObject.bConnected = false;
                                            }

                                            // The output shows as on only for an object whose
                                            // exact runtime type is Relay, that is a digital
                                            // output, that has the operating-on status bit, and
                                            // only outside setup mode.
                                            if (MapObject.m_ObjectKind == MAP_OBJECT_TYPE.DO
                                                && MapUnit.GetType() == typeof(Relay)
                                    			&& ( ( (long)((MapUnit as Relay).Status ) & ( (long) ENTITY_STATUS.RELAY_STATUS_OP_ON ) )
                                    					== ( (long) ENTITY_STATUS.RELAY_STATUS_OP_ON ) )
                                                && !m_Parent.bSetupMode
                                                )
                                            {
                                                MapObject.bOutputCtrlOn = true;
                                            }

                                            // Setup mode always shows intercoms as normal. Outside
                                            // it, a unit whose capability equals CAPA_INTERCOM
                                            // exactly starts as OFF.
                                            if (m_Parent.bSetupMode)
                                            {
                                                MapObject.m_nIntercomStatus = XMapObjects.INTERCOM_STATUS.NORMAL;
                                            }
                                            else
                                            {
                                                if (MapUnit.Capability == ENTITY_CAPABILITY.CAPA_INTERCOM)
                                                {
                                                    MapObject.m_nIntercomStatus = XMapObjects.INTERCOM_STATUS.OFF;
                                                }
                                                else
                                                {
                                                    MapObject.m_nIntercomStatus = XMapObjects.INTERCOM_STATUS.NORMAL;
                                                }
                                            }
                                            MapPlane.m_ObjectsList.Add(MapObject);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Called once after every entry has been read, so it sees all walls added
                    // through Set3DWallList for this map.
                    MapPlane.Set3DWallPlane();

                    // This replaces the parent's previous plane, and later loops overwrite it
                    // again.
                    m_Parent.m_plMapPlane = MapPlane;
                }
            }
            else
            {
                // A layout with no maps still produces a plane, named after the layout, with MapID
                // 0 and nothing loaded from entries.
                XMapPlane MapPlane = new XMapPlane(m_Parent.dxDevice, m_Parent);
                MapPlane.MapName = MapLayoutInfo.Name;
                MapPlane.MapDescription = MapLayoutInfo.Description;
                MapPlane.MapID = 0;

                m_Parent.m_plMapPlane = MapPlane;
            }
            // The result is always 0, so failures show up only as exceptions thrown along the way.
            return 0;
        }
        #endregion Public Function
    }
}
