/*
 * Shows an information popup with the program version and a localized title and close label.
 * Dragging the border moves the window, and either click handler closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VMM
{
	/// <summary>
	/// popupWindowHelp.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class popupWindowHelp : Window
	{
		public popupWindowHelp()
		{
			this.InitializeComponent();

			// 버젼 정보 표시
            this.txtVersion.Text = "Version : " + CommonLib.CommUtil.GetVersion("1.10.0");
            this.txtVersion.Text = "Version : " + CommonLib.CommUtil.GetVersion("v1.60.7");

            CommonLib.Language lang = CommonLib.Language.GetInstance();
            TextBlockTitle.Text = lang.GetText("IDS_SVM_MSG_INFORMATION");
            buttonClose.Content = lang.GetText("IDS_SVM_CLOSE");
		}

		#region 팝업창 이동처리
		private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}
		#endregion

		/// <summary>
		/// This handler and buttonClose_Click do the same thing, so whichever one the XAML wires up
		/// closes the popup.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void buttonClose_Click(object sender, RoutedEventArgs e)
		{
            this.Close();
		}
	}
}
