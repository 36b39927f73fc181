/*
 * Represents one device or plane placed on a map view and does its per-frame drawing and mouse hit
 * tests on top of a parent XMapPlane, which supplies the shared sprite, fonts, texture list and
 * scale settings. Callers choose a mesh with SetMesh and place the object with the SetPosition,
 * SetZoomPosition and angle methods. Each frame, Render2DIcon and the label renderers project the
 * object's world position to screen pixels and cache the matrices, viewport and icon rectangle
 * they used. The Picking methods read those caches, so they only match what was drawn last, and
 * they record whether the main icon or the DI sub icon was hit, which decides which coordinate
 * pair Position_X and Position_Y edit. RestoreMapObjects rebuilds device-bound resources for a new
 * device and Dispose releases them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections.Generic;
using LogLib;
using DxLibDirect3D;
using CommonLib;
using CommonLib.Control;
using CommonLib.Channels;
using CommonLib.Channels.Entities;

namespace LannoRia
{
	public class XMapObjects : IDisposable
	{
		#region define_variable
		/// <summary>
		/// Chooses the hit test in Picking: TYPE_2D tests the screen rectangle stored by the last
		/// Render2DIcon, TYPE_3D intersects the mesh, and NONE never hits.
		/// </summary>
		public enum ICON_TYPE
		{
			NONE = 0,
			TYPE_2D,
			TYPE_3D
		}
		/// <summary>
		/// Read only for the INTERCOM_VERINT subtype, where each status selects its own pair of
		/// texture indices in GetTextureNumByIconKind; objects start at OFF.
		/// </summary>
		public enum INTERCOM_STATUS
		{
			NORMAL = 0,
			CONNECT,
			OFF
		}
		private DxDevice device;
		/// <summary>
		/// Parent plane that owns the shared sprite, fonts, texture list and icon and text scale
		/// values every render method draws with; its own m_Parent supplies the tile rectangle and
		/// the OSD display parameters.
		/// </summary>
		private XMapPlane m_Parent;
		/// <summary>
		/// Assigned by SetMesh; the kind and subkind used for texture choice come from this mesh
		/// rather than from m_ObjectKind, and Picking3D and Picking2 intersect against it.
		/// </summary>
		private XMapMeshes mesh;

		/// <summary>
		/// Zoom factors set by SetZoomPosition; stored positions are unscaled and are multiplied by
		/// these when translations are built, e.g. a stored X of 25 with ratio 2 is placed at 50.
		/// </summary>
		private float m_WidthRatio = 1.0f;
		private float m_HeightRatio = 1.0f;

		/// <summary>
		/// Device matrices and viewport captured while the main icon is drawn; GetObject2DPos,
		/// Picking3D and the rotate indicator read them back, so they always reflect the last frame
		/// rendered.
		/// </summary>
		private DxMatrix m_DxDeviceWorldMatix = new DxMatrix();
		private DxMatrix m_DxDeviceViewMatix = new DxMatrix();
		private DxMatrix m_DxDeviceProjectionMatix = new DxMatrix();
		private DxViewport m_DxDeviceViewport = new DxViewport();

		/// <summary>
		/// Same kind of cache for the DI sub icon, filled by Render_SubIcon2D and
		/// GetPosDistAngleToSubIcon2D and read by Picking2.
		/// </summary>
		private DxMatrix m_DxDeviceWorldMatix_sub = new DxMatrix();
		private DxMatrix m_DxDeviceViewMatix_sub = new DxMatrix();
		private DxMatrix m_DxDeviceProjectionMatix_sub = new DxMatrix();
		private DxViewport m_DxDeviceViewport_sub = new DxViewport();
		
		/// <summary>
		/// Main icon transforms: m_matPosition holds the translation built by the SetPosition and
		/// SetZoomPosition methods, m_matAngle the Y rotation written by the angle methods.
		/// </summary>
		private DxMatrix m_matScale = new DxMatrix();
		private DxMatrix m_matAngle = new DxMatrix();
		private DxMatrix m_matPosition = new DxMatrix();
        /// <summary>
        /// Kind and subkind that SetMesh uses to pick a mesh and that rendering and picking test;
        /// the DI subtype turns on the sub icon, the connecting line and the second position.
        /// </summary>
        public MAP_OBJECT_TYPE m_ObjectKind;
        public MAP_OBJECT_SUBTYPE m_ObjectSubKind;
		
		/// <summary>
		/// Transforms of the DI sub icon; m_matPosition_sub is rebuilt only when the subtype is DI.
		/// </summary>
		private DxMatrix m_matScale_sub = new DxMatrix();
		private DxMatrix m_matAngle_sub = new DxMatrix();
		private DxMatrix m_matPosition_sub = new DxMatrix();
		
		/// <summary>
		/// Screen position of the rotate indicator's top-left corner, written by SetIndicatorPos or
		/// by the indicator renderers and hit-tested by IndicatorPicking.
		/// </summary>
		private DxVector3 Vec_Indicator = new DxVector3();
		private DxVector3 Vec_Indicator_sub = new DxVector3();

		private DxMatrix TextWorld = new DxMatrix();
		private DxMatrix EdgeTextWorld = new DxMatrix();
		
		/// <summary>
		/// Per-object multiplier on the 30 pixel icon side; SetMesh resets it to 1.2 and lowers it
		/// to 0.4 for DI sensors.
		/// </summary>
		private float m_fIconDefScale = ICON_DEF_SIZE;
		private const float ICON_DEF_SIZE = 1.2f;
		private const float ICON_DEF_PIXEL = 30f;
		
		public ICON_TYPE m_nIconType = ICON_TYPE.TYPE_2D;
		
		private const float CameraRatioStartWidth = 0;
		private const float CameraRatioEndWidth = 10;

		/// <summary>
		/// CameraRatioStartPos is the Z of the narrow end of the wedge built in
		/// OnCreateVertexBuffer.
		/// </summary>
		private const float CameraRatioStartPos = 2.6f;
		private const float CameraRatioEndPos = 10.0f;
		private const float CameraRatioDownHeight = 0;

		/// <summary>
		/// Uniform scale applied in Render_Line3D, where the line length is divided by it first so
		/// the scaled line still spans the real distance.
		/// </summary>
		public float SizeRatio = 1.0f;

		/// <summary>
		/// Main icon position in unscaled map units; Position_X and Position_Y write here while the
		/// main icon, or nothing, is picked.
		/// </summary>
		public float m_fPosition_X = 0;
		public float m_fPosition_Y = 0;


		/// <summary>
		/// Icon heading in degrees relative to the pan; the rotation actually applied is m_fDegree
		/// + m_PanAngle, converted to radians.
		/// </summary>
		public float m_fDegree = 0;

		/// <summary>
		/// Holds 360 minus the value passed to SetPanAngle.
		/// </summary>
		public float m_PanAngle = 0;
		private float m_fLongitude = 0;
		private float m_fLatitude = 0;
		
		//2D Object info
		private string m_strNorImgName = "";
		private string m_strNorImgPath = "";

		/// <summary>
		/// Text location at the last label measurement, compared with the parent's current value to
		/// decide when offsets must be recomputed.
		/// </summary>
		private MapLayout.TEXT_LOCATION m_nTextLocate = MapLayout.TEXT_LOCATION.RIGHT;

		public float WidthRatio
		{
			get { return m_WidthRatio; }
		}
		public float HeightRatio
		{
			get { return m_HeightRatio; }
		}
		#endregion

		#region define_property
		/// <summary>
		/// Both mesh properties read from the assigned mesh, so SetMesh must have run before they
		/// are used or the access throws.
		/// </summary>
		public MAP_OBJECT_TYPE MeshKind
		{
			get { return this.mesh.m_ObjectKind; }
		}
		public MAP_OBJECT_SUBTYPE MeshSubKind
		{
			get { return this.mesh.m_ObjectSubKind; }
		}
		public string strNorImgName
		{
			get { return this.m_strNorImgName; }
			set { this.m_strNorImgName = value;	}
		}
		public string strNorImgPath
		{
			get { return m_strNorImgPath; }
		}
		public float Longitude
		{
			get { return this.m_fLongitude; }
			set { this.m_fLongitude = value; }
		}
		public float Latitude
		{
			get { return this.m_fLatitude; }
			set { this.m_fLatitude = value;	}
		}
		/// <summary>
		/// Routes to the sub icon's X only when m_nPickedSubUID is 2, which the sub icon picking
		/// methods set on a hit; values 0 and 1 use the main position. Position_Y follows the same
		/// rule.
		/// </summary>
		public float Position_X
		{
			get
			{
                if (m_nPickedSubUID <= 1)
				    return m_fPosition_X;
                else
                    return m_fPosition_X2;

			}
			set
			{
                if (m_nPickedSubUID <= 1)
                    m_fPosition_X = value;
                else
                    m_fPosition_X2 = value;
			}
		}
		public float Position_Y
		{
			get
			{
                if (m_nPickedSubUID <= 1)
				    return m_fPosition_Y;
                else
                    return m_fPosition_Y2;

			}
			set
			{
                if (m_nPickedSubUID <= 1)
				    m_fPosition_Y = value;
                else
                    m_fPosition_Y2 = value;

			}
		}
		/// <summary>
		/// Main position scaled by the current zoom ratio; it always reports the main icon,
		/// whichever icon is picked.
		/// </summary>
		public float MapPosX
		{
			get { return (m_fPosition_X * m_WidthRatio); }
		}
		public float MapPosY
		{
			get { return (m_fPosition_Y * m_HeightRatio); }
		}
		
		public BaseObj m_ObjectUnit;
		public ENTITY_CAPABILITY m_UnitCap;
		public PTZ_CAP_TYPE m_PtzCap;
		/// <summary>
		/// The setter caches capability and PTZ type only for a Camera; for other units or null the
		/// previously cached values remain.
		/// </summary>
		public BaseObj ObjectUnit
		{
			get { return m_ObjectUnit; }
			set 
			{
				m_ObjectUnit = value;
				if (m_ObjectUnit != null && m_ObjectUnit is Camera)
				{
					m_UnitCap = (m_ObjectUnit as Camera).Capability;
					m_PtzCap = (m_ObjectUnit as Camera).m_nPtzCap;
				}
			}
		}
		public string ObjectName;
		/// <summary>
		/// Name length, font size and text location at the last label measurement; the text
		/// renderers remeasure only when one of these differs, so a different name of the same
		/// length reuses the old offsets.
		/// </summary>
		private int m_nObjectNameLength = 0;
		private int m_nFontSize = 0;
		/// <summary>
		/// Label offsets derived from that measurement and reused every frame until a remeasure.
		/// </summary>
		private int m_nTextOffsetX = 0;
		private int m_nTextOffsetY = 0;

        public Guid LinkedUID = Guid.Empty;
        public uint LinkedMID = 0;
        public string LinkedMapName = "null";
        public string LinkedFloorName = "null";
        public string LinkIconName = "null";
        public int LinkedFloorNum = 0;
		
		public Guid pid = Guid.Empty;
		public Guid uid = Guid.Empty;

		//mouse position 
		public bool bPickinged = false;
		/// <summary>
		/// Selection and hover state set from outside; the 2D label colour is chosen from these
		/// flags.
		/// </summary>
		public bool bSelected = false;
		public bool m_bMultiPickinged = false;
		public bool m_bMultiSelected = false;
		
		public bool bMulti_Picked
		{
			get { return this.m_bMultiPickinged; }
			set { this.m_bMultiPickinged = value;}
		}
		
		public bool bMulti_Selected
		{
			get { return this.m_bMultiSelected; }
			set { this.m_bMultiSelected = value; }
		}
		

		/// <summary>
		/// IndicatorVisible is set while the rotate indicator is shown at the icon, IndicatorPicked
		/// by IndicatorPicking, IndicatorSelected keeps the indicator at Vec_Indicator while it is
		/// dragged, and IndicatorRender gates drawing and is set back to true on deselection.
		/// </summary>
		public bool IndicatorVisible = false;
		public bool IndicatorPicked = false;
		public bool IndicatorSelected = false;
		
		public bool IndicatorRender = true;
		
		//mesh
		public DXINTERSECTINFORMATION closestIntersection = new DXINTERSECTINFORMATION();
		/// <summary>
		/// Last screen point computed by GetObject2DPos.
		/// </summary>
		public Point NowObject2DPos;
		
		//BuffersSetting
		private DxVertexBuffer CameraRatiovertexBuffer;
		
		/// <summary>
		/// Vertex data copied into the ratio buffer; OnCreateVertexBuffer fills four entries and
		/// device_DeviceReset replaces the array with eight.
		/// </summary>
		public POSITIONEDTEXTUREDNORMALED[] CameraRatioverts;
		
		
		//Indexbuffer
		private DxIndexBuffer CameraRatioIndex_buffer;
		public int[] CameraRatioindex;
		
		//texture
		private DxTexture m_texNorTexture;
		/// <summary>
		/// Set by SetIconImage: the custom flag makes rendering prefer m_texNorTexture, and the
		/// load flag asks SetIconTexture to load the file on the next Render2DIcon.
		/// </summary>
		private bool m_bIsCustomNorImage = false;
		private bool m_bNorImageLoad = false;
		
		/// <summary>
		/// When bConnected is false, types that check it get their disconnected texture and the 2D
		/// label turns grey; when bEnable is false, drawing and picking are skipped.
		/// </summary>
		public bool bConnected = true;
		public bool bEnable = true;
		
		/// <summary>
		/// Starts the blink cycle while set and forces the lower texture index for controllable
		/// types.
		/// </summary>
		public bool m_bAlarmEvent = false;
		/// <summary>
		/// Exposed as bOutputCtrlOn; while on and with no alarm, controllable types use their
		/// higher texture index.
		/// </summary>
		private bool m_bUserCtrlOn = false;
		public bool bOutputCtrlOn
		{
			get { return this.m_bUserCtrlOn; }
			set { this.m_bUserCtrlOn = value; }
		}

		public INTERCOM_STATUS m_nIntercomStatus = INTERCOM_STATUS.OFF;

        public Log m_bEventLog = Log.OFF;
        private bool IsRotating = false;
        #endregion

		#region getter/setter
		/// <summary>
		/// Position of the DI sub icon in unscaled map units, edited through Position_X and
		/// Position_Y while the sub icon is picked.
		/// </summary>
		public float m_fPosition_X2 = 0;
		public float m_fPosition_Y2 = 0;
        /// <summary>
        /// Set to 2 by SetMesh for DI sensors, which carry a second icon, and reset to 1 for
        /// everything else.
        /// </summary>
        public uint sub_uid = 1;
        /// <summary>
        /// 0 when nothing is picked, 1 for the main icon and 2 for the DI sub icon; written by the
        /// picking methods.
        /// </summary>
        private uint m_nPickedSubUID = 0;
        public float Degree2 = 0;

        /// <summary>
        /// Frame counter for the blink: values 8 to 15 show the alternate frame, and on reaching 16
        /// it wraps to 0, giving about eight frames normal and eight alternate.
        /// </summary>
        private uint m_nEventDelay = 0;
        private const uint EVENT_DELAY = 8;
        /// <summary>
        /// Rotation in radians used for sprite drawing, kept equal to the angle the angle methods
        /// give m_matAngle.
        /// </summary>
        private float m_fAngle2D = 0;
		#endregion
		
		/// <summary>
		/// Creates the ratio buffers on the given device straight away, so the device must be
		/// usable; the object starts at the origin with no rotation, the default 1.2 scale and
		/// placeholder link names.
		/// </summary>
		public XMapObjects(DxDevice sendDevice, XMapPlane send_Parent)
		{
			device = sendDevice;
			m_Parent = send_Parent;
			
			OnCreateBuffer();
			
			m_matAngle.RotationY((m_fDegree * (float)Math.PI / 180));
			ObjectName = "No Name";
            LinkedMapName = "null";
            LinkedFloorName = "null";
            LinkIconName = "null";
			NowObject2DPos = new Point(0, 0);		
			m_matScale.Scaling(m_fIconDefScale, m_fIconDefScale, m_fIconDefScale);
			
			m_matAngle_sub.RotationY(0);
			m_matPosition_sub.Translation(0,0,0);
		}
		/// <summary>
		/// Allocates a four-vertex buffer and a six-index buffer and fills both; RestoreMapObjects
		/// calls it again after disposing the old buffers.
		/// </summary>
		private void OnCreateBuffer()
		{
			CameraRatioverts = new POSITIONEDTEXTUREDNORMALED[4] ;
            for (int i = 0; i < 4; i++)
            {
                this.CameraRatioverts[i] = new POSITIONEDTEXTUREDNORMALED();

            }
			CameraRatiovertexBuffer = new DxVertexBuffer(this.CameraRatioverts.Length, this.device.PtrOutDevice, VertexFormat.POSITIONEDTEXTUREDNORMALED);
			OnCreateVertexBuffer(this.CameraRatiovertexBuffer, null);
			CameraRatioindex = new int[6] ;
			//---------------------------------------------------------------
			CameraRatioIndex_buffer = new DxIndexBuffer(this.CameraRatioindex.Length, this.device.PtrOutDevice);
			OnCreateIndexBuffer(this.CameraRatioIndex_buffer, null);
			
		}
		
		#region vertexsetting
		/// <summary>
		/// Builds a flat wedge in the XZ plane: vertices 0 and 1 sit at x = -5 and 5 with z = 10,
		/// while 2 and 3 share the point x = 0, z = 2.6, so the texture's top edge spans the wide
		/// end and the middle of its bottom edge lands on the tip. The handler parameters are not
		/// read.
		/// </summary>
		public void OnCreateVertexBuffer(object sender, System.EventArgs e)
		{		
			//for tri
			//yellow
			CameraRatioverts[0].x = -5.0f;
			CameraRatioverts[0].y = 0.0f;
			CameraRatioverts[0].z = 10.0f;
			
			CameraRatioverts[1].x = 5.0f;
			CameraRatioverts[1].y = 0.0f;
			CameraRatioverts[1].z = 10.0f;
			
			//red
			CameraRatioverts[2].x = -0.0f;
			CameraRatioverts[2].y = 0f;
			CameraRatioverts[2].z = CameraRatioStartPos+0f;
			
			CameraRatioverts[3].x = 0.0f;
			CameraRatioverts[3].y = 0f;
			CameraRatioverts[3].z = CameraRatioStartPos+0f;
			
			CameraRatioverts[0].Tu = 0f;
			CameraRatioverts[0].Tv = 0f;
			
			CameraRatioverts[1].Tu = 1f;
			CameraRatioverts[1].Tv = 0f;
			
			CameraRatioverts[2].Tu = 1f/2;
			CameraRatioverts[2].Tv = 1f;
			
			CameraRatioverts[3].Tu = 1f/2;
			CameraRatioverts[3].Tv = 1f;
			
			this.CameraRatiovertexBuffer.SetVertex_PositionedTexturedNormaled(this.CameraRatioverts);

		}
		
		/// <summary>
		/// Two triangles over the four vertices; since vertices 2 and 3 share a position, the
		/// covered area is the triangle 0-1-2.
		/// </summary>
		public void OnCreateIndexBuffer(object sender, System.EventArgs e)
		{
			CameraRatioindex[0] = 0;
			CameraRatioindex[1] = 1;
			CameraRatioindex[2] = 2;
			CameraRatioindex[3] = 3;
			CameraRatioindex[4] = 2;
			CameraRatioindex[5] = 1;
			
			CameraRatioIndex_buffer.SetIndex(this.CameraRatioindex);
		}
		#endregion

        /// <summary>
        /// Replaces the ratio geometry with an eight-vertex version: the buffer is first created
        /// from zeroed vertices, then Setvertex writes the real positions and Setindexbuffer builds
        /// a matching index buffer. An exception is reported with a message box rather than thrown.
        /// </summary>
        private void device_DeviceReset(object sender, System.EventArgs e)
        {
            try
            {
                CameraRatioverts = new POSITIONEDTEXTUREDNORMALED[8];
                for (int i = 0; i < 8; i++)
                    CameraRatioverts[i] = new POSITIONEDTEXTUREDNORMALED();

                CameraRatiovertexBuffer = new DxVertexBuffer(CameraRatioverts.Length, device.PtrOutDevice, VertexFormat.POSITIONEDTEXTUREDNORMALED);

                CameraRatiovertexBuffer.SetVertex_PositionedTexturedNormaled(CameraRatioverts);

                this.Setvertex();

                this.Setindexbuffer();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Camera View Point Draw Failed!");
            }
        }
        /// <summary>
        /// Near vertices 0 to 3 all sit at (0, 0, 6) and far vertices 4 to 7 form a 10 by 10 square
        /// at z = 20, so the shape opens from a point into a square. The normal fields get the
        /// listed values, and u steps by quarters around the corners 4, 5, 7, 6 with the near
        /// vertices at v = 1, wrapping the texture once around the four sides.
        /// </summary>
        public void Setvertex()
        {
            CameraRatioverts[0].x = -0.0f;
            CameraRatioverts[0].y = 0.0f;
            CameraRatioverts[0].z = 6f;

            CameraRatioverts[1].x = 0.0f;
            CameraRatioverts[1].y = 0.0f;
            CameraRatioverts[1].z = 6f;

            CameraRatioverts[2].x = -0.0f;
            CameraRatioverts[2].y = -0f;
            CameraRatioverts[2].z = 6f;

            CameraRatioverts[3].x = 0.0f;
            CameraRatioverts[3].y = -0f;
            CameraRatioverts[3].z = 6f;

            //////////////far
            CameraRatioverts[4].x = -5.0f;
            CameraRatioverts[4].y = 5.0f;
            CameraRatioverts[4].z = 20f;

            CameraRatioverts[5].x = 5.0f;
            CameraRatioverts[5].y = 5.0f;
            CameraRatioverts[5].z = 20f;

            CameraRatioverts[6].x = -5.0f;
            CameraRatioverts[6].y = -5.0f;
            CameraRatioverts[6].z = 20f;

            CameraRatioverts[7].x = 5.0f;
            CameraRatioverts[7].y = -5.0f;
            CameraRatioverts[7].z = 20f;
            //visible
            CameraRatioverts[0].nx = -1.5f;
            CameraRatioverts[0].ny = 1.5f;
            CameraRatioverts[0].nz = 6f;

            CameraRatioverts[1].nx = 1.5f;
            CameraRatioverts[1].ny = 1.5f;
            CameraRatioverts[1].nz = 6f;

            CameraRatioverts[2].nx = -1.5f;
            CameraRatioverts[2].ny = -1.5f;
            CameraRatioverts[2].nz = 6f;

            CameraRatioverts[3].nx = 1.5f;
            CameraRatioverts[3].ny = -1.5f;
            CameraRatioverts[3].nz = 6f;


            //far
            CameraRatioverts[4].nx = -3.0f;
            CameraRatioverts[4].ny = 3.0f;
            CameraRatioverts[4].nz = 14f;

            CameraRatioverts[5].nx = 3.0f;
            CameraRatioverts[5].ny = 3.0f;
            CameraRatioverts[5].nz = 14f;

            CameraRatioverts[6].nx = -3.0f;
            CameraRatioverts[6].ny = -3.0f;
            CameraRatioverts[6].nz = 14f;

            CameraRatioverts[7].nx = 3.0f;
            CameraRatioverts[7].ny = -3.0f;
            CameraRatioverts[7].nz = 14f;
            //near
            CameraRatioverts[4].Tu = 0.0f;
            CameraRatioverts[4].Tv = 0.0f;

            CameraRatioverts[0].Tu = 0.0f;
            CameraRatioverts[0].Tv = 1.0f;

            CameraRatioverts[5].Tu = 1.0f / 4;
            CameraRatioverts[5].Tv = 0.0f;

            CameraRatioverts[1].Tu = 1.0f / 4;
            CameraRatioverts[1].Tv = 1.0f;

            CameraRatioverts[7].Tu = 2.0f / 4;
            CameraRatioverts[7].Tv = 0;

            CameraRatioverts[3].Tu = 2.0f / 4;
            CameraRatioverts[3].Tv = 1.0f;

            CameraRatioverts[6].Tu = 3.0f / 4;
            CameraRatioverts[6].Tv = 0;

            CameraRatioverts[2].Tu = 3.0f / 4;
            CameraRatioverts[2].Tv = 1.0f;

            this.CameraRatiovertexBuffer.SetVertex_PositionedTexturedNormaled(this.CameraRatioverts);
        }
        /// <summary>
        /// 48 indices make 16 triangles: the first four rows are the top, bottom, left and right
        /// faces with two triangles each, and the last four rows repeat the same faces with
        /// reversed winding, so each face is drawn whatever the cull mode. A new index buffer is
        /// created for the larger array.
        /// </summary>
        private void Setindexbuffer()
        {
            CameraRatioindex = new int[] {0,5,4,5,0,1,
			                            6,7,2,3,2,7,
			                            6,0,4,0,6,2,
			                            3,5,1,5,3,7,
			                            4,5,0,1,0,5,
			                            2,7,6,7,2,3,
			                            4,0,6,2,6,0,
			                            1,5,3,7,3,5};
            CameraRatioIndex_buffer = new DxIndexBuffer(CameraRatioindex.Length, device.PtrOutDevice);



            CameraRatioIndex_buffer.SetIndex(this.CameraRatioindex);
        }
        /// <summary>
        /// Chooses a mesh by fixed list position from the kind and subkind already set on the
        /// object, e.g. a SENSOR of subtype DOOR takes sendMeshes[17]; the list must reach the
        /// index of the chosen branch, up to 19. A subkind with no branch keeps the previous mesh.
        /// Unless restoring, SetPosition then rebuilds the translations from the stored coordinates
        /// and reapplies the angle.
        /// </summary>
        public void SetMesh(List<XMapMeshes> sendMeshes, bool bIsRestore)
        {
            // Reset first so that an object previously set up as a DI sensor loses the sub icon
            // count and small scale unless the DI branch sets them again.
            this.sub_uid = 1;
            m_fIconDefScale = ICON_DEF_SIZE;
            switch (this.m_ObjectKind)
            {
                case MAP_OBJECT_TYPE.PTZ:
                case MAP_OBJECT_TYPE.CAMERA:

                    if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.CAMERA)
                        this.mesh = sendMeshes[0];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.FIXED)
                        this.mesh = sendMeshes[1];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.HIDDEN)
                        this.mesh = sendMeshes[2];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.HOME_VIEW)
                        this.mesh = sendMeshes[3];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.ALARM_BOX)
                        this.mesh = sendMeshes[4];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.ANALOG)
                        this.mesh = sendMeshes[5];
                    break;
                case MAP_OBJECT_TYPE.SENSOR:
                    if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.SENSOR)
                        this.mesh = sendMeshes[6];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DI )
                    {
                        this.sub_uid = 2;
                        m_fIconDefScale = 0.4f;
                        this.mesh = sendMeshes[7];
                    }
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DOOR)
                        this.mesh = sendMeshes[17];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.INTERCOM_XML)
                        this.mesh = sendMeshes[18];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.INTERCOM_VERINT)
                        this.mesh = sendMeshes[19];
                    break;
                case MAP_OBJECT_TYPE.SPEAKER:
                    if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.SPEAKER)
                        this.mesh = sendMeshes[8];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.ALARM_E)
                        this.mesh = sendMeshes[9];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.EQUIP_DO)
                        this.mesh = sendMeshes[10];
                    else if (m_ObjectSubKind == MAP_OBJECT_SUBTYPE.CONTROLLER)
                        this.mesh = sendMeshes[16];
                    break;
                case MAP_OBJECT_TYPE.PLANE:
                    if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.PLANE)
                        this.mesh = sendMeshes[11];
                    else if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.AUDIO)
                        this.mesh = sendMeshes[12];
                    break;
                case MAP_OBJECT_TYPE.FLOOR_PLANE:
                    this.mesh = sendMeshes[13];
                    break;
                case MAP_OBJECT_TYPE.INFO_PLANE:
                    this.mesh = sendMeshes[14];
                    break;

            }

            if (!bIsRestore)
                SetPosition();
        }

        /// <summary>
        /// Assigns the given mesh and kinds directly with the same DI settings as the list
        /// overload, but leaves the position and angle matrices untouched.
        /// </summary>
        public void SetMesh(XMapMeshes sendMesh, MAP_OBJECT_TYPE kinds, MAP_OBJECT_SUBTYPE subKinds)
        {
            this.sub_uid = 1;
            m_fIconDefScale = ICON_DEF_SIZE;
            this.mesh = sendMesh;
            this.m_ObjectKind = kinds;
            this.m_ObjectSubKind = subKinds;

            if (m_ObjectKind == MAP_OBJECT_TYPE.SENSOR && m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DI)
            {
                this.sub_uid = 2;
                m_fIconDefScale = 0.4f;
            }
        }

		/// <summary>
		/// Keeps the text after the last backslash as the image name, e.g. icons\door.png gives
		/// door.png, and a path without a backslash is kept whole. Only flags change here; the
		/// texture is loaded by SetIconTexture during the next Render2DIcon.
		/// </summary>
		public void SetIconImage(string ImagePath)
		{
			string[] arrFileName = ImagePath.Split('\\');
			m_strNorImgName = arrFileName[arrFileName.Length-1];
			m_strNorImgPath = ImagePath;

			m_bIsCustomNorImage = true;
			m_bNorImageLoad = true;
		}
		#region texture_setting
		/// <summary>
		/// Runs only after SetIconImage raised the load flag and clears it whether or not the file
		/// exists, so a missing file is not retried and the icon falls back to the parent's texture
		/// list. The loaded size is rounded up to powers of two for the sprite source rectangle,
		/// e.g. 100 by 129 pixels gives 128 by 256.
		/// </summary>
		private void SetIconTexture()
		{
			if(m_bNorImageLoad)
			{
				if (m_texNorTexture != null)
				{
					lock (m_texNorTexture)
					{
						m_texNorTexture.Dispose();
						m_texNorTexture = null;
					}
				}
				if (File.Exists(m_strNorImgPath))
				{
					m_texNorTexture = new DxTexture(device.PtrOutDevice, m_strNorImgPath);
	                m_nCustomTexWidth = 1;
	                while (m_nCustomTexWidth < m_texNorTexture.nWidth)
	                    m_nCustomTexWidth *= 2;
	                m_nCustomTexHeight = 1;
	                while (m_nCustomTexHeight < m_texNorTexture.nHeight)
	                    m_nCustomTexHeight *= 2;
				}
				m_bNorImageLoad = false;
				
			}
		}
		#endregion
        /// <summary>
        /// Power-of-two source size for the custom texture, computed in SetIconTexture;
        /// RestoreMapObjects keeps these values when it reloads the image.
        /// </summary>
        int m_nCustomTexHeight;
        int m_nCustomTexWidth;

		/// <summary>
		/// Builds the main translation at height 0.2 from the stored coordinates as they are,
		/// without the zoom ratios, rebuilds the sub translation only for DI objects, and then
		/// SetAngle reapplies the current pan.
		/// </summary>
		public void SetPosition()
		{		
			this.m_matPosition.Translation(this.m_fPosition_X, 0.2f, this.m_fPosition_Y);
            if(m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DI)
                m_matPosition_sub.Translation(this.m_fPosition_X2, 0.2f, this.m_fPosition_Y2);
			SetAngle();
		}
		/// <summary>
		/// Takes zoomed map coordinates and stores them unscaled through Position_X and Position_Y,
		/// e.g. PosX 50 with WidthRatio 2 stores 25 and translates to 50. Because those setters
		/// follow m_nPickedSubUID, while the DI sub icon is picked the values go to the sub
		/// position and the main translation is rebuilt from its unchanged coordinates.
		/// </summary>
		public void SetPosition(float PosX, float PosY)
		{	
			this.Position_X = PosX / this.m_WidthRatio;
			this.Position_Y = PosY / this.m_HeightRatio;
			
			this.m_matPosition.Translation(this.m_fPosition_X * this.m_WidthRatio, 0.2f, this.m_fPosition_Y * this.m_HeightRatio);
            if (m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DI)
                m_matPosition_sub.Translation(this.m_fPosition_X2 * m_WidthRatio, 0.2f, this.m_fPosition_Y2*m_HeightRatio);

			SetAngle();
		}
		/// <summary>
		/// Stores the new zoom ratios and rescales both translations from the unscaled positions,
		/// so objects keep their place on the map as the zoom changes.
		/// </summary>
		public void SetZoomPosition(float WidthRatio, float HeightRatio)
		{
			this.m_WidthRatio = WidthRatio;
			this.m_HeightRatio = HeightRatio;
			
			this.m_matPosition.Translation(this.m_fPosition_X * this.m_WidthRatio, 0.2f, this.m_fPosition_Y * this.m_HeightRatio);
            if (m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DI)
                m_matPosition_sub.Translation(this.m_fPosition_X2 * this.m_WidthRatio, 0.2f, this.m_fPosition_Y2 * this.m_HeightRatio);
			SetAngle();
		}

		
		/// <summary>
		/// Takes radians and stores the heading in degrees minus the pan, so a later SetAngle()
		/// restores the same rotation: with angle π/2 and pan 30, m_fDegree becomes 60 and
		/// SetAngle() gives 60 + 30 = 90 degrees again.
		/// </summary>
		public void SetAngle(float angle)
		{
			float fDegree = (angle*180/(float)Math.PI);
			this.m_fDegree = fDegree - m_PanAngle;
			
			this.m_matAngle.RotationY(angle);
            m_fAngle2D = angle;
		}
		/// <summary>
		/// Rebuilds the Y rotation and the sprite angle from m_fDegree plus m_PanAngle, converted
		/// to radians.
		/// </summary>
		public void SetAngle()
		{
			this.m_matAngle.RotationY((this.m_fDegree + m_PanAngle) * (float)Math.PI / 180);
            m_fAngle2D = (this.m_fDegree + m_PanAngle) * (float)Math.PI / 180;
		}
		/// <summary>
		/// Stores the pan as 360 minus the given degrees and reapplies the rotation; e.g. 90 stores
		/// 270, so an object with m_fDegree 0 turns to 270 degrees.
		/// </summary>
		public void SetPanAngle(float angle)
		{
			this.m_PanAngle = 360 - angle;
            
			this.m_matAngle.RotationY((this.m_fDegree + m_PanAngle) * (float)Math.PI / 180);
            m_fAngle2D = (this.m_fDegree + m_PanAngle) * (float)Math.PI / 180;
		}
		/// <summary>
		/// Sets where RenderRotateindicator2D draws the indicator while IndicatorSelected is set.
		/// </summary>
		public void SetIndicatorPos(int X, int Y)
		{
			this.Vec_Indicator.X = X;
			this.Vec_Indicator.Y = Y;
		}
		#region Lights
		/// <summary>
		/// Configures one white directional light and a white material on the device; Bright is
		/// used for all three channels of the ambient grey level.
		/// </summary>
		private void SetLight(int Bright)
		{
			Color c = Color.White;
			
			DxMaterial mtl = new DxMaterial();
			
			// The direction starts from the eye position, has Y forced to 1000 and is then
			// negated, giving (-eyeX, -1000, -eyeZ), which points downward.
			DxVector3 lightDirection = Calc_Eye();
			
			lightDirection.Y = 1000f;
			
			lightDirection.Multipy(lightDirection.PtrOutVector, -1);
			
			mtl.SetDiffuseColor((float)c.A, (float)c.R, (float)c.G, (float)c.B);
			mtl.SetAmbientColor((float)c.A, (float)c.R, (float)c.G, (float)c.B);
			
			device.SetMaterial(mtl.PtrOutMaterial);
			
			DxLight light = new DxLight();
			
			light.SetType(LightType.DIRECTIONAL);
			light.SetDiffuse(Color.White.A, Color.White.R, Color.White.G, (float)Color.White.B);
			light.SetDirection(lightDirection.PtrOutVector);
			
			device.SetLight(0, light.PtrOutLight);
			device.LightEnable(0, true);
			device.SetRenderState(RenderStateType.AMBIENT, Color.FromArgb(Bright, Bright, Bright).ToArgb());
			
			lightDirection.Dispose();
			mtl.Dispose();
			light.Dispose();
		}
		#endregion
		#region Calc_CameraSetting
		/// <summary>
		/// Recovers the camera position in world space from the device's view matrix. With row
		/// vectors the eye c satisfies c·R + t = 0, where R is the upper 3 by 3 and t the
		/// translation row, so mat holds R transposed, e holds -t, and Cramer's rule gets each
		/// component by swapping e into one column and dividing by det(mat). A zero determinant
		/// yields infinite or NaN components, since the arithmetic is in double. SetLight disposes
		/// the returned vector after use.
		/// </summary>
		public DxVector3 Calc_Eye()
		{
			double[] mat = new double[9];
			double[] pmat = new double[9];
			double[] e = new double[3];
			double[] resultvec = new double[3];
			
			double dterminant;
			
			DxMatrix viewMatrix = new DxMatrix();
			
			device.GetDeviceViewMatrix(viewMatrix.PtrOutMatrix);
			
			
			mat[0] = viewMatrix.M11;
			mat[1] = viewMatrix.M21;
			mat[2] = viewMatrix.M31;
			mat[3] = viewMatrix.M12;
			mat[4] = viewMatrix.M22;
			mat[5] = viewMatrix.M32;
			mat[6] = viewMatrix.M13;
			mat[7] = viewMatrix.M23;
			mat[8] = viewMatrix.M33;

			e[0] = -viewMatrix.M41;
			e[1] = -viewMatrix.M42;
			e[2] = -viewMatrix.M43;

			//Denominator
			dterminant = get_det(mat);

			//A
			for (int i = 0; i < 9; i++ )
				pmat[i] = mat[i];
			pmat[0] = e[0];
			pmat[3] = e[1];
			pmat[6] = e[2];
			resultvec[0] = get_det(pmat)/dterminant;

			//B
			for (int i = 0; i < 9; i++ )
				pmat[i] = mat[i];
			pmat[1] = e[0];
			pmat[4] = e[1];
			pmat[7] = e[2];
			resultvec[1] = get_det(pmat)/dterminant;

			//C
			for (int i = 0; i < 9; i++ )
				pmat[i] = mat[i];
			pmat[2] = e[0];
			pmat[5] = e[1];
			pmat[8] = e[2];
			resultvec[2] = get_det(pmat) / dterminant;

			DxVector3 vec3 = new DxVector3((float)resultvec[0], (float)resultvec[1], (float)resultvec[2]);
			viewMatrix.Dispose();
			return vec3;
		}
		/// <summary>
		/// Determinant of a row-major 3 by 3 array by expansion along the first row; the identity
		/// gives 1·(1·1 - 0·0) = 1.
		/// </summary>
		private double get_det(double[] mat)
		{
			double ret = mat[0]*(mat[4]*mat[8] - mat[5]*mat[7])-
				mat[1]*(mat[3]*mat[8] - mat[5]*mat[6])+
				mat[2]*(mat[3]*mat[7] - mat[4]*mat[6]);
			return ret;
		}
		#endregion
		#region CullModeSetting
		/// <summary>
		/// Writes cull mode, a texture-stage alpha argument and the alpha blend and test states
		/// with the raw values shown; these are shared device states that affect everything drawn
		/// afterwards.
		/// </summary>
		private void Mesh_Blending()
		{
			device.SetRenderState(RenderStateType.CULLMODE, 0);
			device.SetTextureStageState(0, TextureStageStateType.ALPHAARG2, 16);
			device.SetRenderState(RenderStateType.ALPHABLENDENABLE, 6);
			device.SetRenderState(RenderStateType.ALPHATESTENABLE, 5);
		}
		#endregion
		#region RenderCameraView
		/// <summary>
		/// Returns an index into the parent's m_lstTexObj from the mesh's kind and subkind and from
		/// the connection, control and alarm flags. Disconnected objects of the types that check
		/// bConnected get indices 38 to 48, which Render2DIcon keeps from blinking. Combinations
		/// not listed fall through to 0; for example a connected FIXED camera gives 2 and a
		/// disconnected one 39.
		/// </summary>
		private int GetTextureNumByIconKind()
		{
			switch (mesh.m_ObjectKind)
			{
				case MAP_OBJECT_TYPE.PTZ:
				case MAP_OBJECT_TYPE.CAMERA:
					switch (mesh.m_ObjectSubKind)
					{
						// Etc
						case MAP_OBJECT_SUBTYPE.CAMERA: return (bConnected) ? 0 : 38;
						// Fixed
						case MAP_OBJECT_SUBTYPE.FIXED: return (bConnected) ? 2 : 39;
						// Hidden
						case MAP_OBJECT_SUBTYPE.HIDDEN: return (bConnected) ? 4 : 40;
						// Home View
						case MAP_OBJECT_SUBTYPE.HOME_VIEW: return (bConnected) ? 6 : 41;
						// Alarm Box
						case MAP_OBJECT_SUBTYPE.ALARM_BOX: return (bConnected) ? 8 : 42;
						// Analog Camera
						case MAP_OBJECT_SUBTYPE.ANALOG: return (bConnected) ? 10 : 43;
					}
					break;
				case MAP_OBJECT_TYPE.SENSOR:
					switch (mesh.m_ObjectSubKind)
					{
						// Etc
						case MAP_OBJECT_SUBTYPE.SENSOR: return (bConnected) ? 12 : 44;
						// DI
						case MAP_OBJECT_SUBTYPE.DI: return (bConnected) ? 14 : 45;
						// Door Sensor
						case MAP_OBJECT_SUBTYPE.DOOR:
							// An active alarm forces the lower index even while output control is
							// on.
							if (m_bUserCtrlOn && m_bAlarmEvent == false)
								return 35;
							else
								return 34;
						//Intercom
						case MAP_OBJECT_SUBTYPE.INTERCOM_XML:
							if (m_bUserCtrlOn && m_bAlarmEvent == false)
								return 37;
							else
								return 36;
						//Intercom_VerInt
						case MAP_OBJECT_SUBTYPE.INTERCOM_VERINT:
							// Each intercom status has its own pair of indices, chosen inside the
							// pair by the same control and alarm rule as the door.
							if (m_nIntercomStatus == INTERCOM_STATUS.NORMAL)
							{
								if (m_bUserCtrlOn && m_bAlarmEvent == false)
									return 50;
								else
									return 49;
							}
							else if (m_nIntercomStatus == INTERCOM_STATUS.CONNECT)
							{
								if (m_bUserCtrlOn && m_bAlarmEvent == false)
									return 52;
								else
									return 51;
							}
							else if (m_nIntercomStatus == INTERCOM_STATUS.OFF)
							{
								if (m_bUserCtrlOn && m_bAlarmEvent == false)
									return 54;
								else
									return 53;
							}
							break;
					}
					break;
				case MAP_OBJECT_TYPE.SPEAKER:
					switch (mesh.m_ObjectSubKind)
					{
						// Etc
						case MAP_OBJECT_SUBTYPE.SPEAKER:
							if (!bConnected) return 46;
							if (m_bUserCtrlOn && m_bAlarmEvent == false)
								return 17;
							else
                                return 16;
						// Equipment DOut
                        case MAP_OBJECT_SUBTYPE.EQUIP_DO:
							if (!bConnected)
                                return 47;
							
							if (m_bUserCtrlOn && m_bAlarmEvent == false)
                                return 19;
                           else
                                return 18;
						// Alarm E
                        case MAP_OBJECT_SUBTYPE.ALARM_E:
							if (!bConnected) return 48;

							if (m_bUserCtrlOn && m_bAlarmEvent == false)
                                return 21;
							else
                                return 20;
						// Controller
						case MAP_OBJECT_SUBTYPE.CONTROLLER:
							// Only output control is consulted here; the alarm flag does not
							// affect the controller's index.
							if (m_bUserCtrlOn)
                                return 32;
							else
                                return 30;
					}
					break;
				case MAP_OBJECT_TYPE.PLANE:
					switch (mesh.m_ObjectSubKind)
					{
						// Etc
						case MAP_OBJECT_SUBTYPE.PLANE:
							return 22;
						// PTT
						case MAP_OBJECT_SUBTYPE.AUDIO:
							return 24;
					}
					break;
				case MAP_OBJECT_TYPE.FLOOR_PLANE:
					return 26;
				case MAP_OBJECT_TYPE.INFO_PLANE:
					return 28;
			}
			return 0;
		}
		
		#region Render2DIcon
		/// <summary>
		/// Event가 없을 경우 정상 Object 및 Normal Icon 위치를 표현하고, Event발생시 Event Icon
		/// 위치를 점멸하도록 표현한다. (IsSetupMode == true일때도 Normal을 Event로 치환)
		/// </summary>
		/// <param name="IsSetupMode"></param>
		public void Render2DIcon(bool IsSetupMode)
		{
			// Chooses the texture and advances the blink, then, if the object is enabled and the
			// index exists in the parent's list, draws the DI line and sub icon, the main icon
			// and, for cameras, the ratio image, and the rotate indicator in setup mode. The main
			// hit rectangle m_retIcon2D is written here, so Picking2D and the 2D label follow the
			// last call.
			int TextureNum = GetTextureNumByIconKind();
            int nAlpha = 255;

            // Indices 38 to 48 never blink. For others, during an alarm the counter selects the
            // next texture index on frames 8 to 15, e.g. a connected camera at 0 alternates with
            // 1, and a custom image gets a reddish tint with green and blue cut to 100. DI objects
            // skip the increment here because Render_Line2D and Render_SubIcon2D each advance the
            // same counter.
            if (TextureNum < 38 || TextureNum > 48)
            {
                if (m_bAlarmEvent)
                {
                    if (m_nEventDelay >= EVENT_DELAY * 2)
                        m_nEventDelay = 0;
                    else if (m_nEventDelay >= EVENT_DELAY)
                    {
                        TextureNum++;
                        nAlpha = 100;
                    }
                    if(this.m_ObjectSubKind != MAP_OBJECT_SUBTYPE.DI)
                        m_nEventDelay++;

                }
                else
                    m_nEventDelay = 0;
            }
			// Map에 표현되는 Objects가 Enable인지를 확인한다.
			if (bEnable == false)
				return;
			// The index is checked against the parent's list before any drawing, so a missing list
			// or texture skips the whole object.
			if (m_Parent.m_lstTexObj == null || m_Parent.m_lstTexObj.Count <= TextureNum)
				return;
			
			// A pending custom image is loaded here, during drawing, with the current device.
			this.SetIconTexture();
            if (this.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DI)
            {
                // Drawn before the main icon; the world matrix they leave at the sub position is
                // rebuilt for the main icon right after.
                Render_Line2D();
                Render_SubIcon2D();

            }
			// The world matrix is reset and multiplied by the position only, without rotation,
			// because the sprite applies the angle itself; the view, viewport and projection
			// captured here feed GetObject2DPos and Picking3D.
			m_DxDeviceWorldMatix.Translation(0,0,0);
			
			m_DxDeviceWorldMatix.Multiply(m_matPosition.PtrOutMatrix, this.m_DxDeviceWorldMatix.PtrOutMatrix);
			device.SetDeviceWorldMatrix(m_DxDeviceWorldMatix.PtrOutMatrix);
			device.GetDeviceViewMatrix(m_DxDeviceViewMatix.PtrOutMatrix);
			device.GetViewport(m_DxDeviceViewport.PtrOutViewport);
			device.GetDeviceProjMatrix(m_DxDeviceProjectionMatix.PtrOutMatrix);
			Point p = GetObject2DPos();
			
			// Size of Icon
			System.Drawing.SizeF size = new System.Drawing.SizeF(30 * m_Parent.fIconScale * m_fIconDefScale, 30 * m_Parent.fIconScale * m_fIconDefScale);
			
			DxVector2 vCenter = new DxVector2(size.Width / 2f, size.Height / 2f);

            // The sprite rotation adds the parent map's Y angle to the object's own angle.
            float fAngle = m_fAngle2D + m_Parent.fMapAngleY;
			
			//마우스 레이에 마우스 위치가 component에 있는지를 확인
			m_retIcon2D.X = p.X - vCenter.X;
			m_retIcon2D.Y = p.Y - vCenter.Y;
			m_retIcon2D.Width = size.Width;
			m_retIcon2D.Height = size.Height;
			
			this.m_Parent.m_ObjectInfoSprite.Begin(SpriteFlags.ALPHABLEND);
            // Cameras and PTZ units also draw the shared ratio image, the same size as the icon,
            // directly above it; its pivot (w/2, 1.5h) measured from the image's corner is the
            // icon centre, so it turns with the icon around that centre.
            if (this.m_ObjectKind == MAP_OBJECT_TYPE.CAMERA || m_ObjectKind == MAP_OBJECT_TYPE.PTZ)
            {
                System.Drawing.SizeF size2 = new System.Drawing.SizeF(30 * this.m_Parent.fIconScale * m_fIconDefScale, 30 * this.m_Parent.fIconScale * m_fIconDefScale);
                DxVector2 vCenter2 = new DxVector2(size2.Width / 2f, size2.Height + size.Height / 2f);
                this.m_Parent.m_ObjectInfoSprite.Draw2DF(this.m_Parent.m_CameraRatiotexture.PtrOutTexture, new System.Drawing.Rectangle(0, 0, 128, 128), size2, new PointF(p.X - vCenter2.X, p.Y - size.Height / 2 - size2.Height), vCenter2.PtrOutVector, fAngle, Color.FromArgb(255, 255, 255, 255).ToArgb());
                vCenter2.Dispose();
            
            }
            // A custom image is drawn from its power-of-two source size with the blink tint;
            // otherwise the shared texture is drawn untinted from a 128 by 128 source.
            if (m_bIsCustomNorImage && m_texNorTexture != null)
            {
                this.m_Parent.m_ObjectInfoSprite.Draw2DF(this.m_texNorTexture.PtrOutTexture, new System.Drawing.Rectangle(0, 0, m_nCustomTexWidth, m_nCustomTexHeight), size, new PointF(p.X - vCenter.X, p.Y - vCenter.Y), vCenter.PtrOutVector, fAngle, Color.FromArgb(255, 255, nAlpha, nAlpha).ToArgb());
            }
            else
            {
                this.m_Parent.m_ObjectInfoSprite.Draw2DF(this.m_Parent.m_lstTexObj[TextureNum].PtrOutTexture, new System.Drawing.Rectangle(0, 0, 128, 128), size, new PointF(p.X - vCenter.X, p.Y - vCenter.Y), vCenter.PtrOutVector, fAngle, Color.FromArgb(255, 255, 255, 255).ToArgb());
            }


			m_Parent.m_ObjectInfoSprite.End();
            // Setup mode shows the rotate indicator for every kind except info planes and DI
            // sensors.
            if (IsSetupMode && m_ObjectKind != MAP_OBJECT_TYPE.INFO_PLANE && m_ObjectSubKind != MAP_OBJECT_SUBTYPE.DI)
			{
				RenderRotateindicator2D();
			}
			vCenter.Dispose();
            m_Parent.m_ObjectInfoSprite.Draw2DF(System.IntPtr.Zero, new System.Drawing.Rectangle(0, 0, this.m_Parent.m_Parent.TileRect.Width, this.m_Parent.m_Parent.TileRect.Height), new System.Drawing.SizeF(this.m_Parent.m_Parent.TileRect.Width, this.m_Parent.m_Parent.TileRect.Height), new PointF(0.0f, 0.0f), System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb());
		}
        /// <summary>
        /// Draws a 5 pixel wide strip from the main icon to the DI sub icon, switching to the event
        /// texture on the alternate blink frames. The strip's height is the on-screen distance
        /// between the icons and its pivot is its bottom centre, placed on the main icon, so
        /// rotating by fAngle swings the far end onto the sub icon.
        /// </summary>
        private void Render_Line2D()
        {
            bool bDisplay = false;
            if (m_bAlarmEvent)
            {
                if (m_nEventDelay >= EVENT_DELAY * 2)
                    m_nEventDelay = 0;
                else if (m_nEventDelay >= EVENT_DELAY)
                {
                    bDisplay = true;
                }
                m_nEventDelay++;
            }
            else
                m_nEventDelay = 0;


            float fDist = 0;
            float fAngle = 0;

           
            // Also fills the main and sub matrix caches for this frame.
            Point subPos = GetPosDistAngleToSubIcon2D(out fDist, out fAngle);
         
            System.Drawing.SizeF size = new System.Drawing.SizeF(5, fDist);
            DxVector2 vCenter = new DxVector2(size.Width/2f, size.Height);

            this.m_Parent.m_ObjectInfoSprite.Begin(SpriteFlags.ALPHABLEND);
            if (bDisplay)
            {

                this.m_Parent.m_ObjectInfoSprite.Draw2DF(m_Parent.m_texIRLine_event.PtrOutTexture, new Rectangle(0, 0, 128, 128),
                    size, new PointF(subPos.X - vCenter.X, subPos.Y -  size.Height), vCenter.PtrOutVector, fAngle, Color.FromArgb(255, 255, 255, 255).ToArgb());
            }
            else
            {
                this.m_Parent.m_ObjectInfoSprite.Draw2DF(m_Parent.m_texIRLine_nor.PtrOutTexture, new Rectangle(0, 0, 128, 128),
                    size, new PointF(subPos.X - vCenter.X, subPos.Y - size.Height), vCenter.PtrOutVector, fAngle, Color.FromArgb(255, 255, 255, 255).ToArgb());
            }



            m_Parent.m_ObjectInfoSprite.End();

            vCenter.Dispose();
        }

        /// <summary>
        /// Draws the DI sub icon like the main icon but from m_matPosition_sub, storing its
        /// rectangle in m_retIcon2D_sub for Picking2D_sub and its device state in the _sub caches
        /// for Picking2. It advances the blink counter again and reuses the main icon's texture and
        /// angle.
        /// </summary>
        private void Render_SubIcon2D()
        {
            int TextureNum = GetTextureNumByIconKind();
            int nAlpha = 255;

            if (m_bAlarmEvent)
            {
                if (m_nEventDelay >= EVENT_DELAY * 2)
                    m_nEventDelay = 0;
                else if (m_nEventDelay >= EVENT_DELAY)
                {
                    TextureNum++;
                    nAlpha = 100;
                }
                m_nEventDelay++;
            }
            else
                m_nEventDelay = 0;
            // Map에 표현되는 Objects가 Enable인지를 확인한다.
            if (bEnable == false)
                return;
            if (m_Parent.m_lstTexObj == null || m_Parent.m_lstTexObj.Count <= TextureNum)
                return;

            m_DxDeviceWorldMatix.Translation(0, 0, 0);

            m_DxDeviceWorldMatix.Multiply(m_matPosition_sub.PtrOutMatrix, this.m_DxDeviceWorldMatix.PtrOutMatrix);
            device.SetDeviceWorldMatrix(m_DxDeviceWorldMatix.PtrOutMatrix);
            device.GetDeviceViewMatrix(m_DxDeviceViewMatix_sub.PtrOutMatrix);
            device.GetViewport(m_DxDeviceViewport_sub.PtrOutViewport);
            device.GetDeviceProjMatrix(m_DxDeviceProjectionMatix_sub.PtrOutMatrix);
            // GetObject2DPos reads the main view, projection and viewport caches, which hold the
            // same device state just captured for the sub icon; only the world matrix differs.
            Point p = GetObject2DPos();

            // Size of Icon
            System.Drawing.SizeF size = new System.Drawing.SizeF(30 * m_Parent.fIconScale * m_fIconDefScale, 30 * m_Parent.fIconScale * m_fIconDefScale);

            DxVector2 vCenter = new DxVector2(size.Width / 2f, size.Height / 2f);

            float fAngle = m_fAngle2D + m_Parent.fMapAngleY;

            //마우스 레이에 마우스 위치가 component에 있는지를 확인
            m_retIcon2D_sub.X = p.X - vCenter.X;
            m_retIcon2D_sub.Y = p.Y - vCenter.Y;
            m_retIcon2D_sub.Width = size.Width;
            m_retIcon2D_sub.Height = size.Height;

            this.m_Parent.m_ObjectInfoSprite.Begin(SpriteFlags.ALPHABLEND);

            if (m_bIsCustomNorImage && m_texNorTexture != null)
            {
                this.m_Parent.m_ObjectInfoSprite.Draw2DF(this.m_texNorTexture.PtrOutTexture, new System.Drawing.Rectangle(0, 0, m_nCustomTexWidth, m_nCustomTexHeight), size, new PointF(p.X - vCenter.X, p.Y - vCenter.Y), vCenter.PtrOutVector, fAngle, Color.FromArgb(255, 255, nAlpha, nAlpha).ToArgb());
            }
            else
            {
                this.m_Parent.m_ObjectInfoSprite.Draw2DF(this.m_Parent.m_lstTexObj[TextureNum].PtrOutTexture, new System.Drawing.Rectangle(0, 0, 128, 128), size, new PointF(p.X - vCenter.X, p.Y - vCenter.Y), vCenter.PtrOutVector, fAngle, Color.FromArgb(255, 255, 255, 255).ToArgb());
            }
            m_Parent.m_ObjectInfoSprite.End();

            vCenter.Dispose();
            m_Parent.m_ObjectInfoSprite.Draw2DF(System.IntPtr.Zero, new System.Drawing.Rectangle(0, 0, this.m_Parent.m_Parent.TileRect.Width, this.m_Parent.m_Parent.TileRect.Height), new System.Drawing.SizeF(this.m_Parent.m_Parent.TileRect.Width, this.m_Parent.m_Parent.TileRect.Height), new PointF(0.0f, 0.0f), System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb());
        }
		#endregion
		
		/// <summary>
		/// Draws a speech balloon holding the unit's description into the parent's shared info
		/// texture, then draws that whole texture over the view at the origin. It returns early
		/// when disabled, without the texture or without a unit; a unit that is neither BaseUnit
		/// nor BaseConfig gets an empty balloon.
		/// </summary>
		public void Render_Tooltip()
		{
			if (bEnable == false || m_Parent.m_TexMapInfo == null || ObjectUnit == null)
				return;
			
			String sDescription = String.Empty;
			
			if (ObjectUnit is BaseUnit)
				sDescription = (ObjectUnit as BaseUnit).Description;
			else if (ObjectUnit is BaseConfig)
				sDescription = (ObjectUnit as BaseConfig).Description;
			
			Point IconPos = GetObject2DPos();

			DxVector2 rPos = new DxVector2(0, 0);
			int iPitch = 0;

			IntPtr iMapInfo = IntPtr.Zero;

			// The texture is locked with DISCARD and wrapped directly as a 32-bit premultiplied
			// ARGB bitmap using the returned pitch, so GDI+ draws straight into texture memory; it
			// is unlocked only when the lock succeeded, and the texture is drawn afterwards either
			// way.
			iMapInfo = m_Parent.m_TexMapInfo.LockRectangle(0, LockFlags.DISCARD, out iPitch);

			if (iPitch != 0 && iMapInfo != IntPtr.Zero)
			{
				using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(m_Parent.m_TexMapInfo.nWidth, m_Parent.m_TexMapInfo.nHeight, iPitch, System.Drawing.Imaging.PixelFormat.Format32bppPArgb, iMapInfo))
				{
					using (Graphics g = Graphics.FromImage(b))
					{
						// With fIconScale 1 the balloon's tip sits (int)(30 / 1.6) = 18 pixels
						// above the icon centre.
						int iIconSize = (int)((30 * m_Parent.fIconScale) / 1.6f);
						int iArrowHeight = 20;
						int iArrowWidth = 20;
						// The balloon is at most (nTextSize - 5) × 30 wide and shrinks to the text
						// width plus the 10 pixel margin for short text; nTextSize must exceed 5
						// because Font rejects a size of zero or less.
						int iArcSize = (m_Parent.nTextSize-5) * 30;
						int iHeight = 150;
						int iMgn = 10;
						
						Font fFont = new Font(CommUtil.GetDefaultFont(), ((float)(m_Parent.nTextSize-5)), FontStyle.Bold);

						System.Drawing.Size szTxtSize = new System.Drawing.Size(1, 1);
						szTxtSize = CommUtil.MeasureString(sDescription, fFont);

						if (iArcSize >= szTxtSize.Width)
							iArcSize = szTxtSize.Width + iMgn;
						
						// Rows are the text width divided by the balloon width, rounded up: with
						// nTextSize 12 the width cap is 210, so a 400 pixel description needs 2
						// rows and the body is two text heights plus 10 tall.
						int iRowCount = (int)Math.Ceiling(((float)szTxtSize.Width/(float)iArcSize));
						iHeight = (szTxtSize.Height*iRowCount)+iMgn;
						
						// Points in order: the tip below the balloon, the arrow's left base, the
						// body's lower-left, upper-left, upper-right and lower-right corners, and
						// the arrow's right base.
						Point[] lstPts = new Point[7];
                        lstPts[0].X = IconPos.X;
						lstPts[0].Y = IconPos.Y - iIconSize;
						//main body
						lstPts[1].X = lstPts[0].X - iArrowWidth / 2;
						lstPts[1].Y = lstPts[0].Y - iArrowHeight;
						
						lstPts[2].X = lstPts[0].X - iArcSize / 2;
						lstPts[2].Y = lstPts[1].Y;
						
						lstPts[3].X = lstPts[0].X - iArcSize / 2;
						lstPts[3].Y = lstPts[1].Y - iHeight;
						
						lstPts[4].X = lstPts[0].X + iArcSize / 2;
						lstPts[4].Y = lstPts[1].Y - iHeight;
						
						lstPts[5].X = lstPts[0].X + iArcSize / 2;
						lstPts[5].Y = lstPts[1].Y;
						
						lstPts[6].X = lstPts[0].X + (iArrowWidth / 2);
						lstPts[6].Y = lstPts[1].Y;

                        // Cleared to transparent first because a DISCARD lock does not preserve
                        // the previous contents.
                        g.Clear(Color.FromArgb(0x0, 0x0, 0x0, 0x0));
						g.FillPolygon(new SolidBrush(Color.FromArgb(200, 100, 100, 120)), lstPts);
						g.DrawPolygon(new Pen(Color.FromArgb(255, 150, 150, 150), 1), lstPts);

                        //shadow
                        g.DrawString(sDescription, fFont, new SolidBrush(Color.Black), new RectangleF(lstPts[3].X-1 + (iMgn / 2), lstPts[3].Y-1 + (iMgn / 2), iArcSize - (iMgn / 2), iHeight)); 
						g.DrawString(sDescription, fFont, new SolidBrush(Color.Black), new RectangleF(lstPts[3].X-1 + (iMgn / 2), lstPts[3].Y+1 + (iMgn / 2), iArcSize - (iMgn / 2), iHeight)); 
						g.DrawString(sDescription, fFont, new SolidBrush(Color.Black), new RectangleF(lstPts[3].X+1 + (iMgn / 2), lstPts[3].Y-1 + (iMgn / 2), iArcSize - (iMgn / 2), iHeight)); 
						g.DrawString(sDescription, fFont, new SolidBrush(Color.Black), new RectangleF(lstPts[3].X+1 + (iMgn / 2), lstPts[3].Y+1 + (iMgn / 2), iArcSize - (iMgn / 2), iHeight)); 
						
                        
                       // The white text goes last, over the four black copies shifted one pixel
                       // diagonally that form its outline.
                       g.DrawString(sDescription, fFont, new SolidBrush(Color.White), new RectangleF(lstPts[3].X + (iMgn / 2), lstPts[3].Y + (iMgn / 2), iArcSize - (iMgn / 2), iHeight));
						
						fFont.Dispose();
						fFont = null;
						
						Array.Clear(lstPts, 0, 7);
						Array.Resize(ref lstPts, 0);
					}
				}
				m_Parent.m_TexMapInfo.UnlockRectangle(0);
			}

			
			m_Parent.m_ObjectInfoSprite.Begin(SpriteFlags.ALPHABLEND);
			m_Parent.m_ObjectInfoSprite.Draw2DF(m_Parent.m_TexMapInfo.PtrOutTexture, new Rectangle(0, 0, m_Parent.m_TexMapInfo.nWidth, m_Parent.m_TexMapInfo.nHeight), new System.Drawing.SizeF(m_Parent.m_TexMapInfo.nWidth, m_Parent.m_TexMapInfo.nHeight), new PointF(0, 0), rPos.PtrOutVector, 0, Color.FromArgb(255, 255, 255, 255).ToArgb());
			m_Parent.m_ObjectInfoSprite.End();

			rPos.Dispose();

		}

        /// <summary>
        /// Draws the 3D line mesh from the main icon toward the DI sub icon at height 0.1: the mesh
        /// is scaled 0.5 across and by the distance along Z, rotated by GetAngleToSubicon, placed
        /// at the main position and combined with the parent's world matrix. The distance is
        /// divided by SizeRatio because the uniform SizeRatio scale is applied as well; a distance
        /// of 10 with SizeRatio 2 gives a Z scale of 5, which the uniform scale brings back to 10.
        /// </summary>
        private void Render_Line3D(DxMatrix ParentWorld)
        {
            DxMatrix matScale = new DxMatrix();
            DxMatrix matLineScale = new DxMatrix();
            DxMatrix matPosition = new DxMatrix();
            DxMatrix matAngle = new DxMatrix();

            matScale.Scaling(SizeRatio, SizeRatio, SizeRatio);

            float fDist = GetDistToSubicon();
            fDist /= SizeRatio;
            matLineScale.Scaling(0.5f, 1f, fDist);

            float fAngle = GetAngleToSubicon();
            matAngle.RotationY(fAngle);

            matPosition.Translation(m_fPosition_X * m_WidthRatio, 0.1f, m_fPosition_Y * m_HeightRatio);

            m_DxDeviceWorldMatix_sub.Multiply(matPosition.PtrOutMatrix, ParentWorld.PtrOutMatrix);
            m_DxDeviceWorldMatix_sub.Multiply(matAngle.PtrOutMatrix, m_DxDeviceWorldMatix_sub.PtrOutMatrix);
            m_DxDeviceWorldMatix_sub.Multiply(matLineScale.PtrOutMatrix, m_DxDeviceWorldMatix_sub.PtrOutMatrix);
            m_DxDeviceWorldMatix_sub.Multiply(matScale.PtrOutMatrix, m_DxDeviceWorldMatix_sub.PtrOutMatrix);

            device.SetDeviceWorldMatrix(m_DxDeviceWorldMatix_sub.PtrOutMatrix);
            device.SetTexture(0, m_Parent.m_texIRLine_nor.PtrOutTexture);
            m_Parent.m_msIRLine.DrawSubset(0);

            // The sub world matrix is left as an identity translation; Picking2 unprojects through
            // this matrix.
            m_DxDeviceWorldMatix_sub.Translation(0, 0, 0);

            matScale.Dispose();
            matLineScale.Dispose();
            matPosition.Dispose();
            matAngle.Dispose();
        }

        /// <summary>
        /// Projects the main and sub positions to screen pixels and returns the main point, their
        /// pixel distance and the angle from straight up toward the sub icon. Screen Y grows
        /// downward, so h is positive when the sub icon is above: 100 pixels above gives 0, and 100
        /// below gives atan(-0) + π = π. With h zero the float division gives an infinity and the
        /// angle ±π/2, or NaN when both points coincide. The device world matrix is left at the sub
        /// position.
        /// </summary>
        private Point GetPosDistAngleToSubIcon2D(out float fDist, out float fAngle)
        {
            fDist = 0;
            fAngle = 0;
            m_DxDeviceWorldMatix.Translation(0, 0, 0);

            m_DxDeviceWorldMatix.Multiply(m_matPosition.PtrOutMatrix, this.m_DxDeviceWorldMatix.PtrOutMatrix);

            device.SetDeviceWorldMatrix(m_DxDeviceWorldMatix.PtrOutMatrix);
            device.GetDeviceViewMatrix(m_DxDeviceViewMatix.PtrOutMatrix);
            device.GetViewport(m_DxDeviceViewport.PtrOutViewport);
            device.GetDeviceProjMatrix(m_DxDeviceProjectionMatix.PtrOutMatrix);
            Point p = GetObject2DPos();


            m_DxDeviceWorldMatix.Translation(0, 0, 0);

            m_DxDeviceWorldMatix.Multiply(m_matPosition_sub.PtrOutMatrix, this.m_DxDeviceWorldMatix.PtrOutMatrix);

            device.SetDeviceWorldMatrix(m_DxDeviceWorldMatix.PtrOutMatrix);
            device.GetDeviceViewMatrix(m_DxDeviceViewMatix_sub.PtrOutMatrix);
            device.GetViewport(m_DxDeviceViewport_sub.PtrOutViewport);
            device.GetDeviceProjMatrix(m_DxDeviceProjectionMatix_sub.PtrOutMatrix);
            Point p2 = GetObject2DPos();

            fDist = (float)Math.Sqrt(Math.Pow(p2.X - p.X, 2) + Math.Pow(p2.Y - p.Y, 2));

            float w = p2.X - p.X;
            float h = p.Y - p2.Y;

            fAngle = (float)Math.Atan(w / h);

            if (h < 0)
                fAngle += (float)Math.PI;
            
            return p;
        }

        /// <summary>
        /// Distance in the XZ plane between the translations stored in the main and sub position
        /// matrices, where M41 is X and M43 is Z, so it carries whatever scaling those translations
        /// were built with.
        /// </summary>
        private float GetDistToSubicon()
        {
            float fOrgX = m_matPosition.M41;
            float fTarX = m_matPosition_sub.M41;
            float fOrgY = m_matPosition.M43;
            float fTarY = m_matPosition_sub.M43;

            return (float)Math.Sqrt(Math.Pow(fTarX - fOrgX, 2) + Math.Pow(fTarY - fOrgY, 2));
        }
        /// <summary>
        /// Y rotation pointing the line from the main toward the sub position, with π added when h
        /// is 0 or more: a sub position further along +Z gives atan(-0) = 0, one further along -Z
        /// gives π, and one directly along +X gives atan(-∞) + π = π/2.
        /// </summary>
        private float GetAngleToSubicon()
        {
            float fOrgX = m_matPosition.M41;
            float fTarX = m_matPosition_sub.M41;
            float fOrgY = m_matPosition.M43;
            float fTarY = m_matPosition_sub.M43;

            float w = fOrgX - fTarX;
            float h = fOrgY - fTarY;

            float ret = (float)Math.Atan(w / h);

            if (h >= 0)
                ret += (float)Math.PI;

            return ret;
        }
		#region 2D Meios
		/// <summary>
		/// Releases the ratio buffers, the cached and transform matrices, the viewports, the
		/// indicator vectors and the custom texture; the mesh assigned through SetMesh and the
		/// parent's textures are left to their owners.
		/// </summary>
		public void Dispose()
		{
            CameraRatiovertexBuffer.Dispose();
			CameraRatioIndex_buffer.Dispose();
			this.m_DxDeviceViewMatix.Dispose();
			this.m_DxDeviceViewport.Dispose();
			this.m_DxDeviceProjectionMatix.Dispose();
			this.m_DxDeviceWorldMatix.Dispose ();

			this.m_matScale.Dispose();
			this.m_matAngle.Dispose();
			this.m_matPosition.Dispose();

			Vec_Indicator.Dispose();

			
			this.m_DxDeviceViewMatix_sub.Dispose();
			this.m_DxDeviceViewport_sub.Dispose();
			this.m_DxDeviceProjectionMatix_sub.Dispose();
			this.m_DxDeviceWorldMatix_sub.Dispose ();

			this.m_matScale_sub.Dispose();
			this.m_matAngle_sub.Dispose();
			this.m_matPosition_sub.Dispose();

			Vec_Indicator_sub.Dispose();
			
			if (m_texNorTexture != null)
			{
				m_texNorTexture.Dispose();
				m_texNorTexture = null;
			}
		}
		/// <summary>
		/// Adopts a new device and recreates what depends on it: the ratio buffers, the main matrix
		/// and viewport caches, and the custom texture when one was set and its file still exists.
		/// Transforms, sub caches and settings are kept, so the object keeps its place and angle,
		/// and the new caches are filled again by the next render.
		/// </summary>
		public void RestoreMapObjects(ref DxDevice ReDevice)
		{
			device = ReDevice;
			this.CameraRatiovertexBuffer.Dispose();
			
			this.CameraRatioIndex_buffer.Dispose();
			this.m_DxDeviceViewMatix.Dispose();
			this.m_DxDeviceViewport.Dispose();
			this.m_DxDeviceProjectionMatix.Dispose();
			this.m_DxDeviceWorldMatix.Dispose ();
		
			if (m_texNorTexture != null)
			{
				m_texNorTexture.Dispose();
				m_texNorTexture = null;
			}

            if (m_bIsCustomNorImage && File.Exists(m_strNorImgPath))
            {
                m_texNorTexture = new DxTexture(device.PtrOutDevice, m_strNorImgPath);
            }

			this.m_DxDeviceViewMatix = new DxMatrix();
			this.m_DxDeviceViewport = new DxViewport();
			this.m_DxDeviceProjectionMatix = new DxMatrix();
			this.m_DxDeviceWorldMatix = new DxMatrix();
			
			this.OnCreateBuffer();
		}
		/// <summary>
		/// Dispatches on m_nIconType; ICON_TYPE.NONE never picks.
		/// </summary>
		public bool Picking(int mouseX, int mouseY)
		{
			if (m_nIconType == ICON_TYPE.TYPE_2D)
				return this.Picking2D(mouseX, mouseY);
			else if (m_nIconType == ICON_TYPE.TYPE_3D)
				return this.Picking3D(mouseX, mouseY);
			
			return false;
		}

        /// <summary>
        /// Tests the mouse point, edges included, against the icon rectangle stored by the last
        /// Render2DIcon. A main hit sets m_nPickedSubUID to 1; on a miss, DI sensors fall through
        /// to the sub icon test and other objects clear it to 0. That value decides which position
        /// Position_X and Position_Y edit.
        /// </summary>
        public bool Picking2D(int mouseX, int mouseY)
        {
            if (bEnable == false)
                return false;

            bool bRet = false;
            if (mouseX >= m_retIcon2D.X && mouseX <= m_retIcon2D.X + m_retIcon2D.Width
                && mouseY >= m_retIcon2D.Y && mouseY <= m_retIcon2D.Y + m_retIcon2D.Height)
            {
                this.m_nPickedSubUID = 1;

                bRet = true;

            }
            else if(m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DI)
                bRet = Picking2D_sub(mouseX, mouseY);
            else
                this.m_nPickedSubUID = 0;

            return bRet;
        }
        /// <summary>
        /// Tests the sub icon's rectangle using the main icon's width and height, which match the
        /// sub icon's because both come from the same scales; a hit sets 2. A miss clears the
        /// picked state only when the object is not selected, so a selected DI sensor keeps its
        /// picked icon while the mouse moves off it.
        /// </summary>
        public bool Picking2D_sub(int mouseX, int mouseY)
        {
            if (bEnable == false)
                return false;

            if (mouseX >= this.m_retIcon2D_sub.X && mouseX <= this.m_retIcon2D_sub.X + m_retIcon2D.Width
                && mouseY >= this.m_retIcon2D_sub.Y && mouseY <= this.m_retIcon2D_sub.Y + m_retIcon2D.Height)
            {
                this.m_nPickedSubUID = 2;

                return true;
            }
            else if(!this.bSelected)
            {
                this.m_nPickedSubUID = 0;
            }

            return false;
        }

        /// <summary>
        /// Clamps the mouse point to the cached viewport, unprojects it at depths 1 and 0 through
        /// the matrices cached by the last main render, and intersects the mesh with those points.
        /// A hit sets m_nPickedSubUID to 1, DI sensors fall back to Picking2, and other misses
        /// clear it; any exception is logged and counts as a miss.
        /// </summary>
        public bool Picking3D(int mouseX, int mouseY)
        {
            if (bEnable == false)
                return false;
            try
            {
                if (mouseX < 0)
                    mouseX = 0;
                if (mouseY < 0)
                    mouseY = 0;
                if (mouseX > this.m_DxDeviceViewport.Width)
                    mouseX = this.m_DxDeviceViewport.Width;
                if (mouseY > this.m_DxDeviceViewport.Height)
                    mouseY = this.m_DxDeviceViewport.Height;

                DxVector3 vPos = new DxVector3(mouseX, mouseY, 1);
                DxVector3 vPos2 = new DxVector3(mouseX, mouseY, 0);

                vPos.Unproject(this.m_DxDeviceViewport.PtrOutViewport,
                    this.m_DxDeviceProjectionMatix.PtrOutMatrix,
                    this.m_DxDeviceViewMatix.PtrOutMatrix,
                    this.m_DxDeviceWorldMatix.PtrOutMatrix);

                vPos2.Unproject(this.m_DxDeviceViewport.PtrOutViewport,
                     this.m_DxDeviceProjectionMatix.PtrOutMatrix,
                     this.m_DxDeviceViewMatix.PtrOutMatrix,
                     this.m_DxDeviceWorldMatix.PtrOutMatrix);
				
					// Without a mesh nothing can be hit; the two vectors are released before
					// returning.
					if (this.mesh == null)
                    {
                        vPos.Dispose();
                        vPos2.Dispose();
						return false;
                    }

                bool bRet = this.mesh.mesh.Intersect(vPos2.PtrOutVector, vPos.PtrOutVector, ref this.closestIntersection);
                if (bRet)
                    this.m_nPickedSubUID = 1;
                else if (m_ObjectSubKind == MAP_OBJECT_SUBTYPE.DI)
                    bRet = Picking2(mouseX, mouseY);
                else
                    this.m_nPickedSubUID = 0;



                vPos.Dispose();
                vPos2.Dispose();

                return bRet;
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LogManager.enumLOG_LEVEL.ERROR, this, "[EXCEPTION] LannoRia.Picking() : " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Sub icon counterpart of Picking3D using the _sub caches; a hit sets 2, and a miss clears
        /// the picked state only when the object is not selected.
        /// </summary>
        public bool Picking2(int mouseX, int mouseY)
        {
            if (bEnable == false)
                return false;
            try
            {
                if (mouseX < 0)
                    mouseX = 0;
                if (mouseY < 0)
                    mouseY = 0;
                if (mouseX > this.m_DxDeviceViewport_sub.Width)
                    mouseX = this.m_DxDeviceViewport_sub.Width;
                if (mouseY > this.m_DxDeviceViewport_sub.Height)
                    mouseY = this.m_DxDeviceViewport_sub.Height;

                DxVector3 vPos = new DxVector3(mouseX, mouseY, 1);
                DxVector3 vPos2 = new DxVector3(mouseX, mouseY, 0);

                vPos.Unproject(this.m_DxDeviceViewport_sub.PtrOutViewport,
                    this.m_DxDeviceProjectionMatix_sub.PtrOutMatrix,
                    this.m_DxDeviceViewMatix_sub.PtrOutMatrix,
                    this.m_DxDeviceWorldMatix_sub.PtrOutMatrix);

                vPos2.Unproject(this.m_DxDeviceViewport_sub.PtrOutViewport,
                     this.m_DxDeviceProjectionMatix_sub.PtrOutMatrix,
                     this.m_DxDeviceViewMatix_sub.PtrOutMatrix,
                     this.m_DxDeviceWorldMatix_sub.PtrOutMatrix);

                if (this.mesh == null)
                {
                    vPos.Dispose();
                    vPos2.Dispose();
                    return false;
                }

                bool bRet = this.mesh.mesh.Intersect(vPos2.PtrOutVector, vPos.PtrOutVector, ref this.closestIntersection);
                if (bRet)
                    this.m_nPickedSubUID = 2;
                else if (!this.bSelected)
                {
                    this.m_nPickedSubUID = 0;
                }

                vPos.Dispose();
                vPos2.Dispose();

                return bRet;
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LogManager.enumLOG_LEVEL.ERROR, this, "[EXCEPTION] LannoRia.Picking() : " + ex.Message);
                return false;
            }
        }

		/// <summary>
		/// Screen rectangles of the main and sub icons, written during 2D rendering and read by the
		/// 2D picking and label code.
		/// </summary>
		private RectangleF m_retIcon2D = new RectangleF(0, 0, 0, 0);
        private RectangleF m_retIcon2D_sub = new RectangleF(0, 0, 0, 0);

		/// <summary>
		/// Projects the translation of the cached world matrix through the cached view and
		/// projection into normalized device coordinates, then to viewport pixels with x = (ndcX +
		/// 1)·W/2 + X and y = (1 - ndcY)·H/2 + Y, since screen Y runs downward. For an 800 by 600
		/// viewport at 0, 0, ndc (0, 0) maps to (400, 300) and (1, 1) to (800, 0). The caches must
		/// be filled first, as the render methods do.
		/// </summary>
		public Point GetObject2DPos()
		{
			DxVector3 curPos = new DxVector3(m_DxDeviceWorldMatix.M41, m_DxDeviceWorldMatix.M42, m_DxDeviceWorldMatix.M43);
			DxMatrix vMatrix = new DxMatrix();
			vMatrix.Multiply(this.m_DxDeviceViewMatix.PtrOutMatrix, this.m_DxDeviceProjectionMatix.PtrOutMatrix);
			DxVector3 nowNew = new DxVector3();
			nowNew.TransformCoordinate(curPos.PtrOutVector, vMatrix.PtrOutMatrix);
			nowNew.X += 1;
			nowNew.Y += 1;
			nowNew.X = (this.m_DxDeviceViewport.Width * nowNew.X) / 2 + this.m_DxDeviceViewport.X;
			nowNew.Y = (this.m_DxDeviceViewport.Height * (2 - nowNew.Y)) / 2 + this.m_DxDeviceViewport.Y;
			NowObject2DPos.X = (int)(nowNew.X);
			NowObject2DPos.Y = (int)(nowNew.Y);
			vMatrix.Dispose();
			curPos.Dispose();
			nowNew.Dispose();
			
			return NowObject2DPos;
		}
		/// <summary>
		/// Float copy of GetObject2DPos, so it too depends on the caches from the last render.
		/// </summary>
		public PointF GetPos2DCenter()
		{
			Point p = GetObject2DPos();
			return new PointF(p.X, p.Y);
		}
		#endregion
		
		/// <summary>
		/// Builds the label from the parent's OSD flags and draws it beside the icon rectangle from
		/// the last Render2DIcon. Objects without a unit, or disabled ones, get a label only when
		/// they are info planes, namely the last byte of uid as a decimal number; anything else
		/// returns without drawing. The colour follows the first true state among disconnected,
		/// multi-selected, multi-picked, selected and picked, otherwise white.
		/// </summary>
		public void RenderObjectInfoSpaceTextFor2DIcon()
		{
			if (ObjectUnit != null && bEnable)
			{
				ObjectName = "";
				if ((m_Parent.m_Parent.m_rParams.nDisplayOSD & DISPLAY_OSD_TYPE.CAM_NAME) == DISPLAY_OSD_TYPE.CAM_NAME)
				{
					if (m_Parent.m_Parent.m_rParams.bViewCamName2)
					{
                        if (ObjectUnit is Camera)
                            ObjectName = (ObjectUnit as Camera).Name2;
                        else if (ObjectUnit is BaseUnit)
                            ObjectName = (ObjectUnit as BaseUnit).Name;
                        else if (ObjectUnit is BaseConfig)
                            ObjectName = (ObjectUnit as BaseConfig).Name;
					}
					else
					{
						if (ObjectUnit is BaseUnit)
							ObjectName = (ObjectUnit as BaseUnit).Name;
						else if (ObjectUnit is BaseConfig)
							ObjectName = (ObjectUnit as BaseConfig).Name;
					}
				}

                // When the address flag is set it overrides the name chosen above: a BaseUnit
                // shows its Name followed by its PeerAddress in brackets, even if Name2 had been
                // chosen, a BaseConfig shows its Name, and PLANE kinds keep the earlier name.
                if ((m_Parent.m_Parent.m_rParams.nDisplayOSD & DISPLAY_OSD_TYPE.IP_ADDRESS) == DISPLAY_OSD_TYPE.IP_ADDRESS)
                {
                    if(m_ObjectKind != MAP_OBJECT_TYPE.PLANE)
                        if (ObjectUnit is BaseUnit)
                        {
                            ObjectName = (ObjectUnit as BaseUnit).Name;
                            ObjectName += " (" + (ObjectUnit as BaseUnit).PeerAddress + ")";
                        }
                    
                        else if (ObjectUnit is BaseConfig)
                            ObjectName = (ObjectUnit as BaseConfig).Name;

                    
                }
			}
			else if (m_ObjectKind == MAP_OBJECT_TYPE.INFO_PLANE)
			{
				ObjectName = uid.ToByteArray()[15] + "";
			}
			else
			{
				return;
			}
			
			// Offsets are remeasured only when name length, text size or location changes. X is
			// half the text width times (0.8 - size/100), so width 100 at size 10 gives 50 × 0.7 =
			// 35, and Y is 10 + size/2 = 15.
			if (m_nObjectNameLength != ObjectName.Length || m_nFontSize != m_Parent.nTextSize || m_nTextLocate != m_Parent.nTextLocation)
			{
				m_nObjectNameLength = ObjectName.Length;
				m_nFontSize = m_Parent.nTextSize;
				m_nTextLocate = m_Parent.nTextLocation;
				
				System.Drawing.Size txtSize = new System.Drawing.Size(100, 16);
				Font font = new Font(CommUtil.GetDefaultFont(), m_Parent.nTextSize, FontStyle.Bold);
				
				txtSize = CommUtil.MeasureString(ObjectName, font);
				font.Dispose();
				font = null;
				m_nTextOffsetX = (int)(txtSize.Width / 2f * (0.8f - m_nFontSize / 100f));
				m_nTextOffsetY = 10 + m_Parent.nTextSize / 2;
			}
			
			int txtOffSetX = 0;
			int txtOffSetY = 0;
			
			// The anchor is the centre of the icon rectangle stored by the last Render2DIcon.
			Point iPoint = new Point((int)m_retIcon2D.X + (int)(this.m_retIcon2D.Width / 2),
			                         (int)m_retIcon2D.Y + (int)(this.m_retIcon2D.Height / 2));
			
			// The text's top-left is the anchor minus the chosen offsets. With fIconScale 1 and an
			// X offset of 35, LEFT gives 35 + 35 + 15 = 85 to the left of the centre, while TOP
			// gives 35 - 35 - 15 - 15 = -30, placing it 30 to the right.
			switch (m_Parent.nTextLocation)
			{
				case MapLayout.TEXT_LOCATION.DOWN:
					txtOffSetX = m_nTextOffsetX; 
					txtOffSetY = m_nTextOffsetY + (int)(15 * m_Parent.fIconScale);
					break;
				case MapLayout.TEXT_LOCATION.UP:
					txtOffSetX = m_nTextOffsetX;
					txtOffSetY = -m_nTextOffsetY + m_Parent.nTextSize - (int)(15 * m_Parent.fIconScale);

					break;
				case MapLayout.TEXT_LOCATION.RIGHT:
					txtOffSetX = m_nTextOffsetX;
					txtOffSetY = m_Parent.nTextSize / 2;
					break;
				case MapLayout.TEXT_LOCATION.LEFT:
					txtOffSetX = m_nTextOffsetX + m_nTextOffsetX + (int)(15 * m_Parent.fIconScale);
					txtOffSetY = m_Parent.nTextSize / 2;
					break;
                case MapLayout.TEXT_LOCATION.TOP:
					txtOffSetX = m_nTextOffsetX - m_nTextOffsetX - (int)(15 * m_Parent.fIconScale) - 15;
					txtOffSetY = m_Parent.nTextSize / 2;
					break;
				case MapLayout.TEXT_LOCATION.NONE:
					return;
			}
			
			// Drawing is serialized on the parent's font list; four black copies shifted one pixel
			// up, down, left and right form the outline before the coloured text is drawn.
			lock (m_Parent.m_lstD3dFont)
			{
                

				m_Parent.m_ObjectInfoSprite.Begin(SpriteFlags.ALPHABLEND);
				//shadow-black
				m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY+1, Color.FromArgb(0, 0, 0).ToArgb());
				m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY-1, Color.FromArgb(0, 0, 0).ToArgb());
                m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX-1, iPoint.Y - txtOffSetY, Color.FromArgb(0, 0, 0).ToArgb());
				m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX+1, iPoint.Y - txtOffSetY, Color.FromArgb(0, 0, 0).ToArgb());

                
                	if (!bConnected)
                    m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(160, 160, 160).ToArgb());
				else if (bMulti_Selected)
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(50, 255, 150).ToArgb());
				else if (bMulti_Picked)
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(50, 200, 150).ToArgb());
				else if (bSelected)
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(50, 150, 255).ToArgb());
				else if (bPickinged)
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(100, 150, 200).ToArgb());
				else
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(255, 255, 255).ToArgb());

                m_Parent.m_ObjectInfoSprite.Draw2DF(System.IntPtr.Zero, new System.Drawing.Rectangle(0, 0, this.m_Parent.m_Parent.TileRect.Width, this.m_Parent.m_Parent.TileRect.Height), new System.Drawing.SizeF(this.m_Parent.m_Parent.TileRect.Width, this.m_Parent.m_Parent.TileRect.Height), new PointF(0.0f, 0.0f), System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb());
				m_Parent.m_ObjectInfoSprite.End();
			}
		}
		
		/// <summary>
		/// Same label logic for 3D icons, anchored at the projected world position instead of the
		/// 2D rectangle and without a bEnable check. Floor planes without a unit keep whatever
		/// ObjectName already holds, initially "No Name", and the colour precedence is selected,
		/// picked, then disconnected.
		/// </summary>
		public void RenderObjectInfoSpaceTextFor3DIcon()
		{
			if (ObjectUnit != null)
			{
                
				ObjectName = "";
				if ((m_Parent.m_Parent.m_rParams.nDisplayOSD & DISPLAY_OSD_TYPE.CAM_NAME) == DISPLAY_OSD_TYPE.CAM_NAME)
				{
					if (m_Parent.m_Parent.m_rParams.bViewCamName2)
					{
						if (ObjectUnit is Camera)
							ObjectName = (ObjectUnit as Camera).Name2;
						else if (ObjectUnit is BaseUnit)
							ObjectName = (ObjectUnit as BaseUnit).Name;
						else if (ObjectUnit is BaseConfig)
							ObjectName = (ObjectUnit as BaseConfig).Name;
					}
					else
					{
						if (ObjectUnit is BaseUnit)
							ObjectName = (ObjectUnit as BaseUnit).Name;
						else if (ObjectUnit is BaseConfig)
							ObjectName = (ObjectUnit as BaseConfig).Name;
					}
				}

                if ((m_Parent.m_Parent.m_rParams.nDisplayOSD & DISPLAY_OSD_TYPE.IP_ADDRESS) == DISPLAY_OSD_TYPE.IP_ADDRESS)
                {
                    // Here the address is appended to the name already chosen, so with both flags
                    // a BaseUnit shows its name and address, and with only the address flag just
                    // the bracketed address.
                    if (m_ObjectKind != MAP_OBJECT_TYPE.PLANE && ObjectUnit is BaseUnit)
                        ObjectName = ObjectName + " (" + (ObjectUnit as BaseUnit).PeerAddress + ")";
                }

			}
			else if (m_ObjectKind != MAP_OBJECT_TYPE.FLOOR_PLANE)
			{
				if (m_ObjectKind == MAP_OBJECT_TYPE.INFO_PLANE)
				{
					ObjectName = uid.ToByteArray()[15] + "";
				}
				else
					return;
			}
			
			if (m_nObjectNameLength != ObjectName.Length || m_nFontSize != m_Parent.nTextSize  || m_nTextLocate != m_Parent.nTextLocation)
			{
				m_nObjectNameLength = ObjectName.Length;
				m_nFontSize = m_Parent.nTextSize;
				m_nTextLocate = m_Parent.nTextLocation;
				
				System.Drawing.Size txtSize = new System.Drawing.Size(100, 16);
				Font font = new Font(CommUtil.GetDefaultFont(), m_Parent.nTextSize, FontStyle.Bold);
				
				txtSize = CommUtil.MeasureString(ObjectName, font);
				font.Dispose();
				font = null;
				m_nTextOffsetX = (int)(txtSize.Width / 2f * (0.8f - m_nFontSize / 100f));
				// The Y offset also includes 15 × fIconScale, half the 30 pixel icon base, since
				// the anchor is the icon centre: size 10 and scale 1 give 10 + 15 + 5 = 30.
				m_nTextOffsetY = (int)(10 + (15*m_Parent.fIconScale)) + m_Parent.nTextSize / 2;
			}
			
			int txtOffSetX = 0;
			int txtOffSetY = 0;
			
			Point iPoint = GetObject2DPos();

			switch (m_Parent.nTextLocation)
			{
				case MapLayout.TEXT_LOCATION.DOWN:
					txtOffSetX = m_nTextOffsetX;
					txtOffSetY = m_nTextOffsetY;
					break;
				case MapLayout.TEXT_LOCATION.UP:
					txtOffSetX = m_nTextOffsetX;
					txtOffSetY = -m_nTextOffsetY + m_Parent.nTextSize;
					break;
				case MapLayout.TEXT_LOCATION.RIGHT:
					txtOffSetX = m_nTextOffsetX;
					txtOffSetY = m_Parent.nTextSize / 2;
					break;
				case MapLayout.TEXT_LOCATION.LEFT:
					txtOffSetX = m_nTextOffsetX + m_nTextOffsetX + (int)(15 * m_Parent.fIconScale);
					txtOffSetY = m_Parent.nTextSize / 2;
					break;
                case MapLayout.TEXT_LOCATION.TOP:
					txtOffSetX = m_nTextOffsetX - m_nTextOffsetX - (int)(15 * m_Parent.fIconScale) - 15;
					txtOffSetY = m_Parent.nTextSize / 2;
					break;
				case MapLayout.TEXT_LOCATION.NONE:
					return;
			}
			
			lock (m_Parent.m_lstD3dFont)
			{
				m_Parent.m_ObjectInfoSprite.Begin(SpriteFlags.ALPHABLEND);
				//shadow-black
				m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY+1, Color.FromArgb(0, 0, 0).ToArgb());
				m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY-1, Color.FromArgb(0, 0, 0).ToArgb());
                m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX-1, iPoint.Y - txtOffSetY, Color.FromArgb(0, 0, 0).ToArgb());
				m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX+1, iPoint.Y - txtOffSetY, Color.FromArgb(0, 0, 0).ToArgb());

				if (bSelected)
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(50, 150, 255).ToArgb());
				else if (bPickinged)
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(100, 150, 200).ToArgb());
				else if (bConnected == false)
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(160, 160, 160).ToArgb());
				else
					m_Parent.m_lstD3dFont[m_Parent.nFontNum].DrawString(m_Parent.m_ObjectInfoSprite.PtrOutSprite, ObjectName, iPoint.X - txtOffSetX, iPoint.Y - txtOffSetY, Color.FromArgb(255, 255, 255).ToArgb());

                m_Parent.m_ObjectInfoSprite.Draw2DF(System.IntPtr.Zero, new System.Drawing.Rectangle(0, 0, this.m_Parent.m_Parent.TileRect.Width, this.m_Parent.m_Parent.TileRect.Height), new System.Drawing.SizeF(this.m_Parent.m_Parent.TileRect.Width, this.m_Parent.m_Parent.TileRect.Height), new PointF(0.0f, 0.0f), System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb());
				m_Parent.m_ObjectInfoSprite.End();
			}
		}
		/// <summary>
		/// Works only while the object is selected: a dragged indicator is drawn red at the spot
		/// set by SetIndicatorPos; otherwise it becomes a 10 by 10 square centred on the icon
		/// rectangle, red while hovered and wheat otherwise. Deselection hides it and re-enables
		/// rendering for the next selection.
		/// </summary>
		private void RenderRotateindicator2D()
		{
			if (bSelected)
			{
				if (this.IndicatorRender)
				{
					if (IndicatorSelected)
					{
						m_Parent.m_RotIndicatorSprite.Begin(SpriteFlags.BILLBOARD | SpriteFlags.ALPHABLEND);
						m_Parent.m_RotIndicatorSprite.Draw2DF(m_Parent.m_RotIndicatorTex.PtrOutTexture, new Rectangle(0, 0, 16, 16), new System.Drawing.SizeF(10,10), new PointF(Vec_Indicator.X, Vec_Indicator.Y), Color.Red.ToArgb());
						m_Parent.m_RotIndicatorSprite.End();
					}
					else
					{
						this.IndicatorVisible = true;
						Vec_Indicator.X = m_retIcon2D.X-5+ m_retIcon2D.Width/2;
						Vec_Indicator.Y = m_retIcon2D.Y-5+ m_retIcon2D.Height/2;
						
						m_Parent.m_RotIndicatorSprite.Begin(SpriteFlags.BILLBOARD | SpriteFlags.ALPHABLEND);
						if (IndicatorPicked)
						{
                            m_Parent.m_RotIndicatorSprite.Draw2DF(m_Parent.m_RotIndicatorTex.PtrOutTexture, new Rectangle(0, 0, 16, 16), new System.Drawing.SizeF(10, 10), new PointF(Vec_Indicator.X, Vec_Indicator.Y), Color.Red.ToArgb());
						}
						else
						{
							
							m_Parent.m_RotIndicatorSprite.Draw2DF(m_Parent.m_RotIndicatorTex.PtrOutTexture, new Rectangle(0, 0, 16, 16), new System.Drawing.SizeF(10, 10), new PointF(Vec_Indicator.X, Vec_Indicator.Y), Color.Wheat.ToArgb());
						}
						m_Parent.m_RotIndicatorSprite.End();
					}
				}
			
			}
			else
			{
				this.IndicatorVisible = false;
                this.IndicatorRender = true;
			}
		}
		/// <summary>
		/// 3D counterpart that, when not dragged, projects the cached world translation with the
		/// device's current view, projection and viewport, using the same formula as
		/// GetObject2DPos, and draws the indicator's corner at that point.
		/// </summary>
		private void RenderRotateindicator3D()
		{
			if (bSelected)
			{
				if (this.IndicatorRender)
				{
					if (IndicatorSelected)
					{
						m_Parent.m_RotIndicatorSprite.Begin(SpriteFlags.BILLBOARD | SpriteFlags.ALPHABLEND);
						m_Parent.m_RotIndicatorSprite.Draw2DF(m_Parent.m_RotIndicatorTex.PtrOutTexture, new Rectangle(0, 0, 16, 16), new System.Drawing.SizeF(10, 10), new PointF(Vec_Indicator.X, Vec_Indicator.Y), Color.Red.ToArgb());
						m_Parent.m_RotIndicatorSprite.End();
					}
					else
					{
						this.IndicatorVisible = true;
						DxVector3 curPos = new DxVector3(m_DxDeviceWorldMatix.M41, m_DxDeviceWorldMatix.M42, m_DxDeviceWorldMatix.M43);
						
						DxMatrix vMatrix = new DxMatrix();
						device.GetDeviceViewMatrix(vMatrix.PtrOutMatrix);
						
						DxMatrix pMatrix = new DxMatrix();
						device.GetDeviceProjMatrix(pMatrix.PtrOutMatrix);
						
						DxMatrix vPMatrix = new DxMatrix();
						vPMatrix.Multiply(vMatrix.PtrOutMatrix, pMatrix.PtrOutMatrix);
						
						Vec_Indicator.TransformCoordinate(curPos.PtrOutVector, vPMatrix.PtrOutMatrix);
						Vec_Indicator.X += 1;
						Vec_Indicator.Y += 1;
						DxViewport m_Viewport = new DxViewport();
						device.GetViewport(m_Viewport.PtrOutViewport);
						
						Vec_Indicator.X = (m_Viewport.Width * Vec_Indicator.X) / 2 + m_Viewport.X;
						Vec_Indicator.Y = (m_Viewport.Height * (2 - Vec_Indicator.Y)) / 2 + m_Viewport.Y;
						
						m_Parent.m_RotIndicatorSprite.Begin(SpriteFlags.BILLBOARD | SpriteFlags.ALPHABLEND);
						if (IndicatorPicked)
						{
                            m_Parent.m_RotIndicatorSprite.Draw2DF(m_Parent.m_RotIndicatorTex.PtrOutTexture, new Rectangle(0, 0, 16, 16), new System.Drawing.SizeF(10, 10), new PointF(Vec_Indicator.X, Vec_Indicator.Y), Color.Red.ToArgb());
						}
						else
						{
                            m_Parent.m_RotIndicatorSprite.Draw2DF(m_Parent.m_RotIndicatorTex.PtrOutTexture, new Rectangle(0, 0, 16, 16), new System.Drawing.SizeF(10, 10), new PointF(Vec_Indicator.X, Vec_Indicator.Y), Color.Wheat.ToArgb());
						}
						m_Parent.m_RotIndicatorSprite.End();
						
						vMatrix.Dispose();
						pMatrix.Dispose();
						vPMatrix.Dispose();
						m_Viewport.Dispose();
						curPos.Dispose();
					}
				}
			
			}
			else
			{
				this.IndicatorVisible = false;
                this.IndicatorRender = true;
			}
		}
		/// <summary>
		/// Hit-tests the 10 by 10 indicator square with its edges excluded and records the result
		/// in IndicatorPicked, which turns the indicator red on the next render.
		/// </summary>
		public bool IndicatorPicking(int X, int Y)
		{
			if (X > this.Vec_Indicator.X && X < this.Vec_Indicator.X + 10
			    && Y > this.Vec_Indicator.Y && Y < this.Vec_Indicator.Y + 10)
			{
				this.IndicatorPicked = true;
				return true;
			}
			else
			{
				this.IndicatorPicked = false;
				return false;
			}
		}
		#endregion
	}
}
