/*
 * Shows multi-screen message boxes built from OneBtnForm and TwoBtnForm instead of MessageBox,
 * mapping the MessageBoxIcon and MessageBoxButtons choices onto the forms' own types. One-button
 * forms are shown modeless and kept in a static list; each form's DeleCloseForm removes it again,
 * and ClearForms asks all tracked forms to close. Two-button forms are not tracked; a modal one
 * returns the user's choice.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CustomControls;
using CommonLib.Control;
using CommonLib;


namespace CommonMessageForms
{
    public class CommonFuncLib
    {
        private static List<OneBtnForm> m_lstOneBtnForms;

        ///	@brief	다중 스크린용 MessageBox
        ///	@param	iconType - MessageBox에서 보여줄 아이콘의 종류
        ///	@param	buttonType - MessageBox에서 보여줄 버튼의 종류
        ///	@param	title - MessageBox에서 보여줄 제목. WindowsDefault에서는 테이블 타이틀
        ///	@param	message - MessageBox에서 보여줄 메시지
        ///	@param	isModal - 모달 형태로 보여줄 것인지
        ///	@return	메시지에 따른 사용자의 버튼선택.
        public static bool ShowMessageForXscreen(MessageBoxIcon iconType, MessageBoxButtons buttonType, string title, string message, bool isModal, bool isSingletone, string singletoneKey, Screen locatedScreen)
        {
            MSG_IMAGE_TYPE msgImageType = MSG_IMAGE_TYPE.NONE;

            bool ret = false;

            // Aliases share values with these members (Hand and Stop equal Error, Exclamation
            // equals Warning, Asterisk equals Information), so they map too; None keeps
            // MSG_IMAGE_TYPE.NONE.
            switch (iconType)
            {
                case MessageBoxIcon.Error:
                case MessageBoxIcon.Warning:
                    msgImageType = MSG_IMAGE_TYPE.WARNING_ERROR;
                    break;
                case MessageBoxIcon.Information:
                    msgImageType = MSG_IMAGE_TYPE.INFORMATION;
                    break;
                case MessageBoxIcon.Question:
                    msgImageType = MSG_IMAGE_TYPE.QUESTION;
                    break;
            }

            // isModal is ignored here: the one-button form is never shown with ShowDialog, so this
            // branch returns false.
            if (buttonType == MessageBoxButtons.OK)
            {
                OneBtnForm msgForm = new OneBtnForm(title, msgImageType, locatedScreen);
                msgForm.TopMost = true;
                msgForm.MessageText = message;

                if (m_lstOneBtnForms == null)
                {
                    m_lstOneBtnForms = new List<OneBtnForm>();
                }

                if (isSingletone)
                {
                    // The form is tracked only when the singleton dialog reports true; since
                    // msgForm is passed by ref, trackedForm is copied afterwards so the close
                    // delegate removes the instance msgForm refers to after the call.
                    if (SingletoneDialog.Instance.Show(ref msgForm, singletoneKey))
                    {
                        OneBtnForm trackedForm = msgForm;
                        msgForm.DeleCloseForm = new OneBtnForm.DelegateCloseForm(() => RemoveOneBtnForm(trackedForm));
                        m_lstOneBtnForms.Add(msgForm);
                    }
                }
                else
                {
                    msgForm.Show();
                    OneBtnForm trackedForm = msgForm;
                    msgForm.DeleCloseForm = new OneBtnForm.DelegateCloseForm(() => RemoveOneBtnForm(trackedForm));
                    m_lstOneBtnForms.Add(msgForm);
                }
                
            }
            else if ((buttonType == MessageBoxButtons.OKCancel || buttonType == MessageBoxButtons.YesNo))
            {
                TwoBtnForm msgForm = new TwoBtnForm(title, msgImageType
                    , (buttonType == MessageBoxButtons.OKCancel) ? MSG_FORM_TYPE.OK_CANCEL : MSG_FORM_TYPE.YES_NO, locatedScreen);
                
                msgForm.TopMost = true;
                msgForm.MessageText = message;

                if (isModal)
                {
                    // ShowDialog blocks until the user answers; OK and Yes count as true, and the
                    // form is disposed here because closing a modal form does not dispose it.
                    DialogResult res = msgForm.ShowDialog();

                    if (res == DialogResult.OK || res == DialogResult.Yes)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }               
                    msgForm.Dispose();
                        
                }
                else
                {
                    msgForm.Show();
                }
                
            }

            // Stays false for modeless forms, for Cancel or No, and for button types other than
            // OK, OKCancel or YesNo, which show nothing.
            return ret;

        }


        public static void CloseOneBtnForm()
        {
            if (m_lstOneBtnForms != null && m_lstOneBtnForms.Count > 0)
            {
                // Drops only the newest list entry and does not close that form.
                m_lstOneBtnForms.RemoveAt(m_lstOneBtnForms.Count - 1);
            }
        }

        private static void RemoveOneBtnForm(OneBtnForm form)
        {
            if (m_lstOneBtnForms != null)
            {
                m_lstOneBtnForms.Remove(form);
            }
        }

        public static void ClearForms()
        {
            if (m_lstOneBtnForms != null)
            {
                for (int i = 0; i < m_lstOneBtnForms.Count; ++i)
                {
                    if (m_lstOneBtnForms[i] != null)
                    {
                        // Each tracked form is asked to close; afterwards the list is set to null,
                        // and the next one-button message creates a new one.
                        m_lstOneBtnForms[i].CloseTitle();
                    }
                }

                m_lstOneBtnForms.Clear();
                m_lstOneBtnForms = null;
            }
        }
    }
}
