/*
 * Defines data types: an enumeration of event kinds, a struct of mouse, position, identifier and
 * text fields, and an enumeration of map kinds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoRia
{
    public enum MAIN_EVENT_TYPE
    {
        /// <summary>
        /// NONE comes first, so it is the default zero value.
        /// </summary>
        NONE, UP, DOWN, MOVE, CLK, DBCLK, WHEEL, DROP,
        CHG_PIC,
        ADD_OBJ, DEL_OBJ,
        ADD_BTN, DEL_BTN,
        SET_RECT,
    }

    public struct MAIN_VALUE
    {
        public int X;
        public int Y;
        public int Delta;
        public int Clicks;
        public Guid UID;
        public MouseButtons Buttons;
        public Point Location;
        public bool bIsOnTile;
        public string bStrVal;
    }

    public enum MAP_TYPE
    {
        NORMAL, MINI_MAP, PANORAMA_MAP,
        MAP_PLANE,
        MINIMAP,
        XMAP_MAP
    }
}
