/*
 * Unit status bits from 0x1 to 0x2000, with 0 meaning none.
 */
namespace DataManMS.Enumerations
{
    public enum VNPE_UNIT_STATUS
    {
        /// <summary>
        /// STATUS_TEMP is -1, which has every bit set in two's complement, so a bitwise test for
        /// any status bit is true for it.
        /// </summary>
        STATUS_TEMP			= -1 ,
        STATUS_NONE				= 0x0,
        STATUS_CONNECT			= 0x1,
        STATUS_REC_MANUAL		= 0x2,
        STATUS_REC_CONTINUE		= 0x4,
        STATUS_REC_MOTION		= 0x8,
        STATUS_REC_ALARM		= 0x10,
        STATUS_REC_VLOSS		= 0x20,
        STATUS_REC_NORMAL		= 0x40,
        STATUS_VIDEO_LOSS		= 0x80,
        STATUS_REC_IV			= 0x100,
        STATUS_DEACTIVATE		= 0x200,
        STATUS_UNAUTHORIZED	    = 0x400,
        STATUS_REC_AUDIO		    = 0x800,
        STATUS_DEVICE_DISABLE	= 0x1000,
        STATUS_REC_USER_DEFINED	= 0x2000
    };
}
