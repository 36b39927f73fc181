/*
 * Holds one assignment record as five plain values: four strings that link a channel, a component,
 * a site and a parent site, plus an integer channel type.
 */
namespace WebServiceStubDll
{
    public class AssignStubModel
    {
        private string channelguid;
        private int channeltype;
        private string componentguid;
        private string parentsiteguid;
        private string siteguid;

        #region getter setter

        public string channelGuid { get => channelguid; set => channelguid = value; }

        /// <summary>
        /// Defaults to 0 when never set, and no range is checked here.
        /// </summary>
        public int channelType { get => channeltype; set => channeltype = value; }

        public string componentGuid { get => componentguid; set => componentguid = value; }

        public string parentSiteGuid { get => parentsiteguid; set => parentsiteguid = value; }

        public string siteGuid { get => siteguid; set => siteguid = value; }

        #endregion
    }
}
