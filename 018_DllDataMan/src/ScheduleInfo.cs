using System;
using System.Collections.Generic;

namespace CommonLib.Channels
{
    /// <summary>
    /// A time schedule of the SM (configuration SCHEDULE_INFO): one DailySchedule per day of the
    /// week, and the holiday dates of the holiday schedule. ObjConverter turns it to and from
    /// ScheduleListStubModel.
    /// </summary>
    [Serializable]
    public class ScheduleInfo : BaseConfig
    {
        /// <summary>How the daily schedules repeat (the SM's ScheduleType).</summary>
        public enum TIME_CYCLE
        {
            DAY = 0,
            WEEK = 1,
            SCHEDULE = 2
        }

        /// <summary>One holiday: a fixed date (ONTIME) or the n-th weekday of a month (ON_WEEK).</summary>
        [Serializable]
        public class ScheduleDateInfo
        {
            public enum ONTIME_TYPE
            {
                ONTIME = 0,
                ON_WEEK = 1
            }

            public uint m_nType;
            public DateTime m_nHolidayDate;
            public uint m_nMonth;
            public uint m_nWeek;
            public uint m_nDayofWeek;
        }

        /// <summary>The time ranges of one day.</summary>
        [Serializable]
        public class DailySchedule
        {
            public enum DAY_OF_WEEK
            {
                SUNDAY = 0,
                MONDAY,
                TUESDAY,
                WEDNESDAY,
                THURSDAY,
                FRIDAY,
                SATURDAY
            }

            [Serializable]
            public class DailyScheduleItem
            {
                public DateTime StartTime;
                public DateTime EndTime;
            }

            public List<DailyScheduleItem> m_lstSchedule = new List<DailyScheduleItem>();
        }

        public TIME_CYCLE m_nTimeCycle = TIME_CYCLE.DAY;
        public bool m_bUseHolidaySchedule;
        public List<DailySchedule> m_lstSchedule = new List<DailySchedule>();
        public List<ScheduleDateInfo> m_lstScheduleDay = new List<ScheduleDateInfo>();

        public ScheduleInfo(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.SCHEDULE_INFO)
        {
        }
    }

    /// <summary>
    /// A camera's recording schedule (configuration RECORD_SCHEDULE): the schedule to use for each
    /// event type, indexed by the event type.
    /// </summary>
    [Serializable]
    public class RecordSchedule : BaseConfig
    {
        public uint m_nRevisionNumber;
        public Guid[] m_nRecordScheduleGuidArray = new Guid[EVENT_TYPE_COUNT];

        /// <summary>Event types a recording schedule maps.</summary>
        const int EVENT_TYPE_COUNT = 32;

        public RecordSchedule(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.RECORD_SCHEDULE)
        {
        }
    }

    /// <summary>An event filter a federated site forwards (the SM's federation event filter).</summary>
    [Serializable]
    public class FederationEventInfo : BaseObj
    {
        public int fedevent_code;
        public string fedevent_systemuuid;
        public int fedevent_status;
        public LOG_TYPE fedevent_type;
        public string fedevent_description;

        public FederationEventInfo()
            : base(DATA_TYPE.CONFIGURATION)
        {
        }
    }
}
