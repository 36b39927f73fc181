/*
 * Hosts a PTZPanel and reacts to server responses and events about PTZ control authority, turning
 * PTZ on or off in the XScreen and flagging the selected tile. OnResponse and OnEvent are the
 * entry points. Authority messages go to Res_PtzAuthority and Evt_PtzAuthority, external-equipment
 * responses are forwarded to the inner panel, and the latest ExtAuxCtrl is kept. The screen
 * reference, the granted camera id and the aux control are the state these handlers share.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CommonLib.Control;
using CommonLib;



using XScreenCtrl;

namespace DllInstantMan.UIPannel
{
	public class PTZPanelEx : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// While this stays null, authority results still update m_nCurrentPtzAuthId, but the
		/// screen and tile flags are left untouched.
		/// </summary>
		XScreen m_InsXScreen = null;
		/// <summary>
		/// Stays Guid.Empty until a grant succeeds. It is never reset on release.
		/// </summary>
		Guid m_nCurrentPtzAuthId = Guid.Empty;
		ExtAuxCtrl CurExtAuxCtrl;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public PTZPanel Ptzctrlpanel;

		public PTZPanelEx()
		{
			// 이 호출은 디자이너에 필요합니다.
			InitializeComponent();
		}


		//////////////////////////////////////////////////////////////////////////
		// Ptz 권한 요쳥
		private void RequestPtzAuthority(bool bAuthority, Guid nCamUID)
		{
			// Common객체
			PtzAuthority pObj = new PtzAuthority();
			pObj.Uuid = nCamUID;

			// Send Request Object
			RequestObj pSendReqObj = new RequestObj();
			pSendReqObj.m_nCommand = REQ_TYPE.REQ_SET_PTZ_AUTHORITY;
			// True builds a request to acquire authority for the camera, and false builds one to
			// release it. Both use the same command and PtzAuthority payload.
			if (bAuthority)
			{
				pSendReqObj.m_nSubCommand = SUB_REQ_TYPE.SUB_GET_PTZ_AUTHORITY;
			}
			else
			{
				pSendReqObj.m_nSubCommand = SUB_REQ_TYPE.SUB_RELEASE_PTZ_AUTHORITY;
			}

			pSendReqObj.m_lstData.Add(pObj);
		}

		/// <summary>
		/// Reads only the first list item as a PtzAuthority. It always returns 0, whatever the
		/// outcome.
		/// </summary>
		private int Res_PtzAuthority(RequestObj ResObj)
		{
			if (ResObj.m_nCommand == REQ_TYPE.REQ_SET_PTZ_AUTHORITY)
			{
				if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SUB_GET_PTZ_AUTHORITY)
				{
					PtzAuthority pObj = (PtzAuthority)ResObj.m_lstData[0];
					if (pObj != null)
					{
						// Success enables PTZ and NO_AUTH disables it. Any other code leaves the
						// screen as it was.
						if (m_InsXScreen != null && pObj.m_resCode == RES_CODE.RES_SUCCESS)
						{
							m_InsXScreen.EnablePTZ = true;
							TileStatus tStatus = m_InsXScreen.GetSelectedTileStatus();
							if (tStatus != null)
							{
								tStatus.m_bPTZautho = true;
							}
						}
						else if(m_InsXScreen != null && pObj.m_resCode == RES_CODE.NO_AUTH)
						{
							m_InsXScreen.EnablePTZ = false;
							TileStatus tStatus = m_InsXScreen.GetSelectedTileStatus();
							if (tStatus != null)
							{
								tStatus.m_bPTZautho = false;
							}
						}


						// Only a successful grant records the camera id, even when no screen is
						// attached.
						if (pObj.m_resCode == RES_CODE.RES_SUCCESS)
						{
							m_nCurrentPtzAuthId = pObj.Uuid;
							System.Diagnostics.Trace.WriteLine("[InstantViewer] GET_PTZ_AUTHORITY");
						}
					}
				}
				else if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SUB_RELEASE_PTZ_AUTHORITY)
				{
					PtzAuthority pObj = (PtzAuthority)ResObj.m_lstData[0];
					if (pObj != null)
					{
						if (m_InsXScreen != null && pObj.m_resCode == RES_CODE.RES_SUCCESS)
						{
							m_InsXScreen.EnablePTZ = false;
							TileStatus tStatus = m_InsXScreen.GetSelectedTileStatus();
							if (tStatus != null)
							{
								tStatus.m_bPTZautho = false;
							}
						}
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Unhandled and empty-case commands fall through and return 0.
		/// </summary>
		public int OnResponse(RequestObj ResObj)
		{
			// When called from a non-UI thread, the response is ignored and nothing is marshalled.
			if (this.InvokeRequired)
			{
				return 0;
			}

			switch (ResObj.m_nCommand)
			{
				case REQ_TYPE.REQ_EXT_EQUIPMENT:
				{
					Ptzctrlpanel.OnResponse(ResObj);
				}
				break;
				case REQ_TYPE.REQ_SET_PTZ_AUTHORITY:
				{
					return Res_PtzAuthority(ResObj);
				}
				case REQ_TYPE.REQ_SET_EXT_OPTION_AUTH:
				{
					// The exact type match means a subclass of ExtAuxCtrl would not be stored.
					if (ResObj.m_lstData[0].GetType() == typeof(ExtAuxCtrl))
					{
						CurExtAuxCtrl = ResObj.m_lstData[0] as ExtAuxCtrl;
					}
				}
				break;
				case REQ_TYPE.REQ_GET_LIST_CONFIG_CAM:
				{
				}
				break;
				case REQ_TYPE.REQ_GET_LIST_CONFIG_SERVER:
				{
				}
				break;
				case REQ_TYPE.REQ_GET_CAM_PARAM:
				{
				}
				break;
				case REQ_TYPE.REQ_SET_PASSWORD:
				{
				}
				break;
			}

			return 0;

		}

		/// <summary>
		/// Only authority events are handled. Everything else returns 0.
		/// </summary>
		public int OnEvent(EventObj EvtObj)
		{
			if (this.InvokeRequired)
			{
				return 0;
			}
			switch (EvtObj.m_nCommand)
			{
				case EVENT_TYPE.EVE_SET_PTZ_AUTHORITY:
				{
					return Evt_PtzAuthority(EvtObj);
				}
			}

			return 0;
		}

		private int Evt_PtzAuthority(EventObj EvtObj)
		{
			// Only release notifications are processed, for example when the server takes
			// authority away.
			if (EvtObj.m_nCommand == EVENT_TYPE.EVE_SET_PTZ_AUTHORITY && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_RELEASE_PTZ_AUTHORITY)
			{
				PtzAuthority pObj = (PtzAuthority)EvtObj.m_lstData[0];

				if (m_InsXScreen != null && pObj.m_resCode == RES_CODE.RES_SUCCESS)
				{
					m_InsXScreen.EnablePTZ = false;
					TileStatus tStatus = m_InsXScreen.GetSelectedTileStatus();
					if (tStatus != null)
					{
						tStatus.m_bPTZautho = false;
					}
				}

				// Refresh runs only on the UI thread. Either way, success is traced.
				if (this.InvokeRequired)
				{
					if (pObj.m_resCode == RES_CODE.RES_SUCCESS)
					{
						System.Diagnostics.Trace.WriteLine("[InstantViewer] RELEASE_PTZ_AUTHORITY");
					}
				}
				else
				{
					if (pObj.m_resCode == RES_CODE.RES_SUCCESS)
					{
						System.Diagnostics.Trace.WriteLine("[InstantViewer] RELEASE_PTZ_AUTHORITY");
					}
					this.Refresh();
				}
			}
			return 0;
		}


		/// <summary>
		/// Shows a modal, topmost warning on the screen that holds this control. The call blocks
		/// until the user closes it.
		/// </summary>
		public void PtzWaringPopUp()
		{
			
			Screen mScreen = Screen.FromControl(this);

			CommonMessageForms.OneBtnForm frm = new CommonMessageForms.OneBtnForm("경고", CommonMessageForms.MSG_IMAGE_TYPE.MI_WARNING, mScreen);
			frm.MessageText = "PTZ제어 권한 획득을 실패했습니다.";
			frm.TopMost = true;
			frm.ShowDialog();
							
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 구성 요소 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.Ptzctrlpanel = new CommonModuleLib.PTZPanel();            
			this.SuspendLayout();
			// 
			// Ptzctrlpanel
			// 
			this.Ptzctrlpanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
			this.Ptzctrlpanel.Enabled = false;
			this.Ptzctrlpanel.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(130))); 
			this.Ptzctrlpanel.Location = new System.Drawing.Point(0, 0);
			this.Ptzctrlpanel.Name = "Ptzctrlpanel";
			this.Ptzctrlpanel.SetStyle = 1;
			this.Ptzctrlpanel.Size = new System.Drawing.Size(263, 400);
			this.Ptzctrlpanel.TabIndex = 0;
			// 
			// PTZPanelEx
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Ptzctrlpanel);
			this.Name = "PTZPanelEx";
			this.Size = new System.Drawing.Size(260, 396);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
