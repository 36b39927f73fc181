/*
 * Models schedules as a list that holds one holiday schedule plus ordinary schedules. Each
 * schedule is a UnitStubModel subclass with a type, a holiday flag and time slots, where each slot
 * has start and end strings and a subtype.
 */
using System.Collections.Generic;

namespace WebServiceStubDll
{
    public class ScheduleListStubModel
    {
        private ScheduleStubModel holidayschedule;
        private List<ScheduleStubModel> schedule;

        /// <summary>
        /// This is a single object, not a list, and it is null until set; UseHoliday on each
        /// schedule is a separate flag, and nothing here links the two.
        /// </summary>
        public ScheduleStubModel HolidaySchedule { get => holidayschedule; set => holidayschedule = value; }

        public List<ScheduleStubModel> Schedule { get => schedule; set => schedule = value; }
    }

    public class ScheduleStubModel : UnitStubModel
    {
        private long scheduleType;
        private bool useHoliday;
        private List<ScheduleObjectStubModel> scheduleobject;

        public long ScheduleType { get => scheduleType; set => scheduleType = value; }

        public bool UseHoliday { get => useHoliday; set => useHoliday = value; }

        public List<ScheduleObjectStubModel> ScheduleObject { get => scheduleobject; set => scheduleobject = value; }
    }

    public class ScheduleObjectStubModel
    {
        private string endTime;
        private string startTime;
        private long subType;

        /// <summary>
        /// Times are kept as strings; no format is checked, and nothing requires the start to come
        /// before the end.
        /// </summary>
        public string EndTime { get => endTime; set => endTime = value; }

        public string StartTime { get => startTime; set => startTime = value; }

        public long SubType { get => subType; set => subType = value; }
    }

}
