/*
 * Base class for commands: sets the data type to COMMAND and records, once at construction, the
 * tick returned by Win32API.GetTickCount, exposed read-only as CreateTick.
 */
using System;
using CommonLib.Json;
using CommonLib.Channels;

namespace CommonLib.Control
{
    [Serializable]
    public class BaseCommand : BaseObj
    {
        uint m_nCreateTick = Win32API.GetTickCount();

        public BaseCommand()
        {
            m_nDataType = DATA_TYPE.COMMAND;
        }

        public uint CreateTick
        {
            get { return m_nCreateTick; }
        }
    }
}
