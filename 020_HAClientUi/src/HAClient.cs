/*
 * Holds the instance state of the main client form: configuration and pipe handlers, the subnet
 * lists and adapters for the target settings, timers and a thread for server and license checks,
 * CPU monitoring state, and progress counters and flags.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Windows.Forms;

using HAUtility;
using HAUtility.Configuration;
using HAUtility.Redis;

using HAClientUi.Handler;



namespace HAClientUi
{
    public partial class HAClient : Form
    {
        /// <summary>
        /// The client configuration object is built fresh with each form, while the recovery
        /// handler and pipe handler below come from static accessors.
        /// </summary>
        private readonly ClientConfigurations _clientConfigHandler = new ClientConfigurations();
        private readonly RecoveryConfigurationHandler _recoveryConfigHandler = RecoveryConfigurationHandler.GetInstance();
        private readonly PipeHandler pipeHandler = PipeHandler.Instance;

        /// <summary>
        /// Both target subnet lists start as null, so any code that reads them must handle the
        /// unassigned case.
        /// </summary>
        private IPSubnetList targetNic1IPSubnetList = null;
        private IPSubnetList targetNic2IPSubnetList = null;
        private List<System.Net.NetworkInformation.NetworkInterface> currentNicList = null;

        private const string DEF_NONE = "None";
        private const string DEF_NULL = "-";

        private int SameRowFirst;

        private bool isExecutingRegistration = false;

        private System.Windows.Forms.Form haLoginForm = null;
        
        /// <summary>
        /// Used for checking the license with the server.
        /// </summary>
        private System.Threading.Timer CheckServerTimer = null;
        private HAUtility.Redis.RedisPublisher publisherForTesting;
        private bool isServerAlive = false;
        private int testRedisPort;

        /// <summary>
        /// License is NOT valid case.
        /// </summary>
        private bool isLicenseCheckRetry = false;
        private System.Threading.Thread licenseCheckThread = null;

        // The index of current displaying tab.
        private int _selectedTabIndex = 0;

        // for monitoring cpu load
        bool cpuMonitoring = false;
        System.Threading.Timer tmCPUMon = null;
        
        /// <summary>
        /// These are declared long rather than int, so totals above int.MaxValue do not overflow.
        /// </summary>
        private long totLength, sumLength;
        private bool forceStop = false;
        private bool beInit = false;
    }
}
