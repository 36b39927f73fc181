/*
 * Shows a dialog where the user picks one of four monitor buttons and then confirms or cancels an
 * import. The selection buttons work as a radio group through SetSelectedMonitor, which stores the
 * choice in nMonitorIndex and toggles one button on and the rest off. The caller reads
 * nMonitorIndex after checking DialogResult. The three-argument constructor sets localized texts,
 * places the two bottom buttons and selects index 1. It also wires Paint and Load, so the form is
 * placed on the given screen when shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;
using CustomControls;

namespace CommonMessageForms
{
	public class MonitorImportForm : BaseForm
	{
		private System.ComponentModel.IContainer components;		
    public CommonCustomControlLib.CustomButtonEx SingleMonitorBt;
    public CommonCustomControlLib.CustomButtonEx DualMonitorBt;
    public CommonCustomControlLib.CustomButtonEx ThridMonitorBt;
    public CommonCustomControlLib.CustomButtonEx QuadMonitorBt;
    private CustomControls.CustomButtonEx btn_OK;
    private CustomControls.CustomButtonEx btn_Close;
    private Label m_lbImportText;

    /// <summary>
    /// Builds only the controls: no screen is stored, Paint and Load are not hooked, and
    /// nMonitorIndex stays 0 with no button toggled until SetSelectedMonitor is called.
    /// </summary>
    public MonitorImportForm()
		{
      InitializeComponent();
		}

    /// <summary>
    /// 모니터 인덱스
    /// 1 ~ 4
    /// </summary>
    public int nMonitorIndex
    {
      get;
      set;
    }

    /// <summary>
    /// 선택한 모니터 인덱스를 지정한
    /// </summary>
    /// <param name="nIndex"></param>
    public void SetSelectedMonitor(int nIndex)
    {
      // The index is stored before the range checks, so a value outside 1 to 4, such as 0 or 5, is
      // kept but leaves the button toggles as they were.
      nMonitorIndex = nIndex;

      if (nIndex == 1)
      {
        this.SingleMonitorBt.ButtonToggled = true;
        this.DualMonitorBt.ButtonToggled = false;
        this.ThridMonitorBt.ButtonToggled = false;
        this.QuadMonitorBt.ButtonToggled = false;
      }
      else if (nIndex == 2)
      {
        this.SingleMonitorBt.ButtonToggled = false;
        this.DualMonitorBt.ButtonToggled = true;
        this.ThridMonitorBt.ButtonToggled = false;
        this.QuadMonitorBt.ButtonToggled = false;
      }
      else if (nIndex == 3)
      {
        this.SingleMonitorBt.ButtonToggled = false;
        this.DualMonitorBt.ButtonToggled = false;
        this.ThridMonitorBt.ButtonToggled = true;
        this.QuadMonitorBt.ButtonToggled = false;
      }
      else if (nIndex == 4)
      {
        this.SingleMonitorBt.ButtonToggled = false;
        this.DualMonitorBt.ButtonToggled = false;
        this.ThridMonitorBt.ButtonToggled = false;
        this.QuadMonitorBt.ButtonToggled = true;
      }
    }

    /// <summary>
    /// Each selection button's click handler passes its fixed index to SetSelectedMonitor.
    /// </summary>
    private void QuadMonitorBt_MouseClick(object sender, MouseEventArgs e)
    {
      SetSelectedMonitor(4);
    }

    private void ThridMonitorBt_MouseClick(object sender, MouseEventArgs e)
    {
      SetSelectedMonitor(3);
    }

    private void DualMonitorBt_MouseClick(object sender, MouseEventArgs e)
    {
      SetSelectedMonitor(2);
    }

    private void SingleMonitorBt_MouseClick(object sender, MouseEventArgs e)
    {
      SetSelectedMonitor(1);
    }

    public MonitorImportForm(string strTitle, MSG_IMAGE_TYPE sendImageType, Screen send_ParentScreen)
		{
      InitializeComponent();

      // The screen must be stored here, because the Load handler reads it when the form is first
      // shown.
      this.ParentScreeen = send_ParentScreen;
      this.Paint += new PaintEventHandler(MonitorImportForm_Paint);
      this.Load += new EventHandler(MonitorImportForm_Load);

			this.TitleText = strTitle;
      this.btn_OK.Text = Language.GetInstance().GetText("IDS_CMS_IMPORT");
      this.btn_Close.Text = Language.GetInstance().GetText("IDS_CMS_CANCEL");
      this.m_lbImportText.Text = Language.GetInstance().GetText("IDS_CMS_MONITOR_IMPORT");
      // The two 110-wide buttons and a 7-pixel gap span 227 pixels. For a width of 292 this gives
      // OK at x = (292 - 227) / 2 = 32 and Close at 32 + 110 + 7 = 149. The y value leaves a
      // 7-pixel margin under the 25-pixel-high buttons.
      btn_OK.Location = new Point((this.Width - (btn_OK.Width + btn_Close.Width + 7)) / 2, this.Height - 25 - 7);
      btn_Close.Location = new Point(btn_OK.Right + 7, this.Height - 25 - 7);
      
      // Index 1 is the default selection when the dialog opens.
      SetSelectedMonitor(1);
		}

    void MonitorImportForm_Paint(object sender, PaintEventArgs e)
    {
      SolidBrush darkBrush = new SolidBrush(Color.FromArgb(179, 178, 178));
      Pen darkPen = new Pen(darkBrush);
      SolidBrush lightBrush = new SolidBrush(Color.FromArgb(220, 220, 220));
      Pen lightPen = new Pen(lightBrush);
      Graphics g;

      g = CreateGraphics();
      // A dark line over a light line one pixel lower draws a separator just above the buttons,
      // whose tops sit at Height - 32.
      g.DrawLine(darkPen, new Point(10, this.Height - 41), new Point(this.Width - 10, this.Height - 41));
      g.DrawLine(lightPen, new Point(10, this.Height - 40), new Point(this.Width - 10, this.Height - 40));

      g.Dispose();
      darkPen.Dispose();
      lightPen.Dispose();
      darkBrush.Dispose();
      lightBrush.Dispose();
    }

    void MonitorImportForm_Load(object sender, EventArgs e)
    {
      // Passes the form and the screen stored by the constructor to CommUtil for placement.
      CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);

    }

    public void btn_OK_MouseClick(object sender, MouseEventArgs e)
    {
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    public void btn_Close_MouseClick(object sender, MouseEventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    /// <summary>
    /// Closing from the title bar is handled the same way as the cancel button.
    /// </summary>
    public override void CloseTitle()
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );

      // The selection buttons are disposed again after base.Dispose and set to null. Because of
      // the null checks, a repeated call skips them.
      if (this.SingleMonitorBt != null)
      {
        this.SingleMonitorBt.Dispose();
        this.SingleMonitorBt = null;
      }

      if (this.DualMonitorBt != null)
      {
        this.DualMonitorBt.Dispose();
        this.DualMonitorBt = null;
      }

      if (this.ThridMonitorBt != null)
      {
        this.ThridMonitorBt.Dispose();
        this.ThridMonitorBt = null;
      }

      if (this.QuadMonitorBt != null)
      {
        this.QuadMonitorBt.Dispose();
        this.QuadMonitorBt = null;
      }
		}

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorImportForm));
      this.SingleMonitorBt = new CommonCustomControlLib.CustomButtonEx();
      this.DualMonitorBt = new CommonCustomControlLib.CustomButtonEx();
      this.ThridMonitorBt = new CommonCustomControlLib.CustomButtonEx();
      this.QuadMonitorBt = new CommonCustomControlLib.CustomButtonEx();
      this.btn_OK = new CustomControls.CustomButtonEx();
      this.btn_Close = new CustomControls.CustomButtonEx();
      this.m_lbImportText = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // SingleMonitorBt
      // 
      this.SingleMonitorBt.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        Properties.Resources.topframe_menu_extention_01};
      this.SingleMonitorBt.BtnSelected = false;
      this.SingleMonitorBt.ButtonState = CommonCustomControlLib.COMMON_BUTTON_STATUS.COMMON_BUTTON_NORMAL;
      this.SingleMonitorBt.ButtonToggled = false;
      this.SingleMonitorBt.ISToggle = false;
      this.SingleMonitorBt.Location = new System.Drawing.Point(62, 88);
      this.SingleMonitorBt.ManualStateChange = false;
      this.SingleMonitorBt.MaximumSize = new System.Drawing.Size(25, 22);
      this.SingleMonitorBt.MinimumSize = new System.Drawing.Size(25, 22);
      this.SingleMonitorBt.Name = "SingleMonitorBt";
      this.SingleMonitorBt.Size = new System.Drawing.Size(25, 22);
      this.SingleMonitorBt.Style = CommonCustomControlLib.BUTTON_STYLE.BUTTON_STYLE1;
      this.SingleMonitorBt.TabIndex = 21;
      this.SingleMonitorBt.Text = "SingleMonitorBt";
      this.SingleMonitorBt.ToggleON = false;
      this.SingleMonitorBt.ToolTipText = "";
      this.SingleMonitorBt.UseVisualStyleBackColor = true;
      this.SingleMonitorBt.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SingleMonitorBt_MouseClick);
      // 
      // DualMonitorBt
      // 
      this.DualMonitorBt.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        Properties.Resources.topframe_menu_extention_02};
      this.DualMonitorBt.BtnSelected = false;
      this.DualMonitorBt.ButtonState = CommonCustomControlLib.COMMON_BUTTON_STATUS.COMMON_BUTTON_NORMAL;
      this.DualMonitorBt.ButtonToggled = false;
      this.DualMonitorBt.ISToggle = false;
      this.DualMonitorBt.Location = new System.Drawing.Point(97, 88);
      this.DualMonitorBt.ManualStateChange = false;
      this.DualMonitorBt.MaximumSize = new System.Drawing.Size(25, 22);
      this.DualMonitorBt.MinimumSize = new System.Drawing.Size(25, 22);
      this.DualMonitorBt.Name = "DualMonitorBt";
      this.DualMonitorBt.Size = new System.Drawing.Size(25, 22);
      this.DualMonitorBt.Style = CommonCustomControlLib.BUTTON_STYLE.BUTTON_STYLE1;
      this.DualMonitorBt.TabIndex = 21;
      this.DualMonitorBt.Text = "DualMonitorBt";
      this.DualMonitorBt.ToggleON = false;
      this.DualMonitorBt.ToolTipText = "";
      this.DualMonitorBt.UseVisualStyleBackColor = true;
      this.DualMonitorBt.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DualMonitorBt_MouseClick);
      // 
      // ThridMonitorBt
      // 
      this.ThridMonitorBt.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        Properties.Resources.topframe_menu_extention_03};
      this.ThridMonitorBt.BtnSelected = false;
      this.ThridMonitorBt.ButtonState = CommonCustomControlLib.COMMON_BUTTON_STATUS.COMMON_BUTTON_NORMAL;
      this.ThridMonitorBt.ButtonToggled = false;
      this.ThridMonitorBt.ISToggle = false;
      this.ThridMonitorBt.Location = new System.Drawing.Point(131, 88);
      this.ThridMonitorBt.ManualStateChange = false;
      this.ThridMonitorBt.MaximumSize = new System.Drawing.Size(25, 22);
      this.ThridMonitorBt.MinimumSize = new System.Drawing.Size(25, 22);
      this.ThridMonitorBt.Name = "ThridMonitorBt";
      this.ThridMonitorBt.Size = new System.Drawing.Size(25, 22);
      this.ThridMonitorBt.Style = CommonCustomControlLib.BUTTON_STYLE.BUTTON_STYLE1;
      this.ThridMonitorBt.TabIndex = 21;
      this.ThridMonitorBt.Text = "ThridMonitorBt";
      this.ThridMonitorBt.ToggleON = false;
      this.ThridMonitorBt.ToolTipText = "";
      this.ThridMonitorBt.UseVisualStyleBackColor = true;
      this.ThridMonitorBt.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ThridMonitorBt_MouseClick);
      // 
      // QuadMonitorBt
      // 
      this.QuadMonitorBt.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        Properties.Resources.topframe_menu_extention_04};
      this.QuadMonitorBt.BtnSelected = false;
      this.QuadMonitorBt.ButtonState = CommonCustomControlLib.COMMON_BUTTON_STATUS.COMMON_BUTTON_NORMAL;
      this.QuadMonitorBt.ButtonToggled = false;
      this.QuadMonitorBt.ISToggle = false;
      this.QuadMonitorBt.Location = new System.Drawing.Point(167, 88);
      this.QuadMonitorBt.ManualStateChange = false;
      this.QuadMonitorBt.MaximumSize = new System.Drawing.Size(25, 22);
      this.QuadMonitorBt.MinimumSize = new System.Drawing.Size(25, 22);
      this.QuadMonitorBt.Name = "QuadMonitorBt";
      this.QuadMonitorBt.Size = new System.Drawing.Size(25, 22);
      this.QuadMonitorBt.Style = CommonCustomControlLib.BUTTON_STYLE.BUTTON_STYLE1;
      this.QuadMonitorBt.TabIndex = 21;
      this.QuadMonitorBt.Text = "QuadMonitorBt";
      this.QuadMonitorBt.ToggleON = false;
      this.QuadMonitorBt.ToolTipText = "";
      this.QuadMonitorBt.UseVisualStyleBackColor = true;
      this.QuadMonitorBt.MouseClick += new System.Windows.Forms.MouseEventHandler(this.QuadMonitorBt_MouseClick);
      // 
      // btn_OK
      // 
      this.btn_OK.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet2")))};
      this.btn_OK.bMultiLine = false;
      this.btn_OK.ButtonState = CustomControls.BUTTON_STATUS.BUTTON_NORMAL;
      this.btn_OK.ButtonToggled = false;
      this.btn_OK.Font = new System.Drawing.Font("굴림", 9F);
      this.btn_OK.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))))};
      this.btn_OK.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
      this.btn_OK.IconImageSet = null;
      this.btn_OK.Location = new System.Drawing.Point(0, 0);
      this.btn_OK.ManualStateChange = false;
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
      this.btn_OK.Size = new System.Drawing.Size(110, 25);
      this.btn_OK.Style = CustomControls.BUTTON_STYLE.BUTTON_STYLE1;
      this.btn_OK.TabIndex = 0;
      this.btn_OK.TextBounds = new System.Drawing.Rectangle(55, 12, 0, 0);
      this.btn_OK.ToolTipText = "";
      this.btn_OK.TransparentColor = System.Drawing.Color.Empty;
      this.btn_OK.UsingTextShadow = false;
      this.btn_OK.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_OK_MouseClick);
      // 
      // btn_Close
      // 
      this.btn_Close.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet2")))};
      this.btn_Close.bMultiLine = false;
      this.btn_Close.ButtonState = CustomControls.BUTTON_STATUS.BUTTON_NORMAL;
      this.btn_Close.ButtonToggled = false;
      this.btn_Close.Font = new System.Drawing.Font("굴림", 9F);
      this.btn_Close.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))))};
      this.btn_Close.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
      this.btn_Close.IconImageSet = null;
      this.btn_Close.Location = new System.Drawing.Point(0, 0);
      this.btn_Close.ManualStateChange = false;
      this.btn_Close.Name = "btn_Close";
      this.btn_Close.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
      this.btn_Close.Size = new System.Drawing.Size(110, 25);
      this.btn_Close.Style = CustomControls.BUTTON_STYLE.BUTTON_STYLE1;
      this.btn_Close.TabIndex = 0;
      this.btn_Close.TextBounds = new System.Drawing.Rectangle(55, 12, 0, 0);
      this.btn_Close.ToolTipText = "";
      this.btn_Close.TransparentColor = System.Drawing.Color.Empty;
      this.btn_Close.UsingTextShadow = false;
      this.btn_Close.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Close_MouseClick);
      // 
      // m_lbImportText
      // 
      this.m_lbImportText.AutoSize = true;
      this.m_lbImportText.Location = new System.Drawing.Point(45, 62);
      this.m_lbImportText.Name = "m_lbImportText";
      this.m_lbImportText.Size = new System.Drawing.Size(156, 12);
      this.m_lbImportText.TabIndex = 22;
      this.m_lbImportText.Text = "Select Monitor(s) to Import";
      // 
      // MonitorImportForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(292, 192);
      this.Controls.Add(this.m_lbImportText);
      this.Controls.Add(this.btn_Close);
      this.Controls.Add(this.btn_OK);
      this.Controls.Add(this.DualMonitorBt);
      this.Controls.Add(this.SingleMonitorBt);
      this.Controls.Add(this.QuadMonitorBt);
      this.Controls.Add(this.ThridMonitorBt);
      this.Location = new System.Drawing.Point(0, 33);
      this.Name = "MonitorImportForm";
      this.Text = "MonitorImportForm";
      this.Controls.SetChildIndex(this.ThridMonitorBt, 0);
      this.Controls.SetChildIndex(this.QuadMonitorBt, 0);
      this.Controls.SetChildIndex(this.SingleMonitorBt, 0);
      this.Controls.SetChildIndex(this.DualMonitorBt, 0);
      this.Controls.SetChildIndex(this.titleBar, 0);
      this.Controls.SetChildIndex(this.btn_OK, 0);
      this.Controls.SetChildIndex(this.btn_Close, 0);
      this.Controls.SetChildIndex(this.m_lbImportText, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
	}
}
