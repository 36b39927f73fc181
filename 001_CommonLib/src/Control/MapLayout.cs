/*
 * Holds a map object's layout: what it links to by uuid and numeric id, its type and subtype, a
 * setup command and coordinate type. It also keeps names, description, picture path, icon scale
 * and font size, an untyped payload, longitude, latitude, a selected id and where its text label
 * sits.
 */
using System;

namespace CommonLib.Control
{
    [Serializable()]
    public class MapLayout : BaseObj
    {
        public Guid m_LinkedUuid = Guid.Empty;
        public UInt32 m_nLinkedMID = 0;
        public MAP_OBJECT_TYPE m_MapObjectType;
        public MAP_OBJECT_SUBTYPE m_MapObjectSubType;

        public MAP_SETUP_COMMAND m_MapCommand;
        public MAP_COORD_TYPE m_nMapCoordType;
        public string m_strMapName = "";
        public string m_strName = "";
        public string m_strMapDescription = "";
        public string m_strPicFilePath = "";
        public float m_nIconSize = 1.0f;
        public UInt32 m_nFontSize = 10;
        public Object Obj;
        public float Logitude = 0.0f;
        public float Latitude = 0.0f;
        public Int32 SelectedMID = -1;

        public TEXT_LOCATION m_TextLocation;
        /// <summary>
        /// TOP through NONE take 0 to 5 implicitly, so the explicit UP = 6 and DOWN = 7 continue
        /// the numbering with no gap or clash.
        /// </summary>
        public enum TEXT_LOCATION { TOP, BOTTOM, RIGHT, LEFT, CENTER, NONE,
 UP = 6,
 DOWN = 7
        };
    }
}
