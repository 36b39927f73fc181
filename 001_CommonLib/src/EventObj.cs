using System;
using System.Collections.Generic;

namespace CommonLib
{
    // Event Information(client->master)
    [Serializable]
    public class EventObj : BaseObj
    {
        public EVENT_TYPE m_nCommand;   // (private) command - constructor
        public SUB_EVENT_TYPE m_nSubCommand;   // (protected) sub command - SetSubCommand
        public DateTime m_tEvent;       // (private) event time - constructor
        public int m_nParam;            // (private) param - constructor
        public EVENT_STATUS m_nStatus;  // (public) handling state of the event (manual off, confirmed)
        public int m_nParam2;           // (private) param2 - constructor
        public uint m_nUID;             // (private) user id - SetUID()
        public string m_strLogMsg;      // (private) log message - SetLogMsg()
        public List<BaseObj> m_lstData; // (protected) data - SetFrameInfo()
        public UInt16 m_lSessionID;     // (private) session id - SetSessionID()
        public uint m_nSessID;          // session the event came in on
        public uint m_nScreenID;        // screen (monitor) the event is for
        public Guid m_EventSenderUuid;  // unit that sent the event
        public DateTime m_tLocalEvent;  // event time, local
        public DateTime m_tDeviceEvent; // event time on the device
        public RES_CODE m_nResCode;     // result the event reports

        /// <summary>
        /// Sets the defaults: command NONE, event time stamped in UTC at construction, and an empty
        /// data list rather than null. The other time fields stay at default(DateTime) until set.
        /// </summary>
        public EventObj()
        {
            m_nCommand = EVENT_TYPE.NONE;
            m_nUID = 0;
            m_strLogMsg = null;
            m_nBaseType = BASE_OBJ_TYPE.EVENT;
            m_tEvent = DateTime.UtcNow;

            m_lstData = new List<BaseObj>();
        }

        /// <summary>
        /// Chains to the default constructor first, so every default is set before the command
        /// overrides it.
        /// </summary>
        public EventObj(EVENT_TYPE nCommand)
            : this()
        {
            m_nCommand = nCommand;
        }

        /// <summary>
        /// The chain runs default, then command, then sub command. A new overload should chain the
        /// same way so no default is skipped.
        /// </summary>
        public EventObj(EVENT_TYPE nCommand, SUB_EVENT_TYPE nSubCommand)
            : this(nCommand)
        {
            m_nSubCommand = nSubCommand;
        }

        ~EventObj()
        {
            m_lstData = null;
        }

        public EventObj Copy()
        {
            // This is a shallow copy. The clone shares m_lstData with the original, so adding to
            // or clearing one list changes both.
            return ((EventObj)base.MemberwiseClone());
        }
    }

    /// <summary>Handling state of an event (bits): confirmed or not, from analytics, switched off by hand.</summary>
    [Flags]
    public enum EVENT_STATUS
    {
        /// <summary>
        /// Values are separate bits, so combine them with | and test them with &amp;. HasFlag(NONE)
        /// is always true.
        /// </summary>
        NONE = 0,
        UNCONFIRMED = 0x01,
        CONFIRMD = 0x02,
        VCA = 0x04,
        EVENT_STATUS_MANUAL_OFF = 0x08,
    }
}
