/*
 * Callback contract for pipe events; HAClient defines matching methods for both byte-array
 * members, dispatching recovery messages and ignoring tray-icon ones.
 */
using HAUtility.DataDefinition;

namespace HAClientUi.Handler
{
	public interface IPipeListener
	{
		void OnUpdateServiceStatus(HAClientStatus status);
		void OnUpdateConfigFile();
		void OnPipeMessageFromRecFileRecovery(byte[] message);
		void OnPipeMessageForTrayIcon(byte[] message);
		void OnUpdateTargetFileInfo(string fileLst);
		void OnUpdateServiceProgress(string svrProgress);
	}
}
