/*
 * Command holding extra passwords as a list of strings, exposed through a property that alone
 * carries the command marker.
 */
using CommonLib.Json;
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [Serializable]
    public class MultiPasswordInfo : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        public List<string> AdditionalPasswordList
        { 
            get
            {
                return this.m_lstAdditionalPassword;
            }
            set
            {
                // Replaces the list outright, so a null value leaves the getter returning null.
                this.m_lstAdditionalPassword = value;
            }
        }

        private List<string> m_lstAdditionalPassword = new List<string>();
    }
}
