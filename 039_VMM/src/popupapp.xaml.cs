/*
 * Dialog that collects a name, a description and a file path, and reports results through events.
 * Outside the designer the constructor resolves IDataCenter and ISystemManager from the Unity
 * container and then sets localized labels. OnResponse moves request results onto the dispatcher
 * thread and routes them by command. Directory info goes to the explorer window in the window
 * field, and server application info goes to AddAppTree subscribers. ShowDialog centers the
 * dialog, shows it modally and maps the result to OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

using Unity;
using VMM.Model;
using CommonLib;

namespace VMM
{
    /// <summary>
    /// An alert window.
    ///  
    /// </summary>
    public partial class popupAPP : Window
    {
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;
        public delegate void AddAppTreeEventHandler(List<BaseObj> lstData);
        public event AddAppTreeEventHandler AddAppTree;
        public popupAPP()
        {
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                this.systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }

            UpdateLanguage();
        }
        private void UpdateLanguage()
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();

            textblockName.Text = language.GetText("IDS_SVM_NAME");
            textblockDescription.Text = language.GetText("IDS_SVM_DESCRIPTION");
            textblockPath.Text = language.GetText("IDS_SVM_FILEPATH");
            buttonApply.Content = language.GetText("IDS_SVM_APPLY");
            buttonCancel.Content = language.GetText("IDS_SVM_CANCEL");
        }
        public uint g_nVMGUID = 0;
        public uint g_nWallUID = 0;
        /// <summary>
        /// Must be set before a directory-info response arrives, since OnResponse writes to it.
        /// </summary>
        public WPF_Explorer_Tree.Window1 window = null;
        /// <summary>
        /// A call from another thread is re-posted to this window's dispatcher with the same
        /// object, and 0 is returned before the response is handled.
        /// </summary>
        public int OnResponse(CommonLib.RequestObj ResObj)
        {
            if (this.Dispatcher.Thread != Thread.CurrentThread)
            {
                // 스레드간 접근오류 fix
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new DeleOnResponse(this.OnResponse), ResObj);
            }
            else
            {
                switch (ResObj.m_nCommand)
                {                 
                    case CommonLib.REQ_TYPE.CMD_GET_IPWALL_DIRECTORY_INFO:
                        // Each item is stored in turn, so gIPWallDirInfo ends up holding the last
                        // one in the list.
                        foreach (CommonLib.BaseObj obj in ResObj.m_lstData)
                        {
                            CommonLib.IPWallDirInfo dirinfo = (CommonLib.IPWallDirInfo)obj;
                            window.gIPWallDirInfo = dirinfo;
                            this.window_SetSubFolder(dirinfo);
                        }
                        break;
                    case CommonLib.REQ_TYPE.CMD_APP_SERVICE:
                        // Subcommand에 해당하는 CommonLib.vmm_request_subcommand내용을 처리하다.
                        switch (ResObj.m_nSubCommand)
                        {
                            /////////// 실행파일 비교 정보 가져오기
                            case CommonLib.SUB_REQ_TYPE.CMD_SUB_GET_SERVER_APP_INFO:
                                
                                // Raised without a null check, so a handler must be attached to
                                // AddAppTree before this response arrives.
                                AddAppTree(ResObj.m_lstData);
                                break;
                        }
                        break;
                }

            }
            return 0;
        }
    
        public int OnEvent(CommonLib.EventObj EvtObj)
        {
            // Unlike OnResponse, a call from another thread is not re-posted; it only returns 0.
            if (this.Dispatcher.Thread == Thread.CurrentThread)
            {
                switch (EvtObj.m_nCommand)
                {
                   
                    case CommonLib.EVENT_TYPE.EVT_STATUS_CHANGE:
                        {
                            break;
                        }
                }

            }
            return 0;
        }
  
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        public delegate void responseEventHandler(popupAPP app);
        public event responseEventHandler responseapp;
        public delegate void closeWindowEventHandler(popupAPP app);
        public event closeWindowEventHandler closeWindowapp;

        /// <summary>
        /// Closing without setting DialogResult makes the modal ShowDialog return false, which maps
        /// to Cancel; Button_Click does the same.
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {            
            this.Close();
        }

        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true closes the modal dialog with a true result. The
            // closeWindowapp call is queued on the application dispatcher and needs a subscriber.
            this.DialogResult = true;
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                closeWindowapp(this);

            }));
        }
        /// <summary>
        /// Blocks in the modal Window.ShowDialog; only true gives OK, and false or null gives
        /// Cancel.
        /// </summary>
        public MessageBoxResult ShowDialog(MESSAGEBOX_TITLE TitleType, UserControl parent)
        {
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

            if (this.ShowDialog() == true)
                return MessageBoxResult.OK;
            else
                return MessageBoxResult.Cancel;
        }
        /// <summary>
        /// Same visual-tree climb as in popupAlert.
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

        private void Button_Find_Click(object sender, RoutedEventArgs e)
        {
            // Needs a buttonFindClick subscriber, as the event is raised without a null check.
            buttonFindClick();
        }
        public delegate void GetDirEventHandler(string header);
        public event GetDirEventHandler getDir;
        public delegate void buttonFindClickEventHandler();
        public event buttonFindClickEventHandler buttonFindClick;

        void window_GetSubFolder(string header, object sender)
        {
            gSender = sender;
        }
        /// <summary>
        /// Sender kept by window_GetSubFolder so setSubFolder can pass it to SetDirTreeItem.
        /// </summary>
        object gSender;
        public void window_SetSubFolder(CommonLib.IPWallDirInfo ipwallDirInfo)
        {
        }
        void setSubFolder(CommonLib.IPWallDirInfo ipwallDirInfo)
        {
            window.WindowLoded();
            window.SetDirTreeItem(gSender, ipwallDirInfo);
        }
        void window_DoubleClickTreeItem()
        {
        }

        /// <summary>
        /// Text longer than 64 characters shows the popupAlert warning, which does not block, and
        /// is cut to its first 64 characters. Example: pasting 70 characters keeps the first 64.
        /// Setting Text raises this handler again, but the length is then 64, so nothing more
        /// happens.
        /// </summary>
        private void textboxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textboxName.Text.Length > 64)
            {
                CommonLib.Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MT_WARNING, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                textboxName.Text = textboxName.Text.Substring(0, 64);
            }
        }

        /// <summary>
        /// Same 64-character cap for the description.
        /// </summary>
        private void textboxDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textboxDescription.Text.Length > 64)
            {
                CommonLib.Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MT_WARNING, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                textboxDescription.Text = textboxDescription.Text.Substring(0, 64);
            }
        }
    }
}
