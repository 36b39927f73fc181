/*
 * Describes one kind of event. It holds the log and unit type, use state, priority, display color,
 * name, description and external key, plus flags for action, external and display handling. A
 * default-built instance starts in use, with priority 5, white color, empty strings and the
 * default-description flag set. The full constructor sets every field from its arguments, and Copy
 * returns a field-by-field duplicate.
 */
using System.Drawing;
using CommonLib;

namespace CommonLib.Control
{
    public class EventInfo
    {
        public LOG_TYPE m_nLogType = 0;
        public UNIT_TYPE m_nUnitType = 0;
        public EVENT_USE_TYPE m_nUseType = EVENT_USE_TYPE.USE;		// 0 (default) / 1 (not used)
        public bool m_bEventAction = false;
        public bool m_bExternal = false;
        public bool m_bDisplay = false;
        public int m_nPriority = 5;
        public Color m_Color = Color.White;
        public string m_strName = "";
        public string m_strDescription = "";
        public bool m_bDefaultDescription = true;			// default는 true
        public string m_strExtKey = "";

        public EventInfo()
        {
        }

        public EventInfo( LOG_TYPE nLogType,
                          UNIT_TYPE nUnitType,
                          EVENT_USE_TYPE nUseType,
                          int nPriority,
                          Color color,
                          string strName, 
                          string strDescription,
                          bool bDefaultDescription,
                          string strExtKey,
                          bool bEventAction,
                          bool bExternal,
                          bool bDisplay)
        {
            m_nLogType = nLogType;
            m_nUnitType = nUnitType;
            m_nUseType = nUseType;
            m_Color = color;
            m_strName = strName;
            m_strDescription = strDescription;
            m_bEventAction = bEventAction;
            m_bExternal = bExternal;
            m_bDisplay = bDisplay;
            m_nPriority = nPriority;
            m_bDefaultDescription = bDefaultDescription;
            m_strExtKey = strExtKey;
        }

        public EventInfo Copy()
        {
            // MemberwiseClone copies each field. The strings are immutable and Color, the enums,
            // bools and int are values, so nothing in the copy can be changed through the
            // original.
            return (EventInfo)MemberwiseClone();
        }
    }
}
