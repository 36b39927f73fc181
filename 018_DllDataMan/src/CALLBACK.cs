/*
 * Enum with two callback kinds, valued zero and one by declaration order.
 */
namespace DllDataMan
{
	public enum CALLBACK
	{
		CALLBACK_NOTIFY_FILE_DOWNLOAD_PROGRESS,
		CALLBACK_NOTIFY_FILE_UPLOAD_PROGRESS
	}
}
