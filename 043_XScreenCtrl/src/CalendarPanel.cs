/*
 * Month calendar control: a year combo (1970–2030), a month combo and a 6×7 grid of 42 day labels
 * laid out under the weekday header labels. A change of year or month clears the grid and uses
 * Calc_WeekDay to find the column of day 1. It then refills the labels, re-marks the date stored
 * through SetSelectedDate, and calls ResShowCalendar and m_calendarCtrl.Request_SearchCalendar.
 * Clicking a filled day raises CalendarEvent with a "yyyy-MM-dd" string, stores the date in
 * m_timeSelectedTime and disposes the panel. SetNoticeExistsLabel and SetNewNoticeLabel take
 * announcement dates in "yyyyMMdd" form and shade the matching cells. They, and SetTodayLabel,
 * re-run themselves on the control's thread through Invoke when called from another thread.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using CommonCustomControlLib;
using CommonLib;
using System.Collections.Generic;
using CommonLib.Control;
using System.Globalization;
using IManager = CommonLib.IManager;

namespace XScreenCtrl
{
	/// <summary>
	/// CalendarPanel에 대한 요약 설명입니다.
	/// </summary>
	public class CalendarPanel : UserControl
	{
        /// <summary>
        /// Callback shape used to report the year and month now displayed.
        /// </summary>
        public delegate void DelResShowCalendar(int iYear, int iMonth);
        /// <summary>
        /// Invoked through SetShowCalendar after every year or month combo change; left unset,
        /// nothing is reported.
        /// </summary>
        public DelResShowCalendar ResShowCalendar = null;
		/// <summary>
		/// Raised by label_date_MouseClick; the sender argument carries the clicked date as a
		/// "yyyy-MM-dd" string, not the label.
		/// </summary>
		public event EventHandler CalendarEvent; // 넘겨줄 Day 	
  
        /// <summary>
        /// Target of Request_SearchCalendar after a month change; assigned last in the constructor.
        /// </summary>
        public CalendarCtrl m_calendarCtrl;
		/// <summary>
		/// The 42 day cells in grid order: index = row * 7 + column, with column 0 under SUN.
		/// Example: index 9 is row 1, column 2 (TUE).
		/// </summary>
		public System.Collections.ArrayList DatelabelList = new ArrayList();

		/// <summary>
		/// Last day of the displayed month (28–31), recomputed by Init_DateLael before each fill.
		/// </summary>
		public int endDay = 31;
        private Color SelectBakColor	 = Color.FromArgb(188, 0, 141, 250);
        private Color DayLabelBakColor	 = Color.White;        
        /// <summary>
        /// Background for cells whose date appears in SetNoticeExistsLabel's response.
        /// </summary>
        private Color NoticeBakColor = Color.FromArgb(255, 178, 178, 178);
        /// <summary>
        /// Background for cells whose date appears in the list given to SetNewNoticeLabel.
        /// </summary>
        private Color NewNoticeBackColor = Color.FromArgb(255, 48, 149, 244);

        /// <summary>
        /// Starts as the construction time and is replaced by the date of the last clicked cell.
        /// </summary>
        public DateTime m_timeSelectedTime = DateTime.Now;

        /// <summary>
        /// UnitObjectList and UnitUpdateList are stored by Set_ObjectLists as shared references,
        /// not copies.
        /// </summary>
        public System.Collections.ArrayList UnitObjectList;
        public System.Collections.ArrayList UnitUpdateList;
        /// <summary>
        /// Stored by SetCustomTreeView.
        /// </summary>
        public CustomScrollTree CustomDeviceTreeview;
        /// <summary>
        /// Set by Delegate_Request and called by Request; while null, Request does nothing.
        /// </summary>
        private IManager.DeleRequest Del_Request;

        #region 생성자, 소멸자 Region
        /// <summary>
        /// 생성자.
        /// </summary>
        public CalendarPanel(CalendarCtrl calendarCtrl)
		{			
            // Designer controls must exist before the combos are filled and the grid is built
            // against the header label positions.
            InitializeComponent();
            // These positions override the combo locations set in InitializeComponent.
            this.combo_Year1.Location = new Point(54, 7);
            this.combo_Month1.Location = new Point(154, 7);

            // Fills the combos and builds the 42 cells; at this point both combos are on their
            // first item (January 1970).
            Init_Calendar();

            // Handlers are attached after Init_Calendar, so filling the combos there does not
            // reach them.
            combo_Year1.SelectionChanged += new EventHandler(combo_Year1_SelectedIndexChanged);
            combo_Month1.SelectionChanged += new EventHandler(combo_Month1_SelectedIndexChanged);

            Image imgBG_L = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.popup_inputbox_left.png"));
            Image imgBG_m = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.popup_inputbox_center.png"));
            Image imgDown_b = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.popup_input_dropdown_btn.png"));
            combo_Year1.BackgroundImageSet = new Image[] { imgBG_L, imgBG_m };
            this.combo_Year1.DropDownAreaImageSet = new Image[] { null, imgDown_b };

            this.combo_Month1.BackgroundImageSet = new Image[] { imgBG_L, imgBG_m };
            this.combo_Month1.DropDownAreaImageSet = new Image[] { null, imgDown_b };
            // The arrow buttons get new positions here, replacing the designer values.
            this.PrevMonthBtn.Location = new Point(10, 96);
            this.NextMonthBtn.Location = new Point(233, 70);

            this.PaneCalendar.Location = new Point(23, 16 + 11);

            temp_infoList = new List<AnnouncementInfo>(); 

            // Moves the combos to the current year and month. m_calendarCtrl is still null here,
            // so the handlers' null checks skip the server request.
            Init_CalendarNowDay();            
			this.m_calendarCtrl = calendarCtrl;
        }
        #endregion

        #region CalendarCtrl_Resize Region
        /// <summary>
        /// Empty handler wired to Resize in InitializeComponent.
        /// </summary>
        private void CalendarCtrl_Resize(object sender, System.EventArgs e)
		{	
		}
		#endregion

		#region Init_CalendarAndLabel Region
		/// <summary>
		/// 텍스트 박스 Max값 설정 및 42개의 label들을 label_SUN, label_MON, label_TUE, label_WED, label_THU, label_FRI, label_SAT
		/// 아래 우치로 42개 생성
		/// </summary>
		public void Init_Calendar()
		{
            int i;
            // Only years 1970–2030 are selectable; every lookup that finds no match falls back to
            // the first item or leaves the selection unchanged.
            for (i = 1970; i <= 2030; i++)
            {
                combo_Year1.Add(i.ToString());
            }
            combo_Year1.SelectedIndex = 0;

            for (i = 1; i <= 12; i++)
            {
                combo_Month1.Add(i.ToString());
            }
            combo_Month1.SelectedIndex = 0;

			// All 42 labels are created first so the layout loop can index them.
			for(i = 0; i < 42; i++)
			{
                System.Windows.Forms.Label lb = new Label();
				DatelabelList.Add(lb);
			}

			for(i = 0; i < 42; i++)
			{
                System.Windows.Forms.Label lb = (Label)DatelabelList[i];
                Panel pane = new Panel();
                lb.Size = new Size(32, 21);
                // Column i % 7 picks the header label whose X the cell shares; row i / 7 stacks
                // cells below that header by one label height.
                switch (i % 7)
				{
					case 0:								
						lb.AutoSize = true;
						lb.Location = new Point(label_SUN.Bounds.X, label_SUN.Bounds.Bottom + lb.Height*(i/7));
						lb.Name     = "label_" + i.ToString();
						lb.Text     = null;
						lb.ForeColor = Color.Red;
						break;
					case 1:
                        lb.AutoSize = true;
                        lb.Location = new Point(label_MON.Bounds.X, label_MON.Bounds.Bottom + lb.Height * (i / 7));
						lb.Name     = "label_" + i.ToString();
						lb.Text     = null;
						lb.ForeColor = Color.Black;
						break;
					case 2:
                        lb.AutoSize = true;
                        lb.Location = new Point(label_TUE.Bounds.X, label_TUE.Bounds.Bottom + lb.Height * (i / 7));
						lb.Name     = "label_" + i.ToString();
						lb.Text     = null;
						lb.ForeColor = Color.Black;
						break;
					case 3:
                        lb.AutoSize = true;
                        lb.Location = new Point(label_WED.Bounds.X, label_WED.Bounds.Bottom + lb.Height * (i / 7));
						lb.Name     = "label_" + i.ToString();
						lb.Text     = null;
						lb.ForeColor = Color.Black;
						break;
					case 4:
                        lb.AutoSize = true;
                        lb.Location = new Point(label_THU.Bounds.X, label_THU.Bounds.Bottom + lb.Height * (i / 7));
						lb.Name     = "label_" + i.ToString();
						lb.Text     = null;
						lb.ForeColor = Color.Black;
						break;
					case 5:
                        lb.AutoSize = true;
                        lb.Location = new Point(label_FRI.Bounds.X, label_FRI.Bounds.Bottom + lb.Height * (i / 7));
						lb.Name     = "label_" + i.ToString();
						lb.Text     = null;
						lb.ForeColor = Color.Black;
						break;
					case 6:
                        lb.AutoSize = true;
                        lb.Location = new Point(label_SAT.Bounds.X, label_SAT.Bounds.Bottom + lb.Height * (i / 7));
						lb.Name     = "label_" + i.ToString();
						lb.Text     = null;
						lb.ForeColor = Color.Black;
						break;
				}
                // With AutoSize off, the label keeps the size computed above, and its text is
                // centered.
                lb.AutoSize = false;
                lb.TextAlign = ContentAlignment.MiddleCenter;

                // A gray panel one pixel larger sits at the original spot; shifting the label by 1
                // and shrinking it by 1 leaves a one-pixel gray border on the top and left.
                pane.Location = new Point(lb.Location.X, lb.Location.Y);
                pane.Size = new Size(lb.Width + 1, lb.Height + 1);
                pane.BackColor = Color.FromArgb(130, 130, 130);

                lb.BackColor = Color.White;
                lb.Location = new Point(lb.Location.X + 1, lb.Location.Y + 1);
                lb.Size = new Size(lb.Width - 1, lb.Height - 1);
                // The label is added before its backing panel, so it sits in front of the panel in
                // the collection's z-order.
                lb.BringToFront();
                PaneCalendar.Controls.Add(lb);
                PaneCalendar.Controls.Add(pane);
			}
            // First fill uses the initial January 1970 selection: Calc_WeekDay(1970, 1, 1) gives
            // 4, so day 1 goes in column 4 (THU).
            Init_DateLael(Calc_WeekDay(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()), 1), int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));
		}

		/// <summary>
		/// 42개의 label들을 선택한 년월에 따라 날자 초기화
		/// </summary>
		/// <param name="Weekday"></param>
		/// <param name="year"></param>
		/// <param name="month"></param>
		private void Init_DateLael(int Weekday,int year,int month)
		{
		    // Weekday is the column of day 1 (0 = Sunday) as returned by Calc_WeekDay.
		    int datenum = 1;

			switch(month)
			{
				case 1:
				case 3:
				case 5:
				case 7:
				case 8:
				case 10:
				case 12:
					endDay = 31;
					break;
				case 2:
					// Gregorian leap rule: divisible by 4, and not by 100 unless also by 400. 2024
					// gives 29 and 2023 gives 28; 2000 gives 29.
					if(year%4==0)
					{							
						if((year%100 != 0)||(year%400 == 0))
						{
							endDay = 29;
							break;
						}
					}
					endDay = 28;
					break;
				case 4:
				case 6:
				case 9:
				case 11:
					endDay = 30;
					break;
			}

            // Every cell is emptied and its click handler detached first. Cells outside the month
            // therefore stay blank and unclickable, and a refill never attaches the handler twice.
            for (int i = 0; i < 42; i++)
            {
                System.Windows.Forms.Label lb = (Label)DatelabelList[i];
                lb.Text = "";
                lb.MouseClick -= new System.Windows.Forms.MouseEventHandler(label_date_MouseClick);
                DatelabelList[i] = lb;
            }

			//labek 42개 초기화 시키기		
			for(int i = Weekday; i < 42; i++)
			{
                System.Windows.Forms.Label lb = (Label)DatelabelList[i];
				lb.Text = datenum.ToString();
				lb.MouseClick += new System.Windows.Forms.MouseEventHandler(label_date_MouseClick);
				DatelabelList[i] = lb;                

				datenum++;
				if(datenum>endDay)
					return;
			}		
		}
		#endregion

		#region CalendarNowDay Region		
		/// <summary>
		/// 오늘 날자로 달력의 날자 및 년월 초기화
		/// </summary>
		private void Init_CalendarNowDay()
		{
			// Only year and month are used; the day itself is not marked here.
			DateTime today = System.DateTime.Today;
			int year       = today.Year;
			int month      = today.Month;

			// If the current year is outside 1970–2030, no item matches and the year selection
			// stays as it was.
			for(int i = 0; i < combo_Year1.Count; i++)
			{
                if (combo_Year1.GetItemText(i) == year.ToString())
				{
					combo_Year1.SelectedIndex = i;
				}
			}
			
			for(int i = 0; i < combo_Month1.Count; i++)
			{
                if (combo_Month1.GetItemText(i) == month.ToString())
				{
					combo_Month1.SelectedIndex = i;
				}
			}
            // Re-marks the stored selected date in the month now shown.
            SetTodayLabel();
		}
		#endregion

        /// <summary>
        /// Date that SetTodayLabel and both notice methods mark in bold. It defaults to 0001-01-01,
        /// which matches no cell, until SetSelectedDate is called.
        /// </summary>
        private DateTime _m_selDate = new DateTime();
        /// <summary>
        /// Stores the date only; the grid changes on the next SetTodayLabel or notice call.
        /// </summary>
        public void SetSelectedDate(DateTime selDate)
        {
            _m_selDate = selDate;
        }

        /// <summary>
        /// Moves both combos to selDate's year and month; the day part is not used.
        /// </summary>
        public void SetCalendarDate(DateTime selDate)
        {
            int year = selDate.Year;
            int month = selDate.Month;

            for (int i = 0; i < combo_Year1.Count; i++)
            {
                if (combo_Year1.GetItemText(i) == year.ToString())
                {
                    combo_Year1.SelectedIndex = i;
                }
            }

            for (int i = 0; i < combo_Month1.Count; i++)
            {
                if (combo_Month1.GetItemText(i) == month.ToString())
                {
                    combo_Month1.SelectedIndex = i;
                }
            }
            SetTodayLabel();
        }

		#region label_date_MouseClick Region
        /// <summary>
        /// 선택한 라벨의 정보를 던져줌..
        /// </summary>
        private void label_date_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {           
            // Resets every cell's colors and fonts before the clicked one is bolded.
            Init_LabelColor();            

            System.Windows.Forms.Label lb = (Label)sender;
            lb.Font = new Font(lb.Font.FontFamily, lb.Font.Size, FontStyle.Bold);
            
            if (CalendarEvent != null)
            {
                // The year text is inserted unchanged, because the numeric "0000" format has no
                // effect on a string; month and day are converted to int and padded. Example: year
                // "2024", month "3", day "5" gives "2024-03-05".
                string DayString = string.Format("{0:0000}-{1:00}-{2:00}", combo_Year1.GetSelectedItemText(), Convert.ToInt32(combo_Month1.GetSelectedItemText()), Convert.ToInt32(lb.Text));

                CalendarEvent(DayString, e);
            }

            // Parsed from an unpadded string such as "2024-3-5" through Convert.ToDateTime, which
            // follows the current culture.
            m_timeSelectedTime = Convert.ToDateTime(string.Format("{0}-{1}-{2}", combo_Year1.GetSelectedItemText(), combo_Month1.GetSelectedItemText(), lb.Text.ToString()));

            // The panel disposes itself after a day is picked, so no other member should be used
            // after a click.
            this.Dispose();
        }
        #endregion

		#region Init_LabelColor Region
		/// <summary>
		/// 42개의 label들을 정상적으로 초기화
		/// </summary>
		private void Init_LabelColor()
		{
			// Column 0 (Sunday) gets a red foreground and the other columns black.
			for(int i = 0; i < 42; i++)
			{
                System.Windows.Forms.Label lb = (Label)DatelabelList[i];
				switch(i % 7)
				{
					case 0:								
						lb.ForeColor = Color.FromArgb(211,49,49);
						break;
					default:
						lb.ForeColor = Color.Black;
						break;
				}
				if(lb.BackColor == DayLabelBakColor)
				{
					lb.BackColor = DayLabelBakColor;
				}				
            }
            SetTodayLabel();
		}

        /// <summary>
        /// 42개의 label들의 BackColor를 다 초기화
        /// </summary>
        public void Clear_AllLabelColor()
        {
            // Also detaches every click handler; callers refill with Init_DateLael, which attaches
            // handlers again only to filled cells.
            for (int i = 0; i < 42; i++)
            {
                System.Windows.Forms.Label lb = (Label)DatelabelList[i];
                lb.BackColor = Color.White;
                lb.MouseClick -= new System.Windows.Forms.MouseEventHandler(label_date_MouseClick);
                switch (i % 7)
                {
                    case 0:
                        lb.ForeColor = Color.FromArgb(211, 49, 49);
                        break;
                    default:
                        lb.ForeColor = Color.Black;
                        break;
                }
            }
        }
		#endregion

		#region year, month change Event Region
		/// <summary>
		/// 년도 변경시 발생
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void combo_Year1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Order matters: clear colors and handlers, refill days, re-mark the selected date,
            // then notify the delegate and ask for the month's data.
            Clear_AllLabelColor();
            Init_DateLael(Calc_WeekDay(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()), 1), int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));
            SetTodayLabel();
            
            SetShowCalendar(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));

            // m_calendarCtrl is null during construction, so this check keeps early selection
            // changes from calling it.
            if (m_calendarCtrl != null)
            {
                m_calendarCtrl.Request_SearchCalendar(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));
            }
		}		
		/// <summary>
		/// 월 변경시 발생
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void combo_Month1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Same sequence as the year handler, for a month change.
            Clear_AllLabelColor();
            Init_DateLael(Calc_WeekDay(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()), 1), int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));
            SetTodayLabel();
            
            SetShowCalendar(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));

            if (m_calendarCtrl != null)
            {
                m_calendarCtrl.Request_SearchCalendar(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));
            }
		}

        /// <summary>
        /// 해당월 저장일자 요청
        /// </summary>
        private void SetShowCalendar(int iYear, int iMonth)
        {
            // Reports the newly shown year and month to whoever set ResShowCalendar.
            if (ResShowCalendar != null)
            {
                ResShowCalendar(iYear, iMonth);
            }
        }
		#endregion

		#region Calc_WeekDay Region
		/// <summary>
		/// 요일 계산
		/// </summary>
		/// <param name="sendYear">계산할 년도</param>
		/// <param name="sendMonth">계산할 월</param>
		/// <param name="sendDate">계산할 일</param>
		/// <returns></returns>
		private int Calc_WeekDay(int sendYear, int sendMonth, int sendDate)
		{
			// Returns the weekday of the given date with 0 = Sunday through 6 = Saturday, matching
			// the grid's column order.
			int date  = sendDate;
			int month = sendMonth;
			int year  = sendYear;
			int week, c, yearL;

			// January and February are counted as months 13 and 14 of the previous year, so the
			// leap day falls at the end of the counted year.
			if(month<=2) 
			{
				yearL = year-1;
				month += 12;
			}
			else   yearL = year;

			// c is the century and yearL the year within it.
			c = yearL/100;
			yearL %= 100;
			// Example 2024-01-01: yearL 2023 and month 13 give c = 20 and yearL = 23. Then 105 +
			// 28 + 36 + 0 = 169, and 169 % 7 = 1, which is Monday.
			week  = (21 * c /4 + 5 * yearL /4 + 26 * (month + 1) / 10 + date - 1) %7;

			return week;
		}
		#endregion

		#region Set_ObjectLists
		/// <summary>
		/// 유닛과 유닛 업데이트 리스트를 받아온다.
		/// </summary>
		/// <param name="Send_UnitObjectList">유닛 리스트</param>
		/// <param name="Send_UnitUpdateList">유닛 업데이트 리스트</param>
		public void Set_ObjectLists(System.Collections.ArrayList Send_UnitObjectList, System.Collections.ArrayList Send_UnitUpdateList)
		{
			// Both lists are kept as the caller's references.
			this.UnitObjectList = Send_UnitObjectList;
			this.UnitUpdateList = Send_UnitUpdateList;
		}
		#endregion


        #region Request Region
        /// <summary>
        /// 서버로 Request을 요청
        /// </summary>
        /// <param name="reqobj"></param>
        public int Request(RequestObj reqobj)
        {
            // Always returns 0. If the delegate reassigns reqobj through ref, the new object stays
            // local to this method and does not reach the caller.
            int returnValue = 0;

            if (Del_Request != null)
            {
                Del_Request(ref reqobj);
            }

            return returnValue;
        }


        /// <summary>
        /// Registers the callback that Request forwards requests to.
        /// </summary>
        public void Delegate_Request(IManager.DeleRequest send_Request)
        {
            Del_Request = send_Request;
        }


        /// <summary>
        /// CustomTreeView를 가져옴.
        /// </summary>
        public void SetCustomTreeView(CustomScrollTree deviceTreeview)
        {
            this.CustomDeviceTreeview = deviceTreeview;
        }
        #endregion
        
        #region Load_RecDay 버튼 Region
        /// <summary>
        /// Reloads the month currently selected in the combos.
        /// </summary>
        private void LoadRecDayBtn_Click(object sender, System.EventArgs e)
        {
            RequestRecDay();
        }

        private void NextMonthBtn_Click(object sender, System.EventArgs e)
        {            
            // Computes the following month, rolling December over to January of the next year.
            int month = int.Parse(combo_Month1.GetSelectedItemText());
            int year = int.Parse(combo_Year1.GetSelectedItemText());

            if (month == 12)
            {
                month = 1;
                year++;
            }
            else
            {
                month++;
            }

            int countM = this.combo_Month1.Count;
            int countY = this.combo_Year1.Count;

            int iCount = 0;

            // Example: December 2030 goes to January 2031, which is not in the year list. iCount
            // stays 0, so the year becomes 1970.
            for (int i = 0; i < countM; i++)
            {
                if (int.Parse(this.combo_Month1.GetItemText(i)) == month)
                {
                    iCount = i;
                    break;
                }
            }

            // The month is set before the year, so a selection handler fired by the month change
            // still sees the old year.
            this.combo_Month1.SelectedIndex = iCount;
            iCount = 0;
            for (int i = 0; i < countY; i++)
            {
                if (int.Parse(this.combo_Year1.GetItemText(i)) == year)
                {
                    iCount = i;
                    break;
                }
            }
            this.combo_Year1.SelectedIndex = iCount;
            // Rebuilds the grid and requests data again for the new selection.
            RequestRecDay();
        }

        private void PrevMonthBtn_Click(object sender, System.EventArgs e)
        {
            // Computes the preceding month, rolling January back to December of the previous year.
            int month = int.Parse(combo_Month1.GetSelectedItemText());
            int year = int.Parse(combo_Year1.GetSelectedItemText());

            if (month == 1)
            {
                month = 12;
                year--;
            }
            else
            {
                month--;
            }

            int countM = this.combo_Month1.Count;
            int countY = this.combo_Year1.Count;

            int iCount = 0;

            for (int i = 0; i < countM; i++)
            {
                if (int.Parse(this.combo_Month1.GetItemText(i)) == month)
                {
                    iCount = i;
                    break;
                }
            }

            this.combo_Month1.SelectedIndex = iCount;
            iCount = 0;
            // Example: January 1970 goes to December 1969, which is not listed, so index 0 keeps
            // the year at 1970.
            for (int i = 0; i < countY; i++)
            {
                if (int.Parse(this.combo_Year1.GetItemText(i)) == year)
                {
                    iCount = i;
                    break;
                }
            }
            this.combo_Year1.SelectedIndex = iCount;
            RequestRecDay();
        }

        /// <summary>
        /// Refills the grid and requests the month's data. Unlike the combo handlers, it does not
        /// first reset backgrounds or call ResShowCalendar.
        /// </summary>
        private void RequestRecDay()
        {
            //오늘 날짜 설정
            Init_DateLael(Calc_WeekDay(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()), 1), int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));
            SetTodayLabel();
            m_calendarCtrl.Request_SearchCalendar(int.Parse(combo_Year1.GetSelectedItemText()), int.Parse(combo_Month1.GetSelectedItemText()));
        }

        /// <summary>
        /// Used to re-run SetTodayLabel on the control's thread.
        /// </summary>
        private delegate void SetTodayLabelDelegate();
        /// <summary>
        /// 오늘 날짜 설정
        /// </summary>
        public void SetTodayLabel()
        {
            // Called from another thread, the method re-runs itself through Invoke and returns.
            if (this.combo_Year1.InvokeRequired)
            {
                SetTodayLabelDelegate del = new SetTodayLabelDelegate(this.SetTodayLabel);
                this.Invoke(del);
                return;
            }

            DateTime selDate = DateTime.Now;

            if ((selDate.Year == int.Parse(combo_Year1.GetSelectedItemText()))
                && (selDate.Month == int.Parse(combo_Month1.GetSelectedItemText())))
            {
                for (int i = 0; i < 42; i++)
                {
                    System.Windows.Forms.Label lb = (Label)DatelabelList[i];

                    if (lb != null)
                    {
                        if (lb.Text.Length > 0)
                        {
                            if (selDate.Day == int.Parse(lb.Text))
                            {
                                break;
                            }
                        }
                    }                    
                }
            }

            // For every cell, resets the column foreground color, then bolds the cell whose full
            // date equals _m_selDate and sets the rest to regular. Example: with _m_selDate
            // 2024-03-05 and March 2024 shown, only label "5" turns blue and bold.
            for (int i = 0; i < 42; i++)
            {
                System.Windows.Forms.Label lb = (Label)DatelabelList[i];

                if (lb != null)
                {
                    switch (i % 7)
                    {
                        case 0:
                            lb.ForeColor = Color.FromArgb(211, 49, 49);
                            break;
                        default:
                            lb.ForeColor = Color.Black;
                            break;
                    }

                    if (lb.Text.Length > 0)
                    {
                        string DayString = string.Format("{0:0000}-{1:00}-{2:00}", combo_Year1.GetSelectedItemText(), Convert.ToInt32(combo_Month1.GetSelectedItemText()), Convert.ToInt32(lb.Text));
                        // The year combo always holds four-digit years, so the string fits
                        // "yyyy-MM-dd".
                        DateTime selM_DateTime = DateTime.ParseExact(DayString, "yyyy-MM-dd", CultureInfo.InvariantCulture);

                        //선택한 날짜 표시
                        if (_m_selDate.ToString("yyyy-MM-dd") == selM_DateTime.ToString("yyyy-MM-dd"))
                        {
                            lb.ForeColor = Color.FromArgb(70, 169, 255); // 文字色
                            lb.Font = new Font(lb.Font.FontFamily, lb.Font.Size, FontStyle.Bold);                            
                        }
                        else
                        {                            
                            lb.Font = new Font(lb.Font.FontFamily, lb.Font.Size, FontStyle.Regular);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used to re-run SetNoticeExistsLabel on the control's thread.
        /// </summary>
        private delegate void SetNoticeExistsLabelDelegate(RequestObj ResObj);
        /// <summary>
        /// 공지 존재시 Label색상 변경...
        /// </summary>
        public void SetNoticeExistsLabel(RequestObj ResObj)
        {
            if (this.combo_Year1.InvokeRequired)
            {
                SetNoticeExistsLabelDelegate del = new SetNoticeExistsLabelDelegate(this.SetNoticeExistsLabel);
                this.Invoke(del, new object[] { ResObj });
                return;
            }

            // Each item of m_lstData is cast to AnnouncementInfo, and only its date string is
            // kept.
            string[] strDates = new string[ResObj.m_lstData.Count];
            for (int i = 0; i < ResObj.m_lstData.Count; i++)
            {
                AnnouncementInfo announcement = (AnnouncementInfo)ResObj.m_lstData[i];
                strDates[i] = announcement.m_strAnnouncementDate;
            }

            // Duplicate dates are dropped so each cell is compared once per distinct date.
            strDates = GetDistinctValues<string>(strDates);

            //label 색 변경.....
            for (int i = 0; i < 42; i++)
            {
                System.Windows.Forms.Label lb = (Label)DatelabelList[i];

                if (lb != null && lb.Text.Length > 0)
                {                    
                    string DayString = string.Format("{0:0000}-{1:00}-{2:00}", combo_Year1.GetSelectedItemText(), Convert.ToInt32(combo_Month1.GetSelectedItemText()), Convert.ToInt32(lb.Text));
                    DateTime selM_DateTime = DateTime.ParseExact(DayString, "yyyy-MM-dd", CultureInfo.InvariantCulture);

                    for (int j = 0; j < strDates.Length; j++)
                    {
                        // Dates are compared as "yyyyMMdd" strings. Example: "20240305" shades
                        // label "5" only while March 2024 is shown; other months' dates match no
                        // cell.
                        if (strDates[j] == selM_DateTime.ToString("yyyyMMdd"))
                        {
                            // A shaded cell is bold when it is also the selected date and regular
                            // otherwise; the first matching date ends the search for that cell.
                            if (_m_selDate.ToString("yyyyMMdd") == strDates[j])
                            {
                                lb.Font = new Font(lb.Font.FontFamily, lb.Font.Size, FontStyle.Bold);
                                lb.BackColor = NoticeBakColor;
                                break;
                            }
                            else
                            {
                                lb.Font = new Font(lb.Font.FontFamily, lb.Font.Size, FontStyle.Regular);
                                lb.BackColor = NoticeBakColor;
                                break;
                            }
                        }
                    }          
                }
            }
        }

        /// <summary>
        /// Used to re-run SetNewNoticeLabel on the control's thread.
        /// </summary>
        private delegate void SetNewNoticeLabeDelegate(List<AnnouncementInfo> infoList);

        /// <summary>
        /// 신규공지 발생시 색상 변경..
        /// </summary>
        public void SetNewNoticeLabel(List<AnnouncementInfo> infoList)
        {
            if (this.combo_Year1.InvokeRequired)
            {
                SetNewNoticeLabeDelegate del = new SetNewNoticeLabeDelegate(this.SetNewNoticeLabel);
                this.Invoke(del, new object[] { infoList });
                return;
            }

            // Same matching as SetNoticeExistsLabel, with the new-notice background color.
            string[] strDates = new string[infoList.Count];
            for (int i = 0; i < infoList.Count; i++)
            {
                strDates[i] = infoList[i].m_strAnnouncementDate;
            }
            
            strDates = GetDistinctValues<string>(strDates);

            //label 색 변경.....
            for (int i = 0; i < 42; i++)
            {
                System.Windows.Forms.Label lb = (Label)DatelabelList[i];

                if (lb != null && lb.Text.Length > 0)
                {                    
                    string DayString = string.Format("{0:0000}-{1:00}-{2:00}", combo_Year1.GetSelectedItemText(), Convert.ToInt32(combo_Month1.GetSelectedItemText()), Convert.ToInt32(lb.Text));
                    DateTime selM_DateTime = DateTime.ParseExact(DayString, "yyyy-MM-dd", CultureInfo.InvariantCulture);

                    for (int j = 0; j < strDates.Length; j++)
                    {
                        if (strDates[j] == selM_DateTime.ToString("yyyyMMdd"))
                        {
                            if (_m_selDate.ToString("yyyyMMdd") == strDates[j])
                            {
                                lb.Font = new Font(lb.Font.FontFamily, lb.Font.Size, FontStyle.Bold);                                
                            }
                            else
                            {
                                lb.Font = new Font(lb.Font.FontFamily, lb.Font.Size, FontStyle.Regular);                                
                            }
                            lb.BackColor = NewNoticeBackColor;
                            break;
                        }
                    }         
                }
            }
            // The list is kept by reference as the latest new-notice list.
            this.temp_infoList = infoList;
        }

        /// <summary>
        /// Starts as an empty list in the constructor and is replaced by each SetNewNoticeLabel
        /// call.
        /// </summary>
        List<AnnouncementInfo> temp_infoList = null;

        /// <summary>
        /// Keeps the first occurrence of each value in original order, using List.Contains
        /// equality. Example: {"20240305", "20240310", "20240305"} gives {"20240305", "20240310"}.
        /// Each Contains is a linear scan.
        /// </summary>
        public T[] GetDistinctValues<T>(T[] array)
        {
            List<T> distinctList = new List<T>();
            for (int i = 0; i < array.Length; i++)
            {
                if (!distinctList.Contains(array[i]))
                {
                    distinctList.Add(array[i]);
                }
            }
            return distinctList.ToArray();
        }

        /// <summary>
        /// 오늘 날짜로 보여 달력을 초기화
        /// </summary>
        public void Today()
        {
            // Finds the combo indices of the current month and year; a value not in a list falls
            // back to index 0.
            DateTime today = DateTime.Now;

            int m = today.Month;
            int y = today.Year;

            int countM = this.combo_Month1.Count;
            int countY = this.combo_Year1.Count;

            int iCount = 0;
            int iCountY = 0;

            for (int i = 0; i < countM; i++)
            {
                if (int.Parse(this.combo_Month1.GetItemText(i)) == m)
                {
                    iCount = i;
                    break;
                }
            }

            for (int i = 0; i < countY; i++)
            {
                if (int.Parse(this.combo_Year1.GetItemText(i)) == y)
                {
                    iCountY = i;
                    break;
                }
            }
            // Colors are reset whether or not the month changes.
            Init_LabelColor();

            // The grid is reloaded and data requested only when the current month or year is not
            // already shown.
            if ((this.combo_Month1.SelectedIndex != iCount)
                || (this.combo_Year1.SelectedIndex != iCountY))
            {
                this.combo_Month1.SelectedIndex = iCount;
                this.combo_Year1.SelectedIndex = iCountY;
                
                RequestRecDay();
            }
        }
        #endregion

        #region 소멸자 Region
        /// <summary>
        /// After base disposal, each designer control is disposed and its field set to null; the
        /// null checks make a repeated Dispose skip them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

            if (PaneCalendar != null)
            {
                this.PaneCalendar.Dispose();
                this.PaneCalendar = null;
            }

            if (label_SUN != null)
            {
                this.label_SUN.Dispose();
                this.label_SUN = null;
            }

            if (label_MON != null)
            {
                this.label_MON.Dispose();
                this.label_MON = null;
            }

            if (label_TUE != null)
            {
                this.label_TUE.Dispose();
                this.label_TUE = null;
            }

            if (label_WED != null)
            {
                this.label_WED.Dispose();
                this.label_WED = null;
            }

            if (label_THU != null)
            {
                this.label_THU.Dispose();
                this.label_THU = null;
            }

            if (label_FRI != null)
            {
                this.label_FRI.Dispose();
                this.label_FRI = null;
            }

            if (label_SAT != null)
            {
                this.label_SAT.Dispose();
                this.label_SAT = null;
            }

            if (NextMonthBtn != null)
            {
                this.NextMonthBtn.Dispose();
                this.NextMonthBtn = null;
            }

            if (combo_Year1 != null)
            {
                this.combo_Year1.Dispose();
                this.combo_Year1 = null;
            }

            if (combo_Month1 != null)
            {
                this.combo_Month1.Dispose();
                this.combo_Month1 = null;
            }

            if (PrevMonthBtn != null)
            {
                this.PrevMonthBtn.Dispose();
                this.PrevMonthBtn = null;
            }
        }
        #endregion

        #region Component Designer 
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hosts the weekday headers, the next-month button and the 42 day cells with their border
        /// panels.
        /// </summary>
        private System.Windows.Forms.Panel PaneCalendar;
        public System.Windows.Forms.Label label_SUN;
        public System.Windows.Forms.Label label_MON;
        public System.Windows.Forms.Label label_TUE;
        public System.Windows.Forms.Label label_WED;
        public System.Windows.Forms.Label label_THU;
        public System.Windows.Forms.Label label_FRI;
        public System.Windows.Forms.Label label_SAT;
        private CommonCustomControlLib.CustomButtonEx NextMonthBtn;
        /// <summary>
        /// The selected texts of combo_Year1 and combo_Month1 are the source of the year and month
        /// in every date calculation in this class.
        /// </summary>
        public CommonCustomControlLib.CustomComboBoxEx combo_Year1;
        public CommonCustomControlLib.CustomComboBoxEx combo_Month1;
        private CommonCustomControlLib.CustomButtonEx PrevMonthBtn;

        /// <summary>
        /// The header labels' X positions (4, 36, 68, … 196) are 32 pixels apart, matching the
        /// 32-pixel width of the day cells placed under them. The combo and arrow button locations
        /// set here are overridden in the constructor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarPanel));
            this.PaneCalendar = new System.Windows.Forms.Panel();
            this.label_SAT = new System.Windows.Forms.Label();
            this.label_SUN = new System.Windows.Forms.Label();
            this.NextMonthBtn = new CommonCustomControlLib.CustomButtonEx();
            this.label_FRI = new System.Windows.Forms.Label();
            this.label_MON = new System.Windows.Forms.Label();
            this.label_THU = new System.Windows.Forms.Label();
            this.label_TUE = new System.Windows.Forms.Label();
            this.label_WED = new System.Windows.Forms.Label();
            this.PrevMonthBtn = new CommonCustomControlLib.CustomButtonEx();
            this.combo_Year1 = new CommonCustomControlLib.CustomComboBoxEx();
            this.combo_Month1 = new CommonCustomControlLib.CustomComboBoxEx();
            this.PaneCalendar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.combo_Year1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.combo_Month1)).BeginInit();
            this.SuspendLayout();
            // 
            // PaneCalendar
            // 
            this.PaneCalendar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.PaneCalendar.Controls.Add(this.label_SAT);
            this.PaneCalendar.Controls.Add(this.label_SUN);
            this.PaneCalendar.Controls.Add(this.NextMonthBtn);
            this.PaneCalendar.Controls.Add(this.label_FRI);
            this.PaneCalendar.Controls.Add(this.label_MON);
            this.PaneCalendar.Controls.Add(this.label_THU);
            this.PaneCalendar.Controls.Add(this.label_TUE);
            this.PaneCalendar.Controls.Add(this.label_WED);
            this.PaneCalendar.Location = new System.Drawing.Point(1, 28);
            this.PaneCalendar.Name = "PaneCalendar";
            this.PaneCalendar.Size = new System.Drawing.Size(253, 252);
            this.PaneCalendar.TabIndex = 0;
            // 
            // label_SAT
            // 
            this.label_SAT.AutoSize = true;
            this.label_SAT.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            this.label_SAT.ForeColor = System.Drawing.Color.Black;
            this.label_SAT.Location = new System.Drawing.Point(196, 4);
            this.label_SAT.Name = "label_SAT";
            this.label_SAT.Size = new System.Drawing.Size(26, 11);
            this.label_SAT.TabIndex = 0;
            this.label_SAT.Text = "SAT";
            // 
            // label_SUN
            // 
            this.label_SUN.AutoSize = true;
            this.label_SUN.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            this.label_SUN.ForeColor = System.Drawing.Color.Red;
            this.label_SUN.Location = new System.Drawing.Point(4, 4);
            this.label_SUN.Name = "label_SUN";
            this.label_SUN.Size = new System.Drawing.Size(25, 11);
            this.label_SUN.TabIndex = 0;
            this.label_SUN.Text = "SUN";
            // 
            // NextMonthBtn
            // 
            System.Drawing.Image NextMonthBtn_BGImg = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.minipopup_shedule_arrow_next.png"));
            this.NextMonthBtn.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        NextMonthBtn_BGImg};
            this.NextMonthBtn.BtnSelected = false;
            this.NextMonthBtn.ButtonState = 0;
            this.NextMonthBtn.ButtonToggled = false;
            this.NextMonthBtn.ISToggle = false;
            this.NextMonthBtn.Location = new System.Drawing.Point(239, 122);
            this.NextMonthBtn.ManualStateChange = false;
            this.NextMonthBtn.MaximumSize = new System.Drawing.Size(13, 15);
            this.NextMonthBtn.MinimumSize = new System.Drawing.Size(13, 15);
            this.NextMonthBtn.Name = "NextMonthBtn";
            this.NextMonthBtn.Size = new System.Drawing.Size(13, 15);
            this.NextMonthBtn.Style = 0;
            this.NextMonthBtn.TabIndex = 5;
            this.NextMonthBtn.Text = ">";
            this.NextMonthBtn.ToggleON = false;
            this.NextMonthBtn.ToolTipText = "";
            this.NextMonthBtn.UseVisualStyleBackColor = true;
            this.NextMonthBtn.Click += new System.EventHandler(this.NextMonthBtn_Click);
            // 
            // label_FRI
            // 
            this.label_FRI.AutoSize = true;
            this.label_FRI.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            this.label_FRI.ForeColor = System.Drawing.Color.Black;
            this.label_FRI.Location = new System.Drawing.Point(164, 4);
            this.label_FRI.Name = "label_FRI";
            this.label_FRI.Size = new System.Drawing.Size(23, 11);
            this.label_FRI.TabIndex = 0;
            this.label_FRI.Text = "FRI";
            // 
            // label_MON
            // 
            this.label_MON.AutoSize = true;
            this.label_MON.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            this.label_MON.ForeColor = System.Drawing.Color.Black;
            this.label_MON.Location = new System.Drawing.Point(36, 4);
            this.label_MON.Name = "label_MON";
            this.label_MON.Size = new System.Drawing.Size(29, 11);
            this.label_MON.TabIndex = 0;
            this.label_MON.Text = "MON";
            // 
            // label_THU
            // 
            this.label_THU.AutoSize = true;
            this.label_THU.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            this.label_THU.ForeColor = System.Drawing.Color.Black;
            this.label_THU.Location = new System.Drawing.Point(132, 4);
            this.label_THU.Name = "label_THU";
            this.label_THU.Size = new System.Drawing.Size(27, 11);
            this.label_THU.TabIndex = 0;
            this.label_THU.Text = "THU";
            // 
            // label_TUE
            // 
            this.label_TUE.AutoSize = true;
            this.label_TUE.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            this.label_TUE.ForeColor = System.Drawing.Color.Black;
            this.label_TUE.Location = new System.Drawing.Point(68, 4);
            this.label_TUE.Name = "label_TUE";
            this.label_TUE.Size = new System.Drawing.Size(25, 11);
            this.label_TUE.TabIndex = 0;
            this.label_TUE.Text = "TUE";
            // 
            // label_WED
            // 
            this.label_WED.AutoSize = true;
            this.label_WED.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            this.label_WED.ForeColor = System.Drawing.Color.Black;
            this.label_WED.Location = new System.Drawing.Point(100, 4);
            this.label_WED.Name = "label_WED";
            this.label_WED.Size = new System.Drawing.Size(27, 11);
            this.label_WED.TabIndex = 0;
            this.label_WED.Text = "WED";
            // 
            // PrevMonthBtn
            // 
            System.Drawing.Image PrevMonthBtn_BGImg = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.minipopup_shedule_arrow_prev.png"));
            this.PrevMonthBtn.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        PrevMonthBtn_BGImg};
            this.PrevMonthBtn.BtnSelected = false;
            this.PrevMonthBtn.ButtonState = 0;
            this.PrevMonthBtn.ButtonToggled = false;
            this.PrevMonthBtn.ISToggle = false;
            this.PrevMonthBtn.Location = new System.Drawing.Point(3, 122);
            this.PrevMonthBtn.ManualStateChange = false;
            this.PrevMonthBtn.MaximumSize = new System.Drawing.Size(13, 15);
            this.PrevMonthBtn.MinimumSize = new System.Drawing.Size(13, 15);
            this.PrevMonthBtn.Name = "PrevMonthBtn";
            this.PrevMonthBtn.Size = new System.Drawing.Size(13, 15);
            this.PrevMonthBtn.Style = 0;
            this.PrevMonthBtn.TabIndex = 6;
            this.PrevMonthBtn.Text = ">";
            this.PrevMonthBtn.ToggleON = false;
            this.PrevMonthBtn.ToolTipText = "";
            this.PrevMonthBtn.UseVisualStyleBackColor = true;
            this.PrevMonthBtn.Click += new System.EventHandler(this.PrevMonthBtn_Click);
            // 
            // combo_Year1
            // 
            this.combo_Year1.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("combo_Year1.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("combo_Year1.BackgroundImageSet1")))};
            this.combo_Year1.Direction = 0;
            this.combo_Year1.DropDownAreaImageSet = new System.Drawing.Image[] {
        null,
        ((System.Drawing.Image)(resources.GetObject("combo_Year1.DropDownAreaImageSet")))};
            this.combo_Year1.DropDownListColor = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.combo_Year1.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.combo_Year1.HorizontalMargin = 10;
            this.combo_Year1.Location = new System.Drawing.Point(1, 1);
            this.combo_Year1.Name = "combo_Year1";
            this.combo_Year1.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("combo_Year1.ScrollAreaImage")));
            this.combo_Year1.SearchEnabled = true;
            this.combo_Year1.SelectedIndex = 0;
            this.combo_Year1.Size = new System.Drawing.Size(71, 25);
            this.combo_Year1.Style = CommonCustomControlLib.CustomComboBoxEx.ComboBoxStyle.DROPDOWN;
            this.combo_Year1.TabIndex = 8;
            this.combo_Year1.TabStop = false;
            this.combo_Year1.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("combo_Year1.ThumbBottomImage")));
            this.combo_Year1.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("combo_Year1.ThumbBottomSpanImage")));
            this.combo_Year1.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("combo_Year1.ThumbMiddleImage")));
            this.combo_Year1.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("combo_Year1.ThumbTopImage")));
            this.combo_Year1.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("combo_Year1.ThumbTopSpanImage")));
            // 
            // combo_Month1
            // 
            this.combo_Month1.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("combo_Month1.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("combo_Month1.BackgroundImageSet1")))};
            this.combo_Month1.Direction = 0;
            this.combo_Month1.DropDownAreaImageSet = new System.Drawing.Image[] {
        null,
        ((System.Drawing.Image)(resources.GetObject("combo_Month1.DropDownAreaImageSet")))};
            this.combo_Month1.DropDownListColor = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.combo_Month1.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.combo_Month1.HorizontalMargin = 10;
            this.combo_Month1.Location = new System.Drawing.Point(73, 1);
            this.combo_Month1.Name = "combo_Month1";
            this.combo_Month1.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("combo_Month1.ScrollAreaImage")));
            this.combo_Month1.SearchEnabled = true;
            this.combo_Month1.SelectedIndex = 0;
            this.combo_Month1.Size = new System.Drawing.Size(55, 25);
            this.combo_Month1.Style = CommonCustomControlLib.CustomComboBoxEx.ComboBoxStyle.DROPDOWN;
            this.combo_Month1.TabIndex = 7;
            this.combo_Month1.TabStop = false;
            System.Drawing.Image combo_Month1_ThumbBottomImage = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.popup_scroll_control_bottom.png"));
            System.Drawing.Image combo_Month1_ThumbMiddleImage = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.popup_scroll_control_bg.png"));
            System.Drawing.Image combo_Month1_ThumbTopImage = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.popup_scroll_control_dot.png"));
            System.Drawing.Image combo_Month1_ThumbTopSpanImage = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.popup_scroll_control_top.png"));
            this.combo_Month1.ThumbBottomImage = combo_Month1_ThumbBottomImage;
            this.combo_Month1.ThumbBottomSpanImage = combo_Month1_ThumbMiddleImage;
            this.combo_Month1.ThumbMiddleImage = combo_Month1_ThumbTopImage;
            this.combo_Month1.ThumbTopImage = combo_Month1_ThumbTopSpanImage;
            this.combo_Month1.ThumbTopSpanImage = combo_Month1_ThumbTopSpanImage;
            // 
            // CalendarPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.Controls.Add(this.PrevMonthBtn);
            this.Controls.Add(this.combo_Year1);
            this.Controls.Add(this.combo_Month1);
            this.Controls.Add(this.PaneCalendar);
            this.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 8.25F);
            this.Name = "CalendarPanel";
            this.Size = new System.Drawing.Size(1670, 699);
            this.Resize += new System.EventHandler(this.CalendarCtrl_Resize);
            this.PaneCalendar.ResumeLayout(false);
            this.PaneCalendar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.combo_Year1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.combo_Month1)).EndInit();
            this.ResumeLayout(false);

		}
	    #endregion
	}
}
