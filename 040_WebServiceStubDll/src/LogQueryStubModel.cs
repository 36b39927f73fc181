/*
 * Describes a log query as a tree of plain objects. It holds paging (Page and NumPerPage), a time
 * range as StartTime and EndTime strings with TimeBase, and filter groups, each a small nested
 * class that wraps an ID list. Newtonsoft.Json attributes set the written names of the filter
 * properties, so the C# names ending in List appear in JSON without that suffix. Nothing is
 * validated or initialized: every list and nested object starts null and every number starts at 0.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WebServiceStubDll
{
    public class LogQueryStubModel
    {
        /// <summary>
        /// Groups the keyword and user filters, and is serialized under "Etc" through EtcList.
        /// </summary>
        public class Etc
        {
            public class Keyword
            {
                private List<string> id;

                public List<string> ID { get => id; set => id = value; }
            }

            public class User
            {
                private List<string> names;

                /// <summary>
                /// The lowercase name is kept as written, and with no attribute it is also the JSON
                /// member name.
                /// </summary>
                public List<string> name { get => names; set => names = value; }
            }

            private Keyword keyword;
            private User user;

            /// <summary>
            /// Writes this property as "Keyword" rather than KeywordList, matching the nested class
            /// name.
            /// </summary>
            [JsonProperty(PropertyName = "Keyword")]
            public Keyword KeywordList { get => keyword; set => keyword = value; }

            [JsonProperty(PropertyName = "User")]
            public User UserList { get => user; set => user = value; }

        }

        public class SiteID
        {
            private List<string> id;

            public List<string> ID { get => id; set => id = value; }
        }

        public class SourceID
        {
            private List<string> id;

            public List<string> ID { get => id; set => id = value; }
        }

        public class SourcePID
        {
            private List<string> id;

            public List<string> ID { get => id; set => id = value; }
        }

        /// <summary>
        /// SourceType, Status and TypeID hold integer IDs, while the filters above hold string IDs.
        /// </summary>
        public class SourceType
        {
            private List<int> id;

            public List<int> ID { get => id; set => id = value; }
        }

        public class Status
        {
            private List<int> id;

            public List<int> ID { get => id; set => id = value; }
        }

        public class TypeID
        {
            private List<int> id;

            public List<int> ID { get => id; set => id = value; }
        }

        private string endTime;
        private int numPerPage;
        private int page;
        private string startTime;
        private int timeBase;
        private Etc etc;
        private SiteID siteId;
        private SourceID sourceId;
        private SourcePID sourcePid;
        private SourceType sourceType;
        private Status status;
        private TypeID typeId;

        #region getter setter

        /// <summary>
        /// These five have no attribute, so Newtonsoft uses the property names as they stand; the
        /// times stay strings and are not parsed here.
        /// </summary>
        public string EndTime { get => endTime; set => endTime = value; }
        public int NumPerPage { get => numPerPage; set => numPerPage = value; }
        public int Page { get => page; set => page = value; }
        public string StartTime { get => startTime; set => startTime = value; }
        public int TimeBase { get => timeBase; set => timeBase = value; }

        [JsonProperty(PropertyName = "Etc")]
        public Etc EtcList { get => etc; set => etc = value; }

        [JsonProperty(PropertyName = "SiteID")]
        public SiteID SiteIdList { get => siteId; set => siteId = value; }

        [JsonProperty(PropertyName = "SourceID")]
        public SourceID SourceIdList { get => sourceId; set => sourceId = value; }

        [JsonProperty(PropertyName = "SourcePID")]
        public SourcePID SourcePidList { get => sourcePid; set => sourcePid = value; }

        [JsonProperty(PropertyName = "SourceType")]
        public SourceType SourceTypeList { get => sourceType; set => sourceType = value; }

        [JsonProperty(PropertyName = "Status")]
        public Status StatusList { get => status; set => status = value; }

        /// <summary>
        /// The JSON name is "Type", not "TypeID" like the class, so the two must not be confused
        /// when matching a payload.
        /// </summary>
        [JsonProperty(PropertyName = "Type")]
        public TypeID TypeList { get => typeId; set => typeId = value; }
        #endregion
    }
}
