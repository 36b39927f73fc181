/*
 * Stores login, system, monitor, unit and layout settings in one XML file. The root holds one
 * container element per category, each container holds record elements, and each record's children
 * are named values. The public Insert, Update, Get, Select and Delete methods turn settings
 * objects into BaseXMLElement key-value records, or back, through the private Select, Add, Update
 * and Delete helpers. Each helper rereads the whole file under a lock on the instance, changes the
 * loaded document and saves it, so the file on disk, not m_XMLDoc, holds the current state.
 * Missing elements fall back to the defaults of freshly built settings objects, and most failures
 * are logged to Trace rather than thrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic; //for List<T>
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.XMLDataBaseLib;
using CommonLib.XMLDataBaseLib.XMLElements;

namespace CommonLib
{
    /// <summary>
    /// Locking on the instance serializes the file operations of this one object only; other
    /// instances or processes using the same path are not excluded.
    /// </summary>
    public class XMLManager : IDisposable
    {
        //for XMLFile
        private XmlDocument m_XMLDoc;
        /// <summary>
        /// Path used by ReadXML and by every save; m_XMLDoc above is overwritten with a fresh load
        /// at the start of each helper call, so it only holds the result of the last read.
        /// </summary>
        private string m_strXmlFileName;

        /// <summary>
        /// Opening a manager also rewrites part of the file: a missing file is created with
        /// defaults, and all existing Unit records are replaced by one base unit, so Unit data
        /// never survives from one construction to the next.
        /// </summary>
        public XMLManager(string strXmlFile)
        {
            // The skeleton must exist before ReadXML and the helpers run, because they all expect
            // the root and its category containers to be present.
            if (File.Exists(strXmlFile) == false)
            {
                CreateInitXMLFile(strXmlFile);
            }
            // Set after creation because CreateInitXMLFile(string) takes the path as an argument,
            // while ReadXML and the helpers read it from this field.
            m_strXmlFileName = strXmlFile;
            // If loading fails this is null, and the helpers that reload it log a null-reference
            // error from DocumentElement instead of throwing.
            m_XMLDoc = ReadXML();
            SystemInfo system;
            // GetSystemInfo answers with default settings when the System record is missing or
            // unreadable, and the resulting object supplies the UID and parent of the base unit
            // below.
            if ((system = GetSystemInfo()) == null)
            {
                system = new SystemInfo();
                InsertSystemInfo(system);
            }
            // Null compare values make Delete empty the whole Unit container before the single
            // base unit is appended.
            Delete("Unit", null, null);
            InsertBaseUnit(system);
        }
        /// <summary>
        /// destructor
        /// </summary>
        ~XMLManager()
        {
        }
        /// <summary>
        /// Dispose에 대한 것임
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Make HXMLDocuemnt file
        /// </summary>
        /// <param name="FileName">XML File Name</param>
        public void CreateInitXMLFile(string FileName)
        {
            //XML element 생성을 위한 목록 생성
            List<BaseXMLElement> m_listElements = new List<BaseXMLElement>();
            // Each of these four category containers gets one record filled with that element
            // class's default values; Monitor and Layout are written separately below.
            m_listElements.Add(new XMLLogin());
            m_listElements.Add(new XMLSystem());
            m_listElements.Add(new XMLUnit());
            m_listElements.Add(new XMLVersion());

            // Encoding.Unicode makes the file UTF-16; the writer overwrites any file at FileName
            // and is not inside a try block, so an I/O error reaches the caller.
            XmlTextWriter xmlWriter = new XmlTextWriter(FileName, System.Text.Encoding.Unicode);
            xmlWriter.Formatting = System.Xml.Formatting.Indented;
            //XML 파일 생성 시작
            xmlWriter.WriteStartDocument();
            // Root element that every helper reaches through DocumentElement; the category
            // containers become its direct children, which is where SelectSingleNode(ElementName)
            // later finds them.
            xmlWriter.WriteStartElement("dalbeRex_System");

            //List에 존재하는 정보로 XML element 생성
            foreach (BaseXMLElement element in m_listElements)
            {
                // Two levels are opened per category, a container named ElementName holding one
                // record named SubElementName, and each key-value entry becomes a child element of
                // that record.
                xmlWriter.WriteStartElement(element.ElementName);
                xmlWriter.WriteStartElement(element.SubElementName);
                foreach (DictionaryEntry item in element.m_listXMLElement)
                {
                    // Values are stored as their ToString text, which the Convert helpers at the
                    // end of the class parse back when reading.
                    xmlWriter.WriteElementString(item.Key.ToString(), item.Value.ToString());
                }
                // Closes the record and then the container, mirroring the two opens above.
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }

            //모니터 레이아웃 정보가 있는 XML element를 생성
            {
                List<BaseXMLElement> m_listMonitorBuf = new List<BaseXMLElement>();
                {
                    // A default SystemInfo supplies the monitor entries, giving one Monitor record
                    // per element of its m_Monitor array.
                    SystemInfo systeminfo = new SystemInfo();
                    {
                        for (int x = 0; x < systeminfo.m_Monitor.Length; x++)
                        {
                            XMLMonitor xmlMonitor = new XMLMonitor();
                            // Each record's values are built from the matching monitor entry.
                            xmlMonitor.InitElement(systeminfo.m_Monitor[x]);
                            m_listMonitorBuf.Add(xmlMonitor);
                        }

                        // Unlike the loop above, this container gets several records, one per
                        // monitor entry, and no default record of its own.
                        xmlWriter.WriteStartElement("Monitor");
                        foreach (BaseXMLElement item in m_listMonitorBuf)
                        {
                            xmlWriter.WriteStartElement(item.SubElementName);			// <Monitor>
                            foreach (DictionaryEntry entry in item.m_listXMLElement)
                            {
                                xmlWriter.WriteElementString(entry.Key.ToString(), entry.Value.ToString());
                            }
                            xmlWriter.WriteEndElement();				// </Monitor>
                        }
                        xmlWriter.WriteEndElement();
                        // The Layout container starts empty; InsertLayout appends to it, and
                        // GetNextLayoutGuid then starts numbering at 1.
                        xmlWriter.WriteStartElement("Layout");
                        xmlWriter.WriteEndElement();

                        // WriteEndDocument also closes the still-open root element, so it needs no
                        // explicit WriteEndElement.
                        xmlWriter.WriteEndDocument();
                        xmlWriter.Flush();
                        // Closing releases the file so ReadXML in the constructor can load it.
                        xmlWriter.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 초기화하는 XML 파일 생성
        /// 멀티 뷰 화면 추가함..
        /// </summary>
        public void CreateInitXMLFile()
        {
            //XML element 생성을 위한 목록 생성
            List<BaseXMLElement> m_listElements = new List<BaseXMLElement>();
            // Works on an already constructed manager: it replaces the whole file at
            // m_strXmlFileName and gives every category, Layout and Monitor included, exactly one
            // default record, unlike the path overload's per-monitor records and empty Layout
            // container.
            m_listElements.Add(new XMLLayout());
            m_listElements.Add(new XMLLogin());
            m_listElements.Add(new XMLMonitor());
            m_listElements.Add(new XMLSystem());
            m_listElements.Add(new XMLUnit());
            m_listElements.Add(new XMLVersion());

            // Same UTF-16 indented output as the path overload; any write error reaches the
            // caller, and all earlier settings in the file are lost.
            XmlTextWriter xmlWriter = new XmlTextWriter(m_strXmlFileName, System.Text.Encoding.Unicode);
            xmlWriter.Formatting = System.Xml.Formatting.Indented;
            //XML 파일 생성 시작
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("dalbeRex_System");

            //List에 존재하는 정보로 XML element 생성
            foreach (BaseXMLElement element in m_listElements)
            {
                xmlWriter.WriteStartElement(element.ElementName);
                xmlWriter.WriteStartElement(element.SubElementName);
                foreach (DictionaryEntry item in element.m_listXMLElement)
                {
                    xmlWriter.WriteElementString(item.Key.ToString(), item.Value.ToString());
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }

            // As above, WriteEndDocument closes the root element.
            xmlWriter.WriteEndDocument();
            xmlWriter.Flush();
            xmlWriter.Close();
        }

        /// <summary>
        /// Read XML
        /// </summary>
        /// <returns>XML Document</returns>
        private XmlDocument ReadXML()
        {
            // Returns a new document on each call, or null after logging any load or parse error;
            // callers then fail on DocumentElement inside their own try blocks.
            try
            {
                XmlDocument XMLDoc = new XmlDocument();
                // A null resolver stops Load from fetching external DTDs or entities referenced by
                // the file.
                XMLDoc.XmlResolver = null;
                XMLDoc.Load(m_strXmlFileName);
                XmlElement RootElement = XMLDoc.DocumentElement;
                return XMLDoc;

            }
            catch (Exception ex)
            {
                Trace.WriteLine("[XMLConsole] ReadXML" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 로그인 정보를 입력받아 로그인 XML Element 삽입
        /// </summary>
        /// <param name="unit">로그인 정보</param>
        /// <returns>insert성공여부</returns>
        public int InsertLogInInfo(LogInInfo unit)
        {
            try
            {
                // Removes every Login record first, so the file keeps at most one login record,
                // the one appended below.
                Delete("Login", null, null);
                XMLLogin LOGIN = new XMLLogin();
                //DB제작 불가로 파일로 저장
                StrongPW pw = new StrongPW();
                // StrongPW turns the ID and password into bytes, and Base64 makes those bytes
                // storable as element text; GetLogInInfo decodes the Base64 first and then
                // decrypts.
                LOGIN.m_listXMLElement["ID"] = Convert.ToBase64String(pw.EncryptPW(unit.m_strID));
                LOGIN.m_listXMLElement["Password"] = Convert.ToBase64String(pw.EncryptPW(unit.m_strPassword));
                LOGIN.m_listXMLElement["Address"] = unit.m_strAddress;
                LOGIN.m_listXMLElement["Port"] = unit.m_nPort;
                LOGIN.m_listXMLElement["IsLocalAccess"] = unit.m_IsLocalAccess;
                LOGIN.m_listXMLElement["IsSaveID"] = unit.m_IsSaveID;
                LOGIN.m_listXMLElement["IsAutoLogin"] = unit.m_IsAutoLogIn;

                // Stored as 1 or 0; ConvertBoolean reads "0" back as false and "1" as true.
                LOGIN.m_listXMLElement["IsMulticast"] = unit.m_bMulticast ? 1 : 0;

                LOGIN.m_listXMLElement["SMSelectedType"] = unit.m_nSMSelectedType;
                // Add and Delete log and swallow their own errors, so the result reflects only
                // failures while building the record here.
                Add(LOGIN);
                LOGIN.Dispose();
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole]InsertLoginInfo " + ex.Message);
                // 65535 is this class's general error code; 0 means the record was built and
                // handed to Add.
                return 65535;

            }
            return 0;
        }

        /// <summary>
        /// 설정된 로그인 정보를 가져옴
        /// </summary>
        /// <returns>LogInInfo</returns>
        public LogInInfo GetLogInInfo()
        {
            // Created before the try so a failed read still returns an object, keeping any fields
            // set before the failure and defaults for the rest.
            LogInInfo LoginInfo = new LogInInfo();
            try
            {
                // Select returns the Login container, not a record; if the container is missing,
                // GetEnumerator throws and the defaults come back.
                XmlNode nodelist = Select("Login");
                IEnumerator myEnum = nodelist.GetEnumerator();
                XmlNode newxmlnode;
                StrongPW pw = new StrongPW();
                while (myEnum.MoveNext())
                {
                    newxmlnode = (XmlNode)myEnum.Current;

                    // For a missing ID or Password the fallback is the default value's text, which
                    // is then Base64-decoded and decrypted too; text that is not valid Base64
                    // throws and ends the read.
                    LoginInfo.m_strID = pw.DecryptPW(Convert.FromBase64String(GetTextFromNode(ref newxmlnode, "ID", LoginInfo.m_strID)));
                    LoginInfo.m_strPassword = pw.DecryptPW(Convert.FromBase64String(GetTextFromNode(ref newxmlnode, "Password", LoginInfo.m_strPassword)));
                    LoginInfo.m_strAddress = GetTextFromNode(ref newxmlnode, "Address", LoginInfo.m_strAddress);
                    // Port and the three flags go through ConvertUint32, so negative or
                    // non-numeric stored text throws and ends the read at that field.
                    LoginInfo.m_nPort = ConvertUint32(GetTextFromNode(ref newxmlnode, "Port", LoginInfo.m_nPort));
                    LoginInfo.m_IsLocalAccess = ConvertUint32(GetTextFromNode(ref newxmlnode, "IsLocalAccess", LoginInfo.m_IsLocalAccess));
                    LoginInfo.m_IsSaveID = ConvertUint32(GetTextFromNode(ref newxmlnode, "IsSaveID", LoginInfo.m_IsSaveID));
                    LoginInfo.m_IsAutoLogIn = ConvertUint32(GetTextFromNode(ref newxmlnode, "IsAutoLogin", LoginInfo.m_IsAutoLogIn));

                    LoginInfo.m_bMulticast = ConvertBoolean(GetTextFromNode(ref newxmlnode, "IsMulticast",
                        LoginInfo.m_bMulticast));

                    LoginInfo.m_nSMSelectedType = ConvertInt32(GetTextFromNode(ref newxmlnode, "SMSelectedType", LoginInfo.m_nSMSelectedType));

                    // Only the first Login record is read; InsertLogInInfo keeps just one anyway.
                    break;
                }
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole]GetLogInInfo " + ex.Message);
            }
            return LoginInfo;
        }

        /// <summary>
        /// 유닛 정보를 입력 받아서 유닛 XML Element 삽입
        /// </summary>
        /// <param name="unit"></param>
        private int InsertBaseUnit(BaseObj unit)
        {
            // The using block disposes the record whether Add succeeds or the catch returns 65535.
            using (XMLUnit xmlUnit = new XMLUnit())
            {
                try
                {
                    // The UID and parent come from the given object, while the name is fixed and
                    // the other fields are empty or 0; Add appends without looking for an existing
                    // unit, which is why the constructor empties the Unit container first.
                    xmlUnit.m_listXMLElement["UID"] = unit.Uuid.ToString();
                    xmlUnit.m_listXMLElement["ParentUID"] = unit.ParentUuid;
                    xmlUnit.m_listXMLElement["Name"] = "dalbeRex ConsoleStudio";
                    xmlUnit.m_listXMLElement["NameExt"] = "";
                    xmlUnit.m_listXMLElement["Description"] = "";
                    xmlUnit.m_listXMLElement["Type"] = 0;
                    xmlUnit.m_listXMLElement["Status"] = 0;
                    Add(xmlUnit);
                    return 0;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[XMLConsole] InsertBaseUnit " + ex.Message);
                    return 65535;
                }
            }
        }

        /// <summary>
        /// 시스템 정보를 입력 받아서 시스템 XML Element 삽입
        /// 기존 시스템 정보가 존재하는 경우 삭제
        /// </summary>
        /// <param name="system"></param>
        private int InsertSystemInfo(SystemInfo system)
        {
            // Returns -1 for null, 0 after writing, and 65535 if building a record throws; both
            // the System record and all Monitor records are replaced.
            if (system == null)
            {
                return -1;
            }
            XMLSystem xmlSystem = null;

            try
            {
                // Deleting every System record first keeps exactly one, which GetSystemInfo relies
                // on when it reads only the first.
                Delete("System", null, null);
                xmlSystem = new XMLSystem();
                // Most flags below are stored as 1 or 0, but UseCUDADecoder and EnableMiniMapMode
                // store the bool itself as "True" or "False"; ConvertBoolean accepts both forms
                // when reading.
                xmlSystem.m_listXMLElement["UID"] = system.Uuid;
                xmlSystem.m_listXMLElement["Version"] = system.m_strVersion;
                // Enum values are stored as ints so the text is digits that ConvertInt32 can parse
                // back; an enum member with value 2 is written as "2".
                xmlSystem.m_listXMLElement["Language"] = Convert.ToInt32(system.m_nLanguage);
                xmlSystem.m_listXMLElement["KeepAspectRatio"] = system.m_bKeepAspectRatio ? 1 : 0;
                xmlSystem.m_listXMLElement["KeepLastEnvironment"] = system.m_bKeepLastEnvironment ? 1 : 0;
                xmlSystem.m_listXMLElement["UseInstantViewer"] = system.m_bUseInstantViewer ? 1 : 0;
                xmlSystem.m_listXMLElement["ViewDisconnectedCamera"] = system.m_bViewDisconnectedCamera ? 1 : 0;
                xmlSystem.m_listXMLElement["ViewCameraNameOfDevice"] = system.m_bViewCamName2 ? 1 : 0;
                xmlSystem.m_listXMLElement["FullScreen"] = system.m_bFullScreen ? 1 : 0;
                xmlSystem.m_listXMLElement["FullDecChannel"] = system.m_nFullDecChannel;
                xmlSystem.m_listXMLElement["UseLowVideoUID"] = system.m_nUseLowVideoUID;
                xmlSystem.m_listXMLElement["DateFormat"] = Convert.ToInt32(system.m_nDateFormat);
                xmlSystem.m_listXMLElement["TimeFormat"] = Convert.ToInt32(system.m_nTimeFormat);
                xmlSystem.m_listXMLElement["DisplayOSD"] = Convert.ToInt32(system.m_nDisplayOSD);
                xmlSystem.m_listXMLElement["CapturePath"] = system.m_strCapturePath;
                xmlSystem.m_listXMLElement["ShowCapturePath"] = system.m_bShowCapturePath ? 1 : 0;
                xmlSystem.m_listXMLElement["RecordPath"] = system.m_strRecordPath;
                xmlSystem.m_listXMLElement["ShowRecordPath"] = system.m_bShowRecordPath ? 1 : 0;
                xmlSystem.m_listXMLElement["RecordDuration"] = system.m_nRecordDuration;
                xmlSystem.m_listXMLElement["EventSingleMode"] = system.m_nEventSingleMode;
                xmlSystem.m_listXMLElement["PrintFormat"] = Convert.ToInt32(system.m_nPrintFormat);
                xmlSystem.m_listXMLElement["RecordFileType"] = Convert.ToInt32(system.m_nRecFileType);
                xmlSystem.m_listXMLElement["SecBackupPassword"] = system.m_bSecBackupPassword ? 1 : 0;
                xmlSystem.m_listXMLElement["AutoLock"] = system.m_nAutoLock;
                xmlSystem.m_listXMLElement["AutoLockType"] = system.m_nAutoLockType;
                xmlSystem.m_listXMLElement["BufferringSec"] = system.m_nBufferingSec;
                xmlSystem.m_listXMLElement["UseCUDADecoder"] = system.m_bUseCUDADecoder;
                xmlSystem.m_listXMLElement["CUDADecChannelCnt"] = system.m_nCUDADecChannelCnt;
                xmlSystem.m_listXMLElement["InstantViewerCount"] = system.m_nInstantViewerCount;
                xmlSystem.m_listXMLElement["InstantDiscardDuration"] = system.m_nInstantDiscardDuration;
                xmlSystem.m_listXMLElement["InstantPlayDuration"] = system.m_nInstantPlayDuration;
                xmlSystem.m_listXMLElement["InstantAutoRecord"] = system.m_nInstantAutoRecord;
                xmlSystem.m_listXMLElement["InstantLocation"] = system.m_nInstantLocation;
                xmlSystem.m_listXMLElement["InstantSize"] = system.m_nInstantSize;
                xmlSystem.m_listXMLElement["SoundLoop"] = Convert.ToInt32(system.m_nSoundLoopType);
                xmlSystem.m_listXMLElement["SoundFileName"] = system.m_strSoundFileName;
                xmlSystem.m_listXMLElement["DisplayIVRule"] = system.m_bDisplayIVRule ? 1 : 0;
                xmlSystem.m_listXMLElement["DisplayIVResult"] = system.m_bDisplayIVResult ? 1 : 0;
                xmlSystem.m_listXMLElement["MediaCloseInSingle"] = system.m_bMediaCloseInSingle ? 1 : 0;
                xmlSystem.m_listXMLElement["EventMapLink"] = system.m_bEventMapLink ? 1 : 0;
                xmlSystem.m_listXMLElement["DeblockingChannel"] = system.m_nDeblockingChannel;
                xmlSystem.m_listXMLElement["RecordMinFreeSpace"] = system.m_nRecordMinFreeSpace;
                xmlSystem.m_listXMLElement["EventMoveMapIcon"] = system.m_bEventMoveMapIcon ? 1 : 0;
                xmlSystem.m_listXMLElement["SeqPlayPreTime"] = system.m_nSeqPlayPreTime;
                xmlSystem.m_listXMLElement["SeqPlayPostTime"] = system.m_nSeqPlayPostTime;
                xmlSystem.m_listXMLElement["PlaybackPreTime"] = system.m_nInstantPlayPreTime;
                xmlSystem.m_listXMLElement["EnableMiniMapMode"] = system.m_bEnableMiniMapMode;
                // Ratios outside 0.3 to 1 are written as 0.5: 0.2 and 1.5 both become 0.5, while
                // 0.3 and 1 are kept as they are.
                if (system.m_fMiniMapSizeRatio >= 0.3f && system.m_fMiniMapSizeRatio <= 1f)
                {
                    xmlSystem.m_listXMLElement["MiniMapSizeRatio"] = system.m_fMiniMapSizeRatio;
                }
                else
                {
                    xmlSystem.m_listXMLElement["MiniMapSizeRatio"] = 0.5f;
                }
                // The cast and Convert.ToInt32 store the position as digits, matching the int
                // fallback used when reading.
                xmlSystem.m_listXMLElement["MiniMapPos"] = Convert.ToInt32((int)system.m_nMiniMapPos);
                xmlSystem.m_listXMLElement["AutoSequence"] = system.m_bAtuoSequence ? 1 : 0;
                xmlSystem.m_listXMLElement["ControllerModel"] = Convert.ToInt32(system.m_nControllerModel);
                xmlSystem.m_listXMLElement["ControllerEnable"] = system.m_bControllerEnable ? 1 : 0;
                xmlSystem.m_listXMLElement["NewEventDiscardTime"] = system.m_nNewEventDiscardTime;

                // These three keys carry a "b" prefix in the file, and GetSystemInfo reads them
                // under the same spelling.
                xmlSystem.m_listXMLElement["bMultiCast"] = system.m_bMulticast ? 1 : 0;
                xmlSystem.m_listXMLElement["bUseDigitSigniture"] = system.m_bUseDigitSignature ? 1 : 0;
                xmlSystem.m_listXMLElement["bUseDocking"] = system.m_bUseDocking ? 1 : 0;

                // Add reloads, appends and saves; after it the monitor part does one more delete
                // and one Add per monitor, each rereading and saving the file, so if a later step
                // throws, the System record already written stays on disk.
                Add(xmlSystem);

                Delete("Monitor", null, null);
                // Needs system.m_Monitor to hold at least MAX_MULTIPLE_MONITOR non-null entries; a
                // shorter array or a null entry throws and returns 65535 with the Monitor
                // container only partly rewritten.
                for (int i = 0; i < DEF_VALUE.MAX_MULTIPLE_MONITOR; i++)
                {
                    SystemInfo.Monitor monitorData = system.m_Monitor[i];
                    XMLMonitor xmlData = new XMLMonitor();
                    xmlData.m_listXMLElement["Index"] = monitorData.m_nIndex;
                    xmlData.m_listXMLElement["IsEnable"] = monitorData.m_bEnable ? 1 : 0;
                    xmlData.m_listXMLElement["MonitorID"] = monitorData.m_nMonitorIndex;
                    xmlData.m_listXMLElement["MaxTileCount"] = monitorData.m_nMaxTile;
                    xmlData.m_listXMLElement["SequenceDuration"] = monitorData.m_nSequenceDuration;
                    for (int layoutIndex = 0; layoutIndex < DEF_VALUE.MAX_SEQUENCE_LAYOUT_NUM; layoutIndex++)
                    {
                        // Every record gets SeqLayout1 through SeqLayoutN for N equal to
                        // MAX_SEQUENCE_LAYOUT_NUM; with two entries in m_lstSequence, SeqLayout1
                        // and SeqLayout2 hold them and the rest hold the empty Guid, which
                        // GetSystemInfo reads back as Guid.Empty.
                        xmlData.m_listXMLElement["SeqLayout" + (layoutIndex + 1)] =
                            (layoutIndex < monitorData.m_lstSequence.Count ? monitorData.m_lstSequence[layoutIndex] : new Guid());
                    }
                    Add(xmlData);
                    xmlData.Dispose();
                }
                return 0;
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole] UpdateSystemInfo " + ex.Message);
                return 65535;
            }
            finally
            {
                // xmlSystem is disposed on both the success and the error return once it has been
                // created.
                if (xmlSystem != null)
                {
                    xmlSystem.Dispose();
                }
            }
        }

        /// <summary>
        /// 시스템 정보를 입력 받아서 시스템 XML Element 갱신
        /// </summary>
        /// <param name="system">시스템 정보</param>
        /// <returns>update성공여부</returns>
        public int UpdateSystemInfo(SystemInfo system)
        {
            // Updating is the same operation as inserting: the System record and all Monitor
            // records are deleted and written again from system.
            return InsertSystemInfo(system);
        }

        /// <summary>
        /// 설정된 시스템 정보 로드
        /// </summary>
        /// <returns>SystemInfo</returns>
        public SystemInfo GetSystemInfo()
        {
            // Reads the first System record and then the Monitor records into a new SystemInfo;
            // any element missing from the file keeps the value SystemInfo's constructor gave it.
            XmlNode itemnode = null;
            try
            {
                // If the container is missing, GetEnumerator throws and a default SystemInfo is
                // returned; if it is empty, the loop never runs and the final return gives the
                // same default.
                XmlNode nodelist = Select("System");
                IEnumerator myEnum = nodelist.GetEnumerator();
                myEnum.Reset();
                while (myEnum.MoveNext())
                {
                    itemnode = (XmlNode)myEnum.Current;
                    SystemInfo system = new SystemInfo();

                    system.m_strVersion = GetTextFromNode(ref itemnode, "Version", system.m_strVersion);
                    // Enum fields pass an enum value as fallback, whose ToString is a member name;
                    // ConvertInt32 accepts only "NONE" and throws on any other name, so a missing
                    // enum element ends the read with a default SystemInfo.
                    system.m_nLanguage = (LANGUAGE_TYPE)(ConvertInt32(GetTextFromNode(ref itemnode, "Language", system.m_nLanguage)));
                    system.m_bKeepAspectRatio = ConvertBoolean(GetTextFromNode(ref itemnode, "KeepAspectRatio", system.m_bKeepAspectRatio));
                    system.m_bKeepLastEnvironment = ConvertBoolean(GetTextFromNode(ref itemnode, "KeepLastEnvironment", system.m_bKeepLastEnvironment));
                    system.m_bUseInstantViewer = ConvertBoolean(GetTextFromNode(ref itemnode, "UseInstantViewer", system.m_bUseInstantViewer));
                    system.m_bViewDisconnectedCamera = ConvertBoolean(GetTextFromNode(ref itemnode, "ViewDisconnectedCamera", system.m_bViewDisconnectedCamera));
                    system.m_bViewCamName2 = ConvertBoolean(GetTextFromNode(ref itemnode, "ViewCameraNameOfDevice", system.m_bViewCamName2));
                    system.m_bFullScreen = ConvertBoolean(GetTextFromNode(ref itemnode, "FullScreen", system.m_bFullScreen));
                    system.m_nFullDecChannel = ConvertInt32(GetTextFromNode(ref itemnode, "FullDecChannel", system.m_nFullDecChannel));
                    system.m_nUseLowVideoUID = ConvertInt32(GetTextFromNode(ref itemnode, "UseLowVideoUID", system.m_nUseLowVideoUID));
                    system.m_nDateFormat = (DATE_FORMAT_TYPE)(ConvertInt32(GetTextFromNode(ref itemnode, "DateFormat", system.m_nDateFormat)));
                    system.m_nTimeFormat = (TIME_FORMAT_TYPE)(ConvertInt32(GetTextFromNode(ref itemnode, "TimeFormat", system.m_nTimeFormat)));
                    system.m_nDisplayOSD = (DISPLAY_OSD_TYPE)(ConvertInt32(GetTextFromNode(ref itemnode, "DisplayOSD", system.m_nDisplayOSD)));
                    system.m_strCapturePath = GetTextFromNode(ref itemnode, "CapturePath", system.m_strCapturePath);
                    system.m_bShowCapturePath = ConvertBoolean(GetTextFromNode(ref itemnode, "ShowCapturePath", system.m_bShowCapturePath));
                    system.m_strRecordPath = GetTextFromNode(ref itemnode, "RecordPath", system.m_strRecordPath);
                    system.m_bShowRecordPath = ConvertBoolean(GetTextFromNode(ref itemnode, "ShowRecordPath", system.m_bShowRecordPath));
                    system.m_nRecordDuration = ConvertInt32(GetTextFromNode(ref itemnode, "RecordDuration", system.m_nRecordDuration));
                    system.m_nEventSingleMode = ConvertInt32(GetTextFromNode(ref itemnode, "EventSingleMode", system.m_nEventSingleMode));
                    system.m_nPrintFormat = (PRINT_FORMAT_TYPE)(ConvertInt32(GetTextFromNode(ref itemnode, "PrintFormat", system.m_nPrintFormat)));
                    system.m_nRecFileType = (RECORD_FILE_TYPE)(ConvertInt32(GetTextFromNode(ref itemnode, "RecordFileType", system.m_nRecFileType)));
                    system.m_bSecBackupPassword = ConvertBoolean(GetTextFromNode(ref itemnode, "SecBackupPassword", system.m_bSecBackupPassword));
                    system.m_nAutoLock = ConvertInt32(GetTextFromNode(ref itemnode, "AutoLock", system.m_nAutoLock));
                    system.m_nAutoLockType = ConvertInt32(GetTextFromNode(ref itemnode, "AutoLockType", system.m_nAutoLockType));
                    system.m_nBufferingSec = ConvertInt32(GetTextFromNode(ref itemnode, "BufferringSec", system.m_nBufferingSec));
                    system.m_bUseCUDADecoder = ConvertBoolean(GetTextFromNode(ref itemnode, "UseCUDADecoder", system.m_bUseCUDADecoder));
                    system.m_nCUDADecChannelCnt = ConvertInt32(GetTextFromNode(ref itemnode, "CUDADecChannelCnt", system.m_nCUDADecChannelCnt));
                    system.m_nInstantViewerCount = ConvertInt32(GetTextFromNode(ref itemnode, "InstantViewerCount", system.m_nInstantViewerCount));
                    system.m_nInstantDiscardDuration = ConvertInt32(GetTextFromNode(ref itemnode, "InstantDiscardDuration", system.m_nInstantDiscardDuration));
                    system.m_nInstantPlayDuration = ConvertInt32(GetTextFromNode(ref itemnode, "InstantPlayDuration", system.m_nInstantPlayDuration));
                    system.m_nInstantAutoRecord = ConvertInt32(GetTextFromNode(ref itemnode, "InstantAutoRecord", system.m_nInstantAutoRecord));
                    system.m_nInstantLocation = ConvertInt32(GetTextFromNode(ref itemnode, "InstantLocation", system.m_nInstantLocation));
                    system.m_nInstantSize = ConvertInt32(GetTextFromNode(ref itemnode, "InstantSize", system.m_nInstantSize));
                    system.m_nSoundLoopType = (SOUND_LOOP_TYPE)(ConvertInt32(GetTextFromNode(ref itemnode, "SoundLoop", system.m_nSoundLoopType)));
                    system.m_strSoundFileName = GetTextFromNode(ref itemnode, "SoundFileName", system.m_strSoundFileName);
                    system.m_bDisplayIVRule = ConvertBoolean(GetTextFromNode(ref itemnode, "DisplayIVRule", system.m_bDisplayIVRule));
                    system.m_bDisplayIVResult = ConvertBoolean(GetTextFromNode(ref itemnode, "DisplayIVResult", system.m_bDisplayIVResult));
                    system.m_bMediaCloseInSingle = ConvertBoolean(GetTextFromNode(ref itemnode, "MediaCloseInSingle", system.m_bMediaCloseInSingle));
                    system.m_bEventMapLink = ConvertBoolean(GetTextFromNode(ref itemnode, "EventMapLink", system.m_bEventMapLink));
                    system.m_nDeblockingChannel = ConvertInt32(GetTextFromNode(ref itemnode, "DeblockingChannel", system.m_nDeblockingChannel));
                    system.m_nRecordMinFreeSpace = ConvertInt32(GetTextFromNode(ref itemnode, "RecordMinFreeSpace", system.m_nRecordMinFreeSpace));
                    system.m_bEventMoveMapIcon = ConvertBoolean(GetTextFromNode(ref itemnode, "EventMoveMapIcon", system.m_bEventMoveMapIcon));
                    system.m_nSeqPlayPreTime = ConvertInt32(GetTextFromNode(ref itemnode, "SeqPlayPreTime", system.m_nSeqPlayPreTime));
                    system.m_nSeqPlayPostTime = ConvertInt32(GetTextFromNode(ref itemnode, "SeqPlayPostTime", system.m_nSeqPlayPostTime));
                    system.m_nInstantPlayPreTime = ConvertInt32(GetTextFromNode(ref itemnode, "PlaybackPreTime", system.m_nInstantPlayPreTime));
                    system.m_bEnableMiniMapMode = ConvertBoolean(GetTextFromNode(ref itemnode, "EnableMiniMapMode", system.m_bEnableMiniMapMode));
                    // ConvertFloat gives 0 for unparsable text, and 0 passes the check below
                    // unchanged.
                    system.m_fMiniMapSizeRatio = ConvertFloat(GetTextFromNode(ref itemnode, "MiniMapSizeRatio", system.m_fMiniMapSizeRatio));
                    // Only the upper bound is checked on reading: a stored 1.5 becomes 0.5, but a
                    // stored 0.1 is returned as 0.1, while InsertSystemInfo would write 0.5 for
                    // either.
                    if (system.m_fMiniMapSizeRatio > 1.0f)
                    {
                        system.m_fMiniMapSizeRatio = 0.5f;
                    }
                    // Casting the fallback to int makes its text digits, so a missing MiniMapPos
                    // gives the current default instead of throwing.
                    system.m_nMiniMapPos = (MINIMAP_POSITION)ConvertInt32(GetTextFromNode(ref itemnode, "MiniMapPos", (int)system.m_nMiniMapPos));
                    system.m_bAtuoSequence = ConvertBoolean(GetTextFromNode(ref itemnode, "AutoSequence", system.m_bAtuoSequence));
                    system.m_nControllerModel = (CONTROLLER_MODEL)(ConvertInt32(GetTextFromNode(ref itemnode, "ControllerModel", system.m_nControllerModel)));
                    system.m_bControllerEnable = ConvertBoolean(GetTextFromNode(ref itemnode, "ControllerEnable", system.m_bControllerEnable));
                    system.m_nNewEventDiscardTime = ConvertInt32(GetTextFromNode(ref itemnode, "NewEventDiscardTime", system.m_nNewEventDiscardTime));

                    system.m_bMulticast = ConvertBoolean(GetTextFromNode(ref itemnode, "bMultiCast",
                        system.m_bMulticast));
                    system.m_bUseDigitSignature = ConvertBoolean(GetTextFromNode(ref itemnode, "bUseDigitSigniture",
                        system.m_bUseDigitSignature));
                    system.m_bUseDocking = ConvertBoolean(GetTextFromNode(ref itemnode, "bUseDocking",
                        system.m_bUseDocking));

                    // Select rereads the file into m_XMLDoc again; the System values have all been
                    // copied out of itemnode by this point.
                    XmlNode nextNodelist = Select("Monitor");
                    IEnumerator next = nextNodelist.GetEnumerator();
                    // Monitor records fill array slots in document order; records beyond the array
                    // length are ignored, and with fewer records the remaining slots keep their
                    // constructed values.
                    for (int i = 0; next.MoveNext() && i < system.m_Monitor.Length; i++)
                    {
                        if (system.m_Monitor[i] == null)
                        {
                            system.m_Monitor[i] = new SystemInfo.Monitor();
                        }

                        XmlNode newnode = (XmlNode)next.Current;
                        system.m_Monitor[i].m_nIndex = ConvertInt32(GetTextFromNode(ref newnode, "Index", system.m_Monitor[i].m_nIndex));
                        system.m_Monitor[i].m_bEnable = ConvertBoolean(GetTextFromNode(ref newnode, "IsEnable", system.m_Monitor[i].m_bEnable));
                        system.m_Monitor[i].m_nMonitorIndex = ConvertInt32(GetTextFromNode(ref newnode, "MonitorID", system.m_Monitor[i].m_nMonitorIndex));
                        system.m_Monitor[i].m_nMaxTile = ConvertInt32(GetTextFromNode(ref newnode, "MaxTileCount", system.m_Monitor[i].m_nMaxTile));
                        system.m_Monitor[i].m_nSequenceDuration = ConvertInt32(GetTextFromNode(ref newnode, "SequenceDuration", system.m_Monitor[i].m_nSequenceDuration));
                        // The list is rebuilt so it always ends with exactly
                        // MAX_SEQUENCE_LAYOUT_NUM entries, whatever it held before.
                        system.m_Monitor[i].m_lstSequence.Clear();
                        for (int j = 1; j < DEF_VALUE.MAX_SEQUENCE_LAYOUT_NUM + 1; j++)
                        {
                            // The fallback 0 becomes "0", which Guid.TryParse rejects, so a
                            // missing or malformed SeqLayout entry is added as Guid.Empty rather
                            // than throwing.
                            string layoutString = GetTextFromNode(ref newnode, "SeqLayout" + j, 0);
                            Guid layoutUuid = new Guid();
                            Guid.TryParse(layoutString, out layoutUuid);
                            system.m_Monitor[i].m_lstSequence.Add(layoutUuid);
                        }
                    }
                    // Returns after the first System record.
                    return system;
                }
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole] SelectSystemList " + ex.Message);
                // On any exception the partly read object is dropped and a fresh default one is
                // returned, so the caller cannot tell a read error from an empty file.
                return new SystemInfo();
            }
            return new SystemInfo();
        }

        /// <summary>
        /// 레이아웃 정보를 삽입
        /// </summary>
        /// <param name="layout">레이아웃 정보</param>
        /// <returns>삽입성공여부</returns>
        public int InsertLayout(Layout layout)
        {
            // Returns -1 for null, 0 after handing the record to Add, and 65535 if building it
            // throws; failures inside Add are only logged.
            if (layout == null)
                return -1;
            XMLLayout xmlLayout = new XMLLayout();
            try
            {

                // Ordinary layouts get the next numbered UID, while map, free-style map and
                // panorama layouts keep their own Uuid; the number is drawn in every case, and the
                // UID used is not stored back into layout.
                string strUUID = GetNextLayoutGuid().ToString();
                if (layout.m_nScreenMode == SCREEN_MODE.MAP
                    || layout.m_nScreenMode == SCREEN_MODE.MAP_FREESTYLE
                    || layout.m_nScreenMode == SCREEN_MODE.PANORAMA_LAYOUT
                    )
                {
                    strUUID = layout.Uuid.ToString();
                }

                // No check is made for a record with the same UID; with duplicates, SelectLayout,
                // UpdateLayout and DeleteLayout act on the first one in document order.
                xmlLayout.m_listXMLElement["UID"] = strUUID;
                xmlLayout.m_listXMLElement["ScreenID"] = layout.m_nScreenID;
                xmlLayout.m_listXMLElement["ScreenMode"] = Convert.ToInt32(layout.m_nScreenMode);
                xmlLayout.m_listXMLElement["PatternID"] = Convert.ToInt32(layout.m_nPattern);
                // One CamUIDn element per camera slot, numbered from 1, so slot 0 is stored as
                // CamUID1.
                for (int i = 0; i < layout.m_lstCamGUID.Length; i++)
                {
                    xmlLayout.m_listXMLElement["CamUID" + (i + 1).ToString()] = layout.m_lstCamGUID[i];
                }
                Add(xmlLayout);
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole] InsertLayout " + ex.Message);
                return 65535;
            }
            finally
            {
                // The finally block disposes the record on every exit, including the 65535 return.
                if (xmlLayout != null)
                {
                    xmlLayout.Dispose();
                }
            }
            return 0;
        }

        /// <summary>
        /// 레이아웃 정보를 갱신
        /// </summary>
        /// <param name="layout">레이아웃 정보</param>
        /// <returns>갱신성공여부</returns>
        public int UpdateLayout(Layout layout)
        {
            // Rewrites the record whose UID text equals layout.Uuid.ToString(); the UID is not
            // among the written values, so it never changes, and when no record matches the file
            // is saved unchanged and 0 is still returned.
            if (layout == null)
                return -1;
            try
            {
                XMLLayout xmlLayout = new XMLLayout();
                xmlLayout.m_listXMLElement["ScreenID"] = (int)layout.m_nScreenID;
                xmlLayout.m_listXMLElement["ScreenMode"] = Convert.ToInt32(layout.m_nScreenMode);
                xmlLayout.m_listXMLElement["PatternID"] = Convert.ToInt32(layout.m_nPattern);
                // Existing CamUIDn elements are overwritten and Update adds any the record lacks;
                // elements beyond the current array length are left as they were.
                for (int i = 0; i < layout.m_lstCamGUID.Length; i++)
                {
                    xmlLayout.m_listXMLElement["CamUID" + (i + 1).ToString()] = layout.m_lstCamGUID[i];
                }
                Update("Layout", "UID", layout.Uuid.ToString(), xmlLayout);
                xmlLayout.Dispose();
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole] UpdateLayout " + ex.Message);
                return 65535;
            }
            return 0;
        }

        /// <summary>
        /// 레이아웃 정보를 로드
        /// </summary>
        /// <param name="nUID">이 값을 기준으로 로드함</param>
        /// <returns>Layout</returns>
        public Layout SelectLayout(Guid nUID)
        {
            // Returns null when no record matches or when any step throws, such as a UID that new
            // Guid cannot parse or a ScreenID that ConvertUint32 rejects.
            try
            {
                Layout layout = new Layout();
                // Matching compares text exactly and case-sensitively, so it finds records whose
                // UID was written in the same form as nUID.ToString(), the form InsertLayout
                // writes.
                XmlNode itemnode = Select("Layout", "UID", nUID.ToString());
                if (itemnode == null)
                    return null;
                layout.Uuid = new Guid(GetTextFromNode(ref itemnode, "UID", layout.Uuid));
                layout.m_nScreenID = ConvertUint32(GetTextFromNode(ref itemnode, "ScreenID", layout.m_nScreenID));
                layout.m_nScreenMode = (SCREEN_MODE)ConvertInt32(GetTextFromNode(ref itemnode, "ScreenMode", layout.m_nScreenMode));
                layout.m_nPattern = (LAYOUT_PATTERN)ConvertInt32(GetTextFromNode(ref itemnode, "PatternID", layout.m_nPattern));
                for (int i = 0; i < layout.m_lstCamGUID.Length; i++)
                {
                    // A missing camera entry falls back to "0", which ConvertGuid turns into
                    // Guid.Empty.
                    layout.m_lstCamGUID[i] = ConvertGuid(GetTextFromNode(ref itemnode, "CamUID" + (i + 1).ToString(), 0));
                }
                return layout;
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole] SelectLayout " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Select Layout list
        /// </summary>
        /// <returns>Layout list</returns>
        public List<BaseConfig> SelectLayoutList()
        {
            // Reads every Layout record in document order; on failure the list still comes back,
            // holding the layouts read before the error.
            List<BaseConfig> lstLayout = new List<BaseConfig>();
            XmlNode itemnode = null;
            try
            {

                XmlNode nodelist = Select("Layout");
                IEnumerator myEnum = nodelist.GetEnumerator();
                myEnum.Reset();
                while (myEnum.MoveNext())
                {
                    itemnode = (XmlNode)myEnum.Current;
                    Layout layout = new Layout();
                    Guid guidUUID = new Guid();
                    // Unlike SelectLayout, a malformed UID becomes Guid.Empty through TryParse
                    // instead of throwing.
                    string strUUID = GetTextFromNode(ref itemnode, "UID", layout.Uuid);
                    Guid.TryParse(strUUID, out guidUUID);
                    layout.Uuid = guidUUID;
                    layout.m_nScreenID = ConvertUint32(GetTextFromNode(ref itemnode, "ScreenID", layout.m_nScreenID));
                    layout.m_nScreenMode = (SCREEN_MODE)ConvertInt32(GetTextFromNode(ref itemnode, "ScreenMode", layout.m_nScreenMode));
                    layout.m_nPattern = (LAYOUT_PATTERN)ConvertInt32(GetTextFromNode(ref itemnode, "PatternID", layout.m_nPattern));
                    for (int i = 0; i < layout.m_lstCamGUID.Length; i++)
                    {
                        // A missing CamUIDn falls back to "0", which TryParse rejects, leaving
                        // Guid.Empty in that slot.
                        string strCamUID = GetTextFromNode(ref itemnode, "CamUID" + (i + 1).ToString(), 0);
                        Guid guidCam = new Guid();
                        Guid.TryParse(strCamUID, out guidCam);
                        layout.m_lstCamGUID[i] = guidCam;
                    }
                    lstLayout.Add(layout);
                }
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole] SelectLayoutList " + ex.Message);
                return lstLayout;
            }
            return lstLayout;
        }

        /// <summary>
        /// 레이아웃 정보 삭제
        /// </summary>
        /// <param name="nUID">이 값을 기준으로 삭제</param>
        /// <returns>삭제성공여부</returns>
        public int DeleteLayout(Guid nUID)
        {
            try
            {
                // Removes only the first record whose UID text equals nUID.ToString(); Delete logs
                // its own errors, so 0 comes back even when nothing was removed.
                Delete("Layout", "UID", nUID.ToString());
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole] DeleteLayout " + ex.Message);
                return 65535;
            }
            return 0;
        }

        /// <summary>
        /// 모든 레이아웃 정보 삭제
        /// </summary>
        public int DeleteAllLayout()
        {
            try
            {
                // Null compare values make Delete clear every Layout record while keeping the
                // container, so later inserts still find it.
                Delete("Layout", null, null);
            }
            catch (Exception ex)
            {

                Trace.WriteLine("[XMLConsole] DeleteAllLayout " + ex.Message);
                return 65535;
            }
            return 0;
        }

        /// <summary>
        /// 노드의 내용을 가져옴 null이면 objInitValue의 내용을 가져옴
        /// </summary>
        /// <param name="xmlnode">목표 XML노드</param>
        /// <param name="SingNode">목표 element 이름</param>
        /// <param name="objInitValue"></param>
        private string GetTextFromNode(ref XmlNode xmlnode, string SingNode, object objInitValue)
        {
            // Returns the inner text of the first child matching the XPath SingNode, or
            // objInitValue.ToString() when there is none or the lookup throws; a missing "Port"
            // with default 0 gives "0". objInitValue must not be null on those paths, and the ref
            // parameter is never reassigned.
            string value = null;
            try
            {
                if (xmlnode.SelectSingleNode(SingNode) != null)
                {
                    value = xmlnode.SelectSingleNode(SingNode).InnerText;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[XML Console] " + ex.Message + "[NodeName] " + SingNode + " [Return Init Value] " + objInitValue.ToString());
                return objInitValue.ToString();
            }
            if (value == null)
                return objInitValue.ToString();
            return value;
        }
        /// <summary>
        /// XML Element 한개를 선택함
        /// </summary>
        /// <param name="ElementName">선택할 XML Element이름</param>
        private XmlNode Select(string ElementName)
        {
            // Rereads the file and returns the first root child named ElementName, the category
            // container whose children are the records, or null if it is missing or the load
            // fails.
            XmlNode ListElement = null;
            lock (this)
            {
                try
                {
                    m_XMLDoc = ReadXML();
                    XmlElement RootElement = m_XMLDoc.DocumentElement;
                    ListElement = RootElement.SelectSingleNode(ElementName);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[XMLConsole] Select " + ex.Message);
                }
            }
            return ListElement;
        }
        /// <summary>
        /// Returns the first record in container ElementName whose CompareName child text equals
        /// RelateValue exactly, or null when none matches or an error occurs.
        /// </summary>
        private XmlNode Select(string ElementName, string CompareName, string RelateValue)
        {
            XmlNode newnode = null;
            bool result = false;
            lock (this)
            {
                try
                {
                    m_XMLDoc = ReadXML();
                    XmlElement RootElement = m_XMLDoc.DocumentElement;
                    XmlNode nodelist = RootElement.SelectSingleNode(ElementName);
                    IEnumerator myEnum = nodelist.GetEnumerator();
                    while (myEnum.MoveNext())
                    {
                        newnode = (XmlNode)myEnum.Current;
                        // A record without a CompareName child throws here; the catch leaves
                        // result false, so null is returned even when a later record would match.
                        if (newnode.SelectSingleNode(CompareName).InnerText.Equals(RelateValue) == true)
                        {
                            // result is still false at the first match, so this inner check never
                            // breaks; the break after setting it ends the scan at the first match.
                            if (result == true)
                                break;
                            result = true;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[XMLConsole] Select" + ex.Message);
                }
            }
            // After a scan without a match newnode still holds the last visited record, so it is
            // cleared to report no match.
            if (result == false)
            {
                newnode = null;
            }
            return newnode;
        }
        /// <summary>
        /// Appends one record named SubElementName, with one child element per key-value entry, at
        /// the end of container ElementName and saves; a missing container or failed load is logged
        /// and leaves the file unchanged.
        /// </summary>
        private void Add(BaseXMLElement InputXMLElement)
        {
            lock (this)
            {
                try
                {
                    m_XMLDoc = ReadXML();
                    XmlNode RootElement = m_XMLDoc.DocumentElement;
                    XmlNode ListElement = RootElement.SelectSingleNode(InputXMLElement.ElementName);		///Elements 

                    XmlNode childnode = m_XMLDoc.CreateNode(XmlNodeType.Element, InputXMLElement.SubElementName, "");	///Element 안에 Unit존재
                    foreach (DictionaryEntry item in InputXMLElement.m_listXMLElement)
                    {
                        {
                            XmlElement xmlItem = m_XMLDoc.CreateElement(item.Key.ToString());
                            // Values go through ToString, so bools become "True" or "False" and
                            // Guids their hyphenated text.
                            xmlItem.InnerText = item.Value.ToString();
                            childnode.AppendChild(xmlItem);
                        }
                    }
                    ListElement.AppendChild(childnode);
                    // Saving inside the lock keeps other calls on this instance from reloading the
                    // file between the change and the write.
                    m_XMLDoc.Save(m_strXmlFileName);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[XMLConsole] Select" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Changes only the first record whose CompareName text equals RelateValue: existing child
        /// elements get the new text, keys the record lacks become new child elements, and children
        /// not named in UpdateXMLElement are kept. Null arguments return without touching the file.
        /// </summary>
        private void Update(string ElementName, string CompareName, string RelateValue, BaseXMLElement UpdateXMLElement)
        {
            lock (this)
            {
                if (ElementName == null || CompareName == null || RelateValue == null)
                    return;
                try
                {
                    m_XMLDoc = ReadXML();
                    XmlNode RootElement = m_XMLDoc.DocumentElement;
                    XmlNode ListElement = RootElement.SelectSingleNode(ElementName);		///Elements 
                    IEnumerator myEnum = ListElement.GetEnumerator();
                    while (myEnum.MoveNext())
                    {
                        XmlNode newnode = (XmlNode)myEnum.Current;
                        if (newnode.SelectSingleNode(CompareName).InnerText.Equals(RelateValue) == true)
                        {
                            foreach (DictionaryEntry item in UpdateXMLElement.m_listXMLElement)
                            {
                                {
                                    if (newnode.SelectSingleNode(item.Key.ToString()) != null)
                                    {
                                        newnode.SelectSingleNode(item.Key.ToString()).InnerText = item.Value.ToString();
                                    }
                                    else
                                    {
                                        XmlElement xmlItem = m_XMLDoc.CreateElement("element", item.Key.ToString(), "");
                                        xmlItem.InnerText = item.Value.ToString();
                                        newnode.AppendChild(xmlItem);
                                    }
                                }
                            }
                            break;
                        }
                    }
                    // Saved even when no record matched, leaving the content unchanged.
                    m_XMLDoc.Save(m_strXmlFileName);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[XMLConsole] Update" + ex.Message);
                }
            }
        }

        /// <summary>
        /// With CompareName set, removes only the first record whose CompareName text equals
        /// RelateValue; with CompareName null, RemoveAll clears every child and attribute of the
        /// container but keeps the container itself. Errors, including a missing container, are
        /// logged, not thrown.
        /// </summary>
        private void Delete(string ElementName, string CompareName, string RelateValue)
        {
            lock (this)
            {
                if (ElementName == null)
                    return;
                try
                {
                    m_XMLDoc = ReadXML();
                    XmlNode RootElement = m_XMLDoc.DocumentElement;
                    XmlNode ListElement = RootElement.SelectSingleNode(ElementName);		///Elements 

                    IEnumerator myEnum = ListElement.GetEnumerator();
                    if (CompareName != null)
                    {
                        while (myEnum.MoveNext())
                        {
                            XmlNode newnode = (XmlNode)myEnum.Current;
                            // A null RelateValue never equals the text, so nothing is removed in
                            // that case; a record lacking CompareName throws and stops the scan.
                            if (newnode.SelectSingleNode(CompareName).InnerText.Equals(RelateValue) == true)
                            {
                                // Breaking right after RemoveChild stops the enumeration over a
                                // child list that was just changed.
                                ListElement.RemoveChild(newnode);
                                break;
                            }
                        }
                    }
                    else
                    {
                        ListElement.RemoveAll();
                    }
                    m_XMLDoc.Save(m_strXmlFileName);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[XMLConsole] Delete" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Layout redord Uid
        /// </summary>
        /// <returns>Uid string</returns>
        private Guid GetNextLayoutGuid()
        {
            // Takes the last four UID characters of each layout that is not map, free-style map or
            // panorama as a decimal number and adds 1 to the largest; UIDs ending "0007" and
            // "0012" give 13, and an empty container gives 1.
            lock (this)
            {
                string strUID = "0000";
                uint nMaxguid = 0;

                try
                {
                    m_XMLDoc = ReadXML();
                    XmlNode RootElement = m_XMLDoc.DocumentElement;
                    XmlNode ListElement = RootElement.SelectSingleNode("Layout");		///Elements 

                    IEnumerator myEnum = ListElement.GetEnumerator();
                    while (myEnum.MoveNext())
                    {
                        XmlNode newnode = (XmlNode)myEnum.Current;
                        string strAllUID = newnode.SelectSingleNode("UID").InnerText;
                        string strScreenMode = newnode.SelectSingleNode("ScreenMode").InnerText;
                        // A record missing UID or ScreenMode, or with non-numeric ScreenMode text,
                        // throws and makes the method return Guid.Empty.
                        int nScreenMode = Convert.ToInt32(strScreenMode);
                        if (nScreenMode == (int)SCREEN_MODE.MAP
                            || nScreenMode == (int)SCREEN_MODE.MAP_FREESTYLE
                            || nScreenMode == (int)SCREEN_MODE.PANORAMA_LAYOUT
                            )
                        {
                            continue;
                        }

                        // Only the last four characters count; an ending with hex letters such as
                        // "00ab" makes Convert.ToUInt32 throw, which also gives Guid.Empty.
                        strUID = strAllUID.Substring(strAllUID.Length - 4, 4);
                        if (nMaxguid < Convert.ToUInt32(strUID))
                        {
                            nMaxguid = Convert.ToUInt32(strUID);
                        }
                    }
                    nMaxguid++;
                    // "{0:D32}" pads the number with zeros to 32 decimal digits, which the Guid
                    // constructor reads as 32 hex digits; 13 gives
                    // 00000000-0000-0000-0000-000000000013, and any uint fits since it has at most
                    // 10 digits.
                    return new Guid(string.Format("{0:D32}", nMaxguid));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[XMLConsole] GetNextUID " + ex.Message);
                    return Guid.Empty;
                }
            }
        }
        /// <summary>
        /// 문자열을 Int32 형식으로 변환함
        /// </summary>
        /// <param name="str"></param>
        private int ConvertInt32(string str)
        {
            // Null, empty and "NONE" give 0; any other non-numeric text, such as "True" or an enum
            // member name, makes Convert.ToInt32 throw.
            if (str == null || str.Equals("") || str.Equals("NONE"))
                return 0;
            return Convert.ToInt32(str);
        }
        /// <summary>
        /// 문자열을 Boolean 형식으로 변환함 
        /// </summary>
        /// <param name="str"></param>
        private bool ConvertBoolean(string str)
        {
            // Only null, empty, "False", "false" and "0" give false; every other text, including
            // "FALSE", "no" or "1", gives true.
            if (str == null || str.Equals("") || str.Equals("False") || str == "false" || str == "0")
                return false;

            return true;
        }

        /// <summary>
        /// 문자열을 Float 형식으로 변환함.
        /// </summary>
        /// <param name="str"></param>
        private float ConvertFloat(string str)
        {
            // Unparsable text such as "abc" gives 0 because TryParse sets result to 0 on failure;
            // parsing uses the current culture, as the ToString calls that wrote the value do.
            if (str == null || str.Equals(""))
                return 0f;
            float result = 0f;
            float.TryParse(str, out result);
            return result;
        }

        /// <summary>
        /// 문자열을 UInt32 형식으로 변환함
        /// </summary>
        /// <param name="str"></param>
        private uint ConvertUint32(string str)
        {
            // Null or empty text gives 0 before the conversion is attempted.
            if (str == null || str.Equals(""))
                return 0;
            // Negative or non-numeric text throws here, unlike ConvertFloat and ConvertGuid, which
            // fall back to a default.
            return Convert.ToUInt32(str);
        }

        /// <summary>
        /// 문자열을 Guid 형식으로 변환함
        /// </summary>
        /// <param name="str"></param>
        private Guid ConvertGuid(string str)
        {
            // Null or empty gives Guid.Empty, and so does any text TryParse rejects, such as the
            // "0" fallback from GetTextFromNode.
            if (str == null || str.Equals(""))
                return Guid.Empty;
            Guid result = new Guid();
            Guid.TryParse(str, out result);
            return result;
        }
    }
}
