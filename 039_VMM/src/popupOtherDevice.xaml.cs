/*
 * Asks for a device name in a modal popup with localized labels. The Cancel and X buttons clear
 * the name before closing. OK closes only when the trimmed name has 1 to 64 characters, and it
 * leaves the text untouched, so an empty name after closing means no device was given. Enter and
 * Escape in the name box run OK and Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Unity;

namespace VMM
{
    public partial class popupOtherDevice : Window
    {
		public popupOtherDevice()
		{
			// 초기
			this.InitializeComponent();

			// Language
			CommonLib.Language language = CommonLib.Language.GetInstance();
			this.TextBlockTitle.Text = language.GetText("IDS_SVM_ADD_OTHER_DEVICE");
			this.textblockDeviceName.Text = language.GetText("IDS_SVM_DEVICE_NAME");
			this.buttonOK.Content = language.GetText("IDS_SVM_OK");
			this.buttonCancel.Content = language.GetText("IDS_SVM_CANCEL");
		}


		// @ 마 우 스 좌 측 버 튼
		private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}



		// @ 취 소
		private void btn_X_Click(object sender, RoutedEventArgs e)
		{
			this.textboxDeviceName.Text = "";
			this.Close();
		}

		// @ 취 소
		private void btn_Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.textboxDeviceName.Text = "";
			this.Close();
		}

		// @ 확 인
		private void btn_OK_Click(object sender, RoutedEventArgs e)
		{
            // 다국어
            CommonLib.Language language = CommonLib.Language.GetInstance();

			// Lengths are taken after Trim, so "   " counts as empty and leading or trailing
			// spaces do not count toward the 64 limit. The stored text still keeps those spaces.
			if (this.textboxDeviceName.Text.Trim().Length == 0)
			{
				popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.INFOMATION, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_DEVICE_NAME"), this);
			}
			else if (this.textboxDeviceName.Text.Trim().Length > 64)
			{
				popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
			}
			else
			{
				this.Close();
			}
		}

		// @ KEY
		private void textboxDeviceName_PreviewKeyDown(object sender, KeyEventArgs e)
		{
            if (e.Key == Key.Return)
			{
				this.btn_OK_Click(null, null);
			}
			else if (e.Key == Key.Escape)
			{
				this.btn_Cancel_Click(null, null);
			}
		}
    }
}
