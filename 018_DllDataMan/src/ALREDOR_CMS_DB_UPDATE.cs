/*
 * A plain data class with public fields and no behaviour: string identifiers, two integer codes,
 * and two lists.
 */
using System.Collections.Generic;

namespace DllDataMan
{
    public class ALREDOR_CMS_DB_UPDATE
    {
        public string uid;
        public string parent_uid;
        public int uid_type;
        public int operation;
        public string request_uid;
        public List<string> units;
        public List<int> types;
    }
}
