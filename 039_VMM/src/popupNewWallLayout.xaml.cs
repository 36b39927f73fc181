/*
 * Asks for a name for a new layout in a modal popup and keeps it in strName when confirmed.
 * ShowDialog fills in the localized labels, picks the title from the given title type, centers the
 * popup over the hosting window and maps the modal result to OK or Cancel. OK checks the name
 * length and, while the popup is visible, stores the name and closes with a true result. Enter and
 * Escape anywhere in the window run OK and Cancel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace VMM
{
	public partial class popupNewWallLayout : Window
	{
        // 신규 레이아웃 이름을 저장하는 변수.
        public string strName;

		public popupNewWallLayout()
		{
			// 초기
			this.InitializeComponent();

            // Name 입력 텍스트박스에 focus 설정.
            this.textboxWallName.Focus();
		}

		// @ 마 우 스 좌 측 버 튼
		private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		// @ Show Dialog
		public new MessageBoxResult ShowDialog(CommonLib.MESSAGEBOX_TITLE TitleType, UserControl parent)
		{
			// Language 바인딩
			CommonLib.Language language = CommonLib.Language.GetInstance();
			this.textblockName.Text = language.GetText("IDS_SVM_NAME");
			this.buttonOK.Content = language.GetText("IDS_SVM_OK");
			this.buttonCancel.Content = language.GetText("IDS_SVM_CANCEL");

			// Only these title types change the title. AddWindow blanks it, and any other value
			// keeps the title set in the markup.
			switch (TitleType)
			{
                case CommonLib.MESSAGEBOX_TITLE.AddWindow:
                    this.textblockTitle.Text = "";
					break;
                // 신규 레이아웃 정보 저장 지원.
                case CommonLib.MESSAGEBOX_TITLE.WallLayoutAdd:
                    this.textblockTitle.Text = language.GetText("IDS_SVM_WALLLAYOUT_ADD");
                    break;

                case CommonLib.MESSAGEBOX_TITLE.WallLayoutSaveAs:
                    this.textblockTitle.Text = language.GetText("IDS_SVM_WALLLAYOUT_SAVEAS");
                    break;

                case CommonLib.MESSAGEBOX_TITLE.MonitorLayoutSaveAs:
                    this.textblockTitle.Text = language.GetText("IDS_SVM_MONITOR_LAYOUT_SAVEAS");
                    break;
			}

			this.buttonClose.Focus();

			//SHOW DIALOG WITHIN MAIN WINDOW
			Window mainWindow = FindParentWindow(parent);


			if (mainWindow != null)
			{

				this.Top = mainWindow.Top + (mainWindow.ActualHeight / 2) - (this.Height / 2);
				this.Left = mainWindow.Left + (mainWindow.ActualWidth / 2) - (this.Width / 2);
			}
			else
			{
				this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
			}


			// This calls the parameterless Window.ShowDialog. Only buttonOK sets a true result, so
			// Cancel, Escape, the close button and any other close return Cancel.
			if (this.ShowDialog() == true)
				return MessageBoxResult.OK;
			else
				return MessageBoxResult.Cancel;
		}

		// @ 확 인
		private void buttonOK_Click(object sender, RoutedEventArgs e)
		{
            // 다국어 
            CommonLib.Language language = CommonLib.Language.GetInstance();

            // 입력한 길이에 대한 검증.
            if (this.textboxWallName.Text.Length < 1)
            {
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.INFOMATION, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_WALLLAYOUT_NAME"), this);
            }
            else if (this.textboxWallName.Text.Length > 64)
            {
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.INFOMATION, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
            }
            else if(this.IsVisible == true)
            {
                // 신규 레이아웃에 대하여 입력 정보 저장.
                strName = this.textboxWallName.Text;

                // DialogResult can only be set while the window is shown as a dialog. The
                // IsVisible check keeps this branch from running on a popup that is not showing.
                this.DialogResult = true;
                this.Close();
            }
		}

		// @ 취 소
		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}


		// @ FindParent
		private Window FindParentWindow(DependencyObject child)
		{
			DependencyObject parent = VisualTreeHelper.GetParent(child);

			//CHECK IF THIS IS THE END OF TREE
			if (parent == null) return child as Window;

			Window parentWindow = parent as Window;
			if (parentWindow != null)
			{
				return parentWindow;
			}
			else
			{
				//USE RECURSION UNTIL WE FIND THE PARENT WINDOW
				return FindParentWindow(parent);
			}
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
            // The window sees keys in the preview pass before the text box does, so Enter typed in
            // the name box already runs the OK checks.
            if (e.Key == Key.Return)
			{
				// Passes nulls because neither handler reads its sender or its arguments.
				this.buttonOK_Click(null, null);
			}
			else if (e.Key == Key.Escape)
			{
				this.buttonCancel_Click(null, null);
			}
		}

        private void textboxWallName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
            }
            else if (e.Key == Key.Escape)
            {
            }
        }

        /// <summary>
        /// Closes with no result set, which ShowDialog reports as Cancel, and leaves strName
        /// unchanged.
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
	}
}
