/*
 * Offers Save, Save As and Close in a small modal popup with localized text, and records the
 * choice in SaveType for the caller to read once the popup closes. Each button sets the choice and
 * closes the popup; Close and the X button both record CANCEL.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace VMM
{
	/// <summary>
	/// popupSave.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class popupSave : Window
	{
		#region [Field..]
		private SAVE_TYPE savetype;
		#endregion

		#region [Property..]
		/// <summary>
		/// Read this after the popup closes. It keeps whatever the last button set, and closing by
		/// any other means leaves the value it had before.
		/// </summary>
		public SAVE_TYPE SaveType
		{
			get
			{
				return this.savetype;
			}
			set
			{
				this.savetype = value;
			}
		}
		#endregion


		// (생성자)
		public popupSave()
		{
			// 초기
			this.InitializeComponent();

            // 리스트 다국어
            CommonLib.Language language = CommonLib.Language.GetInstance();

            this.textblockSaveConfirm.Text = language.GetText("IDS_CMS_MSG_SAVE_LAYOUT");
            this.textblockTitle.Text = language.GetText("IDS_SVM_SAVE");
            this.buttonSave.Content = language.GetText("IDS_SVM_SAVE");
            this.buttonSaveas.Content = language.GetText("IDS_SVM_SAVE_AS");
			this.buttonCancel.Content = language.GetText("IDS_SVM_CLOSE");
		}

		#region [Event Func]

		#region [위치조절]
		// @ 마 우 스 좌 측 버 튼
		private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}
		#endregion

		#region [SAVE]
		// @ 저 장
		private void buttonSave_Click(object sender, RoutedEventArgs e)
		{
			this.savetype = SAVE_TYPE.SAVE;
			this.Close();
		}

		// @ 다른 이름으로 저장
		private void buttonSaveas_Click(object sender, RoutedEventArgs e)
		{
			this.savetype = SAVE_TYPE.SAVEAS;
			this.Close();
		}

		// @ 취 소
		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.savetype = SAVE_TYPE.CANCEL;
			this.Close();
		}

		// @ X
		private void buttonX_Click(object sender, RoutedEventArgs e)
		{
			// The X button reports the same choice as Close, so callers need to check only for
			// CANCEL.
			this.savetype = SAVE_TYPE.CANCEL;
			this.Close();
		}


		#endregion

		#endregion
	}
}
