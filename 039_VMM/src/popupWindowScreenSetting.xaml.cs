/*
 * Shows a video wall's monitor grid in a spreadsheet control and switches the selected monitors on
 * or off. The constructor keeps the wall, resolves ISystemManager from App.UnityContainer and
 * subscribes to the control's InitSpread, whose handler builds the grid from the wall's row and
 * column counts. The power buttons walk the selected cell range and send one power-saving command
 * per tagged monitor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;

using System.ComponentModel;
using Unity;
using VMM.Model;
using CommonLib.Channels;
using FarPoint.Win.Spread.Model;
using CommonLib;

namespace VMM
{
    /// <summary>
    /// Interaction logic for popupWindowScreenSetting.xaml
    /// </summary>
    public partial class popupWindowScreenSetting : Window
    {
        readonly ISystemManager systemManager;
        private VideoWall wallDevice = null;

        public popupWindowScreenSetting(VideoWall wallDevice)
        {
            InitializeComponent();

            this.wallDevice = wallDevice;

            // In the designer nothing is resolved, so systemManager stays null there.
            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                systemManager = App.UnityContainer.Resolve<ISystemManager>();                
            }

            ucspread.InitSpread += new ucSpreadSheet.InitSpreadEventHandler(ucspread_InitSpread);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {                
               
                
            }
        }

        void ucspread_InitSpread()
        {
            // With no wall the grid is not built and the control keeps its current visibility.
            if (wallDevice == null) return;
            ucspread.Visibility = System.Windows.Visibility.Visible;
            ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_NONE_SPREAD, wallDevice, (int)wallDevice.m_nRow, (int)wallDevice.m_nColumn);            
        }

        private void btnPowerOn_Click(object sender, RoutedEventArgs e)
        {
            SelectedMonitorPowerOnOff(1);
        }

        private void btnPowerOff_Click(object sender, RoutedEventArgs e)
        {
            SelectedMonitorPowerOnOff(0);
        }

        /// <summary>
        /// nType arrives as 1 from the power-on button and 0 from power-off and is passed on
        /// unchanged.
        /// </summary>
        private void SelectedMonitorPowerOnOff(uint nType)
        {
            CellRange selectedRange = ucspread.cellRange();
            if (selectedRange == null) return;
            // The range is half-open: Row 2 with RowCount 3 visits rows 2, 3 and 4.
            for (int i = selectedRange.Row; i < selectedRange.Row + selectedRange.RowCount; i++)
			{
                for (int j = selectedRange.Column; j < selectedRange.Column + selectedRange.ColumnCount; j++)
			    {
                    WallMonitor monitor = ucspread.GetWallMonitorTag(i, j);
                    // Cells with no monitor tag are skipped.
                    if (monitor != null)
                    {
                        // The monitor index is sent one lower, so monitor 1 goes out as 0.
                        systemManager.SVMC_PowerSaving(wallDevice.ParentUuid, wallDevice.Uuid, monitor.m_nWallMonitorIndex - 1, nType);
                        // This sleeps on the UI thread, so a 4x4 selection holds the window for
                        // about 0.8 seconds.
                        Thread.Sleep(50);
                    }
			    }
			}
        }
    }
}
