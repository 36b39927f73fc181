/*
 * Shows a modal yes/no message box with localized button captions and a title chosen from a
 * MESSAGEBOX_TITLE value. Both ShowDialog overloads fill in the texts, focus the yes button,
 * center the box over the window that holds the given control or window, then block on
 * Window.ShowDialog. The OK and Cancel handlers set DialogResult, which the overloads map to
 * MessageBoxResult.Yes or No. A closed WPF window cannot be shown again, so each message needs a
 * new instance.
 */
using System.Windows;
using System.Windows.Input;
using CommonLib;
using System.Windows.Threading;
using System.Windows.Controls;

using System.Windows.Media;

namespace VMM
{
	/// <summary>
	/// popupMessageBoxYesNo.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class popupMessageBoxYesNo : Window
    {   
		public popupMessageBoxYesNo()
		{
			InitializeComponent();
		}

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        /// <summary>
        /// Walks up the visual tree from child until it reaches a Window. When child has no visual
        /// parent, it returns child itself if child is a Window, and otherwise null, which makes
        /// the caller fall back to CenterOwner.
        /// </summary>
        private Window FindParentWindow(DependencyObject child)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            
            if (parent == null)
            {
                return child as Window;
            }

            Window parentWindow = parent as Window;
            if (parentWindow != null)
            {
                return parentWindow;
            }
            else
            {
                return FindParentWindow(parent);
            }
           
        }


        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult is what makes the Window.ShowDialog call in the overloads
            // return true.
            DialogResult = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // False here maps to MessageBoxResult.No.
            DialogResult = false;
            this.Close();
        }

        public MessageBoxResult ShowDialog(MESSAGEBOX_TITLE TitleType, string Message, UserControl parent)
        {
            Language lang = CommonLib.Language.GetInstance();

            this.buttonOK.Content = lang.GetText("IDS_SVM_YES");
            this.buttonCancel.Content = lang.GetText("IDS_SVM_NO");

            // A TitleType not listed in this switch leaves the title text unchanged.
            switch (TitleType)
            {
                case MESSAGEBOX_TITLE.NONE:
                    this.textblockTitle.Text = "";
                    break;
                case MESSAGEBOX_TITLE.INFORMATION:
                    this.textblockTitle.Text = lang.GetText("IDS_SVM_MSG_INFORMATION");
                    break;
                case MESSAGEBOX_TITLE.CONFIRM:
                    this.textblockTitle.Text = lang.GetText("IDS_SVM_CONFIRM");
                    break;
                case MESSAGEBOX_TITLE.WARNING:
                    this.textblockTitle.Text = lang.GetText("IDS_SVM_MSG_WARNING");
                    break;
                case MESSAGEBOX_TITLE.ERROR:
                    this.textblockTitle.Text = lang.GetText("IDS_SVM_MSG_ERROR");
                    break;
            }

            this.textblockMessage.Text = Message;
            this.buttonOK.Focus();

            Window mw = FindParentWindow(parent);
            if(mw != null)
            {
                // Centers the box on the found window. For example, Top 100, ActualHeight 600 and
                // a dialog Height of 200 give 100 + 300 - 100 = 300; Left is worked out the same
                // way from the widths.
                this.Top = mw.Top + (mw.ActualHeight / 2) - (this.Height / 2);
                this.Left = mw.Left + (mw.ActualWidth / 2) - (this.Width / 2);
            }
            else
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }
            
            // Calls the parameterless Window.ShowDialog, not this overload, and blocks until the
            // dialog closes.
            bool? result = this.ShowDialog();
            
            // Only an explicit true counts as Yes; closing the window any other way gives null or
            // false, and so No.
            if (result == true)
                return MessageBoxResult.Yes;
            else
                return MessageBoxResult.No;
        }

        /// <summary>
        /// Works like the UserControl overload but starts the window search from a Window. A
        /// top-level window has no visual parent, so the search returns parent itself.
        /// </summary>
        public MessageBoxResult ShowDialog(MESSAGEBOX_TITLE TitleType, string Message, System.Windows.Window parent)
        {
            Language lang = CommonLib.Language.GetInstance();

            this.buttonOK.Content = lang.GetText("IDS_SVM_YES");
            this.buttonCancel.Content = lang.GetText("IDS_SVM_NO");

            switch (TitleType)
            {
                case MESSAGEBOX_TITLE.NONE:
                    this.textblockTitle.Text = "";
                    break;
                case MESSAGEBOX_TITLE.INFORMATION:
                    this.textblockTitle.Text = lang.GetText("IDS_SVM_MSG_INFORMATION");
                    break;
                case MESSAGEBOX_TITLE.CONFIRM:
                    this.textblockTitle.Text = lang.GetText("IDS_SVM_CONFIRM");
                    break;
                case MESSAGEBOX_TITLE.WARNING:
                    this.textblockTitle.Text = lang.GetText("IDS_SVM_MSG_WARNING");
                    break;
                case MESSAGEBOX_TITLE.ERROR:
                    this.textblockTitle.Text = lang.GetText("IDS_SVM_MSG_ERROR");
                    break;
            }

            this.textblockMessage.Text = Message;
            this.buttonOK.Focus();

            Window mw = FindParentWindow(parent);
            if(mw != null)
            {
                this.Top = mw.Top + (mw.ActualHeight / 2) - (this.Height / 2);
                this.Left = mw.Left + (mw.ActualWidth / 2) - (this.Width / 2);
            }
            else
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

            bool? result = this.ShowDialog();
            
            if (result == true)
                return MessageBoxResult.Yes;
            else
                return MessageBoxResult.No;
        }
    }
}
