/*
 * CalendarCtrl marks which days of a month have recordings. Request_SearchCalendar builds a
 * whole-month search from the panel's year and month combos and sends it through the panel.
 * SearchCalendarResult merges the per-day flags from every returned SearchTime, collects camera
 * UIDs for each flagged day, and recolors the panel's 42 date labels, attaching a click handler
 * only to days with data. SetCalendarPanelInstance must be called before either method, since both
 * dereference m_calendarPanel. OnResponse matches each listed REQ_TYPE but every case just breaks,
 * so it always returns 0.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using CommonLib;
using System.Threading;
using LogLib;

namespace XScreenCtrl
{
	public class CalendarCtrl : Control
	{
		/// <summary>
		/// 31 covers the longest month; arrays indexed by this size use day minus one, so day 31 is
		/// index 30.
		/// </summary>
		private const int MONTH_DAYS = 31;

		private CalendarPanel m_calendarPanel;

		/// <summary>
		/// One list per day of the month, filled in SearchCalendarResult with camera UUIDs for days
		/// whose merged flag is 1.
		/// </summary>
		private ArrayList[] m_DeviceInfoRecDay = null;
		private enum CATEGORY_TYPE
		{
			CONTINUE = 0x00,
			MANUAL,
			ALARM,
			MOTION,
			LOSS,
			IV,
			PASS,
			ENTER,
			EXIT,
			APPER,
			DISAPPER,
			UNKNOWN
		};

		/// <summary>
		/// 생성자
		/// </summary>
		public CalendarCtrl()
		{
			// Every slot gets a list here so SearchCalendarResult can call Clear on each without
			// null checks.
			m_DeviceInfoRecDay = new ArrayList[MONTH_DAYS];
			for (int i = 0; i < MONTH_DAYS; i++)
			{
				m_DeviceInfoRecDay[i] = new ArrayList();
			}
		}
		public void SetCalendarPanelInstance(CalendarPanel calendarPanel)
		{
			m_calendarPanel = calendarPanel;
		}

		/// <summary>
		/// Response 의 REQ_TYPE에 따른 Response 처리
		/// </summary>
		/// <param name="ResObj">Response에 대한 RequestObj</param>
		/// <returns>0:성공, 그외: 실패</returns>
		public int OnResponse(RequestObj ResObj)
		{
			switch (ResObj.m_nCommand)
			{
				case REQ_TYPE.REQ_GET_SYSTEM_TIME:				// 서버에 현재 시간요청에 대한 Response
					break;
				case REQ_TYPE.REQ_SEARCH_CALENDAR:
					break;
				case REQ_TYPE.REQ_CAL_DATE:
					break;
				case REQ_TYPE.REQ_CAL_TODAY:
					break;
				case REQ_TYPE.REQ_SET_DATE:
					break;
				case REQ_TYPE.REQ_SEARCH_CALENDAR_BY_CAM:
					break;
				case REQ_TYPE.REQ_SEARCH_CALENDAR_BY_VMS:
					break;
				case REQ_TYPE.REQ_CLOSE_CALENDAR:
					break;
				case REQ_TYPE.REQ_CLOSE_TIME_LINE:
					break;
				case REQ_TYPE.REQ_SET_NEW_TIME:
					break;
				case REQ_TYPE.REQ_SEARCH_TIME_LINE:
					break;
				case REQ_TYPE.REQ_PLAY_TIME_LINE:
					break;
				case REQ_TYPE.REQ_SEARCH_EVENT:
					break;
				case REQ_TYPE.REQ_SEARCH_EVENT_BY_CAM:
					break;
				case REQ_TYPE.REQ_SEARCH_EVENT_BY_VMS:
					break;
				case REQ_TYPE.REQ_SEARCH_EVENT_ONLY_ONE_CAM:
					break;
				case REQ_TYPE.REQ_SEARCH_EVENT_NONE:
					break;
				case REQ_TYPE.REQ_SEARCH_EVENT_STATUS:
					break;
				case REQ_TYPE.REQ_SEARCH_EVENT_BY_RULE:
					break;
				case REQ_TYPE.REQ_PLAY_SMARTSEARCH:
					break;
				case REQ_TYPE.REQ_SCOPE_JUMP:
					break;
				case REQ_TYPE.REQ_SEARCH_CALENDAR_INFO_REC:
					break;
				case REQ_TYPE.REQ_PLAY_CALENDAR_INFO_REC:
					break;
				case REQ_TYPE.REQ_INDI_CALENDAR:
					break;
			}

			return 0;
		}

		//해당하는 월에 데이터가 있는지 검색
		public void Request_SearchCalendar(System.Guid Device_UID, List<System.Guid> CamUIDList)
		{
			RequestObj req_obj = new RequestObj();
			CommonLib.Control.SearchTime search = new CommonLib.Control.SearchTime();
			// The range runs from day 1 at 00:00:00 to the panel's endDay at 23:59:59; with endDay
			// 30 in April that is April 1 00:00:00 to April 30 23:59:59. int.Parse throws if a
			// combo's text is not numeric.
			SYSTEM_TIME startTime = new SYSTEM_TIME(int.Parse(m_calendarPanel.combo_Year1.GetSelectedItemText()),
													int.Parse(m_calendarPanel.combo_Month1.GetSelectedItemText()),
													1, 0, 0, 0, 0);
			SYSTEM_TIME endTime = new SYSTEM_TIME(int.Parse(m_calendarPanel.combo_Year1.GetSelectedItemText()),
													int.Parse(m_calendarPanel.combo_Month1.GetSelectedItemText()),
													m_calendarPanel.endDay, 23, 59, 59, 0);
			search.m_tStart = startTime;
			search.m_tEnd = endTime;
            search.Uuid = Device_UID; //VMSUID
			search.m_lstCamUuid = CamUIDList;
			req_obj.m_lstData.Add(search);
			req_obj.m_nCommand = REQ_TYPE.REQ_SEARCH_CALENDAR_BY_CAM;
			m_calendarPanel.Request(req_obj);
		}

		public void Request_SearchCalendar(int SelectedYear, int SelectedMonth)
		{
			DateTime startTime = new DateTime(SelectedYear, SelectedMonth, 1, 0, 0, 0, System.DateTimeKind.Local);
			// The DateTime constructor throws ArgumentOutOfRangeException if endDay exceeds the
			// days in that month.
			DateTime endTime = new DateTime(SelectedYear, SelectedMonth, m_calendarPanel.endDay, 23, 59, 59, System.DateTimeKind.Local);
		}

		/// <summary>
		/// 캘린더 컨트롤에 검색 결과를 보여준다.
		/// </summary>
		/// <param name="CalendarList">SearchTime 리스트</param>
		public void SearchCalendarResult(ArrayList CalendarList)
		{
			byte[] aCalendar = new byte[MONTH_DAYS];
			for (int i = 0; i < MONTH_DAYS; i++)
			{
				m_DeviceInfoRecDay[i].Clear();
			}

			for (int i = 0; i < aCalendar.Length; i++)
			{
				aCalendar[i] = 0;
			}

			for (int i = 0; i < CalendarList.Count; i++)
			{
				CommonLib.Control.SearchTime ST = (CommonLib.Control.SearchTime)CalendarList[i];
				for (int j = 0; j < ST.m_aCalendar.Length; j++)
				{
					// Flags are merged with bitwise OR, so a day is set if any result marks it:
					// results with 0 and 1 for a day leave it 1. ST.m_aCalendar longer than 31
					// would overrun aCalendar.
					aCalendar[j] = (byte)(aCalendar[j] | ST.m_aCalendar[j]);

                    // This tests the merged value, so once an earlier result has set a day, a
                    // later result's cameras are added for that day even if its own flag there is
                    // 0.
                    if (aCalendar[j] == 0x01)
                    {
                        for(int k=0; k < ST.m_lstCamUuid.Count; k++)
						    m_DeviceInfoRecDay[j].Add(ST.m_lstCamUuid[k]);
					}
				}
			}

            // 42 is a six-week by seven-day grid, so DatelabelList must hold at least 42 labels.
            for (int i = 0; i < 42; i++)
            {
                Label label_date = (Label)(m_calendarPanel.DatelabelList[i]);
                // Removing before the conditional re-add keeps repeated searches from stacking
                // handlers; removing one that is not attached does nothing.
                label_date.MouseClick -= new MouseEventHandler(label_date_MouseClick);

                // Blank labels are grid cells outside the month and are left unchanged.
                if (label_date.Text != "")
                {
                    int day = int.Parse(label_date.Text.ToString());

                    if (aCalendar[day - 1] == 1)
                    {
                        label_date.BackColor = Color.CadetBlue;
                        label_date.MouseClick += new MouseEventHandler(label_date_MouseClick);
                    }
                    else
                    {
                        label_date.BackColor = Color.FromArgb(45, 45, 45);    // dark gray
                    }
                }
            }
            m_calendarPanel.SetTodayLabel();
        }

        //날짜선택
		//이벤트 정보가 있으면 해당 날짜 클릭할수 잇다 없으면 Return
		//아니면 선택된 날짜 정보 출력
		void label_date_MouseClick(object sender, MouseEventArgs e)
		{
			Label _label = (Label)sender;

			// Only labels whose background is exactly Transparent are rejected here.
			if (_label.BackColor == Color.Transparent)
				return;

			//시간 만들기
			//콤보 상자에서 선택된 연, 월과 label의 text를 이용하여  날짜 형식 만들기
			string datestr_input = string.Format("{0}-{1}-{2}",
				m_calendarPanel.combo_Year1.GetSelectedItemText(),
				m_calendarPanel.combo_Month1.GetSelectedItemText(),
				_label.Text.ToString());

			// The string looks like 2023-4-15; DateTime.Parse uses the current culture and throws
			// FormatException if the pieces do not form a valid date.
			DateTime dateInput = DateTime.Parse(datestr_input);
            LogLib.LogManager.OutputDebugString(Category.PanoramaViews, this, "Request Time Line Info -Record", SUB_LOG_TYPE.LOG_LEVEL_2);
            // This runs on the UI thread inside a mouse handler, so the form stays unresponsive
            // for 100 ms.
            Thread.Sleep(100);
		}
	}
}
