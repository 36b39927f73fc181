/*
 * A user control with on/off buttons for four auxiliary outputs, plus defrost and camera-restart
 * buttons. Init_Language replaces the designer's default captions with localized text. GetAuxCap
 * reads a camera's capability flags. DoAuxControl and CamearReStart each build a RequestObj
 * holding one control object and pass it to the Del_Request delegate.
 */
using System;
using System.Windows.Forms;

namespace DllInstantMan.UIPannel
{
    public partial class AuxControlPanel : UserControl
    {
        /// <summary>
        /// Both request methods invoke this delegate directly, so it must hold a handler before
        /// either one is called.
        /// </summary>
        private CommonLib.IManager.DeleRequest Del_Request;

        public AuxControlPanel()
        {
            InitializeComponent();
        }

        public void Init_Language()
        {
            Aux1On.Text = string.Format("{0}", CommonLib.Language.GetInstance().GetText("IDS_CMS_ON"));
            Aux2On.Text = string.Format("{0}", CommonLib.Language.GetInstance().GetText("IDS_CMS_ON"));
            Aux3On.Text = string.Format("{0}", CommonLib.Language.GetInstance().GetText("IDS_CMS_ON"));
            Aux4On.Text = string.Format("{0}", CommonLib.Language.GetInstance().GetText("IDS_CMS_ON"));

            Aux1Off.Text = string.Format("{0}", CommonLib.Language.GetInstance().GetText("IDS_CMS_OFF"));
            Aux2Off.Text = string.Format("{0}", CommonLib.Language.GetInstance().GetText("IDS_CMS_OFF"));
            Aux3Off.Text = string.Format("{0}", CommonLib.Language.GetInstance().GetText("IDS_CMS_OFF"));
            Aux4Off.Text = string.Format("{0}", CommonLib.Language.GetInstance().GetText("IDS_CMS_OFF"));

            // Labels get a trailing " : " while buttons get the bare text.
            m_lbIR.Text = string.Format("{0} : ", CommonLib.Language.GetInstance().GetText("IDS_CMS_LIGHT"));
            m_lbWiper.Text = string.Format("{0} : ", CommonLib.Language.GetInstance().GetText("IDS_CMS_WHIPER"));
            m_lbFan.Text = string.Format("{0} : ", CommonLib.Language.GetInstance().GetText("IDS_CMS_FAN"));
            m_lbCCD.Text = string.Format("{0} : ", CommonLib.Language.GetInstance().GetText("IDS_CMS_CCD"));
        }

        public bool GetReStartCap(CommonLib.BaseUnit tmpUnit)
        {
            bool bRes = false;

            if (tmpUnit != null)
            {
                if (tmpUnit is CommonLib.Channels.Camera)
                {
                    CommonLib.Channels.Camera camera = tmpUnit as CommonLib.Channels.Camera;
                }
            }

            return bRes;
        }

        public bool GetAuxCap(CommonLib.BaseUnit tmpUnit)
        {
            bool bRes = false;

            if (tmpUnit != null)
            {
                if (tmpUnit is CommonLib.Channels.Camera)
                {
                    var camera = tmpUnit as CommonLib.Channels.Camera;

                    // Masks out one flag and compares it with the flag itself, so other capability
                    // bits never affect the result: a Capability with that bit plus any others
                    // yields true, and one without it ANDs to zero and yields false.
                    if (((Int64)camera.Capability & (Int64)CommonLib.DaemonCapability.CCD_AUX_CTRL) == (Int64)CommonLib.DaemonCapability.CCD_AUX_CTRL)
                    {
                        bRes = true;
                    }
                }
            }

            return bRes;
        }
        /// <summary>
        /// Sends one auxiliary command. index selects the output and status is the requested state;
        /// the list carries exactly one item.
        /// </summary>
        public void DoAuxControl(uint index, int status, Guid nCamUID)
        {
            CommonLib.Control.ExtAuxCtrl nCtrl = new CommonLib.Control.ExtAuxCtrl();
            CommonLib.Control.ExtAuxCtrl.ListItem auxItem = new CommonLib.Control.ExtAuxCtrl.ListItem();
            auxItem.m_nIndex = index;
            auxItem.m_nStatus = status;
            auxItem.m_nType = (uint)CommonLib.EXT_CTRL_TYPE.ECT_AUX_CTRL;

            nCtrl.m_lstItem.Add(auxItem);

            nCtrl.Uuid = nCamUID;

            CommonLib.RequestObj reqObj = new CommonLib.RequestObj();
            reqObj.m_nCommand = CommonLib.REQ_TYPE.ECU_AUX_CTRL;
            reqObj.m_lstData.Add(nCtrl);

            // reqObj goes by ref, so the handler may replace it, but nothing here reads it
            // afterwards.
            Del_Request(ref reqObj);
        }

        /// <summary>
        /// Restart needs both the parent unit's id and the camera's own id inside a PowerCtrl.
        /// </summary>
        public void CamearReStart(Guid nParentUID, Guid nCamUID)
        {

            CommonLib.Control.PowerCtrl pwrCtrl = new CommonLib.Control.PowerCtrl();
            pwrCtrl.ParentUuid = nParentUID;
            pwrCtrl.Uuid = nCamUID;

            CommonLib.RequestObj reqObj = new CommonLib.RequestObj();
            reqObj.m_nCommand = CommonLib.REQ_TYPE.ECU_RESTART_CAMERA;
            reqObj.m_lstData.Add(pwrCtrl);

            Del_Request(ref reqObj);
        }
    }
}
