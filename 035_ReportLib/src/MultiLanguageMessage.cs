/*
 * Supplies the report viewer control's toolbar, menu, prompt and search strings from the
 * application's own language table. Each property getter calls CommonLib.Language.GetInstance()
 * and looks up a fixed key at the moment the property is read, so nothing is stored in this object
 * and no call order is needed. Several properties share one key, which keeps a button tooltip and
 * its matching menu item in step.
 */
using Microsoft.Reporting.WinForms;

namespace ReportLib
{
    /// <summary>
    /// Implements the viewer's message interface with no fields or constructor logic, so an
    /// instance carries no state of its own. The text it returns depends only on what the language
    /// singleton holds when each property is read.
    /// </summary>
    public class MultiLanguageMessage : IReportViewerMessages
    {
        #region IReportViewerMessages Members

        public string BackButtonToolTip 
        { 
            get 
            { 
                // Each read makes a fresh GetInstance and GetText call and caches nothing. A
                // change to the singleton's language therefore shows up the next time the viewer
                // reads this property.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_BACK"); 
            }
        }

        /// <summary>
        /// Shares IDS_CMS_BACK with BackButtonToolTip above. Changing the key in only one of the
        /// two would make the back button and the back menu item show different text.
        /// </summary>
        public string BackMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_BACK"); 
            }
        }

        public string ChangeCredentialsText
        {
            get 
            { 
                // ChangeCredentialsText is the only property that reads
                // IDS_CMS_CHANGE_CREDENTIALS.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_CHANGE_CREDENTIALS"); 
            }
        }

        public string CurrentPageTextBoxToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_CURRENT_PAGE");
            }
        }
        
        public string DocumentMapButtonToolTip
        {
            get 
            { 
                // DocumentMapButtonToolTip and DocumentMapMenuItemText both read
                // IDS_CMS_DOCUMENT_MAP. The same tooltip/menu pairing on one key repeats for
                // Export, Page Setup, Print Layout, Refresh, Stop and Zoom.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_DOCUMENT_MAP");
            }
        }
        
        public string DocumentMapMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_DOCUMENT_MAP"); 
            }
        }

        public string ExportButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_EXPORT");
            }
        }
        
        public string ExportMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_EXPORT"); 
            }
        }
        
        public string FalseValueText
        {
            get 
            { 
                // FalseValueText goes with TrueValueText near the end of the class, which reads
                // IDS_CMS_TRUE. Keep their keys as a matching pair.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_FALSE");
            }
        }

        public string FindButtonText
        {
            get 
            { 
                // The Find button's text and its tooltip both return IDS_CMS_FIND.
                // FindNextButtonText and FindNextButtonToolTip do the same with IDS_CMS_FIND_NEXT.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_FIND");
            }
        }

        public string FindButtonToolTip
        {
            get 
            {
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_FIND");
            }
        }

        public string FindNextButtonText
        {
            get
            {
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_FIND_NEXT");
            }
        }
        
        public string FindNextButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_FIND_NEXT");
            }
        }

        public string FirstPageButtonToolTip
        {
            get 
            {
                // The four paging tooltips (first, last, next and previous page) each have their
                // own key, so each one can be translated separately.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_FIRST_PAGE");
            }
        }
        
        public string LastPageButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_LAST_PAGE");
            }
        }
        
        public string NextPageButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_NEXT_PAGE");
            }
        }

        public string NoMoreMatches
        {
            get 
            { 
                // NoMoreMatches uses its own key, separate from TextNotFound further down. The two
                // search results can therefore carry different wording.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_NO_MORE_MATCHES");
            }
        }
        
        public string NullCheckBoxText
        {
            get 
            { 
                // NullCheckBoxText, NullCheckBoxToolTip and NullValueText all read IDS_CMS_NULL.
                // Changing that one entry changes all three at once.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_NULL");
            }
        }
        
        public string NullCheckBoxToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_NULL");
            }
        }
        
        public string NullValueText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_NULL");
            }
        }
        
        public string PageOf
        {
            get 
            { 
                // PageOf returns the text stored under IDS_CMS_PAGE_OF exactly as GetText gives
                // it. No page number or total is inserted by this class.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PAGE_OF");
            }
        }

        public string PageSetupButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PAGE_SETUP");
            }
        }
        
        public string PageSetupMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PAGE_SETUP");
            }
        }
        
        public string ParameterAreaButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PARAMETER_AREA");
            }
        }
        
        public string PasswordPrompt
        {
            get 
            { 
                // PasswordPrompt pairs with UserNamePrompt further down, which reads
                // IDS_CMS_USER_NAME.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PASSWORD");
            }
        }

        public string PreviousPageButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PREVIOUS_PAGE");
            }
        }

        public string PrintButtonToolTip
        {
            get 
            { 
                // PrintButtonToolTip and PrintMenuItemText both read IDS_CMS_PRINT, even though
                // the two properties sit apart in the file. Check both when changing the key.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PRINT");
            }
        }

        public string PrintLayoutButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PRINT_LAYOUT");
            }
        }
        
        public string PrintLayoutMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PRINT_LAYOUT");
            }
        }
        
        public string PrintMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PRINT");
            }
        }
        
        public string ProgressText
        {
            get 
            { 
                // ProgressText is the only property that reads IDS_CMS_PROGRESS.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_PROGRESS");
            }
        }
        
        public string RefreshButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_REFRESH");
            }
        }
        
        public string RefreshMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_REFRESH");
            }
        }
        
        public string SearchTextBoxToolTip
        {
            get 
            { 
                // SearchTextBoxToolTip reads IDS_CMS_SEARCH, a different key from the one used by
                // the Find button.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_SEARCH");
            }
        }
        
        public string SelectAValue
        {
            get 
            { 
                // SelectAValue and SelectAll each read their own key, IDS_CMS_SELECT_A_VALUE and
                // IDS_CMS_SELECT_ALL.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_SELECT_A_VALUE");
            }
        }
        
        public string SelectAll
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_SELECT_ALL");
            }
        }
        
        public string StopButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_STOP");
            }
        }
        
        public string StopMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_STOP");
            }
        }
        
        public string TextNotFound
        {
            get 
            { 
                // The key here is IDS_CMS_TEXT_NOT_FOUND2, with a trailing 2. A language table
                // entry under any other spelling will not be found by this property.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_TEXT_NOT_FOUND2");
            }
        }
        
        public string TotalPagesToolTip
        {
            get 
            { 
                // TotalPagesToolTip reads IDS_CMS_TOTAL_PAGES, separate from the PageOf key.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_TOTAL_PAGES");
            }
        }
        
        public string TrueValueText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_TRUE");
            }
        }
        
        public string UserNamePrompt
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_USER_NAME");
            }
        }
        
        public string ViewReportButtonText
        {
            get 
            { 
                // ViewReportButtonText and ViewReportButtonToolTip both return
                // IDS_CMS_VIEW_REPORT.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_VIEW_REPORT");
            }
        }
        
        public string ViewReportButtonToolTip
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_VIEW_REPORT");
            }
        }
        
        public string ZoomControlToolTip
        {
            get 
            { 
                // ZoomControlToolTip and ZoomMenuItemText share IDS_CMS_ZOOM. The two zoom modes
                // that follow read their own keys.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_ZOOM");
            }
        }
        
        public string ZoomMenuItemText
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_ZOOM");
            }
        }
        
        public string ZoomToPageWidth
        {
            get 
            { 
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_ZOOM_TO_PAGE_WIDTH");
            }
        }
        
        public string ZoomToWholePage
        {
            get 
            { 
                // ZoomToWholePage closes the interface region. Every viewer message implemented in
                // this class resolves through the same GetInstance().GetText call with a literal
                // key.
                return CommonLib.Language.GetInstance().GetText("IDS_CMS_ZOOM_TO_WHOLE_PAGE");
            }
        }

        #endregion
    }
}
