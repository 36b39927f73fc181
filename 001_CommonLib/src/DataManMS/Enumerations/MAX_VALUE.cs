/*
 * Holds two static buffer limits, 128 and 255, which callers may overwrite.
 */
using System.Net.Sockets;

namespace DataManMS.Enumerations
{
	public class MAX_VALUE
	{
		public static int BACKUP_BUFFER = 128;
		public static int STATEOBECT_BUFFER = 255;
        
		public MAX_VALUE()
		{
        }
	}
}
