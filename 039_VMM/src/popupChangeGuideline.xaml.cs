/*
 * Shows a modal popup where the user types a row count and a column count, and raises SetGuidLine
 * with both numbers when Apply is pressed. The custom ShowDialog finds the window that hosts the
 * given control by walking up the visual tree with FindParentWindow. It centers the popup over
 * that window and then maps the modal result to OK or Cancel. Apply leaves the popup open. The
 * close buttons and dragging the border are the only other actions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace VMM
{
	public partial class popupChangeGuideline : Window
	{
		public popupChangeGuideline()
		{
			// 초기
			this.InitializeComponent();

			// Language 바인딩
			CommonLib.Language language = CommonLib.Language.GetInstance();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		// @ 취소
		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		// @ 마 우 스 좌 측 버 튼
		private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		// @ Show Dialog
		public new MessageBoxResult ShowDialog(CommonLib.MESSAGEBOX_TITLE TitleType, UserControl parent)
		{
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


			// This calls the parameterless Window.ShowDialog, not this overload. Nothing here sets
			// DialogResult, so closing yields false and the method returns Cancel.
			if (this.ShowDialog() == true)
				return MessageBoxResult.OK;
			else
				return MessageBoxResult.Cancel;
		}

		// @ Find Parent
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

		// @ Event
		// 1) Guideline 변경 이벤트.
		public delegate void SetGuidLineEventHandler(int row, int col);
		private event SetGuidLineEventHandler setGuidLineHandler;
		/// <summary>
		/// Wraps the private delegate so outside code can only subscribe or unsubscribe, while only
		/// this class can invoke it.
		/// </summary>
		public event SetGuidLineEventHandler SetGuidLine
		{
			add { setGuidLineHandler += value; }
			remove { setGuidLineHandler -= value; }
		}


		private void buttonApply_Click(object sender, RoutedEventArgs e)
		{
			int row;
			int col;
			// Both fields must parse as whole numbers. Input such as "3" and "x" stops here with
			// no event and no message.
			if (!Int32.TryParse(textboxRow.Text, out row) || !Int32.TryParse(textboxColumn.Text, out col))
				return;

			setGuidLineHandler(row, col);
		}

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
	}
}
