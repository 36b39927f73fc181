using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using System.Xml;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using unit_uid = System.UInt32;
using log_uid = System.UInt64;

namespace DllDataMan
{
    internal class XMLMaker : System.IDisposable
    {
        XmlWriterSettings m_XmlSettings;

        /**
        @brief 생성자
        */
        public XMLMaker()
        {
            // The settings object is shared by every Make method and changed in place (Indent,
            // OmitXmlDeclaration) before each writer is created, so the class is not suited to use
            // from several threads at once.
            this.m_XmlSettings = null;
            this.m_XmlSettings = new XmlWriterSettings();
        }

        /**
        @brief 소멸자
        */
        void ReleaseSettings() 
        {
            // Reset returns the settings to defaults before the reference is dropped; any Make
            // call after Dispose fails because m_XmlSettings is then null.
            this.m_XmlSettings.Reset();
            this.m_XmlSettings = null;
        }

        /**
		@brief 유닛 기본 정보 Xml Part를 생성하는 함수
		@param 
			- XmlWriter writer
                XmlWriter Wirter객체를 인자로 넘김.
            - CBaseObject obj
                기본 정보를 새성할 객체
            - bool bUpdate
                UID 사용 유무 정보. true이면 UID 사용.
		@return 
            - 항상 true 반환.
		*/
        [return: MarshalAs(UnmanagedType.U1)]
        public bool MakeBaseUnitData(XmlWriter writer, BaseObj obj, bool bUpdate)
        {
            // Writes the common UID and ParentUID elements into an element the caller has already
            // opened. UID is written only when bUpdate is true, so a new object is sent with just
            // its parent.
            bool ret = true;

            if ( bUpdate == true )
            {
                Guid uuid = obj.Uuid;
                // Formatting a Guid with "{0}" gives the default hyphenated form, such as
                // 00000000-0000-0000-0000-000000000000 for Guid.Empty.
                writer.WriteElementString("UID", string.Format("{0}", uuid));
            }

            Guid pUUID = obj.ParentUuid;
            writer.WriteElementString("ParentUID", string.Format("{0}", pUUID));

            return ret;
        }

        /**
        @brief 로그인 요청 데이터를 생성하는 함수.
        @param 
            - string id : 로그인 ID.
            - string pwd : 패스 워드.
            - string strServiceType : 서비스 타입.

        @return JSON으로 Serializing 후 byte[] 형으로 반환함.
        */
        public byte[] MakeLoginRequestData(string id, string pwd, string strIpAddress, string strServiceType)
        {
            LoginJSon login     = null;
            string jsonLoginMsg = null;
            byte[] encryptPW    = null;
            string hexString    = null;
            StrongPW pwEncryptor       = null;

            // An empty password is sent as an empty string and is not encrypted; any other value
            // is replaced by the hex form of its encrypted bytes.
            if (pwd != "")
            {
                pwEncryptor = new StrongPW();
                encryptPW = pwEncryptor.EncryptPW(pwd);
                // BitConverter.ToString gives uppercase pairs joined by hyphens, for example
                // "0A-FF-10". Removing the hyphens gives "0AFF10", two hex digits per byte.
                hexString = BitConverter.ToString(encryptPW);
                pwd = hexString.Replace("-", "");
            }

            login           = new LoginJSon();
            login.id        = id;
            login.password  = pwd;
            // The ip field is always "0" here and the strIpAddress parameter is not used;
            // clientVersion is always empty.
            login.ip        = "0";
            login.service   = strServiceType;
            login.clientVersion = "";

            // Newtonsoft serializes the LoginJSon public members by name, so renaming a field
            // changes the key the server receives.
            jsonLoginMsg = JsonConvert.SerializeObject(login, Newtonsoft.Json.Formatting.Indented);
            // The JSON is encoded as UTF-8 with no byte order mark, unlike the XML builders, so
            // nothing is stripped here.
            byte[] loginBuffer = Encoding.UTF8.GetBytes(jsonLoginMsg);

            return loginBuffer;



        }
        /**
		@brief 관리기 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는!! 관리기 정보 class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeMgmtData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;

            return ret;
        }

        /**
		@brief 사용자 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 사용자 정보 Class
            - bool bUpdate
                MakeBaseUnitData()를 호출하게 될 Flag 값.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		@see
			MakeBaseUnitData()
		*/
        public byte[] MakeUserData(BaseObj Obj, bool bUpdate)
        {
            XmlWriter writer = null;
            User user= null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
            string strTmp = null;
            byte[] encryptPW = null;
            string hexString = null;
            StrongPW pwEncryptor = null;
            byte[] ret = null;

            strTmp = null;

            strTmp = "";
            m_XmlSettings.Indent               = false;
            m_XmlSettings.OmitXmlDeclaration   = true;
            writer          = null;
            memStream       = new MemoryStream();
            // The object is cast directly, so a BaseObj that is not a User throws
            // InvalidCastException before anything is written.
            user            = (User)Obj;
            writer = XmlWriter.Create(memStream, m_XmlSettings);

            writer.WriteStartElement("USERLIST");
            writer.WriteStartElement("USER");
            // With bUpdate true the UID element is included, so the same builder serves both
            // adding and updating a user.
            this.MakeBaseUnitData(writer, (BaseObj)Obj, bUpdate);                    // 유닛공통
            // The permission enum is cast to uint so its number is written, not its name.
            writer.WriteElementString("Permission", string.Format("{0}", (uint)user.m_nPermission));
            pwEncryptor = new StrongPW();
            // The password is always encrypted here, even when it is empty, unlike the
            // empty-password check in MakeLoginRequestData.
            encryptPW = pwEncryptor.EncryptPW(user.m_strPassword);
            hexString = BitConverter.ToString(encryptPW);
            strTmp = hexString.Replace("-", "");
            writer.WriteElementString("Password", string.Format("{0}", strTmp));
            writer.WriteElementString("UserName", string.Format("{0}", user.m_strUserName));
            writer.WriteElementString("Phone", string.Format("{0}", user.m_strPhone));
            writer.WriteElementString("Email", string.Format("{0}", user.m_strEmail));
            writer.WriteElementString("Address", string.Format("{0}", user.m_strAddress));

            writer.WriteEndElement(); // USER
            writer.WriteEndElement(); // USERLIST

            writer.Flush();
            xmlBuffer = null;
            // XmlWriter.Create on a stream uses UTF-8 with a byte order mark by default, so the
            // first 3 bytes are the preamble EF BB BF; the buffer is sized to Length minus 3 so
            // only the XML text is returned. Example: a 120-byte stream yields a 117-byte result.
            xmlBuffer = new byte[memStream.Length - 3];
            // This assumes the preamble is always present; if the settings' encoding were changed
            // to one without a BOM, the first three bytes of the XML itself would be cut off.
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            // MemoryStream.Read is expected to return the whole remaining length in one call, so
            // nRead is not checked.
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            // The writer is closed only after the bytes are copied out, because closing the writer
            // also closes the underlying stream and reading it afterwards would throw.
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;
            return ret;
        }
        /**
		@brief 카메라 Preset 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- PtzCtrl Obj
                Xml로 생성되는 카메라 Preset 정보 Class. PTZ Control 정보.
            - bool bUpdate
                사용되지 않음.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakeCameraPresetData(PtzCtrl Obj, bool bUpdate)
        {
            XmlWriter writer= null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
            PtzCtrl.ListItem tCamPresetInfo = null;
            List<PtzCtrl.ListItem> PresetList = null;
            byte[] ret = null;

            string strTmp = null;
            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();
            PresetList = Obj.m_lstItem;
            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("PRESETLIST");

            // Every PRESET repeats the owning camera's m_nUID; an empty m_lstItem produces an
            // empty PRESETLIST element.
            foreach( PtzCtrl.ListItem tPreset in PresetList )
            {
                writer.WriteStartElement("PRESET");
                writer.WriteElementString("CameraUID", string.Format("{0}", Obj.m_nUID));
                writer.WriteElementString("Index", string.Format("{0}", tPreset.m_nIndex));
                writer.WriteElementString("Name", string.Format("{0}", tPreset.m_strName));
                // InvariantCulture keeps '.' as the decimal separator, so a pan of 12.5 is written
                // as "12.5" even on a locale that uses a comma.
                writer.WriteElementString("Pan", string.Format("{0}", Convert.ToString(tPreset.m_fPan, CultureInfo.InvariantCulture)));
                writer.WriteElementString("Tilt", string.Format("{0}", Convert.ToString(tPreset.m_fTilt, CultureInfo.InvariantCulture)));
                writer.WriteElementString("Zoom", string.Format("{0}", Convert.ToString(tPreset.m_fZoom, CultureInfo.InvariantCulture)));
                writer.WriteEndElement(); // PRESET
            }
            writer.WriteEndElement(); // PRESETLIST

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;
            return ret;
        }
        /**
        @brief Layout 데이터를 JSON 형태로 생성하는 함수.
        @param 
            - CBaseObject Obj
                JSON으로 생성되는 Layout 정보 Class.
            - bool bUpdate
                사용되지 않음.
        @return
            생성된 JSON의 스트림 byte[] 반환.
        */
        public byte[] MakeLayoutData(BaseObj Obj, bool bUpdate)
        {
            MapData mapData = null;
            LayoutJSon layoutData = null;
            Layout  pLayout = null;
            Layout.Map.MapEntry MapEntry = null;
            MapEntryData MapEntryData = null;
            MapLinkEntryData MapLinkEntryData = null;
            int i, j;
            CameraData camData = null;
            LayoutListJSon layoutListJSon = null;

            string serializedData = null;
            layoutData = null;
            camData = null;
            mapData = null;
            MapEntry = null;
            MapEntryData = null;
            MapLinkEntryData = null;
            serializedData = null;

            byte[] ret = null;

            pLayout = (Layout)Obj;
            // The 'as'-style check only catches a null Obj; a non-Layout object makes the cast
            // throw instead of returning null.
            if (pLayout == null)
            {
                ret = null;
                return ret;
            }

            layoutListJSon = new LayoutListJSon();
            layoutData = new LayoutJSon();

            //Layout Information
            layoutData.LAYOUT.UID = pLayout.Uuid.ToString();
            layoutData.LAYOUT.ParentUID = pLayout.ParentUuid.ToString();
            layoutData.LAYOUT.Name = pLayout.Name;
            layoutData.LAYOUT.Description = pLayout.Description;
            layoutData.LAYOUT.Type = (long)pLayout.ConfigType;
            layoutData.LAYOUT.LayoutType = (long)pLayout.m_nLayoutType;
            layoutData.LAYOUT.ScreenMode = (long)pLayout.m_nScreenMode;
            layoutData.LAYOUT.PatternID = (long)pLayout.m_nPattern;
            layoutData.LAYOUT.LAYOUTCAM = new List<CameraData>();
            // Only slots holding a camera are sent, and Channel is the 1-based slot position.
            // Example: cameras in slots 0 and 3 give Channel 1 and Channel 4, with 2 and 3 left
            // out.
            for (i = 0; i < pLayout.m_arrCamUuid.Length; i++)
            {
                if (pLayout.m_arrCamUuid[i] != Guid.Empty)
                {
                    camData = new CameraData();
                    camData.Channel = i+1;
                    camData.CamUID = pLayout.m_arrCamUuid[i].ToString();
                    layoutData.LAYOUT.LAYOUTCAM.Add(camData);
                }
            }

            //Map Information
            layoutData.MAP = new List<MapData>();
            for (i = 0; i < pLayout.m_lstMap.Count; i++)
            {
                mapData = new MapData();
                mapData.ParentMapID         = pLayout.m_lstMap[i].m_nParentMapGUID.ToString();
                // Each map's UID is the layout's UID, not a per-map id.
                mapData.UID                 = pLayout.Uuid.ToString();
                mapData.Name                = pLayout.m_lstMap[i].m_strMapName;
                mapData.Description         = pLayout.m_lstMap[i].m_strDescription;
                mapData.Floor               = (long)pLayout.m_lstMap[i].m_nFloor;
                mapData.X                   = (double)pLayout.m_lstMap[i].m_fMapPosX;
                mapData.Y                   = (double)pLayout.m_lstMap[i].m_fMapPosY;
                mapData.Z                   = (double)pLayout.m_lstMap[i].m_fMapPosZ;
                mapData.Zoom                = (double)pLayout.m_lstMap[i].m_fMapZoom;
                mapData.AngleX              = (double)pLayout.m_lstMap[i].m_fMapAngX;
                mapData.AngleY              = (double)pLayout.m_lstMap[i].m_fMapAngY;
                // The image body is never included in this message; only its size and revision
                // number are sent.
                mapData.IMAGE = "";
                mapData.ImageWidth          = (long)pLayout.m_lstMap[i].m_nMapImageWidth;
                mapData.ImageHeight         = (long)pLayout.m_lstMap[i].m_nMapImageHeight;
                mapData.RevisionNumber      = (long)pLayout.m_lstMap[i].m_nMapImageRevNum;
                mapData.IconScale           = (double)pLayout.m_lstMap[i].m_fIconScale;
                mapData.FontSize            = (long)pLayout.m_lstMap[i].m_nFontSize;
                mapData.TextLocation        = (long)pLayout.m_lstMap[i].m_nTextLocation;
                mapData.CoordType           = (long)pLayout.m_lstMap[i].m_nCoordType;
                // The boolean 3D flag becomes 1 or 0 for the JSON MapMode field.
                mapData.MapMode             = pLayout.m_lstMap[i].m_b3DMapMode == true ? 1 : 0;

                mapData.MAPENTRY = new List<MapEntryData>();
                mapData.MAPLINKENTRY = new List<MapLinkEntryData>();
                for (j = 0; j < pLayout.m_lstMap[i].m_lstEntry.Count; j++)
                {
                    MapEntry = pLayout.m_lstMap[i].m_lstEntry[j];
                    // Link entries go to MAPLINKENTRY and carry the linked layout's GUID but no
                    // UID, ParentUID, size or coordinates; all other entry types go to MAPENTRY.
                    if (MapEntry.m_nEntryType != MAP_OBJECT_TYPE.MAPLINKENTRY)
                    {
                        MapEntryData = new MapEntryData();
                        MapEntryData.UID            = MapEntry.m_nEntryGUID.ToString();
                        MapEntryData.ParentUID      = MapEntry.m_nParentGUID.ToString();
                        MapEntryData.SubID          = MapEntry.m_nEntrySubUID.ToString();
                        MapEntryData.EntryType      = (long)MapEntry.m_nEntryType;
                        MapEntryData.EntrySubType   = (long)MapEntry.m_nEntrySubType;
                        MapEntryData.EntryName      = MapEntry.m_strEntryName;
                        MapEntryData.X              = MapEntry.m_fX;
                        MapEntryData.Y              = MapEntry.m_fY;
                        MapEntryData.Angle          = MapEntry.m_fAngle;
                        MapEntryData.EntrySize      = MapEntry.m_fSize;
                        MapEntryData.ImageName      = MapEntry.m_strEntryImageName;
                        MapEntryData.Latitude       = MapEntry.m_fLatitude;
                        MapEntryData.Longitude      = MapEntry.m_fLongitude;

                        mapData.MAPENTRY.Add(MapEntryData);
                    }
                    else
                    {
                        MapLinkEntryData = new MapLinkEntryData();
                        MapLinkEntryData.EntryType = (long)MapEntry.m_nEntryType;
                        MapLinkEntryData.EntrySubType = (long)MapEntry.m_nEntrySubType;
                        MapLinkEntryData.EntryName = MapEntry.m_strEntryName;
                        MapLinkEntryData.X = MapEntry.m_fX;
                        MapLinkEntryData.Y = MapEntry.m_fY;
                        MapLinkEntryData.Angle = MapEntry.m_fAngle;
                        MapLinkEntryData.ImageName = MapEntry.m_strEntryImageName;
                        MapLinkEntryData.LinkedLayoutUID = MapEntry.m_nLinkedLayoutGUID.ToString();

                        mapData.MAPLINKENTRY.Add(MapLinkEntryData);
                    }
                }

                layoutData.MAP.Add(mapData);
            }

            //Panorama
            layoutData.Panorama.CameraUID = pLayout.m_PanoramaInfo.m_nPanoramaCamGUID.ToString();
            layoutData.Panorama.HolizontalFov = pLayout.m_PanoramaInfo.m_fHorFov;
            layoutData.Panorama.VerticalFov = pLayout.m_PanoramaInfo.m_fVerFov;
            layoutData.Panorama.StartPanAngle = (long)pLayout.m_PanoramaInfo.m_nStartPanAngle;
            layoutData.Panorama.StartTiltAngle = (long)pLayout.m_PanoramaInfo.m_nStartTiltAngle;
            layoutData.Panorama.EndPanAngle = (long)pLayout.m_PanoramaInfo.m_nEndPanAngle;
            layoutData.Panorama.EndTiltAngle = (long)pLayout.m_PanoramaInfo.m_nEndTiltAngle;
            layoutData.Panorama.PanMoveValue = (long)pLayout.m_PanoramaInfo.m_nPanMoveValue;
            layoutData.Panorama.TiltMoveValue = (long)pLayout.m_PanoramaInfo.m_nTiltMoveValue;

            // The result is indented JSON encoded as UTF-8 with no byte order mark.
            serializedData = JsonConvert.SerializeObject(layoutData, Newtonsoft.Json.Formatting.Indented);
            ret = Encoding.UTF8.GetBytes(serializedData);

            return ret;
        }

        /**
		@brief 연방요청 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 연방 요청 정보 Class.
            - bool bUpdate
                사용되지 않음.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[]  MakeFederationRequestData(BaseObj Obj, bool bUpdate)
        {
            XmlWriter writer   = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
            FederationSiteRequestInfo pInfo = null;
            byte[] ret = null;

            string strTmp = null;

            // The cast throws InvalidCastException if Obj is not a FederationSiteRequestInfo.
            pInfo = (FederationSiteRequestInfo)Obj;
            strTmp = null;
            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();
            writer = XmlWriter.Create( memStream, m_XmlSettings);

            writer.WriteStartElement("request");

            // The federation status enum is written as its unsigned number.
            writer.WriteElementString("status", string.Format("{0}", (uint)pInfo.m_fedStatus));
            writer.WriteElementString("note", string.Format("{0}", pInfo.m_note));

            writer.WriteEndElement(); // request
            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;
            return ret;
        }


        // Federation interworking
        /**
		@brief  연방 이벤트 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- List<CBaseObject> Obj
                Xml로 생성되는 연방 요청 정보 Class. 연방 이벤트는 리스트 형태로 관리함.
			- bool bUpdate
				사용되지 않음.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakeFederationEventData(List<BaseObj> Obj, bool bUpdate)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
            FederationEventInfo pInfo = null;
            byte[] ret = null;

            string strTmp = null;

            strTmp = null;
            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("FederationEventFilters");

            // Each list item is cast to FederationEventInfo; one wrong type throws and no bytes
            // are returned. An empty list gives an empty FederationEventFilters element.
            for (int i = 0; i < Obj.Count; i++)
            {
                pInfo = (FederationEventInfo)Obj[i];

                writer.WriteStartElement("FederationEventFilter");
                writer.WriteElementString("SystemUuid", string.Format("{0}", pInfo.fedevent_systemuuid));
                writer.WriteElementString("EventCode", string.Format("{0}", pInfo.fedevent_code));
                writer.WriteEndElement(); // FederationEventFilter
            }

            writer.WriteEndElement(); // FederationEventFilters

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;
            return ret;
        }


        public byte[] MakeFederatedSiteData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }


        public byte[] MakeEventActionTableData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief 로그 검색조건 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- LogQuery logQuery
				로그 검색 조건 정보 Class.
			- bool bUpdate
				사용되지 않음.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakeLogQueryData(LogQuery logQuery, bool bUpdate)
        {
            XmlWriter writer    = null;
            MemoryStream memStream    = null;
            byte[] xmlBuffer    = null;
            int i, j, k;
            LogQuery.LogTypeInfo pType = null;
            byte[] ret = null;

            string strTmp       = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("EventSearchQuery");


            writer.WriteStartElement("Type");
            for (i = 0; i < logQuery.m_lstEvtTypeInfo.Count; i++)
            {
                pType = (LogQuery.LogTypeInfo)(logQuery.m_lstEvtTypeInfo[i]);
                // The type id is cast through unit_uid (UInt32) so the enum is written as a plain
                // number.
                writer.WriteElementString("ID", string.Format("{0}", (unit_uid)(logQuery.m_lstEvtTypeInfo[i].m_nType)));
            }
            writer.WriteEndElement();

            // SourceID lists devices chosen by channel, while SourcePID lists devices whose every
            // channel is included.
            writer.WriteStartElement("SourceID");
            for (j = 0; j < logQuery.m_lstDevUID.Count; j++)
            {
                writer.WriteElementString("ID", string.Format("{0}", logQuery.m_lstDevUID[j]));
            }
            writer.WriteEndElement();

            writer.WriteStartElement("SourcePID");
            for (k = 0; k < logQuery.m_lstDevUIDforAllCh.Count; k++)
            {
                writer.WriteElementString("ID", string.Format("{0}", logQuery.m_lstDevUIDforAllCh[k]));
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Status");
            // Only bits 1, 2 and 16 of m_nStatus are sent, each as its own ID element; other set
            // bits are dropped. Example: a status of 19 (16+2+1) gives IDs 1, 2 and 16.
            if (((UInt32)logQuery.m_nStatus & 1u) == 1u)
            {
                writer.WriteElementString("ID", string.Format("{0}", 1u));
            }

            if (((UInt32)logQuery.m_nStatus & 2u) == 2u)
            {
                writer.WriteElementString("ID", string.Format("{0}", 2u));
            }

            if (((UInt32)logQuery.m_nStatus & 16u) == 16u)
            {
                writer.WriteElementString("ID", string.Format("{0}", 16u));
            }

            writer.WriteEndElement();

            writer.WriteStartElement("Etc");
            writer.WriteStartElement("User");
            writer.WriteElementString("name", string.Format("{0}", logQuery.m_strUser));
            writer.WriteEndElement();
            writer.WriteStartElement("Keyword");

            // A keyword number of 0 means the text keyword is used; any other value sends the
            // number instead of the text.
            if (logQuery.m_nKeyword == 0)
            {
                writer.WriteElementString("ID", string.Format("{0}", logQuery.m_strKeyword));
            }
            else
            {
                writer.WriteElementString("ID", string.Format("{0}", logQuery.m_nKeyword));
            }

            writer.WriteEndElement();
            writer.WriteEndElement();
            // 조회 시간 설정 조건 
            writer.WriteElementString("TimeBase", string.Format("{0}", (uint)logQuery.m_nTimeType));
            string strStartTime = "";
            string strEndTime = "";
            DateTime dt;
            // By default the start and end times go as time_t values counted from the UTC instant,
            // so the local time is first converted to UTC.
            dt = logQuery.m_tStart.ToUniversalTime();
            strStartTime = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(dt));
            dt = logQuery.m_tEnd.ToUniversalTime();
            strEndTime = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(dt));
            // In time-string mode the values above are replaced with the local times formatted as
            // "yyyy-MM-dd HH:mm:ss", with no UTC conversion.
            if (logQuery.m_nTimeType == CONFIRM_TIME_TYPE.CT_TIMESTRING)
            {
                strStartTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", logQuery.m_tStart);
                strEndTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", logQuery.m_tEnd);
            }
            writer.WriteElementString("StartTime", string.Format("{0}", strStartTime));
            writer.WriteElementString("EndTime", string.Format("{0}", strEndTime));
            // Page is written from the result start index as given, with no conversion.
            writer.WriteElementString("Page", string.Format("{0}", logQuery.m_nResStartIndex));
            writer.WriteElementString("NumPerPage", string.Format("{0}", (uint)logQuery.m_nResCount));

            writer.WriteEndElement(); // EventSearchQuery

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;

            return ret;
        }
        /**
		@brief 비밀번호 변경 데이터를 Xml 형태로 생성하는 함수.
		@param 
            * @arg \c string strID 사용자 ID
            * @arg \c string strOldPwd 기존 사용자 Password
            * @arg \c string strNewPwd 신규 사용자 Password
            * @arg \c string strConfirmPassword 신규 사용자 Password 확인
        @return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakePasswordChangData(string strID, string strOldPwd, string strNewPwd, string strConfirmPassword)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            string tmpPwd = null;
            byte[] xmlBuffer = null;
            string strTmp = null;
            byte[] encryptPW = null;
            string hexString = null;
            StrongPW pwEncryptor = null;
            byte[] ret = null;

            tmpPwd = null;
            pwEncryptor = null;
            writer = null;
            memStream = null;
            encryptPW = null;
            hexString = null;
            strTmp = null;

            tmpPwd = "";
            pwEncryptor = new StrongPW();
            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();
            writer = XmlWriter.Create(memStream, m_XmlSettings);

            writer.WriteStartElement("PasswordChange");

            writer.WriteElementString("UserID", string.Format("{0}", strID));
            // The old and new passwords are encrypted the same way as at login: encrypted bytes
            // written as uppercase hex with no hyphens.
            encryptPW = pwEncryptor.EncryptPW(strOldPwd);
            hexString = BitConverter.ToString(encryptPW);
            tmpPwd = hexString.Replace("-", "");
            writer.WriteElementString("OldPassword", string.Format("{0}", tmpPwd));

            tmpPwd = "";           
            encryptPW = pwEncryptor.EncryptPW(strNewPwd);
            hexString = BitConverter.ToString(encryptPW);
            tmpPwd = hexString.Replace("-", "");
            writer.WriteElementString("NewPassword", string.Format("{0}", tmpPwd));

            // ConfirmPassword always repeats the encrypted new password; the strConfirmPassword
            // argument is never read.
            writer.WriteElementString("ConfirmPassword", string.Format("{0}", tmpPwd));

            writer.WriteEndElement(); // PasswordChange

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;
            return ret;
        }


        /**
		@brief MsgMgr에 보낼 보안로그 데이터를 Xml 형태로 생성하는 함수.
		@param 
            - log_uid log_type : 로그 타입.
            - log_uid subtype : 서브 타입.
            - log_uid uid : 로그를 남기는 대상 UID.
            - log_uid device_uid : 로그를 남기는 대상 UID의 Parent UID.
            - string class_name : Class 명 혹은 기능명.
            - string keyword : Keyword.
            - string description : Result Description 설명.
            - string local_time : Local time.
            - log_uid log_status : Event or Alarm.
        @return
            생성된 Xml의 스트림 byte[] 반환.
		*/

        public byte[] MakeSendLogData(log_uid log_type, log_uid subtype, log_uid uid, log_uid device_uid, string class_name,
                                      string keyword, string description, string local_time, log_uid log_status)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
            byte[] ret = null;

            string strTmp = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("EventMessage");


            // Operation 161 marks this EventMessage as a new log entry; the confirm message uses
            // 163 and the transfer message uses 32.
            writer.WriteElementString("Operation", string.Format("{0}", 161));
            writer.WriteElementString("Type", string.Format("{0}", log_type));
            writer.WriteElementString("SourceType", string.Format("{0}", subtype));
            writer.WriteElementString("SourceID", string.Format("{0}", uid));
            writer.WriteElementString("SourceParentID", string.Format("{0}", device_uid));
            writer.WriteElementString("Classification", string.Format("{0}", class_name));
            writer.WriteElementString("ResultKeyWord", string.Format("{0}", keyword));
            writer.WriteElementString("ResultDescription", string.Format("{0}", description));
            // local_time is written as given, with no formatting, so the caller decides the time
            // format.
            writer.WriteElementString("OccurrenceTime", local_time);
            writer.WriteElementString("Status", string.Format("{0}", log_status));
            writer.WriteStartElement("MetaInfo");
            // The device UID is written twice: as SourceParentID and as ElementID inside MetaInfo.
            writer.WriteElementString("ElementID", string.Format("{0}", device_uid));
            writer.WriteEndElement();

            writer.WriteEndElement(); // EventMessage

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;

            return ret;
        }


        /**
		@brief MsgMgr에 보낼 로그확인 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- Log logInfo
                로그 정보 Class.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/

        public byte[] MakeConfirmLogData(CommonLib.Control.Log logInfo)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
            byte[] ret = null;

            string strTmp = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("EventMessage");


            writer.WriteElementString("Operation", string.Format("{0}", 163));
            writer.WriteElementString("ID", string.Format("{0}", logInfo.m_nLogID));
            // With a keyword number of 0, ResultKeyword is sent only when the text keyword is
            // non-empty, so a missing element means no keyword. This differs from the log query,
            // which always writes the ID.
            if (logInfo.m_nKeyword == 0)
            {
                if (logInfo.m_strKeyword != null && logInfo.m_strKeyword.Length > 0)
                { writer.WriteElementString("ResultKeyword", string.Format("{0}", logInfo.m_strKeyword)); }
            }
            else{ writer.WriteElementString("ResultKeyword", string.Format("{0}", logInfo.m_nKeyword)); }
            
            writer.WriteElementString("ResultDescription", string.Format("{0}", logInfo.m_strDescription));
            writer.WriteElementString("Status", string.Format("{0}", (uint)logInfo.m_nStatus));


            writer.WriteEndElement(); // EventMessage

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;

            return ret;
        }


        /**
		@brief MsgMgr에 보낼 로그 전달 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- Log logInfo
                로그 정보 Class.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/

        public byte[] MakeTransferLogData(CommonLib.Control.Log logInfo)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
            byte[] ret = null;

            string strTmp = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("EventMessage");


            writer.WriteElementString("Operation", string.Format("{0}", 32));
            writer.WriteElementString("ID", string.Format("{0}", logInfo.m_nLogID));
            // ResultDescription carries the log's keyword text, not its description.
            writer.WriteElementString("ResultDescription", string.Format("{0}", logInfo.m_strKeyword));

            writer.WriteEndElement(); // EventMessage

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;

            return ret;
        }
        /**
		@brief Preset 그룹 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- PresetGroupCtrl Obj
                Xml로 생성되는 PTZ Control 정보.
            - bool bUpdate
                사용되지 않음.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakePresetGroupData(PresetGroupCtrl Obj, bool bUpdate)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
            
            byte[] ret = null;
            PresetGroupCtrl pPresetGroup = null;
            int iResSize = -1;
            int i;

            string strTmp = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();
            pPresetGroup = Obj;

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("PresetGroupList");
            writer.WriteStartElement("PresetGroup");

            writer.WriteElementString("CamID", string.Format("{0}", pPresetGroup.m_nCamUID));

            writer.WriteStartElement("Sequence");
            iResSize = pPresetGroup.m_lstPresetIdx.Count;
 
            // Preset indices are written in list order, and that order is the sequence; an empty
            // list gives an empty Sequence element.
            for (i = 0; i < iResSize; i++)
            {
                writer.WriteElementString("Index", string.Format("{0}", pPresetGroup.m_lstPresetIdx[i]));
            }
            
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndElement(); // PresetGroupList

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();
            
            ret = xmlBuffer;

            return ret;
        }

        /**
		@brief SM 전송용 DDNS 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- string strDDNS
                새로 생성된 DDNS 정보.
            - bool bStatus
                DDNS의 상태 정보.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakeSMDDNSData(string strDDNS, bool bStatus)
        {
            bool OK = true;

            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;

            byte[] ret = null;

            string strTmp = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("DDNS");


            writer.WriteElementString("DdnsId", strDDNS);
            // The Status flag is written as the text "1" for true and "0" for false.
            if (bStatus == OK)
            {
                writer.WriteElementString("Status", string.Format("{0}", "1"));
            }
            else
            {
                writer.WriteElementString("Status", string.Format("{0}", "0"));
            }



            writer.WriteEndElement(); // DDNS

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;

            return ret;
        }

        /**
		@brief MediaGateway 전송용 DDNS 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- string strDDNS
                새로 생성된 DDNS 정보.
            - string ip
                등록할 주소.
            - uint nPort
                등록할 포트.
            - bool bDDns
                DDNS 활성화 여부.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		@see
			MakeSMDDNSData()
		*/
        public byte[] MakeMediaGatewayDDNSData(string strDDNS, string ip, uint nPort, bool bDDns)
        {
            bool OK = true;

            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;

            byte[] ret = null;

            string strTmp = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("DdnsRegisterXml");


            // The address is written before the port, then Activate and DdnsId, in this fixed
            // element order.
            writer.WriteElementString("Address", ip);
            writer.WriteElementString("Port",  string.Format("{0}", nPort));
            if (bDDns == OK)
            {
                writer.WriteElementString("Activate", string.Format("{0}", "1"));
            }
            else
            {
                writer.WriteElementString("Activate", string.Format("{0}", "0"));
            }
            // Unlike MakeSMDDNSData, DdnsId comes last here.
            writer.WriteElementString("DdnsId", strDDNS);



            writer.WriteEndElement(); // DdnsRegisterXml

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;

            return ret;
        }



        /**
		@brief UID 리스트 정보 Data를 Xml 형태로 생성하는 함수.
		@param 
			- List<uint> ltUID
                UID의 집합.
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakeUIDListData(List<uint> ltUID)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;

            byte[] ret = null;

            string strTmp = null;

            writer = null;
            memStream = null;
            xmlBuffer = null;
            strTmp = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("DEVICEUIDLIST");

            for (int i = 0; i < ltUID.Count; i++)
            {
                writer.WriteElementString("UID", string.Format("{0}", ltUID[i]));
            }

            writer.WriteEndElement();
            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;

            return ret;
        }
        /**
		@brief SVM Decoder 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 SVM 디코더 정보.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeSVMDecoderData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
           return ret;
        }

        /**
		@brief Display 장치 정보 Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 모니터 장치 정보 Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeWallDeviceData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief Layouut 장치 정보 Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 Layout 정보 Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeWallLayoutData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief Layout 시퀀스 정보 Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 시퀀스 정보 Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeWallLayoutSeqData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief 모니터 점검 정보 Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 모니터 점검 정보 Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeMonitorSpotData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief 월 점검 정보 Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 월 점검 정보 Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeWallSpotData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief Tile 점검 정보 Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 Tile 점검 정보 Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeTileSpotData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief 모니터 시퀀스 Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 모니터 시퀀스 Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeMonitorSeqData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief 넷미팅 PC Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 넷미팅 PC Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeNETPCData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }

        /**
		@brief App Data를 Xml 형태로 생성하는 함수.
		@param 
			- CBaseObject Obj
                Xml로 생성되는 App Class.
            - bool bUpdate
                사용되지 않음.
		@return
            항상 null 반환.
		@remarks
            해당 함수는 구현이 안되어 있음.
		*/
        public byte[] MakeAPPData(BaseObj Obj, bool bUpdate)
        {
            byte[] ret = null;
            return ret;
        }



        /**
		@brief Customized Meta Data를 Xml 형태로 생성하는 함수.
		@param 
			- XmlWriter writer
                Xml 파일 컨트롤을 할 수 있는 XmlWritr 객체
            - string strKey
                Customized Meta 데이터의 키 값.
            - string strValue
                키에 해당하는 값.
		@return
            항상 true 반환.
		*/
        [return: MarshalAs(UnmanagedType.U1)]
        public bool MakeExtraUnitMetaData(XmlWriter writer, string strKey, string strValue)
        {
            writer.WriteStartElement("Meta");
            writer.WriteElementString("Key", strKey);
            writer.WriteElementString("Value", strValue);
            writer.WriteEndElement(); // Meta

            bool ret = true;
            return ret;
        }

        /**
		@brief 장치 로그인 데이터를 Xml 형태로 생성하는 함수.
		@param 
			- string strOID
                MSG와 통신간 사용될 장치 ID 정보.
			- string strIpAddress
                로그인할 IP 정보.
            - UInt32 nUnitType
                장치의 타입 정보.
		@return
            생성된 Xml의 스트림 byte[] 반환. 지원하지 않는 장치 타입이면 null.
		*/
        public byte[] MakeDeviceLoginData(string strOID, string strIpAddress, unit_uid nUnitType)
        {
            string strRootTag = "";
            byte[] ret = null;

            {
                XmlWriter writer = null;
                MemoryStream memStream = null;
                byte[] xmlBuffer = null;

                string strTmp = null;

                m_XmlSettings.Indent = false;
                m_XmlSettings.OmitXmlDeclaration = true;
                writer = null;

                strRootTag = null;
                // Only unit types 512 and 523 are supported, each choosing its own root tag; any
                // other type returns null before any stream is created, so the caller must check
                // for null.
                if (nUnitType == 512)
                {
                    strRootTag = string.Format("DECODER");
                }
                else if (nUnitType == 523)
                {
                    strRootTag = string.Format("VMG");
                }
                else
                {
                    ret = null;
                    return ret;
                }

                memStream = new MemoryStream();
                writer = XmlWriter.Create(memStream, m_XmlSettings);
                


                writer.WriteStartElement(strRootTag);
                writer.WriteElementString("OID", strOID);
                writer.WriteElementString("Address", strIpAddress);
                

                writer.WriteEndElement(); // root

                writer.Flush();
                xmlBuffer = null;
                xmlBuffer = new byte[memStream.Length - 3];
                memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
                int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
                writer.Close();
                memStream.Close();

                ret = xmlBuffer;
            }
            return ret;
        }

        /**
		@brief 이벤트 액션 정보를 가져오기 위한 요청 Data를 Xml 형태로 생성하는 함수.
		@param 
			- Log logInfo
                로그 정보 Class.
            - bool bUpdate
                사용되지 않음.             
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakeGetEventActionData(CommonLib.Control.Log logInfo, bool bUpdate)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;

            byte[] ret = null;

            string strTmp = null;

            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            memStream = new MemoryStream();

            writer = XmlWriter.Create( memStream, m_XmlSettings);

            writer.WriteStartElement("EventMessage");
            writer.WriteElementString("SourceType", string.Format("{0}", (uint)logInfo.m_nType));
            writer.WriteElementString("SourceID", string.Format("{0}", logInfo.m_nUID));
            writer.WriteEndElement(); // EventMessage

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;

            return ret;
        }

        /**
		@brief 이벤트 타입 정보 Data를 Xml 형태로 생성하는 함수.
		@param 
			- EventInfo Obj
                Xml로 생성될 이벤트 타입 정보 Class.
            - bool bUpdate
                사용되지 않음.             
		@return
            생성된 Xml의 스트림 byte[] 반환.
		*/
        public byte[] MakeEventTypeData(EventInfo Obj, bool bUpdate)
        {
            XmlWriter writer = null;
            MemoryStream memStream = null;
            byte[] xmlBuffer = null;
             EventInfo obj = null;
            byte[] ret = null;

            string strTmp = null;


            m_XmlSettings.Indent = false;
            m_XmlSettings.OmitXmlDeclaration = true;
            writer = null;
            
            memStream = new MemoryStream();
            obj = Obj;
            writer = XmlWriter.Create(memStream, m_XmlSettings);
            writer.WriteStartElement("EventTypeList");

            writer.WriteStartElement("EventType");

            writer.WriteElementString("value", string.Format("{0}", (uint)obj.m_nLogType));
            // The external flag becomes 1 or 0.
            writer.WriteElementString("type", string.Format("{0}", (obj.m_bExternal == true) ? 1 : 0 ));
            writer.WriteElementString("name", string.Format("{0}", obj.m_strName));
            // ColorTranslator.ToHtml gives a known color's name (for example "Red") rather than a
            // hex code, and otherwise "#RRGGBB". Alpha is never written.
            writer.WriteElementString("color", string.Format("{0}", ColorTranslator.ToHtml(obj.m_Color)));          // color
            writer.WriteElementString("filter", string.Format("{0}", (uint)obj.m_nUseType));

            writer.WriteEndElement(); // EventType

            writer.WriteEndElement(); // EventTypeList

            writer.Flush();
            xmlBuffer = null;
            xmlBuffer = new byte[memStream.Length - 3];
            memStream.Seek(3, SeekOrigin.Begin);               // 3byte UTF-8의 Preamble을 제거
            int nRead = memStream.Read(xmlBuffer, 0, (int)(memStream.Length - 3));
            writer.Close();
            memStream.Close();

            ret = xmlBuffer;
            return ret;
        }

        public string base64Encode(string data)
        {
            try
            {
                // This array is replaced on the next line; GetBytes allocates its own buffer of
                // the UTF-8 length.
                byte[] encData_byte = new byte[data.Length];
                encData_byte = System.Text.Encoding.UTF8.GetBytes(data);
                string encodedData = Convert.ToBase64String(encData_byte);

                return encodedData;
            }
            catch (Exception)
            {
                Console.WriteLine("Error in base64Encode.");
                return "";
            }
        }

        /**
		@brief 문자열의 타입을 바꾸는 함수.
		@param 
			- string strSrc
                소스 문자열
            - sbyte* szDest
                변경된 타입의 문자열
            - int length
                문자열의 길이정보
		*/
        public unsafe static void ConvertStringToChar(string strSrc, sbyte* szDest, int length)
        {

            IntPtr pRef = IntPtr.Zero;

            // A source of length characters or more is cut to length-1 characters so strcpy_s has
            // room for the terminator within length bytes. Example: length 8 keeps 7 characters
            // plus the terminating NUL.
            if (strSrc.Length >= length)
            {
                // The ANSI conversion can give more bytes than characters for multibyte code
                // pages, so the cut is by characters, not bytes.
                pRef = Marshal.StringToHGlobalAnsi(strSrc.Substring(0, length - 1));
            }
            else
            {
                pRef = Marshal.StringToHGlobalAnsi(strSrc);
            }
            Module1.strcpy_s( szDest, (uint)length, (sbyte*)pRef.ToPointer());
            // The unmanaged copy made by StringToHGlobalAnsi must be freed here whatever strcpy_s
            // does, or it leaks on every call.
            Marshal.FreeHGlobal(pRef);

        }
        /**
		@brief 문자열의 타입을 반대로 바꾸는 함수.
		@param 
			- sbyte* szScr
                타입이 바뀌여진 소스 문자열
            - ref string strDst
                타입이 변경된 이전의 문자열. (참조형)
		*/
        public unsafe static void ConvertCharToString(sbyte* szSrc, ref string strDst)
        {
            // One is added to strlen so the terminating NUL is copied too; it is removed again
            // after decoding.
            int nLength = (int)Module1.strlen(szSrc) + 1;

            Byte[] smByte = new byte[nLength];

            Marshal.Copy((IntPtr)szSrc, smByte, 0, nLength);
            // GetEncoding(0) is the system default ANSI code page, matching the
            // StringToHGlobalAnsi used on the way in.
            strDst = System.Text.Encoding.GetEncoding(0).GetString(smByte, 0, nLength);

            int index = strDst.IndexOf('\0');
            if (index > -1)
                strDst = strDst.Remove(index);

        }
        /**
		@brief 바이너리 문자열을 일반 문자열로 바꾸는 함수.
		@param 
			- byte[] aByte
                바이너리 문자열
            - ref string strDst
                변경된  문자열 (참조형)
            - int length
                문자열의 길이.
		*/
        public static void ConvertByteToString(byte[] aByte, ref string strDst, int length)
        {
            // length must not be more than aByte.Length, or GetString throws.
            strDst = System.Text.Encoding.GetEncoding(0).GetString(aByte, 0, length);
            
            // Everything from the first NUL onward is dropped, so a fixed-size buffer padded with
            // zeros gives just the text before the padding.
            int index = strDst.IndexOf('\0');
            if (index > -1)
                strDst = strDst.Remove(index);
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only managed state is released, and only when disposing; there is no finalizer path
            // that touches m_XmlSettings.
            if (disposing)
            {
                this.ReleaseSettings();
            }
         }

        public void Dispose() 
        {
            this.Dispose(true);
            // SuppressFinalize follows the standard dispose pattern so a subclass finalizer does
            // not run again after explicit disposal.
            System.GC.SuppressFinalize(this);
        }

    }
}
