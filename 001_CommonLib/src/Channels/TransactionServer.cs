/*
 * Component of type TRANSACTION_SERVER holding a session ID tagged for the MessageDistributor
 * Status category; Copy is shallow and shares any reference fields.
 */
using System;
using CommonLib.Json;

namespace CommonLib.Channels
{
	public class TransactionServer : BaseComponent
	{
		protected string m_strSessionID;

		public TransactionServer(Guid uuid, Guid parent_uuid)
			: base(uuid, parent_uuid, CHANNEL_TYPE.TRANSACTION_SERVER)
		{
		}

		public TransactionServer Copy()
		{
			return (TransactionServer)this.MemberwiseClone();
		}

		[MessageDistributor(MessageType.Status)]
		public string SessionID
		{
			get { return m_strSessionID; }
			set { m_strSessionID = value; }
		}
	}
}
