/*
 * Wraps wall configurations as bindable combo-box items and holds the code-behind for the main
 * menu tree. WallModeComboItem builds its display text from the configuration's name, adding the
 * Uuid when the "UseUID" INI value parses as true, and maps the configuration's exact runtime type
 * to a WALLMODE value. ucMainWindowMENU re-raises tree selection changes to its subscribers as a
 * TreeViewItem. UpdateLanguage first sets the localized headers and then rebuilds the breadcrumb
 * text from those headers, so the order of the two steps matters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using CommonLib;
using CommonLib.Channels;

namespace VMM
{
   public class WallModeComboItem : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Text;
        public BaseConfig wallMode;
        public Guid WallModeUuid;
        public WALLMODE wallModeType;
        /// <summary>
        /// Read once per item when it is constructed. Convert.ToBoolean returns false for a null
        /// string and throws FormatException for text other than "True" or "False", so a malformed
        /// INI value stops the item from being built.
        /// </summary>
        private string strUseUID = INI_VALUE.GetIniValue("UseUID");
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                // Raising PropertyChanged here is what lets a bound combo box refresh its label
                // when Text is reassigned.
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Text"));
            }
        }

        public WallModeComboItem(BaseConfig _wallMode)
        {
            this.wallMode = _wallMode;
            WallModeUuid = _wallMode.Uuid;
            // For example, a configuration named "Wall1" with UseUID set to true shows as "Wall1("
            // followed by its Guid and ")". With UseUID false it shows as just "Wall1".
            if (Convert.ToBoolean(strUseUID))
            {
                Text = _wallMode.Name + "(" + _wallMode.Uuid.ToString() + ")";
            }
            else
            {
                Text = _wallMode.Name;
            }

            // These are exact type comparisons, so a subclass of these types matches no branch.
            // Any unmatched type leaves wallModeType at its default zero value.
            if (wallMode.GetType() == typeof(WallLayout))
            {
                wallModeType = WALLMODE.WALL_PHYSICAL;
            }
            else if (wallMode.GetType() == typeof(WallSpot))
            {
                wallModeType = WALLMODE.WALL_SPOT;
            }
            else if (wallMode.GetType() == typeof(WallSequence))
            {
                wallModeType = WALLMODE.WALL_SEQUENCE;
            }

        }
        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #endregion
    }


    public partial class ucMainWindowMENU : UserControl
    {
        public delegate void TreeViewItemEventHandler(TreeViewItem selectedItem);
        /// <summary>
        /// Subscribers receive the newly selected TreeViewItem. It can be null, as set in
        /// TreeView_SelectedItemChanged.
        /// </summary>
        public event TreeViewItemEventHandler SelectedItemChanged;
        public ucMainWindowMENU()
        {
            InitializeComponent();


        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;

            if (window != null)
            {
                UserControl uc = window.ContentGrid.Children[0] as UserControl;

                if ( uc != null && uc.GetType() == typeof(RegistrationVMgateWay))
                {
               }
            }
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            
            // The as-cast yields null when the new value is not a TreeViewItem, such as when the
            // selection is cleared. That null is still passed on to subscribers.
            var selectedItem = e.NewValue as TreeViewItem;
   
            
            if (SelectedItemChanged != null)
                SelectedItemChanged ( selectedItem );
                
        }

         
    
        /// <summary>
        /// Each header is reapplied from the Language singleton before the breadcrumb is built,
        /// because the breadcrumb concatenates those just-updated headers.
        /// </summary>
        internal void UpdateLanguage()
        {
            CommonLib.Language lh = CommonLib.Language.GetInstance();
            RegistrationNew.Header = lh.GetText("IDS_SVM_REGISTRATION");
            Registration_VMGNew.Header = lh.GetText("IDS_SVM_VMG");
            Registration_WallNew.Header = lh.GetText("IDS_SVM_WALL");
            Registration_DecoderNew.Header = lh.GetText("IDS_SVM_DECODER");
            Registration_Assignment.Header = lh.GetText("IDS_SVM_WALLMONITOR_ASSIGNMENT");
            SpotManagementNew.Header = lh.GetText("IDS_SVM_WALL_LAYOUT");
            Layout_Management.Header = lh.GetText("IDS_SVM_MENU_LAYOUTMANAGEMENT");
            Monitor_Sequence.Header = lh.GetText("IDS_SVM_MONITOR_SEQUENCE");
            Monitor_Spot.Header = lh.GetText("IDS_SVM_MONITOR_SPOT");
            Tile_Spot.Header = lh.GetText("IDS_SVM_TILE_SPOT");
            Wall_Sequence.Header = lh.GetText("IDS_SVM_MENU_SEQUENCE");
            Wall_Spot.Header = lh.GetText("IDS_SVM_MENU_SPOT");
            // With nothing selected, the breadcrumb text is left as it was.
            TreeViewItem selectedMenuItem = treeviewMainMenuNew.SelectedItem as TreeViewItem; ;
            if (selectedMenuItem != null)
            {
                // Tag.ToString() throws if the selected item has no Tag. Any tag not listed below
                // leaves the breadcrumb unchanged.
                switch (selectedMenuItem.Tag.ToString())
                {
                    case "[MENU]VM Gateway":
                        // Registration entries get a two-level path, for example the registration
                        // header, then " > ", then the VM gateway header.
                        textblockMenuPath.Text = RegistrationNew.Header + " > " + selectedMenuItem.Header;
                        break;
                    case "[MENU]Decorder":
                        textblockMenuPath.Text = RegistrationNew.Header + " > " + selectedMenuItem.Header;
                        break;
                    case "[MENU]Wall":
                        textblockMenuPath.Text = RegistrationNew.Header + " > " + selectedMenuItem.Header;
                        break;
                    case "[MENU]Assignment":
                          textblockMenuPath.Text = RegistrationNew.Header + " > " + selectedMenuItem.Header;
                        break;

                    case "[MENU]Layout Management":
                        // Spot-management entries use the wall layout header as the first level of
                        // the path.
                        textblockMenuPath.Text = SpotManagementNew.Header + " > " + selectedMenuItem.Header;
                        break;
                    case "[MENU]Monitor Spot":
                        textblockMenuPath.Text = SpotManagementNew.Header + " > " + selectedMenuItem.Header;
                        break;
                    case "[MENU]Tile Spot":
                        textblockMenuPath.Text = SpotManagementNew.Header + " > " + selectedMenuItem.Header;
                        break;
                    case "[MENU]Monitor Sequence":
                        textblockMenuPath.Text = SpotManagementNew.Header + " > " + selectedMenuItem.Header;
                        break;

                    case "[MENU]Sequence Management":
                        // Sequence, spot and hot-command entries show a single level with no
                        // parent prefix.
                        textblockMenuPath.Text =  Wall_Sequence.Header.ToString();
                        break;
                    case "[MENU]Wall Spot":
                        textblockMenuPath.Text = Wall_Spot.Header.ToString() ;
                        break;

                    case "[MENU]Hot Command":
                        // Hot_Command is not among the headers set above, so its header is used as
                        // it currently stands.
                        textblockMenuPath.Text = Hot_Command.Header.ToString();

                        break;
                }

            }
        }
    }
}
