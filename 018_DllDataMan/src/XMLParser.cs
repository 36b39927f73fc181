/*
 * Turns reply strings from a server into result codes, identifiers and CommonLib objects; most
 * replies are XML, while SelectUser, SelectUserGroup and SelectLayoutList read JSON through
 * Newtonsoft.Json. Every XML method builds its own forward-only reader through CreateXmlReader,
 * walks the nodes with Read, matches element names case-sensitively and takes text with
 * ReadString, so no parse state survives between calls. List methods check the root element, cut
 * each child out with ReadOuterXml and pass that fragment to a per-item method, which fills an
 * object the caller supplies or returns a new one. Result methods turn server codes into the uint
 * codes callers expect. Static helpers copy strings to and from zero-terminated ANSI buffers for
 * pointer-based callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace DllDataMan
{
    /// <summary>
    /// Keeps only values handed in through the Set methods, and no parse method reads or writes a
    /// field, so one instance can parse any number of replies in any order.
    /// </summary>
    class XMLParser
    {
        /// <summary>
        /// Server address and port, written only by SetWebServerInfo; they stay null and 0 until
        /// that call because the constructor leaves them unset.
        /// </summary>
        private string m_WebServerURL;
        private uint m_nV1Port;
        /// <summary>
        /// Declared as System.ValueType, so it holds a boxed value: the constructor boxes
        /// Guid.Empty, and SetLogInInfo stores whatever value type the caller passes, with no check
        /// that it is a Guid.
        /// </summary>
        private System.ValueType m_LogInUserGroupUuid;
        private System.ValueType m_LogInUuid;
        /// <summary>
        /// Session id and name. The constructor sets them to empty strings and the two-string
        /// SetSessionInfo overload replaces them; the XML overload of SetSessionInfo writes to its
        /// ref parameters instead and leaves these fields alone.
        /// </summary>
        private string m_strSessionVal;
        private string m_strSessionName;
        /// <summary>
        /// Starts both identifiers at Guid.Empty and both session strings at "", so none of them is
        /// null before a setter runs.
        /// </summary>
        public XMLParser()
        {
            m_LogInUserGroupUuid = Guid.Empty;
            m_LogInUuid = Guid.Empty;
            m_strSessionVal = "";
            m_strSessionName = "";
        }

        /// <summary>
        /// Wraps the reply in a StringReader so the XML is read from memory, and clears XmlResolver
        /// so the reader does not fetch external DTDs or entities named in the reply. The caller
        /// owns the returned reader and sets WhitespaceHandling itself where node order matters. A
        /// null xmlData makes the StringReader constructor throw ArgumentNullException, which no
        /// caller here catches outside its own try block.
        /// </summary>
        private static XmlTextReader CreateXmlReader(string xmlData)
        {
            XmlTextReader xmlfilereader = new XmlTextReader(new StringReader(xmlData));
            xmlfilereader.XmlResolver = null;
            return xmlfilereader;
        }

        public void SetWebServerInfo(string URL, uint nPort)
        {
            m_WebServerURL = URL;
            m_nV1Port = nPort;
        }

        /// <summary>
        /// Stores both values exactly as given; nothing checks that they are Guids or that they are
        /// not null.
        /// </summary>
        public void SetLogInInfo(System.ValueType UserGroupUuid, System.ValueType UserUuid)
        {
            m_LogInUserGroupUuid = UserGroupUuid;
            m_LogInUuid = UserUuid;
        }

        /// <summary>
        /// Picks the CommonLib.Channels type that matches the root element of a reply, or returns
        /// null when the root is unknown. The loop passes over the XML declaration, and the first
        /// other node decides: each branch closes the reader, so the next Read returns false and
        /// the loop ends. Example: a reply opening with a declaration followed by &lt;SITELIST&gt;
        /// gives typeof(Site). This overload takes a string, so a call without arguments still
        /// reaches object.GetType.
        /// </summary>
        public Type GetType(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);
            // Whitespace must be dropped here: otherwise a line break after the declaration would
            // arrive as a Whitespace node, fall into the default branch, close the reader and make
            // the method return null.
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

            Type nResult = null;
            // Read returns false once Close has run or the input ends, so at most one element is
            // examined. Malformed XML is not caught, and the XmlException reaches the caller.
            while (xmlfilereader.Read() == bResult)
            {

                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {

                            int i = 0;

                            // Names are compared case-sensitively, and both the single and the
                            // list root map to the same type, so <USER> and <USERLIST> both give
                            // User while <user> gives null.
                            if (xmlfilereader.Name == "USER" || xmlfilereader.Name == "USERLIST")
                            {
                                nResult = typeof(CommonLib.Channels.User);
                                xmlfilereader.Close();

                            }
                            else if (xmlfilereader.Name == "USERGROUP" || xmlfilereader.Name == "USERGROUPLIST")
                            {
                                nResult = typeof(CommonLib.Channels.UserGroup);
                                xmlfilereader.Close();

                            }
                            else if (xmlfilereader.Name == "LAYOUTINFO")
                            {
                                nResult = typeof(CommonLib.Channels.Layout);
                                xmlfilereader.Close();

                            }
                            else if (xmlfilereader.Name == "CAMERA")
                            {
                                nResult = typeof(CommonLib.Channels.Camera);
                                xmlfilereader.Close();

                            }
                            else if (xmlfilereader.Name == "FUNCTION")
                            {
                                // Steps one node further to look at the first child. With
                                // whitespace dropped this is the child element itself, so
                                // <FUNCTION><CAMERA>… gives Camera, while any other child, text,
                                // or an immediate end tag leaves the result null.
                                xmlfilereader.Read();
                                if (xmlfilereader.Name == "CAMERA")
                                {
                                    nResult = typeof(CommonLib.Channels.Camera);
                                }
                                xmlfilereader.Close();

                            }
                            else if (xmlfilereader.Name == "SITE" || xmlfilereader.Name == "SITELIST")
                            {
                                nResult = typeof(CommonLib.Channels.Site);
                                xmlfilereader.Close();

                            }
                            else if (xmlfilereader.Name == "MEDIAGATEWAY" || xmlfilereader.Name == "MEDIAGATEWAYLIST")
                            {
                                nResult = typeof(CommonLib.Channels.MediaGateway);
                                xmlfilereader.Close();

                            }
                            else if (xmlfilereader.Name == "ScheduleList")
                            {
                                // This root name uses mixed case, so SCHEDULELIST in capitals
                                // would not match and would give null.
                                nResult = typeof(CommonLib.Channels.ScheduleInfo);
                                xmlfilereader.Close();

                            }
                            else
                            {
                                // An unknown root element closes the reader with the result still
                                // null.
                                xmlfilereader.Close();
                            }

                            break;
                        }
                    case XmlNodeType.XmlDeclaration:
                        {
                            break;
                        }
                    default:
                        {
                            // Any node other than an element or the declaration, such as a leading
                            // comment, ends the scan with null because the root was not the first
                            // node after the declaration.
                            xmlfilereader.Close();
                            break;
                        }

                }
            }

            return nResult;

        }

        /// <summary>
        /// Reads the unsigned number inside a non-empty uid element anywhere in the reply; with
        /// several, the last one wins because the loop runs to the end. A missing uid, malformed
        /// XML, non-numeric text, a minus sign or a value above uint.MaxValue all give 0, so 0
        /// cannot be told apart from a real uid of 0. Example:
        /// &lt;RESULT&gt;&lt;uid&gt;42&lt;/uid&gt;&lt;/RESULT&gt; gives 42.
        /// </summary>
        public uint GetFederatedUID(string xmlData)
        {

            bool bResult = true;
            XmlTextReader xmlfilereader = null;

            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;
            uint nHubSiteUID = 0;
            try
            {
                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {


                                // A self-closing element such as <uid/> has no text and no end
                                // tag, so it is passed over instead of being parsed as an empty
                                // string, which would make uint.Parse throw.
                                if (xmlfilereader.IsEmptyElement == bResult)
                                    break;

                                if (xmlfilereader.Name == "RESULT")
                                {
                                }

                                else if (xmlfilereader.Name == "uid")
                                {
                                    // ReadString gathers the element's text and stops at its end
                                    // tag; uint.Parse allows leading and trailing white space, so
                                    // <uid> 7 </uid> still gives 7.
                                    nHubSiteUID = uint.Parse(xmlfilereader.ReadString());
                                }
                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                if (xmlfilereader.Name == "RESULT")
                                {

                                }
                                break;
                            }

                    }

                }
            }
            catch (Exception ex)
            {
                // Every exception from the reader or from uint.Parse ends here and returns 0,
                // discarding any uid already read.
                return 0;
            }

            return nHubSiteUID;
        }

        /// <summary>
        /// Same scan as GetFederatedUID but for a status element, returning as soon as the first
        /// non-empty one is parsed, so later status elements and any malformed XML after it are
        /// never read. Example:
        /// &lt;RESULT&gt;&lt;status&gt;3&lt;/status&gt;&lt;status&gt;5&lt;/status&gt;&lt;/RESULT&gt;
        /// gives 3. No status, or a failure before one is found, gives 0.
        /// </summary>
        public uint GetFederatedStatus(string xmlData)
        {

            bool bResult = true;
            XmlTextReader xmlfilereader = null;

            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;
            uint nStatus = 0;
            try
            {
                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {


                                if (xmlfilereader.IsEmptyElement == bResult)
                                    break;

                                if (xmlfilereader.Name == "RESULT")
                                {
                                }

                                else if (xmlfilereader.Name == "status")
                                {
                                    nStatus = uint.Parse(xmlfilereader.ReadString());
                                    return nStatus;
                                }
                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                if (xmlfilereader.Name == "RESULT")
                                {

                                }
                                break;
                            }

                    }

                }
            }
            catch (Exception ex)
            {
                return 0;
            }

            return nStatus;
        }

        /// <summary>
        /// Maps the server RESULT to the codes used by callers. A bare "OK" reply and a RESULT of 1
        /// both give 0. Any other RESULT value, or no RESULT at all, gives 1091. A malformed reply
        /// or number is caught and also gives 1091.
        /// </summary>
        public uint GetResult(string xmlData)
        {            
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            uint nResult = 0;
            // The shortcut compares the whole string exactly, so " OK", "ok" or "OK" followed by a
            // line break go on to the XML parser, which rejects plain text at the root and so
            // gives 1091.
            if (xmlData == "OK")
            {
                return 0;
            }
            else
            {                 
                xmlfilereader = CreateXmlReader(xmlData);
                xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;               
                uint nServerResult = 0;
                try
                {
                    while (xmlfilereader.Read() == bResult)
                    {
                        switch (xmlfilereader.NodeType)
                        {
                            case XmlNodeType.Element:
                                {
                                    if (xmlfilereader.IsEmptyElement == bResult)
                                        break;
                                    if (xmlfilereader.Name == "RESULT")
                                    {                                      
                                        // Each non-empty RESULT overwrites the previous one, so
                                        // the last wins:
                                        // <R><RESULT>1</RESULT><RESULT>2</RESULT></R> ends with 2
                                        // and gives 1091. An empty <RESULT/> is skipped and keeps
                                        // the earlier value.
                                        nServerResult = uint.Parse(xmlfilereader.ReadString());
                                    }
                                    break;
                                }
                            case XmlNodeType.EndElement:
                                {
                                    if (xmlfilereader.Name == "RESULT")
                                    {
                                    
                                    }
                                    break;
                                }

                        }

                    }
                    
                }
                catch (Exception ex)
                {                   
                    return 1091;
                }

                if (nServerResult == 1)
                {
                    nResult = 0;
                }
                else
                {
                    nResult = 1091;
                }
                return nResult;
            }
                       

        }


        /// <summary>
        /// Reads an assignment reply, writing the UID through the nUID pointer and turning ResCode
        /// into a caller code: 1 gives 0, 2 gives 4125, and anything else, including a missing
        /// ResCode, gives 1091. The exact string "OK" gives 0 without touching *nUID. The pointer
        /// is written only when a non-empty UID element appears, so the caller must pass writable
        /// storage and should preset it if UID may be absent. Example:
        /// &lt;R&gt;&lt;UID&gt;9&lt;/UID&gt;&lt;ResCode&gt;2&lt;/ResCode&gt;&lt;/R&gt; writes 9 and
        /// returns 4125.
        /// </summary>
        public unsafe uint GetSMAssignResult(string xmlData, uint* nUID)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;

            uint nResCode;
            if (xmlData == "OK")
            {
                nResCode = 0;
            }
            else
            {
                xmlfilereader = CreateXmlReader(xmlData);
                xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

                nResCode = 0;
                try
                {
                    while (xmlfilereader.Read() == bResult)
                    {
                        switch (xmlfilereader.NodeType)
                        {
                            case XmlNodeType.Element:
                                {
                                    if (xmlfilereader.IsEmptyElement == bResult)
                                        break;


                                    // Type is matched only so it does not fall through to the
                                    // other names; its text is not stored, and the following Reads
                                    // pass over its child nodes.
                                    if (xmlfilereader.Name == "Type")
                                    {

                                    }
                                    else if (xmlfilereader.Name == "UID")
                                    {
                                        *nUID = uint.Parse(xmlfilereader.ReadString());
                                    }
                                    else if (xmlfilereader.Name == "ResCode")
                                    {
                                        // When UID comes before ResCode, the UID is already
                                        // written before this parse runs, so a bad ResCode returns
                                        // 1091 while *nUID keeps the new value.
                                        nResCode = uint.Parse(xmlfilereader.ReadString());
                                    }
                                    break;
                                }
                            case XmlNodeType.EndElement:
                                {

                                    break;
                                }

                        }

                    }
                }
                catch (Exception ex)
                {
                    return 1091;
                }

                // The mapping runs only on the XML path; nResCode keeps its initial 0 when no
                // ResCode is present and therefore lands in the 1091 branch.
                if( nResCode == 1 )
                {
                    nResCode = 0;
                }
                else if( nResCode == 2 )
                {
                    nResCode = 4125;
                }
                else
                {
                    nResCode = 1091;
                }
            }
       
            return nResCode;


        }

        /// <summary>
        /// Returns the number in the last non-empty Code element unchanged, with no mapping to
        /// caller codes. The string "OK", a missing Code and every parse failure all give 0,
        /// whereas GetResult gives 1091 for failures. Example:
        /// &lt;Import&gt;&lt;Code&gt;17&lt;/Code&gt;&lt;/Import&gt; gives 17.
        /// </summary>
        public uint GetImportResult(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            uint nReturnCode;

            if (xmlData == "OK")
            {
                nReturnCode = 0;
            }
            else
            {                       
                xmlfilereader = CreateXmlReader(xmlData);
                xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;              
                uint nResult = 0;

                {
                    try
                    {
                        while (xmlfilereader.Read() == bResult)
                        {
                            switch (xmlfilereader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    {
                                        if (xmlfilereader.IsEmptyElement == bResult)
                                            break;

                                        if (xmlfilereader.Name == "Code")
                                        {
                                            nResult = uint.Parse(xmlfilereader.ReadString());
                                        }

                                        break;
                                    }
                                case XmlNodeType.EndElement:
                                    {
                                        if (xmlfilereader.Name == "Code")
                                        {

                                        }

                                        break;
                                    }

                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        return 0;
                    }
                }

                // Reached only when the loop finished without an exception, so nResult holds the
                // last Code seen or 0.
                nReturnCode = nResult;
            }
            return nReturnCode;
        }

        /// <summary>
        /// Delivers its real output through nFileIndex: each non-empty Index element overwrites it,
        /// so the last one wins, and it stays as passed in when none appears. The return value is 0
        /// on every path, the catch included, so callers cannot read failure from it. A parse error
        /// after an Index was read leaves that earlier index in nFileIndex.
        /// </summary>
        public uint GetFileUploadResult(string xmlData, ref uint nFileIndex)
        {
            bool bResult = true;

            XmlTextReader xmlfilereader = null;

            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

            uint nResult = 0;
            try
            {
                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {

                                if (xmlfilereader.IsEmptyElement == bResult)
                                    break;
                                if (xmlfilereader.Name == "Index")
                                {
                                    nFileIndex = uint.Parse(xmlfilereader.ReadString());

                                }
                                break;

                            }
                        case XmlNodeType.EndElement:
                            {
                                if (xmlfilereader.Name == "FileInfo")
                                {
                                }
                                break;
                            }

                    }

                }
            }
            catch (Exception ex)
            {
                return 0;
            }

            return nResult;

        }
        /// <summary>
        /// Returns the text of the last non-empty RESULT element as read, without trimming.
        /// &lt;RESULT&gt;&lt;/RESULT&gt; yields an empty string, while &lt;RESULT/&gt;, a missing
        /// RESULT or malformed XML yields null, so callers have to check for both null and empty.
        /// </summary>
        public string GetExportURL(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;

            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

            string szFilePath = null;
            szFilePath = null;
            try
            {
                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {

                                if (xmlfilereader.IsEmptyElement == bResult)
                                    break;
                                if (xmlfilereader.Name == "RESULT")
                                {
                                    szFilePath = xmlfilereader.ReadString();

                                }
                                break;

                            }
                        case XmlNodeType.EndElement:
                            {
                                if (xmlfilereader.Name == "RESULT")
                                {
                                }
                                break;
                            }

                    }

                }
            }
            catch (Exception ex)
            {
                return null;
            }

            return szFilePath;
        }

        /// <summary>
        /// Splits an event search reply into its parts and hands each to the matching parser, all
        /// writing into the same logQuery: EventCount goes to GetLogTotalCountResult, EventListInfo
        /// to GetLogResCountResult and EventMessageList to GetLogResult. KeywordListInfo is read
        /// past and not parsed. The lists in logQuery are appended to and never cleared here, so a
        /// caller reusing a LogQuery must empty it first. The return value is 0 on every path, and
        /// exceptions from the sub-parsers, such as a bad number, are not caught and reach the
        /// caller.
        /// </summary>
        public uint GetLogQueryResult(string xmlData, CommonLib.Control.LogQuery logQuery)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;
            string szBuffer = null;

            {
                szBuffer = "";
                bool bData = true;
                uint nRes = 0;
                UInt32 fnRes = 0;
                bData = true;
                // The first Read reaches the declaration if there is one, and the second steps to
                // the root; with whitespace dropped nothing sits between them.
                xmlfilereader.Read();
                if (xmlfilereader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    xmlfilereader.Read();
                }

                // A reply whose root is not EventSearchResult is logged and returns 0, the same
                // value as success, leaving logQuery unchanged.
                if (xmlfilereader.Name != "EventSearchResult")
                {
                    LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]GetLogQueryResult  : XML wrong Type[{0}] ", xmlfilereader.Name));
                    xmlfilereader.Close();
                    return 0;
                }


                // The loop does not advance on its own: each branch either consumes a whole
                // element with ReadOuterXml, which leaves the reader on the node after it, or
                // calls Read, so the next turn examines the node the branch left behind.
                while (bData == true)
                {

                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {

                                if (xmlfilereader.Name == "EventCount")
                                {
                                    // ReadOuterXml returns the element with its own start and end
                                    // tags, for example <EventCount>25</EventCount>, so the
                                    // sub-parser can match the element by name; the reader then
                                    // sits on the following sibling.
                                    szBuffer = xmlfilereader.ReadOuterXml();
                                    if (szBuffer.Length > 0)
                                    {
                                        GetLogTotalCountResult(szBuffer, logQuery);
                                    }

                                }
                                else if (xmlfilereader.Name == "EventListInfo")
                                {
                                    szBuffer = xmlfilereader.ReadOuterXml();
                                    if (szBuffer.Length > 0)
                                    {
                                        GetLogResCountResult(szBuffer, logQuery);
                                    }
                                }
                                else if (xmlfilereader.Name == "KeywordListInfo")
                                {
                                    // Consumed so the loop moves past the whole keyword block in
                                    // one step; its content is not parsed.
                                    szBuffer = xmlfilereader.ReadOuterXml();
                                }
                                else if (xmlfilereader.Name == "EventMessageList")
                                {
                                    szBuffer = xmlfilereader.ReadOuterXml();
                                    if (szBuffer.Length > 0)
                                    {
                                        GetLogResult(szBuffer, logQuery);
                                    }

                                }
                                else
                                {
                                    // Any other element, including the EventSearchResult root on
                                    // the first turn, is stepped into with Read so its children
                                    // are visited; continue skips the EOF check below once the
                                    // input has run out.
                                    if (xmlfilereader.Read() == false)
                                    {
                                        bData = false;
                                        continue;

                                    }
                                }

                                // Stops the loop as soon as ReadOuterXml has consumed the last
                                // element, without waiting for one more Read to fail.
                                if (xmlfilereader.EOF == true)
                                {
                                    bData = false;

                                }
                                break;
                            }
                        default:
                            {
                                // Text, end tags and other non-element nodes are stepped over;
                                // Read returning false marks the end of the document and the
                                // normal exit.
                                if (xmlfilereader.Read() == false)
                                {
                                    // Successfully end
                                    bData = false;
                                    nRes = 0;
                                }

                                break;
                            }

                    }
                }

                xmlfilereader.Close();

                fnRes = nRes;
                return fnRes;
            }
        }
        /// <summary>
        /// Builds one ResCount per EventInfo element and appends it to logQuery.m_lstResCount when
        /// that element's end tag is reached. Type, Count and CountOfNew fill whichever object is
        /// current; other names, SourceType included, are ignored. Example:
        /// &lt;EventListInfo&gt;&lt;EventInfo&gt;&lt;Type&gt;3&lt;/Type&gt;&lt;Count&gt;10&lt;/Count&gt;&lt;CountOfNew&gt;2&lt;/CountOfNew&gt;&lt;/EventInfo&gt;&lt;/EventListInfo&gt;
        /// appends one entry with type 3, count 10 and 2 new. Returns 0 when it completes, and a
        /// non-numeric value throws to the caller.
        /// </summary>
        public uint GetLogResCountResult(string xmlData, CommonLib.Control.LogQuery logQuery)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;

            {
                xmlfilereader = CreateXmlReader(xmlData);

                CommonLib.Control.LogQuery.ResCount logResCount = null;
                // This first object only catches values that come before any EventInfo; it is
                // never appended, because the end-tag check needs nLog above 0, and the EventInfo
                // that raises nLog also replaces this object.
                logResCount = new CommonLib.Control.LogQuery.ResCount();
                int nLog = 0;

                uint nRes = 0;

                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                if (xmlfilereader.Name == "EventInfo")
                                {
                                    logResCount = new CommonLib.Control.LogQuery.ResCount();
                                    nLog++;
                                }
                                else if (xmlfilereader.Name == "SourceType")
                                {

                                }
                                else if (xmlfilereader.Name == "Type")
                                {
                                    // The number is cast straight to LOG_TYPE, so values with no
                                    // named member are kept as they are; a self-closing <Type/>
                                    // gives an empty string and uint.Parse throws.
                                    logResCount.m_nType = (CommonLib.LOG_TYPE)uint.Parse(xmlfilereader.ReadString());

                                }
                                else if (xmlfilereader.Name == "Count")
                                {
                                    logResCount.m_nCount = uint.Parse(xmlfilereader.ReadString());
                                }
                                else if (xmlfilereader.Name == "CountOfNew")
                                {
                                    logResCount.m_nNewCount = uint.Parse(xmlfilereader.ReadString());

                                }

                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                // A self-closing <EventInfo/> produces no end-tag node, so it
                                // raises nLog but adds nothing; only elements with separate open
                                // and close tags are appended.
                                if (xmlfilereader.Name == "EventInfo" && nLog > 0)
                                {
                                    if (logResCount != null)
                                    {
                                        logQuery.m_lstResCount.Add(logResCount);
                                    }
                                }
                                break;
                            }

                    }


                }

                uint chRes = nRes;

                return chRes;
            }
        }

        /// <summary>
        /// Turns each EventMessage element into a Log and appends it to logQuery.m_lstLog at that
        /// element's end tag, using the same current-object scheme as GetLogResCountResult. Text
        /// fields holding the literal word null are stored as empty strings, and a ConfirmTime of
        /// null leaves the confirm time at the Log's default. Numeric and Guid fields are parsed
        /// without a catch, so one bad value throws out of this method and out of
        /// GetLogQueryResult, leaving the list with the messages appended before it. Returns 0 when
        /// it completes.
        /// </summary>
        public uint GetLogResult(string xmlData, CommonLib.Control.LogQuery logQuery)
        {

            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            {

                xmlfilereader = CreateXmlReader(xmlData);
                uint nRes = 0;
                CommonLib.Control.Log logInfo = null;
                logInfo = new CommonLib.Control.Log();
                int nLog = 0;
                string tempVal = null;
                tempVal = "";
                string buffer;
                

                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {

                                int nTemp = 0;

                                if (xmlfilereader.Name == "EventMessage")
                                {
                                    logInfo = new CommonLib.Control.Log();
                                    nLog++;
                                }

                                else if (xmlfilereader.Name == "ID")
                                {
                                    // ID is kept as the raw string, so it is not checked for being
                                    // numeric.
                                    logInfo.m_nLogID = xmlfilereader.ReadString();
                                }
                                else if (xmlfilereader.Name == "SourceType")
                                {

                                }
                                else if (xmlfilereader.Name == "Type")
                                {
                                    logInfo.m_nType = (CommonLib.LOG_TYPE)uint.Parse(xmlfilereader.ReadString());
                                }
                                else if (xmlfilereader.Name == "SourceID")
                                {
                                    logInfo.m_nUID = uint.Parse(xmlfilereader.ReadString());
                                }
                                else if (xmlfilereader.Name == "SourceParentID")
                                {
                                    // Guid.Parse accepts the usual Guid text forms, with or
                                    // without braces and hyphens; empty or malformed text throws
                                    // FormatException, which is not caught here.
                                    Guid GroupUuid;
                                    buffer = xmlfilereader.ReadString();
                                    GroupUuid = Guid.Parse(buffer);
                                    logInfo.m_DeviceUuid = GroupUuid;
                                }
                                else if (xmlfilereader.Name == "Classification")
                                {
                                    logInfo.m_strName = xmlfilereader.ReadString();
                                    // Only the exact lowercase word null is mapped to an empty
                                    // string; NULL or an empty element are kept as read.
                                    if (logInfo.m_strName == "null")
                                    {
                                        logInfo.m_strName = "";
                                    }
                                }
                                else if (xmlfilereader.Name == "UserID")
                                {
                                    logInfo.m_strUser = xmlfilereader.ReadString();
                                    if (logInfo.m_strUser == "null")
                                    {
                                        logInfo.m_strUser = "";
                                    }
                                }
                                else if (xmlfilereader.Name == "ResultKeyword")
                                {
                                    logInfo.m_strKeyword = xmlfilereader.ReadString();
                                    if (logInfo.m_strKeyword == "null")
                                    {
                                        logInfo.m_strKeyword = "";
                                    }
                                }
                                else if (xmlfilereader.Name == "ResultDescription")
                                {
                                    logInfo.m_strDescription = xmlfilereader.ReadString();
                                    if (logInfo.m_strDescription == "null")
                                    {
                                        logInfo.m_strDescription = "";
                                    }
                                }
                                else if (xmlfilereader.Name == "DetectionTime")
                                {
                                    // DetectionTime is parsed as an unsigned 64-bit number and
                                    // passed as a long to
                                    // CommonLib.CommUtil.ConvertTimeTToDateTime, asking for
                                    // DateTimeKind.Local.
                                    UInt64 timeTemp;
                                    timeTemp = UInt64.Parse(xmlfilereader.ReadString());
                                    DateTime timeAppear = CommonLib.CommUtil.ConvertTimeTToDateTime((long)timeTemp,DateTimeKind.Local);
                                    logInfo.m_tTime = timeAppear;
                                }
                                else if (xmlfilereader.Name == "OccurrenceTime")
                                {
                                    // OccurrenceTime is stored as the raw number, while
                                    // DetectionTime and ConfirmTime are turned into DateTime
                                    // values.
                                    logInfo.m_nDeviceTime = UInt64.Parse(xmlfilereader.ReadString());
                                }                                
                                else if (xmlfilereader.Name == "ConfirmTime")
                                {
                                    tempVal = xmlfilereader.ReadString();
                                    // When ConfirmTime is the word null, m_tConfirmTime is not
                                    // assigned and keeps whatever the new Log started with.
                                    if (tempVal != "null")
                                    {
                                        UInt64 timeTemp;
                                        timeTemp = UInt64.Parse(tempVal);
                                        DateTime timeConFirm = CommonLib.CommUtil.ConvertTimeTToDateTime((long)timeTemp,DateTimeKind.Local);
                                        logInfo.m_tConfirmTime = timeConFirm;
                                    }
                                    else
                                    {
                                        nTemp = 0;
                                    }
                                }
                                else if (xmlfilereader.Name == "ResCode")
                                {
                                    // ResCode and Status are cast straight to CommonLib enums, so
                                    // a number with no named member passes through unchanged.
                                    logInfo.m_nResCode = (CommonLib.RES_CODE)uint.Parse(xmlfilereader.ReadString());

                                }
                                else if (xmlfilereader.Name == "Status")
                                {
                                    logInfo.m_nStatus = (CommonLib.CONFIRM_STATUS)uint.Parse(xmlfilereader.ReadString());
                                }
                                else if (xmlfilereader.Name == "SubType")
                                {
                                    logInfo.m_nSubLogType = uint.Parse(xmlfilereader.ReadString());
                                }
                                else if (xmlfilereader.Name == "ElementID")
                                {
                                    logInfo.m_nElementID = uint.Parse(xmlfilereader.ReadString());
                                }
                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                // The append happens on the end tag, after every child field was
                                // read, so the order of fields inside EventMessage does not
                                // matter.
                                if (xmlfilereader.Name == "EventMessage" && nLog > 0)
                                {
                                    if (logInfo != null)
                                    {
                                        logQuery.m_lstLog.Add(logInfo);
                                    }
                                }
                              
                                break;
                            }

                    }
                }                
            }

            uint nResult = 0;
            return nResult;
        }
        /// <summary>
        /// Stores the number in each EventCount element into logQuery.m_nTotalCount, so the last
        /// one wins; with the fragment &lt;EventCount&gt;25&lt;/EventCount&gt; from
        /// GetLogQueryResult the total becomes 25. There is no empty-element check here, so
        /// &lt;EventCount/&gt; gives an empty string and uint.Parse throws. Returns 0 when it
        /// completes.
        /// </summary>
        public uint GetLogTotalCountResult(string xmlData, CommonLib.Control.LogQuery logQuery)
        {

            bool bResult = true;
            XmlTextReader xmlfilereader = null;

            {
                xmlfilereader = CreateXmlReader(xmlData);
                uint nRes = 0;

                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                if (xmlfilereader.Name == "EventCount")
                                {
                                    logQuery.m_nTotalCount = uint.Parse(xmlfilereader.ReadString());
                                }

                                break;
                            }

                    }

                }

                return nRes;
            }
        }

        //==========================================
        // Map
        //==========================================
        public uint GetMapID(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

            uint nMapID = 0;
            try
            {
                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                if (xmlfilereader.IsEmptyElement == bResult)
                                    break;

                                if (xmlfilereader.Name == "MapID")
                                {
                                    nMapID = uint.Parse(xmlfilereader.ReadString());
                                    return nMapID;
                                }
                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                if (xmlfilereader.Name == "MapID")
                                {
                                }
                                break;
                            }

                    }

                }
            }
            catch (Exception ex)
            {
                return 0;
            }

            return nMapID;
        }
        //==========================================
        // New Version
        //==========================================
        public List<CommonLib.BaseObj> SelectDeviceListInfo(string xmlData)
        {
            List<CommonLib.BaseObj> lstDeviceOBJ = null;
            return lstDeviceOBJ;
        }

        public List<CommonLib.BaseObj> SelectDeviceFamilyList(string xmlData)
        {
            List<CommonLib.BaseObj> lstDeviceOBJ = null;
            return lstDeviceOBJ;

        }

        public List<CommonLib.BaseObj> SelectExternalDeviceListInfo(string xmlData, ref string strNextPageURL)
        {
            List<CommonLib.BaseObj> lstDeviceOBJ = null;

            return lstDeviceOBJ;

        }

        public List<CommonLib.BaseObj> SelectExternalDeviceFamilyList(string xmlData, ref string strNextPageURL)
        {
            List<CommonLib.BaseObj> lstDeviceOBJ = null;

            return lstDeviceOBJ;
        }
        public CommonLib.BaseObj SelectExternalDevice(string xmlData)
        {
            CommonLib.BaseObj deviceOBJ = null;
            return deviceOBJ;
        }
        public CommonLib.BaseObj SelectExternalCamera(string xmlData)
        {
            CommonLib.BaseObj deviceOBJ = null;
            return deviceOBJ;
        }

        public CommonLib.BaseObj SelectExternalAlarmIn(string xmlData)
        {
            CommonLib.BaseObj deviceOBJ = null;
            return deviceOBJ;
        }
        public CommonLib.BaseObj SelectExternalAlarmOut(string xmlData)
        {
            CommonLib.BaseObj deviceOBJ = null;
            return deviceOBJ;
        }
        /// <summary>
        /// Returns the text of the last Next element exactly as read, with no trimming, or an empty
        /// string when there is none. The other paging elements are matched but not stored.
        /// Whitespace handling stays at the default here, which does not change the result because
        /// only Element nodes are acted on. Malformed XML or a null input is not caught and throws
        /// to the caller.
        /// </summary>
        public string SelectPageInfo(string xmlData)
        {
            /*
                <ItemCount>    
                    <Pre> [[strPrePageBaseURL]][[strPrePageParam]]</Pre>
                    <Next> [[strNextPageBaseURL]][[strNextPageParam]]</Next>
                    <Prehas>YES or NO</Prehas>
                    <NameExt>normal</NameExt>
                    <Nexthas>YES or NO</Nexthas>
                </ItemCount>      
            */
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            string strNextURL = null;
            xmlfilereader = CreateXmlReader(xmlData);
            strNextURL = "";
            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlfilereader.Name == "ItemCount")
                            {

                            }
                            else if (xmlfilereader.Name == "Pre")
                            {

                            }
                            else if (xmlfilereader.Name == "Next")
                            {
                                // <Next/> yields an empty string from ReadString and overwrites
                                // any earlier URL.
                                strNextURL = xmlfilereader.ReadString();
                            }
                            else if (xmlfilereader.Name == "Prehas")
                            {

                            }
                            else if (xmlfilereader.Name == "NameExt")
                            {

                            }
                            else if (xmlfilereader.Name == "Nexthas")
                            {

                            }

                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            if (xmlfilereader.Name == "PAGING")
                            {

                            }

                            break;
                        }

                }
            }

            return strNextURL;

        }

        /// <summary>
        /// Collects one entry per Component element under a ComponentList root. A wrong root is
        /// logged and gives an empty list, not null. Each run of adjacent Component siblings is
        /// read in the inner do-while, each fragment going to SelectTransactionServer, whose result
        /// is cast and added without a null check. Parse errors are not caught.
        /// </summary>
        public List<CommonLib.BaseObj> SelectTransactionServerList(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            List<CommonLib.BaseObj> lstTranServerInfo = null;
            string szBuffer = null;
            CommonLib.Channels.TransactionServer TransServer = null;

            List<CommonLib.BaseObj> fnRes = null;
            lstTranServerInfo = null;

            {
                xmlfilereader = CreateXmlReader(xmlData);
                // With whitespace dropped, the node right after one Component is the next
                // Component, so a run of siblings is read in one pass of the do-while.
                xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

                szBuffer = "";
                UInt64 dwAttrCount = 0;
                dwAttrCount = (UInt64)xmlfilereader.AttributeCount;


                TransServer = null;
                lstTranServerInfo = new List<CommonLib.BaseObj>();

                // Same declaration skip and root check as GetLogQueryResult: the first Read may
                // land on the declaration, and the second then reaches the root.
                xmlfilereader.Read();
                if (xmlfilereader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    xmlfilereader.Read();
                }

                if (xmlfilereader.Name != "ComponentList")
                {
                    LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectTransactionServerList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                    xmlfilereader.Close();
                    return lstTranServerInfo;
                }


                while (xmlfilereader.Read() == bResult)
                {

                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {

                                if (xmlfilereader.Name == "Component")
                                {

                                    // ReadOuterXml consumes the whole Component and leaves the
                                    // reader on the next node, so the loop condition tests that
                                    // node's name; when it is not Component, the loop ends and the
                                    // outer while's Read moves one node further.
                                    do
                                    {
                                        szBuffer = xmlfilereader.ReadOuterXml();
                                        if (szBuffer.Length > 0)
                                        {
                                            TransServer = (CommonLib.Channels.TransactionServer)SelectTransactionServer(szBuffer);
                                            lstTranServerInfo.Add(TransServer);
                                        }

                                    } while (xmlfilereader.Name == "Component");

                                }

                                break;
                            }
                        default:
                            {
                                // Non-element nodes get one Read here and another from the while
                                // condition, so two nodes are passed on each such turn.
                                xmlfilereader.Read();
                                break;
                            }
                    }
                }

                xmlfilereader.Close();

            }

            fnRes = lstTranServerInfo;

            return fnRes;
           
        }

        public CommonLib.BaseObj SelectTransactionServer(string xmlData)
        {
            CommonLib.BaseObj tsInfo = null;

            return tsInfo;
        }
                
        public int SelectLayoutCam(string xmlData, CommonLib.Channels.Layout BaseObj)
        {
            int nRes = 0;

            return nRes;
        }

        /// <summary>
        /// Parses JSON, despite the parameter name: it deserializes a UserGroupListJSon and turns
        /// only the first USERGROUP entry into a Channels.UserGroup. A missing or empty USERGROUP
        /// array gives null. Any exception, such as invalid JSON, a JSON null body or a malformed
        /// UID, is caught and also gives null, so callers get either a fully built object or null.
        /// </summary>
        public CommonLib.BaseObj SelectUserGroup(string xmlData)
        {
            CommonLib.BaseObj UserGroupInfo;

            CommonLib.UserGroupJSon userGroupData = null;
            CommonLib.Channels.UserGroup userGroupCH = null;
            CommonLib.UserGroupListJSon usergroupArray = null;
            userGroupData = null;
            userGroupCH = null;

            try
            {
                usergroupArray = Newtonsoft.Json.JsonConvert.DeserializeObject<CommonLib.UserGroupListJSon>(xmlData);
                // The null test covers USERGROUP being null after deserializing, and Count < 1
                // covers an empty array; both return null directly rather than through the catch.
                if (usergroupArray.USERGROUP == null || usergroupArray.USERGROUP.Count < 1)
                {
                    return null;
                }
                userGroupData = usergroupArray.USERGROUP[0];

                Guid InitialUUID = Guid.Empty;

                // Created with empty identifiers and then overwritten, so Uuid and ParentUuid end
                // up Guid.Empty when the JSON has no UID or ParentUID.
                userGroupCH = new CommonLib.Channels.UserGroup(InitialUUID, InitialUUID);
                Guid guidValue;
                // A null or empty UID maps to Guid.Empty; any other text must parse as a Guid, or
                // the catch returns null for the whole group.
                if (userGroupData.UID != null && userGroupData.UID != "")
                {
                    guidValue = Guid.Parse(userGroupData.UID);
                }
                else
                {
                    guidValue = Guid.Empty;
                }
                userGroupCH.Uuid = guidValue;

                Guid parentUuidValue;
                if (userGroupData.ParentUID != null && userGroupData.ParentUID != "")
                {
                    parentUuidValue = Guid.Parse(userGroupData.ParentUID);
                }
                else
                {
                    parentUuidValue = Guid.Empty;
                }

                userGroupCH.ParentUuid = parentUuidValue;

                string tempValue;
                // Null strings become empty strings, so the channel object never holds a null
                // Description or Name.
                if (userGroupData.Description != null)
                {
                    tempValue = userGroupData.Description;
                }
                else
                {
                    tempValue = "";
                }

                userGroupCH.Description = tempValue;

                if (userGroupData.Name != null)
                {
                    tempValue = userGroupData.Name;
                }
                else
                {
                    tempValue = "";
                }

                userGroupCH.Name = tempValue;
                // Permission and GroupType are cast straight to CommonLib enums, keeping whatever
                // number the JSON held.
                userGroupCH.m_nPermission = (CommonLib.USER_CAP)userGroupData.Permission;
                userGroupCH.m_userGroupType = (CommonLib.USER_GROUP_TYPE)userGroupData.GroupType;

                UserGroupInfo = userGroupCH;
            }
            catch (Exception e)
            {
                UserGroupInfo = null;
            }
            return UserGroupInfo;

        }
        /// <summary>
        /// Same JSON path as SelectUserGroup for a UserListJSon: only USER[0] is used, an empty or
        /// missing array gives null, and every exception gives null. Each of Address, Description,
        /// Email, Name, Password, Phone and UserName that is null in the JSON becomes an empty
        /// string; the password is copied as given.
        /// </summary>
        public CommonLib.BaseObj SelectUser(string xmlData)
        {
            CommonLib.BaseObj UserInfo;

            CommonLib.UserJSon userData = null;
            CommonLib.Channels.User userCH = null;
            CommonLib.UserListJSon usersArray = null;
            userData = null;
            userCH = null;

            try
            {
                usersArray = Newtonsoft.Json.JsonConvert.DeserializeObject<CommonLib.UserListJSon>(xmlData);
                if (usersArray.USER == null || usersArray.USER.Count < 1)
                {
                    return null;
                }
                userData = usersArray.USER[0];

                Guid InitialUUID = Guid.Empty;

                userCH = new CommonLib.Channels.User(InitialUUID, InitialUUID);
                Guid guidValue;
                if (userData.UID != null && userData.UID != "")
                {
                    guidValue = Guid.Parse(userData.UID);
                }
                else
                {
                    guidValue = Guid.Empty;
                }
                userCH.Uuid = guidValue;

                Guid parentUuidValue;
                if (userData.ParentUID != null && userData.ParentUID != "")
                {
                    parentUuidValue = Guid.Parse(userData.ParentUID);
                }
                else
                {
                    parentUuidValue = Guid.Empty;
                }

                userCH.ParentUuid = parentUuidValue;

                string tempValue;
                if (userData.Address != null)
                {
                    tempValue = userData.Address;
                }
                else
                {
                    tempValue = "";
                }

                userCH.m_strAddress = tempValue;

                if (userData.Description != null)
                {
                    tempValue = userData.Description;
                }
                else
                {
                    tempValue = "";
                }

                userCH.Description = tempValue;

                if (userData.Email != null)
                {
                    tempValue = userData.Email;
                }
                else
                {
                    tempValue = "";
                }

                userCH.m_strEmail = tempValue;


                if (userData.Name != null)
                {
                    tempValue = userData.Name;
                }
                else
                {
                    tempValue = "";
                }

                userCH.Name = tempValue;

                if (userData.Password != null)
                {
                    tempValue = userData.Password;
                }
                else
                {
                    tempValue = "";
                }

                userCH.m_strPassword = tempValue;

                if (userData.Phone != null)
                {
                    tempValue = userData.Phone;
                }
                else
                {
                    tempValue = "";
                }

                userCH.m_strPhone = tempValue;

                if (userData.UserName != null)
                {
                    tempValue = userData.UserName;
                }
                else
                {
                    tempValue = "";
                }

                userCH.m_strUserName = tempValue;
                // Permission and UserType are cast to CommonLib enums as given, with no check for
                // a named member.
                userCH.m_nPermission = (CommonLib.USER_CAP)userData.Permission;
                userCH.m_userType = (CommonLib.USER_TYPE)userData.UserType;
                UserInfo = userCH;
            }
            catch (Exception e)
            {
                UserInfo = null;
            }
            return UserInfo;
        }

        public CommonLib.BaseObj SelectLayout(string xmlData)
        {
            CommonLib.BaseObj LayoutInfo = null;

            return LayoutInfo;

        }
        public CommonLib.Channels.Layout.Map SelectLayoutMap(string xmlData)
        {
            CommonLib.Channels.Layout.Map mapInfo = null;

            return mapInfo;

        }
        public CommonLib.Channels.Layout.Map.MapEntry SelectLayoutMapEntry(string xmlData)
        {
            CommonLib.Channels.Layout.Map.MapEntry mapEntry = null;
            return mapEntry;
        }
        public CommonLib.Channels.Layout.Map.MapEntry SelectLayoutMapLinkEntry(string xmlData)
        {
            CommonLib.Channels.Layout.Map.MapEntry mapLink = null;
            return mapLink;
        }

        public CommonLib.BaseObj SelectDeviceGroup(string xmlData)
        {
            CommonLib.BaseObj device = null;
            return device;
        }

        public CommonLib.BaseObj SelectDevice(string xmlData)
        {
            CommonLib.BaseObj device = null;
            return device;
            
        }

        public CommonLib.BaseObj SelectCamera(string xmlData)
        {
            CommonLib.BaseObj device = null;
            return device;
            
        }        
        public CommonLib.BaseObj SelectEmailInfo(string xmlData)
        {
            CommonLib.BaseObj device = null;
            return device;
        }

        public CommonLib.BaseObj SelectEmail(string xmlData)
        {
            CommonLib.BaseObj device = null;
            return device;
        }

        public CommonLib.BaseObj SelectMediaGateway(string xmlData)
        {
            CommonLib.BaseObj device = null;
            return device;
        }

        public CommonLib.BaseObj SelectAlarmIn(string xmlData)
        {
            CommonLib.BaseObj AlarmIn = null;
            return AlarmIn;
        }

        public CommonLib.BaseObj SelectAlarmOut(string xmlData)
        {
            CommonLib.BaseObj AlarmOut = null;
            return AlarmOut;
        }

        /// <summary>
        /// Builds the preset list from a PRESETLIST root, returning an empty list, not null, when
        /// the root differs. Adjacent PRESET siblings are cut out one by one and parsed by
        /// SelectCameraPreset, and only non-null results are added. Nothing is caught, so a bad
        /// Index or a Pan value that is not a number throws out of the method. Example: two PRESET
        /// elements give a list of two items in document order.
        /// </summary>
        public List<CommonLib.Control.PtzCtrl.ListItem> SelectCameraPresetList(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            List<CommonLib.Control.PtzCtrl.ListItem> lstPreset = null;
            string szBuffer = null;
            lstPreset = null;

            CommonLib.Control.PtzCtrl.ListItem presetInfo = null;
            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;
            szBuffer = "";
            lstPreset = new List<CommonLib.Control.PtzCtrl.ListItem>();

            xmlfilereader.Read();
            if (xmlfilereader.NodeType == XmlNodeType.XmlDeclaration)
            {
                xmlfilereader.Read();
            }

            if (xmlfilereader.Name != "PRESETLIST")
            {
                LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectCameraPresetList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                xmlfilereader.Close();
                return lstPreset;
            }


            // There is no default branch here, so each non-element node costs exactly one Read;
            // after the do-while the reader already sits past the last PRESET, and the while's
            // Read moves one node further.
            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlfilereader.Name == "PRESET")
                            {
                                do
                                {
                                    szBuffer = xmlfilereader.ReadOuterXml();
                                    if( szBuffer.Length > 0 )
                                    {
                                        presetInfo = SelectCameraPreset(szBuffer);
                                        if( presetInfo != null )
                                        {
                                            lstPreset.Add(presetInfo);
                                        }
                                    }                                    

                                } while (xmlfilereader.Name == "PRESET");
                            }
                            break;
                        }
                }
            }

            xmlfilereader.Close();
            return lstPreset;

        }

        /// <summary>
        /// Fills a new ListItem from the Index, Name, Pan, Tilt and Zoom elements of one preset
        /// fragment. Elements missing from the fragment leave the ListItem's defaults, and the
        /// method returns an object whenever it does not throw.
        /// </summary>
        public CommonLib.Control.PtzCtrl.ListItem SelectCameraPreset(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            CommonLib.Control.PtzCtrl.ListItem presetInfo = null;

            xmlfilereader = CreateXmlReader(xmlData);
            presetInfo = new CommonLib.Control.PtzCtrl.ListItem();

            int nCount = 0;

            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            int nTemp = 0;

                            if (xmlfilereader.Name == "Index")
                            {
                                presetInfo.m_nIndex = uint.Parse(xmlfilereader.ReadString());
                            }
                            else if (xmlfilereader.Name == "Name")
                            {
                                presetInfo.m_strName = xmlfilereader.ReadString();
                            }
                            else if (xmlfilereader.Name == "Pan")
                            {
                                // InvariantCulture fixes the decimal point as a dot, so "12.5"
                                // reads as 12.5 on any system locale; a comma counts as a
                                // thousands separator, so "12,5" reads as 125.
                                presetInfo.m_fPan = Convert.ToSingle(xmlfilereader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else if (xmlfilereader.Name == "Tilt")
                            {
                                presetInfo.m_fTilt = Convert.ToSingle(xmlfilereader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else if (xmlfilereader.Name == "Zoom")
                            {
                                presetInfo.m_fZoom = Convert.ToSingle(xmlfilereader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
                            }
                            break;
                        }
                }
            }
            return presetInfo;
        }


        /// <summary>
        /// Builds a TIME_ZONE_INFORMATION from a TIMEZONE reply and wraps it in a
        /// CommonLib.TimeZoneInfo2. GMT goes to Bias and the element named Bias goes to
        /// DaylightBias; StartDST fills DaylightDate and EndDST fills StandardDate. Fields missing
        /// from the reply keep the struct's defaults, with DaylightBias set to 0 explicitly.
        /// Nothing is caught, so a non-numeric value throws to the caller.
        /// </summary>
        public CommonLib.TimeZoneInfo2 SelectDeviceTimeZoneInfo(string xmlData)
        {

            bool bResult = true;
            XmlTextReader xmlfilereader = null;


            string strTimezone = null;
            string tempVal;
            tempVal = null;
            CommonLib.TimeZoneInfo2 timeZoneInfo = null;
            CommonLib.TimeZoneInfo2 fnRes;

            CommonLib.TimeZoneInfo2.SYSTEMTIME StandardDate;
            ushort nDayOfWeek;
            CommonLib.TimeZoneInfo2.SYSTEMTIME DaylightDate;
            ushort nDayOfWeek2;
            
            CommonLib.TimeZoneInfo2.TIME_ZONE_INFORMATION TimeInfo;
            TimeInfo = new CommonLib.TimeZoneInfo2.TIME_ZONE_INFORMATION();
            TimeInfo.DaylightBias = 0;

            xmlfilereader = CreateXmlReader(xmlData);
            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {

                            int nTemp = 0;
                            if (xmlfilereader.Name == "TIMEZONE")
                            {

                                // This break leaves only the switch, not the read loop, so parsing
                                // continues into the children.
                                break;
                            }
                            else if (xmlfilereader.Name == "UseDST")
                            {

                            }
                            else if (xmlfilereader.Name == "Bias")
                            {             
                                TimeInfo.DaylightBias = Int32.Parse(xmlfilereader.ReadString());
                            }
                            else if (xmlfilereader.Name == "StartDST")
                            {
                                tempVal = xmlfilereader.ReadString();
                                // Only six-character values are used, laid out as two digits of
                                // month, one digit stored in wDay, one digit of day of week and
                                // two digits of hour. Example: "031202" gives month 3, wDay 1,
                                // wDayOfWeek 2 and hour 2. Any other length leaves DaylightDate
                                // unset.
                                if (tempVal.Length == 6)
                                {
                                    DateTime timeObj = DateTime.Now;
                                    DaylightDate = new CommonLib.TimeZoneInfo2.SYSTEMTIME();
                                    // The year comes from the local clock at parse time, so the
                                    // same reply parsed in another year gives a different wYear;
                                    // minutes, seconds and milliseconds are not set.
                                    DaylightDate.wYear = (UInt16)timeObj.Year;
                                    DaylightDate.wMonth = UInt16.Parse(tempVal.Substring(0, 2));
                                    nDayOfWeek = UInt16.Parse(tempVal.Substring(2, 1));
                                    DaylightDate.wDayOfWeek = UInt16.Parse(tempVal.Substring(3, 1));
                                    DaylightDate.wHour = UInt16.Parse(tempVal.Substring(4, 2));
                                    DaylightDate.wDay = nDayOfWeek;
                                    TimeInfo.DaylightDate = DaylightDate;
                                }
                                else
                                {
                                    nTemp = 0;
                                }

                            }
                            else if (xmlfilereader.Name == "EndDST")
                            {

                                tempVal = xmlfilereader.ReadString();
                                // EndDST uses the same six-character layout as StartDST and fills
                                // StandardDate.
                                if (tempVal.Length == 6)
                                {
                                    DateTime timeObj = DateTime.Now;
                                    StandardDate = new CommonLib.TimeZoneInfo2.SYSTEMTIME();
                                    StandardDate.wYear = (UInt16)timeObj.Year;
                                    StandardDate.wMonth = UInt16.Parse(tempVal.Substring(0, 2));
                                    nDayOfWeek2 = UInt16.Parse(tempVal.Substring(2, 1));
                                    StandardDate.wDayOfWeek = UInt16.Parse(tempVal.Substring(3, 1));
                                    StandardDate.wHour = UInt16.Parse(tempVal.Substring(4, 2));
                                    StandardDate.wDay = nDayOfWeek2;
                                    TimeInfo.StandardDate = StandardDate;
                                }
                                else
                                {
                                    nTemp = 0;
                                }


                            }
                            else if (xmlfilereader.Name == "GMT")
                            {
                                // GMT is parsed as a signed 32-bit value, so negative offsets such
                                // as -60 are accepted.
                                TimeInfo.Bias = Int32.Parse(xmlfilereader.ReadString());

                            }

                            break;
                        }

                    case XmlNodeType.EndElement:
                        {

                            if (xmlfilereader.Name == "TIMEZONE")
                            {

                            }
                            break;
                        }

                }
            }

            timeZoneInfo = new CommonLib.TimeZoneInfo2(TimeInfo);

            fnRes = timeZoneInfo;
            return fnRes;
        }

        public List<CommonLib.BaseObj> SelectEventActionTable(string xmlData)
        {
            List<CommonLib.BaseObj> lstEventAction = null;
            return lstEventAction;
        }

        public CommonLib.Channels.EventActionTable SelectActionListInfo(string xmlData)
        {

            CommonLib.Channels.EventActionTable eventActionInfo = null;

            return eventActionInfo;
        }
        /// <summary>
        /// Walks an EventList and passes each Event element, with its tags, to SelectEvent together
        /// with the same BaseObj. Unlike the list readers above, it checks the very first node, so
        /// a reply that opens with an XML declaration fails the EventList check, is logged and
        /// returns 0. Unknown elements are logged and stepped into. The return value is 0 on every
        /// path.
        /// </summary>
        public int SelectEventList(string xmlData, CommonLib.Channels.EventActionTable BaseObj)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            string szEventList = null;
            xmlfilereader = CreateXmlReader(xmlData);
            szEventList = "";
            
            bool bData;
            bData = true;

            xmlfilereader.Read();
            if (xmlfilereader.Name != "EventList")
            {
                LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectEventList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                xmlfilereader.Close();
                return 0;
            }

            // Steps from the root to its first child before the loop, so the root itself is not
            // logged as an unknown element.
            xmlfilereader.Read();



            while (bData == true)
            {

                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {

                            if (xmlfilereader.Name == "Event")
                            {

                                szEventList = xmlfilereader.ReadOuterXml();
                                if (szEventList.Length > 0)
                                    SelectEvent(szEventList, BaseObj);

                            }
                            else
                            {
                                // Unknown elements are logged but do not stop the walk; Read then
                                // steps into them so their children are visited.
                                LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectEventList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                                if (xmlfilereader.Read() == false)
                                {
                                    bData = false;
                                    continue;
                                }
                            }

                            if (xmlfilereader.EOF == true)
                            {
                                bData = false;

                            }
                            break;
                        }
                    default:
                        {
                            // Non-element nodes, including whitespace, which this reader keeps
                            // because WhitespaceHandling is not set, are stepped over one at a
                            // time; Read returning false ends the loop.
                            if (xmlfilereader.Read() == false)
                            {
                                bData = false;

                            }
                            break;
                        }
                }
            }

            xmlfilereader.Close();

                

            int nRes = 0;
            return nRes;
        }

        public int SelectEvent(string xmlData, CommonLib.Channels.EventActionTable BaseObj)
        {
            int Ret = 0;
            return Ret;
        }
        
        /// <summary>
        /// Reads an ActionList and routes each child by name: ConsoleAction goes to
        /// SelectConsolAction and SystemManagerAction to SelectSystemManagerAction, both writing
        /// flags into the same BaseObj, while CameraAction and AlarmOutAction are read past without
        /// being parsed. As in SelectEventList, the root must be the very first node, or the method
        /// logs and returns 0; it returns 0 on every path.
        /// </summary>
        public int SelectActionList(string xmlData, CommonLib.Channels.EventActionTable BaseObj)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);
            string szActionList = null;
            szActionList = "";
            bool bData;
            
            bData = true;
            xmlfilereader.Read();
            if (xmlfilereader.Name != "ActionList")
            {
                LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectActionList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                xmlfilereader.Close();
                return 0;
            }

            xmlfilereader.Read();

            while (bData == true)
            {

                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {

                            if (xmlfilereader.Name == "CameraAction")
                            {
                                // Reading the outer XML moves the reader past the whole
                                // CameraAction element, so its children are not visited and logged
                                // as unknown elements.
                                szActionList = xmlfilereader.ReadOuterXml();
                                if (szActionList.Length > 0)
                                {
                                }
                            }
                            else if (xmlfilereader.Name == "AlarmOutAction")
                            {
                                szActionList = xmlfilereader.ReadOuterXml();
                                if (szActionList.Length > 0)
                                {
                                }
                            }
                            else if (xmlfilereader.Name == "ConsoleAction")
                            {
                                szActionList = xmlfilereader.ReadOuterXml();
                                if (szActionList.Length > 0)
                                {
                                    SelectConsolAction(szActionList, BaseObj);
                                }
                            }
                            else if (xmlfilereader.Name == "SystemManagerAction")
                            {
                                szActionList = xmlfilereader.ReadOuterXml();
                                if (szActionList.Length > 0)
                                {
                                    SelectSystemManagerAction(szActionList, BaseObj);
                                }
                            }
                            else
                            {
                                LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectActionList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                                if (xmlfilereader.Read() == false)
                                {
                                    bData = false;
                                    continue;
                                }
                            }

                            if (xmlfilereader.EOF == true)
                            {
                                bData = false;

                            }
                            break;
                        }
                    default:
                        {
                            if (xmlfilereader.Read() == false)
                            {
                                bData = false;

                            }
                            break;
                        }
                }
            }

            xmlfilereader.Close();


            int nRes  = 0;
            return nRes;
        }
        
        public int SelectBaseActionList(string xmlData, CommonLib.Channels.EventActionTable BaseObj)
        {           
            int fnRes = 0;           
            return fnRes;
        }
        
        /// <summary>
        /// Sets BaseObj.m_bSound and BaseObj.m_bPopupMsg from bSound and bPopUp: any non-zero
        /// number gives true and 0 gives false. A flag absent from the fragment leaves BaseObj
        /// unchanged, and text that is not an unsigned number, &lt;bSound/&gt; included, throws to
        /// the caller. Example:
        /// &lt;ConsoleAction&gt;&lt;bSound&gt;2&lt;/bSound&gt;&lt;bPopUp&gt;0&lt;/bPopUp&gt;&lt;/ConsoleAction&gt;
        /// turns sound on and the popup off.
        /// </summary>
        public void SelectConsolAction(string xmlData, CommonLib.Channels.EventActionTable BaseObj)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);

            byte nTempVal;
            nTempVal = 0;
            while (xmlfilereader.Read() == bResult)
            {

                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            int nTemp = 0;

                            if (xmlfilereader.Name == "ConsoleAction") 
                            {

                            }
                            else if (xmlfilereader.Name == "WorkflowUID")
                            {

                            }
                            else if (xmlfilereader.Name == "bSound")
                            {

                                if (UInt32.Parse(xmlfilereader.ReadString()) != 0)
                                {
                                    nTempVal = 1;
                                }
                                else
                                {
                                    nTempVal = 0;
                                }
                                BaseObj.m_bSound = (nTempVal != 0);

                            }
                            else if (xmlfilereader.Name == "bPopUp")
                            {
                                if (UInt32.Parse(xmlfilereader.ReadString()) != 0)
                                {
                                    nTempVal = 1;
                                }
                                else
                                {
                                    nTempVal = 0;
                                }

                                BaseObj.m_bPopupMsg = (nTempVal != 0 );
                            }



                            break;

                        }

                    case XmlNodeType.EndElement:
                        {



                            if (xmlfilereader.Name == "ConsoleAction") 
                            {

                            }
                            break;
                        }

                }

            }


        }
        
        /// <summary>
        /// Sets BaseObj.m_bEmail from bEmail in the same way: non-zero is true, 0 is false, a
        /// missing element leaves the flag as it was, and a non-numeric value throws.
        /// </summary>
        public void SelectSystemManagerAction(string xmlData, CommonLib.Channels.EventActionTable BaseObj)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);

            byte nTempVal;
            nTempVal = 0;
            while (xmlfilereader.Read() == bResult)
            {

                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {

                            int nTemp = 0;
                            if (xmlfilereader.Name == "SystemManagerAction") 
                            {

                            }
                            else if (xmlfilereader.Name == "WorkflowUID")
                            {

                            }
                            else if (xmlfilereader.Name == "bEmail")
                            {
                                if ( UInt32.Parse(xmlfilereader.ReadString()) != 0)
                                {
                                    nTempVal = 1;
                                }
                                else
                                {
                                    nTempVal = 0;
                                }

                                BaseObj.m_bEmail = (nTempVal != 0);
                            }

                            break;
                        }
                    case XmlNodeType.EndElement:
                        {

                            if (xmlfilereader.Name == "SystemManagerAction")
                            {

                            }

                            break;
                        }

                }
            }             

        }
        
  
        public List<CommonLib.BaseObj> SelectMediaGatewayList(string xmlData)
        {
            List<CommonLib.BaseObj> deviceInfoList = null;

            return deviceInfoList;
        }

        //==========================================
        // Schedule
        //==========================================
        
        public List<CommonLib.BaseObj> SelectScheduleList(string xmlData)
        {
            List<CommonLib.BaseObj> lstSchedule = null;
            return lstSchedule;
        }
    
        public int SelectSchedule(string xmlData, CommonLib.Channels.ScheduleInfo BaseObj)
        {
            int nResult = 0;
            return nResult;

        }


        //==========================================
        // enum value get  
        //==========================================        
        public int SelectCameraTypeList(string xmlData, CommonLib.Control.CameraType CameraTypeInfo)
        {
            bool bResult = true;

            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);

            int nCount = 0;
            CommonLib.Control.CameraType.CameraTypeItem camTypeItem = null;
            camTypeItem = new CommonLib.Control.CameraType.CameraTypeItem();
            uint nRes = 0;

            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            int nTemp = 0;

                            if (xmlfilereader.Name == "Type")
                            {
                                camTypeItem = new CommonLib.Control.CameraType.CameraTypeItem();
                                nCount++;
                            }
                            else if (xmlfilereader.Name == "Value")
                            {
                                camTypeItem.m_nValue = uint.Parse(xmlfilereader.ReadString());
                            }
                            else if (xmlfilereader.Name == "Name")
                            {
                                camTypeItem.m_strName = xmlfilereader.ReadString();
                            }

                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            // The nCount check keeps the placeholder created before the loop out
                            // of the list; a self-closing <Type/> has no end-tag node and adds
                            // nothing.
                            if (xmlfilereader.Name == "Type" && nCount > 0)
                            {
                                if (camTypeItem != null)
                                {
                                    CameraTypeInfo.m_ltCameraTypeItem.Add(camTypeItem);
                                }
                            }
                            break;
                        }

                }

            }
            return (int)nRes;
        }

        /// <summary>
        /// Same scheme as SelectCameraTypeList, appending ConfirmTypeItem objects to
        /// ConfirmTypeInfo.m_ltConfirmTypeItem on each Type end tag; values found outside any Type
        /// element go into the placeholder object, which is never added.
        /// </summary>
        public int SelectConFirmTypeList(string xmlData, CommonLib.Control.ConfirmType ConfirmTypeInfo)
        {
            bool bResult = true;

            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);

            int nCount = 0;
            CommonLib.Control.ConfirmType.ConfirmTypeItem camTypeItem = null;
            camTypeItem = new CommonLib.Control.ConfirmType.ConfirmTypeItem();
            uint nRes = 0;

            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            int nTemp = 0;

                            if (xmlfilereader.Name == "Type")
                            {
                                camTypeItem = new CommonLib.Control.ConfirmType.ConfirmTypeItem();
                                nCount++;
                            }
                            else if (xmlfilereader.Name == "Value")
                            {
                                camTypeItem.m_nValue = uint.Parse(xmlfilereader.ReadString());
                            }
                            else if (xmlfilereader.Name == "Name")
                            {
                                camTypeItem.m_strName = xmlfilereader.ReadString();
                            }

                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            if (xmlfilereader.Name == "Type" && nCount > 0)
                            {
                                if (camTypeItem != null)
                                {
                                    ConfirmTypeInfo.m_ltConfirmTypeItem.Add(camTypeItem);
                                }
                            }
                            break;
                        }

                }

            }
            return (int)nRes;
        }

        public List<CommonLib.BaseObj> SelectServiceInfoList(string xmlData)
        {
            List<CommonLib.BaseObj> lstServiceInfo = null;

            return lstServiceInfo;
        }

        /// <summary>
        /// Same root check and sibling loop as SelectTransactionServerList, for a FavoriteList root
        /// with Favorite children; each fragment goes to SelectFavorite, and the cast result is
        /// added without a null check. A wrong root is logged and gives an empty list.
        /// </summary>
        public List<CommonLib.BaseObj> SelectFavoriteList(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            List<CommonLib.BaseObj> lstFarInfo = null;
            string szBuffer = null;
            CommonLib.Channels.Favorite FavoriteInfo = null; ;

            List<CommonLib.BaseObj> fnRes = null;
            lstFarInfo = null;

            {
                xmlfilereader = CreateXmlReader(xmlData);
                xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

                szBuffer = "";
                UInt64 dwAttrCount = 0;
                dwAttrCount = (UInt64)xmlfilereader.AttributeCount;


                FavoriteInfo = null;
                lstFarInfo = new List<CommonLib.BaseObj>();

                xmlfilereader.Read();
                if (xmlfilereader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    xmlfilereader.Read();
                }

                if (xmlfilereader.Name != "FavoriteList")
                {
                    LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectFavoriteList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                    xmlfilereader.Close();
                    return lstFarInfo;
                }


                while (xmlfilereader.Read() == bResult)
                {

                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {

                                if (xmlfilereader.Name == "Favorite")
                                {

                                    do
                                    {
                                        szBuffer = xmlfilereader.ReadOuterXml();
                                        if (szBuffer.Length > 0)
                                        {
                                            FavoriteInfo = (CommonLib.Channels.Favorite)SelectFavorite(szBuffer);
                                            lstFarInfo.Add(FavoriteInfo);
                                        }

                                    } while (xmlfilereader.Name == "Favorite");

                                }

                                break;
                            }
                        default:
                            {
                                xmlfilereader.Read();
                                break;
                            }
                    }
                }

                xmlfilereader.Close();

            }

            fnRes = lstFarInfo;

            return fnRes;
        }

        public CommonLib.BaseObj SelectFavorite(string xmlData)
        {
            CommonLib.BaseObj objFavorite = null;
            return objFavorite;

        }
        public void SelectFavoriteChannelInfo(string xmlData, CommonLib.Channels.Favorite BaseObj)
        {
        }
        /// <summary>
        /// Same root check and sibling loop as SelectTransactionServerList, for a
        /// RecordingScheduleList root with RecordingSchedule children; each fragment goes to
        /// SelectRecordSchedule, and the cast result is added without a null check. A wrong root is
        /// logged and gives an empty list.
        /// </summary>
        public List<CommonLib.BaseObj> SelectRecordScheduleList(string xmlData)
        {            
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            List<CommonLib.BaseObj> lstRsInfo = null;
            string szBuffer = null;
            CommonLib.Channels.RecordSchedule rsInfo = null;

            List<CommonLib.BaseObj> fnRes = null;
            lstRsInfo = null;

            {
                xmlfilereader = CreateXmlReader(xmlData);
                xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

                szBuffer = "";
                UInt64 dwAttrCount = 0;
                dwAttrCount = (UInt64)xmlfilereader.AttributeCount;


                rsInfo = null;
                lstRsInfo = new List<CommonLib.BaseObj>();

                xmlfilereader.Read();
                if (xmlfilereader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    xmlfilereader.Read();
                }

                if (xmlfilereader.Name != "RecordingScheduleList")
                {
                    LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectRecordScheduleList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                    xmlfilereader.Close();
                    return lstRsInfo;
                }


                while (xmlfilereader.Read() == bResult)
                {

                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {

                                if (xmlfilereader.Name == "RecordingSchedule")
                                {

                                    do
                                    {
                                        szBuffer = xmlfilereader.ReadOuterXml();
                                        if (szBuffer.Length > 0)
                                        {
                                            rsInfo = (CommonLib.Channels.RecordSchedule)SelectRecordSchedule(szBuffer);
                                            lstRsInfo.Add(rsInfo);
                                        }

                                    } while (xmlfilereader.Name == "RecordingSchedule");

                                }

                                break;
                            }
                        default:
                            {
                                xmlfilereader.Read();
                                break;
                            }
                    }
                }

                xmlfilereader.Close();

            }

            fnRes = lstRsInfo;

            return fnRes;
        }

        public CommonLib.BaseObj SelectRecordSchedule(string xmlData)
        {
            CommonLib.BaseObj objRecordSchedule = null;
            return objRecordSchedule;

        }
        public void SelectRecordScheduleMappingInfo(string xmlData, CommonLib.Channels.RecordSchedule BaseObj)
        {
        }

        /// <summary>
        /// Same scheme for an EventTypeList root with EventType children, except that
        /// SelectEventTyp results are added only when they are not null. A wrong root is logged and
        /// gives an empty list.
        /// </summary>
        public List<CommonLib.Control.EventInfo> SelectEventTypeList(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            List<CommonLib.Control.EventInfo> lstEventInfo = null;
            string szBuffer = null;

            CommonLib.Control.EventInfo logEventType = null;          
            List<CommonLib.Control.EventInfo> fnRes = null;
            logEventType = null;
            lstEventInfo = null;

            {
                xmlfilereader = CreateXmlReader(xmlData);
                xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

                szBuffer = "";
                UInt64 dwAttrCount = 0;
                dwAttrCount = (UInt64)xmlfilereader.AttributeCount;
            

                logEventType = null;
                lstEventInfo = new List<CommonLib.Control.EventInfo>();

                xmlfilereader.Read();
                if (xmlfilereader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    xmlfilereader.Read();
                }

                if (xmlfilereader.Name != "EventTypeList")
                {
                    LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectEventTypeList  : XML wrong Type[{0}] ", xmlfilereader.Name));
                    xmlfilereader.Close();
                    return lstEventInfo;
                }


                while (xmlfilereader.Read() == bResult)
                {

                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {

                                if (xmlfilereader.Name == "EventType")
                                {

                                    do
                                    {
                                        szBuffer = xmlfilereader.ReadOuterXml();
                                        if (szBuffer.Length > 0)
                                        {
                                            logEventType = SelectEventTyp(szBuffer);
                                            if (logEventType != null)
                                            {
                                                lstEventInfo.Add(logEventType);
                                            }
                                            
                                        }

                                    } while (xmlfilereader.Name == "EventType");

                                }

                                break;
                            }
                        default:
                            {
                                xmlfilereader.Read();
                                break;
                            }
                    }                    
                }

                xmlfilereader.Close();

            }

            fnRes = lstEventInfo;

            return fnRes;
        }
        /// <summary>
        /// Fills a new EventInfo from one EventType fragment. Numbers are parsed without a catch,
        /// so one bad value throws to the caller, and any field absent from the fragment keeps
        /// EventInfo's default. The returned object is never null when the method returns.
        /// </summary>
        public CommonLib.Control.EventInfo SelectEventTyp(string xmlData)
        {

            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            xmlfilereader = CreateXmlReader(xmlData);
   
            CommonLib.Control.EventInfo eventInfo = null;
            eventInfo = new CommonLib.Control.EventInfo();
            string buffer;
            buffer = "";
            string strColorHTML = null;
            strColorHTML = "";
            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            int nTemp = 0;

                            if (xmlfilereader.Name == "EventType")
                            {

                            }
                            else if (xmlfilereader.Name == "value")
                            {
                                eventInfo.m_nLogType = (CommonLib.LOG_TYPE)uint.Parse(xmlfilereader.ReadString());
                            }
                            else if (xmlfilereader.Name == "type")
                            {
                                byte nTempEType;
                                // type, display and used_event_action are all read as numbers and
                                // turned into booleans: 0 gives false and any other value gives
                                // true, so "1" and "7" both set the flag.
                                if (uint.Parse(xmlfilereader.ReadString()) != 0)
                                {
                                    nTempEType = 1;
                                }
                                else
                                {
                                    nTempEType = 0;
                                }

                                eventInfo.m_bExternal = (nTempEType != 0);
                            }
                            else if (xmlfilereader.Name == "name")
                            {
                                eventInfo.m_strName = xmlfilereader.ReadString();
                                // Only name maps the literal word null to an empty string;
                                // description is stored exactly as read.
                                if (eventInfo.m_strName == "null")
                                {
                                    eventInfo.m_strName = "";
                                }
                            }
                            else if (xmlfilereader.Name == "source")
                            {

                            }
                            else if (xmlfilereader.Name == "filter")
                            {
                                eventInfo.m_nUseType = (CommonLib.EVENT_USE_TYPE)uint.Parse(xmlfilereader.ReadString());

                            }
                            else if (xmlfilereader.Name == "description")
                            {
                                eventInfo.m_strDescription = xmlfilereader.ReadString();
                            }
                            else if (xmlfilereader.Name == "color")
                            {
                                buffer = xmlfilereader.ReadString();
                                strColorHTML = buffer;
                                // ColorTranslator.FromHtml takes "#RRGGBB" forms and named colors,
                                // so "#FF0000" gives red; an empty string gives Color.Empty, and
                                // text it cannot read throws.
                                System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml(strColorHTML);
                                eventInfo.m_Color = c;
                            }
                            else if (xmlfilereader.Name == "display")
                            {
                                byte nTempEType;
                                if (uint.Parse(xmlfilereader.ReadString()) != 0)
                                {
                                    nTempEType = 1;
                                }
                                else
                                {
                                    nTempEType = 0;
                                }

                                eventInfo.m_bDisplay = (nTempEType != 0);
                            }
                            else if (xmlfilereader.Name == "used_event_action")
                            {
                                byte nTempEType;
                                if (uint.Parse(xmlfilereader.ReadString()) != 0)
                                {
                                    nTempEType = 1;
                                }
                                else
                                {
                                    nTempEType = 0;
                                }

                                eventInfo.m_bEventAction = (nTempEType != 0);
                            }
                            else if (xmlfilereader.Name == "unit_type")
                            {
                                eventInfo.m_nUnitType = (CommonLib.UNIT_TYPE)uint.Parse(xmlfilereader.ReadString());
                            }
                            else if (xmlfilereader.Name == "priority")
                            {
                                // The priority is parsed as unsigned and then cast to int, so a
                                // negative number in the text throws instead of being stored.
                                eventInfo.m_nPriority = (int) uint.Parse(xmlfilereader.ReadString());
                            }
                            else
                            {
                                // An unknown element name goes straight to the next Read, which
                                // here has the same effect as the break below.
                                continue;
                            }

                            break;
                        }

                    case XmlNodeType.EndElement:
                        {
                          
                            if (xmlfilereader.Name == "EventType")
                            {
                              
                            }
                            break;
                        }

                }

            }

            CommonLib.Control.EventInfo fnRes;
            fnRes = eventInfo;

            return fnRes;

        }

        public List<CommonLib.BaseObj> SelectSVM_DecoderList(string xmlData)
        {
            List<CommonLib.BaseObj> lstDeviceOBJ = null;

            return lstDeviceOBJ;
        }
        public List<CommonLib.BaseObj> SelectWallDeviceList(string xmlData)
        {
            List<CommonLib.BaseObj> deviceInfoList = null;
            return deviceInfoList;
        }
        public List<CommonLib.BaseObj> SelectWallMonitorList(string xmlData)
        {
            List<CommonLib.BaseObj> lstWallMonitorInfo = null;
            return lstWallMonitorInfo;
        }

        public int SelectWallMonitorList(string xmlData, CommonLib.Channels.WallMonitor wallMonitor)
        {
            int Result = 0;
            return Result;
            
        }
        public List<CommonLib.BaseObj> SelectWallLayout(string xmlData)
        {
            List<CommonLib.BaseObj> lstWallLayout = null;
            return lstWallLayout;
        }
        public List<CommonLib.BaseObj> SelectWallLayoutItem(string xmlData)
        {
            List<CommonLib.BaseObj> lstWallScreenInfo = null;
            return lstWallScreenInfo;
        }
        public List<CommonLib.BaseObj> SelectWallLayoutSeq(string xmlData)
        {
            List<CommonLib.BaseObj> lstWallSeq = null;
            return lstWallSeq;
        }
        public List<CommonLib.BaseObj> SelectWallLayoutSeqItem(string xmlData)
        {
            List<CommonLib.BaseObj> lstWallSeqItem = null;
            return lstWallSeqItem;
        }

        //==========================================
        // Managed Monitor and Wall
        //==========================================
        public List<CommonLib.BaseObj> SelectMonitorSpot(string xmlData)
        {
            List<CommonLib.BaseObj> lstScreenInfo = null;
           
            return lstScreenInfo;
        }
        public List<CommonLib.BaseObj> SelectMonitorSpotEvent(string xmlData)
        {
            List<CommonLib.BaseObj> lstWallEvent = null;
            return lstWallEvent;
            
        }
        public List<CommonLib.BaseObj> SelectWallSpot(string xmlData)
        {
            List<CommonLib.BaseObj> lstScreenInfo = null;

            return lstScreenInfo;
        }
        public List<CommonLib.BaseObj> SelectWallSpotEvent(string xmlData)
        {
            List<CommonLib.BaseObj> lstWallEvent = null;
            return lstWallEvent;
        }
        public List<CommonLib.BaseObj> SelectTileSpot(string xmlData)
        {
            List<CommonLib.BaseObj> lstScreenInfo = null;
            return lstScreenInfo;
        }
        public List<CommonLib.BaseObj> SelectTileSpotList(string xmlData)
        {
            List<CommonLib.BaseObj> lstScreenInfo = null;
            return lstScreenInfo;

        }
        public List<CommonLib.BaseObj> SelectMonitorSeq(string xmlData)
        {
            List<CommonLib.BaseObj> lstMonSeq = null;
            return lstMonSeq;
        }


        public List<CommonLib.BaseObj> SelectMonitorSeqItem(string xmlData)
        {
            List<CommonLib.BaseObj> lstMonSeqItem = null;
            return lstMonSeqItem;
        }



        public List<CommonLib.BaseObj> SelectVMGList(string xmlData)
        {
            List<CommonLib.BaseObj> lstVMGInfo = null;

            return lstVMGInfo;
        }


        // Services
        public List<CommonLib.BaseObj> SelectServiceList(string xmlData)
        {
            List<CommonLib.BaseObj> lstServerInfo = null;
            return lstServerInfo;

        }

        public List<CommonLib.BaseObj> SelectNETPCList(string xmlData)
        {
            List<CommonLib.BaseObj> lstNetworkPC = null;
            return lstNetworkPC;            
        }

        public List<CommonLib.BaseObj> SelectAPPList(string xmlData)
        {
            List<CommonLib.BaseObj> lstAppPC = null;

            return lstAppPC;
        }
        /// <summary>
        /// Decodes base64 text and reads the bytes as UTF-8. Invalid base64 and a null argument
        /// both land in the catch, which writes a console message and returns an empty string, so
        /// an empty result can mean either empty input or a failure. Every four base64 characters
        /// give up to three bytes.
        /// </summary>
        public string base64Decode(string data)
        {
            byte[] todecode_byte = null;
            string fnRes;
            string result = null;
            try
            {
                todecode_byte = new byte[data.Length];
                todecode_byte = Convert.FromBase64String(data);
                result = System.Text.Encoding.UTF8.GetString(todecode_byte);

                fnRes = result;
                return fnRes;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in base64Decode");
                fnRes = "";
                return fnRes;
            }
        }

        //==========================================
        // Confirm
        //==========================================        
        public unsafe uint GetConfirmResult(string xmlData, UInt64* nConfirmTime)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;

            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

            try
            {
                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {


                                if (xmlfilereader.IsEmptyElement == bResult)
                                    break;

                                if (xmlfilereader.Name == "EventMessage")
                                {
                                }

                                else if (xmlfilereader.Name == "ConfirmTime")
                                {
                                    *nConfirmTime = UInt64.Parse(xmlfilereader.ReadString());
                                }
                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                if (xmlfilereader.Name == "EventMessage")
                                {

                                }
                                break;
                            }

                    }

                }
            }
            catch (Exception ex)
            {                
                return 1091;
            }

            return 0;    
             
        }

        /// <summary>
        /// Counts bytes up to, but not including, the first zero byte, so the buffer must contain a
        /// terminating zero. Example: the bytes 'a', 'b', 0 give 2.
        /// </summary>
        private static unsafe uint GetAnsiLength(sbyte* szText)
        {
            uint nLength = 0;
            while (szText[nLength] != 0)
            {
                nLength++;
            }
            return nLength;
        }

        /// <summary>
        /// Copies at most nDestSize - 1 bytes and then writes a zero, so the destination is
        /// terminated whenever nDestSize is at least 1. Example: nDestSize 4 and source "abcdef"
        /// leave "abc" followed by 0. With nDestSize 0 nothing is written, not even the terminator.
        /// </summary>
        private static unsafe void CopyAnsiString(sbyte* szDest, uint nDestSize, sbyte* szSrc)
        {
            if (nDestSize == 0)
            {
                return;
            }

            uint nIndex = 0;
            // Testing nIndex + 1 against the size keeps one slot free for the terminator written
            // after the loop.
            while (nIndex + 1 < nDestSize && szSrc[nIndex] != 0)
            {
                szDest[nIndex] = szSrc[nIndex];
                nIndex++;
            }
            szDest[nIndex] = 0;
        }

        /// <summary>
        /// Marshals strSrc to an unmanaged ANSI copy, copies it into the caller's buffer of length
        /// bytes with a terminating zero, and frees the copy. The text is cut twice: to length - 1
        /// characters before marshaling, and to length - 1 bytes by CopyAnsiString, which matters
        /// when one character takes more than one ANSI byte. Example: length 5 and "abcdefg" give
        /// "abcd" plus 0; "abcde" is not cut first but still ends as "abcd".
        /// </summary>
        public static unsafe void ConvertStringToChar( string strSrc, sbyte* szDest, Int32 length)
        {
            IntPtr pText = IntPtr.Zero;
            

            // With length 0 and a non-empty string, Substring gets a length of -1 and throws
            // ArgumentOutOfRangeException.
            if (strSrc.Length > length)
            {
                pText = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strSrc.Substring(0, length-1));
            }
            else
            {
                pText = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strSrc);
            }
            

            CopyAnsiString(szDest, (uint)length, (sbyte*)pText);

            // Releases the memory StringToHGlobalAnsi allocated; szDest already holds its own copy
            // of the bytes.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pText);
        }

        /// <summary>
        /// Reads a zero-terminated byte string from szSrc into strDst. The length includes the
        /// terminator, the bytes are decoded with Encoding.Default, whose code page depends on the
        /// platform and runtime, and everything from the first '\0' on is removed. Example: the
        /// bytes of "abc" plus 0 give size 4, decode to "abc\0" and end as "abc".
        /// </summary>
        public static unsafe void ConvertCharToString(sbyte* szSrc, ref string strDst)
        {
            Int32 size;                
            byte[] buffer = null;

            size = (Int32)GetAnsiLength(szSrc) + 1;
           
            buffer = new byte[size];
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)szSrc, buffer, 0, size);
            strDst = System.Text.Encoding.Default.GetString(buffer, 0, size);
            Int32 nstr = strDst.IndexOf('\0');
            if (nstr > -1)
            {
                strDst = strDst.Remove(nstr);
            }
        }

        /// <summary>
        /// Parses JSON, despite the parameter name, into one Channels.Layout per LAYOUTINFO item,
        /// setting only its Uuid from LAYOUT.UID. It never returns null. Exceptions are swallowed,
        /// so the list keeps the layouts added before the failure: with three items and a malformed
        /// UID in the second, one layout is returned.
        /// </summary>
        public List<CommonLib.BaseObj> SelectLayoutList(string xmlData)
        {
            List<CommonLib.BaseObj> LayoutList = new List<CommonLib.BaseObj>();

            CommonLib.LayoutJSon tempData;
            CommonLib.Channels.Layout tempDataCH;

            CommonLib.LayoutListJSon layoutArray = null;

            LayoutList = new List<CommonLib.BaseObj>();
             

            try
            {
                layoutArray = Newtonsoft.Json.JsonConvert.DeserializeObject<CommonLib.LayoutListJSon>(xmlData);
                // A missing LAYOUTINFO array yields an empty list rather than an error.
                if (layoutArray.LAYOUTINFO != null)
                {
                    foreach (CommonLib.LayoutJSon item in layoutArray.LAYOUTINFO)
                    {
                        Guid InitialUUID = Guid.Empty;
                        tempData = item;
                        tempDataCH = new CommonLib.Channels.Layout(InitialUUID, InitialUUID);

                        // An item without LAYOUT, or with a null or empty UID, still gets a Layout
                        // in the list, keyed by Guid.Empty.
                        if (tempData.LAYOUT != null && tempData.LAYOUT.UID != null && tempData.LAYOUT.UID != "")
                        {
                            Guid guidValue = Guid.Parse(tempData.LAYOUT.UID);
                            tempDataCH.Uuid = guidValue;
                        }

                        LayoutList.Add(tempDataCH);
                    }
                }  
            }
            catch (Exception e)
            {

            }
         
            return LayoutList;
        }
        /// <summary>
        /// Reads a LAYOUTLIST reply and passes each MAP element to SelectLayoutMap. If a map was
        /// obtained, the image and icon paths of layoutInfo's current first map are copied onto it,
        /// and layoutInfo.m_lstMap is replaced by that single map. A wrong root is logged and
        /// leaves layoutInfo unchanged; parse errors are not caught.
        /// </summary>
        public void SelectMapInfo(string xmlData, CommonLib.Channels.Layout layoutInfo)
        {
            bool bResult = true;

            XmlTextReader xmlfilereader = null;

            CommonLib.Channels.Layout BaseObj = null;

            CommonLib.Channels.Layout.Map mapInfo = null;

            string szBuffer = null;

            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;

            szBuffer = "";
            UInt64 dwAttrCount = 0;
            dwAttrCount = (UInt64)xmlfilereader.AttributeCount;

            xmlfilereader.Read();
            if (xmlfilereader.NodeType == XmlNodeType.XmlDeclaration)
            {
                xmlfilereader.Read();
            }

            if (xmlfilereader.Name != "LAYOUTLIST")
            {
                LogLib.LogManager.OutputDebugString(String.Format("[CONSOLE]SelectMapInfo  : XML wrong Type[{0}] ", xmlfilereader.Name));
                xmlfilereader.Close();
                return;
            }

            BaseObj = layoutInfo;
            mapInfo = null;

            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {

                            // Each parsed MAP replaces mapInfo, so only the last result reaches
                            // layoutInfo.
                            if (xmlfilereader.Name == "MAP")
                            {

                                szBuffer = xmlfilereader.ReadOuterXml();
                                if (szBuffer.Length > 0)
                                {
                                    mapInfo = SelectLayoutMap(szBuffer);
                                   
                                }
                            }
                            break;
                        }
                    default:
                        {
                            xmlfilereader.Read();
                            break;
                        }
                }

            }
            if (mapInfo != null)
            {
                // The paths must be copied before Clear, because Clear removes the map they are
                // read from.
                if (BaseObj.m_lstMap != null && BaseObj.m_lstMap.Count > 0)
                {
                    mapInfo.m_strMapImagePath = BaseObj.m_lstMap[0].m_strMapImagePath;
                    mapInfo.m_strIconCabPath = BaseObj.m_lstMap[0].m_strIconCabPath;
                }
                BaseObj.m_lstMap.Clear();
                BaseObj.m_lstMap.Add(mapInfo);
            }


            xmlfilereader.Close();
        }

        /// <summary>
        /// Reads a login reply into the caller's variables: UID goes to m_strSessionName and
        /// SessionId to m_strSessionId. The parameters share names with the class fields but, as
        /// ref parameters, they shadow them, so the fields stay unchanged. Missing elements leave
        /// the caller's values as passed, and any exception sets both to empty strings, discarding
        /// values already read. Example:
        /// &lt;LoginResponse&gt;&lt;UID&gt;u1&lt;/UID&gt;&lt;SessionId&gt;s9&lt;/SessionId&gt;&lt;/LoginResponse&gt;
        /// sets the name to u1 and the id to s9.
        /// </summary>
        public void SetSessionInfo(string xmlData, ref string m_strSessionName, ref string m_strSessionId)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;

            xmlfilereader = CreateXmlReader(xmlData);
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;
            
            string strID;
            strID = null;
            string strName;
            strName = null;
            uint nResult = 0;
            try
            {

                while (xmlfilereader.Read() == bResult)
                {
                    switch (xmlfilereader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {


                                // A self-closing <UID/> or <SessionId/> is skipped, so the
                                // caller's earlier value survives.
                                if (xmlfilereader.IsEmptyElement == bResult)
                                    break;

                                if (xmlfilereader.Name == "LoginResponse")
                                {
                                }
                                else if (xmlfilereader.Name == "UID")
                                {
                                    strName = xmlfilereader.ReadString();
                                    m_strSessionName = strName;
                                }
                                 else if (xmlfilereader.Name == "UserGroupUID")
                                {
                                }
                                else if (xmlfilereader.Name == "SessionId")
                                {
                                    strID = xmlfilereader.ReadString();
                                    m_strSessionId = strID;
                                }
                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                if (xmlfilereader.Name == "LoginResponse")
                                {

                                }
                                break;
                            }

                    }

                }
            }
            catch (Exception ex)
            {
                m_strSessionId = "";
                m_strSessionName = "";
            }     


        }

        /// <summary>
        /// Stores the pair in the class fields, whereas the XML overload writes only to its ref
        /// arguments.
        /// </summary>
        public void SetSessionInfo(string strName, string strSessionID)
        {
            m_strSessionVal = strSessionID;
            m_strSessionName = strName;
        }

        public List<CommonLib.BaseObj> SelectRegRFIDList(string xmlData)
        {
            List<CommonLib.BaseObj> lstRegRFID;
            lstRegRFID = null;
            return lstRegRFID;
        }
               

        public int SelectRFID(string xmlData, CommonLib.BaseObj BaseObj)
        {
            return 0;
        }

        /// <summary>
        /// Builds a PresetGroupCtrl whose m_lstPresetIdx receives, in order, the numbers of the
        /// Index elements inside each Sequence element; PatrolInterval is matched but not stored.
        /// Nothing is caught, so a bad or empty Index throws to the caller.
        /// </summary>
        public CommonLib.Control.PresetGroupCtrl SelectPresetGroup(string xmlData)
        {
            bool bResult = true;
            XmlTextReader xmlfilereader = null;
            xmlfilereader = null;

            CommonLib.Control.PresetGroupCtrl pgInfo = new CommonLib.Control.PresetGroupCtrl();
            xmlfilereader = CreateXmlReader(xmlData);
            // Whitespace is dropped so the Read inside the do-while lands on the next element
            // rather than on a line break between Index elements.
            xmlfilereader.WhitespaceHandling = WhitespaceHandling.None;
            
            while (xmlfilereader.Read() == bResult)
            {
                switch (xmlfilereader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            uint nIndex;
                            int nTemp = 0;

                            if (xmlfilereader.Name == "PresetGroup")
                            {
                                // continue restarts the outer while at its Read, which here has
                                // the same effect as break.
                                continue;

                            }
                            else if (xmlfilereader.Name == "PatrolInterval")
                            {
                               
                                continue;
                            }
                            else if (xmlfilereader.Name == "Sequence")
                            {
                                // ReadString stops on the </Index> end tag, whose Name is also
                                // Index, so the do-while goes round again and its Read reaches the
                                // next sibling. Example:
                                // <Sequence><Index>3</Index><Index>1</Index></Sequence> adds 3 and
                                // then 1; the Read after the last </Index> lands on </Sequence>,
                                // and the inner break ends the loop.
                                do
                                {
                                    xmlfilereader.Read();
                                   
                                    if(xmlfilereader.Name == "Index")
                                    {
                                        nIndex = uint.Parse(xmlfilereader.ReadString());
                                        pgInfo.m_lstPresetIdx.Add((int)nIndex);
                                    }
                                    else
                                    {
                                        break;
                                    }


                            } while (xmlfilereader.Name == "Index");
                                       
                            }
                            break;
                        }
                       
                }
            }

            return pgInfo;
        }      
        

    }
   
}
