/*
 * Dialog window for choosing a monitor tile layout. The owner calls SetAvailableTilePattern with a
 * capability bitmask to enable only the allowed layout buttons, and subscribes to
 * MonitorLayoutPatternOKClicked. Each layout button stores its pattern and camera tile count in
 * private fields, raises that event, and then closes the window. The subscriber reads the choice
 * through MonitorLayoutPattern and CameraTileCount. The title comes from the shared language text
 * table when the window is built, and a left-button mouse-down handler lets the user drag the
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CommonLib;

namespace VMM
{
    /// <summary>
    /// LayoutManagementPopupUserControlSelectLayout.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LayoutManagementPopupUserControlSelectLayout : Window
    {
        public LayoutManagementPopupUserControlSelectLayout()
        {
            // This must run before txtblockTitle is touched, because it creates the named XAML
            // elements; before it runs, the field is null.
            this.InitializeComponent();


            Language language = CommonLib.Language.GetInstance();
            {

                // The title is looked up by resource key in the language table, so the displayed
                // text follows the current language.
                this.txtblockTitle.Text = language.GetText("IDS_SVM_MONITOR_PATTERN");

            }
        }

        /// <summary>
        /// Raised with no arguments, so a subscriber cannot tell from the call itself whether the
        /// grid was shown or hidden.
        /// </summary>
        public delegate void VisibledMonitorLayoutPatternPopupEventHandler();
        public event VisibledMonitorLayoutPatternPopupEventHandler VisibledMonitorLayoutPatternPopup;
        /// <summary>
        /// IsVisibleChanged fires on both transitions, visible-to-hidden and hidden-to-visible, so
        /// the event is raised for each.
        /// </summary>
        private void gridMonitorLayoutPattern_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // With no subscribers the event field is null, and invoking it would throw a
            // NullReferenceException.
            if (VisibledMonitorLayoutPatternPopup != null)
            {
                VisibledMonitorLayoutPatternPopup();
            }
        }

        /// <summary>
        /// Until a layout button is clicked this holds the enum's default (zero) value, and that is
        /// what MonitorLayoutPattern returns.
        /// </summary>
        private CommonLib.LAYOUT_PATTERN monitorLayoutPattern;
        public CommonLib.LAYOUT_PATTERN MonitorLayoutPattern
        {
            get { return this.monitorLayoutPattern; }
        }

        /// <summary>
        /// Starts at 0 and is set together with monitorLayoutPattern by each layout button handler,
        /// so the two always describe the same selection.
        /// </summary>
        private int nCameraTileCount;
        public int CameraTileCount
        {
            get { return this.nCameraTileCount; }
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left mouse button is down; calling it from this
            // MouseLeftButtonDown handler meets that requirement.
            DragMove();
        }

        /// <summary>
        /// Each layout handler follows the same steps. It sets the pattern and tile count first so
        /// the event subscriber sees the new values, then raises MonitorLayoutPatternOKClicked and
        /// closes.
        /// </summary>
        private void m_btnRatio1x1_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_1X1;
            nCameraTileCount            = 1;

            // The window closes only when a subscriber is attached. Without one the fields are
            // still updated, but the dialog stays open.
            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }

        }

        private void m_btnRatio2x2_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_2X2;
            // Grid patterns use rows times columns as the tile count, here 2 × 2 = 4.
            nCameraTileCount            = 4;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio3x3_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_3X3;
            nCameraTileCount            = 9;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatioT13_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_T13;
            // For the T patterns the tile count is the number in the pattern name, here 13.
            nCameraTileCount            = 13;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio4x4_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_4X4;
            nCameraTileCount            = 16;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatioT17_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_T17;
            nCameraTileCount            = 17;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatioT21_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_T21;
            nCameraTileCount            = 21;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio5x5_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_5X5;
            nCameraTileCount            = 25;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio6x6_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_6X6;
            nCameraTileCount            = 36;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio7x7_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_7X7;
            // Grid count worked out: 7 × 7 = 49 tiles.
            nCameraTileCount            = 49;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio8x8_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_8X8;
            nCameraTileCount            = 64;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio3x2_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_3X2;
            // A 3x2 grid gives 3 × 2 = 6 tiles, the same count PTRN_T6 uses, so the count alone
            // does not identify the layout.
            nCameraTileCount            = 6;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatioT8_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_T8;
            nCameraTileCount            = 8;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatioT10_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_T10;
            nCameraTileCount            = 10;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatioT10_2_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_T10_2;
            // PTRN_T10_2 has the same tile count as PTRN_T10. Only MonitorLayoutPattern tells the
            // two apart.
            nCameraTileCount            = 10;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatioT12_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_T12;
            nCameraTileCount            = 12;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatioT6_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_T6;
            // Shares the count of 6 with PTRN_3X2.
            nCameraTileCount            = 6;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio4x3_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_4X3;
            // 4 × 3 = 12 tiles, the same count as PTRN_T12.
            nCameraTileCount            = 12;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio5x4_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_5X4;
            nCameraTileCount            = 20;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        private void m_btnRatio6x5_Click(object sender, RoutedEventArgs e)
        {
            monitorLayoutPattern        = LAYOUT_PATTERN.PTRN_6X5;
            // 6 × 5 = 30 tiles.
            nCameraTileCount            = 30;

            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        public delegate void MonitorLayoutPatternOKClickedEventHandler();
        /// <summary>
        /// Subscribers should read MonitorLayoutPattern and CameraTileCount inside the handler. The
        /// window is closed right after the handler returns.
        /// </summary>
        public event MonitorLayoutPatternOKClickedEventHandler MonitorLayoutPatternOKClicked;

        /// <summary>
        /// Raises the event without assigning any values, so the subscriber receives whichever
        /// pattern and count were last stored, or the zero defaults if no layout button was
        /// clicked.
        /// </summary>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            if (MonitorLayoutPatternOKClicked != null)
            {
                MonitorLayoutPatternOKClicked();
                this.Close();
            }
        }

        public delegate void MonitorLayoutPatternCancelClickedEventHandler();
        public event MonitorLayoutPatternCancelClickedEventHandler MonitorLayoutPatternCancelClicked;

        /// <summary>
        /// Closes without raising any event and leaves the stored pattern and count as they were.
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonAutoLayoutPattern_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Not yet !!!");
        }

        /// <summary>
        /// Behaves like Cancel: the window closes and no event is raised.
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each bit in nTilePatternCap corresponds to one AvailableTilePatternDefinition flag. A
        /// layout button is enabled when its flag's bit is set in the mask and disabled otherwise.
        /// Passing 0 disables every layout button.
        /// </summary>
        internal void SetAvailableTilePattern(int nTilePatternCap)
        {
            // A bitwise AND with the flag gives a nonzero result only when that bit is present in
            // the mask. For example, a mask made up only of RATIO_MONITOR_1x1 enables this button,
            // and every other line below evaluates to false.
            m_btnRatio1x1.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_1x1) > 0);
            m_btnRatio2x2.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_2x2) > 0);
            m_btnRatio3x2.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_3x2) > 0);
            m_btnRatio3x3.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_3x3) > 0);
            m_btnRatio4x3.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_4x3) > 0);
            m_btnRatio4x4.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_4x4) > 0);
            m_btnRatio5x4.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_5x4) > 0);
            m_btnRatio5x5.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_5x5) > 0);
            m_btnRatio6x5.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_6x5) > 0);
            m_btnRatio6x6.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_6x6) > 0);
            m_btnRatio7x7.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_7x7) > 0);
            m_btnRatio8x8.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_8x8) > 0);
            // T10 and T10_2 have separate flags, so either one can be allowed without the other
            // even though they share a tile count.
            m_btnRatioT10.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_T10) > 0);
            m_btnRatioT10_2.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_T10_2) > 0);
            m_btnRatioT12.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_T12) > 0);
            m_btnRatioT13.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_T13) > 0);
            m_btnRatioT17.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_T17) > 0);
            m_btnRatioT21.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_T21) > 0);
            m_btnRatioT6.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_T6) > 0);
            m_btnRatioT8.IsEnabled = ((nTilePatternCap & (int)AvailableTilePatternDefinition.RATIO_MONITOR_T8) > 0);
        }
    }
}
