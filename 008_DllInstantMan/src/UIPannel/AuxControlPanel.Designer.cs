namespace DllInstantMan.UIPannel
{
    partial class AuxControlPanel
    {
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnManualTransfer = new CommonCustomControlLib.CustomTextButtonEx();
            this.DefostOff = new CommonCustomControlLib.CustomTextButtonEx();
            this.DefrostOn = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_Defrost = new System.Windows.Forms.Label();
            this.m_btnReStart = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_lbFan = new System.Windows.Forms.Label();
            this.m_lbWiper = new System.Windows.Forms.Label();
            this.Aux4Off = new CommonCustomControlLib.CustomTextButtonEx();
            this.Aux3Off = new CommonCustomControlLib.CustomTextButtonEx();
            this.Aux4On = new CommonCustomControlLib.CustomTextButtonEx();
            this.Aux3On = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_lbIR = new System.Windows.Forms.Label();
            this.m_lbCCD = new System.Windows.Forms.Label();
            this.Aux2Off = new CommonCustomControlLib.CustomTextButtonEx();
            this.Aux2On = new CommonCustomControlLib.CustomTextButtonEx();
            this.Aux1Off = new CommonCustomControlLib.CustomTextButtonEx();
            this.Aux1On = new CommonCustomControlLib.CustomTextButtonEx();
            this.SuspendLayout();
            // 
            // m_btnManualTransfer
            // 
            this.m_btnManualTransfer.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.m_btnManualTransfer.ButtonToggled = false;
            this.m_btnManualTransfer.Location = new System.Drawing.Point(0, 0);
            this.m_btnManualTransfer.ManualStateChange = false;
            this.m_btnManualTransfer.Name = "m_btnManualTransfer";
            this.m_btnManualTransfer.Size = new System.Drawing.Size(75, 23);
            this.m_btnManualTransfer.Style = ((short)(-1));
            this.m_btnManualTransfer.TabIndex = 0;
            this.m_btnManualTransfer.TextBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.m_btnManualTransfer.TransparentColor = System.Drawing.Color.Empty;
            // 
            // DefostOff
            // 
            this.DefostOff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DefostOff.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.DefostOff.ButtonToggled = false;
            this.DefostOff.Font = new System.Drawing.Font("Tahoma", 9F);
            this.DefostOff.Location = new System.Drawing.Point(163, 142);
            this.DefostOff.ManualStateChange = false;
            this.DefostOff.Name = "DefostOff";
            this.DefostOff.Size = new System.Drawing.Size(51, 23);
            this.DefostOff.Style = ((short)(0));
            this.DefostOff.TabIndex = 65;
            this.DefostOff.Text = "끄기";
            this.DefostOff.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.DefostOff.TransparentColor = System.Drawing.Color.Empty;
            this.DefostOff.UseVisualStyleBackColor = true;
            // 
            // DefrostOn
            // 
            this.DefrostOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DefrostOn.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.DefrostOn.ButtonToggled = false;
            this.DefrostOn.Font = new System.Drawing.Font("Tahoma", 9F);
            this.DefrostOn.Location = new System.Drawing.Point(106, 143);
            this.DefrostOn.ManualStateChange = false;
            this.DefrostOn.Name = "DefrostOn";
            this.DefrostOn.Size = new System.Drawing.Size(51, 23);
            this.DefrostOn.Style = ((short)(0));
            this.DefrostOn.TabIndex = 64;
            this.DefrostOn.Text = "켜기";
            this.DefrostOn.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.DefrostOn.TransparentColor = System.Drawing.Color.Empty;
            this.DefrostOn.UseVisualStyleBackColor = true;
            // 
            // m_Defrost
            // 
            this.m_Defrost.AutoSize = true;
            this.m_Defrost.Location = new System.Drawing.Point(17, 147);
            this.m_Defrost.Name = "m_Defrost";
            this.m_Defrost.Size = new System.Drawing.Size(65, 12);
            this.m_Defrost.TabIndex = 63;
            this.m_Defrost.Text = "성에 제거 :";
            // 
            // m_btnReStart
            // 
            this.m_btnReStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnReStart.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.m_btnReStart.ButtonToggled = false;
            this.m_btnReStart.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_btnReStart.Location = new System.Drawing.Point(106, 170);
            this.m_btnReStart.ManualStateChange = false;
            this.m_btnReStart.Name = "m_btnReStart";
            this.m_btnReStart.Size = new System.Drawing.Size(108, 23);
            this.m_btnReStart.Style = ((short)(0));
            this.m_btnReStart.TabIndex = 62;
            this.m_btnReStart.Text = "카메라 재시작";
            this.m_btnReStart.TextBounds = new System.Drawing.Rectangle(5, 6, 83, 14);
            this.m_btnReStart.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnReStart.UseVisualStyleBackColor = true;
            // 
            // m_lbFan
            // 
            this.m_lbFan.AutoSize = true;
            this.m_lbFan.Location = new System.Drawing.Point(41, 96);
            this.m_lbFan.Name = "m_lbFan";
            this.m_lbFan.Size = new System.Drawing.Size(26, 12);
            this.m_lbFan.TabIndex = 61;
            this.m_lbFan.Text = "Fan";
            // 
            // m_lbWiper
            // 
            this.m_lbWiper.AutoSize = true;
            this.m_lbWiper.Location = new System.Drawing.Point(38, 66);
            this.m_lbWiper.Name = "m_lbWiper";
            this.m_lbWiper.Size = new System.Drawing.Size(36, 12);
            this.m_lbWiper.TabIndex = 60;
            this.m_lbWiper.Text = "Wiper";
            // 
            // Aux4Off
            // 
            this.Aux4Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Aux4Off.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.Aux4Off.ButtonToggled = false;
            this.Aux4Off.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Aux4Off.Location = new System.Drawing.Point(163, 117);
            this.Aux4Off.ManualStateChange = false;
            this.Aux4Off.Name = "Aux4Off";
            this.Aux4Off.Size = new System.Drawing.Size(51, 23);
            this.Aux4Off.Style = ((short)(0));
            this.Aux4Off.TabIndex = 59;
            this.Aux4Off.Text = "끄기";
            this.Aux4Off.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.Aux4Off.TransparentColor = System.Drawing.Color.Empty;
            this.Aux4Off.UseVisualStyleBackColor = true;
            // 
            // Aux3Off
            // 
            this.Aux3Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Aux3Off.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.Aux3Off.ButtonToggled = false;
            this.Aux3Off.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Aux3Off.Location = new System.Drawing.Point(163, 88);
            this.Aux3Off.ManualStateChange = false;
            this.Aux3Off.Name = "Aux3Off";
            this.Aux3Off.Size = new System.Drawing.Size(51, 23);
            this.Aux3Off.Style = ((short)(0));
            this.Aux3Off.TabIndex = 58;
            this.Aux3Off.Text = "끄기";
            this.Aux3Off.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.Aux3Off.TransparentColor = System.Drawing.Color.Empty;
            this.Aux3Off.UseVisualStyleBackColor = true;
            // 
            // Aux4On
            // 
            this.Aux4On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Aux4On.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.Aux4On.ButtonToggled = false;
            this.Aux4On.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Aux4On.Location = new System.Drawing.Point(106, 118);
            this.Aux4On.ManualStateChange = false;
            this.Aux4On.Name = "Aux4On";
            this.Aux4On.Size = new System.Drawing.Size(51, 23);
            this.Aux4On.Style = ((short)(0));
            this.Aux4On.TabIndex = 57;
            this.Aux4On.Text = "켜기";
            this.Aux4On.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.Aux4On.TransparentColor = System.Drawing.Color.Empty;
            this.Aux4On.UseVisualStyleBackColor = true;
            // 
            // Aux3On
            // 
            this.Aux3On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Aux3On.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.Aux3On.ButtonToggled = false;
            this.Aux3On.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Aux3On.Location = new System.Drawing.Point(106, 89);
            this.Aux3On.ManualStateChange = false;
            this.Aux3On.Name = "Aux3On";
            this.Aux3On.Size = new System.Drawing.Size(51, 23);
            this.Aux3On.Style = ((short)(0));
            this.Aux3On.TabIndex = 56;
            this.Aux3On.Text = "켜기";
            this.Aux3On.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.Aux3On.TransparentColor = System.Drawing.Color.Empty;
            this.Aux3On.UseVisualStyleBackColor = true;
            // 
            // m_lbIR
            // 
            this.m_lbIR.AutoSize = true;
            this.m_lbIR.Location = new System.Drawing.Point(13, 32);
            this.m_lbIR.Name = "m_lbIR";
            this.m_lbIR.Size = new System.Drawing.Size(81, 12);
            this.m_lbIR.TabIndex = 55;
            this.m_lbIR.Text = "적외선 조사기";
            // 
            // m_lbCCD
            // 
            this.m_lbCCD.AutoSize = true;
            this.m_lbCCD.Location = new System.Drawing.Point(40, 124);
            this.m_lbCCD.Name = "m_lbCCD";
            this.m_lbCCD.Size = new System.Drawing.Size(31, 12);
            this.m_lbCCD.TabIndex = 54;
            this.m_lbCCD.Text = "CCD";
            // 
            // Aux2Off
            // 
            this.Aux2Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Aux2Off.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.Aux2Off.ButtonToggled = false;
            this.Aux2Off.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Aux2Off.Location = new System.Drawing.Point(163, 59);
            this.Aux2Off.ManualStateChange = false;
            this.Aux2Off.Name = "Aux2Off";
            this.Aux2Off.Size = new System.Drawing.Size(51, 23);
            this.Aux2Off.Style = ((short)(0));
            this.Aux2Off.TabIndex = 53;
            this.Aux2Off.Text = "끄기";
            this.Aux2Off.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.Aux2Off.TransparentColor = System.Drawing.Color.Empty;
            this.Aux2Off.UseVisualStyleBackColor = true;
            // 
            // Aux2On
            // 
            this.Aux2On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Aux2On.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.Aux2On.ButtonToggled = false;
            this.Aux2On.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Aux2On.Location = new System.Drawing.Point(106, 60);
            this.Aux2On.ManualStateChange = false;
            this.Aux2On.Name = "Aux2On";
            this.Aux2On.Size = new System.Drawing.Size(51, 23);
            this.Aux2On.Style = ((short)(0));
            this.Aux2On.TabIndex = 52;
            this.Aux2On.Text = "켜기";
            this.Aux2On.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.Aux2On.TransparentColor = System.Drawing.Color.Empty;
            this.Aux2On.UseVisualStyleBackColor = true;
            // 
            // Aux1Off
            // 
            this.Aux1Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Aux1Off.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.Aux1Off.ButtonToggled = false;
            this.Aux1Off.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Aux1Off.Location = new System.Drawing.Point(163, 28);
            this.Aux1Off.ManualStateChange = false;
            this.Aux1Off.Name = "Aux1Off";
            this.Aux1Off.Size = new System.Drawing.Size(51, 23);
            this.Aux1Off.Style = ((short)(0));
            this.Aux1Off.TabIndex = 51;
            this.Aux1Off.Text = "끄기";
            this.Aux1Off.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.Aux1Off.TransparentColor = System.Drawing.Color.Empty;
            this.Aux1Off.UseVisualStyleBackColor = true;
            // 
            // Aux1On
            // 
            this.Aux1On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Aux1On.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.Aux1On.ButtonToggled = false;
            this.Aux1On.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Aux1On.Location = new System.Drawing.Point(106, 28);
            this.Aux1On.ManualStateChange = false;
            this.Aux1On.Name = "Aux1On";
            this.Aux1On.Size = new System.Drawing.Size(51, 23);
            this.Aux1On.Style = ((short)(0));
            this.Aux1On.TabIndex = 50;
            this.Aux1On.Text = "켜기";
            this.Aux1On.TextBounds = new System.Drawing.Rectangle(5, 6, 29, 12);
            this.Aux1On.TransparentColor = System.Drawing.Color.Empty;
            this.Aux1On.UseVisualStyleBackColor = true;
            // 
            // AuxControlPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DefostOff);
            this.Controls.Add(this.DefrostOn);
            this.Controls.Add(this.m_Defrost);
            this.Controls.Add(this.m_btnReStart);
            this.Controls.Add(this.m_lbFan);
            this.Controls.Add(this.m_lbWiper);
            this.Controls.Add(this.Aux4Off);
            this.Controls.Add(this.Aux3Off);
            this.Controls.Add(this.Aux4On);
            this.Controls.Add(this.Aux3On);
            this.Controls.Add(this.m_lbIR);
            this.Controls.Add(this.m_lbCCD);
            this.Controls.Add(this.Aux2Off);
            this.Controls.Add(this.Aux2On);
            this.Controls.Add(this.Aux1Off);
            this.Controls.Add(this.Aux1On);
            this.Name = "AuxControlPannel";
            this.Size = new System.Drawing.Size(227, 220);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private CommonCustomControlLib.CustomTextButtonEx m_btnManualTransfer;
        private CommonCustomControlLib.CustomTextButtonEx DefostOff;
        private CommonCustomControlLib.CustomTextButtonEx DefrostOn;
        private System.Windows.Forms.Label m_Defrost;
        private CommonCustomControlLib.CustomTextButtonEx m_btnReStart;
        private System.Windows.Forms.Label m_lbFan;
        private System.Windows.Forms.Label m_lbWiper;
        private CommonCustomControlLib.CustomTextButtonEx Aux4Off;
        private CommonCustomControlLib.CustomTextButtonEx Aux3Off;
        private CommonCustomControlLib.CustomTextButtonEx Aux4On;
        private CommonCustomControlLib.CustomTextButtonEx Aux3On;
        private System.Windows.Forms.Label m_lbIR;
        private System.Windows.Forms.Label m_lbCCD;
        private CommonCustomControlLib.CustomTextButtonEx Aux2Off;
        private CommonCustomControlLib.CustomTextButtonEx Aux2On;
        private CommonCustomControlLib.CustomTextButtonEx Aux1Off;
        private CommonCustomControlLib.CustomTextButtonEx Aux1On;
    }
}
