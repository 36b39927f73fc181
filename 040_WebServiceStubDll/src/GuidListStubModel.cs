/*
 * Carries a list of strings in a public field that stays null until assigned.
 */
using System.Collections.Generic;

namespace WebServiceStubDll
{
    public class GuidListStubModel
    {
        public List<string> guidList;
    }
}
