/*
 * Shows a popup window that describes the system diagram. The constructor builds the XAML
 * controls, then fills the title, descriptions and button labels from the shared Language
 * instance; pressing the left button on the border drags the window, and the close button closes
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using CommonLib;
using Unity;
using VMM.Model;

namespace VMM
{
	/// <summary>
	/// popupSystemDiagram.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class popupSystemDiagram : Window
	{
        public popupSystemDiagram()
		{
			this.InitializeComponent();
            // This must run after InitializeComponent, because the named text blocks and buttons
            // it writes to are created there.
            this.UpdateLanguage();
		}

        #region 팝업창 이동처리
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left mouse button is held, so it is called from this
            // handler.
            this.DragMove();
        }
        #endregion
       
        private void btnClose_Click(Object s, RoutedEventArgs e)
        {
            this.Close();
        }

        #region Language Setting
        private void UpdateLanguage()
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            TextBlockTitle.Text = lang.GetText("IDS_SVM_SYSTEM_DIAGRAM");
			TextBlock_GeneralDescription.Text = lang.GetText("IDS_SYSTEMDIAGRAM_GRNERALDESCRIPTION");
			TextBlock_Description_VMManager.Text = lang.GetText("IDS_SYSTEMDIAGRAM_DESCRIPTION_VMMANAGER");
			TextBlock_Description_VMGateway.Text = lang.GetText("IDS_SYSTEMDIAGRAM_DESCRIPTION_VMGATEWAY");
			TextBlock_Description_VMDecoder.Text = lang.GetText("IDS_SYSTEMDIAGRAM_DESCRIPTION_VMDECODER");
			TextBlock_Description_SPD400.Text = lang.GetText("IDS_SYSTEMDIAGRAM_DESCRIPTION_SPD400");
            // Each diagram button label joins a fixed prefix with a localized word, so only the
            // second part changes with the language.
            rtnVMM.Content = "CALDAVIO-VM " + lang.GetText("IDS_SVM_DIAGRAM");
            rtnAll.Content = "CALDAVIO " + lang.GetText("IDS_SVM_DIAGRAM");
            btnClose.Content = lang.GetText("IDS_SVM_OK");
        }

        #endregion

    }
}
