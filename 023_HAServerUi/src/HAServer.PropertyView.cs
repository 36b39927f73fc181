/*
 * Runs the property tab: a language choice and three failover timings that the configuration keeps
 * in milliseconds and the tab shows in seconds. The tab starts read-only. Modify or Default
 * unlocks it, Save writes through the configuration handler and locks it again, and leaving the
 * tab reloads the stored values so unsaved edits are dropped. The language list is read from an
 * XML file into a static dictionary from display key to stored language value. That dictionary
 * both fills the combo box and maps between the two forms. A saved language change relabels the
 * whole form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HAUtility;
using HAUtility.LangLib;
using HAUtility.Util;
using HAServerUi.Handler;
using System.Collections.Generic;
using System.ServiceProcess;
using HAUtility.DataDefinition;
using System.Xml;
using System.Threading;

namespace HAServerUi
{
    public partial class HAServer : Form
    {
        #region  [ Member variables ]

        /// <summary>
        /// Index of the property page in the tab control; the tab-change handler compares against
        /// it to detect that this page was left.
        /// </summary>
        private const int PROPERTY_PAGE_IDX = 2;

        /// <summary>
        /// The last selected tab index, kept so the handler can tell which page was left. It starts
        /// at 0.
        /// </summary>
        private int _selectedTabIndex;

        //[KEY:언어구분 문자열, VALUE:언어 파일명]
        private static Dictionary<string, string> _languageDic = new Dictionary<string, string>();

        #endregion

        #region [View] - Property

        /// <summary>
        /// Property 관련 초기화 함수
        /// </summary>
        private void InitPropertyView()
        {
            // The list must load first, because UpdatePropertyView maps the stored language to a
            // combo key through the same dictionary.
            LoadLanguageList();     //언어 목록을 로딩한다.
            UpdatePropertyView();

            EnablePropertyViewControl(false);
        }

        /// <summary>
        /// Property 관련 Language 지원 함수(LoadLanguage 함수에서 호출)
        /// </summary>
        private void LoadLanguagePropertyView()
        {
            PropertyPage.Text = string.Format("{0}", LangManager.TransLanguage(58));  //[ Property ]
            label_Property_Language.Text = string.Format("{0} :", LangManager.TransLanguage(59));  //[ 언어 ] 
            label_Property_FailOverDectionTime.Text = string.Format("{0} :", LangManager.TransLanguage(60));  //[ Failover 판정 시간(단위: 초) ] 
            label_Property_FailoverTimeout.Text = string.Format("{0} :", LangManager.TransLanguage(61));  //[ Failover Timeout(단위: 초) ] 
            label_Property_FailbackTimeout.Text = string.Format("{0} :", LangManager.TransLanguage(62));  //[ Failback Timeout ]

            button_Property_Default.Text = string.Format("{0}", LangManager.TransLanguage(63));  //[ 초기화 ] 
            button_Property_Modify.Text = string.Format("{0}", LangManager.TransLanguage(64));  //[ 변경 ]
            button_Property_Save.Text = string.Format("{0}", LangManager.TransLanguage(65));  //[ 저장 ] 
        }

        /// <summary>
        /// Modify and Save sit at the same spot in the designer, so exactly one is visible: Modify
        /// while the controls are locked, Save while they are editable.
        /// </summary>
        private void EnablePropertyViewControl(bool bEnable = true)
        {
            comboBox_Property_Language.Enabled = bEnable;
            numericUpDown_Property_FailoverDection.Enabled = bEnable;
            numericUpDown_Property_FailoverTimeout.Enabled = bEnable;
            numericUpDown_Property_FailbackTimeout.Enabled = bEnable;

            button_Property_Modify.Visible = !bEnable;
            button_Property_Save.Visible = bEnable;
        }

        private void UpdatePropertyView()
        {
            try
            {
                comboBox_Property_Language.Text = GetLanguageKey(configurationHandler.Language);
                // The configuration holds milliseconds, so 5000 shows as 5. A value outside a
                // control's range makes the Value setter throw, and the catch loads the defaults
                // instead. For example, a stored failover time of 10000 gives 10, which is below
                // the minimum of 30. The detection control keeps NumericUpDown's default range of
                // 0 to 100.
                numericUpDown_Property_FailoverDection.Value = (decimal)(configurationHandler.FailureDetectionTime / 1000);
                numericUpDown_Property_FailoverTimeout.Value = (decimal)(configurationHandler.FailoverSuccessTime / 1000);
                numericUpDown_Property_FailbackTimeout.Value = (decimal)(configurationHandler.FailbackSuccessTime / 1000);
            }
            catch
            {
                SetDefaultProperty();
            }
        }

        private void button_Property_Default_Click(object sender, EventArgs e)
        {
            // Only the controls change here; nothing is stored until Save.
            SetDefaultProperty();
            EnablePropertyViewControl(true);
        }

        private void button_Property_Modify_Click(object sender, EventArgs e)
        {
            EnablePropertyViewControl(true);
        }

        private void button_Property_Save_Click(object sender, EventArgs e)
        {
            // The controls lock again whatever SaveProperty returns; a failed write has already
            // shown its message box.
            SaveProperty();
            EnablePropertyViewControl(false);
        }
        #endregion
        #region [ Control Event 수신용 함수 ]

        private void ServerTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Values reload only on the move away from the property page, for example from index 2
            // to 0. Moves between other pages reload nothing.
            if (ServerTab.SelectedIndex != PROPERTY_PAGE_IDX
            && _selectedTabIndex == PROPERTY_PAGE_IDX)
            {
                UpdatePropertyView();
                EnablePropertyViewControl(false);
            }

            _selectedTabIndex = ServerTab.SelectedIndex;
        }

        #endregion

        #region  [ Property Edit Funcs ]

        /// <summary>
        /// Property 초기화 함수
        /// </summary>
        private void SetDefaultProperty()
        {
            // The combo text is set straight to the default key, without checking that the key is
            // in the loaded list.
            comboBox_Property_Language.Text = DefaultServerConfig.LANGUAGE;
            numericUpDown_Property_FailoverDection.Value = (decimal)(DefaultServerConfig.FAILURE_DETECTION_TIME / 1000);
            numericUpDown_Property_FailoverTimeout.Value = (decimal)(DefaultServerConfig.FAILOVER_SUCCESS_TIME / 1000);
            numericUpDown_Property_FailbackTimeout.Value = (decimal)(DefaultServerConfig.FAILBACK_SUCCESS_TIME / 1000);
        }

        /// <summary>
        /// Property 저장 함수
        /// </summary>
        private bool SaveProperty()
        {
            //[ 언어 저장 ]
            string language_key;
            // The combo shows keys, while the configuration stores the dictionary value for that
            // key.
            if (!_languageDic.TryGetValue(comboBox_Property_Language.Text, out language_key))
            {
                language_key = configurationHandler.Language;
            }
            // When the combo text is not a loaded key, the configured language is kept. A changed
            // language relabels the whole form and the status text.
            if (0 != string.Compare(configurationHandler.Language, language_key))
            {
                configurationHandler.Language = language_key;
                LoadLanguage();
                UpdateUIFromServerStatus();
            }

            // The cast applies before the multiplication, so a control value of 60 is stored as
            // 60000.
            configurationHandler.FailureDetectionTime = (int)numericUpDown_Property_FailoverDection.Value * 1000;
            configurationHandler.FailoverSuccessTime = (int)numericUpDown_Property_FailoverTimeout.Value * 1000;
            configurationHandler.FailbackSuccessTime = (int)numericUpDown_Property_FailbackTimeout.Value * 1000;

            // The handler's properties are already changed at this point, so after a failed write
            // they still hold the edited values in memory.
            if (ERROR_CODE.ERROR_0000 != configurationHandler.UpdateConfiguration())
            {
                MessageBox.Show("Save Property Failed");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 지원하는 언어를 로드하는 함수
        /// </summary>
        private bool LoadLanguageList()
        {
            // The file is looked up two directories above the HA home path, in a Language folder.
            string languagePath = HAEnvironment.HA_HOME_PATH + @"\..\..\Language\HALanguageList.xml";

            XmlReader reader = null;

            try
            {
                XmlReaderSettings setting = new XmlReaderSettings();
                setting.IgnoreComments = true;
                setting.IgnoreWhitespace = true;
                reader = XmlReader.Create(languagePath, setting);
            }
            catch (FileNotFoundException)
            {
                // Only a missing file becomes false here; other exceptions from creating the
                // reader go to the caller.
                return false;
            }

            if (reader == null)
            {
                return false;
            }

            string value = "";
            while (reader.Read())
            {
                // Each element one level below the root is one language. Its name is the key shown
                // in the combo box, and its text content is the stored value. The dictionary is
                // static, so a repeated element name, or loading the list a second time, makes Add
                // throw.
                if (reader.Depth == 1)
                {
                    value = reader.ReadString().ToString();
                    _languageDic.Add(reader.Name, value);
                    comboBox_Property_Language.Items.Add(reader.Name);
                }
            }

            return true;
        }

        /// <summary>
        /// 언어값(한글, 일본어, ...)으로 한글 key값(Korean, Chinese, ...)을 리턴하는 함수
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetLanguageKey(string value)
        {
            foreach (KeyValuePair<string, string> item in _languageDic)
            {
                // The match ignores case and returns the first key found; if nothing matches, the
                // default language key is returned.
                if (0 == string.Compare(item.Value, value, true))
                {
                    return item.Key;
                }
            }
            return DefaultServerConfig.LANGUAGE;
        }
        #endregion

    }
}
