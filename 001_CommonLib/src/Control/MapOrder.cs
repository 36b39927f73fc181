/*
 * Holds one map request: group uuid, linked uuid and numeric id, an untyped payload, a load-group
 * flag, a tile command, a name, a zoom ratio of 1 and an empty PTZ rectangle.
 */
using System;
using System.Drawing;

namespace CommonLib.Control
{
    [Serializable()]
    public class MapOrder:BaseObj
    {
        public Guid m_GroupUuid = Guid.Empty;
        public Guid m_LinkedUuid = Guid.Empty;
        public UInt32 m_nLinkedMID = 0;
        public Object m_objData = null;
        public bool m_bLoadMapGroup = false;
        public LANNORIA_CMD MapTile_Cmd;
        public string m_strName = "";
        public float m_ZoomRatio = 1.0f;
        public Rectangle m_rectPTZArea = new Rectangle(0, 0, 0, 0);
    }
}
