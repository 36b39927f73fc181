/*
 * Carries a list of AUX items for a control command. Each item has an index, type, run status and
 * name, serialized as "ItemList" with per-item keys Index, Type, Status and Name.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    //[NTCIP] ExtAuxCtrl
    [Serializable]
   public class ExtAuxCtrl : BaseCommand
    {
       /// <summary>
       /// Starts as an empty list, so callers can add items without a null check. A payload without
       /// ItemList leaves it empty.
       /// </summary>
       [MessageDistributor(MessageType.Command)]
       [JsonProperty("ItemList")]
       public List<ListItem> m_lstItem = new List<ListItem>();

        [Serializable]
        public class ListItem
        {
            [JsonProperty("Index")]
            [MessageDistributor(MessageType.Command)]
            public uint m_nIndex; //[Req] AUX index. 1~100

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Type")]
            public uint m_nType; //[Req] AUX type. 1(Camera) 2(DVR)

            [JsonProperty("Status")]
            [MessageDistributor(MessageType.Command)]
            public int m_nStatus; //[Req] 0(Stop) 1(Run)

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Name")]
            public string m_strName = "";//[Req] AUX name. Max 1024 char
        }
    }
}
