/*
 * Shows a modal form with name, description, IP address and port fields, labeled from the language
 * table. Services are resolved from the Unity container when the form is constructed. The name and
 * description boxes are cut back to 64 characters as they change, with an alert each time. Apply
 * sets a true dialog result, which the custom ShowDialog turns into OK; every other way of closing
 * returns Cancel. The popup is centered over the window that hosts the given control, found by
 * walking up the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Unity;
using VMM.Model;


namespace VMM
{
    public partial class popupNetPC : Window
    {
        #region IoC
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;
        #endregion

        public popupNetPC()
        {
            // 초기
            this.InitializeComponent();

            // Get IoC services.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }

            // Update language
            UpdateLanguage();
        }

        // @ Update language
        private void UpdateLanguage()
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();
            this.textblockName.Text = language.GetText("IDS_SVM_NAME");
            this.textblockDescription.Text = language.GetText("IDS_SVM_DESCRIPTION");
            this.textblockIPAddress.Text = language.GetText("IDS_SVM_IP_ADDRESS");
            this.textblockPort.Text = language.GetText("IDS_SVM_PORT");
            this.buttonApply.Content = language.GetText("IDS_SVM_APPLY");
            this.buttonCancel.Content = language.GetText("IDS_SVM_CANCEL");
        }

        // @ 마 우 스 좌 측 버 튼
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // @ 취소
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // @ 적용
        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true is what makes ShowDialog below return OK. The buttons
            // that only call Close end up as Cancel.
            this.DialogResult = true;
            this.Close();
        }

        // @ Show Dialog
        public new MessageBoxResult ShowDialog(CommonLib.MESSAGEBOX_TITLE TitleType, UserControl parent)
        {
            Window mainWindow = FindParentWindow(parent);

            if (mainWindow != null)
            {
                // Centers by offsetting from the middle of the main window. With Top 100,
                // ActualHeight 800 and Height 200, the popup's Top is 100 + 400 - 100 = 400.
                this.Top = mainWindow.Top + (mainWindow.ActualHeight / 2) - (this.Height / 2);
                this.Left = mainWindow.Left + (mainWindow.ActualWidth / 2) - (this.Width / 2);
            }
            else
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }


            if (this.ShowDialog() == true)
                return MessageBoxResult.OK;
            else
                return MessageBoxResult.Cancel;
        }

        // @ Find Parent
        private Window FindParentWindow(DependencyObject child)
        {
            // A top-level Window has no visual parent, so the walk stops there and returns that
            // Window. A control that sits in no Window ends the walk with null.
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

        private void textboxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // 다국어
            CommonLib.Language language = CommonLib.Language.GetInstance();

            if (this.textboxName.Text.Length > 64)
            {
                // FindParentWindow(this) returns this popup itself, because a Window is the root
                // of its own visual tree.
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.INFOMATION, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                // Assigning Text raises TextChanged again, but the text is then exactly 64
                // characters long, so the second pass shows no alert. A 70-character paste alerts
                // once and keeps the first 64 characters.
                this.textboxName.Text = this.textboxName.Text.Substring(0, 64);
            }
        }

        private void textboxDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            // 다국어
            CommonLib.Language language = CommonLib.Language.GetInstance();

            if (this.textboxDescription.Text.Length > 64)
            {
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.INFOMATION, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                this.textboxDescription.Text = this.textboxDescription.Text.Substring(0, 64);
            }
        }
    }
}
