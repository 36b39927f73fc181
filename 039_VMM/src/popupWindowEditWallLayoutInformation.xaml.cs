/*
 * Code-behind for a window that loads its markup and moves with the mouse while the left button is
 * held on the element wired to this handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VMM
{
    /// <summary>
    /// Interaction logic for popupWindowEditWallLayoutInformation.xaml
    /// </summary>
    public partial class popupWindowEditWallLayoutInformation : Window
    {
        public popupWindowEditWallLayoutInformation()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which the event raising this handler
            // guarantees.
            this.DragMove();
        }

    }
}
