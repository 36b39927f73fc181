/*
 * Code-behind for a window that loads its markup and can be dragged by pressing the left mouse
 * button on the wired element.
 */
using System.Windows;
using System.Windows.Input;

namespace VMM
{
    /// <summary>
    /// Interaction logic for popupWindowLogout.xaml
    /// </summary>
    public partial class popupWindowLogOut : Window
    {

        public popupWindowLogOut()
        {
            
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which this handler's event guarantees.
            this.DragMove();
        }
    }
}
