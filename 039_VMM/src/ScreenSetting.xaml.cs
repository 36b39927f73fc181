/*
 * Code-behind for a settings window that a button click closes and that the user moves by holding
 * the left mouse button on a border and dragging.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace VMM
{
	/// <summary>
	/// ScreenSetting.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class ScreenSetting : Window
	{
		public ScreenSetting()
		{
			this.InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		
		private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
			DragMove();
        }
	}
}
