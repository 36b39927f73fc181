using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CommonCustomControlLib.CustomControls.CustomTimeLine
{
    /// <summary>
    /// The timeline graph: a time scale (zoom steps 0..7, from 24 hours to 1 minute across the
    /// width) with the recorded spans painted in the event colours. The record data arrives from
    /// the caller in CommonLib's time type; that setter is not part of this library yet.
    /// </summary>
    public class TimeLineGraph : Control
    {
        private static readonly int[] ScaleMinutes = { 1440, 720, 360, 180, 60, 30, 10, 1 };
        private int _ScaleMode;
        private readonly List<KeyValuePair<DateTime, DateTime>> m_lstRecSpans = new List<KeyValuePair<DateTime, DateTime>>();

        public TimeLineGraph()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.FromArgb(60, 60, 60);
        }

        public bool bDrawEventLocation;
        public bool bDrawingRepeatSection;
        public bool m_bMousePressedOnGraph;
        /// <summary>Seconds played before and after an event in repeat play.</summary>
        public int PRE_TIME;
        public int POST_TIME;
        public Color m_AlarmColor = Color.Red;
        public Color m_MotionColor = Color.Orange;
        public Color m_LossColor = Color.Gray;
        public Color m_IVColor = Color.Purple;
        public Color m_AudioColor = Color.Green;
        private Color _RecColor = Color.FromArgb(0, 110, 224);
        private bool _ScreenAssigned = true;

        /// <summary>The event's time (the instant viewer marks it).</summary>
        public CommonLib.SYSTEM_TIME m_EventTime;
        private DateTime m_tCurTime;

        /// <summary>The recorded spans of a camera from a time search (SearchTime's records).</summary>
        public void SetRecData(List<CommonLib.Control.SearchTime.Record> lstRecData, Guid nCamUID)
        {
            m_lstRecSpans.Clear();
            if (lstRecData != null)
                foreach (CommonLib.Control.SearchTime.Record rec in lstRecData)
                    m_lstRecSpans.Add(new KeyValuePair<DateTime, DateTime>(rec.m_tStart.ToDateTime(), rec.m_tEnd.ToDateTime()));
            Invalidate();
        }

        /// <summary>The play position.</summary>
        public void SetCurTime(CommonLib.SYSTEM_TIME tCurTime)
        {
            m_tCurTime = tCurTime.ToDateTime();
            Invalidate();
        }

        /// <summary>The time itself when it is recorded; else the end of the last recorded span before it.</summary>
        public CommonLib.SYSTEM_TIME GetAvaliableEndRepeatTime(CommonLib.SYSTEM_TIME tEnd)
        {
            DateTime t = tEnd.ToDateTime();
            DateTime? best = null;
            foreach (var span in m_lstRecSpans)
            {
                if (span.Key <= t && t <= span.Value) return tEnd;
                if (span.Value < t && (best == null || span.Value > best.Value)) best = span.Value;
            }
            return best == null ? tEnd : new CommonLib.SYSTEM_TIME(best.Value);
        }

        /// <summary>The time itself when it is recorded; else the start of the next recorded span, else the end of the last.</summary>
        public CommonLib.SYSTEM_TIME GetTimeNearRecord(CommonLib.SYSTEM_TIME time)
        {
            DateTime t = time.ToDateTime();
            DateTime? next = null, last = null;
            foreach (var span in m_lstRecSpans)
            {
                if (span.Key <= t && t <= span.Value) return time;
                if (span.Key > t && (next == null || span.Key < next.Value)) next = span.Key;
                if (span.Value < t && (last == null || span.Value > last.Value)) last = span.Value;
            }
            if (next != null) return new CommonLib.SYSTEM_TIME(next.Value);
            return last == null ? time : new CommonLib.SYSTEM_TIME(last.Value);
        }

        public bool IsExistRecData() { return m_lstRecSpans.Count > 0; }
        public void ClearRecData() { m_lstRecSpans.Clear(); }
        public void ReDrawControl() { Invalidate(); }
        public int GetTimeScaleMode() { return _ScaleMode; }

        /// <summary>Zoom step 0 (24 h across) to 7 (1 min across); other values are clamped.</summary>
        public void SetTimeScaleMode(int mode)
        {
            _ScaleMode = Math.Max(0, Math.Min(ScaleMinutes.Length - 1, mode));
            Invalidate();
        }

        /// <summary>Whether a screen shows this timeline's camera; unassigned spans are painted grey.</summary>
        public void SetScreenAssignFlag(bool assigned) { _ScreenAssigned = assigned; Invalidate(); }

        /// <summary>Takes the motion colour as the colour of recorded spans.</summary>
        public void SetTimeLineEventColor() { _RecColor = m_MotionColor; Invalidate(); }

        protected override void OnMouseDown(MouseEventArgs e) { m_bMousePressedOnGraph = true; base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { m_bMousePressedOnGraph = false; base.OnMouseUp(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int minutes = ScaleMinutes[_ScaleMode];
            DateTime start = DateTime.Today;
            double pxPerMin = Width / (double)minutes;
            using (SolidBrush rec = new SolidBrush(_ScreenAssigned ? _RecColor : Color.DarkGray))
                foreach (var span in m_lstRecSpans)
                {
                    float x1 = (float)((span.Key - start).TotalMinutes * pxPerMin), x2 = (float)((span.Value - start).TotalMinutes * pxPerMin);
                    if (x2 > 0 && x1 < Width) g.FillRectangle(rec, Math.Max(0, x1), Height / 2f, Math.Min(Width, x2) - Math.Max(0, x1), Height / 2f);
                }
            int ticks = 12;
            using (Pen p = new Pen(ForeColor))
                for (int i = 0; i <= ticks; i++)
                {
                    int x = (int)(i * Width / (double)ticks);
                    g.DrawLine(p, x, 0, x, Height / 4);
                }
        }
    }

    /// <summary>The timeline with its refresh, zoom and scroll buttons.</summary>
    public class CustomTimeLineEx : UserControl
    {
        public TimeLineGraph TimeLineCtrl;
        public CustomButtonEx m_btnTimLineRefresh;
        public CustomButtonEx m_btnTimelineZoomIn;
        public CustomButtonEx m_btnTimelineZoomOut;
        private bool _ButtonsDown;

        public CustomTimeLineEx()
        {
            TimeLineCtrl = new TimeLineGraph();
            m_btnTimLineRefresh = new CustomButtonEx { Text = "R", Size = new Size(20, 20) };
            m_btnTimelineZoomIn = new CustomButtonEx { Text = "+", Size = new Size(20, 20) };
            m_btnTimelineZoomOut = new CustomButtonEx { Text = "-", Size = new Size(20, 20) };
            Controls.AddRange(new Control[] { TimeLineCtrl, m_btnTimLineRefresh, m_btnTimelineZoomIn, m_btnTimelineZoomOut });
            ResetUILocation();
        }

        /// <summary>Greys the graph while the timeline is disabled.</summary>
        public void ChangeColor(bool bEnabled)
        {
            TimeLineCtrl.BackColor = bEnabled ? Color.FromArgb(60, 60, 60) : Color.FromArgb(120, 120, 120);
            TimeLineCtrl.ForeColor = bEnabled ? Color.White : Color.LightGray;
        }

        /// <summary>Moves the button column to the top (coarse zoom) or bottom (fine zoom) of the strip.</summary>
        public void btnLocationUp() { _ButtonsDown = false; ResetUILocation(); }
        public void btnLocationDown() { _ButtonsDown = true; ResetUILocation(); }

        /// <summary>Puts the graph on the left and the three buttons in a column on the right.</summary>
        public void ResetUILocation()
        {
            int bw = 22;
            TimeLineCtrl.SetBounds(0, 0, Math.Max(0, Width - bw), Height);
            int y = _ButtonsDown ? Math.Max(0, Height - 3 * bw) : 0;
            m_btnTimLineRefresh.Location = new Point(Width - bw, y);
            m_btnTimelineZoomIn.Location = new Point(Width - bw, y + bw);
            m_btnTimelineZoomOut.Location = new Point(Width - bw, y + 2 * bw);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (TimeLineCtrl != null) ResetUILocation();
        }
    }
}

namespace CommonCustomControlLib
{
    public static class TimeLineCommonFuction
    {
        /// <summary>
        /// When daylight saving ends in the given year (this machine's time zone; the recorder is
        /// taken to share it); an empty time where the zone keeps no daylight saving.
        /// </summary>
        public static CommonLib.SYSTEM_TIME GetDaylightSavingEndTime(System.Guid nRecorderUID, int nYear)
        {
            foreach (System.TimeZoneInfo.AdjustmentRule rule in System.TimeZoneInfo.Local.GetAdjustmentRules())
            {
                if (rule.DateStart.Year > nYear || rule.DateEnd.Year < nYear || rule.DaylightDelta == System.TimeSpan.Zero)
                    continue;
                System.TimeZoneInfo.TransitionTime tr = rule.DaylightTransitionEnd;
                System.DateTime day;
                if (tr.IsFixedDateRule)
                    day = new System.DateTime(nYear, tr.Month, tr.Day);
                else
                {
                    System.DateTime first = new System.DateTime(nYear, tr.Month, 1);
                    int offset = ((int)tr.DayOfWeek - (int)first.DayOfWeek + 7) % 7;
                    day = first.AddDays(offset + (tr.Week - 1) * 7);
                    if (day.Month != tr.Month) day = day.AddDays(-7);
                }
                return new CommonLib.SYSTEM_TIME(day + tr.TimeOfDay.TimeOfDay);
            }
            return new CommonLib.SYSTEM_TIME();
        }
    }
}
