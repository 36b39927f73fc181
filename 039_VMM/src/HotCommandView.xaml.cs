/*
 * Code-behind for a WPF user control that hosts a spread grid of shortcut rows for video wall
 * commands. The constructor resolves the data center and system manager from the Unity container
 * and subscribes to the grid's events, and the grid's init event builds an 8 by 8 wall grid. When
 * the control becomes visible it registers OnEvent and OnResponse with the data center. If the
 * selected wall is a VideoWall, it also fills the monitor index combo with one number per wall
 * cell. Row buttons delete rows, and Apply asks the grid for its shortcut rows.
 */
namespace VMM
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Unity;
    using CommonLib;
    using CommonLib.Channels;
    using VMM.Model;
    using System.Collections.Generic;
    using FarPoint.Win.Spread;
    using System.Windows.Controls.Primitives;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Interaction logic for HotCommandView.xaml
    /// </summary>
    public partial class HotCommandView : UserControl
    {
        private bool m_bIsVisible = false;
        private readonly IDataCenter dataCenter;
        
        private readonly ISystemManager systemManager;
       
        public CommonLib.Channels.VideoWall ucSelectedWallDevice;

        Dictionary<uint, UnitModel> tempCameraDictionary = new Dictionary<uint, UnitModel>();

        /// <summary>
        /// Services are resolved only outside the designer, so in design mode dataCenter and
        /// systemManager remain null; the grid event subscriptions happen in both cases.
        /// </summary>
        public HotCommandView()
        {
            InitializeComponent();

            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                this.dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                this.systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }

            this.ucSpread.InitSpread += ucSpread_InitSpread;
            this.ucSpread.ComboBoxSelectedChanged += ucSpread_ComboBoxSelectedChanged;
            this.ucSpread.ComboBoxDropDown += ucSpread_ComboBoxDropDown;
            this.ucSpread.ButtonClickChanged += ucSpread_ButtonClickChanged;
        }


        private void ucSpread_ComboBoxDropDown()
        {
            
        }

        /// <summary>
        /// Dispatches on the command text chosen in a grid combo box; both camera commands share
        /// the GetCameraList path.
        /// </summary>
        void ucSpread_ComboBoxSelectedChanged(string strCommand, int row, int column)
        {
            switch (strCommand)
            {
                case "Wall Layout":
                    List<BaseUnit> walls = null;
                    if (walls != null)
                    {
                        string[] deviceNames = new string[walls.Count];
                        string[] deviceIDs = new string[walls.Count];
                        for (int i = 0; i < walls.Count; i++)
                        {
                            deviceNames[i] = walls[i].Name;
                            deviceIDs[i] = walls[i].Uuid.ToString();
                        }
                        this.ucSpread.ComboBox_ObjectSource.Items = deviceNames;
                        this.ucSpread.ComboBox_ObjectSource.ItemData = deviceIDs;

                        this.ucSpread.ComboBox_MonitorIndex.MaxDrop = 0;
                        this.ucSpread.ComboBox_TileIndex.MaxDrop = 0;  
                    }
                    break;
                case "Monitor Layout":
                    List<BaseUnit> monitor = null;
                    break;
                case "Camera-Duplicate":
                case "Camera-Standard":
                    GetCameraList();
                    break;
                default:
                    break;
            }
        }

        private void GetCameraList()
        {
        }

        /// <summary>
        /// A null item marks an empty row; in either case the row at nRow is removed from the grid.
        /// </summary>
        void ucSpread_ButtonClickChanged(ShortCutItem shortCutItem, int nRow)
        {
            if( shortCutItem == null )
            {
                ucSpread.DeleteOneRow(nRow);
            }
            else // 빈 row가 아닐때 
            {
                ucSpread.DeleteOneRow(nRow);
            }
        }

        /// <summary>
        /// Stores the wall and lists monitor numbers 1 through rows times columns, so a 3 by 4 wall
        /// gives "1" to "12", while a wall with zero rows or columns gives an empty list. The grid
        /// is then refreshed through SetShortCutItemGrid.
        /// </summary>
        private void Evt_WallDeviceComboItemChanged(CommonLib.Channels.VideoWall wallDevice)
        {
            this.ucSelectedWallDevice = wallDevice;

            uint maxMonitor = ucSelectedWallDevice.m_nRow * ucSelectedWallDevice.m_nColumn;

            ucSpread.ComboBox_MonitorIndex.AutoSearch = FarPoint.Win.AutoSearch.SingleCharacter;
            ucSpread.ComboBox_MonitorIndex.Editable = false;
            ucSpread.ComboBox_MonitorIndex.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            ucSpread.ComboBox_MonitorIndex.MaxDrop = 10;

            List<string> monitorNumbers = new List<string>();
            for (int i = 1; i < maxMonitor + 1; i++)
            {
                monitorNumbers.Add(i.ToString());
            }

            string[] monitorNumberArray = monitorNumbers.ToArray();
            ucSpread.ComboBox_MonitorIndex.Items = monitorNumberArray;


            ucSpread.SetShortCutItemGrid();
        }

        void ucSpread_InitSpread()
        {
            ucSpread.MakeWallGrid(8, 8);
        }

        /// <summary>
        /// The visibility flag is stored on every change, but handlers are registered and the
        /// monitor list rebuilt only when the control turns visible.
        /// </summary>
        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            m_bIsVisible = (bool)e.NewValue;

            if ((bool)e.NewValue == true)
            {
                this.dataCenter.SetEventHandler(OnEvent, OnResponse);
                var wall = this.dataCenter.GetSelectedWall() as CommonLib.Channels.VideoWall;

                if(wall != null)
                    Evt_WallDeviceComboItemChanged(wall);
            }
        }
      
        /// <summary>
        /// Apply reads the shortcut rows back from the grid through GetShortCutItemRow.
        /// </summary>
        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            ucSpread.GetShortCutItemRow();
        }

        #region EventHandler

        /// <summary>
        /// Events are handled only when the call arrives on the control's UI thread; calls from
        /// other threads fall through, and 0 is returned in every case.
        /// </summary>
        public int OnEvent(EventObj EvtObj)
        {
            if (this.Dispatcher.Thread == Thread.CurrentThread)
            {
                switch (EvtObj.m_nCommand)
                {
                    case EVENT_TYPE.COMBINED_ITEM_CHNAGED :
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Uses the same UI-thread check as OnEvent and also returns 0 on every path.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            if (this.Dispatcher.Thread == Thread.CurrentThread)
            {
                switch (ResObj.m_nCommand)
                {
                    default:
                        break;
                }
            }

            return 0;
        }



        #endregion
       
    }

}
