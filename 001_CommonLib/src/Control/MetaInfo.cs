/*
 * Turns metadata XML into per-object records. ParseMetaDataList reads m_btMetaData or
 * m_strMetaData, whichever m_XMLType names, in one forward pass. tt:Translate and tt:Scale go
 * straight into fields, while object values are buffered in locals and written into a MetaRect
 * keyed by object id when each tt:Object closes. Event action and state are applied to an existing
 * MetaRect when tt:Data closes. Set the source and m_XMLType before parsing, and call Dispose only
 * afterwards, since it nulls the rectangle dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Globalization;

namespace CommonLib.Control
{
    [Serializable()]
    public class MetaInfo:BaseCommand
    {
        public UInt32 m_nMediaID = 0;
        public UInt32 m_nTimeStamp = 0;

        /// <summary>
        /// ParseMetaDataList sets only AREA, LINE and ALARM_IN, from SimpleItem names Area, Line
        /// and AlarmInID; nothing in this class assigns the other members.
        /// </summary>
        public enum VA_TYPE {
            NONE,
            AREA,
            LINE,
            ALARM_IN,
            MASK,
            VA_LINE_UNKNOWN,
        };

        public byte[] m_btMetaData;
        public string m_strMetaData;
        /// <summary>
        /// Chooses which buffer ParseMetaDataList reads; any type other than byte[] or string
        /// leaves the reader null, so parsing does nothing.
        /// </summary>
        public Type m_XMLType = typeof(byte[]);
        /// <summary>
        /// Both sizes stay (0, 0) unless a tt:Translate or tt:Scale element with at least two
        /// attributes is read.
        /// </summary>
        public SizeF m_Translate = new SizeF(0, 0);
        public SizeF m_Scale = new SizeF(0, 0);
        public VA_TYPE m_VAType;
        /// <summary>
        /// Stays -1 until an Area, Line or AlarmInID SimpleItem is read; when several appear, the
        /// last one read wins.
        /// </summary>
        public Int32 m_VAId = -1;
        /// <summary>
        /// Keyed by tt:Object id. ParseMetaDataList adds and updates entries but never clears them,
        /// so repeated parses accumulate objects.
        /// </summary>
        public Dictionary<Int32,MetaRect> m_dicMetaRect = new Dictionary<Int32, MetaRect>();
        public Dictionary<Int32, MetaRule> m_dicMetaRule = new Dictionary<Int32, MetaRule>();

        /// <summary>
        /// Shallow copy: the clone shares m_btMetaData and both dictionaries, so Dispose on either
        /// one clears the rectangle dictionary they both see.
        /// </summary>
        public MetaInfo Copy()
        {
            return (MetaInfo)MemberwiseClone();
        }

        /// <summary>
        /// Empties and drops the byte buffer and the rectangle dictionary, leaving m_dicMetaRule
        /// and m_strMetaData as they are. After this, a parse that reaches a tt:Object or tt:Data
        /// end tag throws on the null dictionary and is stopped by the catch.
        /// </summary>
        public void Dispose()
        {
            if (m_btMetaData != null && m_btMetaData.Length > 0)
            {
                m_btMetaData.Initialize();
                Array.Resize(ref m_btMetaData, 0);
                m_btMetaData = null;
            }

            if (m_dicMetaRect != null)
            {
                m_dicMetaRect.Clear();
                m_dicMetaRect = null;
            }
        }

        public void ParseMetaDataList()
        {
            try
            {
                // Stays null when the chosen source is null or empty, so the method returns with
                // every field unchanged.
                XmlTextReader xmlReader = null;
                if (m_XMLType == typeof(byte[]))
                {
                    if (m_btMetaData != null && m_btMetaData.Length > 0)
                    {
                        MemoryStream mstream = new MemoryStream(m_btMetaData);
                        xmlReader = new XmlTextReader(mstream);
                    }
                }
                else if (m_XMLType == typeof(string))
                {
                    if (m_strMetaData != null && m_strMetaData.Length > 0)
                    {
                        xmlReader = new XmlTextReader(new StringReader(m_strMetaData));
                    }
                }

                if (xmlReader != null)
                {
                    // With no resolver set, the reader does not fetch external DTDs or entities
                    // named in the XML.
                    xmlReader.XmlResolver = null;

                    // Parse state buffered between elements. Only the id is reset when a tt:Object
                    // closes, so an object lacking a BoundingBox, CenterOfGravity or Frame element
                    // takes the values left by the previous object.
                    Int32 nObjectID = -1;
                    List<Int32> lstIVRuleID = null;
                    RectangleF rectBoundingBox = new RectangleF(0, 0, 0, 0);
                    PointF posCenterOfGravity = new PointF(0, 0);
                    // Used as the object's time when no tt:Frame element is read before the object
                    // closes.
                    DateTime tDateTime = DateTime.Now;

                    bool bState = false;
                    Int32 nEventObjectID = -1;
                    MetaRect.EVT_TYPE nEventType = MetaRect.EVT_TYPE.NONE;

                    while (xmlReader.Read())
                    {
                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Attributes are read by position, not by name, so their order in
                                // the XML decides which value lands in Width and which in Height.
                                if (xmlReader.Name == "tt:Translate" && xmlReader.AttributeCount >= 2)
                                {
                                    // Values are read with the invariant culture, so "0.5" is
                                    // read the same in every locale.
                                    m_Translate.Width = Single.Parse(xmlReader.GetAttribute(0), CultureInfo.InvariantCulture);
                                    m_Translate.Height = Single.Parse(xmlReader.GetAttribute(1), CultureInfo.InvariantCulture);
                                }

                                if (xmlReader.Name == "tt:Scale" && xmlReader.AttributeCount >= 2)
                                {
                                    m_Scale.Width = Single.Parse(xmlReader.GetAttribute(0), CultureInfo.InvariantCulture);
                                    m_Scale.Height = Single.Parse(xmlReader.GetAttribute(1), CultureInfo.InvariantCulture);
                                }

                                if (xmlReader.Name == "tt:Object" && xmlReader.AttributeCount >= 1)
                                {
                                    // Parsed by Int32.Parse with the current culture. A
                                    // non-numeric id throws and ends the whole parse in the catch,
                                    // keeping the entries already added.
                                    nObjectID = Int32.Parse(xmlReader.GetAttribute(0));
                                }

                                if (xmlReader.Name == "tt:Frame" && xmlReader.AttributeCount >= 1)
                                {
                                    // Example: a value shaped yyyy-MM-ddTHH:mm:ss.fffZ loses its
                                    // 'T' to give yyyy-MM-ddHH:mm:ss.fffZ, then is cut at '.' to
                                    // yyyy-MM-ddHH:mm:ss, which matches the format below. A value
                                    // with no 'T' makes Remove throw. A numeric offset with no
                                    // fractional seconds fails ParseExact. Both end the parse. The
                                    // result has DateTimeKind.Unspecified because the Z is
                                    // dropped.
                                    string strDateTime = xmlReader.GetAttribute(0);
                                    strDateTime = strDateTime.Remove(strDateTime.IndexOf('T'), 1);
                                    // A time with no '.' only has a trailing 'Z' removed.
                                    int nFraction = strDateTime.IndexOf('.');
                                    if (nFraction >= 0)
                                        strDateTime = strDateTime.Remove(nFraction);
                                    else
                                        strDateTime = strDateTime.TrimEnd('Z');
                                    tDateTime = DateTime.ParseExact(strDateTime, "yyyy-MM-ddHH:mm:ss", CultureInfo.InvariantCulture);
                                }

                                // The four attributes are taken as one corner's X and Y, then the
                                // opposite corner's X and Y. For example, 0.1, 0.2, 0.5, 0.6 gives
                                // X 0.1, Y 0.2, Width 0.4 and Height 0.4. A smaller second corner
                                // gives a negative Width or Height.
                                if (xmlReader.Name == "tt:BoundingBox" && xmlReader.AttributeCount >= 4)
                                {
                                    rectBoundingBox.X = Single.Parse(xmlReader.GetAttribute(0), CultureInfo.InvariantCulture);
                                    rectBoundingBox.Y = Single.Parse(xmlReader.GetAttribute(1), CultureInfo.InvariantCulture);
                                    rectBoundingBox.Width = Single.Parse(xmlReader.GetAttribute(2), CultureInfo.InvariantCulture) - Single.Parse(xmlReader.GetAttribute(0), CultureInfo.InvariantCulture);
                                    rectBoundingBox.Height = Single.Parse(xmlReader.GetAttribute(3), CultureInfo.InvariantCulture) - Single.Parse(xmlReader.GetAttribute(1), CultureInfo.InvariantCulture);
                                }

                                if (xmlReader.Name == "tt:CenterOfGravity" && xmlReader.AttributeCount >= 2)
                                {
                                    posCenterOfGravity.X = Single.Parse(xmlReader.GetAttribute(0), CultureInfo.InvariantCulture);
                                    posCenterOfGravity.Y = Single.Parse(xmlReader.GetAttribute(1), CultureInfo.InvariantCulture);
                                }

                                // A ROIID description's second attribute is a comma list of rule
                                // ids, so "3,5" becomes [3, 5]; surrounding spaces parse, but an
                                // empty item throws. The list is attached to every object that
                                // closes until a tt:Data end tag resets it to null.
                                if (xmlReader.Name == "tt:SimpleItemDescription" && xmlReader.AttributeCount >= 2)
                                {
                                    string strValue = xmlReader.GetAttribute(0);
                                    if (strValue == "ROIID")
                                    {
                                        string[] arrStrRuleID = xmlReader.GetAttribute(1).Split(',');
                                        lstIVRuleID = arrStrRuleID.Select(id => Int32.Parse(id)).ToList();
                                    }
                                }

                                // For SimpleItem, the first attribute is the item name and the
                                // second its value, and names are compared case-sensitively.
                                if (xmlReader.Name == "tt:SimpleItem" && xmlReader.AttributeCount >= 2)
                                {
                                    string strValue = xmlReader.GetAttribute(0);
                                    if (strValue == "Area")
                                    {
                                        m_VAType = VA_TYPE.AREA;
                                        m_VAId = Int32.Parse(xmlReader.GetAttribute(1));
                                    }
                                    else if (strValue == "Line")
                                    {
                                        m_VAType = VA_TYPE.LINE;
                                        m_VAId = Int32.Parse(xmlReader.GetAttribute(1));
                                    }
                                    else if (strValue == "AlarmInID")
                                    {
                                        m_VAType = VA_TYPE.ALARM_IN;
                                        m_VAId = Int32.Parse(xmlReader.GetAttribute(1));                                        
                                    }

                                    if (strValue == "State")
                                    {
                                        string strState = xmlReader.GetAttribute(1);
                                        // Only the exact text "true" sets the flag; "True" or "1"
                                        // count as false.
                                        if (strState == "true")
                                            bState = true;
                                        else
                                            bState = false;
                                    }

                                    if (strValue == "ObjectId")
                                    {                     
                                         nEventObjectID = Int32.Parse(xmlReader.GetAttribute(1));
                                    }
                                    
                                    // An action other than these four leaves the event type as it
                                    // was, which is NONE unless an earlier Action in the same
                                    // tt:Data set it.
                                    if (strValue == "Action")
                                    {
                                        string strAction = xmlReader.GetAttribute(1);
                                        if (strAction == "Enter")
                                            nEventType = MetaRect.EVT_TYPE.ENTER;
                                        else if (strAction == "Exit")
                                            nEventType = MetaRect.EVT_TYPE.EXIT;
                                        else if (strAction == "Left")
                                            nEventType = MetaRect.EVT_TYPE.LEFT;
                                        else if (strAction == "Right")
                                            nEventType = MetaRect.EVT_TYPE.RIGHT;
                                    }
                                }
                                break;

                            case XmlNodeType.EndElement:
                                // An existing entry keeps its id and event fields and takes only
                                // the buffered geometry, time and rule list. A new entry takes the
                                // buffered id, which is -1 if the tt:Object had no attribute.
                                // m_lstIVRuleID is overwritten with the buffered list, so it is
                                // null when no ROIID was read.
                                if (xmlReader.Name == "tt:Object")
                                {
                                    MetaRect objMetaRect = null;
                                    m_dicMetaRect.TryGetValue(nObjectID, out objMetaRect);

                                    if (objMetaRect != null)
                                    {
                                        objMetaRect.m_rectBoundingBox = rectBoundingBox;
                                        objMetaRect.m_posCenterOfGravity = posCenterOfGravity;
                                        objMetaRect.m_tDateTime = tDateTime;
                                        objMetaRect.m_lstIVRuleID = lstIVRuleID;
                                    }
                                    else
                                    {
                                        objMetaRect = new MetaRect();
                                        objMetaRect.m_nObjectID = nObjectID;
                                        objMetaRect.m_rectBoundingBox = rectBoundingBox;
                                        objMetaRect.m_posCenterOfGravity = posCenterOfGravity;
                                        objMetaRect.m_tDateTime = tDateTime;
                                        objMetaRect.m_lstIVRuleID = lstIVRuleID;
                                        m_dicMetaRect.Add(nObjectID, objMetaRect);
                                    }

                                    // Reset so the next object with no id attribute is filed under
                                    // -1 rather than this object's id.
                                    nObjectID = -1;
                                }

                                // Applies the event to the object named by the ObjectId item; if
                                // no MetaRect has that id yet, the event is dropped. The event
                                // state and rule id list are then reset for the next tt:Data.
                                if (xmlReader.Name == "tt:Data")
                                {
                                    MetaRect objMetaRect = null;
                                    m_dicMetaRect.TryGetValue(nEventObjectID, out objMetaRect);

                                    if (objMetaRect != null)
                                    {
                                        objMetaRect.m_nEvent_Type = nEventType;
                                        objMetaRect.m_bState = bState;
                                    }

                                    nEventObjectID = -1;
                                    lstIVRuleID = null;
                                    nEventType = MetaRect.EVT_TYPE.NONE;
                                    bState = false;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the parse. Entries written before it stay in m_dicMetaRect, and
                // the message and stack trace go to Trace.
                Trace.WriteLine("[EXCEPTION]MetaData Parsing : " + ex.Message + "\n위치: " + ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// One tracked object's parse result: its id, rule ids, bounding box, centre of gravity, frame
    /// time, and the last event type and state applied to it.
    /// </summary>
    [Serializable()]
    public class MetaRect : BaseCommand
    {
        /// <summary>
        /// ParseMetaDataList maps Action values Enter, Exit, Left and Right onto the last four
        /// members; NONE means no recognized action was read.
        /// </summary>
        public enum EVT_TYPE { NONE, ENTER, EXIT, LEFT, RIGHT };

        public Int32 m_nObjectID = -1;
        public List<Int32> m_lstIVRuleID = new List<Int32>();
        public RectangleF m_rectBoundingBox = new RectangleF(0, 0, 0, 0);
        public PointF m_posCenterOfGravity = new PointF(0, 0);

        public EVT_TYPE m_nEvent_Type;
        public bool m_bState;
        public DateTime m_tDateTime;

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Declares its own VA_TYPE, distinct from MetaInfo.VA_TYPE; being nested in different classes,
    /// the two enums share a name without clashing.
    /// </summary>
    [Serializable()]
    public class MetaRule : BaseCommand
    {
        public enum VA_TYPE { NONE, COUNT, COUNT_CROSS };

        public Int32 m_InCount;
        public Int32 m_nOutCount;

        public Int32 m_nObjectID = -1;

        public PointF m_posCenterOfGravity = new PointF(0, 0);
        public Point[] m_arrPoints;

        public VA_TYPE m_nRule_Type;

        public void Dispose()
        {
        }
    }
}
