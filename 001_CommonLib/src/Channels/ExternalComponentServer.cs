/*
 * Component of type EXTERNAL_COMPONENT_SERVER; Copy returns a shallow MemberwiseClone that shares
 * any reference fields with the original.
 */
using System;

namespace CommonLib.Channels
{
	public class ExternalComponentServer : BaseComponent
	{	
		public ExternalComponentServer(Guid uuid, Guid parent_uuid)
			: base (uuid, parent_uuid, CHANNEL_TYPE.EXTERNAL_COMPONENT_SERVER)
		{ 

		}

		public ExternalComponentServer Copy()
		{
			return (ExternalComponentServer)this.MemberwiseClone();
		}
	}
}
