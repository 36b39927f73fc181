/*
 * Provides a popup window that the user can drag across the screen by pressing the left mouse
 * button on it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace VMM
{
    public partial class popupSaveWallLayout : Window
    {


        public popupSaveWallLayout()
        {
            InitializeComponent();
        }

        #region Event Handlers
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be held down, so it is called from the
            // left-button-down handler.
            DragMove();
        }
        #endregion
    }
}
