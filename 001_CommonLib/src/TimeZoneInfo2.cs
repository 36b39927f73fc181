/*
 * Turns a Win32-style TIME_ZONE_INFORMATION record into a custom System.TimeZoneInfo and converts
 * between time_t seconds, DateTime and SYSTEM_TIME in that zone. SetTimeZoneInfo, called from the
 * constructor, stores a serializable copy of the raw record, the daylight bias and the built zone.
 * The conversion and DST methods read m_TzInfo, which SetTimeZoneInfo gives at most one adjustment
 * rule with a one-hour daylight delta. The DST helpers read that rule's transitions back, and
 * operator == compares two instances by those derived values rather than by reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using CommonLib.Json;

namespace CommonLib
{
    /// <summary>
    /// Defines a date.
    /// </summary>
    /// 

    [Serializable()]
    public class SystemTimeXml
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;

        /// <summary>
        /// Copies each field of the marshalled struct, in the same order, into this serializable
        /// class.
        /// </summary>
        public SystemTimeXml(TimeZoneInfo2.SYSTEMTIME time)
        {
            wYear = time.wYear;
            wMonth = time.wMonth;
            wDayOfWeek = time.wDayOfWeek;
            wDay = time.wDay;
            wHour = time.wHour;
            wMinute = time.wMinute;
            wSecond = time.wSecond;
            wMilliseconds = time.wMilliseconds;
        }
    }

    /// <summary>
    /// Defines a time zone.
    /// </summary>
    /// 

    [Serializable()]
    public class TimeZoneInformationXml
    {
        /// <summary>
        /// Bias values are minutes with UTC = local time + Bias, so -540 stands for GMT+09:00.
        /// </summary>
        public int Bias;
        public string StandardName;
        public SystemTimeXml StandardDate;
        public int StandardBias;
        public string DaylightName;
        public SystemTimeXml DaylightDate;
        public int DaylightBias;

        /// <summary>
        /// Copies the record and wraps both transition dates in SystemTimeXml.
        /// </summary>
        public TimeZoneInformationXml(TimeZoneInfo2.TIME_ZONE_INFORMATION tzInfo)
        {
            Bias = tzInfo.Bias;
            StandardName = tzInfo.StandardName;
            StandardDate = new SystemTimeXml(tzInfo.StandardDate);
            StandardBias = tzInfo.StandardBias;
            DaylightName = tzInfo.DaylightName;
            DaylightDate = new SystemTimeXml(tzInfo.DaylightDate);
            DaylightBias = tzInfo.DaylightBias;
        }
    }

    [Serializable()]
    public class TimeZoneInfo2
    {
        /// <summary>
        /// Custom zone built by SetTimeZoneInfo; the conversion and DST methods read it.
        /// </summary>
        [MessageDistributor(MessageType.CIGlobalCache)]
        public System.TimeZoneInfo m_TzInfo;

        /// <summary>
        /// Copied from DaylightBias. The built zone uses a fixed one-hour delta instead, so this
        /// value is only reported by GetDaylightBias and compared by operator ==.
        /// </summary>
        [MessageDistributor(MessageType.CIGlobalCache)]
        public int m_nDaylightBias;

        /// <summary>
        /// Snapshot of the record as passed in, returned by GetTimeZoneInfoXml.
        /// </summary>
        private TimeZoneInformationXml m_TzInfoXml;


        /// <summary>
        /// Contains time zone information.
        /// </summary>
        /// 

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TIME_ZONE_INFORMATION
        {
            /// <summary>
            /// Sequential Unicode layout with 32-character name buffers gives the marshalled form
            /// of the Win32 TIME_ZONE_INFORMATION struct, field for field.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            [MessageDistributor(MessageType.CIGlobalCache)]
            public int Bias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            [MessageDistributor(MessageType.CIGlobalCache)]
            public string StandardName;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public SYSTEMTIME StandardDate;

            [MarshalAs(UnmanagedType.I4)]
            [MessageDistributor(MessageType.CIGlobalCache)]
            public int StandardBias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            [MessageDistributor(MessageType.CIGlobalCache)]
            public string DaylightName;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public SYSTEMTIME DaylightDate;

            [MarshalAs(UnmanagedType.I4)]
            [MessageDistributor(MessageType.CIGlobalCache)]
            public int DaylightBias;
        }


        /// <summary>
        /// Defines a date.
        /// </summary>
        /// 

        public struct SYSTEMTIME
        {
            /// <summary>
            /// SetTimeZoneInfo reads a transition date this way: wMonth 0 means no DST, wDay is the
            /// week of the month (1 to 5), and wDayOfWeek counts from 0 = Sunday.
            /// </summary>
            [MessageDistributor(MessageType.CIGlobalCache)]
            public ushort wYear;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public ushort wMonth;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public ushort wDayOfWeek;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public ushort wDay;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public ushort wHour;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public ushort wMinute;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public ushort wSecond;

            [MessageDistributor(MessageType.CIGlobalCache)]
            public ushort wMilliseconds;
        }


        /// <summary>
        /// Creates an instance of the TimeZoneInfo2 class, with the specified time zone information.
        /// </summary>
        public TimeZoneInfo2(TIME_ZONE_INFORMATION tzInfo)
        {
            SetTimeZoneInfo(tzInfo);
        }


        public TimeZoneInfo2 Copy()
        {
            // Shallow copy: the copy shares the same TimeZoneInfo and TimeZoneInformationXml
            // objects. TimeZoneInfo is immutable, and the XML object is replaced rather than
            // changed when SetTimeZoneInfo runs again.
            return (TimeZoneInfo2)this.MemberwiseClone();
        }

        public TimeZoneInformationXml GetTimeZoneInfoXml()
        {
            return m_TzInfoXml;
        }


        public void SetTimeZoneInfo(TIME_ZONE_INFORMATION tzInfo)
        {
            // Built before the minute clamps below, so the snapshot keeps the original minute
            // values.
            m_TzInfoXml = new TimeZoneInformationXml(tzInfo);

            m_nDaylightBias = tzInfo.DaylightBias;
            
            // Negating the minute bias and dividing by 60 gives whole hours, truncated toward
            // zero. Bias -540 gives 9 hours and 0 minutes; Bias 210 gives -3 hours with a
            // remainder of 30.
            int nBias = tzInfo.Bias / -60;
            // The minute part takes the sign of the hour part so that new TimeSpan(nBias, nBiasMinute,
            // 0) adds up correctly. Hours -3 with minutes -30 gives -3:30, where +30 would give
            // -2:30.
            int nBiasMinute = (nBias >= 0)?Math.Abs(tzInfo.Bias % 60):Math.Abs(tzInfo.Bias % 60) * -1;
            // A label such as "(GMT+09:00)" or "(GMT-03:30)". GetBias parses this exact shape back
            // out of DisplayName, so changing the format breaks it.
            String name = System.String.Format("(GMT{0}{1:d02}:{2:d02})", (nBias >= 0)?"+":"-", Math.Abs(nBias), Math.Abs(nBiasMinute));
            try
            {
                // A zero month in either date means the record has no DST, so the zone gets no
                // adjustment rules.
                if (tzInfo.DaylightDate.wMonth != 0 && tzInfo.StandardDate.wMonth != 0)
                {
                    // DateTime rejects minutes above 59, so the clamp keeps a bad value from
                    // throwing. tzInfo is a by-value copy, so the change reaches neither the
                    // caller nor the stored snapshot.
                    if (tzInfo.DaylightDate.wMinute > 59)
                        tzInfo.DaylightDate.wMinute = 0;

                    // wDay acts as the week and wDayOfWeek as the weekday: month 3, wDay 2,
                    // wDayOfWeek 0 means the second Sunday of March. Only the time of day of the
                    // DateTime matters.
                    TimeZoneInfo.TransitionTime startTransition = TimeZoneInfo.TransitionTime.CreateFloatingDateRule(
                        new DateTime(1, 1, 1, tzInfo.DaylightDate.wHour, tzInfo.DaylightDate.wMinute, 0),
                        tzInfo.DaylightDate.wMonth, tzInfo.DaylightDate.wDay,
                        (System.DayOfWeek)tzInfo.DaylightDate.wDayOfWeek);

                    if (tzInfo.StandardDate.wMinute > 59)
                        tzInfo.StandardDate.wMinute = 0;

                    TimeZoneInfo.TransitionTime endTransition = TimeZoneInfo.TransitionTime.CreateFloatingDateRule(
                        new DateTime(1, 1, 1, tzInfo.StandardDate.wHour, tzInfo.StandardDate.wMinute, 0),
                        tzInfo.StandardDate.wMonth, tzInfo.StandardDate.wDay,
                        (System.DayOfWeek)tzInfo.StandardDate.wDayOfWeek);

                    DateTime dt = new DateTime(1, 1, 1);

                    TimeZoneInfo.AdjustmentRule rule;
                    List<TimeZoneInfo.AdjustmentRule> listRule;
                    TimeZoneInfo.AdjustmentRule[] adjustmentRule;

                    // One rule, valid from year 1 to the last representable date, with a fixed
                    // one-hour delta whatever DaylightBias says.
                    rule = TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(dt, DateTime.MaxValue.Date, new TimeSpan(1, 0, 0), startTransition, endTransition);

                    listRule = new List<TimeZoneInfo.AdjustmentRule>();
                    listRule.Add(rule);

                    // CreateCustomTimeZone takes an array, so the list is copied into one.
                    adjustmentRule = new TimeZoneInfo.AdjustmentRule[listRule.Count];
                    listRule.CopyTo(adjustmentRule);

                    // Both the zone id and the standard name are "Standard Time"; the display name
                    // is the GMT label.
                    m_TzInfo = TimeZoneInfo.CreateCustomTimeZone("Standard Time", new TimeSpan(nBias, nBiasMinute, 0), name, "Standard Time", "Daylight Time", adjustmentRule);
                }
                else
                {
                    m_TzInfo = TimeZoneInfo.CreateCustomTimeZone("Standard Time", new TimeSpan(nBias, nBiasMinute, 0), name, "Standard Time");
                }					
            }
            catch(Exception ex)
            {
                // Invalid rule values, such as a week outside 1 to 5, make the rule builders
                // throw. The zone then falls back to the same offset without DST.
                Trace.WriteLine("[EXCEPTION TimeZoneInfo2.SetTimeZoneInfo : " + ex.Message);
                m_TzInfo = TimeZoneInfo.CreateCustomTimeZone("Standard Time", new TimeSpan(nBias, nBiasMinute, 0), name, "Standard Time");
            }
        }


        /// <summary>
        /// Converts time_t format time to system time structure.
        /// </summary>
        /// <param name="tTime">time_t format time</param>
        /// <returns>
        /// SYSTEM_TIME structure.
        /// </returns>
        /// 
        public SYSTEM_TIME ConvertTimeTToSystemTime(uint tTime)
        {
            // Converts to zone-local time first, then copies the parts into the narrower
            // SYSTEM_TIME field types.
            DateTime dt = ConvertTimeTToDateTime(tTime);

            SYSTEM_TIME systime;
            systime = new SYSTEM_TIME();

            systime.wYear = (short)dt.Year;
            systime.wMonth = (byte)dt.Month;
            systime.wDay = (byte)dt.Day;
            systime.wHour = (byte)dt.Hour;
            systime.wMinute = (byte)dt.Minute;
            systime.wSecond = (byte)dt.Second;

            DateTime utcTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Ten million ticks per second; the product is computed as a long, so every uint value
            // fits.
            utcTime = utcTime.AddTicks(tTime * 10000000L);

            // The DST flag is decided from the UTC instant, which TimeZoneInfo converts into the
            // zone before applying its rule.
            systime.bDST = IsDaylightSavingTime(utcTime) ? (byte)1 : (byte)0;

            return systime;
        }

        /// <summary>
        /// Converts system time structure to time_t format time.
        /// </summary>
        /// <param name="sTime">System time structure.</param>
        /// <returns>
        /// time_t format time.
        /// </returns>
        public uint ConvertSystemTimeToTimeT(SYSTEM_TIME sTime)
        {
            // All three fields must be at or below 1970, 1 and 1: 1970-01-01 returns 0, but
            // 1969-12-31 does not because its month is 12.
            if (sTime.wYear <= 1970 && sTime.wMonth <= 1 && sTime.wDay <= 1)
                return 0;
            uint uUtcTime = CommUtil.ConvertSystemTimeToLocalTimeT(sTime);
            // Only the base offset is removed, with no DST adjustment; a +9 hour zone lowers the
            // value by 32400.
            uUtcTime -= (uint)m_TzInfo.BaseUtcOffset.TotalSeconds;

            return uUtcTime;
        }

        /// <summary>
        /// Converts time_t format time to DateTime type.
        /// </summary>
        /// <param name="tTime">time_t format time.</param>
        /// <returns>
        /// DateTime format time.
        /// </returns>
        public DateTime ConvertTimeTToDateTime(uint tTime)
        {
            // time_t counts seconds from 1970-01-01 UTC.
            System.DateTime utcTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            utcTime = utcTime.AddTicks(tTime * 10000000L);

            // Without a zone the UTC DateTime is returned unchanged.
            if (null == m_TzInfo)
                return utcTime;

            return TimeZoneInfo.ConvertTime(utcTime, m_TzInfo);
        }

        /// <summary>
        /// Converts DateTime type to time_t format time.
        /// </summary>
        /// <param name="dt">DateTime format time.</param>
        /// <returns>
        /// time_t format time.
        /// </returns>
        public long ConvertDateTimeToTimeT(DateTime dt)
        {
            // Subtract ignores Kind, so each difference below is plain wall-clock arithmetic
            // against this value.
            DateTime dtTime1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            if (dt.Kind == DateTimeKind.Utc)
            {
                TimeSpan ts = dt.Subtract(dtTime1970);
                //Convert to seconds
                return (Int32)(ts.Ticks / TimeSpan.TicksPerSecond);
            }

            // Without a zone, a non-UTC input is treated as if it were already UTC.
            if (null == m_TzInfo)
            {
                TimeSpan ts = dt.Subtract(dtTime1970);
                //Convert to seconds
                return (Int32)(ts.Ticks / TimeSpan.TicksPerSecond);
            }

            DateTime dtUnspecified = dt;
            // Relabeling Local as Unspecified makes the value read as wall time in m_TzInfo.
            // TimeZoneInfo.ConvertTimeToUtc rejects a Local kind paired with a source zone other
            // than the machine's local zone.
            if (dt.Kind == DateTimeKind.Local)
            {
                dtUnspecified = DateTime.SpecifyKind(dt, DateTimeKind.Unspecified);
            }

            DateTime dtUTC = ConvertTimeToUtc(dtUnspecified, m_TzInfo);
            TimeSpan tsFrom1970 = dtUTC.Subtract(dtTime1970);

            //Convert to seconds
            return (Int32)(tsFrom1970.Ticks / TimeSpan.TicksPerMillisecond / 1000);
        }

        /// <summary>
        /// Converts with m_TzInfo; the tz argument is used only in the fallback.
        /// </summary>
        public DateTime ConvertTimeToUtc(DateTime dt, TimeZoneInfo tz)
        {
            DateTime dtResult;

            try
            {
                dtResult = TimeZoneInfo.ConvertTimeToUtc(dt, m_TzInfo);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] TimeZoneInfo2.ConvertTimeToUtc : " + e.Message);

                // Fallback when the conversion throws, such as for a wall time skipped at the DST
                // start. It subtracts the base offset only, so 12:00 in a +9 hour zone becomes
                // 03:00 UTC.
                dtResult = dt.AddTicks(-1 * (int)tz.BaseUtcOffset.TotalSeconds * TimeSpan.TicksPerSecond);
                dtResult = DateTime.SpecifyKind(dtResult, DateTimeKind.Utc);
            }

            return dtResult;
        }

        /// <summary>
        /// Convert time the daylight saving time or whether or not.
        /// </summary>
        public bool IsDaylightSavingTime(DateTime dt)
        {
            // Needs a non-null m_TzInfo. A UTC-kind DateTime is converted into the zone before the
            // check.
            return m_TzInfo.IsDaylightSavingTime(dt);
        }

        public TimeZoneInfo GetTimeZoneInfo()
        {
            return m_TzInfo;
        }

        public int GetDaylightBias()
        {
            return m_nDaylightBias;
        }
        /// <summary>
        /// Returns the date of the week-th occurrence of dayofweek (0 = Sunday) in the given month,
        /// plus hour. Min is not added. If week is larger than the number of matches, the loop runs
        /// to the end of the month and the result is the last match in the month. For March
        /// 2024, week 2 and Sunday, the result is March 10.
        /// </summary>
        public DateTime convert_time_dayofeweek(int year, int month, int week, int dayofweek, int hour, int min)
        {
            DateTime targetTime = new DateTime(year, month, 1, 0, 0, 0);
            Int32 pos = 0;
            Int32 dayindex = 0;
            DateTime monthEdge = new DateTime(year, month, 1);
            Convert.ToInt32(monthEdge.DayOfWeek);
            Int32 days = DateTime.DaysInMonth(year, month);
            monthEdge = new DateTime(year, month, days);
            Convert.ToInt32(monthEdge.DayOfWeek);
            DateTime curDay = targetTime;
            Int32 occurrence = 1;
            Int32 dayOffset = 0;
            Int32 lastMatch = 0;
            // dayOffset counts days from the 1st. A break leaves it on the wanted occurrence;
            // running out of days leaves it equal to days, and the selection below then uses
            // lastMatch.
            for (int i = 0; i < days; i++)
            {
                if (Convert.ToInt32((int)curDay.DayOfWeek) == dayofweek)
                {
                    lastMatch = dayOffset;
                    if (occurrence == week)
                        break;
                    occurrence++;
                }
                curDay = curDay.AddDays(1);
                dayOffset++;
            }
            // For February 2021, week 5 and Sunday, there are only four Sundays. The loop ends
            // with dayOffset 28, so pos becomes lastMatch 27, which gives February 28.
            pos = (dayOffset < days) ? dayOffset : lastMatch;
            targetTime = targetTime.AddDays(pos);
            targetTime = targetTime.AddHours(hour);
            return targetTime;
        }
        public Boolean CheckDstDuplicateRange(DateTime curTime)
        {
            if (m_TzInfo != null)
            {
                // Only the first rule is read; SetTimeZoneInfo builds at most one.
                TimeZoneInfo.AdjustmentRule[] adjustmentRules = m_TzInfo.GetAdjustmentRules();
                if (adjustmentRules.Length > 0)
                {
                    TimeZoneInfo.AdjustmentRule adjustmentRule = adjustmentRules[0];
                    TimeZoneInfo.TransitionTime transitionTimeEnd = adjustmentRule.DaylightTransitionEnd;
                    // The end rule's Week value 5 means "last" in TransitionTime, and this helper
                    // falls back to the last occurrence when there is no fifth.
                    DateTime DstDTEnd = convert_time_dayofeweek(curTime.Year, transitionTimeEnd.Month, transitionTimeEnd.Week,
                                                                                        Convert.ToInt32(transitionTimeEnd.DayOfWeek), transitionTimeEnd.TimeOfDay.Hour, transitionTimeEnd.TimeOfDay.Minute);
                    // Returns true for times from one hour before the end transition up to it,
                    // both bounds inclusive, which matches the one-hour delta. Comparing ticks
                    // ignores Kind.
                    DateTime DstDTStart = DstDTEnd.AddHours(-1);
                    if (DstDTStart.Ticks <= curTime.Ticks && DstDTEnd.Ticks >= curTime.Ticks)
                        return true;
                    return false;
                }
                return false;
            }
            return false;
        }
        public DateTime GetDaylightSavingStartTime(Int32 nYear)
        {
            // Returned unchanged when there is no zone or no rule.
            DateTime DstDTStart = new DateTime(1970, 1, 1, 0, 0, 0);
            if (m_TzInfo != null)
            {
                TimeZoneInfo.AdjustmentRule[] adjustmentRules = m_TzInfo.GetAdjustmentRules();
                if (adjustmentRules.Length > 0)
                {
                    TimeZoneInfo.AdjustmentRule adjustmentRule = adjustmentRules[0];
                    TimeZoneInfo.TransitionTime transitionTimeStart = adjustmentRule.DaylightTransitionStart;
                    DstDTStart = convert_time_dayofeweek(nYear, transitionTimeStart.Month, transitionTimeStart.Week,
                                                                                        Convert.ToInt32(transitionTimeStart.DayOfWeek), transitionTimeStart.TimeOfDay.Hour, transitionTimeStart.TimeOfDay.Minute);
                }
            }
            return DstDTStart;
        }

        public int GetBias()
        {
            // DisplayName is the label built in SetTimeZoneInfo. For "(GMT+09:00)", characters 4
            // to 9 are "+09:00", giving 9*60 + 0 = 540, which the "+" turns into -540, back in the
            // record's Bias convention.
            string diff = m_TzInfo.DisplayName.Substring(4, 6);
            int nRetVal = Convert.ToInt32(diff.Substring(1, 2)) * 60 + Convert.ToInt32(diff.Substring(4, 2));
            if (diff[0]=='+') nRetVal *= -1;
            return nRetVal;
        }
        public int UseDaylightSavingTime()
        {
            // 1 when the zone has a DST rule, otherwise 0.
            return Convert.ToInt32(m_TzInfo.SupportsDaylightSavingTime);
        }
        public String GetDSTStart()
        {
            String strDSTStart = "";
            if (m_TzInfo != null)
            {
                TimeZoneInfo.AdjustmentRule[] adjustmentRules = m_TzInfo.GetAdjustmentRules();
                if (adjustmentRules.Length > 0)
                {
                    TimeZoneInfo.AdjustmentRule adjustmentRule = adjustmentRules[0];
                    TimeZoneInfo.TransitionTime transitionTimeStart = adjustmentRule.DaylightTransitionStart;
                    // Six digits: month (two), week, weekday, then hour (two). The second Sunday
                    // of March at 2:00 gives "032002"; minutes are left out. The string is empty
                    // when there is no zone or rule.
                    strDSTStart += String.Format("{0:D02}{1:D01}{2:D01}{3:D02}", transitionTimeStart.Month, transitionTimeStart.Week, (int)transitionTimeStart.DayOfWeek, transitionTimeStart.TimeOfDay.Hour);
                }
            }
            return strDSTStart;
        }

        public String GetDSTEnd()
        {
            String strDSTEnd = "";
            if (m_TzInfo != null)
            {
                TimeZoneInfo.AdjustmentRule[] adjustmentRules = m_TzInfo.GetAdjustmentRules();
                if (adjustmentRules.Length > 0)
                {
                    TimeZoneInfo.AdjustmentRule adjustmentRule = adjustmentRules[0];
                    TimeZoneInfo.TransitionTime transitionTimeEnd = adjustmentRule.DaylightTransitionEnd;
                    // Same six-digit format as GetDSTStart, taken from the end transition.
                    strDSTEnd += String.Format("{0:D02}{1:D01}{2:D01}{3:D02}", transitionTimeEnd.Month, transitionTimeEnd.Week, (int)transitionTimeEnd.DayOfWeek, transitionTimeEnd.TimeOfDay.Hour);
                }
            }
            return strDSTEnd;
        }

        public override bool Equals(Object obj)
        {
            // Equals and GetHashCode keep reference semantics, unlike operator ==.
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public static bool operator ==(TimeZoneInfo2 tzf1, TimeZoneInfo2 tzf2)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(tzf1, tzf2))
            {
                return true;
            }
            // If one is null, but not both, return false.
            if (((object)tzf1 == null) || ((object)tzf2 == null))
            {
                return false;
            }
            // Return true if the valid members are equal.
            return tzf1.GetDaylightBias() == tzf2.GetDaylightBias()
                && tzf1.GetDSTStart().Equals(tzf2.GetDSTStart())
                && tzf1.GetDSTEnd().Equals(tzf2.GetDSTEnd())
                && tzf1.GetBias() == tzf2.GetBias()
                && tzf1.UseDaylightSavingTime() == tzf2.UseDaylightSavingTime();
        }
        public static bool operator !=(TimeZoneInfo2 tzf1, TimeZoneInfo2 tzf2)
        {
            return !(tzf1 == tzf2);
        }
    }
}
