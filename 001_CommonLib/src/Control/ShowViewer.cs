/*
 * A command naming a manager type and whether its viewer is shown, false by default.
 */
using System;

namespace CommonLib.Control
{
    [Serializable()]
    public class ShowViewer : BaseCommand
    {
        public MAN_TYPE m_nManType;
        public bool m_bShow = false;
    }
}
