// The XML messages of the IP video wall's protocol (8-byte header: code and size, then one of
// these documents). Written from the proxy's callers: each type holds the elements they read or
// set; "xxxSpecified" flags tell XmlSerializer whether an optional element is written.
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using CommonLib;

namespace CommonLib_Xsd
{
    /// <summary>A window's position and size on the wall.</summary>
    [Serializable]
    public class Rect
    {
        public int x;
        public int y;
        public int width;
        public int height;
    }

    /// <summary>One window of the wall: a video source ("1": a path) or a named unit.</summary>
    [Serializable]
    public class WinUnit
    {
        public ulong hwnd;
        public string unitType;
        public string path;
        public string naming;
        public Rect rect;
    }

    /// <summary>A network PC source shown on the wall.</summary>
    [Serializable]
    public class NetPc
    {
        public string ip;
        public string name;
        public int monitorIndex;
        public bool osd;
        public bool preview;
        public int scaleDenom;
        public bool sound;
        public string videoCodec;
        public string videoRenderer;
    }

    [Serializable]
    public class WrapperNetPc : BaseObj
    {
        public NetPc netpc;
        public WrapperNetPc() { }
        public WrapperNetPc(NetPc obj) { netpc = obj; }
    }
    [Serializable]
    public class reqLogin
    {
        public string UserName;
        public string Password;
    }

    [Serializable]
    public class WrapperReqLogin : BaseObj
    {
        public reqLogin reqlogin;
        public WrapperReqLogin() { }
        public WrapperReqLogin(reqLogin obj) { reqlogin = obj; }
    }

    [Serializable]
    public class ackLogin
    {
        public bool Confirm;
    }

    [Serializable]
    public class WrapperAckLogin : BaseObj
    {
        public ackLogin acklogin;
        public WrapperAckLogin() { }
        public WrapperAckLogin(ackLogin obj) { acklogin = obj; }
    }

    [Serializable]
    public class reqServerInfo
    {
    }

    [Serializable]
    public class WrapperReqServerInfo : BaseObj
    {
        public reqServerInfo reqserverinfo;
        public WrapperReqServerInfo() { }
        public WrapperReqServerInfo(reqServerInfo obj) { reqserverinfo = obj; }
    }

    [Serializable]
    public class ackServerInfo
    {
        public string version;
    }

    [Serializable]
    public class WrapperAckServerInfo : BaseObj
    {
        public ackServerInfo ackserverinfo;
        public WrapperAckServerInfo() { }
        public WrapperAckServerInfo(ackServerInfo obj) { ackserverinfo = obj; }
    }

    [Serializable]
    public class reqUnitList
    {
    }

    [Serializable]
    public class WrapperReqUnitList : BaseObj
    {
        public reqUnitList requnitlist;
        public WrapperReqUnitList() { }
        public WrapperReqUnitList(reqUnitList obj) { requnitlist = obj; }
    }

    [Serializable]
    public class ackUnitList
    {
        [XmlElement("WinUnit")]
        public WinUnit[] WinUnits;
    }

    [Serializable]
    public class WrapperAckUnitList : BaseObj
    {
        public ackUnitList ackunitlist;
        public WrapperAckUnitList() { }
        public WrapperAckUnitList(ackUnitList obj) { ackunitlist = obj; }
    }

    [Serializable]
    public class reqWinTop
    {
        public ulong hwnd;
        [XmlIgnore]
        public bool hwndSpecified;
    }

    [Serializable]
    public class WrapperReqWinTop : BaseObj
    {
        public reqWinTop reqwintop;
        public WrapperReqWinTop() { }
        public WrapperReqWinTop(reqWinTop obj) { reqwintop = obj; }
    }

    [Serializable]
    public class reqWinMinimize
    {
        public ulong hwnd;
        [XmlIgnore]
        public bool hwndSpecified;
    }

    [Serializable]
    public class WrapperReqWinMinimize : BaseObj
    {
        public reqWinMinimize reqwinminimize;
        public WrapperReqWinMinimize() { }
        public WrapperReqWinMinimize(reqWinMinimize obj) { reqwinminimize = obj; }
    }

    [Serializable]
    public class reqWinMaximize
    {
        public ulong hwnd;
        [XmlIgnore]
        public bool hwndSpecified;
    }

    [Serializable]
    public class WrapperReqWinMaximize : BaseObj
    {
        public reqWinMaximize reqwinmaximize;
        public WrapperReqWinMaximize() { }
        public WrapperReqWinMaximize(reqWinMaximize obj) { reqwinmaximize = obj; }
    }

    [Serializable]
    public class reqWinRestore
    {
        public ulong hwnd;
        [XmlIgnore]
        public bool hwndSpecified;
    }

    [Serializable]
    public class WrapperReqWinRestore : BaseObj
    {
        public reqWinRestore reqwinrestore;
        public WrapperReqWinRestore() { }
        public WrapperReqWinRestore(reqWinRestore obj) { reqwinrestore = obj; }
    }

    [Serializable]
    public class reqWinClose
    {
        public ulong hwnd;
        [XmlIgnore]
        public bool hwndSpecified;
    }

    [Serializable]
    public class WrapperReqWinClose : BaseObj
    {
        public reqWinClose reqwinclose;
        public WrapperReqWinClose() { }
        public WrapperReqWinClose(reqWinClose obj) { reqwinclose = obj; }
    }

    [Serializable]
    public class reqClear
    {
    }

    [Serializable]
    public class WrapperReqClear : BaseObj
    {
        public reqClear reqclear;
        public WrapperReqClear() { }
        public WrapperReqClear(reqClear obj) { reqclear = obj; }
    }

    [Serializable]
    public class reqWinMove
    {
        public ulong hwnd;
        [XmlIgnore]
        public bool hwndSpecified;
        public int x;
        [XmlIgnore]
        public bool xSpecified;
        public int y;
        [XmlIgnore]
        public bool ySpecified;
        public int width;
        [XmlIgnore]
        public bool widthSpecified;
        public int height;
        [XmlIgnore]
        public bool heightSpecified;
    }

    [Serializable]
    public class WrapperReqWinMove : BaseObj
    {
        public reqWinMove reqwinmove;
        public WrapperReqWinMove() { }
        public WrapperReqWinMove(reqWinMove obj) { reqwinmove = obj; }
    }

    [Serializable]
    public class reqWinCreate
    {
        public string path;
        public int x;
        [XmlIgnore]
        public bool xSpecified;
        public int y;
        [XmlIgnore]
        public bool ySpecified;
        public int width;
        [XmlIgnore]
        public bool widthSpecified;
        public int height;
        [XmlIgnore]
        public bool heightSpecified;
    }

    [Serializable]
    public class WrapperReqWinCreate : BaseObj
    {
        public reqWinCreate reqwincreate;
        public WrapperReqWinCreate() { }
        public WrapperReqWinCreate(reqWinCreate obj) { reqwincreate = obj; }
    }

    [Serializable]
    public class reqNetPcListAdd
    {
        public string IP;
        public string name;
        public int monitorIndex;
        [XmlIgnore]
        public bool monitorIndexSpecified;
        public bool osd;
        [XmlIgnore]
        public bool osdSpecified;
        public bool preview;
        [XmlIgnore]
        public bool previewSpecified;
        public int scaleDenom;
        [XmlIgnore]
        public bool scaleDenomSpecified;
        public bool sound;
        [XmlIgnore]
        public bool soundSpecified;
        public string videoCodec;
        public string videoRenderer;
    }

    [Serializable]
    public class WrapperReqNetPcListAdd : BaseObj
    {
        public reqNetPcListAdd reqnetpclistadd;
        public WrapperReqNetPcListAdd() { }
        public WrapperReqNetPcListAdd(reqNetPcListAdd obj) { reqnetpclistadd = obj; }
    }

    [Serializable]
    public class reqNetPcListDelete
    {
        public string IP;
        public string name;
    }

    [Serializable]
    public class WrapperReqNetPcListDelete : BaseObj
    {
        public reqNetPcListDelete reqnetpclistdelete;
        public WrapperReqNetPcListDelete() { }
        public WrapperReqNetPcListDelete(reqNetPcListDelete obj) { reqnetpclistdelete = obj; }
    }

    [Serializable]
    public class reqNetPcListModify
    {
        public string IP;
        public string name;
        public int monitorIndex;
        [XmlIgnore]
        public bool monitorIndexSpecified;
        public bool osd;
        [XmlIgnore]
        public bool osdSpecified;
        public bool preview;
        [XmlIgnore]
        public bool previewSpecified;
        public int scaleDenom;
        [XmlIgnore]
        public bool scaleDenomSpecified;
        public bool sound;
        [XmlIgnore]
        public bool soundSpecified;
        public string videoCodec;
        public string videoRenderer;
    }

    [Serializable]
    public class WrapperReqNetPcListModify : BaseObj
    {
        public reqNetPcListModify reqnetpclistmodify;
        public WrapperReqNetPcListModify() { }
        public WrapperReqNetPcListModify(reqNetPcListModify obj) { reqnetpclistmodify = obj; }
    }

    [Serializable]
    public class reqNetPcCreate
    {
        public string name;
        public int x;
        [XmlIgnore]
        public bool xSpecified;
        public int y;
        [XmlIgnore]
        public bool ySpecified;
        public int width;
        [XmlIgnore]
        public bool widthSpecified;
        public int height;
        [XmlIgnore]
        public bool heightSpecified;
    }

    [Serializable]
    public class WrapperReqNetPcCreate : BaseObj
    {
        public reqNetPcCreate reqnetpccreate;
        public WrapperReqNetPcCreate() { }
        public WrapperReqNetPcCreate(reqNetPcCreate obj) { reqnetpccreate = obj; }
    }

    [Serializable]
    public class reqDirInfo
    {
        public string path;
    }

    [Serializable]
    public class WrapperReqDirInfo : BaseObj
    {
        public reqDirInfo reqdirinfo;
        public WrapperReqDirInfo() { }
        public WrapperReqDirInfo(reqDirInfo obj) { reqdirinfo = obj; }
    }

    [Serializable]
    public class ackDirInfo
    {
        public string path;
        [XmlElement("string")]
        public string[] files;

        public static ackDirInfo Deserialize(string xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(ackDirInfo));
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (ackDirInfo)xs.Deserialize(reader);
            }
        }
    }

    [Serializable]
    public class WrapperAckDirInfo : BaseObj
    {
        public ackDirInfo ackdirinfo;
        public WrapperAckDirInfo() { }
        public WrapperAckDirInfo(ackDirInfo obj) { ackdirinfo = obj; }
    }

    [Serializable]
    public class sendUnitList
    {
        [XmlElement("WinUnit")]
        public WinUnit[] WinUnits;
    }

    [Serializable]
    public class WrapperSendUnitList : BaseObj
    {
        public sendUnitList sendunitlist;
        public WrapperSendUnitList() { }
        public WrapperSendUnitList(sendUnitList obj) { sendunitlist = obj; }
    }

    [Serializable]
    public class sendWinUnit
    {
        public WinUnit WinUnit;
    }

    [Serializable]
    public class WrapperSendWinUnit : BaseObj
    {
        public sendWinUnit sendwinunit;
        public WrapperSendWinUnit() { }
        public WrapperSendWinUnit(sendWinUnit obj) { sendwinunit = obj; }
    }

    [Serializable]
    public class sendWinTop
    {
        public ulong hwnd;
    }

    [Serializable]
    public class WrapperSendWinTop : BaseObj
    {
        public sendWinTop sendwintop;
        public WrapperSendWinTop() { }
        public WrapperSendWinTop(sendWinTop obj) { sendwintop = obj; }
    }

    [Serializable]
    public class sendWinDestroy
    {
        public ulong hwnd;
    }

    [Serializable]
    public class WrapperSendWinDestroy : BaseObj
    {
        public sendWinDestroy sendwindestroy;
        public WrapperSendWinDestroy() { }
        public WrapperSendWinDestroy(sendWinDestroy obj) { sendwindestroy = obj; }
    }

    [Serializable]
    public class sendWinCreate
    {
        public WinUnit WinUnit;
    }

    [Serializable]
    public class WrapperSendWinCreate : BaseObj
    {
        public sendWinCreate sendwincreate;
        public WrapperSendWinCreate() { }
        public WrapperSendWinCreate(sendWinCreate obj) { sendwincreate = obj; }
    }

    [Serializable]
    public class sendWinText
    {
        public ulong hwnd;
        public string text;
    }

    [Serializable]
    public class WrapperSendWinText : BaseObj
    {
        public sendWinText sendwintext;
        public WrapperSendWinText() { }
        public WrapperSendWinText(sendWinText obj) { sendwintext = obj; }
    }

    [Serializable]
    public class sendNetPcList
    {
        [XmlElement("NetPc")]
        public NetPc[] NetPcs;
    }

    [Serializable]
    public class WrapperSendNetPcList : BaseObj
    {
        public sendNetPcList sendnetpclist;
        public WrapperSendNetPcList() { }
        public WrapperSendNetPcList(sendNetPcList obj) { sendnetpclist = obj; }
    }

}
