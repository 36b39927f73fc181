/*
 * Shows one reusable, topmost alert window with a title, a message and a close button, and hides
 * it when a button is clicked or after a short countdown. Callers get the window through Instance
 * and fill it with the ShowDialog overloads or ShowDialogEx. These set the texts, center the popup
 * on a window found from a given element, show it through Showing and, except for ShowDialogEx,
 * restart a one-second timer. The timer handler and both button handlers share the tRemains
 * counter and the button label, and each ends in Hiding, which makes the window invisible instead
 * of closing it so the same instance can be shown again.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Net.NetworkInformation;
using System.Security.Principal;

namespace VMM
{
    /// <summary>
    /// An alert window.
    ///  
    /// </summary>
    public partial class popupAlert : Window
    {
        // 싱글톤
        static private popupAlert instance = null;
        /// <summary>
        /// Creates the window on the first call and returns that same object on every later call;
        /// this class only hides the window and never closes it.
        /// </summary>
        static public popupAlert Instance()
        {
            if (instance == null)
                instance = new popupAlert();
            return instance;
        }

        /// <summary>
        /// Drives the auto-close countdown; the constructor creates and wires it, but only the
        /// ShowDialog overloads start it.
        /// </summary>
        private System.Windows.Forms.Timer tickTimer;
        /// <summary>
        /// Private, so Instance is the only way to get the window; the timer ticks every 1000 ms
        /// into tickTimer_Tick.
        /// </summary>
        private popupAlert()
        {

            InitializeComponent();

            // Insert code required on object creation below this point.
            Topmost = true;

            tickTimer = new System.Windows.Forms.Timer();
            tickTimer.Interval = 1000;
            tickTimer.Tick += new EventHandler(tickTimer_Tick);
        }

        /// <summary>
        /// Only Showing and Hiding change this, and the deferred hide in Hiding reads it to see
        /// whether the popup was shown again in the meantime.
        /// </summary>
        bool _IsShow = false;
        public bool IsShow
        {
            get { return _IsShow; }
            private set { _IsShow = value; }
        }

        /// <summary>
        /// Remaining count of the auto-close countdown; every path that starts or ends a countdown
        /// puts it back to 3.
        /// </summary>
        private ushort tRemains = 3;

        /// <summary>
        /// Sets the button label to the close text followed by the auto-close text formatted with
        /// the count, then counts down. From tRemains = 3 the first tick shows 3 and leaves 2, the
        /// second shows 2, and the third shows 1 and leaves 0. The fourth tick takes the branch
        /// below, so the popup hides about four seconds after it starts.
        /// </summary>
        void tickTimer_Tick(object sender, EventArgs e)
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();
            StringBuilder sb = new StringBuilder(language.GetText("IDS_SVM_CLOSE"));

            // Countdown over: stop the timer so no further tick runs, and reset the count so the
            // label left on the button already shows 3 for the next alert.
            if (tRemains < 1)
            {
                tickTimer.Stop();
                tRemains = 3;
                Hiding();
                sb.AppendFormat(language.GetText("IDS_SVM_AUTO_CLOSE_WINDOW"), tRemains);
                buttonClose.Content = sb;
            }
            else
            {
                sb.AppendFormat(language.GetText("IDS_SVM_AUTO_CLOSE_WINDOW"), tRemains);
                buttonClose.Content = sb;
                tRemains--;
            }
        }
        /// <summary>
        /// Setting IsShow first means that a hide still queued by an earlier Hiding call sees true
        /// and leaves the window visible.
        /// </summary>
        public void Showing()
        {
            IsShow = true;
            this.ShowInTaskbar = true;
            this.IsHitTestVisible = true;

            this.Opacity = 1;
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears the title and message and makes the window nearly transparent and click-through
        /// at once; the actual Visibility change waits in the dispatcher queue at Background
        /// priority.
        /// </summary>
        public void Hiding()
        {
            IsShow = false;
            this.ShowInTaskbar = false;
            this.IsHitTestVisible = false;
            textblockTitle.Text = "";
            AlertTextBlock.Text = "";

            this.Opacity = 0.01;

            // If Showing runs before this queued action does, IsShow is true again and the window
            // stays visible.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (IsShow == false) this.Visibility = Visibility.Hidden;
            }), System.Windows.Threading.DispatcherPriority.Background);
        }
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Hand close: stops the countdown, hides the popup and restores the label with the full
        /// count of 3, the same reset the timer does when it runs out.
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            tickTimer.Stop();
            Hiding();
            CommonLib.Language language = CommonLib.Language.GetInstance();
            StringBuilder sb = new StringBuilder(language.GetText("IDS_SVM_CLOSE"));
            tRemains = 3;
            sb.AppendFormat(language.GetText("IDS_SVM_AUTO_CLOSE_WINDOW"), tRemains);
            buttonClose.Content = sb;
        }

        /// <summary>
        /// Returns OK at once without waiting for the user; the popup stays up until it is closed
        /// or the countdown hides it.
        /// </summary>
        public MessageBoxResult ShowDialog(string title, string Message)
        {
            textblockTitle.Text = title;
            AlertTextBlock.Text = Message;
            buttonClose.Focus();

            Window parentWindow = FindParentWindow(this);
            if (parentWindow != null)
            {
                // Centers on the found window. Example: Top 100, ActualHeight 600 and a popup
                // Height of 200 give Top = 100 + 300 - 100 = 300; Left is worked out the same way
                // from the widths.
                Top = parentWindow.Top + (parentWindow.ActualHeight / 2) - (this.Height / 2);
                Left = parentWindow.Left + (parentWindow.ActualWidth / 2) - (this.Width / 2);
            }
            else
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

            Showing();

            // Stopping before the reset makes an alert shown during a running countdown start
            // again from 3 instead of keeping the old count.
            tickTimer.Stop();
            tRemains = 3;
            tickTimer.Start();

            return MessageBoxResult.OK;
        }
        /// <summary>
        /// Like the title-type ShowDialog, but it stops any countdown and sets the plain close
        /// text, so this popup never hides by itself and stays until it is closed.
        /// </summary>
        public MessageBoxResult ShowDialogEx(CommonLib.MESSAGEBOX_TITLE TitleType, string Message)
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();
            // MT_NONE empties the title; any value not listed leaves the title as it was, which is
            // empty after a Hiding call.
            switch (TitleType)
            {
                case CommonLib.MESSAGEBOX_TITLE.MT_NONE:
                    textblockTitle.Text = "";
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_INFORM:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_INFORMATION");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_CONFIRM:
                    textblockTitle.Text = language.GetText("IDS_SVM_CONFIRM");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_WARNING:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_WARNING");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_ERROR:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_ERROR");
                    break;
            }
            tickTimer.Stop();
            tRemains = 3;
            buttonClose.Content = language.GetText("IDS_SVM_CLOSE");
            AlertTextBlock.Text = Message;
            buttonClose.Focus();

            Window parentWindow = FindParentWindow(this);
            if (parentWindow != null)
            {
                Top = parentWindow.Top + (parentWindow.ActualHeight / 2) - (this.Height / 2);
                Left = parentWindow.Left + (parentWindow.ActualWidth / 2) - (this.Width / 2);
            }
            else
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

            Showing();

            return MessageBoxResult.OK;
        }
        /// <summary>
        /// Centers on the window found from this popup itself and starts the auto-close countdown.
        /// </summary>
        public MessageBoxResult ShowDialog(CommonLib.MESSAGEBOX_TITLE TitleType, string Message)
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();
            switch (TitleType)
            {
                case CommonLib.MESSAGEBOX_TITLE.MT_NONE:
                    textblockTitle.Text = "";
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_INFORM:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_INFORMATION");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_CONFIRM:
                    textblockTitle.Text = language.GetText("IDS_SVM_CONFIRM");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_WARNING:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_WARNING");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_ERROR:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_ERROR");
                    break;
            }
            AlertTextBlock.Text = Message;
            buttonClose.Focus();

            Window parentWindow = FindParentWindow(this);
            if (parentWindow != null)
            {
                Top = parentWindow.Top + (parentWindow.ActualHeight / 2) - (this.Height / 2);
                Left = parentWindow.Left + (parentWindow.ActualWidth / 2) - (this.Width / 2);
            }
            else
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

            Showing();

            tickTimer.Stop();
            tRemains = 3;
            tickTimer.Start();

            return MessageBoxResult.OK;
        }
        /// <summary>
        /// Same as the overload above, but the window search starts at the given parent.
        /// </summary>
        public MessageBoxResult ShowDialog(CommonLib.MESSAGEBOX_TITLE TitleType, string Message, Window parent)
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();
            switch (TitleType)
            {
                case CommonLib.MESSAGEBOX_TITLE.MT_NONE:
                    textblockTitle.Text = "";
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_INFORM:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_INFORMATION");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_CONFIRM:
                    textblockTitle.Text = language.GetText("IDS_SVM_CONFIRM");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_WARNING:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_WARNING");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_ERROR:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_ERROR");
                    break;
            }
            AlertTextBlock.Text = Message;
            buttonClose.Focus();

            Window parentWindow = FindParentWindow(parent);
            if (parentWindow != null)
            {
                Top = parentWindow.Top + (parentWindow.ActualHeight / 2) - (this.Height / 2);
                Left = parentWindow.Left + (parentWindow.ActualWidth / 2) - (this.Width / 2);
            }
            else
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

            Showing();

            tickTimer.Stop();
            tRemains = 3;
            tickTimer.Start();

            return MessageBoxResult.OK;
        }
        /// <summary>
        /// Same as the overload above, but the search climbs from the given user control to the
        /// window that contains it.
        /// </summary>
        public MessageBoxResult ShowDialog(CommonLib.MESSAGEBOX_TITLE TitleType, string Message, UserControl parent)
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();
            switch (TitleType)
            {
                case CommonLib.MESSAGEBOX_TITLE.MT_NONE:
                    textblockTitle.Text = "";
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_INFORM:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_INFORMATION");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_CONFIRM:
                    textblockTitle.Text = language.GetText("IDS_SVM_CONFIRM");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_WARNING:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_WARNING");
                    break;
                case CommonLib.MESSAGEBOX_TITLE.MT_ERROR:
                    textblockTitle.Text = language.GetText("IDS_SVM_MSG_ERROR");
                    break;
            }
            AlertTextBlock.Text = Message;
            buttonClose.Focus();

            Window parentWindow = FindParentWindow(parent);
            if (parentWindow != null)
            {
                Top = parentWindow.Top + (parentWindow.ActualHeight / 2) - (this.Height / 2);
                Left = parentWindow.Left + (parentWindow.ActualWidth / 2) - (this.Width / 2);
            }
            else
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

            Showing();
            tickTimer.Stop();
            tRemains = 3;
            tickTimer.Start();

            return MessageBoxResult.OK;
        }

        /// <summary>
        /// Does the same as buttonClose_Click.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            tickTimer.Stop();
            Hiding();
            CommonLib.Language language = CommonLib.Language.GetInstance();
            StringBuilder sb = new StringBuilder(language.GetText("IDS_SVM_CLOSE"));
            tRemains = 3;
            sb.AppendFormat(language.GetText("IDS_SVM_AUTO_CLOSE_WINDOW"), tRemains);
            buttonClose.Content = sb;
        }

        /// <summary>
        /// Climbs the visual tree one parent at a time and returns the first ancestor that is a
        /// Window. If it reaches an element with no visual parent, it returns that element when it
        /// is itself a Window and null otherwise, which sends callers to the CenterOwner branch.
        /// </summary>
        private Window FindParentWindow(DependencyObject child)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);

            //CHeck if this is the end of the tree
            if (parent == null) return child as Window;

            Window parentWindow = parent as Window;
            if (parentWindow != null)
            {
                return parentWindow; //EXIT CONDITION OF RECURSION
            }
            else
            {
                return FindParentWindow(parent); //Recursive CALL
            }
        }

        private void LayoutRoot_LostFocus(object sender, RoutedEventArgs e)
        {
        }
    }
}
