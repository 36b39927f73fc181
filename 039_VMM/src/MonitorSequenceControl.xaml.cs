/*
 * Code-behind for a monitor sequence editor. It resolves the data services, localizes its labels,
 * caps name and description input at 64 characters, and draws a spread preview of the wall layout
 * picked in the grid. Selecting a tree node stores the sequence in SelectedSequence, which a
 * one-way-to-source binding pushes to the data context, and then resets the preview. A combo box
 * change inside the grid is routed to the save-click handler, which either draws that row's layout
 * unit or falls back to InitSpread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;

using Unity;

using VMM.Model;
using VMM.Common;
using VMM.ViewModel;
using CommonLib;
using DllDataMan;

namespace VMM
{
    public partial class MonitorSequenceControl : UserControl
    {
        #region Properties

        public MonitorLayoutSequenceModel SelectedSequence
        {
            get { return (MonitorLayoutSequenceModel)GetValue(SelectedSequenceProperty); }
            set { SetValue(SelectedSequenceProperty, value); }
        }

        #endregion

        #region Fields

        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Registered with no metadata, so its default is null and no change callback runs; the
        /// only flow is from this control out through the binding set in the constructor.
        /// </summary>
        public static readonly DependencyProperty SelectedSequenceProperty =
            DependencyProperty.Register(
                "SelectedSequence", typeof(MonitorLayoutSequenceModel), typeof(MonitorSequenceControl));

        #endregion

        #region Initialize..

        public MonitorSequenceControl()
        {
            InitializeComponent();

            // In the designer the services are not resolved and both fields stay null, so the
            // designer does not need the container.
            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                this.dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                this.systemManager = App.UnityContainer.Resolve<ISystemManager>();
                this.txtSequenceName.Text = "";
                this.txtSequenceDescription.Text = "";
            }

            // With no explicit source, the path resolves against DataContext, so each
            // SelectedSequence assignment writes the data context's SelectedSequence property and
            // never reads it back.
            Binding binding = new Binding("SelectedSequence");
            binding.Mode = BindingMode.OneWayToSource;
            this.SetBinding(SelectedSequenceProperty, binding);

            this.IsVisibleChanged += MonitorSequence_IsVisibleChanged;
            this.Loaded += MonitorSequence_Loaded;

            // SelectionChanged bubbles, so registering it on the grid also catches changes from
            // combo boxes inside its cells.
            this._datagrid.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(LayoutComboItem_SelectionChanged));

            // The event is static, so a raise from any source reaches every constructed control.
            MonitorSequenceViewModel.eventOccured += MonitorSequenceViewModel_eventOccured;

            UpdateLanguage();
        }


        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateLanguage();
        }

        #endregion

        #region Event Handlers

        private void MonitorSequenceViewModel_eventOccured(object sender, MonitorSequenceViewModelEvtArg args)
        {
            UpdateLanguage();
        }

        private void txtSequenceName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Assigning the truncated text raises TextChanged again, but the length is then
            // exactly 64, so the check stops there; for example, pasting 70 characters shows one
            // warning and keeps the first 64.
            if (txtSequenceName.Text.Length > 64)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                txtSequenceName.Text = txtSequenceName.Text.Substring(0, 64);
            }
        }

        private void txtSequenceDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtSequenceDescription.Text.Length > 64)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                txtSequenceDescription.Text = txtSequenceDescription.Text.Substring(0, 64);
            }
        }

        /// <summary>
        /// Walks up the visual tree one parent at a time and returns the first Window. It returns
        /// null when it reaches a root that is not a Window, such as a control not yet placed in a
        /// window, and the dialog then gets no owner.
        /// </summary>
        private Window FindParentWindow(DependencyObject child)
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null) return null;

            Window parent = parentObject as Window;

            if (parent != null)
            {
                return parent;
            }
            else
            {
                return FindParentWindow(parentObject);
            }
        }
        #endregion

        #region System Event Handlers

        public void UpdateLanguage()
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            buttonSequenceAdd.ToolTip = lang.GetText("IDS_SVM_ADD");
            buttonSequenceDel.ToolTip = lang.GetText("IDS_SVM_DELETE");
            buttonApply.ToolTip = lang.GetText("IDS_SVM_SAVE");

            textblockSequenceList.Text = lang.GetText("IDS_SVM_MONITOR_SEQUENCE_LIST");
            textblockSequenceName.Text = lang.GetText("IDS_SVM_NAME");
            textblockSequenceDesc.Text = lang.GetText("IDS_SVM_DESCRIPTION");
            textblockSequenceInfo.Text = lang.GetText("IDS_SVM_MONITOR_SEQUENCE_INFO");

            datagridHeaderIndex.Header = lang.GetText("IDS_SVM_NUMBER");
            datagridHeaderWallLayout.Header = lang.GetText("IDS_SVM_MONITOR_LAYOUT");
            datagridHeaderTime.Header = lang.GetText("IDS_SVM_DURATION");
            textblockWallLayoutPreview.Text = lang.GetText("IDS_SVM_PREVIEW_MONITORLAYOUT");

            buttonApply.Content = lang.GetText("IDS_SVM_APPLY");
        }

        private void MonitorSequence_IsBackgound(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        private void LayoutComboItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The grid's own row selection has the DataGrid as its original source, so it is
            // ignored here.
            if (e.OriginalSource is System.Windows.Controls.ComboBox)
            {
                // An open drop-down limits the handling to changes the user makes through the
                // list, not ones set by binding or code.
                if (((System.Windows.Controls.ComboBox)e.OriginalSource).IsDropDownOpen)
                {
                    buttonSequenceSave_Click(e.OriginalSource, null);
                }
            }
        }

        private void MonitorSequence_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this setup run only on the first Loaded.
            this.Loaded -= MonitorSequence_Loaded;
            // Background priority lets pending layout and render work finish before the preview is
            // reset.
            this.Dispatcher.BeginInvoke(
                (Action)(() =>
                {
                    InitSpread();
                }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void MonitorSequence_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                this.Dispatcher.BeginInvoke(
                    (Action)(() =>
                    {
                        InitSpread();
                    }), System.Windows.Threading.DispatcherPriority.Background);

                StringToCommand.Execute(this.DataContext, "RefreshCommand");
            }
        }

        private void treeviewSequence_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SelectedSequence = e.NewValue as MonitorLayoutSequenceModel;
            InitSpread();
        }

        private void buttonSequenceSave_Click(object sender, RoutedEventArgs e)
        {
            // A null sender, or one whose DataContext is not an item with a layout unit, falls
            // through to InitSpread and clears the preview.
            FrameworkElement button = sender as FrameworkElement;

            if (button != null)
            {
                MonitorLayoutSequenceItemModel target = button.DataContext as MonitorLayoutSequenceItemModel;

                if (target != null && target.SelectedLayout != null && target.SelectedLayout.Unit != null)
                {
                    ucspread.MakeMonitorLayoutSpreadTable(target.SelectedLayout.Unit);
                    this.textblockWallLayoutPreviewText.Text = target.SelectedLayout.Name;
                    return;
                }
            }

            InitSpread();
        }

        /// <summary>
        /// Resets the preview to a blank state: no caption, no cells, a 1 by 1 grid and a 0 by 0
        /// layout size.
        /// </summary>
        public void InitSpread()
        {
            this.textblockWallLayoutPreviewText.Text = "";
            this.ucspread.ClearAllCell();
            this.ucspread.MakeWallGrid(1, 1);
            this.ucspread.MakeWallLayoutSize(0, 0);
        }
        #endregion
    }
}
