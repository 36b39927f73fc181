/*
 * Keeps a vertical, scrollable column of layout buttons drawn with DirectX textures, sorted by
 * layout name, and routes mouse input to them. Callers add, rename, remove and flag buttons by
 * layout Guid. Render first calls SetBtnLocation, which stacks the buttons from m_fScrollPosition
 * and recomputes m_rectScroll, and the mouse handlers hit-test against that rectangle. Drag
 * scrolling needs Evt_MouseDown to record the starting Y before Evt_MouseMove runs, and
 * Evt_MouseUp clears it. Eight textures are loaded once and the same arrays are shared by every
 * button; Restore rebuilds them for a new device and hands the new arrays to each button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using CommonLib.Channels;
using DxLibDirect3D;


namespace LannoRia
{
    public class XMapLayoutBtnScroll
    {
        const float X_BLANK = 3f; //스크롤바와 버튼의 여백
        const float Y_BLANK = 3f; //스크롤바와 버튼의 상단 여백
        const float BTN_BLANK = 2f;  //버튼간의여백.. 2픽셀

        private DxDevice m_dxDevice;
        /// <summary>
        /// Background textures, indexed by file name as 0 normal, 1 over, 2 press and 3 event. The
        /// same array instance goes to every button, so a replacement array only reaches the
        /// buttons through their Restore.
        /// </summary>
        private DxTexture[] m_texLayoutBtn;
        private DxTexture[] m_texLayoutBtnIcon;
        private List<XMapLayoutBtn> m_lstLayoutBtn;
        /// <summary>
        /// Top-left of the button column in screen space. Drag and wheel clamping keep Y at most 0,
        /// so the column only moves upward from its rest position. X is only read.
        /// </summary>
        private PointF m_fScrollPosition = new PointF(0, 0);
        /// <summary>
        /// Hit area used by all mouse handlers. SetBtnLocation rebuilds it on each Render, so input
        /// is tested against the layout of the last drawn frame.
        /// </summary>
        private Rectangle m_rectScroll = new Rectangle(0,0,0,0);
        private XMapPlane m_Parent;
        private bool m_bMaouseOver = false;
        private bool m_bMaouseDown = false;

        /// <summary>
        /// Screen Y of the mouse at the previous drag step. Evt_MouseDown sets it, each dragging
        /// move advances it, and Evt_MouseUp resets it to 0.
        /// </summary>
        private int m_nScrollBeforePosY = 0;
        

        public XMapLayoutBtnScroll(DxDevice dxDevice, XMapPlane rParent)
        {
            m_dxDevice = dxDevice;
            m_Parent = rParent;

            Init();
                        
        }

        /// <summary>
        /// Called from the constructor after m_dxDevice is set, because both texture sets are
        /// created on that device from the MapRes folder under the startup path.
        /// </summary>
        public void Init()
        {
            
            m_lstLayoutBtn = new List<XMapLayoutBtn>();
                       
            m_texLayoutBtn = new DxTexture[4];
            m_texLayoutBtn[0] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_bg_normal.png");
            m_texLayoutBtn[1] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_bg_OVER.png");
            m_texLayoutBtn[2] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_bg_press.png");
            m_texLayoutBtn[3] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_bg_event.png");

            m_texLayoutBtnIcon = new DxTexture[4];
            m_texLayoutBtnIcon[0] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_btn_nor.png");
            m_texLayoutBtnIcon[1] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_btn_over.png");
            m_texLayoutBtnIcon[2] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_btn_press.png");
            m_texLayoutBtnIcon[3] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_btn_event.png");                        
        }

        /// <summary>
        /// Releases both texture arrays and each button, nulling every entry it releases so a
        /// second call finds nothing left to release.
        /// </summary>
        public void Dispose()
        {
            int i;
            if (m_texLayoutBtn != null)
            {
                for (i = 0; i < m_texLayoutBtn.Length; i++)
                {
                    if (m_texLayoutBtn[i] != null)
                    {
                        m_texLayoutBtn[i].Dispose();
                        m_texLayoutBtn[i] = null;
                    }
                }
                m_texLayoutBtn = null;
            }

            if (m_texLayoutBtnIcon != null)
            {
                for (i = 0; i < m_texLayoutBtnIcon.Length; i++)
                {
                    if (m_texLayoutBtnIcon[i] != null)
                    {
                        m_texLayoutBtnIcon[i].Dispose();
                        m_texLayoutBtnIcon[i] = null;
                    }
                }
                m_texLayoutBtnIcon = null;
            }

            if (m_lstLayoutBtn != null)
            {
                lock (m_lstLayoutBtn)
                {
                    for (i = 0; i < m_lstLayoutBtn.Count; i++)
                    {
                        if (m_lstLayoutBtn[i] != null)
                        {
                            m_lstLayoutBtn[i].Dispose();
                            m_lstLayoutBtn[i] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used when the device is replaced. The old textures are disposed first, then the new
        /// device is stored and the same eight files are reloaded onto it. The new arrays are then
        /// pushed to each button so no button keeps drawing with released textures. If Dispose has
        /// already nulled an array, that set is not reloaded and the buttons are not restored.
        /// </summary>
        public void Restore(DxDevice device)
        {
            int i;
            if (m_texLayoutBtn != null)
            {
                for (i = 0; i < m_texLayoutBtn.Length; i++)
                {
                    if (m_texLayoutBtn[i] != null)
                    {
                        m_texLayoutBtn[i].Dispose();
                        m_texLayoutBtn[i] = null;
                    }
                }

                m_texLayoutBtn = new DxTexture[4];
            }

            if (m_texLayoutBtnIcon != null)
            {
                for (i = 0; i < m_texLayoutBtnIcon.Length; i++)
                {
                    if (m_texLayoutBtnIcon[i] != null)
                    {
                        m_texLayoutBtnIcon[i].Dispose();
                        m_texLayoutBtnIcon[i] = null;
                    }
                }

                m_texLayoutBtnIcon = new DxTexture[4];
            }

            m_dxDevice = device;

            if (m_texLayoutBtn != null)
            {
                m_texLayoutBtn[0] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_bg_normal.png");
                m_texLayoutBtn[1] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_bg_OVER.png");
                m_texLayoutBtn[2] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_bg_press.png");
                m_texLayoutBtn[3] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_bg_event.png");
            }

            if (m_texLayoutBtnIcon != null)
            {
                m_texLayoutBtnIcon[0] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_btn_nor.png");
                m_texLayoutBtnIcon[1] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_btn_over.png");
                m_texLayoutBtnIcon[2] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_btn_press.png");
                m_texLayoutBtnIcon[3] = new DxTexture(m_dxDevice.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapgroup_btn_event.png");
            }

            if (m_texLayoutBtn != null && m_texLayoutBtnIcon != null)
            {
                lock (m_lstLayoutBtn)
                {
                    for (i = 0; i < m_lstLayoutBtn.Count; i++)
                    {
                        if (m_lstLayoutBtn[i] != null)
                        {
                            m_lstLayoutBtn[i].Restore(m_dxDevice, m_texLayoutBtn, m_texLayoutBtnIcon);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a button that shares the current texture arrays, then re-sorts the whole list by
        /// LayoutName with string.CompareTo. Index, and so screen position, therefore follows name
        /// order: adding B to [A, C] puts it at index 1.
        /// </summary>
        public void Req_Add_LayoutBtn(Guid LayoutUID, string LayoutName)
        {
            lock (m_lstLayoutBtn)
            {
                XMapLayoutBtn layout = new XMapLayoutBtn(m_dxDevice, LayoutUID, LayoutName, m_texLayoutBtn, m_texLayoutBtnIcon);
                layout.nState = XMapLayoutBtn.BUTTON_STATE.NORMAL;

                m_lstLayoutBtn.Add(layout);

                m_lstLayoutBtn.Sort(delegate(XMapLayoutBtn layout1, XMapLayoutBtn layout2)
                {
                    return layout1.LayoutName.CompareTo(layout2.LayoutName);
                });
            }
        }

        /// <summary>
        /// Disposes and removes the button whose nUID matches; an unknown Guid leaves the list
        /// unchanged.
        /// </summary>
        public void Req_Del_LayoutBtn(Guid LayoutUID)
        {
            lock (m_lstLayoutBtn)
            {
                for (int i = 0; i < m_lstLayoutBtn.Count; i++)
                {
                    if (m_lstLayoutBtn[i].nUID == LayoutUID)
                    {
                        m_lstLayoutBtn[i].Dispose();
                        m_lstLayoutBtn.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Renames the matching button in place. The list is not re-sorted here, so the button
        /// keeps the position the last add gave it.
        /// </summary>
        public void Req_Upd_LayoutBtn(Layout LayoutInfo)
        {
            lock (m_lstLayoutBtn)
            {
                for (int i = 0; i < m_lstLayoutBtn.Count; i++)
                {
                    if (m_lstLayoutBtn[i].nUID == LayoutInfo.Uuid)
                    {
                        m_lstLayoutBtn[i].LayoutName = LayoutInfo.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Guids in current list order, which is name order as of the last add.
        /// </summary>
        public List<Guid> Req_Get_LayoutList()
        {
            List<Guid> arrList = new List<Guid>();
            for (int i = 0; i < m_lstLayoutBtn.Count; i++)
            {
                arrList.Add(m_lstLayoutBtn[i].nUID);
            }

            return arrList;
        }

        public void Render()
        {
            // Positions are recomputed before drawing so that scroll changes from the mouse
            // handlers appear in this frame and m_rectScroll matches what is drawn.
            SetBtnLocation();
            lock (m_lstLayoutBtn)
            {
                for (int i = 0; i < m_lstLayoutBtn.Count; i++)
                {

                    m_lstLayoutBtn[i].Render();

                }
            }
            
        }

        /// <summary>
        /// Stacks the buttons downward. Each y is i * (button height + BTN_BLANK) + Y_BLANK +
        /// scroll Y, and each x is scroll X + X_BLANK.
        /// </summary>
        public void SetBtnLocation()
        {
            int nWidth = 0;
            int nHeight = 0;

            lock (m_lstLayoutBtn)
            {
                for (int i = 0; i < m_lstLayoutBtn.Count; i++)
                {
                    float x = m_fScrollPosition.X + X_BLANK;
                    // With button height 30, scroll Y -10 and i = 2: 2*30 + 3 - 10 + 2*2 = 57.
                    float y = i * m_lstLayoutBtn[i].fHeight + Y_BLANK + m_fScrollPosition.Y + i * BTN_BLANK;

                    m_lstLayoutBtn[i].fX = x;
                    m_lstLayoutBtn[i].fY = y;

                    // Width and height come from the last button, so the rectangle assumes all
                    // buttons share one size.
                    nWidth = (int)m_lstLayoutBtn[i].fWidth;
                    nHeight = (int)m_lstLayoutBtn[i].fHeight;
                }
            }

            m_rectScroll.X = (int)m_fScrollPosition.X;
            m_rectScroll.Y = (int)m_fScrollPosition.Y;
            m_rectScroll.Width = nWidth + (int)(X_BLANK * 2);
            // Height is n buttons plus n-1 gaps plus the top and bottom blanks. Three buttons of
            // 30 give 90 + 4 + 6 = 100. With no buttons the height is 0 - 2 + 6 = 4 and the width
            // is 6.
            m_rectScroll.Height = m_lstLayoutBtn.Count * nHeight + (m_lstLayoutBtn.Count - 1) * (int)BTN_BLANK + (int)(Y_BLANK * 2);
        }

        /// <summary>
        /// Returns whether the pointer is strictly inside m_rectScroll, so edge pixels count as
        /// outside. Inside with the left button held, it drags the column; inside without it, it
        /// sends MOVE to every button; outside, it resets every button's state.
        /// </summary>
        public bool Evt_MouseMove(MAIN_VALUE e)
        {
            if (e.X > m_rectScroll.X && e.X < (m_rectScroll.X + m_rectScroll.Width) && e.Y > m_rectScroll.Y && e.Y < m_rectScroll.Y + m_rectScroll.Height)
            {
                bMaouseOver = true;
                
                if(e.Buttons == MouseButtons.Left)
                {
                    //드래그 시작
                    Rectangle tileRect = m_Parent.TileRect;
                    // Dragging only scrolls when the column is taller than the parent's TileRect;
                    // otherwise the column stays where it is.
                    if(tileRect.Height < m_rectScroll.Height)
                    {
                        //화면에 다 못보여줄 크기일 경우.. 스크롤 활성화                    
                        int nSub = m_nScrollBeforePosY - e.Y;
                        // Subtracting (previous - current) moves the column with the pointer:
                        // moving the mouse down 10 pixels adds 10 to Y.
                        m_fScrollPosition.Y -= (nSub);

                        m_nScrollBeforePosY = e.Y;
                        // Clamp at the top so the first button cannot be pulled below its rest
                        // position.
                        if (m_fScrollPosition.Y > 0)
                        {
                            m_fScrollPosition.Y = 0;
                        }
                        else
                        {
                            Rectangle tileRect2 = m_Parent.TileRect;
                            // If the column's bottom has risen above the tile bottom, shift it so
                            // the two line up. With tile 200, column 300 and Y -150, the test 200
                            // > 150 holds, so Y becomes -100.
                            if (tileRect2.Height > (m_fScrollPosition.Y + m_rectScroll.Height))
                            {
                                m_fScrollPosition.Y += (m_Parent.TileRect.Height - (m_fScrollPosition.Y + m_rectScroll.Height));
                            }
                        }

                    }
                }
                else
                {
                    for (int i = 0; i < m_lstLayoutBtn.Count; i++)
                    {
                        m_lstLayoutBtn[i].Set_BtnState(XMapLayoutBtn.MOUSE_EVENT.MOVE, e.X, e.Y);
                    }
                }
            }
            else
            {
                bMaouseOver = false;
                //범위 밖이므로 버튼 상태 초기화
                for (int i = 0; i < m_lstLayoutBtn.Count; i++)
                {
                    m_lstLayoutBtn[i].Reset_BtnState();
                }
                
            }

            

            return m_bMaouseOver;
        }

        /// <summary>
        /// Takes the press Y as the drag origin only when the press falls inside the strip. The
        /// return value says whether the strip took the press.
        /// </summary>
        public bool Evt_MouseDown(MAIN_VALUE e)
        {
            if (e.X > m_rectScroll.X && e.X < (m_rectScroll.X + m_rectScroll.Width) && e.Y > m_rectScroll.Y && e.Y < (m_rectScroll.Y + m_rectScroll.Height))
            {
                m_nScrollBeforePosY = e.Y;
                m_bMaouseDown = true;
            }
            else
            {
                m_bMaouseDown = false;
            }
            return m_bMaouseDown;
        }

        /// <summary>
        /// Scrolls by a fifth of the wheel delta: 120 moves the column down 24 pixels and -120
        /// moves it up 24. Unlike dragging, it does not first check whether the column is taller
        /// than the tile.
        /// </summary>
        public void Evt_MouseWheel(MAIN_VALUE e)
        {
            //마우스 휠 스크롤.. 드래그와 동일하게 처리
            int nSub = e.Delta / 5;

            m_fScrollPosition.Y += (nSub);

            if (m_fScrollPosition.Y > 0)
            {
                m_fScrollPosition.Y = 0;
            }
            else
            {
                Rectangle tileRect = m_Parent.TileRect;
                if (tileRect.Height > (m_fScrollPosition.Y + m_rectScroll.Height))
                {
                    // After aligning the bottom, re-clamp to 0 for the case where the tile is
                    // taller than the whole column. With tile 400, column 300 and Y -24, Y becomes
                    // 100 and is then set to 0.
                    m_fScrollPosition.Y += (m_Parent.TileRect.Height - (m_fScrollPosition.Y + m_rectScroll.Height));
                    if (m_fScrollPosition.Y > 0)
                    {
                        m_fScrollPosition.Y = 0;
                    }
                }
            }
            
        }

        /// <summary>
        /// Ends a drag; the next drag needs a fresh Evt_MouseDown to set its origin.
        /// </summary>
        public void Evt_MouseUp(MAIN_VALUE e)
        {
            m_nScrollBeforePosY = 0;
            m_bMaouseDown = false;
        }

        /// <summary>
        /// Sends DBCLICK to every button and outputs the Guid of the last button that reports
        /// bSelected afterwards. It returns true for any double click inside the strip, even when
        /// UID stays Guid.Empty.
        /// </summary>
        public bool Evt_MouseDoubleClick(MAIN_VALUE e, out Guid UID)
        {
            UID = Guid.Empty;

            if (e.X > m_rectScroll.X && e.X < (m_rectScroll.X + m_rectScroll.Width) && e.Y > m_rectScroll.Y && e.Y < (m_rectScroll.Y + m_rectScroll.Height))
            {
                for (int i = 0; i < m_lstLayoutBtn.Count; i++)
                {
                    m_lstLayoutBtn[i].Set_BtnState(XMapLayoutBtn.MOUSE_EVENT.DBCLICK, e.X, e.Y);
                    if (m_lstLayoutBtn[i].bSelected == true)
                    {
                        UID = m_lstLayoutBtn[i].nUID;
                    }
                }

                return true;
            }

            return false;
            
        }

        /// <summary>
        /// Puts the first button with this Guid into EVENT state and sets its bEvent; the loop
        /// stops there, so any later button with the same Guid is untouched.
        /// </summary>
        public void SetEventToBtn(System.Guid UID)
        {
            int cnt = m_lstLayoutBtn.Count;

            for (int i = 0; i < cnt; i++ )
            {
                if(m_lstLayoutBtn[i].nUID == UID)
                {
                    m_lstLayoutBtn[i].nState = XMapLayoutBtn.BUTTON_STATE.EVENT;
                    m_lstLayoutBtn[i].bEvent = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Clears the event flag and returns the button to SELECT if it is selected, otherwise to
        /// NORMAL, so its state reflects selection again.
        /// </summary>
        public void ResetEventToBtn(System.Guid UID)
        {
            int cnt = m_lstLayoutBtn.Count;

            for (int i = 0; i < cnt; i++)
            {
                if (m_lstLayoutBtn[i].nUID == UID)
                {
                    if (m_lstLayoutBtn[i].bSelected == true)
                    {
                        m_lstLayoutBtn[i].nState = XMapLayoutBtn.BUTTON_STATE.SELECT;
                    }
                    else
                    {
                        m_lstLayoutBtn[i].nState = XMapLayoutBtn.BUTTON_STATE.NORMAL;
                    }
                    m_lstLayoutBtn[i].bEvent = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Applies the same state reset as ResetEventToBtn to every button in the list.
        /// </summary>
        public void ResetEventAllToBtn()
        {
            int cnt = m_lstLayoutBtn.Count;

            for (int i = 0; i < cnt; i++)
            {
                if (m_lstLayoutBtn[i].bSelected == true)
                {
                    m_lstLayoutBtn[i].nState = XMapLayoutBtn.BUTTON_STATE.SELECT;
                }
                else
                {
                    m_lstLayoutBtn[i].nState = XMapLayoutBtn.BUTTON_STATE.NORMAL;
                }
                m_lstLayoutBtn[i].bEvent = false;
            }
        }

        /// <summary>
        /// Evt_MouseMove writes hover state through this setter and returns the backing field.
        /// </summary>
        public bool bMaouseOver
        {
            get { return m_bMaouseOver; }
            set { m_bMaouseOver = value; }
        }
        public bool bMaouseDown
        {
            get { return m_bMaouseDown; }
            set { m_bMaouseDown = value; }
        }
    }
}
