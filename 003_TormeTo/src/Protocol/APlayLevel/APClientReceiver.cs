/*
 * Decodes one client-to-server message and forwards its fields to the matching callback on the
 * IAPClientReceiver passed to the constructor. The message type is read first; each case then
 * reads its fields in a fixed order that must match the write order in APClientSender, since the
 * reader has no field tags. Composite values (EntityList, APDateTime) deserialize themselves from
 * the same reader. Each callback is invoked only after all of its message's fields have been read.
 */
using TormeTo;
using TormeTo.Logging;
using TormeTo.DataTypes;
using TormeTo.Protocol;
using TormeTo.Protocol.APlayLevel;
using TormeTo.Protocol.PrilaVikLevel;


namespace TormeTo.Protocol.APlayLevel
{
	/// <summary>
	/// Receive messages sent by a client to a server.
	/// </summary>
	public class APClientReceiver : IProtocolReceiver
	{
		private static readonly ILogger logger_ = LogManager.GetLogger("APlay.Server.C2S");
		/// <summary>
		/// Target of every decoded message; receive calls exactly one of its methods per recognized
		/// type.
		/// </summary>
		private IAPClientReceiver APClientReceiver_;

		public APClientReceiver(IAPClientReceiver APClientReceiver__)
		{
			APClientReceiver_ = APClientReceiver__;
		}

		public void receive(MessageReader reader_)
		{
			// The type must be consumed before any field; it selects which fixed layout the rest
			// of the message follows.
			ushort type = reader_.readMessageType();
			// There is no default case: an unrecognized type returns without reading the payload
			// or calling any callback.
			switch (type)
			{
				case (ushort)E_ClientToServer.Hello:  
				{
					string APVersion__ = null;
					string ProtocolHash__ = null;
					byte Role__ = 0;
					
					// Layout: version string, hash string, then a one-byte role, mirroring
					// prepareHello.
					APVersion__ = reader_.read_String();
					ProtocolHash__ = reader_.read_String();
					Role__ = reader_.read_uint8();
					
					APClientReceiver_.onHello(APVersion__, ProtocolHash__, Role__);
					break;
				}
				case (ushort)E_ClientToServer.SharedFieldEvent:  
				{
					ulong Entity__ = 0;
					ushort Field__ = 0;
					RawData Data__ = null;
					
					Entity__ = reader_.read_uint64();
					Field__ = reader_.read_uint16();
					Data__ = reader_.read_RawData();
					
					APClientReceiver_.onSharedFieldEvent(Entity__, Field__, Data__);
					break;
				}
				case (ushort)E_ClientToServer.ReturnMessage:  
				{
					uint ReturnId__ = 0;
					uint ServerTarget__ = 0;
					ulong ClientTarget__ = 0;
					RawData Data__ = null;
					
					// Layout: uint32 return id, uint32 server target, uint64 client target, then
					// raw data; swapping any of these reads would misalign every later field.
					ReturnId__ = reader_.read_uint32();
					ServerTarget__ = reader_.read_uint32();
					ClientTarget__ = reader_.read_uint64();
					Data__ = reader_.read_RawData();
					
					APClientReceiver_.onReturnMessage(ReturnId__, ServerTarget__, ClientTarget__, Data__);
					break;
				}
				case (ushort)E_ClientToServer.StaticSharedFieldEvent:  
				{
					ushort TypeId__ = 0;
					ushort Field__ = 0;
					RawData Data__ = null;
					
					TypeId__ = reader_.read_uint16();
					Field__ = reader_.read_uint16();
					Data__ = reader_.read_RawData();
					
					APClientReceiver_.onStaticSharedFieldEvent(TypeId__, Field__, Data__);
					break;
				}
				case (ushort)E_ClientToServer.SharedEntitySubscribe:  
				{
					ulong Entity__ = 0;
					
					Entity__ = reader_.read_uint64();
					
					APClientReceiver_.onSharedEntitySubscribe(Entity__);
					break;
				}
				case (ushort)E_ClientToServer.SharedEntityUnsubscribe:  
				{
					ulong Entity__ = 0;
					
					Entity__ = reader_.read_uint64();
					
					APClientReceiver_.onSharedEntityUnsubscribe(Entity__);
					break;
				}
				case (ushort)E_ClientToServer.SharedEntityUnsubscribeAll:  
				{
					ulong Entity__ = 0;
					EntityList SkippedEntities__ = new EntityList();
					
					Entity__ = reader_.read_uint64();
					// The list reads its own encoding from the stream right after the entity id,
					// matching prepareSharedEntityUnsubscribeAll.
					SkippedEntities__.readFromStream(reader_);
					
					APClientReceiver_.onSharedEntityUnsubscribeAll(Entity__, SkippedEntities__);
					break;
				}
				case (ushort)E_ClientToServer.RequestLazyEntity:  
				{
					ulong Entity__ = 0;
					
					Entity__ = reader_.read_uint64();
					
					APClientReceiver_.onRequestLazyEntity(Entity__);
					break;
				}
				case (ushort)E_ClientToServer.RequestSearchable:  
				{
					ushort Type__ = 0;
					string Key__ = null;
					
					Type__ = reader_.read_uint16();
					Key__ = reader_.read_String();
					
					APClientReceiver_.onRequestSearchable(Type__, Key__);
					break;
				}
				case (ushort)E_ClientToServer.RequestCreateSharedEntity:  
				{
					ulong Entity__ = 0;
					ushort Type__ = 0;
					RawData Data__ = null;
					
					Entity__ = reader_.read_uint64();
					Type__ = reader_.read_uint16();
					Data__ = reader_.read_RawData();
					
					APClientReceiver_.onRequestCreateSharedEntity(Entity__, Type__, Data__);
					break;
				}
				case (ushort)E_ClientToServer.RequestIdRange:  
				{
					
					
					// RequestIdRange carries no payload beyond its type, so the callback takes no
					// arguments.
					APClientReceiver_.onRequestIdRange();
					break;
				}
				case (ushort)E_ClientToServer.NTPRequest:  
				{
					APDateTime T0__ = new APDateTime();
					
					// The timestamp is deserialized by APDateTime itself into a fresh instance.
					T0__.readFromStream(reader_);
					
					APClientReceiver_.onNTPRequest(T0__);
					break;
				}
				case (ushort)E_ClientToServer.Ping:  
				{
					
					
					APClientReceiver_.onPing();
					break;
				}
				case (ushort)E_ClientToServer.RecordEvent:  
				{
					RawData Data__ = null;
					
					Data__ = reader_.read_RawData();
					
					APClientReceiver_.onRecordEvent(Data__);
					break;
				}
			}
		}
	}
}
