/*
 * Fills time zone fields from the machine's current local zone. Only GetTimeZoneInfo sets them;
 * the constructor leaves every field zero, so call it before reading. It also prints the zone
 * names, local and UTC time, offset and this year's daylight saving range to the console.
 */
using System;
using System.Globalization;
using CommonLib;

namespace ElvoVio.Units
{
	// 타임 존.
	[Serializable]
	public class SOLRALIXTimeZoneInfo : BaseObj
	{
		public Int64	m_Bias;
		public Int64	m_StandardMonth;
		public Int64	m_StandardDayOfweek;
		public Int64	m_StandardDay;
		public Int64	m_StandardHour;
		public Int64	m_StandardBias;
		public Int64	m_DaylightMonth;
		public Int64	m_DaylightDayOfweek;
		public Int64	m_DaylightDay;
		public Int64	m_DaylightHour;
		public Int64	m_DaylightBias;
		public SOLRALIXTimeZoneInfo()
		{
		}

		/// <summary>
		/// Daylight fields come from when this year's daylight saving starts, and standard fields
		/// from when it ends. Biases are minutes with the sign opposite to the UTC offset.
		/// </summary>
		public void GetTimeZoneInfo()
		{
			System.TimeZoneInfo.ClearCachedData();
			
			String formatString = "{0,-30}{1}";
			String formatSpec = "{0,-30}{1:yyyy-MM-dd HH:mm}";

			// Get standard time and daylight saving time names (and their abbreviations).
			TimeZone zone = TimeZone.CurrentTimeZone;

			// Use current time to determine whether currently in daylight saving time.
			DateTime currentDate = System.DateTime.Now;
			int year = currentDate.Year;
			
			Console.WriteLine(formatString, "Standard time name:", zone.StandardName);
			Console.WriteLine(formatString, "Daylight saving time name:", zone.DaylightName);
			Console.WriteLine("\n" + formatSpec, "Current date and time:", currentDate);
			Console.WriteLine(formatString, "Daylight saving time?", zone.IsDaylightSavingTime(currentDate));
			
			DateTime utcDate = zone.ToUniversalTime(currentDate);
			TimeSpan utcOffset = zone.GetUtcOffset(currentDate);
			Console.WriteLine(formatSpec, "Coordinated Universal Time:", utcDate);
			Console.WriteLine(formatString, "UTC offset:", utcOffset);

			// To get a range of dates of daylight saving time, use the GetDaylightChanges method.
			DaylightTime time = zone.GetDaylightChanges(year);
			Console.WriteLine("\nDaylight saving time for year {0}:", year);
			Console.WriteLine("{0:yyyy-MM-dd HH:mm} to {1:yyyy-MM-dd HH:mm}" + "delta: {2}", time.Start, time.End, time.Delta);
			
			// Only whole hours count: UTC+9 gives -540, UTC-5 gives 300, and +05:30 gives -300.
			m_Bias = (utcOffset.Hours*-60);
			
			m_DaylightMonth = time.Start.Month;
			// Casting DayOfWeek gives 0 for Sunday through 6 for Saturday.
			m_DaylightDayOfweek = (Int64)time.Start.DayOfWeek;
			m_DaylightDay = time.Start.Day;
			m_DaylightHour = time.Start.Hour;
			// A one-hour daylight delta gives -60. Standard time adds no bias, so m_StandardBias
			// is 0.
			m_DaylightBias = (time.Delta.Hours*-60);
			
			m_StandardMonth= time.End.Month;
			m_StandardDayOfweek= (Int64)time.End.DayOfWeek;
			m_StandardDay= time.End.Day;
			m_StandardHour= time.End.Hour;
			m_StandardBias= 0;
			
			Int64 biasSeconds = m_Bias * 60;
			
			m_Bias = biasSeconds/60;
		}
	}
}
