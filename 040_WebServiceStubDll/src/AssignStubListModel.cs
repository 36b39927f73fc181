/*
 * Wraps a list of AssignStubModel entries under the AssignList property; the list stays null until
 * it is assigned.
 */
using System.Collections.Generic;

namespace WebServiceStubDll
{
    public class AssignStubListModel
    {
        private IList<AssignStubModel> siteChannels;

        #region getter setter

        public IList<AssignStubModel> AssignList { get => siteChannels; set => siteChannels = value; }

        #endregion
    }
}
