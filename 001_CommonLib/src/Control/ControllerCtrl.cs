using System;
using CommonLib;
using CommonLib.Json;

namespace CommonLib.Control
{
    //[NTCIP] ControllerCtrl
    [Serializable]
    public class ControllerCtrl : BaseCommand
    {
        /// <summary>
        /// Command selects which of the remaining fields carry meaning; the ranges noted on each
        /// field are the expected bounds and are not checked here.
        /// </summary>
        public CONTROLLER_COMMAND m_nCommand;                   // param : 0(Pan) 1(Tilt) 2(Zoom) 3(Iris) 4(Focus) 5(Memory) 6(Toggle) 7(Rotation) 8(ShutterSpeed) 9(Auto-Focus) 10(Auto-Exposure) 11(SW Program) 12(Date-Time) 13(Toggle Jog/Shuttle) 14(Key Shortcut) 15(NPTZ DIO Toggle)
        public CONTROLLER_SUBCOMMAND m_nSubCommand;             // param : 1~7(MEMORY), 0~7(LED), 0~1(Others)
        public CONTROLLER_MODEL m_nModel;                       // param : 0(KBC1000) 1(TPC5000) 2(TPC7000) 3(TPC9000) 4(VCC250) 5(KBC1000_LCD) 6(KBC1000_LCD_SB) 7(KBC1000_LCD_AC) 8(KBC1000_LED)
        public CONTROLLER_MODE m_nMode = CONTROLLER_MODE.PTZ;   // param : 0(PTZ) 1(MANUAL)
        public CONTROLLER_TARGET_MODE m_nTargetMode = CONTROLLER_TARGET_MODE.CONSOLE;   // param : 0(CONSOLE) 1(VIDEO)
        public bool m_bEnable;          // param : true(ENABLE) false(DISABLE)
        public bool m_bConnect;         // param : true(CONNECT) false(DISCONNECT)
        /// <summary>
        /// X span is wider than Y and Z, so a handler must not assume one common axis range.
        /// </summary>
        public int m_nX;                // param : -2백만~2백만
        public int m_nY;                // param : -250000~250000
        public int m_nZ;                // param : -250000~250000
        /// <summary>
        /// Jog, shuttle, index and time fields are plain ints with no default, so they read as 0
        /// when a sender leaves them out.
        /// </summary>
        public int m_nJog;              
        public int m_nShuttle;
        public int m_nIndex;
        public int m_nHour;
        public int m_nMinute;

        public ControllerCtrl()
        {
        }
    }
}
