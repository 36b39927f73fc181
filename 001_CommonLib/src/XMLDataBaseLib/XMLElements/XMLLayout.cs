/*
 * Default field set for a Layout element: an empty-Guid UID, numeric screen, map, mode and pattern
 * values, and 64 camera slots.
 */
using System;

namespace CommonLib.XMLDataBaseLib.XMLElements
{
    // Layout
    public class XMLLayout : BaseXMLElement
    {
        public struct Field
        {
            public const String UID = "UID";
            public const String SCREEN_ID = "ScreenID";
            public const String MAP_UID = "MapUID";
            public const String SCREEN_MODE = "ScreenMode";
            public const String PATTERNID = "PatternID";
            public const String CAMUID = "CamUID";
        };

        public XMLLayout() : base()
        {
            this.SetElementTitle("Layout");
            this.InitElements();
        }

        public override void InitElements()
        {
            this.m_listXMLElement.Add(Field.UID, Guid.Empty.ToString());
            this.m_listXMLElement.Add(Field.SCREEN_ID, 0.ToString());
            this.m_listXMLElement.Add(Field.MAP_UID, 0.ToString());
            this.m_listXMLElement.Add(Field.SCREEN_MODE, 1.ToString());
            this.m_listXMLElement.Add(Field.PATTERNID, 0.ToString());
            // Adds the keys CamUID1 to CamUID64, each set to "0". In the SortedList, "CamUID10"
            // sorts before "CamUID2".
            for (int i = 1; i < 64 + 1; i++)
            {
                this.m_listXMLElement.Add(Field.CAMUID + i.ToString(), 0.ToString());
            }
        }
    }
}
