using CommonLib;
using Xunit;

namespace Tests.CommonLib
{
    public class SystemTimeTests
    {
        [Fact]
        public void LocalTimeTBecomesTheSameWallClockAndBack()
        {
            // 2020-02-29 13:45:10: a leap day, so the month table's leap row is taken.
            SYSTEM_TIME st = CommUtil.ConvertLocalTimeTToSystemTime(1582983910u);

            Assert.Equal(new SYSTEM_TIME(2020, 2, 29, 13, 45, 10, 0), st);
            Assert.Equal(1582983910u, CommUtil.ConvertSystemTimeToLocalTimeT(st));
        }

        [Fact]
        public void LastSecondOfTheYearStaysInDecember()
        {
            SYSTEM_TIME st = CommUtil.ConvertLocalTimeTToSystemTime(1704067199u);

            Assert.Equal(new SYSTEM_TIME(2023, 12, 31, 23, 59, 59, 0), st);
        }

        [Fact]
        public void SummerTimeAddsAnHourAndTheFlagTakesItBack()
        {
            SYSTEM_TIME st = CommUtil.ConvertLocalTimeTToSystemTime(1582983910u, true);

            Assert.Equal(14, st.wHour);
            Assert.Equal(1, st.bDST);
            // ConvertSystemTimeToTimeT removes the hour again for a DST time, then the zone offset.
            Assert.Equal(1582983910u, CommUtil.ConvertSystemTimeToTimeT(st, 0));
            Assert.Equal(1582983910u - 3600u, CommUtil.ConvertSystemTimeToTimeT(st, 3600));
        }

        [Fact]
        public void TimesOnTheFirstDayOf1970AreClampedToZero()
        {
            Assert.Equal(0u, CommUtil.ConvertSystemTimeToLocalTimeT(new SYSTEM_TIME(1970, 1, 1, 12, 0, 0, 0)));
        }

        [Fact]
        public void RecordingTimeReadsAsDateTimeAndMovesBySeconds()
        {
            SYSTEM_TIME st = new SYSTEM_TIME(2021, 1, 31, 23, 59, 30, 1);

            SYSTEM_TIME later = st.AddSeconds(45);

            Assert.Equal(new System.DateTime(2021, 2, 1, 0, 0, 15), later.ToDateTime());
            Assert.Equal(1, later.bDST);
            Assert.Equal(45, later.Ticks - st.Ticks);
            Assert.Equal(System.DateTime.MinValue, new SYSTEM_TIME().ToDateTime());
        }
    }
}
