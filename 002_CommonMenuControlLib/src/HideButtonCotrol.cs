/*
 * Shows a small arrow button that reports hide/show clicks for a panel placed below, beside or
 * above something. GetSrcName must be called first with "Below", "Side" or "Above". It stores that
 * name, sizes the inner HideWindow button and picks its starting arrow. A click on HideWindow
 * flips IsClicked, points the arrow the other way, and then raises HideEvent with the stored name
 * as sender.
 */
using System;
using System.Windows.Forms;

namespace CommonMenuControlLib
{
	public partial class HideButtonCotrol : UserControl
    {


        #region 本机定义变量
        /// <summary>
        /// Toggle state that HideWindow_Click reads and flips; false means the starting arrow set
        /// by GetSrcName is shown. GetSrcName leaves it as it is.
        /// </summary>
        public bool IsClicked;
        /// <summary>
        /// Position name passed to GetSrcName. It is null until then, and HideWindow_Click calls
        /// Equals on it, so a click before GetSrcName throws NullReferenceException.
        /// </summary>
        string srcname;
        #endregion



        #region 本机定义事件
        /// <summary>
        /// Inside this class the name EventHandler means this delegate, so the designer's Click
        /// wiring spells out System.EventHandler.
        /// </summary>
        public delegate void EventHandler(Object sender, EventArgs e);
        public event EventHandler HideEvent;
        #endregion




        #region 本机定义函数
        public HideButtonCotrol()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Matching is exact and case-sensitive. "Below" gives a 17x9 button with a down arrow,
        /// "Side" a 9x16 button with a left arrow, and "Above" a 17x9 button with an up arrow. Any
        /// other string keeps the designer's 17x9 right arrow, and null throws at Equals.
        /// </summary>
        public void GetSrcName(string strSrcName)
        {
            srcname = strSrcName;
            if (srcname.Equals("Below"))
            {
                HideWindow.Size = new System.Drawing.Size(17, 9);
                HideWindow.MaximumSize = new System.Drawing.Size(17, 9);
                HideWindow.MinimumSize = new System.Drawing.Size(17, 9);
                // Only the fourth slot of the image set is filled; the first three stay null, as
                // in the designer setup.
                HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_down };
            }
            else if (srcname.Equals("Side"))
            {
                HideWindow.Size = new System.Drawing.Size(9, 16);
                HideWindow.MaximumSize = new System.Drawing.Size(9, 16);
                HideWindow.MinimumSize = new System.Drawing.Size(9, 16);
                HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_left };
            }
            else if (srcname.Equals("Above"))
            {
                HideWindow.Size = new System.Drawing.Size(17, 9);
                HideWindow.MaximumSize = new System.Drawing.Size(17, 9);
                HideWindow.MinimumSize = new System.Drawing.Size(17, 9);
                HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_up };
            }
        }
        #endregion




        #region 窗体事件模块
        private void HideButtonCotrol_Paint(object sender, PaintEventArgs e)
        {
        }
        #endregion



        #region 控件事件模块
        /// <summary>
        /// Each branch sets Size together with MaximumSize and MinimumSize, which pins the button
        /// to one size. For "Side", a first click turns the left arrow into a right arrow and sets
        /// IsClicked; a second click restores the left arrow and clears it.
        /// </summary>
        private void HideWindow_Click(object sender, EventArgs e)
        {
            if (IsClicked == false)
            {
                if (srcname.Equals("Below"))
                {
                    HideWindow.Size = new System.Drawing.Size(17, 9);
                    HideWindow.MaximumSize = new System.Drawing.Size(17, 9);
                    HideWindow.MinimumSize = new System.Drawing.Size(17, 9);
                    HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_up };
                    IsClicked = true;
                }
                else if (srcname.Equals("Side"))
                {
                    HideWindow.Size = new System.Drawing.Size(9, 16);
                    HideWindow.MaximumSize = new System.Drawing.Size(9, 16);
                    HideWindow.MinimumSize = new System.Drawing.Size(9, 16);
                    HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_right };
                    IsClicked = true;
                }
                else if (srcname.Equals("Above"))
                {
                    HideWindow.Size = new System.Drawing.Size(17, 9);
                    HideWindow.MaximumSize = new System.Drawing.Size(17, 9);
                    HideWindow.MinimumSize = new System.Drawing.Size(17, 9);
                    HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_down };
                    IsClicked = true;
                }
            }
            else if (IsClicked == true)
            {
                if (srcname.Equals("Below"))
                {
                    HideWindow.Size = new System.Drawing.Size(17, 9);
                    HideWindow.MaximumSize = new System.Drawing.Size(17, 9);
                    HideWindow.MinimumSize = new System.Drawing.Size(17, 9);
                    HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_down };
                    IsClicked = false;
                }
                else if (srcname.Equals("Side"))
                {
                    HideWindow.Size = new System.Drawing.Size(9, 16);
                    HideWindow.MaximumSize = new System.Drawing.Size(9, 16);
                    HideWindow.MinimumSize = new System.Drawing.Size(9, 16);
                    HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_left };
                    IsClicked = false;
                }
                else if (srcname.Equals("Above"))
                {
                    HideWindow.Size = new System.Drawing.Size(17, 9);
                    HideWindow.MaximumSize = new System.Drawing.Size(17, 9);
                    HideWindow.MinimumSize = new System.Drawing.Size(17, 9);
                    HideWindow.BackgroundImageSet = new System.Drawing.Image[] { null, null, null, CommonMenuControlLib.Properties.Resources.frame_layout_arrow_up };
                    IsClicked = false;
                }
            }
            // Raised after the arrow changes, and also when the name matched no branch and nothing
            // changed. Subscribers receive the name string as sender, not this control.
            if (HideEvent != null)
            {
                HideEvent(srcname, e);
            }
        }
        #endregion



    }
}
