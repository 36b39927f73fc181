/*
 * Declares a delegate type for handlers that receive a WatcherChangeTypes value describing a
 * file-system change.
 */
using HAUtility.Configuration;
using HAUtility.HAFileInterface.FileMessage;
using System.Collections.Concurrent;
using System.IO;
using System.Net.NetworkInformation;

namespace HAUtility.DataDefinition
{
    public delegate void ConfigFileChangedEventHandler(WatcherChangeTypes chageType);
}
