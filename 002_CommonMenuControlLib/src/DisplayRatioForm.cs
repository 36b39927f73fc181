/*
 * Shows a borderless, topmost popup of small image buttons that pick a tile layout pattern for the
 * first screen in a shared list of XScreen controls. The host configures it through SetManType,
 * SetScreenMode, SetMaxTileInfo or SetMaxTileForVirtualMatrix, which show, hide, move and enable
 * either the aspect-ratio grid buttons or the map layout buttons. A click goes through
 * SettingScreenMode, which records the pattern, invokes the one registered callback, forwards the
 * pattern to Ref_lstscreen[0] and hides the form; the handler then moves the highlight picture
 * over the clicked button. SetCurrentLayoutPattern moves the highlight without notifying anyone.
 * The form hides itself when it is deactivated, and OnCreateControl reads the user type, so
 * SetManType must run before the form is first created.
 */
using System;
using System.Windows.Forms;
using CommonLib;
using CommonCustomControlLib;
using System.Collections.Generic;
using System.Drawing;
using XScreenCtrl;

namespace CommonMenuControlLib
{
    /// <summary>
    /// DisplayRatioForm에 대한 요약 설명입니다.
    /// </summary>
    public class DisplayRatioForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared list of screens set by the host; only element 0 is ever used (event hookup,
        /// layout changes, mode change), and a null or empty list makes those calls skip the screen
        /// work.
        /// </summary>
        public List<XScreenCtrl.XScreen> Ref_lstscreen;

        // 화면 모드
        private CommonLib.SCREEN_MODE m_ScreenMode;

        // 사용자 유형
        private CommonLib.MAN_TYPE m_ManType;

        // 화면 배치 패턴
        private LAYOUT_PATTERN m_LayoutPattern;

        // Language
        CommonLib.Language CommonLanguage;

        /// <summary>
        /// Windows activation message id; WndProc hides the popup when this message reports
        /// deactivation.
        /// </summary>
        private const int WM_ACTIVATE = 0x0006;

        /// <summary>
        /// Last pattern recorded by SettingScreenMode or SetCurrentLayoutPattern;
        /// m_btModeChange_Click does not update it.
        /// </summary>
        public LAYOUT_PATTERN LayoutPattern
        {
            get
            {
                // Read-only to callers, so the pattern can only change through the two setter
                // methods above.
                return m_LayoutPattern;
            }
        }

        /// <summary>
        /// 사용자 유형 지정
        /// </summary>
        /// <param name="_manType">사용자 유형</param>
        public void SetManType(CommonLib.MAN_TYPE _manType)
        {
            // Only stores the value; OnCreateControl, SetScreenMode and the Paint handler read it
            // later, so changing it after the form's controls exist does not redo the compact
            // setup layout.
            m_ManType = _manType;
        }

        /// <summary>
        /// For setup users, hides the 16:9 twenty and thirty buttons and the 25, 36, 49, 64, 17 and
        /// 21 grid buttons, then repacks the remaining ones into the freed slots and shrinks the
        /// form. It runs once, when the control is created, and the layout change is made before
        /// the base call.
        /// </summary>
        protected override void OnCreateControl()
        {
            if (CommonLib.MAN_TYPE.eSETUP == m_ManType)
            {
                // These eight buttons stay hidden for setup users; SetScreenMode with 4x4OUTPUT
                // skips its re-show block for them, so nothing in this form shows them again.
                CustomBt20.Visible = false;
                CustomBt30.Visible = false;
                RatioTwentyFive.Visible = false;
                RatioThirtySix.Visible = false;
                Ratio_Custom_7x7.Visible = false;
                Ratio_Custom_8x8.Visible = false;
                Ratio_Custom_16_1_15.Visible = false;
                Ratio_Custom_20.Visible = false;
                // Each moved button takes the slot of a hidden one. For example, RatioCustom_6
                // moves from its designer spot (155, 61) to (84, 33), where the hidden
                // Ratio_Custom_16_1_15 sat. RatioCustom_8 and RatioCustom_10 take the 21 and 25
                // slots at x 119 and 156.
                RatioCustom_6.Location = new Point(84, 33);
                RatioCustom_8.Location = new Point(119, 33);
                RatioCustom_10.Location = new Point(156, 33);
                // Ratio_Custom10_2 and Ratio_Custom_11 move up from the y=88 row into the y=61
                // slots left by the hidden 36 and 7x7 buttons.
                Ratio_Custom10_2.Location = new Point(50, 61);
                Ratio_Custom_11.Location = new Point(85, 61);
                // The 16:9 row moves up from y=125 to y=95, and its label from y=129 to y=100, so
                // the row sits under the shortened grid.
                CustomBt6.Location = new Point(50, 95);
                CustomBt12.Location = new Point(85, 95);
                SixteenNinelabel.Location = new Point(6, 100);
                // A height of 124 leaves a 3 px margin below the 16:9 row (95 + 21 = 116), and the
                // Paint handler draws its separator at y=87 for setup users to match.
                ClientSize = new System.Drawing.Size(199, 124);
            }
            // The base class runs after the relayout, so the first display already uses the
            // compact layout.
            base.OnCreateControl();
        }

        /// <summary>
        /// Backing field for MaxTile, 16 until SetMaxTileInfo stores another value;
        /// m_btModeChange_Click maps it to a grid pattern.
        /// </summary>
        private int m_nMaxTile = 16;
        // 생성자
        public DisplayRatioForm()
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();
            // The Language singleton must be fetched before SetTooltip, which dereferences it for
            // every button; swapping these two lines would throw on construction.
            CommonLanguage = CommonLib.Language.GetInstance();

            // Tooltips are filled once here; SetTooltip is public, so callers can run it again to
            // reload the texts from the same Language instance.
            SetTooltip();
        }

        #region 툴팁을 설정한다 (Language Setting)
        /// <summary>
        /// 툴팁을 설정한다 (Language Setting)
        /// </summary>
        public void SetTooltip()
        {
            // Each tooltip is looked up by string key in the Language table; the key names count
            // tiles, not button names.
            RatioOne.ToolTipText = CommonLanguage.GetText("IDS_CMS_ONE_DIVISION");
            RatioFour.ToolTipText = CommonLanguage.GetText("IDS_CMS_FOUR_DIVISION");
            RatioNine.ToolTipText = CommonLanguage.GetText("IDS_CMS_NINE_DIVISION");
            RatioSixteen.ToolTipText = CommonLanguage.GetText("IDS_CMS_SIXTEEN_DIVISION");
            RatioTwentyFive.ToolTipText = CommonLanguage.GetText("IDS_CMS_TWENTYFIVE_DIVISION");
            RatioThirtySix.ToolTipText = CommonLanguage.GetText("IDS_CMS_THIRTYSIX_DIVISION");
            RatioCustom_6.ToolTipText = CommonLanguage.GetText("IDS_CMS_SIX_DIVISION");
            RatioCustom_8.ToolTipText = CommonLanguage.GetText("IDS_CMS_EIGHT_DIVISION");
            RatioCustom_10.ToolTipText = CommonLanguage.GetText("IDS_CMS_TEN_DIVISION");
            // Ratio_Custom10_2 reuses RatioCustom_10's ten-division key, so both buttons show the
            // same tooltip text.
            Ratio_Custom10_2.ToolTipText = CommonLanguage.GetText("IDS_CMS_TEN_DIVISION");
            Ratio_Custom_11.ToolTipText = CommonLanguage.GetText("IDS_CMS_TWELVE_DIVISION");
            Ratio_Custom_13.ToolTipText = CommonLanguage.GetText("IDS_CMS_THIRTEEN_DIVISION");
            // The 16:9 six and twelve buttons share their keys with RatioCustom_6 and
            // Ratio_Custom_11 in the 4:3 group.
            CustomBt6.ToolTipText = CommonLanguage.GetText("IDS_CMS_SIX_DIVISION");
            CustomBt12.ToolTipText = CommonLanguage.GetText("IDS_CMS_TWELVE_DIVISION");
            CustomBt20.ToolTipText = CommonLanguage.GetText("IDS_CMS_TWENTY_DIVISION");
            CustomBt30.ToolTipText = CommonLanguage.GetText("IDS_CMS_THIRTY_DIVISION");
            // Map-group tooltips use their own map-prefixed keys, separate from the grid buttons
            // with the same tile counts.
            BtnFreeMapMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP_FREESTYLE_DIVISION");
            BtnOnetoFourMapMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP_FOUR_DIVISION");
            BtnOnetoSevenMapMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP_SEVEN_DIVISION");
            BtnOnetoFiveMapMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP_FIVE_DIVISION");
            BtnOnetoTwentyMapMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP_TWENTY_DIVISION");
            BtnOnetoTreeMapMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP_THREE_DIVISION");
            MapMode_1_16.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP16_DIVISION");
            MapMode_1_20.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP20_DIVISION");
            MapMode_1_9.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP9_DIVISION");
            MapMode_1_11.ToolTipText = CommonLanguage.GetText("IDS_CMS_MAP11_DIVISION");
            Ratio_Custom_7x7.ToolTipText= CommonLanguage.GetText("IDS_CMS_49_DIVISION");
            Ratio_Custom_8x8.ToolTipText = CommonLanguage.GetText("IDS_CMS_64_DIVISION");
            Ratio_Custom_16_1_15.ToolTipText = CommonLanguage.GetText("IDS_CMS_17_DIVISION");
            Ratio_Custom_20.ToolTipText = CommonLanguage.GetText("IDS_CMS_21_DIVISION");
            // The mode-change button's tooltip uses a message key, not a division key.
            m_btModeChange.ToolTipText = CommonLanguage.GetText("IDS_CMS_MSG_RETURN_CAMERA_LAYOUT");
            
        }
        #endregion

        #region ConnectOnNotifySelectedTileStatus
        /// <summary>
        /// ConnectOnNotifySelectedTileStatus
        /// </summary>
        public void ConnectOnNotifySelectedTileStatus()
        {
            // Does nothing when no screen list is attached or the list is empty; only screen 0 is
            // subscribed.
            if (Ref_lstscreen != null && Ref_lstscreen.Count > 0)
            {
                // Removing the handler before adding it keeps exactly one subscription however
                // often this is called, because removing a delegate that is not attached is a
                // no-op.
                Ref_lstscreen[0].OnNotifySelectedTileStatus -=
                    new NotifySelectedTile(DisplayRatioForm_OnNotifySelectedTileStatus);
                Ref_lstscreen[0].OnNotifySelectedTileStatus += 
                    new NotifySelectedTile(DisplayRatioForm_OnNotifySelectedTileStatus);
            }
        }
        #endregion

        /// <summary>
        /// Enables or disables each grid button from one bit of the capability mask: 1 RatioOne, 2
        /// RatioFour, 4 CustomBt6, 8 RatioNine, 16 CustomBt12, 32 RatioSixteen, 64 CustomBt20, 128
        /// RatioTwentyFive, 256 CustomBt30, 512 RatioThirtySix, 1024 7x7, 2048 8x8, 4096
        /// RatioCustom_6, 8192 RatioCustom_8, 16384 RatioCustom_10, 32768 Ratio_Custom10_2, 131072
        /// Ratio_Custom_11, 262144 Ratio_Custom_13, 524288 Ratio_Custom_16_1_15, 1048576
        /// Ratio_Custom_20. For example, a mask of 11 (1+2+8) enables only RatioOne, RatioFour and
        /// RatioNine. Map buttons are not touched.
        /// </summary>
        public void SetMaxTileForVirtualMatrix(int  nTilePatternCap)
        {
            // Bit 0 (value 1). A cleared bit disables the button even if SetMaxTileInfo enabled it
            // earlier; whichever of the two methods runs last decides.
            if ((nTilePatternCap & 1) == 0)
                RatioOne.Enabled = false;
            else
                RatioOne.Enabled = true;

            if ((nTilePatternCap & 2) == 0)
                RatioFour.Enabled = false;
            else
                RatioFour.Enabled = true;

            if ((nTilePatternCap & 8) == 0)
                RatioNine.Enabled = false;
            else
                RatioNine.Enabled = true;

            // The checks are not in bit order: bit 18 (262144, Ratio_Custom_13) is tested before
            // bit 5 (32, RatioSixteen). Each test is independent, so the order does not change the
            // result.
            if ((nTilePatternCap & 262144) == 0)
                Ratio_Custom_13.Enabled = false;
            else
                Ratio_Custom_13.Enabled = true;

            if ((nTilePatternCap & 32) == 0)
                RatioSixteen.Enabled = false;
            else
                RatioSixteen.Enabled = true;

            if ((nTilePatternCap & 524288) == 0)
                Ratio_Custom_16_1_15.Enabled = false;
            else
                Ratio_Custom_16_1_15.Enabled = true;

            if ((nTilePatternCap & 1048576) == 0)
                Ratio_Custom_20.Enabled = false;
            else
                Ratio_Custom_20.Enabled = true;

            if ((nTilePatternCap & 128) == 0)
                RatioTwentyFive.Enabled = false;
            else
                RatioTwentyFive.Enabled = true;

            if ((nTilePatternCap & 512) == 0)
                RatioThirtySix.Enabled = false;
            else
                RatioThirtySix.Enabled = true;

            if ((nTilePatternCap & 1024) == 0)
                Ratio_Custom_7x7.Enabled = false;
            else
                Ratio_Custom_7x7.Enabled = true;

            if ((nTilePatternCap & 2048) == 0)
                Ratio_Custom_8x8.Enabled = false;
            else
                Ratio_Custom_8x8.Enabled = true;

            // Bit 2 (value 4) belongs to the 16:9 six-split button, not to RatioCustom_6, which
            // uses 4096.
            if ((nTilePatternCap & 4) == 0)
                CustomBt6.Enabled = false;
            else
                CustomBt6.Enabled = true;

            if ((nTilePatternCap & 8192) == 0)
                RatioCustom_8.Enabled = false;
            else
                RatioCustom_8.Enabled = true;

            if ((nTilePatternCap & 16384) == 0)
                RatioCustom_10.Enabled = false;
            else
                RatioCustom_10.Enabled = true;

            if ((nTilePatternCap & 32768) == 0)
                Ratio_Custom10_2.Enabled = false;
            else
                Ratio_Custom10_2.Enabled = true;

            if ((nTilePatternCap & 131072) == 0)
                Ratio_Custom_11.Enabled = false;
            else
                Ratio_Custom_11.Enabled = true;

            // RatioCustom_6 is driven by bit 12 (4096), so the two six-split buttons can be
            // enabled separately.
            if ((nTilePatternCap & 4096) == 0)
                RatioCustom_6.Enabled = false;
            else
                RatioCustom_6.Enabled = true;

            if ((nTilePatternCap & 16) == 0)
                CustomBt12.Enabled = false;
            else
                CustomBt12.Enabled = true;

            if ((nTilePatternCap & 64) == 0)
                CustomBt20.Enabled = false;
            else
                CustomBt20.Enabled = true;

            if ((nTilePatternCap & 256) == 0)
                CustomBt30.Enabled = false;
            else
                CustomBt30.Enabled = true;

        }
        /// <summary>
        /// 한 화면에 표시할 최대 타일 수
        /// </summary>
        /// <param name="m_nMaxTileNum">한 화면에 표시할 최대 타일 수</param>
        public void SetMaxTileInfo(int m_nMaxTileNum)
        {
            // MaxTile is stored before the switch, so m_btModeChange_Click sees the value even
            // when it matches no case below.
            MaxTile = m_nMaxTileNum;
            // Only 1, 4, 9, 16, 25, 36, 49 and 64 have cases; any other value, including 0 or a
            // negative, leaves every button's Enabled state unchanged. BtnFreeMapMode and
            // m_btModeChange are never touched here.
            switch (m_nMaxTileNum)
            {
                // With one tile, only the single-view grid button stays usable; every other grid
                // button and every map layout button except the free map one is disabled.
                case 1:
                    {
                        RatioOne.Enabled = true;
                        RatioFour.Enabled = false;
                        RatioNine.Enabled = false;
                        RatioSixteen.Enabled = false;
                        RatioTwentyFive.Enabled = false;
                        Ratio_Custom_7x7.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioThirtySix.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioCustom_6.Enabled = false;
                        RatioCustom_8.Enabled = false;
                        Ratio_Custom_13.Enabled = false;
                        RatioCustom_10.Enabled = false;
                        Ratio_Custom10_2.Enabled = false;
                        Ratio_Custom_11.Enabled = false;
                        CustomBt6.Enabled = false;
                        CustomBt12.Enabled = false;
                        CustomBt20.Enabled = false;
                        CustomBt30.Enabled = false;
                        Ratio_Custom_16_1_15.Enabled = false;
                        Ratio_Custom_20.Enabled = false;
                        BtnOnetoFourMapMode.Enabled = false;
                        BtnOnetoSevenMapMode.Enabled = false;
                        BtnOnetoFiveMapMode.Enabled = false;
                        BtnOnetoTwentyMapMode.Enabled = false;
                        BtnOnetoTreeMapMode.Enabled = false;
                        MapMode_1_16.Enabled = false;
                        MapMode_1_20.Enabled = false;
                        MapMode_1_9.Enabled = false;
                        MapMode_1_11.Enabled = false;
                    }
                    break;
                // Four tiles add the 2x2 grid and two map layouts (BtnOnetoFourMapMode,
                // BtnOnetoTreeMapMode); everything larger stays off.
                case 4:
                    {
                        RatioOne.Enabled = true;
                        RatioFour.Enabled = true;
                        RatioNine.Enabled = false;
                        RatioSixteen.Enabled = false;
                        RatioTwentyFive.Enabled = false;
                        Ratio_Custom_7x7.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioThirtySix.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioCustom_6.Enabled = false;
                        RatioCustom_8.Enabled = false;
                        Ratio_Custom_13.Enabled = false;
                        RatioCustom_10.Enabled = false;
                        Ratio_Custom10_2.Enabled = false;
                        Ratio_Custom_11.Enabled = false;
                        CustomBt6.Enabled = false;
                        CustomBt12.Enabled = false;
                        CustomBt20.Enabled = false;
                        CustomBt30.Enabled = false;
                        Ratio_Custom_16_1_15.Enabled = false;
                        Ratio_Custom_20.Enabled = false;
                        BtnOnetoFourMapMode.Enabled = true;
                        BtnOnetoSevenMapMode.Enabled = false;
                        BtnOnetoFiveMapMode.Enabled = false;
                        BtnOnetoTwentyMapMode.Enabled = false;
                        BtnOnetoTreeMapMode.Enabled = true;
                        MapMode_1_16.Enabled = false;
                        MapMode_1_20.Enabled = false;
                        MapMode_1_9.Enabled = false;
                        MapMode_1_11.Enabled = false;
                    }
                    break;
                // Nine tiles add the 3x3 grid, both six-split buttons, RatioCustom_8 and three
                // more map layouts; the 10, 12 and 13 splits stay off.
                case 9:
                    {
                        RatioOne.Enabled = true;
                        RatioFour.Enabled = true;
                        RatioNine.Enabled = true;
                        RatioSixteen.Enabled = false;
                        RatioTwentyFive.Enabled = false;
                        Ratio_Custom_7x7.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioThirtySix.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioCustom_6.Enabled = true;
                        RatioCustom_8.Enabled = true;
                        Ratio_Custom_13.Enabled = false;
                        RatioCustom_10.Enabled = false;
                        Ratio_Custom10_2.Enabled = false;
                        Ratio_Custom_11.Enabled = false;
                        CustomBt6.Enabled = true;
                        CustomBt12.Enabled = false;
                        CustomBt20.Enabled = false;
                        CustomBt30.Enabled = false;
                        Ratio_Custom_16_1_15.Enabled = false;
                        Ratio_Custom_20.Enabled = false;
                        BtnOnetoFourMapMode.Enabled = true;
                        BtnOnetoSevenMapMode.Enabled = true;
                        BtnOnetoFiveMapMode.Enabled = true;
                        BtnOnetoTwentyMapMode.Enabled = false;
                        BtnOnetoTreeMapMode.Enabled = true;
                        MapMode_1_16.Enabled = false;
                        MapMode_1_20.Enabled = false;
                        MapMode_1_9.Enabled = false;
                        MapMode_1_11.Enabled = false;
                    }
                    break;
                // Sixteen tiles add the 4x4 grid, the 10, 12 and 13 splits, CustomBt12 and the 1+9
                // and 1+11 map layouts, while the 20, 25, 30, 36, 49 and 64 buttons stay off.
                case 16:
                    {
                        RatioOne.Enabled = true;
                        RatioFour.Enabled = true;
                        RatioNine.Enabled = true;
                        RatioSixteen.Enabled = true;
                        RatioTwentyFive.Enabled = false;
                        Ratio_Custom_7x7.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioThirtySix.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioCustom_6.Enabled = true;
                        RatioCustom_8.Enabled = true;
                        Ratio_Custom_13.Enabled = true;
                        RatioCustom_10.Enabled = true;
                        Ratio_Custom10_2.Enabled = true;
                        Ratio_Custom_11.Enabled = true;
                        CustomBt6.Enabled = true;
                        CustomBt12.Enabled = true;
                        CustomBt20.Enabled = false;
                        CustomBt30.Enabled = false;
                        Ratio_Custom_16_1_15.Enabled = false;
                        Ratio_Custom_20.Enabled = false;
                        BtnOnetoFourMapMode.Enabled = true;
                        BtnOnetoSevenMapMode.Enabled = true;
                        BtnOnetoFiveMapMode.Enabled = true;
                        BtnOnetoTwentyMapMode.Enabled = true;
                        BtnOnetoTreeMapMode.Enabled = true;
                        MapMode_1_16.Enabled = false;
                        MapMode_1_20.Enabled = false;
                        MapMode_1_9.Enabled = true;
                        MapMode_1_11.Enabled = true;
                    }
                    break;
                // Twenty-five tiles enable everything except RatioThirtySix, the 7x7 and 8x8 grids
                // and CustomBt30.
                case 25:
                    {
                        RatioOne.Enabled = true;
                        RatioFour.Enabled = true;
                        RatioNine.Enabled = true;
                        RatioSixteen.Enabled = true;
                        RatioTwentyFive.Enabled = true;
                        Ratio_Custom_7x7.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioThirtySix.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioCustom_6.Enabled = true;
                        RatioCustom_8.Enabled = true;
                        Ratio_Custom_13.Enabled = true;
                        RatioCustom_10.Enabled = true;
                        Ratio_Custom10_2.Enabled = true;
                        Ratio_Custom_11.Enabled = true;
                        CustomBt6.Enabled = true;
                        CustomBt12.Enabled = true;
                        CustomBt20.Enabled = true;
                        CustomBt30.Enabled = false;
                        Ratio_Custom_16_1_15.Enabled = true;
                        Ratio_Custom_20.Enabled = true;
                        BtnOnetoFourMapMode.Enabled = true;
                        BtnOnetoSevenMapMode.Enabled = true;
                        BtnOnetoFiveMapMode.Enabled = true;
                        BtnOnetoTwentyMapMode.Enabled = true;
                        BtnOnetoTreeMapMode.Enabled = true;
                        MapMode_1_16.Enabled = true;
                        MapMode_1_20.Enabled = true;
                        MapMode_1_9.Enabled = true;
                        MapMode_1_11.Enabled = true;
                    }
                    break;
                // From 36 tiles on, only the 7x7 and 8x8 buttons remain gated: 36 leaves both off,
                // 49 enables 7x7, and 64 enables all buttons.
                case 36:
                    {
                        RatioOne.Enabled = true;
                        RatioFour.Enabled = true;
                        RatioNine.Enabled = true;
                        RatioSixteen.Enabled = true;
                        RatioTwentyFive.Enabled = true;
                        RatioThirtySix.Enabled = true;
                        Ratio_Custom_7x7.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioCustom_6.Enabled = true;
                        RatioCustom_8.Enabled = true;
                        Ratio_Custom_13.Enabled = true;
                        RatioCustom_10.Enabled = true;
                        Ratio_Custom10_2.Enabled = true;
                        Ratio_Custom_11.Enabled = true;
                        CustomBt6.Enabled = true;
                        CustomBt12.Enabled = true;
                        CustomBt20.Enabled = true;
                        CustomBt30.Enabled = true;
                        Ratio_Custom_16_1_15.Enabled = true;
                        Ratio_Custom_20.Enabled = true;
                        BtnOnetoFourMapMode.Enabled = true;
                        BtnOnetoSevenMapMode.Enabled = true;
                        BtnOnetoFiveMapMode.Enabled = true;
                        BtnOnetoTwentyMapMode.Enabled = true;
                        BtnOnetoTreeMapMode.Enabled = true;
                        MapMode_1_16.Enabled = true;
                        MapMode_1_20.Enabled = true;
                        MapMode_1_9.Enabled = true;
                        MapMode_1_11.Enabled = true;
                    }
                    break;
                case 49:
                    {
                        RatioOne.Enabled = true;
                        RatioFour.Enabled = true;
                        RatioNine.Enabled = true;
                        RatioSixteen.Enabled = true;
                        RatioTwentyFive.Enabled = true;
                        RatioThirtySix.Enabled = true;
                        Ratio_Custom_7x7.Enabled = true;
                        Ratio_Custom_8x8.Enabled = false;
                        Ratio_Custom_8x8.Enabled = false;
                        RatioCustom_6.Enabled = true;
                        RatioCustom_8.Enabled = true;
                        Ratio_Custom_13.Enabled = true;
                        RatioCustom_10.Enabled = true;
                        Ratio_Custom10_2.Enabled = true;
                        Ratio_Custom_11.Enabled = true;
                        CustomBt6.Enabled = true;
                        CustomBt12.Enabled = true;
                        CustomBt20.Enabled = true;
                        CustomBt30.Enabled = true;
                        Ratio_Custom_16_1_15.Enabled = true;
                        Ratio_Custom_20.Enabled = true;
                        BtnOnetoFourMapMode.Enabled = true;
                        BtnOnetoSevenMapMode.Enabled = true;
                        BtnOnetoFiveMapMode.Enabled = true;
                        BtnOnetoTwentyMapMode.Enabled = true;
                        BtnOnetoTreeMapMode.Enabled = true;
                        MapMode_1_16.Enabled = true;
                        MapMode_1_20.Enabled = true;
                        MapMode_1_9.Enabled = true;
                        MapMode_1_11.Enabled = true;
                    }
                    break;
                case 64:
                    {
                        RatioOne.Enabled = true;
                        RatioFour.Enabled = true;
                        RatioNine.Enabled = true;
                        RatioSixteen.Enabled = true;
                        RatioTwentyFive.Enabled = true;
                        RatioThirtySix.Enabled = true;
                        Ratio_Custom_7x7.Enabled = true;
                        Ratio_Custom_8x8.Enabled = true;
                        Ratio_Custom_8x8.Enabled = true;
                        RatioCustom_6.Enabled = true;
                        RatioCustom_8.Enabled = true;
                        Ratio_Custom_13.Enabled = true;
                        RatioCustom_10.Enabled = true;
                        Ratio_Custom10_2.Enabled = true;
                        Ratio_Custom_11.Enabled = true;
                        CustomBt6.Enabled = true;
                        CustomBt12.Enabled = true;
                        CustomBt20.Enabled = true;
                        CustomBt30.Enabled = true;
                        Ratio_Custom_16_1_15.Enabled = true;
                        Ratio_Custom_20.Enabled = true;
                        BtnOnetoFourMapMode.Enabled = true;
                        BtnOnetoSevenMapMode.Enabled = true;
                        BtnOnetoFiveMapMode.Enabled = true;
                        BtnOnetoTwentyMapMode.Enabled = true;
                        BtnOnetoTreeMapMode.Enabled = true;
                        MapMode_1_16.Enabled = true;
                        MapMode_1_20.Enabled = true;
                        MapMode_1_9.Enabled = true;
                        MapMode_1_11.Enabled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Records the screen mode and rearranges the popup. 4x4OUTPUT shows the grid buttons and
        /// hides the map ones. The digital map, free map and virtual matrix modes hide the grid
        /// buttons and pack the map buttons at the top. Any other mode value only updates
        /// m_ScreenMode.
        /// </summary>
        public void SetScreenMode(CommonLib.SCREEN_MODE _mode)
        {
            m_ScreenMode = _mode;
            if (CommonLib.SCREEN_MODE.SCREEN_MODE_4x4OUTPUT == m_ScreenMode)
            {
                // For setup users this block is skipped, so the grid buttons' visibility and the
                // form size stay as OnCreateControl or an earlier call left them.
                if (CommonLib.MAN_TYPE.eSETUP != m_ManType )
                {
                    Ratio_Custom_8x8.Visible = true;
                    Ratio_Custom_7x7.Visible = true;
                    Ratio_Custom_13.Visible = true;
                    Ratio_Custom_11.Visible = true;
                    Ratio_Custom10_2.Visible = true;
                    RatioCustom_10.Visible = true;
                    RatioCustom_8.Visible = true;
                    RatioCustom_6.Visible = true;
                    RatioTwentyFive.Visible = true;
                    RatioThirtySix.Visible = true;
                    RatioFour.Visible = true;
                    RatioOne.Visible = true;
                    RatioSixteen.Visible = true;
                    RatioNine.Visible = true;
                    CustomBt6.Visible = true;
                    CustomBt12.Visible = true;
                    CustomBt20.Visible = true;
                    CustomBt30.Visible = true;
                    Ratio_Custom_16_1_15.Visible = true;
                    Ratio_Custom_20.Visible = true;


                    // A height of 154 fits the 16:9 row at y=125 (bottom at 146) with a small
                    // margin.
                    ClientSize = new System.Drawing.Size(199, 154);
                }
                // The map group is hidden for both user types in grid mode, including the
                // mode-change button.
                BtnFreeMapMode.Visible = false;
                BtnOnetoFourMapMode.Visible = false;
                BtnOnetoSevenMapMode.Visible = false;
                BtnOnetoFiveMapMode.Visible = false;
                BtnOnetoTwentyMapMode.Visible = false;
                BtnOnetoTreeMapMode.Visible = false;
                MapMode_1_16.Visible = false;
                MapMode_1_20.Visible = false;
                MapMode_1_9.Visible = false;
                MapMode_1_11.Visible = false;
                Maplabel.Visible = false;
                FourThreelabel.Visible = true;
                SixteenNinelabel.Visible = true;
                m_btModeChange.Visible = false;
            }
            else if (CommonLib.SCREEN_MODE.SCREEN_MODE_DIGITALMAP == m_ScreenMode ||
                CommonLib.SCREEN_MODE.SCREEN_MODE_FREEMAP == m_ScreenMode ||
                CommonLib.SCREEN_MODE.SCREEN_MODE_VIRTUAL_MATRIX == m_ScreenMode )
            {
                // All twenty grid buttons and both ratio labels are hidden before the map buttons
                // are shown, so only one group is visible at a time.
                Ratio_Custom_8x8.Visible = false;
                Ratio_Custom_7x7.Visible = false;
                Ratio_Custom_13.Visible = false;
                Ratio_Custom_11.Visible = false;
                Ratio_Custom10_2.Visible = false;
                RatioCustom_10.Visible = false;
                RatioCustom_8.Visible = false;
                RatioCustom_6.Visible = false;
                RatioTwentyFive.Visible = false;
                RatioThirtySix.Visible = false;
                RatioFour.Visible = false;
                RatioOne.Visible = false;
                RatioSixteen.Visible = false;
                RatioNine.Visible = false;
                CustomBt6.Visible = false;
                CustomBt12.Visible = false;
                CustomBt20.Visible = false;
                CustomBt30.Visible = false;
                Ratio_Custom_16_1_15.Visible = false;
                Ratio_Custom_20.Visible = false;
                FourThreelabel.Visible = false;
                SixteenNinelabel.Visible = false;
                Maplabel.Visible = true;
                BtnFreeMapMode.Visible = true;
                BtnOnetoFourMapMode.Visible = true;
                BtnOnetoSevenMapMode.Visible = true;
                BtnOnetoFiveMapMode.Visible = true;
                BtnOnetoTwentyMapMode.Visible = true;
                BtnOnetoTreeMapMode.Visible = true;
                MapMode_1_16.Visible = true;
                MapMode_1_20.Visible = true;
                MapMode_1_9.Visible = true;
                MapMode_1_11.Visible = true;
                m_btModeChange.Visible = true;
                // The designer places the map group below the grid area (y 167 to 226); here it
                // moves into the top rows. For example, BtnFreeMapMode goes from (51, 168) to (50,
                // 6), and Maplabel takes the 4:3 label's spot at (7, 11).
                this.Maplabel.Location = new System.Drawing.Point(7, 11);
                this.BtnFreeMapMode.Location = new System.Drawing.Point(50, 6);
                this.BtnOnetoFourMapMode.Location = new System.Drawing.Point(85, 6);
                this.BtnOnetoSevenMapMode.Location = new System.Drawing.Point(120, 6);
                this.BtnOnetoFiveMapMode.Location = new System.Drawing.Point(155, 6);
                this.BtnOnetoTwentyMapMode.Location = new System.Drawing.Point(50, 33);
                this.BtnOnetoTreeMapMode.Location = new System.Drawing.Point(85, 33);
                this.MapMode_1_16.Location = new System.Drawing.Point(120, 33);
                this.MapMode_1_20.Location = new System.Drawing.Point(155, 33);
                this.MapMode_1_9.Location = new System.Drawing.Point(50, 61);
                this.MapMode_1_11.Location = new System.Drawing.Point(85, 61);
                // The mode-change button sits at the end of the third map row, after MapMode_1_11.
                this.m_btModeChange.Location = new System.Drawing.Point(155, 61);

                // A height of 94 covers the three map rows, the last of which ends at 61 + 21 =
                // 82.
                ClientSize = new System.Drawing.Size(199, 94);

                //vm 에서는 맵만 띄어주어야 하므로 나머지 버튼들이 disalbe 돼서 나타나야 한다.
                if (CommonLib.SCREEN_MODE.SCREEN_MODE_VIRTUAL_MATRIX == m_ScreenMode)
                {
                    // Disabling here overrides anything SetMaxTileInfo enabled; m_btModeChange is
                    // left enabled so the user can still leave map mode.
                    this.BtnFreeMapMode.Enabled = false;
                    this.BtnOnetoFourMapMode.Enabled = false;
                    this.BtnOnetoSevenMapMode.Enabled =false;
                    this.BtnOnetoFiveMapMode.Enabled = false;
                    this.BtnOnetoTwentyMapMode.Enabled = false;
                    this.BtnOnetoTreeMapMode.Enabled = false;
                    this.MapMode_1_16.Enabled = false;
                    this.MapMode_1_20.Enabled = false;
                    this.MapMode_1_9.Enabled = false;
                    this.MapMode_1_11.Enabled = false;
                }
                else
                {
                    // This branch re-enables every map button, including ones SetMaxTileInfo
                    // disabled for a small tile count, so calling SetMaxTileInfo after
                    // SetScreenMode is what restores that limit.
                    this.BtnFreeMapMode.Enabled = true;
                    this.BtnOnetoFourMapMode.Enabled = true;
                    this.BtnOnetoSevenMapMode.Enabled = true;
                    this.BtnOnetoFiveMapMode.Enabled = true;
                    this.BtnOnetoTwentyMapMode.Enabled = true;
                    this.BtnOnetoTreeMapMode.Enabled = true;
                    this.MapMode_1_16.Enabled = true;
                    this.MapMode_1_20.Enabled = true;
                    this.MapMode_1_9.Enabled = true;
                    this.MapMode_1_11.Enabled = true;
                }
            }
        }
        /// <summary>
        /// The highlight image is 35x31 against a 25x21 button, so offsetting by 5 px centres it
        /// with a 5 px margin on each side. For example, a button at (50, 6) puts the box at (45,
        /// 1), the designer's starting spot.
        /// </summary>
        public void SetSelectedBoxLocaiont(Point pt)
        {
            m_PicSelectedBox.Location = new Point(pt.X - 5, pt.Y - 5);
        }
        /// <summary>
        /// Casts the event's screen id number straight to SCREEN_MODE, so the integer is used
        /// unchanged as an enum value; that value then decides which branch SetCurrentLayoutPattern
        /// takes.
        /// </summary>
        private void DisplayRatioForm_OnNotifySelectedTileStatus(object sender, TileEventArgs args)
        {
                m_ScreenMode = (SCREEN_MODE)args.nScreenID;
        
        }

        /// <summary>
        /// Records a pattern set from outside and moves the highlight without invoking the callback
        /// or touching the screen. Patterns that exist in both groups pick their button from
        /// m_ScreenMode; a mode matching neither branch, or a pattern with no case, leaves the
        /// highlight where it was.
        /// </summary>
        public void SetCurrentLayoutPattern(LAYOUT_PATTERN _layout)
        {
            m_LayoutPattern = _layout;
            switch (_layout)
            {
                case LAYOUT_PATTERN.PATTERN_VM_2x2:
                    // Locations are read at call time, so the box follows buttons that
                    // OnCreateControl or SetScreenMode have moved.
                    SetSelectedBoxLocaiont(Ratio_Custom_7x7.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_VM_3x3:
                    SetSelectedBoxLocaiont(Ratio_Custom_8x8.Location);
                    break;
                // PATTERN_1x1 means RatioOne in grid mode and BtnFreeMapMode in free map mode,
                // matching BtnFreeMapMode_Click; in digital map mode it moves nothing.
                case LAYOUT_PATTERN.PATTERN_1x1:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT)
                        SetSelectedBoxLocaiont(RatioOne.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_FREEMAP)
                        SetSelectedBoxLocaiont(BtnFreeMapMode.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_4x4:
                    SetSelectedBoxLocaiont(RatioSixteen.Location);
                    break;
                // In digital map mode PATTERN_2x2 is the BtnOnetoTreeMapMode layout, the same
                // pattern that button's click handler sends.
                case LAYOUT_PATTERN.PATTERN_2x2:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT)
                        SetSelectedBoxLocaiont(RatioFour.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_DIGITALMAP)
                        SetSelectedBoxLocaiont(BtnOnetoTreeMapMode.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_5x5:
                    SetSelectedBoxLocaiont(RatioTwentyFive.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_6x6:
                    SetSelectedBoxLocaiont(RatioThirtySix.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_3x3:
                    SetSelectedBoxLocaiont(RatioNine.Location);
                    break;

                // PATTERN_VM_1_6 is shared by RatioCustom_6 and BtnOnetoFiveMapMode; only the
                // screen mode tells them apart.
                case LAYOUT_PATTERN.PATTERN_VM_1_6:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT)
                        SetSelectedBoxLocaiont(RatioCustom_6.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_DIGITALMAP)
                        SetSelectedBoxLocaiont(BtnOnetoFiveMapMode.Location);
                    break;
                // PATTERN_VM_1_8 maps to RatioCustom_8 in grid mode and to BtnOnetoSevenMapMode in
                // digital map mode, mirroring BtnOnetoSevenMapMode_Click.
                case LAYOUT_PATTERN.PATTERN_VM_1_8:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT)
                        SetSelectedBoxLocaiont(RatioCustom_8.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_DIGITALMAP)
                        SetSelectedBoxLocaiont(BtnOnetoSevenMapMode.Location);
                    break;
                // PATTERN_VM_1_10 is shared with MapMode_1_9, whose click handler sends this
                // pattern.
                case LAYOUT_PATTERN.PATTERN_VM_1_10:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT)
                        SetSelectedBoxLocaiont(RatioCustom_10.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_DIGITALMAP)
                        SetSelectedBoxLocaiont(MapMode_1_9.Location);
                    break;
                // Has no map-mode counterpart, so Ratio_Custom10_2 is chosen in every mode.
                case LAYOUT_PATTERN.PATTERN_VM_1_A_12:
                    SetSelectedBoxLocaiont(Ratio_Custom10_2.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_VM_1_13:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT)
                        SetSelectedBoxLocaiont(Ratio_Custom_13.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_DIGITALMAP)
                        SetSelectedBoxLocaiont(BtnOnetoTwentyMapMode.Location);
                    break;
                // PATTERN_VM_1_B_12 is the grid button Ratio_Custom_11 or the map button
                // MapMode_1_11.
                case LAYOUT_PATTERN.PATTERN_VM_1_B_12:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT )
                        SetSelectedBoxLocaiont(Ratio_Custom_11.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_DIGITALMAP)
                        SetSelectedBoxLocaiont(MapMode_1_11.Location);
                    break;
                // The four 16:9 patterns have only grid buttons, so they are chosen regardless of
                // mode.
                case LAYOUT_PATTERN.PATTERN_VM_1_12:
                    SetSelectedBoxLocaiont(CustomBt6.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_VM_1_14:
                    SetSelectedBoxLocaiont(CustomBt12.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_VM_1_20:
                    SetSelectedBoxLocaiont(CustomBt20.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_VM_1_30:
                    SetSelectedBoxLocaiont(CustomBt30.Location);
                    break;

                // PATTERN_ONE_2x2 is sent only by BtnOnetoFourMapMode_Click, so it always selects
                // that button.
                case LAYOUT_PATTERN.PATTERN_ONE_2x2:
                    SetSelectedBoxLocaiont(BtnOnetoFourMapMode.Location);
                    break;
                // PATTERN_VM_1_17 and PATTERN_VM_1_21 are each shared by one grid button and one
                // map button (MapMode_1_16, MapMode_1_20).
                case LAYOUT_PATTERN.PATTERN_VM_1_17:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT)
                        SetSelectedBoxLocaiont(Ratio_Custom_16_1_15.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_DIGITALMAP)
                        SetSelectedBoxLocaiont(MapMode_1_16.Location);
                    break;
                case LAYOUT_PATTERN.PATTERN_VM_1_21:
                    if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_4x4OUTPUT)
                        SetSelectedBoxLocaiont(Ratio_Custom_20.Location);
                    else if (m_ScreenMode == SCREEN_MODE.SCREEN_MODE_DIGITALMAP)
                        SetSelectedBoxLocaiont(MapMode_1_20.Location);
                    break;
            }

        }
        /// <summary>
        /// Each grid handler follows the same order: SettingScreenMode (which notifies and hides
        /// the form), then the highlight move, so the new highlight appears the next time the popup
        /// is shown.
        /// </summary>
        private void Ratio_Custom_7x7_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_2x2);
            this.SetSelectedBoxLocaiont(this.Ratio_Custom_7x7.Location);
        }

        /// <summary>
        /// 8x8 button sends PATTERN_VM_3x3 in grid mode, the counterpart of 7x7's PATTERN_VM_2x2.
        /// </summary>
        private void Ratio_Custom_8x8_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_3x3);
            this.SetSelectedBoxLocaiont(this.Ratio_Custom_8x8.Location);
        }


        /// <summary>
        /// Single view, in grid mode.
        /// </summary>
        private void RatioOne_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_1x1);
            this.SetSelectedBoxLocaiont(this.RatioOne.Location);
        }

        /// <summary>
        /// Four tiles, in grid mode.
        /// </summary>
        private void RatioFour_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_2x2);
            this.SetSelectedBoxLocaiont(this.RatioFour.Location);
        }

        /// <summary>
        /// Twenty-five tiles, in grid mode.
        /// </summary>
        private void RatioTwentyFive_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_5x5);
            this.SetSelectedBoxLocaiont(this.RatioTwentyFive.Location);
        }

        /// <summary>
        /// Sixteen tiles, in grid mode.
        /// </summary>
        private void RatioSixteen_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT, 
                LAYOUT_PATTERN.PATTERN_4x4);
            this.SetSelectedBoxLocaiont(this.RatioSixteen.Location);
        }

        /// <summary>
        /// Thirty-six tiles, in grid mode.
        /// </summary>
        private void RatioThirtySix_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_6x6);
            this.SetSelectedBoxLocaiont(this.RatioThirtySix.Location);
        }

        /// <summary>
        /// Nine tiles, in grid mode.
        /// </summary>
        private void RatioNine_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_3x3);
            this.SetSelectedBoxLocaiont(this.RatioNine.Location);
        }

        /// <summary>
        /// Sends the same pattern BtnOnetoFiveMapMode sends, but with 4x4OUTPUT as the mode.
        /// </summary>
        private void RatioCustom_6_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_6);
            this.SetSelectedBoxLocaiont(this.RatioCustom_6.Location);
        }

        /// <summary>
        /// Sends the same pattern BtnOnetoSevenMapMode sends, but with 4x4OUTPUT as the mode.
        /// </summary>
        private void RatioCustom_8_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_8);
            this.SetSelectedBoxLocaiont(this.RatioCustom_8.Location);
        }

        /// <summary>
        /// Sends the pattern MapMode_1_9 sends in digital map mode.
        /// </summary>
        private void RatioCustom_10_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_10);
            this.SetSelectedBoxLocaiont(this.RatioCustom_10.Location);
        }

        /// <summary>
        /// Sends PATTERN_VM_1_A_12, which no map button uses.
        /// </summary>
        private void Ratio_Custom10_2_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_A_12);
            this.SetSelectedBoxLocaiont(this.Ratio_Custom10_2.Location);
        }

        /// <summary>
        /// Sends the pattern BtnOnetoTwentyMapMode sends in digital map mode.
        /// </summary>
        private void Ratio_Custom_13_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_13);
            this.SetSelectedBoxLocaiont(this.Ratio_Custom_13.Location);
        }

        /// <summary>
        /// Sends the pattern MapMode_1_11 sends in digital map mode.
        /// </summary>
        private void Ratio_Custom_11_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_B_12);
            this.SetSelectedBoxLocaiont(this.Ratio_Custom_11.Location);
        }
 
    #region WndProc
        /// <summary>
        /// WndProc
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Only WM_ACTIVATE gets special handling; every other message goes to the base once,
            // below the switch.
            switch (m.Msg)
            {
                case WM_ACTIVATE:
                    // A wParam of 0 means the window is losing activation, so the popup hides when
                    // the user clicks elsewhere.
                    if ((int)m.WParam == 0)
                        Hide();
                    base.WndProc(ref m);
                    break;
            }
            // Passes every message, handled or not, on to the base form procedure.
            base.WndProc(ref m);
        }
        #endregion WndProc

        #region 자식 폼을 표시한다 (DisplayRatioForm_Paint)
        /// <summary>
        /// 자식 폼을 표시한다 (DisplayRatioForm_Paint)
        /// </summary>
        private void DisplayRatioForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws a separator between the 4:3 grid and the 16:9 row, then a 1 px black outline,
            // since the borderless form has no frame of its own.
            Graphics graphic = e.Graphics;
            
            if (CommonLib.MAN_TYPE.eSETUP == m_ManType)
            {
                // For setup users, y=87 falls between the compact rows ending at 82 and the moved
                // 16:9 row at 95.
                graphic.DrawLine(System.Drawing.Pens.Black, 20, 87, 189, 87);
            }
            else
            {
                // Otherwise y=118 falls between the last 4:3 row (88 to 109) and the 16:9 row at
                // 125.
                graphic.DrawLine(System.Drawing.Pens.Black, 20, 118, 189, 118);
            }

            // A new pen is made for each paint and disposed at the end; the shared Pens.Black used
            // above is a system pen and is not disposed.
            Pen outlineColor = new Pen(Color.Black, 1);
            // The bottom edge is drawn on two rows and the left and right edges on columns 0 and
            // Width-1, all computed from the current size, so the outline follows each ClientSize
            // change.
            e.Graphics.DrawLine(outlineColor, new Point(0, Height), new Point(Width, Height));
            e.Graphics.DrawLine(outlineColor, new Point(0, Height - 1), new Point(Width, Height - 1));
            e.Graphics.DrawLine(outlineColor, new Point(0, 0), new Point(0, Height));
            e.Graphics.DrawLine(outlineColor, new Point(Width - 1, 0), new Point(Width - 1, Height));
            outlineColor.Dispose();
        }
        #endregion

        /// <summary>
        /// CustomBt6 is the 16:9 six-split button and sends PATTERN_VM_1_12.
        /// </summary>
        private void CustomBt6_Click(object sender, EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_12);
            SetSelectedBoxLocaiont(CustomBt6.Location);
        }


        /// <summary>
        /// CustomBt12 sends PATTERN_VM_1_14.
        /// </summary>
        private void CustomBt12_Click(object sender, EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_14);
            SetSelectedBoxLocaiont(CustomBt12.Location);
        }

        /// <summary>
        /// CustomBt20 sends PATTERN_VM_1_20.
        /// </summary>
        private void CustomBt20_Click(object sender, EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_20);
            SetSelectedBoxLocaiont(CustomBt20.Location);
        }

        /// <summary>
        /// CustomBt30 sends PATTERN_VM_1_30.
        /// </summary>
        private void CustomBt30_Click(object sender, EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_30);
            SetSelectedBoxLocaiont(CustomBt30.Location);
        }
        public void AddItemClickEventHandler(EventHandler e)
        {
            // Assignment, not +=, so only one callback is kept: a second call replaces the first,
            // and null removes it.
            ItemClickEventHandler = e;
        }

        /// <summary>
        /// Invoked by SettingScreenMode on every button choice, with the chosen LAYOUT_PATTERN as
        /// the sender argument.
        /// </summary>
        private EventHandler ItemClickEventHandler;

        /// <summary>
        /// 화면 모드 지정
        /// </summary>
        /// <param name="_mode">구분되는 화면 모드 지정</param>
        public void SettingScreenMode(CommonLib.SCREEN_MODE _mode, LAYOUT_PATTERN layoutpattern)
        {
            
            // The pattern is recorded before the callback runs, so a callback reading
            // LayoutPattern already sees the new value. The _mode argument is not stored into
            // m_ScreenMode.
            m_LayoutPattern = layoutpattern;
            if (ItemClickEventHandler != null)
            {
                // The sender passed is the boxed pattern value, not the form, so callbacks must
                // cast sender to LAYOUT_PATTERN.
                ItemClickEventHandler(m_LayoutPattern, new System.EventArgs());
            }
            // Only 4x4OUTPUT, DIGITALMAP and FREEMAP are forwarded to screen 0. Other modes, such
            // as virtual matrix, still fire the callback and hide the form but do not change the
            // screen.
            if (Ref_lstscreen != null)
            {
                if (CommonLib.SCREEN_MODE.SCREEN_MODE_4x4OUTPUT == _mode)
                {
                    if (Ref_lstscreen.Count > 0)
                        Ref_lstscreen[0].SetLayoutPattern(CommonLib.SCREEN_MODE.SCREEN_MODE_4x4OUTPUT, layoutpattern);
                }
                else if (CommonLib.SCREEN_MODE.SCREEN_MODE_DIGITALMAP == _mode)
                {
                    if (Ref_lstscreen.Count > 0)
                        Ref_lstscreen[0].SetLayoutPattern(CommonLib.SCREEN_MODE.SCREEN_MODE_DIGITALMAP, layoutpattern);
                }
                else if (CommonLib.SCREEN_MODE.SCREEN_MODE_FREEMAP == _mode)
                {
                    if (Ref_lstscreen.Count > 0)
                        Ref_lstscreen[0].SetLayoutPattern(CommonLib.SCREEN_MODE.SCREEN_MODE_FREEMAP, layoutpattern);
                }
            }
            // The popup hides after every choice, even when no screen list is attached.
            this.Hide();
        }
        /// <summary>
        /// The free map button sends PATTERN_1x1 in FREEMAP mode, which SetCurrentLayoutPattern
        /// maps back to this button.
        /// </summary>
        private void BtnFreeMapMode_Click(object sender, System.EventArgs e)
        {

            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_FREEMAP,
                LAYOUT_PATTERN.PATTERN_1x1);
            this.SetSelectedBoxLocaiont(this.BtnFreeMapMode.Location);
        }


        /// <summary>
        /// Sends PATTERN_ONE_2x2 in digital map mode.
        /// </summary>
        private void BtnOnetoFourMapMode_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
                LAYOUT_PATTERN.PATTERN_ONE_2x2);
            this.SetSelectedBoxLocaiont(this.BtnOnetoFourMapMode.Location);
        }

        /// <summary>
        /// Digital map with PATTERN_VM_1_8, shared with RatioCustom_8.
        /// </summary>
        private void BtnOnetoSevenMapMode_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
                LAYOUT_PATTERN.PATTERN_VM_1_8);
            this.SetSelectedBoxLocaiont(this.BtnOnetoSevenMapMode.Location);
        }

        /// <summary>
        /// Digital map with PATTERN_VM_1_6, shared with RatioCustom_6.
        /// </summary>
        private void BtnOnetoFiveMapMode_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
                LAYOUT_PATTERN.PATTERN_VM_1_6);
            this.SetSelectedBoxLocaiont(this.BtnOnetoFiveMapMode.Location);
        }

        /// <summary>
        /// Digital map with PATTERN_VM_1_13, shared with Ratio_Custom_13.
        /// </summary>
        private void BtnOnetoTwentyMapMode_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
                LAYOUT_PATTERN.PATTERN_VM_1_13);
            this.SetSelectedBoxLocaiont(this.BtnOnetoTwentyMapMode.Location);
        }

        /// <summary>
        /// Digital map with PATTERN_2x2, shared with RatioFour.
        /// </summary>
        private void BtnOnetoTreeMapMode_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
                LAYOUT_PATTERN.PATTERN_2x2);
            this.SetSelectedBoxLocaiont(this.BtnOnetoTreeMapMode.Location);
        }

        

        /// <summary>
        /// Grid mode with PATTERN_VM_1_17, the same pattern MapMode_16_Click sends in digital map
        /// mode.
        /// </summary>
        private void Ratio_Custom_16_1_15_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_17);
            this.SetSelectedBoxLocaiont(this.Ratio_Custom_16_1_15.Location);
            // The form was already hidden inside SettingScreenMode; this call runs after the
            // highlight move.
            this.Hide();
        }

        /// <summary>
        /// Grid mode with PATTERN_VM_1_21, shared with MapMode_1_20.
        /// </summary>
        private void Ratio_Custom_20_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_4x4OUTPUT,
                LAYOUT_PATTERN.PATTERN_VM_1_21);
            this.SetSelectedBoxLocaiont(this.Ratio_Custom_20.Location);
            this.Hide();
        }
        /// <summary>
        /// Wired to the MapMode_1_16 button; digital map with PATTERN_VM_1_17.
        /// </summary>
        private void MapMode_16_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
            LAYOUT_PATTERN.PATTERN_VM_1_17);
            this.SetSelectedBoxLocaiont(this.MapMode_1_16.Location);
            this.Hide();
        }

        /// <summary>
        /// Wired to the MapMode_1_20 button; digital map with PATTERN_VM_1_21.
        /// </summary>
        private void MapMode_20_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
                LAYOUT_PATTERN.PATTERN_VM_1_21);
            this.SetSelectedBoxLocaiont(this.MapMode_1_20.Location);
            this.Hide();
        }

        /// <summary>
        /// Digital map with PATTERN_VM_1_10, shared with RatioCustom_10.
        /// </summary>
        private void MapMode_1_9_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
                LAYOUT_PATTERN.PATTERN_VM_1_10);
            this.SetSelectedBoxLocaiont(this.MapMode_1_9.Location);
            this.Hide();
        }

        /// <summary>
        /// Digital map with PATTERN_VM_1_B_12, shared with Ratio_Custom_11.
        /// </summary>
        private void MapMode_1_11_Click(object sender, System.EventArgs e)
        {
            SettingScreenMode(SCREEN_MODE.SCREEN_MODE_DIGITALMAP,
                LAYOUT_PATTERN.PATTERN_VM_1_B_12);
            this.SetSelectedBoxLocaiont(this.MapMode_1_11.Location);
            this.Hide();

        }
        /// <summary>
        /// 한 화면에 표시할 최대 타일 수
        /// </summary>
        public int MaxTile
        {
            // Defaults to 16 and is overwritten by every SetMaxTileInfo call, whatever its value.
            get { return m_nMaxTile; }
            set { m_nMaxTile = value; }
        }
 
        /// <summary>
        /// Returns screen 0 to the camera grid: builds a new Layout in 4x4OUTPUT mode and picks the
        /// largest square grid that fits MaxTile. This path bypasses SettingScreenMode, so neither
        /// the callback nor LayoutPattern nor the highlight is updated.
        /// </summary>
        private void m_btModeChange_Click(object sender, EventArgs e)
        {
            CommonLib.Channels.Layout currentLayout = new CommonLib.Channels.Layout();
            if (Ref_lstscreen != null 
                && Ref_lstscreen.Count >0 )
            {
                Ref_lstscreen[0].GetLayout();
                currentLayout.m_nScreenMode = SCREEN_MODE.SCREEN_MODE_4x4OUTPUT;
                
                // Only 1, 4 and 9 get their own grid; every other value, including 0, 2 or 36,
                // falls to 4x4. For example, MaxTile 36 yields PATTERN_4x4.
                if (MaxTile == 1)
                {
                    currentLayout.m_nPattern = LAYOUT_PATTERN.PATTERN_1x1;
                }
                else if (MaxTile == 4)
                {
                    currentLayout.m_nPattern = LAYOUT_PATTERN.PATTERN_2x2;
                }
                else if (MaxTile == 9)
                {
                    currentLayout.m_nPattern = LAYOUT_PATTERN.PATTERN_3x3;
                }
                else// 16 or more
                {
                    currentLayout.m_nPattern = LAYOUT_PATTERN.PATTERN_4x4;
                }

                // The new layout goes straight to screen 0 with the second argument false.
                Ref_lstscreen[0].SetLayout(currentLayout,false);
            

            }
            // Hides the popup even when no screen list is attached.
            this.Hide();

        }


        #region Windows Form 디자이너에서 생성한 코드

        #region 프로그램 종료시 실행되는 함수 (Dispose)
        /// <summary>
        /// 프로그램 종료시 실행되는 함수 (Dispose)
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose; then the base form
            // is disposed before the field cleanup below.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            // This cleanup runs whether disposing is true or false; each field is nulled after its
            // Dispose, so a second Dispose call skips it.
            if (null != RatioOne)
            {
                RatioOne.Dispose();
                RatioOne = null;
            }
            if (null != RatioFour)
            {
                RatioFour.Dispose();
                RatioFour = null;
            }
            if (null != RatioNine)
            {
                RatioNine.Dispose();
                RatioNine = null;
            }
            if (null != RatioSixteen)
            {
                RatioSixteen.Dispose();
                RatioSixteen = null;
            }
            if (null != RatioTwentyFive)
            {
                RatioTwentyFive.Dispose();
                RatioTwentyFive = null;
            }
            if (null != RatioThirtySix)
            {
                RatioThirtySix.Dispose();
                RatioThirtySix = null;
            }
            if (null != RatioCustom_8)
            {
                RatioCustom_8.Dispose();
                RatioCustom_8 = null;
            }
            if (null != RatioCustom_10)
            {
                RatioCustom_10.Dispose();
                RatioCustom_10 = null;
            }
            if (null != Ratio_Custom10_2)
            {
                Ratio_Custom10_2.Dispose();
                Ratio_Custom10_2 = null;
            }
            if (null != Ratio_Custom_11)
            {
                Ratio_Custom_11.Dispose();
                Ratio_Custom_11 = null;
            }
            if (null != Ratio_Custom_13)
            {
                Ratio_Custom_13.Dispose();
                Ratio_Custom_13 = null;
            }

            if (null != FourThreelabel)
            {
                FourThreelabel.Dispose();
                FourThreelabel = null;
            }

            if (null != SixteenNinelabel)
            {
                SixteenNinelabel.Dispose();
                SixteenNinelabel = null;
            }

            if (null != CustomBt6)
            {
                CustomBt6.Dispose();
                CustomBt6 = null;
            }
            if (null != CustomBt12)
            {
                CustomBt12.Dispose();
                CustomBt12 = null;
            }
            if (null != CustomBt20)
            {
                CustomBt20.Dispose();
                CustomBt20 = null;
            }
            if (null != CustomBt30)
            {
                CustomBt30.Dispose();
                CustomBt30 = null;
            }
            if (null != BtnFreeMapMode)
            {
                BtnFreeMapMode.Dispose();
                BtnFreeMapMode = null;
            }
            if (null != BtnOnetoFourMapMode)
            {
                BtnOnetoFourMapMode.Dispose();
                BtnOnetoFourMapMode = null;
            }
            if (null != BtnOnetoSevenMapMode)
            {
                BtnOnetoSevenMapMode.Dispose();
                BtnOnetoSevenMapMode = null;
            }
            if (null != BtnOnetoFiveMapMode)
            {
                BtnOnetoFiveMapMode.Dispose();
                BtnOnetoFiveMapMode = null;
            }
            if (null != BtnOnetoTwentyMapMode)
            {
                BtnOnetoTwentyMapMode.Dispose();
                BtnOnetoTwentyMapMode = null;
            }
            if (null != BtnOnetoTreeMapMode)
            {
                BtnOnetoTreeMapMode.Dispose();
                BtnOnetoTreeMapMode = null;
            }
            if (null != Maplabel)
            {
                Maplabel.Dispose();
                Maplabel = null;
            }

            if (null != Ratio_Custom_8x8)
            {
                Ratio_Custom_8x8.Dispose();
                Ratio_Custom_8x8 = null;
            }
            if (null != Ratio_Custom_7x7)
            {
                Ratio_Custom_7x7.Dispose();
                Ratio_Custom_7x7 = null;
            }

            if (null != Ratio_Custom_16_1_15)
            {
                Ratio_Custom_16_1_15.Dispose();
                Ratio_Custom_16_1_15 = null;
            }
            if (null != Ratio_Custom_20)
            {
                Ratio_Custom_20.Dispose();
                Ratio_Custom_20 = null;
            }

            if (null != MapMode_1_16)
            {
                MapMode_1_16.Dispose();
                MapMode_1_16 = null;
            }
            if (null != MapMode_1_20)
            {
                MapMode_1_20.Dispose();
                MapMode_1_20 = null;
            }
            if (null != MapMode_1_9)
            {
                MapMode_1_9.Dispose();
                MapMode_1_9 = null;
            }
            if (null != MapMode_1_11)
            {
                MapMode_1_11.Dispose();
                MapMode_1_11 = null;
            }
            if (null != m_btModeChange)
            {
                m_btModeChange.Dispose();
                m_btModeChange = null;
            }
            // The highlight picture box is cleaned up last.
            if (null != m_PicSelectedBox)
            {
                m_PicSelectedBox.Dispose();
                m_PicSelectedBox = null;
            }
        }
        #endregion 프로그램 종료시 실행되는 함수

        /// <summary>
        /// Six square grid buttons, RatioOne through RatioThirtySix, for 1 to 36 tiles in 4:3 grid
        /// mode.
        /// </summary>
        private CommonCustomControlLib.CustomButtonEx RatioOne;
        private CommonCustomControlLib.CustomButtonEx RatioFour;
        private CommonCustomControlLib.CustomButtonEx RatioNine;
        private CommonCustomControlLib.CustomButtonEx RatioSixteen;
        private CommonCustomControlLib.CustomButtonEx RatioTwentyFive;
        private CommonCustomControlLib.CustomButtonEx RatioThirtySix;
        /// <summary>
        /// Uneven 4:3 split buttons; the number in each name does not always equal the pattern's
        /// tile count, so go by the pattern each click handler sends.
        /// </summary>
        private CommonCustomControlLib.CustomButtonEx RatioCustom_6;
        private CommonCustomControlLib.CustomButtonEx RatioCustom_8;
        private CommonCustomControlLib.CustomButtonEx RatioCustom_10;
        private CommonCustomControlLib.CustomButtonEx Ratio_Custom10_2;
        private CommonCustomControlLib.CustomButtonEx Ratio_Custom_11;
        private CommonCustomControlLib.CustomButtonEx Ratio_Custom_13;
        /// <summary>
        /// Labels for the 4:3 and 16:9 groups; SetScreenMode hides both in map modes.
        /// </summary>
        private System.Windows.Forms.Label FourThreelabel;
        private System.Windows.Forms.Label SixteenNinelabel;
        /// <summary>
        /// The 16:9 row; setup users see only the six and twelve buttons.
        /// </summary>
        private CommonCustomControlLib.CustomButtonEx CustomBt6;
        private CommonCustomControlLib.CustomButtonEx CustomBt12;
        private CommonCustomControlLib.CustomButtonEx CustomBt20;
        private CommonCustomControlLib.CustomButtonEx CustomBt30;

        /// <summary>
        /// Map group buttons, hidden in grid mode and moved to the top rows by SetScreenMode in the
        /// map modes.
        /// </summary>
        private CommonCustomControlLib.CustomButtonEx BtnFreeMapMode;
        private CommonCustomControlLib.CustomButtonEx BtnOnetoFourMapMode;
        private CommonCustomControlLib.CustomButtonEx BtnOnetoSevenMapMode;
        private CommonCustomControlLib.CustomButtonEx BtnOnetoFiveMapMode;
        private CommonCustomControlLib.CustomButtonEx BtnOnetoTwentyMapMode;
        private CommonCustomControlLib.CustomButtonEx BtnOnetoTreeMapMode;
        private System.Windows.Forms.Label Maplabel;
        /// <summary>
        /// Grid buttons for the 64 and 49 layouts, enabled only by tile caps of 64 and 49 or up.
        /// </summary>
        private CommonCustomControlLib.CustomButtonEx Ratio_Custom_8x8;
        private CommonCustomControlLib.CustomButtonEx Ratio_Custom_7x7;
        /// <summary>
        /// The 17 and 21 grid layouts, each paired with one map button below.
        /// </summary>
        private CommonCustomControlLib.CustomButtonEx Ratio_Custom_16_1_15;
        private CommonCustomControlLib.CustomButtonEx Ratio_Custom_20;
        /// <summary>
        /// Map layouts enabled by SetMaxTileInfo from 16 tiles (1+9, 1+11) or 25 tiles (1+16,
        /// 1+20).
        /// </summary>
        private CommonCustomControlLib.CustomButtonEx MapMode_1_16;
        private CommonCustomControlLib.CustomButtonEx MapMode_1_20;
        private CommonCustomControlLib.CustomButtonEx MapMode_1_9;
        private CommonCustomControlLib.CustomButtonEx MapMode_1_11;
        /// <summary>
        /// Highlight image placed 5 px up and left of the selected button by
        /// SetSelectedBoxLocaiont.
        /// </summary>
        private System.Windows.Forms.PictureBox m_PicSelectedBox;
        /// <summary>
        /// Leaves map mode for the camera grid; it is visible only in the map modes.
        /// </summary>
        private CommonCustomControlLib.CustomButtonEx m_btModeChange;

        /// <summary>
        ///  디자이너 지원에 필요합니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.Ratio_Custom_8x8 = new CommonCustomControlLib.CustomButtonEx();
            this.Ratio_Custom_7x7 = new CommonCustomControlLib.CustomButtonEx();
            this.BtnFreeMapMode = new CommonCustomControlLib.CustomButtonEx();
            this.BtnOnetoFourMapMode = new CommonCustomControlLib.CustomButtonEx();
            this.BtnOnetoSevenMapMode = new CommonCustomControlLib.CustomButtonEx();
            this.BtnOnetoFiveMapMode = new CommonCustomControlLib.CustomButtonEx();
            this.BtnOnetoTwentyMapMode = new CommonCustomControlLib.CustomButtonEx();
            this.BtnOnetoTreeMapMode = new CommonCustomControlLib.CustomButtonEx();
            this.Ratio_Custom_13 = new CommonCustomControlLib.CustomButtonEx();
            this.Ratio_Custom_11 = new CommonCustomControlLib.CustomButtonEx();
            this.Ratio_Custom10_2 = new CommonCustomControlLib.CustomButtonEx();
            this.RatioCustom_10 = new CommonCustomControlLib.CustomButtonEx();
            this.RatioCustom_8 = new CommonCustomControlLib.CustomButtonEx();
            this.RatioCustom_6 = new CommonCustomControlLib.CustomButtonEx();
            this.RatioTwentyFive = new CommonCustomControlLib.CustomButtonEx();
            this.RatioThirtySix = new CommonCustomControlLib.CustomButtonEx();
            this.RatioFour = new CommonCustomControlLib.CustomButtonEx();
            this.RatioOne = new CommonCustomControlLib.CustomButtonEx();
            this.RatioSixteen = new CommonCustomControlLib.CustomButtonEx();
            this.RatioNine = new CommonCustomControlLib.CustomButtonEx();
            this.FourThreelabel = new System.Windows.Forms.Label();
            this.SixteenNinelabel = new System.Windows.Forms.Label();
            this.CustomBt6 = new CommonCustomControlLib.CustomButtonEx();
            this.CustomBt12 = new CommonCustomControlLib.CustomButtonEx();
            this.CustomBt20 = new CommonCustomControlLib.CustomButtonEx();
            this.CustomBt30 = new CommonCustomControlLib.CustomButtonEx();
            this.Maplabel = new System.Windows.Forms.Label();
            this.Ratio_Custom_16_1_15 = new CommonCustomControlLib.CustomButtonEx();
            this.Ratio_Custom_20 = new CommonCustomControlLib.CustomButtonEx();
            this.MapMode_1_16 = new CommonCustomControlLib.CustomButtonEx();
            this.MapMode_1_20 = new CommonCustomControlLib.CustomButtonEx();
            this.MapMode_1_9 = new CommonCustomControlLib.CustomButtonEx();
            this.MapMode_1_11 = new CommonCustomControlLib.CustomButtonEx();
            this.m_PicSelectedBox = new System.Windows.Forms.PictureBox();
            this.m_btModeChange = new CommonCustomControlLib.CustomButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.m_PicSelectedBox)).BeginInit();
            this.SuspendLayout();
            // 
            // Ratio_Custom_8x8
            // 
            this.Ratio_Custom_8x8.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_64))};
            this.Ratio_Custom_8x8.BtnSelected = false;
            this.Ratio_Custom_8x8.ButtonState = 0;
            this.Ratio_Custom_8x8.ButtonToggled = false;
            this.Ratio_Custom_8x8.ISToggle = false;
            this.Ratio_Custom_8x8.Location = new System.Drawing.Point(120, 61);
            this.Ratio_Custom_8x8.ManualStateChange = false;
            this.Ratio_Custom_8x8.MaximumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_8x8.MinimumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_8x8.Name = "Ratio_Custom_8x8";
            this.Ratio_Custom_8x8.Size = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_8x8.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.Ratio_Custom_8x8.TabIndex = 21;
            this.Ratio_Custom_8x8.Text = "customButtonEx1";
            this.Ratio_Custom_8x8.ToggleON = false;
            this.Ratio_Custom_8x8.ToolTipText = "";
            this.Ratio_Custom_8x8.UseVisualStyleBackColor = true;
            this.Ratio_Custom_8x8.Click += new System.EventHandler(this.Ratio_Custom_8x8_Click);
            // 
            // Ratio_Custom_7x7
            // 
            this.Ratio_Custom_7x7.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_49))};
            this.Ratio_Custom_7x7.BtnSelected = false;
            this.Ratio_Custom_7x7.ButtonState = 0;
            this.Ratio_Custom_7x7.ButtonToggled = false;
            this.Ratio_Custom_7x7.ISToggle = false;
            this.Ratio_Custom_7x7.Location = new System.Drawing.Point(85, 61);
            this.Ratio_Custom_7x7.ManualStateChange = false;
            this.Ratio_Custom_7x7.MaximumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_7x7.MinimumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_7x7.Name = "Ratio_Custom_7x7";
            this.Ratio_Custom_7x7.Size = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_7x7.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.Ratio_Custom_7x7.TabIndex = 21;
            this.Ratio_Custom_7x7.Text = "customButtonEx1";
            this.Ratio_Custom_7x7.ToggleON = false;
            this.Ratio_Custom_7x7.ToolTipText = "";
            this.Ratio_Custom_7x7.UseVisualStyleBackColor = true;
            this.Ratio_Custom_7x7.Click += new System.EventHandler(this.Ratio_Custom_7x7_Click);
            // 
            // BtnFreeMapMode
            // 
            this.BtnFreeMapMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_free))};
            this.BtnFreeMapMode.BtnSelected = false;
            this.BtnFreeMapMode.ButtonState = 0;
            this.BtnFreeMapMode.ButtonToggled = false;
            this.BtnFreeMapMode.ISToggle = false;
            this.BtnFreeMapMode.Location = new System.Drawing.Point(51, 168);
            this.BtnFreeMapMode.ManualStateChange = false;
            this.BtnFreeMapMode.MaximumSize = new System.Drawing.Size(25, 21);
            this.BtnFreeMapMode.MinimumSize = new System.Drawing.Size(25, 21);
            this.BtnFreeMapMode.Name = "BtnFreeMapMode";
            this.BtnFreeMapMode.Size = new System.Drawing.Size(25, 21);
            this.BtnFreeMapMode.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.BtnFreeMapMode.TabIndex = 21;
            this.BtnFreeMapMode.Text = "customButtonEx1";
            this.BtnFreeMapMode.ToggleON = false;
            this.BtnFreeMapMode.ToolTipText = "";
            this.BtnFreeMapMode.UseVisualStyleBackColor = true;
            this.BtnFreeMapMode.Click += new System.EventHandler(this.BtnFreeMapMode_Click);
            // 
            // BtnOnetoFourMapMode
            // 
            this.BtnOnetoFourMapMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_4))};
            this.BtnOnetoFourMapMode.BtnSelected = false;
            this.BtnOnetoFourMapMode.ButtonState = 0;
            this.BtnOnetoFourMapMode.ButtonToggled = false;
            this.BtnOnetoFourMapMode.ISToggle = false;
            this.BtnOnetoFourMapMode.Location = new System.Drawing.Point(85, 168);
            this.BtnOnetoFourMapMode.ManualStateChange = false;
            this.BtnOnetoFourMapMode.MaximumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoFourMapMode.MinimumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoFourMapMode.Name = "BtnOnetoFourMapMode";
            this.BtnOnetoFourMapMode.Size = new System.Drawing.Size(25, 21);
            this.BtnOnetoFourMapMode.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.BtnOnetoFourMapMode.TabIndex = 21;
            this.BtnOnetoFourMapMode.Text = "customButtonEx1";
            this.BtnOnetoFourMapMode.ToggleON = false;
            this.BtnOnetoFourMapMode.ToolTipText = "";
            this.BtnOnetoFourMapMode.UseVisualStyleBackColor = true;
            this.BtnOnetoFourMapMode.Click += new System.EventHandler(this.BtnOnetoFourMapMode_Click);
            // 
            // BtnOnetoSevenMapMode
            // 
            this.BtnOnetoSevenMapMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_7))};
            this.BtnOnetoSevenMapMode.BtnSelected = false;
            this.BtnOnetoSevenMapMode.ButtonState = 0;
            this.BtnOnetoSevenMapMode.ButtonToggled = false;
            this.BtnOnetoSevenMapMode.ISToggle = false;
            this.BtnOnetoSevenMapMode.Location = new System.Drawing.Point(120, 167);
            this.BtnOnetoSevenMapMode.ManualStateChange = false;
            this.BtnOnetoSevenMapMode.MaximumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoSevenMapMode.MinimumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoSevenMapMode.Name = "BtnOnetoSevenMapMode";
            this.BtnOnetoSevenMapMode.Size = new System.Drawing.Size(25, 21);
            this.BtnOnetoSevenMapMode.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.BtnOnetoSevenMapMode.TabIndex = 21;
            this.BtnOnetoSevenMapMode.Text = "customButtonEx1";
            this.BtnOnetoSevenMapMode.ToggleON = false;
            this.BtnOnetoSevenMapMode.ToolTipText = "";
            this.BtnOnetoSevenMapMode.UseVisualStyleBackColor = true;
            this.BtnOnetoSevenMapMode.Click += new System.EventHandler(this.BtnOnetoSevenMapMode_Click);
            // 
            // BtnOnetoFiveMapMode
            // 
            this.BtnOnetoFiveMapMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_5))};
            this.BtnOnetoFiveMapMode.BtnSelected = false;
            this.BtnOnetoFiveMapMode.ButtonState = 0;
            this.BtnOnetoFiveMapMode.ButtonToggled = false;
            this.BtnOnetoFiveMapMode.ISToggle = false;
            this.BtnOnetoFiveMapMode.Location = new System.Drawing.Point(155, 167);
            this.BtnOnetoFiveMapMode.ManualStateChange = false;
            this.BtnOnetoFiveMapMode.MaximumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoFiveMapMode.MinimumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoFiveMapMode.Name = "BtnOnetoFiveMapMode";
            this.BtnOnetoFiveMapMode.Size = new System.Drawing.Size(25, 21);
            this.BtnOnetoFiveMapMode.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.BtnOnetoFiveMapMode.TabIndex = 21;
            this.BtnOnetoFiveMapMode.Text = "customButtonEx1";
            this.BtnOnetoFiveMapMode.ToggleON = false;
            this.BtnOnetoFiveMapMode.ToolTipText = "";
            this.BtnOnetoFiveMapMode.UseVisualStyleBackColor = true;
            this.BtnOnetoFiveMapMode.Click += new System.EventHandler(this.BtnOnetoFiveMapMode_Click);
            // 
            // BtnOnetoTwentyMapMode
            // 
            this.BtnOnetoTwentyMapMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_12))};
            this.BtnOnetoTwentyMapMode.BtnSelected = false;
            this.BtnOnetoTwentyMapMode.ButtonState = 0;
            this.BtnOnetoTwentyMapMode.ButtonToggled = false;
            this.BtnOnetoTwentyMapMode.ISToggle = false;
            this.BtnOnetoTwentyMapMode.Location = new System.Drawing.Point(51, 196);
            this.BtnOnetoTwentyMapMode.ManualStateChange = false;
            this.BtnOnetoTwentyMapMode.MaximumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoTwentyMapMode.MinimumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoTwentyMapMode.Name = "BtnOnetoTwentyMapMode";
            this.BtnOnetoTwentyMapMode.Size = new System.Drawing.Size(25, 21);
            this.BtnOnetoTwentyMapMode.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.BtnOnetoTwentyMapMode.TabIndex = 21;
            this.BtnOnetoTwentyMapMode.Text = "customButtonEx1";
            this.BtnOnetoTwentyMapMode.ToggleON = false;
            this.BtnOnetoTwentyMapMode.ToolTipText = "";
            this.BtnOnetoTwentyMapMode.UseVisualStyleBackColor = true;
            this.BtnOnetoTwentyMapMode.Click += new System.EventHandler(this.BtnOnetoTwentyMapMode_Click);
            // 
            // BtnOnetoTreeMapMode
            // 
            this.BtnOnetoTreeMapMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_3))};
            this.BtnOnetoTreeMapMode.BtnSelected = false;
            this.BtnOnetoTreeMapMode.ButtonState = 0;
            this.BtnOnetoTreeMapMode.ButtonToggled = false;
            this.BtnOnetoTreeMapMode.ISToggle = false;
            this.BtnOnetoTreeMapMode.Location = new System.Drawing.Point(85, 195);
            this.BtnOnetoTreeMapMode.ManualStateChange = false;
            this.BtnOnetoTreeMapMode.MaximumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoTreeMapMode.MinimumSize = new System.Drawing.Size(25, 21);
            this.BtnOnetoTreeMapMode.Name = "BtnOnetoTreeMapMode";
            this.BtnOnetoTreeMapMode.Size = new System.Drawing.Size(25, 21);
            this.BtnOnetoTreeMapMode.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.BtnOnetoTreeMapMode.TabIndex = 21;
            this.BtnOnetoTreeMapMode.Text = "customButtonEx1";
            this.BtnOnetoTreeMapMode.ToggleON = false;
            this.BtnOnetoTreeMapMode.ToolTipText = "";
            this.BtnOnetoTreeMapMode.UseVisualStyleBackColor = true;
            this.BtnOnetoTreeMapMode.Click += new System.EventHandler(this.BtnOnetoTreeMapMode_Click);
            // 
            // Ratio_Custom_13
            // 
            this.Ratio_Custom_13.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_13))};
            this.Ratio_Custom_13.BtnSelected = false;
            this.Ratio_Custom_13.ButtonState = 0;
            this.Ratio_Custom_13.ButtonToggled = false;
            this.Ratio_Custom_13.ISToggle = false;
            this.Ratio_Custom_13.Location = new System.Drawing.Point(156, 6);
            this.Ratio_Custom_13.ManualStateChange = false;
            this.Ratio_Custom_13.MaximumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_13.MinimumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_13.Name = "Ratio_Custom_13";
            this.Ratio_Custom_13.Size = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_13.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.Ratio_Custom_13.TabIndex = 21;
            this.Ratio_Custom_13.Text = "customButtonEx1";
            this.Ratio_Custom_13.ToggleON = false;
            this.Ratio_Custom_13.ToolTipText = "";
            this.Ratio_Custom_13.UseVisualStyleBackColor = true;
            this.Ratio_Custom_13.Click += new System.EventHandler(this.Ratio_Custom_13_Click);
            // 
            // Ratio_Custom_11
            // 
            this.Ratio_Custom_11.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_12_1_11))};
            this.Ratio_Custom_11.BtnSelected = false;
            this.Ratio_Custom_11.ButtonState = 0;
            this.Ratio_Custom_11.ButtonToggled = false;
            this.Ratio_Custom_11.ISToggle = false;
            this.Ratio_Custom_11.Location = new System.Drawing.Point(155, 88);
            this.Ratio_Custom_11.ManualStateChange = false;
            this.Ratio_Custom_11.MaximumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_11.MinimumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_11.Name = "Ratio_Custom_11";
            this.Ratio_Custom_11.Size = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_11.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.Ratio_Custom_11.TabIndex = 20;
            this.Ratio_Custom_11.Text = "customButtonEx1";
            this.Ratio_Custom_11.ToggleON = false;
            this.Ratio_Custom_11.ToolTipText = "";
            this.Ratio_Custom_11.UseVisualStyleBackColor = true;
            this.Ratio_Custom_11.Click += new System.EventHandler(this.Ratio_Custom_11_Click);
            // 
            // Ratio_Custom10_2
            // 
            this.Ratio_Custom10_2.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_10_2_8))};
            this.Ratio_Custom10_2.BtnSelected = false;
            this.Ratio_Custom10_2.ButtonState = 0;
            this.Ratio_Custom10_2.ButtonToggled = false;
            this.Ratio_Custom10_2.ISToggle = false;
            this.Ratio_Custom10_2.Location = new System.Drawing.Point(120, 88);
            this.Ratio_Custom10_2.ManualStateChange = false;
            this.Ratio_Custom10_2.MaximumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom10_2.MinimumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom10_2.Name = "Ratio_Custom10_2";
            this.Ratio_Custom10_2.Size = new System.Drawing.Size(25, 21);
            this.Ratio_Custom10_2.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.Ratio_Custom10_2.TabIndex = 19;
            this.Ratio_Custom10_2.Text = "customButtonEx1";
            this.Ratio_Custom10_2.ToggleON = false;
            this.Ratio_Custom10_2.ToolTipText = "";
            this.Ratio_Custom10_2.UseVisualStyleBackColor = true;
            this.Ratio_Custom10_2.Click += new System.EventHandler(this.Ratio_Custom10_2_Click);
            // 
            // RatioCustom_10
            // 
            this.RatioCustom_10.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_10_1_9))};
            this.RatioCustom_10.BtnSelected = false;
            this.RatioCustom_10.ButtonState = 0;
            this.RatioCustom_10.ButtonToggled = false;
            this.RatioCustom_10.ISToggle = false;
            this.RatioCustom_10.Location = new System.Drawing.Point(85, 88);
            this.RatioCustom_10.ManualStateChange = false;
            this.RatioCustom_10.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioCustom_10.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioCustom_10.Name = "RatioCustom_10";
            this.RatioCustom_10.Size = new System.Drawing.Size(25, 21);
            this.RatioCustom_10.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioCustom_10.TabIndex = 18;
            this.RatioCustom_10.Text = "customButtonEx1";
            this.RatioCustom_10.ToggleON = false;
            this.RatioCustom_10.ToolTipText = "";
            this.RatioCustom_10.UseVisualStyleBackColor = true;
            this.RatioCustom_10.Click += new System.EventHandler(this.RatioCustom_10_Click);
            // 
            // RatioCustom_8
            // 
            this.RatioCustom_8.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_8))};
            this.RatioCustom_8.BtnSelected = false;
            this.RatioCustom_8.ButtonState = 0;
            this.RatioCustom_8.ButtonToggled = false;
            this.RatioCustom_8.ISToggle = false;
            this.RatioCustom_8.Location = new System.Drawing.Point(50, 88);
            this.RatioCustom_8.ManualStateChange = false;
            this.RatioCustom_8.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioCustom_8.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioCustom_8.Name = "RatioCustom_8";
            this.RatioCustom_8.Size = new System.Drawing.Size(25, 21);
            this.RatioCustom_8.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioCustom_8.TabIndex = 17;
            this.RatioCustom_8.Text = "customButtonEx1";
            this.RatioCustom_8.ToggleON = false;
            this.RatioCustom_8.ToolTipText = "";
            this.RatioCustom_8.UseVisualStyleBackColor = true;
            this.RatioCustom_8.Click += new System.EventHandler(this.RatioCustom_8_Click);
            // 
            // RatioCustom_6
            // 
            this.RatioCustom_6.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_6))};
            this.RatioCustom_6.BtnSelected = false;
            this.RatioCustom_6.ButtonState = 0;
            this.RatioCustom_6.ButtonToggled = false;
            this.RatioCustom_6.ISToggle = false;
            this.RatioCustom_6.Location = new System.Drawing.Point(155, 61);
            this.RatioCustom_6.ManualStateChange = false;
            this.RatioCustom_6.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioCustom_6.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioCustom_6.Name = "RatioCustom_6";
            this.RatioCustom_6.Size = new System.Drawing.Size(25, 21);
            this.RatioCustom_6.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioCustom_6.TabIndex = 16;
            this.RatioCustom_6.Text = "customButtonEx1";
            this.RatioCustom_6.ToggleON = false;
            this.RatioCustom_6.ToolTipText = "";
            this.RatioCustom_6.UseVisualStyleBackColor = true;
            this.RatioCustom_6.Click += new System.EventHandler(this.RatioCustom_6_Click);
            // 
            // RatioTwentyFive
            // 
            this.RatioTwentyFive.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_25))};
            this.RatioTwentyFive.BtnSelected = false;
            this.RatioTwentyFive.ButtonState = 0;
            this.RatioTwentyFive.ButtonToggled = false;
            this.RatioTwentyFive.ISToggle = false;
            this.RatioTwentyFive.Location = new System.Drawing.Point(156, 33);
            this.RatioTwentyFive.ManualStateChange = false;
            this.RatioTwentyFive.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioTwentyFive.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioTwentyFive.Name = "RatioTwentyFive";
            this.RatioTwentyFive.Size = new System.Drawing.Size(25, 21);
            this.RatioTwentyFive.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioTwentyFive.TabIndex = 14;
            this.RatioTwentyFive.Text = "customButtonEx1";
            this.RatioTwentyFive.ToggleON = false;
            this.RatioTwentyFive.ToolTipText = "";
            this.RatioTwentyFive.UseVisualStyleBackColor = true;
            this.RatioTwentyFive.Click += new System.EventHandler(this.RatioTwentyFive_Click);
            // 
            // RatioThirtySix
            // 
            this.RatioThirtySix.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_36))};
            this.RatioThirtySix.BtnSelected = false;
            this.RatioThirtySix.ButtonState = 0;
            this.RatioThirtySix.ButtonToggled = false;
            this.RatioThirtySix.ISToggle = false;
            this.RatioThirtySix.Location = new System.Drawing.Point(50, 61);
            this.RatioThirtySix.ManualStateChange = false;
            this.RatioThirtySix.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioThirtySix.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioThirtySix.Name = "RatioThirtySix";
            this.RatioThirtySix.Size = new System.Drawing.Size(25, 21);
            this.RatioThirtySix.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioThirtySix.TabIndex = 15;
            this.RatioThirtySix.Text = "customButtonEx1";
            this.RatioThirtySix.ToggleON = false;
            this.RatioThirtySix.ToolTipText = "";
            this.RatioThirtySix.UseVisualStyleBackColor = true;
            this.RatioThirtySix.Click += new System.EventHandler(this.RatioThirtySix_Click);
            // 
            // RatioFour
            // 
            this.RatioFour.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_4))};
            this.RatioFour.BtnSelected = false;
            this.RatioFour.ButtonState = 0;
            this.RatioFour.ButtonToggled = false;
            this.RatioFour.ISToggle = false;
            this.RatioFour.Location = new System.Drawing.Point(85, 6);
            this.RatioFour.ManualStateChange = false;
            this.RatioFour.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioFour.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioFour.Name = "RatioFour";
            this.RatioFour.Size = new System.Drawing.Size(25, 21);
            this.RatioFour.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioFour.TabIndex = 13;
            this.RatioFour.Text = "customButtonEx2";
            this.RatioFour.ToggleON = false;
            this.RatioFour.ToolTipText = "";
            this.RatioFour.UseVisualStyleBackColor = true;
            this.RatioFour.Click += new System.EventHandler(this.RatioFour_Click);
            // 
            // RatioOne
            // 
            this.RatioOne.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_1))};
            this.RatioOne.BtnSelected = false;
            this.RatioOne.ButtonState = 0;
            this.RatioOne.ButtonToggled = false;
            this.RatioOne.ISToggle = false;
            this.RatioOne.Location = new System.Drawing.Point(50, 6);
            this.RatioOne.ManualStateChange = false;
            this.RatioOne.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioOne.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioOne.Name = "RatioOne";
            this.RatioOne.Size = new System.Drawing.Size(25, 21);
            this.RatioOne.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioOne.TabIndex = 12;
            this.RatioOne.Text = "customButtonEx1";
            this.RatioOne.ToggleON = false;
            this.RatioOne.ToolTipText = "";
            this.RatioOne.UseVisualStyleBackColor = true;
            this.RatioOne.Click += new System.EventHandler(this.RatioOne_Click);
            // 
            // RatioSixteen
            // 
            this.RatioSixteen.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_16))};
            this.RatioSixteen.BtnSelected = false;
            this.RatioSixteen.ButtonState = 0;
            this.RatioSixteen.ButtonToggled = false;
            this.RatioSixteen.ISToggle = false;
            this.RatioSixteen.Location = new System.Drawing.Point(51, 33);
            this.RatioSixteen.ManualStateChange = false;
            this.RatioSixteen.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioSixteen.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioSixteen.Name = "RatioSixteen";
            this.RatioSixteen.Size = new System.Drawing.Size(25, 21);
            this.RatioSixteen.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioSixteen.TabIndex = 13;
            this.RatioSixteen.Text = "customButtonEx1";
            this.RatioSixteen.ToggleON = false;
            this.RatioSixteen.ToolTipText = "";
            this.RatioSixteen.UseVisualStyleBackColor = true;
            this.RatioSixteen.Click += new System.EventHandler(this.RatioSixteen_Click);
            // 
            // RatioNine
            // 
            this.RatioNine.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_9))};
            this.RatioNine.BtnSelected = false;
            this.RatioNine.ButtonState = 0;
            this.RatioNine.ButtonToggled = false;
            this.RatioNine.ISToggle = false;
            this.RatioNine.Location = new System.Drawing.Point(120, 6);
            this.RatioNine.ManualStateChange = false;
            this.RatioNine.MaximumSize = new System.Drawing.Size(25, 21);
            this.RatioNine.MinimumSize = new System.Drawing.Size(25, 21);
            this.RatioNine.Name = "RatioNine";
            this.RatioNine.Size = new System.Drawing.Size(25, 21);
            this.RatioNine.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.RatioNine.TabIndex = 12;
            this.RatioNine.Text = "customButtonEx1";
            this.RatioNine.ToggleON = false;
            this.RatioNine.ToolTipText = "";
            this.RatioNine.UseVisualStyleBackColor = true;
            this.RatioNine.Click += new System.EventHandler(this.RatioNine_Click);
            // 
            // FourThreelabel
            // 
            this.FourThreelabel.AutoSize = true;
            this.FourThreelabel.Location = new System.Drawing.Point(7, 11);
            this.FourThreelabel.Name = "FourThreelabel";
            this.FourThreelabel.Size = new System.Drawing.Size(21, 12);
            this.FourThreelabel.TabIndex = 22;
            this.FourThreelabel.Text = "4:3";
            // 
            // SixteenNinelabel
            // 
            this.SixteenNinelabel.AutoSize = true;
            this.SixteenNinelabel.Location = new System.Drawing.Point(6, 129);
            this.SixteenNinelabel.Name = "SixteenNinelabel";
            this.SixteenNinelabel.Size = new System.Drawing.Size(27, 12);
            this.SixteenNinelabel.TabIndex = 23;
            this.SixteenNinelabel.Text = "16:9";
            // 
            // CustomBt6
            // 
            this.CustomBt6.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_6_16_9))};
            this.CustomBt6.BtnSelected = false;
            this.CustomBt6.ButtonState = 0;
            this.CustomBt6.ButtonToggled = false;
            this.CustomBt6.ISToggle = false;
            this.CustomBt6.Location = new System.Drawing.Point(50, 125);
            this.CustomBt6.ManualStateChange = false;
            this.CustomBt6.MaximumSize = new System.Drawing.Size(25, 21);
            this.CustomBt6.MinimumSize = new System.Drawing.Size(25, 21);
            this.CustomBt6.Name = "CustomBt6";
            this.CustomBt6.Size = new System.Drawing.Size(25, 21);
            this.CustomBt6.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.CustomBt6.TabIndex = 24;
            this.CustomBt6.Text = "customButtonEx1";
            this.CustomBt6.ToggleON = false;
            this.CustomBt6.ToolTipText = "";
            this.CustomBt6.UseVisualStyleBackColor = true;
            this.CustomBt6.Click += new System.EventHandler(this.CustomBt6_Click);
            // 
            // CustomBt12
            // 
            this.CustomBt12.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_12_16_9))};
            this.CustomBt12.BtnSelected = false;
            this.CustomBt12.ButtonState = 0;
            this.CustomBt12.ButtonToggled = false;
            this.CustomBt12.ISToggle = false;
            this.CustomBt12.Location = new System.Drawing.Point(85, 125);
            this.CustomBt12.ManualStateChange = false;
            this.CustomBt12.MaximumSize = new System.Drawing.Size(25, 21);
            this.CustomBt12.MinimumSize = new System.Drawing.Size(25, 21);
            this.CustomBt12.Name = "CustomBt12";
            this.CustomBt12.Size = new System.Drawing.Size(25, 21);
            this.CustomBt12.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.CustomBt12.TabIndex = 25;
            this.CustomBt12.Text = "customButtonEx2";
            this.CustomBt12.ToggleON = false;
            this.CustomBt12.ToolTipText = "";
            this.CustomBt12.UseVisualStyleBackColor = true;
            this.CustomBt12.Click += new System.EventHandler(this.CustomBt12_Click);
            // 
            // CustomBt20
            // 
            this.CustomBt20.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_20_16_9))};
            this.CustomBt20.BtnSelected = false;
            this.CustomBt20.ButtonState = 0;
            this.CustomBt20.ButtonToggled = false;
            this.CustomBt20.ISToggle = false;
            this.CustomBt20.Location = new System.Drawing.Point(120, 125);
            this.CustomBt20.ManualStateChange = false;
            this.CustomBt20.MaximumSize = new System.Drawing.Size(25, 21);
            this.CustomBt20.MinimumSize = new System.Drawing.Size(25, 21);
            this.CustomBt20.Name = "CustomBt20";
            this.CustomBt20.Size = new System.Drawing.Size(25, 21);
            this.CustomBt20.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.CustomBt20.TabIndex = 26;
            this.CustomBt20.Text = "customButtonEx3";
            this.CustomBt20.ToggleON = false;
            this.CustomBt20.ToolTipText = "";
            this.CustomBt20.UseVisualStyleBackColor = true;
            this.CustomBt20.Click += new System.EventHandler(this.CustomBt20_Click);
            // 
            // CustomBt30
            // 
            this.CustomBt30.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_30_16_9))};
            this.CustomBt30.BtnSelected = false;
            this.CustomBt30.ButtonState = 0;
            this.CustomBt30.ButtonToggled = false;
            this.CustomBt30.ISToggle = false;
            this.CustomBt30.Location = new System.Drawing.Point(155, 125);
            this.CustomBt30.ManualStateChange = false;
            this.CustomBt30.MaximumSize = new System.Drawing.Size(25, 21);
            this.CustomBt30.MinimumSize = new System.Drawing.Size(25, 21);
            this.CustomBt30.Name = "CustomBt30";
            this.CustomBt30.Size = new System.Drawing.Size(25, 21);
            this.CustomBt30.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.CustomBt30.TabIndex = 27;
            this.CustomBt30.Text = "customButtonEx4";
            this.CustomBt30.ToggleON = false;
            this.CustomBt30.ToolTipText = "";
            this.CustomBt30.UseVisualStyleBackColor = true;
            this.CustomBt30.Click += new System.EventHandler(this.CustomBt30_Click);
            // 
            // Maplabel
            // 
            this.Maplabel.AutoSize = true;
            this.Maplabel.Location = new System.Drawing.Point(8, 173);
            this.Maplabel.Name = "Maplabel";
            this.Maplabel.Size = new System.Drawing.Size(30, 12);
            this.Maplabel.TabIndex = 28;
            this.Maplabel.Text = "Map";
            // 
            // Ratio_Custom_16_1_15
            // 
            this.Ratio_Custom_16_1_15.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_17_1_16))};
            this.Ratio_Custom_16_1_15.BtnSelected = false;
            this.Ratio_Custom_16_1_15.ButtonState = 0;
            this.Ratio_Custom_16_1_15.ButtonToggled = false;
            this.Ratio_Custom_16_1_15.ISToggle = false;
            this.Ratio_Custom_16_1_15.Location = new System.Drawing.Point(84, 33);
            this.Ratio_Custom_16_1_15.ManualStateChange = false;
            this.Ratio_Custom_16_1_15.MaximumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_16_1_15.MinimumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_16_1_15.Name = "Ratio_Custom_16_1_15";
            this.Ratio_Custom_16_1_15.Size = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_16_1_15.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.Ratio_Custom_16_1_15.TabIndex = 29;
            this.Ratio_Custom_16_1_15.Text = "customButtonEx1";
            this.Ratio_Custom_16_1_15.ToggleON = false;
            this.Ratio_Custom_16_1_15.ToolTipText = "";
            this.Ratio_Custom_16_1_15.UseVisualStyleBackColor = true;
            this.Ratio_Custom_16_1_15.Click += new System.EventHandler(this.Ratio_Custom_16_1_15_Click);
            // 
            // Ratio_Custom_20
            // 
            this.Ratio_Custom_20.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_21_1_20))};
            this.Ratio_Custom_20.BtnSelected = false;
            this.Ratio_Custom_20.ButtonState = 0;
            this.Ratio_Custom_20.ButtonToggled = false;
            this.Ratio_Custom_20.ISToggle = false;
            this.Ratio_Custom_20.Location = new System.Drawing.Point(119, 33);
            this.Ratio_Custom_20.ManualStateChange = false;
            this.Ratio_Custom_20.MaximumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_20.MinimumSize = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_20.Name = "Ratio_Custom_20";
            this.Ratio_Custom_20.Size = new System.Drawing.Size(25, 21);
            this.Ratio_Custom_20.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.Ratio_Custom_20.TabIndex = 30;
            this.Ratio_Custom_20.Text = "customButtonEx1";
            this.Ratio_Custom_20.ToggleON = false;
            this.Ratio_Custom_20.ToolTipText = "";
            this.Ratio_Custom_20.UseVisualStyleBackColor = true;
            this.Ratio_Custom_20.Click += new System.EventHandler(this.Ratio_Custom_20_Click);
            // 
            // MapMode_1_16
            // 
            this.MapMode_1_16.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_16))};
            this.MapMode_1_16.BtnSelected = false;
            this.MapMode_1_16.ButtonState = 0;
            this.MapMode_1_16.ButtonToggled = false;
            this.MapMode_1_16.ISToggle = false;
            this.MapMode_1_16.Location = new System.Drawing.Point(120, 195);
            this.MapMode_1_16.ManualStateChange = false;
            this.MapMode_1_16.MaximumSize = new System.Drawing.Size(25, 21);
            this.MapMode_1_16.MinimumSize = new System.Drawing.Size(25, 21);
            this.MapMode_1_16.Name = "MapMode_1_16";
            this.MapMode_1_16.Size = new System.Drawing.Size(25, 21);
            this.MapMode_1_16.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.MapMode_1_16.TabIndex = 31;
            this.MapMode_1_16.Text = "customButtonEx1";
            this.MapMode_1_16.ToggleON = false;
            this.MapMode_1_16.ToolTipText = "";
            this.MapMode_1_16.UseVisualStyleBackColor = true;
            this.MapMode_1_16.Click += new System.EventHandler(this.MapMode_16_Click);
            // 
            // MapMode_1_20
            // 
            this.MapMode_1_20.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_20))};
            this.MapMode_1_20.BtnSelected = false;
            this.MapMode_1_20.ButtonState = 0;
            this.MapMode_1_20.ButtonToggled = false;
            this.MapMode_1_20.ISToggle = false;
            this.MapMode_1_20.Location = new System.Drawing.Point(155, 195);
            this.MapMode_1_20.ManualStateChange = false;
            this.MapMode_1_20.MaximumSize = new System.Drawing.Size(25, 21);
            this.MapMode_1_20.MinimumSize = new System.Drawing.Size(25, 21);
            this.MapMode_1_20.Name = "MapMode_1_20";
            this.MapMode_1_20.Size = new System.Drawing.Size(25, 21);
            this.MapMode_1_20.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.MapMode_1_20.TabIndex = 32;
            this.MapMode_1_20.Text = "customButtonEx1";
            this.MapMode_1_20.ToggleON = false;
            this.MapMode_1_20.ToolTipText = "";
            this.MapMode_1_20.UseVisualStyleBackColor = true;
            this.MapMode_1_20.Click += new System.EventHandler(this.MapMode_20_Click);
            // 
            // MapMode_1_9
            // 
            this.MapMode_1_9.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_9))};
            this.MapMode_1_9.BtnSelected = false;
            this.MapMode_1_9.ButtonState = 0;
            this.MapMode_1_9.ButtonToggled = false;
            this.MapMode_1_9.ISToggle = false;
            this.MapMode_1_9.Location = new System.Drawing.Point(51, 225);
            this.MapMode_1_9.ManualStateChange = false;
            this.MapMode_1_9.MaximumSize = new System.Drawing.Size(25, 21);
            this.MapMode_1_9.MinimumSize = new System.Drawing.Size(25, 21);
            this.MapMode_1_9.Name = "MapMode_1_9";
            this.MapMode_1_9.Size = new System.Drawing.Size(25, 21);
            this.MapMode_1_9.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.MapMode_1_9.TabIndex = 33;
            this.MapMode_1_9.Text = "customButtonEx1";
            this.MapMode_1_9.ToggleON = false;
            this.MapMode_1_9.ToolTipText = "";
            this.MapMode_1_9.UseVisualStyleBackColor = true;
            this.MapMode_1_9.Click += new System.EventHandler(this.MapMode_1_9_Click);
            // 
            // MapMode_1_11
            // 
            this.MapMode_1_11.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_11))};
            this.MapMode_1_11.BtnSelected = false;
            this.MapMode_1_11.ButtonState = 0;
            this.MapMode_1_11.ButtonToggled = false;
            this.MapMode_1_11.ISToggle = false;
            this.MapMode_1_11.Location = new System.Drawing.Point(85, 225);
            this.MapMode_1_11.ManualStateChange = false;
            this.MapMode_1_11.MaximumSize = new System.Drawing.Size(25, 21);
            this.MapMode_1_11.MinimumSize = new System.Drawing.Size(25, 21);
            this.MapMode_1_11.Name = "MapMode_1_11";
            this.MapMode_1_11.Size = new System.Drawing.Size(25, 21);
            this.MapMode_1_11.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.MapMode_1_11.TabIndex = 34;
            this.MapMode_1_11.Text = "customButtonEx2";
            this.MapMode_1_11.ToggleON = false;
            this.MapMode_1_11.ToolTipText = "";
            this.MapMode_1_11.UseVisualStyleBackColor = true;
            this.MapMode_1_11.Click += new System.EventHandler(this.MapMode_1_11_Click);
            // 
            // m_PicSelectedBox
            // 
            this.m_PicSelectedBox.Image = CommonMenuControlLib.Properties.Resources.setup_minipopup_screendivision_selected;
            this.m_PicSelectedBox.Location = new System.Drawing.Point(45, 1);
            this.m_PicSelectedBox.Name = "m_PicSelectedBox";
            this.m_PicSelectedBox.Size = new System.Drawing.Size(35, 31);
            this.m_PicSelectedBox.TabIndex = 35;
            this.m_PicSelectedBox.TabStop = false;
            // 
            // m_btModeChange
            // 
            this.m_btModeChange.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_change))};
            this.m_btModeChange.BtnSelected = false;
            this.m_btModeChange.ButtonState = 0;
            this.m_btModeChange.ButtonToggled = false;
            this.m_btModeChange.ISToggle = false;
            this.m_btModeChange.Location = new System.Drawing.Point(154, 226);
            this.m_btModeChange.ManualStateChange = false;
            this.m_btModeChange.MaximumSize = new System.Drawing.Size(25, 21);
            this.m_btModeChange.MinimumSize = new System.Drawing.Size(25, 21);
            this.m_btModeChange.Name = "m_btModeChange";
            this.m_btModeChange.Size = new System.Drawing.Size(25, 21);
            this.m_btModeChange.Style = CommonCustomControlLib.CustomControlStyle.Mode1;
            this.m_btModeChange.TabIndex = 37;
            this.m_btModeChange.Text = "customButtonEx2";
            this.m_btModeChange.ToggleON = false;
            this.m_btModeChange.ToolTipText = "";
            this.m_btModeChange.UseVisualStyleBackColor = true;
            this.m_btModeChange.Click += new System.EventHandler(this.m_btModeChange_Click);
            // 
            // DisplayRatioForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.ClientSize = new System.Drawing.Size(199, 258);
            this.Controls.Add(this.m_btModeChange);
            this.Controls.Add(this.MapMode_1_11);
            this.Controls.Add(this.MapMode_1_9);
            this.Controls.Add(this.MapMode_1_20);
            this.Controls.Add(this.MapMode_1_16);
            this.Controls.Add(this.Ratio_Custom_20);
            this.Controls.Add(this.Ratio_Custom_16_1_15);
            this.Controls.Add(this.Maplabel);
            this.Controls.Add(this.CustomBt30);
            this.Controls.Add(this.CustomBt20);
            this.Controls.Add(this.CustomBt12);
            this.Controls.Add(this.CustomBt6);
            this.Controls.Add(this.SixteenNinelabel);
            this.Controls.Add(this.FourThreelabel);
            this.Controls.Add(this.Ratio_Custom_11);
            this.Controls.Add(this.Ratio_Custom_13);
            this.Controls.Add(this.RatioOne);
            this.Controls.Add(this.Ratio_Custom10_2);
            this.Controls.Add(this.RatioFour);
            this.Controls.Add(this.RatioCustom_10);
            this.Controls.Add(this.RatioNine);
            this.Controls.Add(this.RatioCustom_8);
            this.Controls.Add(this.RatioSixteen);
            this.Controls.Add(this.RatioCustom_6);
            this.Controls.Add(this.RatioTwentyFive);
            this.Controls.Add(this.RatioThirtySix);
            this.Controls.Add(this.BtnFreeMapMode);
            this.Controls.Add(this.BtnOnetoFourMapMode);
            this.Controls.Add(this.BtnOnetoSevenMapMode);
            this.Controls.Add(this.BtnOnetoFiveMapMode);
            this.Controls.Add(this.BtnOnetoTwentyMapMode);
            this.Controls.Add(this.BtnOnetoTreeMapMode);
            this.Controls.Add(this.Ratio_Custom_7x7);
            this.Controls.Add(this.Ratio_Custom_8x8);
            this.Controls.Add(this.m_PicSelectedBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DisplayRatioForm";
            this.ShowInTaskbar = false;
            this.Text = "DisplayRatioForm";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DisplayRatioForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.m_PicSelectedBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
