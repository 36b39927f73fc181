/*
 * Translates between the program's in-memory log, schedule, event-type, layout and log-query
 * objects and the web-service stub models, in both directions. Outbound methods build a fresh stub
 * tree from one domain object, and inbound methods walk stub lists and rebuild domain objects.
 * Schedule import is a chain: ConvertScheduleList calls SelectSchedule or
 * SelectHolidayScheduleDate for each stub, and both hand each stub object to SelectScheduleObject.
 * That method writes either a daily time item or a holiday date into the ScheduleInfo passed by
 * ref. Holiday dates are parsed on their own and then copied into the first imported schedule
 * whose cycle is SCHEDULE, and every method is static with no shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib.Channels;
using WebServiceStubDll;
using CommonLib;
using CommonLib.Control;
using MQClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Globalization;
namespace DllDataMan
{
    public partial class ObjConverter
    {
        /// <summary>
        /// Builds the stub message for one log entry, copying identity, type, source, time and
        /// status fields and flattening any extra event parameters into key/value pairs. The source
        /// is the log's own Uuid and the parent is its device Uuid, which is repeated as
        /// MetaInfo.ElementID.
        /// </summary>
        public static LogMessageStubModel ConvertConfirmLogMessage(Log logInfo)
        {
            LogMessageStubModel message = new LogMessageStubModel();
            message.Operation = 163;

            message.ID = logInfo.m_nLogID;
            message.Type = (int)logInfo.m_nType;
            message.SourceType = (int)logInfo.m_nSourceType;
            message.SourceID = logInfo.Uuid.ToString();
            message.SourceParentID = logInfo.m_DeviceUuid.ToString();
            message.Classification = logInfo.m_strName;
            // The numeric keyword wins when nonzero; otherwise the string keyword is used only if
            // it has text, so with keyword 0 and a null or empty string ResultKeyword stays unset.
            // Example: m_nKeyword 5 gives "5" even if m_strKeyword is "abc".
            if (logInfo.m_nKeyword != 0)
            {
                message.ResultKeyword = logInfo.m_nKeyword.ToString();
            }
            else
            {
                if (logInfo.m_strKeyword != null && logInfo.m_strKeyword.Length > 0)
                {
                    message.ResultKeyword = logInfo.m_strKeyword;
                }
            }
            message.ResultDescription = logInfo.m_strDescription;
            // Both times are moved to UTC before conversion to a time_t count and are then
            // narrowed to int; m_tTime feeds DetectionTime and m_tLocalTime feeds OccurrenceTime.
            message.DetectionTime = (int)CommUtil.ConvertDateTimeToTimeT(logInfo.m_tTime.ToUniversalTime());
            message.OccurrenceTime = (int)CommUtil.ConvertDateTimeToTimeT(logInfo.m_tLocalTime.ToUniversalTime());
            message.Status = (int)logInfo.m_nStatus;
            message.SubType = (int)logInfo.m_nSubLogType;

            message.MetaInfo = new LogMessageStubModel.MetaInfoStubModel();
            message.MetaInfo.ElementID = logInfo.m_DeviceUuid.ToString();

            // The explicit cast lets null through but throws InvalidCastException if the extra
            // info holds some other type.
            MQ_Event mqEvent = (MQ_Event)logInfo.m_evtExtraInfo;
            // Parameter stays null unless the event has at least one entry, so receivers see a
            // missing list rather than an empty one.
            if (mqEvent != null && mqEvent.Parameter != null && mqEvent.Parameter.Count > 0)
            {
                message.Parameter = new List<LogMessageStubModel.ParameterStubModel>();

                foreach (String key in mqEvent.Parameter.Keys)
                {
                    LogMessageStubModel.ParameterStubModel param = new LogMessageStubModel.ParameterStubModel();
                    param.Key = key;
                    string value;
                    // The value is looked up by the key just enumerated, and the resulting list
                    // follows the map's key enumeration order.
                    mqEvent.Parameter.TryGetValue(key, out value);
                    param.Value = value;

                    message.Parameter.Add(param);
                }
            }

            return message;
        }

        /// <summary>
        /// Builds a minimal stub carrying only the log ID and operation code 32; the string keyword
        /// is sent in ResultDescription, not in ResultKeyword.
        /// </summary>
        public static LogMessageStubModel ConvertTransferLogMessage(Log logInfo)
        {
            LogMessageStubModel message = new LogMessageStubModel();
            message.Operation = 32;

            message.ID = logInfo.m_nLogID;
            message.ResultDescription = logInfo.m_strKeyword;

            return message;
        }

        /// <summary>
        /// Wraps one RecordSchedule in a single-element list model. Each slot of the GUID array
        /// becomes one mapping whose EventType is the slot index, so array position is the event
        /// type on the wire, and ConvertRecordSchedule writes each mapping back to that same slot.
        /// </summary>
        public static RecordScheduleListStubModel convert(RecordSchedule recordSchedule)
        {
            RecordScheduleListStubModel model = new RecordScheduleListStubModel();
            model.RecordingSchedule = new List<RecordScheduleStubModel>();
            RecordScheduleStubModel data = new RecordScheduleStubModel();
            data.UID = recordSchedule.Uuid.ToString();
            data.ParentUID = recordSchedule.ParentUuid.ToString();
            data.Name = recordSchedule.Name;
            data.Description = recordSchedule.Description;
            data.Type = (uint)recordSchedule.ConfigType;
            data.Revision = recordSchedule.m_nRevisionNumber;
            data.RecordingScheduleMapping = new List<RecordSchedultMappingData>();
            // Example: an array of 3 GUIDs yields mappings with EventType 0, 1 and 2 in that
            // order.
            for (int i = 0; i < recordSchedule.m_nRecordScheduleGuidArray.Length; i++)
            {
                RecordSchedultMappingData recordSchedultMappingData = new RecordSchedultMappingData();
                recordSchedultMappingData.EventType = i;
                recordSchedultMappingData.ScheduleUID = recordSchedule.m_nRecordScheduleGuidArray[i].ToString();

                data.RecordingScheduleMapping.Add(recordSchedultMappingData);
            }
            model.RecordingSchedule.Add(data);
            return model;
        }
        /// <summary>
        /// Rebuilds a RecordSchedule from one stub. Null or empty UID strings map to Guid.Empty;
        /// any other string must be valid GUID text or the Guid constructor throws FormatException.
        /// The stub's Type field is not read here.
        /// </summary>
        public static RecordSchedule ConvertRecordSchedule(RecordScheduleStubModel recordScheduleModel)
        {
            Guid scheduleUID;
            RecordSchedule recordSchedule = new RecordSchedule(Guid.Empty, Guid.Empty);
            recordSchedule.Uuid = (recordScheduleModel.UID == null || recordScheduleModel.UID == "") ? Guid.Empty : new Guid(recordScheduleModel.UID);
            recordSchedule.ParentUuid = (recordScheduleModel.ParentUID == null || recordScheduleModel.ParentUID == "") ? Guid.Empty : new Guid(recordScheduleModel.ParentUID);
            recordSchedule.Name = recordScheduleModel.Name;
            recordSchedule.Description = recordScheduleModel.Description;
            recordSchedule.m_nRevisionNumber = (uint)recordScheduleModel.Revision;

            // Slots with no mapping in the stub keep whatever the constructor put there.
            if (recordScheduleModel.RecordingScheduleMapping != null)
            {
                foreach (RecordSchedultMappingData recordSchedultMapping in recordScheduleModel.RecordingScheduleMapping)
                {
                    scheduleUID = (recordSchedultMapping.ScheduleUID == null || recordSchedultMapping.ScheduleUID == "") ? Guid.Empty : new Guid(recordSchedultMapping.ScheduleUID);
                    // EventType is used directly as the array index, so it must lie within the
                    // array the constructor allocated; an out-of-range value throws
                    // IndexOutOfRangeException. Duplicate EventTypes overwrite, and the last one
                    // wins.
                    recordSchedule.m_nRecordScheduleGuidArray[recordSchedultMapping.EventType] = scheduleUID;
                }
            }
            return recordSchedule;
        }
        /// <summary>
        /// Converts each stub in order through ConvertRecordSchedule. RecordingSchedule must be
        /// non-null, since foreach over null throws NullReferenceException; an empty list gives an
        /// empty result.
        /// </summary>
        public static List<RecordSchedule> ConvertRecordScheduleList(RecordScheduleListStubModel recordScheduleListStubModel)
        {
            List<RecordSchedule> recordScheduleList = new List<RecordSchedule>();
            RecordSchedule recordSchedule;

            foreach (RecordScheduleStubModel RecordScheduleStubModel in recordScheduleListStubModel.RecordingSchedule)
            {
                recordSchedule = ConvertRecordSchedule(RecordScheduleStubModel);
                recordScheduleList.Add(recordSchedule);
            }
            return recordScheduleList;
        }

        /// <summary>
        /// Exports one ScheduleInfo as a list model holding at most one holiday schedule and
        /// exactly one regular schedule, both carrying the same UID, parent, name, description and
        /// type.
        /// </summary>
        public static ScheduleListStubModel convert(ScheduleInfo schedule)
        {
            ScheduleListStubModel scheduleListModel = new ScheduleListStubModel();
            ScheduleObjectStubModel scheduleObjectModel;
            string time;

            //Holiday Schedule
            if (schedule.m_lstScheduleDay.Count > 0 || schedule.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.SCHEDULE)
            {
                // The holiday section is emitted when dated holiday entries exist or the cycle is
                // SCHEDULE; in the latter case with no entries its ScheduleObject stays null. Its
                // ScheduleType is forced to SCHEDULE and UseHoliday to false whatever the source
                // holds.
                scheduleListModel.HolidaySchedule = new ScheduleStubModel();
                scheduleListModel.HolidaySchedule.UID = schedule.Uuid.ToString();
                scheduleListModel.HolidaySchedule.ParentUID = schedule.ParentUuid.ToString();
                scheduleListModel.HolidaySchedule.Name = schedule.Name;
                scheduleListModel.HolidaySchedule.Description = schedule.Description;
                scheduleListModel.HolidaySchedule.Type = (uint)schedule.ConfigType;

                scheduleListModel.HolidaySchedule.ScheduleType = (long)ScheduleInfo.TIME_CYCLE.SCHEDULE;
                scheduleListModel.HolidaySchedule.UseHoliday = false;
                if (schedule.m_lstScheduleDay.Count > 0)
                {
                    scheduleListModel.HolidaySchedule.ScheduleObject = new List<ScheduleObjectStubModel>();
                    foreach (ScheduleInfo.ScheduleDateInfo scheduleDateInfo in schedule.m_lstScheduleDay)
                    {
                        scheduleObjectModel = new ScheduleObjectStubModel();
                        // SubType is the date-entry type plus one; SelectScheduleObject subtracts
                        // one on import.
                        scheduleObjectModel.SubType = (long)(scheduleDateInfo.m_nType+ 1);

                        //Below values are valid if SubType = 1 (==HOLIDAY_ONTIME)
                        if (scheduleDateInfo.m_nType == (uint)ScheduleInfo.ScheduleDateInfo.ONTIME_TYPE.ONTIME)
                        {
                            // ONTIME entries carry a full date as "yyyy-MM-dd"; entries of any
                            // other type than ONTIME or ON_WEEK keep StartTime null.
                            scheduleObjectModel.StartTime = scheduleDateInfo.m_nHolidayDate.ToString("yyyy-MM-dd");
                        }
                        else if (scheduleDateInfo.m_nType == (uint)ScheduleInfo.ScheduleDateInfo.ONTIME_TYPE.ON_WEEK)
                        {
                            // ON_WEEK packs month, week and day of week into one string with the
                            // month padded to two digits; example month 3, week 2, day 5 becomes
                            // "0325". Import reads fixed positions of two, one and one characters,
                            // so week and day must be single digits to round-trip.
                            scheduleObjectModel.StartTime =
                                string.Format("{0:d02}{1}{2}", scheduleDateInfo.m_nMonth, scheduleDateInfo.m_nWeek, scheduleDateInfo.m_nDayofWeek);
                        }
                        scheduleListModel.HolidaySchedule.ScheduleObject.Add(scheduleObjectModel);
                    }
                }
            }

            //Schedule
            scheduleListModel.Schedule = new List<ScheduleStubModel>();

            // The regular schedule is always emitted, even when it has no time items.
            ScheduleStubModel scheduleModel = new ScheduleStubModel();
            scheduleModel = new ScheduleStubModel();
            scheduleModel.UID = schedule.Uuid.ToString();
            scheduleModel.ParentUID = schedule.ParentUuid.ToString();
            scheduleModel.Name = schedule.Name;
            scheduleModel.Description = schedule.Description;
            scheduleModel.Type = (uint)schedule.ConfigType;

            scheduleModel.ScheduleType = (long)schedule.m_nTimeCycle;
            scheduleModel.UseHoliday = schedule.m_bUseHolidaySchedule;

            scheduleModel.ScheduleObject = new List<ScheduleObjectStubModel>();
            // Each day list is flattened into one object per time item, and SubType records which
            // list the item came from.
            for (int iDay = 0; iDay < schedule.m_lstSchedule.Count; iDay++)
            {
                ScheduleInfo.DailySchedule dailySchedule = schedule.m_lstSchedule[iDay];

                foreach (ScheduleInfo.DailySchedule.DailyScheduleItem dailyScheduleItem in dailySchedule.m_lstSchedule)
                {
                    scheduleObjectModel = new ScheduleObjectStubModel();
                    // For SCHEDULE the SubType is the SCHEDULE cycle value, for DAY it is the
                    // SUNDAY value, and otherwise it is the list index; example: an item in list 2
                    // of a weekly schedule gets SubType 2. On import, SelectScheduleObject uses
                    // SubType as the index only for WEEK.
                    if (schedule.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.SCHEDULE)
                    {
                        scheduleObjectModel.SubType = (long)ScheduleInfo.TIME_CYCLE.SCHEDULE;
                    }
                    else if (schedule.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.DAY)
                    {
                        scheduleObjectModel.SubType = (long)ScheduleInfo.DailySchedule.DAY_OF_WEEK.SUNDAY;
                    }
                    else
                    {
                        scheduleObjectModel.SubType = (long)iDay;
                    }
                    // Times are written as 24-hour "HH:mm:ss" and the date part is dropped.
                    time = string.Format("{0:HH:mm:ss}", dailyScheduleItem.StartTime);
                    scheduleObjectModel.StartTime = time;
                    time = string.Format("{0:HH:mm:ss}", dailyScheduleItem.EndTime);
                    scheduleObjectModel.EndTime = time;
                    scheduleModel.ScheduleObject.Add(scheduleObjectModel);
                }
            }
            scheduleListModel.Schedule.Add(scheduleModel);
            return scheduleListModel;
        }

        /// <summary>
        /// Imports a stub list: each regular schedule becomes a ScheduleInfo, those with an empty
        /// UID are dropped, and the holiday dates, if any, are then attached to one of the kept
        /// schedules.
        /// </summary>
        public static List<ScheduleInfo> ConvertScheduleList(ScheduleListStubModel scheduleListModel)
        {
            List<ScheduleInfo> scheduleList = new List<ScheduleInfo>();
            ScheduleInfo scheduleHolidayDate = new ScheduleInfo(Guid.Empty, Guid.Empty);
            ScheduleInfo scheduleInfo = new ScheduleInfo(Guid.Empty, Guid.Empty);

            //Schedule
            if (scheduleListModel.Schedule != null)
            {
                foreach (ScheduleStubModel scheduleModel in scheduleListModel.Schedule)
                {
                    // A fresh object per stub keeps each schedule's day lists separate.
                    scheduleInfo = new ScheduleInfo(Guid.Empty, Guid.Empty);
                    SelectSchedule(scheduleModel, ref scheduleInfo);
                    if (scheduleInfo.Uuid != Guid.Empty)
                    {
                        scheduleList.Add(scheduleInfo);
                    }
                }
            }

            //HolidayDate
            if (scheduleListModel.HolidaySchedule != null)
            {
                // The placeholder is replaced only when the stub carries a holiday schedule.
                scheduleHolidayDate = SelectHolidayScheduleDate(scheduleListModel.HolidaySchedule);
            }

            // Holiday dates are attached only when the holiday schedule has a non-empty UID, and
            // only to the first kept schedule whose cycle is SCHEDULE; the break stops there, so
            // later SCHEDULE entries get none. The target's existing dates are cleared first, so
            // the holiday list replaces rather than merges.
            if (scheduleHolidayDate.Uuid != Guid.Empty)
            {
                for (int iSchedule = 0; iSchedule < scheduleList.Count; iSchedule++)
                {
                    ScheduleInfo info = scheduleList[iSchedule];
                    if (info.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.SCHEDULE)
                    {
                        info.m_lstScheduleDay.Clear();
                        info.m_lstScheduleDay.AddRange(scheduleHolidayDate.m_lstScheduleDay);
                        break;
                    }
                }
            }

            return scheduleList;
        }

        /// <summary>
        /// Fills a ScheduleInfo from one stub schedule. Seven empty day lists are appended first so
        /// SelectScheduleObject can index them; without them every time item would fail its range
        /// check and be dropped. Null name and description become "".
        /// </summary>
        private static void SelectSchedule(ScheduleStubModel scheduleModel, ref ScheduleInfo schedule)
        {
            for (int day = 0; day < 7; day++)
            {
                ScheduleInfo.DailySchedule dailySchedule = new ScheduleInfo.DailySchedule();
                schedule.m_lstSchedule.Add(dailySchedule);
            }

            // The SUNDAY value is the default day index handed down; only a weekly cycle replaces
            // it.
            uint nSubType = (uint)ScheduleInfo.DailySchedule.DAY_OF_WEEK.SUNDAY;

            schedule.Uuid = (scheduleModel.UID == null || scheduleModel.UID == "") ? Guid.Empty : new Guid(scheduleModel.UID);
            schedule.ParentUuid = (scheduleModel.ParentUID == null || scheduleModel.ParentUID == "") ? Guid.Empty : new Guid(scheduleModel.ParentUID);

            schedule.Name = (scheduleModel.Name != null) ? scheduleModel.Name : "";

            schedule.Description = (scheduleModel.Description != null) ?
                scheduleModel.Description : "";
            // ScheduleType is cast straight to the cycle enum with no range check, and it is set
            // before the objects are read because it decides how each SubType is used.
            schedule.m_nTimeCycle = (ScheduleInfo.TIME_CYCLE)scheduleModel.ScheduleType;
            schedule.m_bUseHolidaySchedule = scheduleModel.UseHoliday;

            if (scheduleModel.ScheduleObject != null)
            {
                foreach (ScheduleObjectStubModel scheduleObjectModel in scheduleModel.ScheduleObject)
                {
                    SelectScheduleObject(scheduleObjectModel,
                        ref schedule, false, nSubType, (uint)schedule.m_nTimeCycle);
                }
            }
        }
        /// <summary>
        /// Builds a ScheduleInfo holding only holiday date entries; it passes bHolidayDate true, so
        /// each object becomes a date entry and no time item is created.
        /// </summary>
        private static ScheduleInfo SelectHolidayScheduleDate(ScheduleStubModel scheduleModel)
        {
            ScheduleInfo scheduleHolidayDate = new ScheduleInfo(Guid.Empty, Guid.Empty);
            scheduleHolidayDate.m_nTimeCycle = ScheduleInfo.TIME_CYCLE.SCHEDULE;
            uint nSubType = (uint)ScheduleInfo.DailySchedule.DAY_OF_WEEK.SUNDAY;

            scheduleHolidayDate.Uuid = (scheduleModel.UID == null ||
                scheduleModel.UID == "") ? Guid.Empty : new Guid(scheduleModel.UID);
            scheduleHolidayDate.ParentUuid = (scheduleModel.ParentUID == null ||
                scheduleModel.ParentUID == "") ? Guid.Empty : new Guid(scheduleModel.ParentUID);

            scheduleHolidayDate.Name = (scheduleModel.Name != null) ?
                scheduleModel.Name : "";
            scheduleHolidayDate.Description = (scheduleModel.Description != null) ?
                scheduleModel.Description : "";

            // The stub's ScheduleType replaces the SCHEDULE set above; convert always writes
            // SCHEDULE here, and only with that cycle does SelectScheduleObject read SubType as a
            // date-entry type.
            scheduleHolidayDate.m_nTimeCycle = (ScheduleInfo.TIME_CYCLE)scheduleModel.ScheduleType;

            if (scheduleModel.ScheduleObject != null)
            {
                foreach (ScheduleObjectStubModel scheduleObjectModel in scheduleModel.ScheduleObject)
                {
                    SelectScheduleObject(scheduleObjectModel,
                        ref scheduleHolidayDate, true, nSubType, (uint)scheduleHolidayDate.m_nTimeCycle);
                }
            }

            return scheduleHolidayDate;
        }

        /// <summary>
        /// Turns one stub schedule object into either a daily time item (bHolidayDate false) or a
        /// holiday date entry (true) and appends it to the ref schedule. nSubType is the default
        /// used both as the day index and as the date-entry type until the cycle overrides one of
        /// them.
        /// </summary>
        private static void SelectScheduleObject(ScheduleObjectStubModel scheduleObjectModel,
            ref ScheduleInfo schedule, bool bHolidayDate, uint nSubType, uint nTimeCycle)
        {
            ScheduleInfo.DailySchedule.DailyScheduleItem dailyScheduleItem = new ScheduleInfo.DailySchedule.DailyScheduleItem();
            ScheduleInfo.ScheduleDateInfo scheduleDateInfo = new ScheduleInfo.ScheduleDateInfo();

            uint nIndex = nSubType;
            uint nOnTimeType = nSubType;
            uint nType = (uint)scheduleObjectModel.SubType;


            // DAY and SCHEDULE keep the default day index and WEEK takes SubType as the index; for
            // holiday objects, SCHEDULE alone turns SubType into a date-entry type, and any other
            // cycle keeps both defaults.
            switch (nTimeCycle)
            {
                case (uint)ScheduleInfo.TIME_CYCLE.DAY:
                    {
                        break;
                    }
                case (uint)ScheduleInfo.TIME_CYCLE.WEEK:
                    {
                        nIndex = nType;
                        break;
                    }
                case (uint)ScheduleInfo.TIME_CYCLE.SCHEDULE:
                    {
                        if (bHolidayDate == true)
                            nOnTimeType = nType - 1; /*1->0, 2->1*/
                        break;
                    }
            }

            // For time items only the clock part of StartTime is kept.
            if (!bHolidayDate)
            {
                dailyScheduleItem = new ScheduleInfo.DailySchedule.DailyScheduleItem();

                DateTime time = DateTime.Parse(scheduleObjectModel.StartTime);
                // The time is moved onto one fixed date so that stored items differ only by time
                // of day; the value round-trips through a current-culture string before it is
                // stored.
                dailyScheduleItem.StartTime = DateTime.Parse(new DateTime(1984, 07, 20, time.Hour, time.Minute, time.Second).ToString());
            }
            else
            {
                // An ONTIME entry reads a full date, an ON_WEEK entry unpacks the packed string,
                // and any other type adds nothing.
                if (nOnTimeType == (uint)ScheduleInfo.ScheduleDateInfo.ONTIME_TYPE.ONTIME)
                {

                    scheduleDateInfo = new ScheduleInfo.ScheduleDateInfo();
                    try
                    {
                        // A null StartTime leaves the date at its default, yet the entry is still
                        // added below.
                        if (scheduleObjectModel.StartTime != null)
                        {
                            scheduleDateInfo.m_nHolidayDate = DateTime.Parse(scheduleObjectModel.StartTime);
                        }
                    }
                    catch (FormatException e)
                    {
                        // The first parse failure is logged and a second attempt uses a fixed
                        // pattern with the invariant culture; if that also fails it is logged too,
                        // and the entry is still added with the default date.
                        LogLib.LogManager.OutputDebugString("[EXCEPTION]DataService.SelectScheduleObject() Parse 2- " + e.Message +
                            "\nData - " + scheduleObjectModel.StartTime);

                        try
                        {
                            scheduleDateInfo.m_nHolidayDate = DateTime.ParseExact(scheduleObjectModel.StartTime, "M/dd/yyyy hh:mm:ss", CultureInfo.InvariantCulture);
                        }
                        catch (FormatException fe)
                        {
                            LogLib.LogManager.OutputDebugString("[EXCEPTION]DataService.SelectScheduleObject() Parse 1 - " + fe.Message +
                                "\nData - " + scheduleObjectModel.StartTime);
                        }
                    }
                    scheduleDateInfo.m_nType = nOnTimeType;
                    schedule.m_lstScheduleDay.Add(scheduleDateInfo);
                }
                else
                {
                    if (nOnTimeType == (uint)ScheduleInfo.ScheduleDateInfo.ONTIME_TYPE.ON_WEEK)
                    {
                        string holiday = scheduleObjectModel.StartTime;
                        scheduleDateInfo = new ScheduleInfo.ScheduleDateInfo();
                        // Fixed positions: characters 0 and 1 are the month, 2 the week, 3 the day
                        // of week; example "0325" gives month 3, week 2, day 5. Text shorter than
                        // four characters throws ArgumentOutOfRangeException and non-digit text
                        // throws FormatException, and neither is caught here.
                        scheduleDateInfo.m_nMonth = UInt32.Parse(holiday.Substring(0, 2));
                        scheduleDateInfo.m_nWeek = UInt32.Parse(holiday.Substring(2, 1));
                        scheduleDateInfo.m_nDayofWeek = UInt32.Parse(holiday.Substring(3, 1));
                        scheduleDateInfo.m_nType = nOnTimeType;
                        schedule.m_lstScheduleDay.Add(scheduleDateInfo);
                    }
                }
            }


            // EndTime is reduced like StartTime, and the item is stored only after both times are
            // set.
            if (!bHolidayDate)
            {
                DateTime time = DateTime.Parse(scheduleObjectModel.EndTime);
                dailyScheduleItem.EndTime = DateTime.Parse(new DateTime(1984, 07, 20, time.Hour, time.Minute, time.Second).ToString());
                // An index outside the day lists drops the item without notice; example: a weekly
                // SubType of 7 with seven lists is discarded.
                if (nIndex < (uint)schedule.m_lstSchedule.Count)
                {
                    schedule.m_lstSchedule[(int)nIndex].m_lstSchedule.Add(dailyScheduleItem);
                }
            }
        }


        /// <summary>
        /// Exports a LayoutTable as one user-group mapping keyed by the table's Uuid with the
        /// caller's operation code. It holds one site mapping whose list has a ParentUID/UID pair
        /// per node in table order, so the tree survives only through these parent links.
        /// </summary>
        public static UserGroupMappingListStubModel convert(LayoutTable layoutTable, long nOperation)
        {
            UserGroupMappingListStubModel model = new UserGroupMappingListStubModel();
            model.UserGroupMapping = new List<UserGroupMappingStubModel>();
            UserGroupMappingStubModel data = new UserGroupMappingStubModel();
            data.UserGroupUID = layoutTable.Uuid.ToString();
            data.Operation = nOperation;
            data.SiteUserGroupMapping = new List<SiteUserGroupMappingStubModel>();
            SiteUserGroupMappingStubModel siteUserGroupMappingStubModel = new SiteUserGroupMappingStubModel();
            siteUserGroupMappingStubModel.UserGroupMappingUIDList = new List<UserGroupMappingUIDListStubModel>();
            UserGroupMappingUIDListStubModel userGroupMappingUIDListStubModel;
            foreach (LayoutTable.LayoutNode node in layoutTable.List)
            {
                userGroupMappingUIDListStubModel = new UserGroupMappingUIDListStubModel();
                userGroupMappingUIDListStubModel.ParentUID = node.m_parentUuid.ToString();
                userGroupMappingUIDListStubModel.UID = node.m_Uuid.ToString();
                siteUserGroupMappingStubModel.UserGroupMappingUIDList.Add(userGroupMappingUIDListStubModel);
            }
            data.SiteUserGroupMapping.Add(siteUserGroupMappingStubModel);
            model.UserGroupMapping.Add(data);
            return model;
        }




        /// <summary>
        /// Exports one EventInfo as a single-element list. Booleans become 1 or 0, enums are
        /// widened to numbers, and the colour becomes HTML text through ColorTranslator.ToHtml, so
        /// named colours may come out as names and others as "#RRGGBB"; ConvertEventInfo reverses
        /// this mapping.
        /// </summary>
        public static EventTypeListStubModel convert(EventInfo eventInfo)
        {
            EventTypeListStubModel model = new EventTypeListStubModel();
            model.EventType = new List<EventTypeStubModel>();
            EventTypeStubModel data = new EventTypeStubModel();
            data.MetaInfo = new MetaInfoStubModel();
            data.value = (uint)eventInfo.m_nLogType;
            data.type = eventInfo.m_bExternal ? (long)1 : (long)0;
            data.name = eventInfo.m_strName;
            data.extkey = eventInfo.m_strExtKey;
            data.filter = (long)eventInfo.m_nUseType;
            data.description = eventInfo.m_strDescription;
            data.MetaInfo.color = String.Format("{0}", System.Drawing.ColorTranslator.ToHtml(eventInfo.m_Color));
            data.MetaInfo.display = eventInfo.m_bDisplay ? (long)1 : (long)0;
            data.MetaInfo.used_event_action = eventInfo.m_bEventAction ? (long)1 : (long)0;
            data.MetaInfo.unit_type = (long)eventInfo.m_nUnitType;
            data.MetaInfo.priority = (long)eventInfo.m_nPriority;

            model.EventType.Add(data);
            return model;
        }
        /// <summary>
        /// Applies the same per-event mapping as the single-event overload to each entry of
        /// eventTable.GetList() in order, so a change to the field mapping has to be made in both.
        /// </summary>
        public static EventTypeListStubModel convert(EventTable eventTable)
        {
            EventTypeListStubModel model = new EventTypeListStubModel();
            model.EventType = new List<EventTypeStubModel>();
            List<EventInfo> list = eventTable.GetList();
            EventTypeStubModel data;
            foreach (EventInfo eventInfo in list)
            {
                data = new EventTypeStubModel();
                data.MetaInfo = new MetaInfoStubModel();
                data.value = (uint)eventInfo.m_nLogType;
                data.type = eventInfo.m_bExternal ? (long)1 : (long)0;
                data.name = eventInfo.m_strName;
                data.extkey = eventInfo.m_strExtKey;
                data.filter = (long)eventInfo.m_nUseType;
                data.description = eventInfo.m_strDescription;
                data.MetaInfo.color = String.Format("{0}", System.Drawing.ColorTranslator.ToHtml(eventInfo.m_Color));
                data.MetaInfo.display = eventInfo.m_bDisplay ? (long)1 : (long)0;
                data.MetaInfo.used_event_action = eventInfo.m_bEventAction ? (long)1 : (long)0;
                data.MetaInfo.unit_type = (long)eventInfo.m_nUnitType;
                data.MetaInfo.priority = (long)eventInfo.m_nPriority;
                model.EventType.Add(data);
            }
            return model;

        }

        /// <summary>
        /// Rebuilds an EventInfo from a stub: null strings become "", and any nonzero type, display
        /// or used_event_action value means true.
        /// </summary>
        public static EventInfo ConvertEventInfo(EventTypeStubModel eventTypeModel)
        {
            EventInfo eventInfo = new EventInfo();
            eventInfo.m_nLogType = (LOG_TYPE)eventTypeModel.value;
            eventInfo.m_nUseType = (EVENT_USE_TYPE)eventTypeModel.filter;
            eventInfo.m_strName = (eventTypeModel.name != null) ?
                eventTypeModel.name : "";
            eventInfo.m_strDescription = (eventTypeModel.description != null) ?
                eventTypeModel.description : "";
            eventInfo.m_bExternal = (eventTypeModel.type == 0) ?
                false : true;
            eventInfo.m_strExtKey = (eventTypeModel.extkey != null) ?
                eventTypeModel.extkey : "";

            // When MetaInfo is null, unit type, colour, flags and priority keep the EventInfo
            // defaults; a null colour alone likewise leaves the default colour.
            if (eventTypeModel.MetaInfo != null)
            {
                eventInfo.m_nUnitType = (UNIT_TYPE)eventTypeModel.MetaInfo.unit_type;
                
                if (eventTypeModel.MetaInfo.color != null)
                {
                    eventInfo.m_Color = System.Drawing.ColorTranslator.FromHtml(eventTypeModel.MetaInfo.color);
                }

                eventInfo.m_bEventAction = (eventTypeModel.MetaInfo.used_event_action == 0) ? false : true;
                eventInfo.m_bDisplay = (eventTypeModel.MetaInfo.display == 0) ? false : true;
                
                eventInfo.m_nPriority = (int)eventTypeModel.MetaInfo.priority;
            }

            return eventInfo;
        }

        /// <summary>
        /// A null EventType list gives an empty result rather than an exception.
        /// </summary>
        public static List<EventInfo> ConvertEventInfoList(EventTypeListStubModel eventTypeListModel)
        {
            List<EventInfo> eventInfoList = new List<EventInfo>();

            if (eventTypeListModel.EventType != null)
            {
                foreach (EventTypeStubModel EventTypeStubModel in eventTypeListModel.EventType)
                {
                    EventInfo eventInfo = ConvertEventInfo(EventTypeStubModel);
                    eventInfoList.Add(eventInfo);
                }
            }
            return eventInfoList;
        }

        /// <summary>
        /// Builds the log query stub from filters for event types, sources, parent sources,
        /// statuses, user, keyword, time range and paging.
        /// </summary>
        public static LogQueryStubModel convert(LogQuery logQuery)
        {
            LogQueryStubModel model = new LogQueryStubModel();

            model.TypeList = new LogQueryStubModel.TypeID();
            model.TypeList.ID = new List<int>();

            for (int i = 0; i < logQuery.m_lstEvtTypeInfo.Count; i++)
            {
                model.TypeList.ID.Add((int)logQuery.m_lstEvtTypeInfo[i].m_nType);
            }

            model.SourceIdList = new LogQueryStubModel.SourceID();
            model.SourceIdList.ID = new List<string>();

            for (int i = 0; i < logQuery.m_lstDevUuid.Count; i++)
            {
                model.SourceIdList.ID.Add(logQuery.m_lstDevUuid[i].ToString());
            }
            // SourcePidList is created only when there are entries, while TypeList, SourceIdList
            // and StatusList are always present, even if empty.
            if (logQuery.m_lstDevUuidforAllCh.Count != 0)
            {
                model.SourcePidList = new LogQueryStubModel.SourcePID();
                model.SourcePidList.ID = new List<string>();
                for (int i = 0; i < logQuery.m_lstDevUuidforAllCh.Count; i++)
                {
                    model.SourcePidList.ID.Add(logQuery.m_lstDevUuidforAllCh[i].ToString());
                }
            }

            model.StatusList = new LogQueryStubModel.Status();
            model.StatusList.ID = new List<int>();

            // Status is a bit mask and each set flag becomes its own ID; example: UNCONFIRMED|VCA
            // gives two entries, and a zero mask gives an empty list.
            if ((logQuery.m_nStatus & EVENT_STATUS.UNCONFIRMED) == EVENT_STATUS.UNCONFIRMED)
            {
                model.StatusList.ID.Add((int)EVENT_STATUS.UNCONFIRMED);
            }
            if ((logQuery.m_nStatus & EVENT_STATUS.CONFIRMD) == EVENT_STATUS.CONFIRMD)
            {
                model.StatusList.ID.Add((int)EVENT_STATUS.CONFIRMD);
            }
            if ((logQuery.m_nStatus & EVENT_STATUS.VCA) == EVENT_STATUS.VCA)
            {
                model.StatusList.ID.Add((int)EVENT_STATUS.VCA);
            }


            // EtcList is created only when a user or a keyword is set, and inside it each sub-list
            // is created only for its own value.
            if (logQuery.m_strUser != "" || logQuery.m_nKeyword != 0)
            {
                model.EtcList = new LogQueryStubModel.Etc();

                if (logQuery.m_strUser != "")
                {
                    model.EtcList.UserList = new LogQueryStubModel.Etc.User();
                    model.EtcList.UserList.name = new List<string>();
                    model.EtcList.UserList.name.Add(logQuery.m_strUser);
                }
                if (logQuery.m_nKeyword != 0)
                {
                    model.EtcList.KeywordList = new LogQueryStubModel.Etc.Keyword();
                    model.EtcList.KeywordList.ID = new List<string>();
                    model.EtcList.KeywordList.ID.Add(logQuery.m_nKeyword.ToString());
                }
            }

            model.TimeBase = (int)logQuery.m_nTimeType;

            // By default the range is sent as UTC time_t counts written as decimal text.
            string StartTime = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(logQuery.m_tStart.ToUniversalTime()));
            string EndTime = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(logQuery.m_tEnd.ToUniversalTime()));

            // For AddedTime the counts are replaced by local date-time text in "yyyy-MM-dd
            // HH:mm:ss", without conversion to UTC.
            if (logQuery.m_nTimeType == CONFIRM_TIME_TYPE.AddedTime)
            {
                StartTime = String.Format("{0:yyyy-MM-dd HH:mm:ss}", logQuery.m_tStart);
                EndTime = String.Format("{0:yyyy-MM-dd HH:mm:ss}", logQuery.m_tEnd);
            }

            model.StartTime = StartTime;
            model.EndTime = EndTime;
            // Page takes the result start index and NumPerPage the result count, both narrowed to
            // int.
            model.Page = (int)logQuery.m_nResStartIndex;
            model.NumPerPage = (int)logQuery.m_nResCount;

            return model;
        }
    }
}
