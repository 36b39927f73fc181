/*
 * Base class for one display tile drawn with shared Direct3D objects, holding its rectangle, setup
 * flags and a TileStatus object that most properties read and write. The constructor records the
 * tile ID and pixel format, then hands the device objects to the virtual InitDirect3D. Rendering,
 * event handling, region lookup, buffering, status notification and disposal are virtual hooks
 * that do nothing or return defaults here. Zoom, visibility, selection and event flags live in
 * m_Status, so every property over m_Status changes the same object that Status returns.
 */
using System;
using System.Drawing;
using CommonLib;
using CommonLib.Control;
using LogLib;

namespace XTile
{
	public class BaseTile : IDisposable
	{
		/// <summary>
		/// Stays null until SetXParams is called.
		/// </summary>
		protected    XParams						m_Params;

		protected    bool                           m_bSetupMode;

		protected	DxLibDirect3D.DxDevice			m_rDxDevice;
		protected	DxLibDirect3D.DxSprite			m_rDxSprite;
		protected	DxLibDirect3D.DxLine			m_rDxLine;
		protected	DxLibDirect3D.DxFont			m_rDxFont;
		protected	DxLibDirect3D.Format			m_PixFormat;

		protected    bool                           m_bDisplayIPS;
		protected    bool                           m_bHide;
		protected    bool                           m_bEventLinkMap;
		protected    bool                           m_bEventMoveMapIcon;
		protected    bool                           m_bDisplayIvRule;
		protected    bool                           m_bEnableFisheye;
		protected    int                            m_nRenderIPS;

		/// <summary>
		/// Both start empty, so the tile has zero size until SetTileRect runs.
		/// </summary>
		protected Size				m_DxDeviceSize = new Size(0,0);
		protected Rectangle			m_TileRect  = new Rectangle(0,0,0,0);
		protected TileStatus	m_Status	= new TileStatus();

		/// <summary>
		/// Static, so one counter is shared by every tile in the process.
		/// </summary>
		public static long		m_nTotalRcvFPS = 0;

		protected    uint                           m_nCpuUsage;
		
		////////////User edit///////////////////
		public		int			m_nDecFPS;
		public		int			m_nReceivedFPS;
		public		int			m_nLossFPS;
		public		int			m_nBandwidth;
		public		int			m_nLastReplaySequence;
		public		uint		m_nLastTimeStamp;
		public		uint		m_nLastDecodedTimeStamp;
		public		int			m_nAvgReceivedFPS;
		public		int			m_nDeletedFPS;
		public		int			m_nAvgRcvGap;
		public		int			m_nMaxRcvGap;
		public		int			m_nShortage;
		/////////////////////////////////////////
		public		int			m_nDecFPS_calc;
		public		int			m_nReceivedFPS_calc;
		public		int			m_nLossFPS_calc;
		public		int			m_nBandwidth_calc;
		public		int			m_nAvgReceivedFPS_calc;		
		public		int			m_nDeletedFPS_calc;
		public		int			m_nRenderFPS_calc;

		public		uint		m_nLastRecievedFrameTime;
		public		int			m_nAvgRecievedFrameTimeGap_calc;
		public		int			m_nMaxRcvGap_calc;
		public		int			m_nShortage_calc;


		public BaseTile()
		{
		}
		/// <summary>
		/// Only the tile ID, pixel format and the four objects stored by InitDirect3D are kept. The
		/// sound device goes unused here, and the texture arrays are only passed on to
		/// InitDirect3D.
		/// </summary>
		public BaseTile(uint       nTileID,
						DxLibDirect3D.DxDevice      dxDevice,
						DxLibDirect3D.DxSprite      dxSprite,
						DxLibDirect3D.DxLine		dxLine,
						DxLibDirect3D.DxFont        dxFont,
						DxLibDirect3D.Format		PixFormat,
						DxSound.Device    DsDevice,
						DxLibDirect3D.DxTexture[]    lstTexture,
						ref DxLibDirect3D.DxTexture[]  lstVideoTexture,
						ref DxLibDirect3D.DxTexture[]  lstIVTexture,
						ref DxLibDirect3D.DxTexture[]  lstMetaTexture,
						ref DxLibDirect3D.DxTexture[]  lstFigureTexture,
						ref DxLibDirect3D.DxTexture[]  lstIVIDTexture)
		{
			m_Status.m_nTileID = nTileID;
			m_PixFormat = PixFormat;
			// A virtual call from a constructor runs a subclass override before that subclass's
			// constructor body. Such an override must not depend on state that its constructor
			// sets.
			InitDirect3D( dxDevice, 
						  dxSprite, 
						  dxLine, 
						  dxFont, 
						  lstTexture,
						  ref  lstVideoTexture,
						  ref  lstIVTexture, 
						  ref  lstMetaTexture,
						  ref  lstFigureTexture,
						  ref  lstIVIDTexture);

		}

		public virtual void Dispose()
		{
			
		}


		/// <summary>
		/// The base version stores only the device, sprite, line and font references and ignores
		/// every texture array. Because the arrays are passed by ref, an override can replace the
		/// caller's arrays.
		/// </summary>
		public virtual void InitDirect3D(DxLibDirect3D.DxDevice      dxDevice,
										 DxLibDirect3D.DxSprite      dxSprite,
										 DxLibDirect3D.DxLine		dxLine,
										 DxLibDirect3D.DxFont        dxFont,
										 DxLibDirect3D.DxTexture[]   lstTexture,
										 ref DxLibDirect3D.DxTexture[]  lstVideoTexture,
										 ref DxLibDirect3D.DxTexture[]  lstIVTexture,
										 ref DxLibDirect3D.DxTexture[]  lstMetaTexture,
										 ref DxLibDirect3D.DxTexture[]  lstFigureTexture,
										 ref DxLibDirect3D.DxTexture[]  lstIVIDTexture)
		{
			m_rDxDevice = dxDevice;
			m_rDxSprite = dxSprite;
			m_rDxLine	= dxLine;
			m_rDxFont   = dxFont;

		}

		public DxLibDirect3D.DxDevice dxDevice
		{
			get { return m_rDxDevice; }
		}

		
		/// <summary>
		/// Stores both sizes as given, with no check of bounds or of the rectangle against the
		/// device size.
		/// </summary>
		public virtual void SetTileRect(Rectangle TileRect,Size DxDeviceRect)
		{
			m_TileRect = TileRect;
			m_DxDeviceSize = DxDeviceRect;
		}

		public Rectangle TileRect
		{
			get { return m_TileRect; }
		}
		public virtual void NotifyTileStatus()
		{
		}
		public TileStatus Status
		{
			get { return m_Status;}
		}
		public uint nTileID
		{
			get { return m_Status.m_nTileID; }
		}
		public virtual bool bFullScreen
		{
			set { m_Status.m_bFullScreen = value; }
			get { return m_Status.m_bFullScreen; }
		}
		public virtual bool bKeepAspectRatio
		{
			get { return m_Status.m_bKeepAspectRatio; }
			set { m_Status.m_bKeepAspectRatio = value; }
		}

		/// <summary>
		/// Returns NONE for every point unless a subclass overrides it.
		/// </summary>
		public virtual REGION_TYPE FindRegion(int nX, int nY)
		{
			return REGION_TYPE.NONE;
		}
		/// <summary>
		/// Returns 0 for every event unless a subclass overrides it.
		/// </summary>
		public virtual int OnEvent(EventObj EvtObj)
		{
			return 0;
		}
		public virtual int OnResponse(RequestObj ResObj)
		{
			return 0;
		}

		public virtual void Render(bool bSelectedScreen)
		{
		}

		public virtual bool bSetupMode
		{
			get { return m_bSetupMode; }
			set { m_bSetupMode = value; }
		}

		public bool bLocated
		{
			get { return m_Status.m_bLocated; }
			set { m_Status.m_bLocated = value; }
		}
		public bool bVisible
		{
			get { return m_Status.m_bVisible; }
			set { m_Status.m_bVisible = value; }
		}

		public virtual bool bSelected
		{
			get { return m_Status.m_bSelect; }
			set { m_Status.m_bSelect = value; }
		}
		public virtual void SetXParams(XParams Params)
		{
			m_Params = Params;
		}
		/// <summary>
		/// Setting true also clears digital zoom, so the two zoom modes are never both true through
		/// these setters. Setting false leaves digital zoom unchanged, so both can end up false.
		/// </summary>
		public bool bAreaZoom
		{
			get { return m_Status.m_bAreaZoom; }
			set { m_Status.m_bAreaZoom = value;
				if(m_Status.m_bAreaZoom == true)
					m_Status.m_bDigitalZoom = false;
			}
		}

		/// <summary>
		/// Mirrors bAreaZoom. For example, bAreaZoom = true followed by bDigitalZoom = true leaves
		/// only digital zoom on.
		/// </summary>
		public bool bDigitalZoom
		{
			get { return m_Status.m_bDigitalZoom; }
			set { m_Status.m_bDigitalZoom = value;
				  if(m_Status.m_bDigitalZoom == true)
					  m_Status.m_bAreaZoom = false;
									}
		}

		/// <summary>
		/// The ratio is stored with no range check, and zero or a negative value is accepted.
		/// </summary>
		public float fDigitalZoomRatio
		{
			get { return  m_Status.m_fDzRatio; }
			set { m_Status.m_fDzRatio = value; }
		}

		public virtual void ResetMapEventStatus()
		{
		}

		public bool bHide
		{
			get { return m_bHide; }
			set { m_bHide = value; }
		}

		public bool bEventMapLink
		{
			get { return m_bEventLinkMap; }
			set { m_bEventLinkMap = value; }
		}

		public bool bEventMoveMapIcon
		{
			get { return m_bEventMoveMapIcon; }
			set { m_bEventMoveMapIcon = value; }
		}

		public int nRenderIPS
		{
			get { return m_nRenderIPS; }
			set
			{
				m_nRenderIPS = value;
			}
		}
		/// <summary>
		/// Clears the event code and every event flag in m_Status. It then calls the virtual
		/// ResetMapEventStatus, so a subclass that overrides that hook has its map state cleared in
		/// the same call.
		/// </summary>
		public void ResetEventStatus()
		{
			m_Status.m_nEventStatus = 0;
			m_Status.m_bAlarm = false;
			m_Status.m_bMotion = false;
			m_Status.m_bIV = false;
			m_Status.m_bFog = false;
			m_Status.m_bVA = false;
			m_Status.m_bAudioDetect = false;
			m_Status.m_bExternalEvent = false;

			this.ResetMapEventStatus();
		}
		public virtual void BufferFlush(bool bKeepNoBuffering)
		{
		}

		public uint nCpuUsage
		{
			get { return m_nCpuUsage; }
			set { m_nCpuUsage = value; }
		}
		
		/// <summary>
		/// Reads and writes the static m_nTotalRcvFPS. Setting it through any one tile changes the
		/// value that every tile reports.
		/// </summary>
		public long nTotalRcvFPS
		{
			get { return m_nTotalRcvFPS; }
			set { m_nTotalRcvFPS = value;}
		}
	}

}
