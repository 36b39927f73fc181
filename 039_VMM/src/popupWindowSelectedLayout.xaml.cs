/*
 * A popup window that lets the user pick a tile layout pattern and hands the choice back to
 * whoever opened it. The optional capability bitmask passed to the second constructor turns off
 * the buttons for layouts it does not allow. Each layout button handler stores its pattern, sets
 * the selected flag and closes the window. The close button clears the flag instead. After the
 * window has closed, the caller reads IsLayoutPatternSelected first, then LayoutPattern, because
 * the pattern field keeps its 4x4 default when nothing was picked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CommonLib;

namespace VMM
{
    /// <summary>
    /// popupWindowSelectedLayout.xaml の相互作用ロジック
    /// </summary>
    public partial class popupWindowSelectedLayout : Window
    {
        /// <summary>
        /// Starts as 4x4 and changes only when a layout handler runs, so a cancelled window still
        /// reports 4x4 here.
        /// </summary>
        private LAYOUT_PATTERN m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_4x4;
        /// <summary>
        /// Becomes true only in a layout button handler, immediately before Close.
        /// Button_Close_Click forces it back to false, so it is the only reliable signal that
        /// LayoutPattern holds a real choice.
        /// </summary>
        private bool m_bIsLayoutPatternSelected = false;

        /// <summary>
        /// Read-only view of the stored pattern; it means something only when
        /// IsLayoutPatternSelected is true.
        /// </summary>
        public LAYOUT_PATTERN LayoutPattern
        {
            get { return m_nLayoutPattern; }
        }

        public bool IsLayoutPatternSelected
        {
            get { return m_bIsLayoutPatternSelected; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public popupWindowSelectedLayout()
        {
            // Must run before txtblockTitle is touched, because the named XAML elements are not
            // created until InitializeComponent loads the markup.
            InitializeComponent();
        
            CommonLib.Language objLanguage = CommonLib.Language.GetInstance();
            // The title comes from the shared language instance by resource key, so the displayed
            // text follows whatever language that singleton has loaded.
            txtblockTitle.Text = objLanguage.GetText("IDS_SVM_MONITOR_PATTERN");
        }

        /// <summary>
        /// Each tested bit of nTilePatternCap stands for one button, and a cleared bit disables
        /// that button. For example, a value of 0x00000003 keeps 1x2 and 2x1 enabled and disables
        /// every other button tested below. Buttons not tested here, such as 1x1 or 2x2, keep
        /// whatever IsEnabled state the XAML gives them. The bits are not in button order; T9, for
        /// instance, uses 0x00000004, between the 2x1 and 3x1 bits.
        /// </summary>
        public popupWindowSelectedLayout(int nTilePatternCap)
        {
            // Has to come first so the m_btn fields are assigned before their IsEnabled properties
            // are changed.
            InitializeComponent();

            // 1x2
            if ((nTilePatternCap & 0x00000001) == 0)
                m_btnRatio1x2.IsEnabled = false;

            // 2x1
            if ((nTilePatternCap & 0x00000002) == 0)
                m_btnRatio2x1.IsEnabled = false;
            
            // 3x1
            if ((nTilePatternCap & 0x00000008) == 0)
                m_btnRatio3x1.IsEnabled = false;
            
            // T1
            if ((nTilePatternCap & 0x00040000) == 0)
                m_btnRatioT1.IsEnabled = false;
            
            // 4x1
            if ((nTilePatternCap & 0x00000020) == 0)
                m_btnRatio4x1.IsEnabled = false;
             
            // T2
            if ((nTilePatternCap & 0x00080000) == 0)
                m_btnRatioT2.IsEnabled = false;

            // T3
            if ((nTilePatternCap & 0x00100000) == 0)
                m_btnRatioT3.IsEnabled = false;
                
            // 5x1
            if ((nTilePatternCap & 0x00000080) == 0)
                m_btnRatio5x1.IsEnabled = false;
 
            // 6x1
            if ((nTilePatternCap & 0x00000200) == 0)
                m_btnRatio6x1.IsEnabled = false;
               
            // 7x1
            if ((nTilePatternCap & 0x00000400) == 0)
                m_btnRatio7x1.IsEnabled = false;
             
            // 8x1
            if ((nTilePatternCap & 0x00000800) == 0)
                m_btnRatio8x1.IsEnabled = false;
               
            // 3x4
            if ((nTilePatternCap & 0x00001000) == 0)
                m_btnRatio3x4.IsEnabled = false;

            // T4
            if ((nTilePatternCap & 0x00002000) == 0)
                m_btnRatioT4.IsEnabled = false;

            // T5
            if ((nTilePatternCap & 0x00004000) == 0)
                m_btnRatioT5.IsEnabled = false;

            // T10
            if ((nTilePatternCap & 0x00008000) == 0)
                m_btnRatioT10_1.IsEnabled = false;
             
            // T7
            if ((nTilePatternCap & 0x00020000) == 0)
                m_btnRatioT7.IsEnabled = false;
             
            // T9
            if ((nTilePatternCap & 0x00000004) == 0)
                m_btnRatioT9.IsEnabled = false;
                
            // 4x2
            if ((nTilePatternCap & 0x00000010) == 0)
                m_btnRatio4x2.IsEnabled = false;
                
            // 5x2
            if ((nTilePatternCap & 0x00000040) == 0)
                m_btnRatio5x2.IsEnabled = false;
                
            // 6x2
            if ((nTilePatternCap & 0x00000100) == 0)
                m_btnRatio6x2.IsEnabled = false;
           
            // Sets the same localized title as the parameterless constructor, after the button
            // states are settled.
            CommonLib.Language objLanguage = CommonLib.Language.GetInstance();
            txtblockTitle.Text = objLanguage.GetText("IDS_SVM_MONITOR_PATTERN");
      }

        /// <summary>
        /// Called from the border's MouseLeftButtonDown event, so the left button is down, which
        /// DragMove requires; otherwise it throws InvalidOperationException.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            // Clears the flag explicitly so that closing through this button always reads as a
            // cancel to the caller.
            m_bIsLayoutPatternSelected = false;
            this.Close();
        }

        /// <summary>
        /// Every layout handler follows this order: store the pattern, set the flag, then Close.
        /// Anything reacting to the window closing therefore already sees a complete, consistent
        /// choice.
        /// </summary>
        private void m_btnRatio1x1_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_1x1;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio2x2_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_2x2;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio3x3_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_3x3;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        /// <summary>
        /// Selects T13. The handler has no enable check, so a click is possible only while the
        /// button's XAML or constructor state leaves it enabled.
        /// </summary>
        private void m_btnRatioT13_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_T13;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio4x4_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_4x4;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        /// <summary>
        /// Selects T17; same store, flag, close sequence as the other handlers.
        /// </summary>
        private void m_btnRatioT17_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_T17;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatioT21_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_T21;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio5x5_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_5x5;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio6x6_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_6x6;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio7x7_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_7x7;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio8x8_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_8x8;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio3x2_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_3x2;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        /// <summary>
        /// Selects T8. The choice is never validated against the capability mask; the mask works
        /// only by disabling buttons.
        /// </summary>
        private void m_btnRatioT8_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_T8;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }
        
        /// <summary>
        /// T10 and T10_2 are separate handlers that store two different enum values, so the caller
        /// can tell the two variants apart.
        /// </summary>
        private void m_btnRatioT10_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_T10;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        /// <summary>
        /// Stores LAYOUT_PATTERN_RATIO_T10_2, which is distinct from the value stored by
        /// m_btnRatioT10_Click.
        /// </summary>
        private void m_btnRatioT10_2_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_T10_2;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatioT12_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_T12;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        /// <summary>
        /// Selects T6, again setting the flag before closing so the caller does not fall back to
        /// the default.
        /// </summary>
        private void m_btnRatioT6_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_T6;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio4x3_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_4x3;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        private void m_btnRatio5x4_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_5x4;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }

        /// <summary>
        /// Selects 6x5, the last handler. Like the others, it leaves the window closed with
        /// IsLayoutPatternSelected true.
        /// </summary>
        private void m_btnRatio6x5_Click(object sender, RoutedEventArgs e)
        {
            m_nLayoutPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_RATIO_6x5;
            m_bIsLayoutPatternSelected = true;
            this.Close();
        }
    }
}
