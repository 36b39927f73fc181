/*
 * Handles JSON for BaseObj types in both directions. On writing, JsonContractResolver limits
 * output to members tagged with a MessageDistributor whose MessageType bits overlap its own, so
 * one class yields a different view per message type. On reading, JsonObjectConverter buffers each
 * object and reads its TypeName property to pick a concrete class. The serializer then fills that
 * instance from the same JSON.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace CommonLib.Json
{
	/// <summary>
	/// Tags a field or property with the MessageType flags it belongs to. AllowMultiple keeps its
	/// default of false, so a member carries at most one tag.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MessageDistributor : Attribute
	{
		public MessageDistributor(MessageType type)
		{
			messageType = type;
		}
		public MessageType messageType { get; private set; }
	}

	/// <summary>
	/// Json.NET caches contracts per resolver instance, so reusing one resolver for a MessageType
	/// avoids repeating the reflection below.
	/// </summary>
	public class JsonContractResolver : DefaultContractResolver
	{
		private readonly MessageDistributor distributor;

		public JsonContractResolver(MessageType messageType)
		{
			distributor = new MessageDistributor(messageType);
		}

		protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
		{
			// first get the default properties
			IList<JsonProperty> properties = base.CreateProperties(type, memberSerialization);

			// need a new property list to try out
			List<JsonProperty> propertyOverrides = new List<JsonProperty>();

			foreach (JsonProperty prop in properties)
			{
				// GetMember(string) searches public members only. A property is left out when its
				// name matches no public member or when it matches more than one.
				var member = type.GetMember(prop.UnderlyingName);

				if (member.Length == 1)
				{
					// Inherited tags count because the inherit flag is true.
					Attribute[] attributeArray = (Attribute[])member[0].GetCustomAttributes(typeof(MessageDistributor), true);
					if (attributeArray.Length > 0)
					{
						if (attributeArray[0] is MessageDistributor)
						{
							MessageDistributor distributorFlag = (MessageDistributor)attributeArray[0];
							// Bitwise overlap test: a member tagged 0b0110 is kept by a resolver
							// built with 0b0100, since the AND is 0b0100. A resolver built with
							// 0b0001 drops it, since the AND is 0.
							if ((distributorFlag.messageType & distributor.messageType) != 0)
								propertyOverrides.Add(prop);
						}
					}
				}
			}

			// Untagged members never appear in the output, and kept properties retain the base
			// order.
			return propertyOverrides;
		}
	}

	/// <summary>
	/// Read-only converter base: subclasses choose the object to create from the loaded JSON, and
	/// the serializer then fills it in.
	/// </summary>
	public abstract class JsonCreationConverter<T> : JsonConverter
	{
		protected abstract T Create(Type objectType, JObject jsonObject);

		public override bool CanConvert(Type objectType)
		{
			// Claims T and every type assignable to it, so nested members of those types also pass
			// through ReadJson.
			return typeof(T).IsAssignableFrom(objectType);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// A JSON null maps to a null reference without calling Create.
			if (reader.TokenType == JsonToken.Null)
				return null;

			// The whole object is buffered first because the type marker must be read before any
			// instance exists.
			JObject jo = JObject.Load(reader);

			T target = Create(objectType, jo);

			// Populate reads from a fresh reader over the buffered JObject and sets the members
			// the JSON names, overriding constructor defaults. Nested values of BaseObj types come
			// back through this converter.
			serializer.Populate(jo.CreateReader(), target);

			return target;
		}

		public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
		{
			// CanWrite is not overridden, so serializing a BaseObj with this converter registered
			// ends here with NotSupportedException.
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Maps the TypeName string in incoming JSON to a concrete BaseObj subclass.
	/// </summary>
	public class JsonObjectConverter : JsonCreationConverter<BaseObj>
	{
		protected override BaseObj Create(Type objectType, JObject jsonObject)
		{
			// Every object must carry a TypeName property: without one, the indexer returns null
			// and ToString throws NullReferenceException.
			string strTypeName = jsonObject["TypeName"].ToString();
			// Names are compared with Type.Name, case-sensitively and without namespace, and the
			// first equal name wins. Channel and entity types get Guid.Empty and NONE constructor
			// arguments, and Populate later sets whatever members the JSON supplies. For example,
			// TypeName "Camera" passes the earlier checks, builds new Camera(Guid.Empty,
			// Guid.Empty), and ReadJson then fills it. A class with no branch here is not
			// recognised.
			if (strTypeName == typeof(CommonLib.Channels.BaseComponent).Name)
				return new CommonLib.Channels.BaseComponent(Guid.Empty, Guid.Empty, CHANNEL_TYPE.NONE);
			else if (strTypeName == typeof(CommonLib.Channels.BaseChannel).Name)
				return new CommonLib.Channels.BaseChannel(Guid.Empty, Guid.Empty, CHANNEL_TYPE.NONE);
			else if (strTypeName == typeof(CommonLib.Channels.ManagementServer).Name)
				return new CommonLib.Channels.ManagementServer(Guid.Empty, Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Channels.MediaGateway).Name)
				return new CommonLib.Channels.MediaGateway(Guid.Empty, Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Channels.Recorder).Name)
				return new CommonLib.Channels.Recorder(Guid.Empty, Guid.Empty, CommonLib.Channels.RECORDER_TYPE.NONE);
			else if (strTypeName == typeof(CommonLib.Channels.Camera).Name)
				return new CommonLib.Channels.Camera(Guid.Empty, Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Channels.Sensor).Name)
				return new CommonLib.Channels.Sensor(Guid.Empty, Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Channels.Relay).Name)
				return new CommonLib.Channels.Relay(Guid.Empty, Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Channels.Epos).Name)
				return new CommonLib.Channels.Epos(Guid.Empty, Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Channels.Entities.LiveVideoEntity).Name)
				return new CommonLib.Channels.Entities.LiveVideoEntity(Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Channels.Entities.PlaybackVideoEntity).Name)
				return new CommonLib.Channels.Entities.PlaybackVideoEntity(Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Channels.Entities.TalkEntity).Name)
				return new CommonLib.Channels.Entities.TalkEntity(Guid.Empty);
			else if (strTypeName == typeof(CommonLib.Control.LogInMedia).Name)
				return new CommonLib.Control.LogInMedia();
			else if (strTypeName == typeof(CommonLib.Control.MediaReq).Name)
				return new CommonLib.Control.MediaReq();
			else if (strTypeName == typeof(CommonLib.Control.MediaCtrl).Name)
				return new CommonLib.Control.MediaCtrl();
			else if (strTypeName == typeof(CommonLib.Control.MediaTalkCtrl).Name)
				return new CommonLib.Control.MediaTalkCtrl();
			else if (strTypeName == typeof(CommonLib.Control.TalkInfo).Name)
				return new CommonLib.Control.TalkInfo();
			else if (strTypeName == typeof(CommonLib.Control.DeviceIpScan).Name)
				return new CommonLib.Control.DeviceIpScan();
			else if (strTypeName == typeof(CommonLib.Control.DeviceIpInstall).Name)
				return new CommonLib.Control.DeviceIpInstall();
			else if (strTypeName == typeof(CommonLib.Control.VideoInfo).Name)
				return new CommonLib.Control.VideoInfo();
			else if (strTypeName == typeof(CommonLib.Control.VideoProfile).Name)
				return new CommonLib.Control.VideoProfile();
			else if (strTypeName == typeof(CommonLib.Control.VideoProfileInfo).Name)
				return new CommonLib.Control.VideoProfileInfo();
			else if (strTypeName == typeof(CommonLib.Control.IVRuleInfo).Name)
				return new CommonLib.Control.IVRuleInfo();
			else if (strTypeName == typeof(CommonLib.Control.SearchAuthority).Name)
				return new CommonLib.Control.SearchAuthority();
			else if (strTypeName == typeof(CommonLib.Control.SearchTime).Name)
				return new CommonLib.Control.SearchTime();
			else if (strTypeName == typeof(CommonLib.Control.SearchOverlapTrack).Name)
				return new CommonLib.Control.SearchOverlapTrack();
			else if (strTypeName == typeof(CommonLib.Control.SearchMotionGrid).Name)
				return new CommonLib.Control.SearchMotionGrid();
			else if (strTypeName == typeof(CommonLib.Control.SearchMotion).Name)
				return new CommonLib.Control.SearchMotion();
			else if (strTypeName == typeof(CommonLib.Control.ForensicSearch).Name)
				return new CommonLib.Control.ForensicSearch();
			else if (strTypeName == typeof(CommonLib.Control.HeatmapGrid).Name)
				return new CommonLib.Control.HeatmapGrid();
			else if (strTypeName == typeof(CommonLib.Control.HeatmapGridSearchQuery).Name)
				return new CommonLib.Control.HeatmapGridSearchQuery();
			else if (strTypeName == typeof(CommonLib.Control.PosSearchQuery).Name)
				return new CommonLib.Control.PosSearchQuery();
			else if (strTypeName == typeof(CommonLib.Control.PosSearchResult).Name)
				return new CommonLib.Control.PosSearchResult();
			else if (strTypeName == typeof(CommonLib.Control.PtzCtrl).Name)
				return new CommonLib.Control.PtzCtrl();
			else if (strTypeName == typeof(CommonLib.Control.AlarmOutCtrl).Name)
				return new CommonLib.Control.AlarmOutCtrl();
			else if (strTypeName == typeof(CommonLib.Control.ExtAuxCtrl).Name)
				return new CommonLib.Control.ExtAuxCtrl();
			else if (strTypeName == typeof(CommonLib.Control.DayNightCtrl).Name)
				return new CommonLib.Control.DayNightCtrl();
			else if (strTypeName == typeof(CommonLib.Control.DefogCtrl).Name)
				return new CommonLib.Control.DefogCtrl();
			else if (strTypeName == typeof(CommonLib.Control.SmAssignInfo).Name)
				return new CommonLib.Control.SmAssignInfo();
			else if (strTypeName == typeof(CommonLib.Control.PowerCtrl).Name)
				return new CommonLib.Control.PowerCtrl();
			else if (strTypeName == typeof(CommonLib.Control.AutotrackingOptions).Name)
				return new CommonLib.Control.AutotrackingOptions();
			else if (strTypeName == typeof(CommonLib.Control.AutotrackingControl).Name)
				return new CommonLib.Control.AutotrackingControl();
			else if (strTypeName == typeof(CommonLib.Control.Autotracking).Name)
				return new CommonLib.Control.Autotracking();
			else if (strTypeName == typeof(CommonLib.Control.ImageFocusControl).Name)
				return new CommonLib.Control.ImageFocusControl();
			else if (strTypeName == typeof(CommonLib.Control.ImageEnhancementOptions).Name)
				return new CommonLib.Control.ImageEnhancementOptions();
			else if (strTypeName == typeof(CommonLib.Control.ImageEnhancement).Name)
				return new CommonLib.Control.ImageEnhancement();
			else if (strTypeName == typeof(CommonLib.Control.ImageCameraOptions).Name)
				return new CommonLib.Control.ImageCameraOptions();
			else if (strTypeName == typeof(CommonLib.Control.ImageCamera).Name)
				return new CommonLib.Control.ImageCamera();
			else if (strTypeName == typeof(CommonLib.Control.ImageFocusOptions).Name)
				return new CommonLib.Control.ImageFocusOptions();
			else if (strTypeName == typeof(CommonLib.Control.Bookmark).Name)
				return new CommonLib.Control.Bookmark();
			else if (strTypeName == typeof(CommonLib.Control.BookmarkQuery).Name)
				return new CommonLib.Control.BookmarkQuery();
			else if (strTypeName == typeof(CommonLib.Control.Thumbnail).Name)
				return new CommonLib.Control.Thumbnail();
			else if (strTypeName == typeof(CommonLib.Control.OpenAppList).Name)
				return new CommonLib.Control.OpenAppList();
			else if (strTypeName == typeof(CommonLib.Control.SwUpgrade).Name)
				return new CommonLib.Control.SwUpgrade();
			else if (strTypeName == typeof(CommonLib.Control.CfgImport).Name)
				return new CommonLib.Control.CfgImport();
			else if (strTypeName == typeof(CommonLib.Control.CfgExport).Name)
				return new CommonLib.Control.CfgExport();
			else if (strTypeName == typeof(CommonLib.Control.MediaServerConfig).Name)
				return new CommonLib.Control.MediaServerConfig();
			else if (strTypeName == typeof(CommonLib.Control.HeartBeat).Name)
				return new CommonLib.Control.HeartBeat();
			else if (strTypeName == typeof(CommonLib.Control.MulticastInfo).Name)
				return new CommonLib.Control.MulticastInfo();
			else if (strTypeName == typeof(CommonLib.Control.DdnsRegister).Name)
				return new CommonLib.Control.DdnsRegister();
			else if (strTypeName == typeof(CommonLib.Control.SnmpInfo).Name)
				return new CommonLib.Control.SnmpInfo();
			else if (strTypeName == typeof(CommonLib.Control.CodecInfo).Name)
				return new CommonLib.Control.CodecInfo();
			else if (strTypeName == typeof(CommonLib.Control.CameraResolution).Name)
				return new CommonLib.Control.CameraResolution();
			else if (strTypeName == typeof(CommonLib.Control.VideoSetInfo).Name)
				return new CommonLib.Control.VideoSetInfo();
			else if (strTypeName == typeof(CommonLib.Control.MultiPasswordInfo).Name)
				return new CommonLib.Control.MultiPasswordInfo();
			else if (strTypeName == typeof(CommonLib.Control.DdnsTest).Name)
				return new CommonLib.Control.DdnsTest();

			// Any name not listed above reaches here. The message goes to Trace listeners, and
			// reading continues rather than failing.
			Trace.WriteLine(string.Format("[ERROR] JsonObjectConverter.Create : {0} class is not implemented", strTypeName));
			// Populate then sets only members that BaseObj itself declares, so data specific to
			// the unknown class has no target. Callers expecting a subclass get a plain BaseObj.
			return new BaseObj();
		}
	}
}
