/*
 * Models a workflow message result in two parts: MetaInfo with summary data, and EventMessageList,
 * which wraps a list of LogMessageStubModel entries. The summary holds an event count, a limit, a
 * result end time string, per-type event counts and keyword counts. None of the counts are derived
 * from or checked against the message list; they are only carried as set.
 */
using System;
using System.Collections.Generic;

namespace WebServiceStubDll
{
    public class WorkFlowMessageStubModel
    {
        public class EventMessageListStubModel
        {
            private List<LogMessageStubModel> message;

            public List<LogMessageStubModel> EventMessage { get => message; set => message = value; }

        }

        public class MetaStubModel
        {
            public class KeywordListInfoStubModel
            {
                public class KeywordStubModel
                {
                    /// <summary>
                    /// The fields are capitalized and the public properties lowercase, the reverse
                    /// of the usual pattern, so the public names are count, type and value.
                    /// </summary>
                    private int Count;
                    private string Type;
                    private string Value;

                    public int count { get => Count; set => Count = value; }

                    public string type { get => Type; set => Type = value; }

                    /// <summary>
                    /// Inside this setter, value is the implicit setter parameter, not the
                    /// property, so the assignment stores the incoming value in the field Value.
                    /// </summary>
                    public string value { get => Value; set => Value = value; }
                }

                private List<KeywordStubModel> keyword;

                public List<KeywordStubModel> Keyword { get => keyword; set => keyword = value; }
            }

            public class EventListInfoStubModel
            {
                public class EventInfoStubModel
                {
                    private int count;
                    private int countOfNew;
                    private int sourceType;
                    private int type;

                    /// <summary>
                    /// Count and CountOfNew are independent ints, and nothing here keeps CountOfNew
                    /// at or below Count.
                    /// </summary>
                    public int Count { get => count; set => count = value; }

                    public int CountOfNew { get => countOfNew; set => countOfNew = value; }

                    public int SourceType { get => sourceType; set => sourceType = value; }

                    public int Type { get => type; set => type = value; }
                }

                private List<EventInfoStubModel> eventInfo;

                public List<EventInfoStubModel> EventInfo { get => eventInfo; set => eventInfo = value; }
            }

            private int eventCount;
            private EventListInfoStubModel eventListInfo;
            private KeywordListInfoStubModel keywordListInfo;
            private int limit;
            private string resultEndTime;

            public int EventCount { get => eventCount; set => eventCount = value; }

            public EventListInfoStubModel EventListInfo { get => eventListInfo; set => eventListInfo = value; }

            public KeywordListInfoStubModel KeywordListInfo { get => keywordListInfo; set => keywordListInfo = value; }

            public int Limit { get => limit; set => limit = value; }

            public string ResultEndTime { get => resultEndTime; set => resultEndTime = value; }
        }

        /// <summary>
        /// These fields have no access modifier, so both are private and can be reached only
        /// through MetaInfo and EventMessageList.
        /// </summary>
        MetaStubModel meta;
        EventMessageListStubModel message;

        public MetaStubModel MetaInfo { get => meta; set => meta = value; }

        public EventMessageListStubModel EventMessageList { get => message; set => message = value; }
    }
}
