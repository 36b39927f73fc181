/*
 * Pairs a docking flag, false by default, with a form manager reference that starts null.
 */
using System;
using CommonLib.IManager;
using CommonLib.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class Docking:BaseObj
    {        
        public bool m_bDocking = false;
        public BaseFormMan m_FormMan = null;
   }
}
