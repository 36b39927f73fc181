/*
 * Declares a callback that receives a NetworkConfigurator.NIC_STATUS value.
 */
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace HAUtility.Network
{
    public delegate void OnNICStatusChangeEventHandler(NetworkConfigurator.NIC_STATUS nicStatus);
}
