/*
 * Field set for a Monitor element. InitElements fills in defaults when the object is built, and
 * InitElement replaces them with the values of a given Monitor. Both write MAX_SEQUENCE_LAYOUT_NUM
 * SeqLayout slots.
 */
using System;

namespace CommonLib.XMLDataBaseLib.XMLElements
{
    public class XMLMonitor : BaseXMLElement
    {
        public struct Field
        {
            public const String INDEX = "Index";
            public const String ISENABLE = "IsEnable";
            public const String MONITORID = "MonitorID";
            public const String MAX_TITLE_COUNT = "MaxTileCount";
            public const String SEQUENCE_DURATION = "SequenceDuration";
            public const String SEQLAYOUT = "SeqLayout";
        }

        public XMLMonitor() : base()
        {
            this.SetElementTitle("Monitor");
            this.InitElements();
        }

        public override void InitElements()
        {
            this.m_listXMLElement.Add(Field.INDEX, 1.ToString());
            this.m_listXMLElement.Add(Field.ISENABLE, 1.ToString());
            this.m_listXMLElement.Add(Field.MONITORID, 1.ToString());
            this.m_listXMLElement.Add(Field.MAX_TITLE_COUNT, 25.ToString());
            this.m_listXMLElement.Add(Field.SEQUENCE_DURATION, 10.ToString());
            for (int i = 1; i < DEF_VALUE.MAX_SEQUENCE_LAYOUT_NUM + 1; i++)
            {
                this.m_listXMLElement.Add(Field.SEQLAYOUT + i.ToString(), Guid.Empty.ToString());
            }
        }

        /// <summary>
        /// Clear runs first, which is needed because Add throws on the keys that the constructor
        /// already inserted. A null Monitor therefore leaves the list empty when the exception is
        /// thrown.
        /// </summary>
        public void InitElement(Channels.SystemInfo.Monitor Monitor)
        {
            this.m_listXMLElement.Clear();

            this.m_listXMLElement.Add(Field.INDEX, Monitor.m_nIndex.ToString());
            this.m_listXMLElement.Add(Field.ISENABLE, Monitor.m_bEnable == true ? 1.ToString() : 0.ToString());
            this.m_listXMLElement.Add(Field.MONITORID, Monitor.m_nMonitorIndex.ToString());
            this.m_listXMLElement.Add(Field.MAX_TITLE_COUNT, Monitor.m_nMaxTile.ToString());
            this.m_listXMLElement.Add(Field.SEQUENCE_DURATION, Monitor.m_nSequenceDuration.ToString());


            if (Monitor.m_lstSequence.Count == 0)
            {
                for (int i = 1; i < DEF_VALUE.MAX_SEQUENCE_LAYOUT_NUM + 1; i++)
                {
                    this.m_listXMLElement.Add(Field.SEQLAYOUT + i.ToString(), Guid.Empty.ToString());
                }
            }
            else
            {
                for (int i = 1; i < DEF_VALUE.MAX_SEQUENCE_LAYOUT_NUM + 1; i++)
                {
                    // The first Count slots take the sequence entries in list order, and the
                    // remaining slots get the empty Guid. For example, with two entries,
                    // SeqLayout1 and SeqLayout2 are filled and SeqLayout3 onward are empty.
                    // Entries beyond MAX_SEQUENCE_LAYOUT_NUM are dropped.
                    this.m_listXMLElement.Add(Field.SEQLAYOUT + i.ToString(), i <= Monitor.m_lstSequence.Count ? Monitor.m_lstSequence[i - 1].ToString() : Guid.Empty.ToString());
                }
            }
        }
    }
}
