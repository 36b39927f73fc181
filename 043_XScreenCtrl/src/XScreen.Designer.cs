using System;
using System.Drawing;
using System.Windows.Forms;

namespace XScreenCtrl
{
	public partial class XScreen : System.Windows.Forms.UserControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_Menu_Properties = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Speaker = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Mic = new System.Windows.Forms.ToolStripMenuItem();
			this.m_TileMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_Menu_MediaClose = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_OSD = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Capture = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Record = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_DeviceRecord = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_InstantPlayer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_Menu_AspectRatio = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_RealSize = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Deinterlacing = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_DeviceAlarmReset = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Flip = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_TileSize = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_1X = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_2X = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_3X = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_ExtAux = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Aux1 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Aux2 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Aux3 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Aux4 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Aux5 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Aux6 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_IMV = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_IMV_PTZ = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_IMV_Peri = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_IMV_Quad = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_IMV_AA = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_IMV_AA_Enable = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_IMV_AA_Enable_OnStop = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_IMV_AA_Disable = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_360 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_Panorama_ = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_DoublePanorama = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_Quad = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_SR = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_360_3R = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_SP_2R = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_Dewarp = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_360_4R = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Fisheye_360_8R = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefog = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogOff = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogAuto = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_1 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_2 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_3 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_4 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_5 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_6 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_7 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_8 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_9 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_CamDefogManual_10 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile1 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile2 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile3 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile4 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile5 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile6 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile7 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile8 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile9 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile10 = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Video_Profile_Auto = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Defog = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_DefogAll = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Stabilizer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_StabilizerAll = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_TileMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_Menu_Play_Profile
			// 			
			this.m_Menu_Play_Profile = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Play_Profile_None = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Play_Profile_High = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Play_Profile_Medium = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Play_Profile_Low = new System.Windows.Forms.ToolStripMenuItem();
			
            this.m_Menu_Advanced_Search = new System.Windows.Forms.ToolStripMenuItem();
            this.m_Menu_Video_Summary= new System.Windows.Forms.ToolStripMenuItem();
            this.m_Menu_Forensic_Search = new System.Windows.Forms.ToolStripMenuItem();
            this.m_Menu_Motion_Search = new System.Windows.Forms.ToolStripMenuItem();
            this.m_Menu_Heatmap = new System.Windows.Forms.ToolStripMenuItem();

            this.m_Menu_Mask_Backup = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_Bookmark = new System.Windows.Forms.ToolStripMenuItem();

            this.m_FigureMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_Menu_FigureEvent = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_FigureTime = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Menu_FigureDelete = new System.Windows.Forms.ToolStripMenuItem();

			// 
			// m_Menu_Defog
			// 
			this.m_Menu_Defog.Name = "m_Menu_Defog";
			this.m_Menu_Defog.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Defog.Text = "안개제거";
			this.m_Menu_Defog.Click += new System.EventHandler(this.Menu_Defog_Click);
			// 
			// m_Menu_DefogAll
			// 
			this.m_Menu_DefogAll.Name = "m_Menu_DefogAll";
			this.m_Menu_DefogAll.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_DefogAll.Text = "모든 영상 안개제거";
			this.m_Menu_DefogAll.Click += new System.EventHandler(this.Menu_DefogAll_Click);
			// 
			// m_Menu_Stabilizer
			// 
			this.m_Menu_Stabilizer.Name = "m_Menu_Stabilizer";
			this.m_Menu_Stabilizer.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Stabilizer.Text = "흔들림 보정";
			this.m_Menu_Stabilizer.Click += new System.EventHandler(this.Menu_Stabilizer_Click);
			// 
			// m_Menu_StabilizerAll
			// 
			this.m_Menu_StabilizerAll.Name = "m_Menu_StabilizerAll";
			this.m_Menu_StabilizerAll.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_StabilizerAll.Text = "모든 영상 흔들림 보정";
			this.m_Menu_StabilizerAll.Click += new System.EventHandler(this.Menu_StabilizerAll_Click);
			// 
			// m_Menu_1X
			// 
			this.m_Menu_1X.Name = "m_Menu_1X";
			this.m_Menu_1X.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_1X.Text = "1X";
			this.m_Menu_1X.Click += new System.EventHandler(this.Menu_1X_Click);
			// 
			// m_Menu_2X
			// 
			this.m_Menu_2X.Name = "m_Menu_2X";
			this.m_Menu_2X.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_2X.Text = "2X";
			this.m_Menu_2X.Click += new System.EventHandler(this.Menu_2X_Click);
			// 
			// m_Menu_3X
			// 
			this.m_Menu_3X.Name = "m_Menu_3X";
			this.m_Menu_3X.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_3X.Text = "3X";
			this.m_Menu_3X.Click += new System.EventHandler(this.Menu_3X_Click);
			// 
			// m_Menu_TileSize
			// 
			this.m_Menu_TileSize.Name = "m_Menu_TileSize";
			this.m_Menu_TileSize.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_TileSize.Text = "Tile Size";
			this.m_Menu_TileSize.DropDownItems.AddRange(						new System.Windows.Forms.ToolStripItem[] {
																					this.m_Menu_1X,
																					this.m_Menu_2X,
																					this.m_Menu_3X});
			// 
			// m_Menu_Properties
			// 
			this.m_Menu_Properties.Name = "m_Menu_Properties";
			this.m_Menu_Properties.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Properties.Text = "Properties";
			this.m_Menu_Properties.Click += new System.EventHandler(this.Menu_Properties_Click);
			// 
			// m_Menu_Speaker
			// 
			this.m_Menu_Speaker.Name = "m_Menu_Speaker";
			this.m_Menu_Speaker.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Speaker.Text = "Speaker";
			this.m_Menu_Speaker.Click += new System.EventHandler(this.Menu_Speaker_Click);
			// 
			// m_Menu_Mic
			// 
			this.m_Menu_Mic.Name = "m_Menu_Mic";
			this.m_Menu_Mic.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Mic.Text = "Mic";
			this.m_Menu_Mic.Click += new System.EventHandler(this.Menu_Mic_Click);
			// 
			// m_Menu_ExtAux
			// 
			this.m_Menu_ExtAux.Name = "m_Menu_ExtAux";
			this.m_Menu_ExtAux.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_ExtAux.Text = "AUX 제어";
			this.m_Menu_ExtAux.DropDownItems.AddRange(										
																new System.Windows.Forms.ToolStripItem[] {
																	this.m_Menu_Aux1,
																	this.m_Menu_Aux2,
																	this.m_Menu_Aux3,
																	this.m_Menu_Aux4,
																	this.m_Menu_Aux5,
																	this.m_Menu_Aux6
																	});
			// 
			// m_Menu_Aux1
			// 
			this.m_Menu_Aux1.Name = "m_Menu_Aux1";
			this.m_Menu_Aux1.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Aux1.Text = "AUX 1";
			this.m_Menu_Aux1.Click += new System.EventHandler(this.m_Menu_Aux1_Click);
			// 
			// m_Menu_Aux2
			// 
			this.m_Menu_Aux2.Name = "m_Menu_Aux2";
			this.m_Menu_Aux2.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Aux2.Text = "AUX 2";
			this.m_Menu_Aux2.Click += new System.EventHandler(this.m_Menu_Aux2_Click);
			// 
			// m_Menu_Aux3
			// 
			this.m_Menu_Aux3.Name = "m_Menu_Aux3";
			this.m_Menu_Aux3.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Aux3.Text = "AUX 3";
			this.m_Menu_Aux3.Click += new System.EventHandler(this.m_Menu_Aux3_Click);
			// 
			// m_Menu_Aux4
			// 
			this.m_Menu_Aux4.Name = "m_Menu_Aux4";
			this.m_Menu_Aux4.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Aux4.Text = "AUX 4";
			this.m_Menu_Aux4.Click += new System.EventHandler(this.m_Menu_Aux4_Click);
			// 
			// m_Menu_Aux5
			// 
			this.m_Menu_Aux5.Name = "m_Menu_Aux5";
			this.m_Menu_Aux5.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Aux5.Text = "AUX 5";
			this.m_Menu_Aux5.Click += new System.EventHandler(this.m_Menu_Aux5_Click);
			// 
			// m_Menu_Aux6
			// 
			this.m_Menu_Aux6.Name = "m_Menu_Aux6";
			this.m_Menu_Aux6.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Aux6.Text = "AUX 6";
			this.m_Menu_Aux6.Click += new System.EventHandler(this.m_Menu_Aux6_Click);
			// 
			// m_TileMenu
			// 
			this.m_TileMenu.Items.AddRange(						new System.Windows.Forms.ToolStripItem[] {
					                                                this.m_Menu_Play_Profile,
                                                                    this.m_Menu_Advanced_Search,
                                                                    this.m_Menu_Mask_Backup,
																    this.m_Menu_MediaClose,
																    this.m_Menu_OSD,
																    this.m_Menu_Capture,
																    this.m_Menu_Print,
																	this.m_Menu_Record,
																	this.m_Menu_DeviceRecord,
																	this.m_Menu_Speaker,
																	this.m_Menu_Mic,
																	this.m_Menu_InstantPlayer,
																	this.m_Menu_Separator1,
																	this.m_Menu_AspectRatio,
																	this.m_Menu_RealSize,
																	this.m_Menu_Deinterlacing,
																	this.m_Menu_Defog,
																	this.m_Menu_DefogAll,
																	this.m_Menu_Stabilizer,
																	this.m_Menu_StabilizerAll,
																	this.m_Menu_Flip,
																	this.m_Menu_TileSize,
																	this.m_Menu_IMV,
																	this.m_Menu_IMV_AA,
																	this.m_Menu_Fisheye,
																	this.m_Menu_CamDefog,
                                                                    this.m_Menu_Separator2,
																	this.m_Menu_DeviceAlarmReset,
																	this.m_Menu_Video_Profile,
																	this.m_Menu_Bookmark,
																	this.m_Menu_Properties
																	});

			this.m_TileMenu.Name = "m_TileMenu";
			this.m_TileMenu.Size = new System.Drawing.Size(172, 324);
			// 
			// m_Menu_IMV
			// 
			this.m_Menu_IMV.Name = "m_Menu_IMV";
			this.m_Menu_IMV.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_IMV.Text = "ImmerVision";
			this.m_Menu_IMV.DropDownItems.AddRange(						new System.Windows.Forms.ToolStripItem[] {
						                                                this.m_Menu_IMV_PTZ,
																		this.m_Menu_IMV_Peri,
					                                                    this.m_Menu_IMV_Quad});
			// 
			// m_Menu_IMV_PTZ
			// 
			this.m_Menu_IMV_PTZ.Name = "m_Menu_IMV_PTZ";
			this.m_Menu_IMV_PTZ.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_IMV_PTZ.Text = "PTZ";
			this.m_Menu_IMV_PTZ.Click += new System.EventHandler(this.Menu_IMV_PTZ_Click);
			// 
			// m_Menu_IMV_Peri
			// 
			this.m_Menu_IMV_Peri.Name = "m_Menu_IMV_Peri";
			this.m_Menu_IMV_Peri.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_IMV_Peri.Text = "Perimeter";
			this.m_Menu_IMV_Peri.Click += new System.EventHandler(this.Menu_IMV_Peri_Click);
			// 
			// m_Menu_IMV_Quad
			// 
			this.m_Menu_IMV_Quad.Name = "m_Menu_IMV_Quad";
			this.m_Menu_IMV_Quad.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_IMV_Quad.Text = "Quad";			
			this.m_Menu_IMV_Quad.Click += new System.EventHandler(this.Menu_IMV_Quad_Click);
			// 
			// m_Menu_IMV_AA
			// 
			this.m_Menu_IMV_AA.Name = "m_Menu_IMV_AA";
			this.m_Menu_IMV_AA.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_IMV_AA.Text = "Anti-aliasing Mode";
			this.m_Menu_IMV_AA.DropDownItems.AddRange(						new System.Windows.Forms.ToolStripItem[] {
																				this.m_Menu_IMV_AA_Enable,
						                                                        this.m_Menu_IMV_AA_Enable_OnStop,	
																				this.m_Menu_IMV_AA_Disable });
			// 
			// m_Menu_IMV_AA_Enable
			// 
			this.m_Menu_IMV_AA_Enable.Name = "m_Menu_IMV_AA_Enable";
			this.m_Menu_IMV_AA_Enable.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_IMV_AA_Enable.Text = "Enable";
			this.m_Menu_IMV_AA_Enable.Click += new System.EventHandler(this.Menu_IMV_AA_Enable_Click);
			// 
			// m_Menu_IMV_AA_Enable_OnStop
			// 
			this.m_Menu_IMV_AA_Enable_OnStop.Name = "m_Menu_IMV_AA_Enable_OnStop";
			this.m_Menu_IMV_AA_Enable_OnStop.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_IMV_AA_Enable_OnStop.Text = "Enable On Stop";
			this.m_Menu_IMV_AA_Enable_OnStop.Click += new System.EventHandler(this.Menu_IMV_AA_EnableOnStop_Click);
			// 
			// m_Menu_IMV_AA_Disable
			// 
			this.m_Menu_IMV_AA_Disable.Name = "m_Menu_IMV_AA_Disable";
			this.m_Menu_IMV_AA_Disable.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_IMV_AA_Disable.Text = "Disable";			
			this.m_Menu_IMV_AA_Disable.Click += new System.EventHandler(this.Menu_IMV_AA_Disable_Click);
			// 
			// m_Menu_Fisheye
			// 
			this.m_Menu_Fisheye.Name = "m_Menu_Fisheye";
			this.m_Menu_Fisheye.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Fisheye.Text = "Fisheye";
			this.m_Menu_Fisheye.DropDownItems.AddRange(						new System.Windows.Forms.ToolStripItem[] {
																				this.m_Menu_Fisheye_Dewarp,
						                                                        this.m_Menu_Fisheye_360,
																				this.m_Menu_Fisheye_Panorama_,
																				this.m_Menu_Fisheye_DoublePanorama,	
																				this.m_Menu_Fisheye_Quad,
                                                                                this.m_Menu_Fisheye_SR, 
                                                                                this.m_Menu_Fisheye_360_3R,
                                                                                this.m_Menu_Fisheye_SP_2R,
                                                                                this.m_Menu_Fisheye_360_4R,
                                                                                this.m_Menu_Fisheye_360_8R});

			// 
			// m_Menu_Fisheye_Dewarp
			//                                                                                
			this.m_Menu_Fisheye_Dewarp.Name = "m_Menu_Fisheye_Dewarp";
			this.m_Menu_Fisheye_Dewarp.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Fisheye_Dewarp.Text = "Dewarp";
			this.m_Menu_Fisheye_Dewarp.Click += new System.EventHandler(this.Menu_Fisheye_Dewarp);
			// 
			// m_Menu_Fisheye_360
			// 
			this.m_Menu_Fisheye_360.Name = "m_Menu_Fisheye_360";
			this.m_Menu_Fisheye_360.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Fisheye_360.Text = "360";
			this.m_Menu_Fisheye_360.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_360);
			// 
			// m_Menu_Fisheye_Panorama_
			// 
			this.m_Menu_Fisheye_Panorama_.Name = "m_Menu_Fisheye_Panorama";
			this.m_Menu_Fisheye_Panorama_.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Fisheye_Panorama_.Text = "Panorama";			
			this.m_Menu_Fisheye_Panorama_.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_Panorama);
			// 
			//  m_Menu_Fisheye_DoublePanorama
			// 
			this.m_Menu_Fisheye_DoublePanorama.Name = "m_Menu_Fisheye_DoublePanorama";
			this.m_Menu_Fisheye_DoublePanorama.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Fisheye_DoublePanorama.Text = "DoublePanorama";			
			this.m_Menu_Fisheye_DoublePanorama.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_DoublePanorama);
			// 
			//  m_Menu_Fisheye_Quad
			// 
			this.m_Menu_Fisheye_Quad.Name = "m_Menu_Fisheye_Quad";
			this.m_Menu_Fisheye_Quad.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Fisheye_Quad.Text = "Quad";			
			this.m_Menu_Fisheye_Quad.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_Quad);
            // 
            //  m_Menu_Fisheye_SR
            // 
            this.m_Menu_Fisheye_SR.Name = "m_Menu_Fisheye_SR";
            this.m_Menu_Fisheye_SR.Size = new System.Drawing.Size(171, 22);
            this.m_Menu_Fisheye_SR.Text = "SR";
            this.m_Menu_Fisheye_SR.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_SR);
            // 
            //  m_Menu_Fisheye_360_3R
            // 
            this.m_Menu_Fisheye_360_3R.Name = "m_Menu_Fisheye_360_3R";
            this.m_Menu_Fisheye_360_3R.Size = new System.Drawing.Size(171, 22);
            this.m_Menu_Fisheye_360_3R.Text = "360_3R";
            this.m_Menu_Fisheye_360_3R.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_360_3R);
            // 
            //  m_Menu_Fisheye_360_4R
            // 
            this.m_Menu_Fisheye_360_4R.Name = "m_Menu_Fisheye_360_4R";
            this.m_Menu_Fisheye_360_4R.Size = new System.Drawing.Size(171, 22);
            this.m_Menu_Fisheye_360_4R.Text = "360_4R";
            this.m_Menu_Fisheye_360_4R.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_360_4R);
            // 
            //  m_Menu_Fisheye_360_8R
            // 
            this.m_Menu_Fisheye_360_8R.Name = "m_Menu_Fisheye_360_8R";
            this.m_Menu_Fisheye_360_8R.Size = new System.Drawing.Size(171, 22);
            this.m_Menu_Fisheye_360_8R.Text = "360_8R";
            this.m_Menu_Fisheye_360_8R.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_360_8R);
            // 
            //  m_Menu_Fisheye_SP_2R
            // 
            this.m_Menu_Fisheye_SP_2R.Name = "m_Menu_Fisheye_SP_2R";
			this.m_Menu_Fisheye_SP_2R.Size = new System.Drawing.Size(171, 22);
            this.m_Menu_Fisheye_SP_2R.Text = "SP_2R";
            this.m_Menu_Fisheye_SP_2R.Click += new System.EventHandler(this.Menu_Fisheye_ViewMode_SP_2R);
			// 
			// m_Menu_CamDefog
			// 
			this.m_Menu_CamDefog.Name = "m_Menu_CamDefog";
			this.m_Menu_CamDefog.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefog.Text = "Defog";
			this.m_Menu_CamDefog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
					                                                    this.m_Menu_CamDefogOff,
					                                                    this.m_Menu_CamDefogAuto,
                                                                        this.m_Menu_CamDefogManual_1,
					                                                    this.m_Menu_CamDefogManual_2,
					                                                    this.m_Menu_CamDefogManual_3,
					                                                    this.m_Menu_CamDefogManual_4,
					                                                    this.m_Menu_CamDefogManual_5,
					                                                    this.m_Menu_CamDefogManual_6,
					                                                    this.m_Menu_CamDefogManual_7,
					                                                    this.m_Menu_CamDefogManual_8,
					                                                    this.m_Menu_CamDefogManual_9,
					                                                    this.m_Menu_CamDefogManual_10});
			// 
			// m_Menu_CamDefogOff
			// 
			this.m_Menu_CamDefogOff.Name = "m_Menu_CamDefogOff";
			this.m_Menu_CamDefogOff.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogOff.Text = "Defog Off";
			this.m_Menu_CamDefogOff.Click += new System.EventHandler(this.Menu_CamDefogOff_Click);
			// 
			// m_Menu_CamDefogAuto
			// 
			this.m_Menu_CamDefogAuto.Name = "m_Menu_CamDefogAuto";
			this.m_Menu_CamDefogAuto.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogAuto.Text = "Defog Auto";
			this.m_Menu_CamDefogAuto.Click += new System.EventHandler(this.Menu_CamDefogAuto_Click);
			// 
			// m_Menu_CamDefogManual_1
			// 
			this.m_Menu_CamDefogManual_1.Name = "m_Menu_CamDefogManual_1";
			this.m_Menu_CamDefogManual_1.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_1.Text = "1";
			this.m_Menu_CamDefogManual_1.Click += new System.EventHandler(this.Menu_CamDefogManual_1_Click);
			// 
			// m_Menu_CamDefogManual_2
			// 
			this.m_Menu_CamDefogManual_2.Name = "m_Menu_CamDefogManual_2";
			this.m_Menu_CamDefogManual_2.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_2.Text = "2";
			this.m_Menu_CamDefogManual_2.Click += new System.EventHandler(this.Menu_CamDefogManual_2_Click);
			// 
			// m_Menu_CamDefogManual_3
			// 
			this.m_Menu_CamDefogManual_3.Name = "m_Menu_CamDefogManual_3";
			this.m_Menu_CamDefogManual_3.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_3.Text = "3";
			this.m_Menu_CamDefogManual_3.Click += new System.EventHandler(this.Menu_CamDefogManual_3_Click);
			// 
			// m_Menu_CamDefogManual_4
			// 
			this.m_Menu_CamDefogManual_4.Name = "m_Menu_CamDefogManual_4";
			this.m_Menu_CamDefogManual_4.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_4.Text = "4";
			this.m_Menu_CamDefogManual_4.Click += new System.EventHandler(this.Menu_CamDefogManual_4_Click);
			// 
			// m_Menu_CamDefogManual_5
			// 
			this.m_Menu_CamDefogManual_5.Name = "m_Menu_CamDefogManual_5";
			this.m_Menu_CamDefogManual_5.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_5.Text = "5";
			this.m_Menu_CamDefogManual_5.Click += new System.EventHandler(this.Menu_CamDefogManual_5_Click);
			// 
			// m_Menu_CamDefogManual_6
			// 
			this.m_Menu_CamDefogManual_6.Name = "m_Menu_CamDefogManual_6";
			this.m_Menu_CamDefogManual_6.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_6.Text = "6";
			this.m_Menu_CamDefogManual_6.Click += new System.EventHandler(this.Menu_CamDefogManual_6_Click);
			// 
			// m_Menu_CamDefogManual_7
			// 
			this.m_Menu_CamDefogManual_7.Name = "m_Menu_CamDefogManual_7";
			this.m_Menu_CamDefogManual_7.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_7.Text = "7";
			this.m_Menu_CamDefogManual_7.Click += new System.EventHandler(this.Menu_CamDefogManual_7_Click);
			// 
			// m_Menu_CamDefogManual_8
			// 
			this.m_Menu_CamDefogManual_8.Name = "m_Menu_CamDefogManual_8";
			this.m_Menu_CamDefogManual_8.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_8.Text = "8";
			this.m_Menu_CamDefogManual_8.Click += new System.EventHandler(this.Menu_CamDefogManual_8_Click);
			// 
			// m_Menu_CamDefogManual_9
			// 
			this.m_Menu_CamDefogManual_9.Name = "m_Menu_CamDefogManual_9";
			this.m_Menu_CamDefogManual_9.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_9.Text = "9";
			this.m_Menu_CamDefogManual_9.Click += new System.EventHandler(this.Menu_CamDefogManual_9_Click);
			// 
			// m_Menu_CamDefogManual_10
			// 
			this.m_Menu_CamDefogManual_10.Name = "m_Menu_CamDefogManual_10";
			this.m_Menu_CamDefogManual_10.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_CamDefogManual_10.Text = "10";
			this.m_Menu_CamDefogManual_10.Click += new System.EventHandler(this.Menu_CamDefogManual_10_Click);
			// 
			// m_Menu_MediaClose
			// 
			this.m_Menu_MediaClose.Name = "m_Menu_MediaClose";
			this.m_Menu_MediaClose.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_MediaClose.Text = "영상창 삭제";
			this.m_Menu_MediaClose.Click += new System.EventHandler(this.Menu_MediaClose_Click);
			// 
			// m_Menu_OSD
			// 
			this.m_Menu_OSD.Name = "m_Menu_OSD";
			this.m_Menu_OSD.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_OSD.Text = "OSD";
			this.m_Menu_OSD.Click += new System.EventHandler(this.Menu_OSD_Click);
			// 
			// m_Menu_Capture
			// 
			this.m_Menu_Capture.Name = "m_Menu_Capture";
			this.m_Menu_Capture.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Capture.Text = "Capture";
			this.m_Menu_Capture.Click += new System.EventHandler(this.Menu_Capture_Click);
			// 
			// m_Menu_Print
			// 
			this.m_Menu_Print.Name = "m_Menu_Print";
			this.m_Menu_Print.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Print.Text = "Print";
			this.m_Menu_Print.Click += new System.EventHandler(this.Menu_Print_Click);
			// 
			// m_Menu_Record
			// 
			this.m_Menu_Record.Name = "m_Menu_Record";
			this.m_Menu_Record.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Record.Text = "REC";
			this.m_Menu_Record.Click += new System.EventHandler(this.Menu_Record_Click);
			// 
			// m_Menu_DeviceRecord
			// 
			this.m_Menu_DeviceRecord.Name = "m_Menu_DeviceRecord";
			this.m_Menu_DeviceRecord.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_DeviceRecord.Text = "Device REC";
			this.m_Menu_DeviceRecord.Click += new System.EventHandler(this.Menu_DeviceRecord_Click);

			this.m_Menu_InstantPlayer.Name = "m_Menu_InstantPlayer";
			this.m_Menu_InstantPlayer.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_InstantPlayer.Text = "Instant Player";
			this.m_Menu_InstantPlayer.Click += new System.EventHandler(this.Menu_InstantPlayer_Click);
			// 
			// m_Menu_Separator1
			// 
			this.m_Menu_Separator1.Name = "m_Menu_Separator1";
			this.m_Menu_Separator1.Size = new System.Drawing.Size(168, 6);
			// 
			// m_Menu_AspectRatio
			// 
			this.m_Menu_AspectRatio.Name = "m_Menu_AspectRatio";
			this.m_Menu_AspectRatio.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_AspectRatio.Text = "Keep Aspect Ratio";
			this.m_Menu_AspectRatio.Click += new System.EventHandler(this.Menu_AspectRatio_Click);
			// 
			// m_Menu_RealSize
			// 
			this.m_Menu_RealSize.Name = "m_Menu_OriginalSize";
			this.m_Menu_RealSize.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_RealSize.Text = "Real Size";
			this.m_Menu_RealSize.Click += new System.EventHandler(this.Menu_RealSize_Click);
			// 
			// m_Menu_DeviceAlarmReset
			// 
			this.m_Menu_DeviceAlarmReset.Name = "m_Menu_Device_Alarm_Reset";
			this.m_Menu_DeviceAlarmReset.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_DeviceAlarmReset.Text = "Device Alarm Reset";
			this.m_Menu_DeviceAlarmReset.Click += new System.EventHandler(this.Menu_DeviceAlarmReset_Click);
			// 
			// m_Menu_Deinterlacing
			// 
			this.m_Menu_Deinterlacing.Name = "m_Menu_Deinterlacing";
			this.m_Menu_Deinterlacing.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Deinterlacing.Text = "Deinterlacing";
			this.m_Menu_Deinterlacing.Click += new System.EventHandler(this.Menu_Deinterlacing_Click);
			// 
			// m_Menu_Flip
			// 
			this.m_Menu_Flip.Name = "m_Menu_Flip";
			this.m_Menu_Flip.Size = new System.Drawing.Size(171, 22);
			this.m_Menu_Flip.Text = "Flip";
			this.m_Menu_Flip.Click += new System.EventHandler(this.Menu_Flip_Click);
			// 
			// m_Menu_Separator2
			// 
			this.m_Menu_Separator2.Name = "m_Menu_Separator2";
			this.m_Menu_Separator2.Size = new System.Drawing.Size(168, 6);
			// 
			// m_FigureMenu
			// 
			this.m_FigureMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					this.m_Menu_FigureEvent,
																					this.m_Menu_FigureTime,
																					this.m_Menu_FigureDelete});
			this.m_FigureMenu.Name = "m_FigureMenu";
			this.m_FigureMenu.Size = new System.Drawing.Size(172, 324);
			// 
			// m_Menu_FigureDelete
			// 
			this.m_Menu_FigureDelete.Name = "m_Menu_FigureDelete";
			this.m_Menu_FigureDelete.Size = new System.Drawing.Size(168, 6);
			this.m_Menu_FigureDelete.Click += new System.EventHandler(this.m_Menu_FigureDelete_Click);
			// 
			// m_Menu_FigureEvent
			// 
			this.m_Menu_FigureEvent.Name = "m_Menu_FigureEvent";
			this.m_Menu_FigureEvent.Size = new System.Drawing.Size(168, 6);
			this.m_Menu_FigureEvent.Click += new System.EventHandler(this.m_Menu_FigureEvent_Click);
			// 
			// m_Menu_FigureTime
			// 
			this.m_Menu_FigureTime.Name = "m_Menu_FigureTime";
			this.m_Menu_FigureTime.Size = new System.Drawing.Size(168, 6);			                                                       
			this.m_Menu_FigureTime.Click += new System.EventHandler(this.m_Menu_FigureTime_Click);
            // 
            // m_Menu_Play_Profile
            // 			
            this.m_Menu_Play_Profile.Name = "m_Menu_Play_Profile";
            this.m_Menu_Play_Profile.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Play_Profile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                this.m_Menu_Play_Profile_None,
                                                                this.m_Menu_Play_Profile_High,
                                                                this.m_Menu_Play_Profile_Medium,
                                                                this.m_Menu_Play_Profile_Low,
                                                                });
            // 
            // m_Menu_Play_Profile_None
            // 
            this.m_Menu_Play_Profile_None.Name = "m_Menu_Play_Profile_None";
            this.m_Menu_Play_Profile_None.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Play_Profile_None.Click += new System.EventHandler(this.m_Menu_Play_Profile_None_Click);
            // 
            // m_Menu_Play_Profile_High
            // 
            this.m_Menu_Play_Profile_High.Name = "m_Menu_Play_Profile_High";
            this.m_Menu_Play_Profile_High.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Play_Profile_High.Click += new System.EventHandler(this.m_Menu_Play_Profile_High_Click);
            // 
            // m_Menu_Play_Profile_Medium
            // 
            this.m_Menu_Play_Profile_Medium.Name = "m_Menu_Play_Profile_Medium";
            this.m_Menu_Play_Profile_Medium.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Play_Profile_Medium.Click += new System.EventHandler(this.m_Menu_Play_Profile_Medium_Click);
            // 
            // m_Menu_Play_Profile_Low
            // 
            this.m_Menu_Play_Profile_Low.Name = "m_Menu_Play_Profile_Low";
            this.m_Menu_Play_Profile_Low.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Play_Profile_Low.Click += new System.EventHandler(this.m_Menu_Play_Profile_Low_Click);
            // 
            // m_Menu_Advanced_Search
            // 
            this.m_Menu_Advanced_Search.Name = "m_Menu_Advanced_Search";
            this.m_Menu_Advanced_Search.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Advanced_Search.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {                                                               
                                                                this.m_Menu_Forensic_Search,
                                                                this.m_Menu_Video_Summary,
                                                                this.m_Menu_Motion_Search,
                                                                this.m_Menu_Heatmap,
                                                                });
            
            // 
            // m_Menu_Bookmark
            // 
            this.m_Menu_Bookmark.Name = "m_Menu_Bookmark";
			this.m_Menu_Bookmark.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Bookmark.Click += new System.EventHandler(this.m_Menu_Bookmark_Click);
			// 
			// m_Menu_Forensic_Search
			// 
			this.m_Menu_Forensic_Search.Name = "m_Menu_Forensic_Search";
			this.m_Menu_Forensic_Search.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Forensic_Search.Click += new System.EventHandler(this.m_Menu_Forensic_Search_Click);
            // 
            // m_Menu_Video_Summary
            // 
            this.m_Menu_Video_Summary.Name = "m_Menu_Video_Summary";
			this.m_Menu_Video_Summary.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Video_Summary.Click += new System.EventHandler(this.m_Menu_Video_Summary_Click);          
			// 
			// m_Menu_Motion_Search
			// 
			this.m_Menu_Motion_Search.Name = "m_Menu_Motion_Search";
			this.m_Menu_Motion_Search.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Motion_Search.Click += new System.EventHandler(this.m_Menu_Motion_Search_Click);
            // 
            // m_Menu_Heatmap
            // 
            this.m_Menu_Heatmap.Name = "m_Menu_Heatmap";
			this.m_Menu_Heatmap.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Heatmap.Click += new System.EventHandler(this.m_Menu_Heatmap_Click);
 
 			// 
            // m_Menu_Mask_Backup
            // 
            this.m_Menu_Mask_Backup.Name = "m_Menu_Heatmap";
			this.m_Menu_Mask_Backup.Size = new System.Drawing.Size(168, 6);
            this.m_Menu_Mask_Backup.Click += new System.EventHandler(this.m_Menu_Mask_Backup_Click);

			// 
			// m_Menu_Video
			// 
			this.m_Menu_Video_Profile.Name = "m_Menu_Video";
			this.m_Menu_Video_Profile.Size = new System.Drawing.Size(168, 6);
			this.m_Menu_Video_Profile.Visible = true;
			this.m_Menu_Video_Profile.DropDownItems.AddRange(
																new System.Windows.Forms.ToolStripItem[] {
																	this.m_Menu_Video_Profile_Auto,
																	this.m_Menu_Video_Profile1,
																	this.m_Menu_Video_Profile2,
																	this.m_Menu_Video_Profile3,
																	this.m_Menu_Video_Profile4,
																	this.m_Menu_Video_Profile5,
																	this.m_Menu_Video_Profile6,
																	this.m_Menu_Video_Profile7,
																	this.m_Menu_Video_Profile8,
																	this.m_Menu_Video_Profile9,
																	this.m_Menu_Video_Profile10
																	});
			this.m_Menu_Video_Profile.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.m_Menu_Video_Profile_DropDownItemClicked);
			// 
			// XScreen
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "XScreen";
			this.HoldXScreenDisplay();
			this.Size = new System.Drawing.Size(800, 700);
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.XScreen_MouseWheel);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.XScreen_DragOver);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.XScreen_MouseMove);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.XScreen_MouseDoubleClick);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.XScreen_DragDrop);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.XScreen_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.XScreen_MouseUp);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.XScreen_MouseClick);
			
			
		
			this.m_TileMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
