/*
 * Models recording schedules as a list wrapper. Each schedule extends UnitStubModel with a
 * revision number and a list of mappings that pair an event type with a schedule UID.
 */
using System.Collections.Generic;

namespace WebServiceStubDll
{
    public class RecordScheduleListStubModel
    {
        private List<RecordScheduleStubModel> recordingschedule;

        public List<RecordScheduleStubModel> RecordingSchedule { get => recordingschedule; set => recordingschedule = value; }
    }

    public class RecordScheduleStubModel : UnitStubModel
    {
        private long revision;
        private List<RecordSchedultMappingData> recordingschedulemapping;

        /// <summary>
        /// Stored as a long, so it is 0 when absent; nothing here increments it.
        /// </summary>
        public long Revision { get => revision; set => revision = value; }

        public List<RecordSchedultMappingData> RecordingScheduleMapping { get => recordingschedulemapping; set => recordingschedulemapping = value; }
    }

    public class RecordSchedultMappingData
    {
        private long eventtype;
        private string scheduleuid;

        public long EventType { get => eventtype; set => eventtype = value; }
        public string ScheduleUID { get => scheduleuid; set => scheduleuid = value; }
    }
}
