/*
 * Callback contract for changes to a target service's configuration and file list.
 */
using HAUtility;

namespace HAClientService.Handler
{
    interface IFileListener
    {
        void OnTargetServiceConfigurationChanged(FileHandlerWorker worker);
        void OnTargetServiceFileListChanged(string fileLst);
    }
}
