/*
 * Builds the server-to-server messages of the APlay level, with one pair of static methods for
 * each message kind. Each pair writes a numeric type tag and then that message's fields in a fixed
 * order. The prepare form calls reset on a MessageWriter the caller passes in and fills it. The
 * simplePrepare form fills a new MessageWriter and returns it. Both forms of a pair write the same
 * tag and fields, so a change to one must be copied to the other and to the code that reads the
 * message. Each tag from 0 to 31 is used by exactly one message, but the methods are not in tag
 * order: tags 21 to 31 sit between 4 and 5.
 */
using System;
using TormeTo.Logging;
using TormeTo.DataTypes;
using TormeTo.Protocol.Core.ServerToServerProtocol;
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
public class S2SSender
{
	private static ILogger logger_ = LogManager.GetLogger("APlay.Server.S2S");
	/// <summary>
	/// Tag 0 has tag 1's layout with a time in front. The APDateTime writes itself through its own
	/// writeToStream, and then the 64-bit Id and the one-byte RoleId follow. It is the only message
	/// in this class that carries a time.
	/// </summary>
	public static void prepareIntroductionCompleteByMaster(APDateTime SyncedTime__, System.UInt64 Id__, System.Byte RoleId__, MessageWriter writer_)
	{
		// Resetting before the tag is what separates the prepare form from simplePrepare, which
		// starts from a new writer instead. Every prepare method in the class begins this way.
		writer_.reset();
		writer_.writeMessageType(0);
		SyncedTime__.writeToStream(writer_);
		writer_.write_uint64(Id__);
		writer_.write_uint8(RoleId__);
	}
	/// <summary>
	/// Writes the same tag and fields as prepareIntroductionCompleteByMaster into a writer created
	/// here. The caller then owns that writer.
	/// </summary>
	public static MessageWriter simplePrepareIntroductionCompleteByMaster(APDateTime SyncedTime__, System.UInt64 Id__, System.Byte RoleId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(0);
		SyncedTime__.writeToStream(writer_);
		writer_.write_uint64(Id__);
		writer_.write_uint8(RoleId__);
		return writer_;
	}
	/// <summary>
	/// Tag 1: a 64-bit Id and then a one-byte RoleId, with no time.
	/// </summary>
	public static void prepareIntroductionComplete(System.UInt64 Id__, System.Byte RoleId__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(1);
		writer_.write_uint64(Id__);
		writer_.write_uint8(RoleId__);
	}
	public static MessageWriter simplePrepareIntroductionComplete(System.UInt64 Id__, System.Byte RoleId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(1);
		writer_.write_uint64(Id__);
		writer_.write_uint8(RoleId__);
		return writer_;
	}
	/// <summary>
	/// Tag 2 carries only the 64-bit entity id.
	/// </summary>
	public static void prepareRequestEntity(System.UInt64 entityId__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(2);
		writer_.write_uint64(entityId__);
	}
	public static MessageWriter simplePrepareRequestEntity(System.UInt64 entityId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(2);
		writer_.write_uint64(entityId__);
		return writer_;
	}
	/// <summary>
	/// Tag 3 writes oldId before newId. Both are 64-bit, so swapped arguments still produce a
	/// well-formed message. For example, (5, 9) writes tag 3, then 5, then 9, and a reader that
	/// reads in that order takes 5 as the old id.
	/// </summary>
	public static void prepareReplacedEntityId(System.UInt64 oldId__, System.UInt64 newId__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(3);
		writer_.write_uint64(oldId__);
		writer_.write_uint64(newId__);
	}
	public static MessageWriter simplePrepareReplacedEntityId(System.UInt64 oldId__, System.UInt64 newId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(3);
		writer_.write_uint64(oldId__);
		writer_.write_uint64(newId__);
		return writer_;
	}
	/// <summary>
	/// Tag 4: a 32-bit ReturnId and then a RawData payload. write_RawData writes the payload as a
	/// single value.
	/// </summary>
	public static void prepareReturnMessage(System.UInt32 ReturnId__, RawData Data__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(4);
		writer_.write_uint32(ReturnId__);
		writer_.write_RawData(Data__);
	}
	public static MessageWriter simplePrepareReturnMessage(System.UInt32 ReturnId__, RawData Data__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(4);
		writer_.write_uint32(ReturnId__);
		writer_.write_RawData(Data__);
		return writer_;
	}
	/// <summary>
	/// Tags 21 to 28 form a keyed family. Request is 21 for a string key and 22 for a long key.
	/// Answer is 23 and 24. Register is 25 and 27. Deregister is 26 and 28. In every one of them
	/// the key comes first and the 16-bit type follows it.
	/// </summary>
	public static void prepareRequestS2SByString(System.String key__, System.UInt16 type__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(21);
		writer_.write_String(key__);
		writer_.write_uint16(type__);
	}
	public static MessageWriter simplePrepareRequestS2SByString(System.String key__, System.UInt16 type__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(21);
		writer_.write_String(key__);
		writer_.write_uint16(type__);
		return writer_;
	}
	/// <summary>
	/// The long key is a signed Int64 written with write_int64, while the entity ids elsewhere in
	/// this class are unsigned.
	/// </summary>
	public static void prepareRequestS2SByLong(System.Int64 key__, System.UInt16 type__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(22);
		writer_.write_int64(key__);
		writer_.write_uint16(type__);
	}
	public static MessageWriter simplePrepareRequestS2SByLong(System.Int64 key__, System.UInt16 type__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(22);
		writer_.write_int64(key__);
		writer_.write_uint16(type__);
		return writer_;
	}
	/// <summary>
	/// Tag 23 repeats the key and type of tag 21 and then adds the 64-bit foundId.
	/// </summary>
	public static void prepareAnswerS2SForString(System.String key__, System.UInt16 type__, System.UInt64 foundId__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(23);
		writer_.write_String(key__);
		writer_.write_uint16(type__);
		writer_.write_uint64(foundId__);
	}
	public static MessageWriter simplePrepareAnswerS2SForString(System.String key__, System.UInt16 type__, System.UInt64 foundId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(23);
		writer_.write_String(key__);
		writer_.write_uint16(type__);
		writer_.write_uint64(foundId__);
		return writer_;
	}
	/// <summary>
	/// Tag 24 is the long-key form of tag 23: an int64 key, the 16-bit type, and then the 64-bit
	/// foundId.
	/// </summary>
	public static void prepareAnswerS2SForLong(System.Int64 key__, System.UInt16 type__, System.UInt64 foundId__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(24);
		writer_.write_int64(key__);
		writer_.write_uint16(type__);
		writer_.write_uint64(foundId__);
	}
	public static MessageWriter simplePrepareAnswerS2SForLong(System.Int64 key__, System.UInt16 type__, System.UInt64 foundId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(24);
		writer_.write_int64(key__);
		writer_.write_uint16(type__);
		writer_.write_uint64(foundId__);
		return writer_;
	}
	/// <summary>
	/// Tag 25 adds the 64-bit entityId after the key and type. Its long-key form, tag 27, has the
	/// same layout.
	/// </summary>
	public static void prepareRegisterS2SEntityForString(System.String key__, System.UInt16 type__, System.UInt64 entityId__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(25);
		writer_.write_String(key__);
		writer_.write_uint16(type__);
		writer_.write_uint64(entityId__);
	}
	public static MessageWriter simplePrepareRegisterS2SEntityForString(System.String key__, System.UInt16 type__, System.UInt64 entityId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(25);
		writer_.write_String(key__);
		writer_.write_uint16(type__);
		writer_.write_uint64(entityId__);
		return writer_;
	}
	/// <summary>
	/// Tag 26 carries only the key and type, with no entity id. Tag 28 is its long-key form.
	/// </summary>
	public static void prepareDeRegisterS2SEntityForString(System.String key__, System.UInt16 type__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(26);
		writer_.write_String(key__);
		writer_.write_uint16(type__);
	}
	public static MessageWriter simplePrepareDeRegisterS2SEntityForString(System.String key__, System.UInt16 type__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(26);
		writer_.write_String(key__);
		writer_.write_uint16(type__);
		return writer_;
	}
	public static void prepareRegisterS2SEntityForLong(System.Int64 key__, System.UInt16 type__, System.UInt64 entityId__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(27);
		writer_.write_int64(key__);
		writer_.write_uint16(type__);
		writer_.write_uint64(entityId__);
	}
	public static MessageWriter simplePrepareRegisterS2SEntityForLong(System.Int64 key__, System.UInt16 type__, System.UInt64 entityId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(27);
		writer_.write_int64(key__);
		writer_.write_uint16(type__);
		writer_.write_uint64(entityId__);
		return writer_;
	}
	public static void prepareDeRegisterS2SEntityForLong(System.Int64 key__, System.UInt16 type__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(28);
		writer_.write_int64(key__);
		writer_.write_uint16(type__);
	}
	public static MessageWriter simplePrepareDeRegisterS2SEntityForLong(System.Int64 key__, System.UInt16 type__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(28);
		writer_.write_int64(key__);
		writer_.write_uint16(type__);
		return writer_;
	}
	/// <summary>
	/// Tags 29 and 30 share one layout: a 64-bit clientId and then a one-byte role. Only the tag
	/// tells a ClientConnected message from a SetClientRole message.
	/// </summary>
	public static void prepareClientConnected(System.UInt64 clientId__, System.Byte Role__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(29);
		writer_.write_uint64(clientId__);
		writer_.write_uint8(Role__);
	}
	public static MessageWriter simplePrepareClientConnected(System.UInt64 clientId__, System.Byte Role__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(29);
		writer_.write_uint64(clientId__);
		writer_.write_uint8(Role__);
		return writer_;
	}
	public static void prepareSetClientRole(System.UInt64 clientId__, System.Byte Role__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(30);
		writer_.write_uint64(clientId__);
		writer_.write_uint8(Role__);
	}
	public static MessageWriter simplePrepareSetClientRole(System.UInt64 clientId__, System.Byte Role__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(30);
		writer_.write_uint64(clientId__);
		writer_.write_uint8(Role__);
		return writer_;
	}
	/// <summary>
	/// Tag 31 carries only the 64-bit clientId.
	/// </summary>
	public static void prepareClientDisconnected(System.UInt64 clientId__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(31);
		writer_.write_uint64(clientId__);
	}
	public static MessageWriter simplePrepareClientDisconnected(System.UInt64 clientId__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(31);
		writer_.write_uint64(clientId__);
		return writer_;
	}
	/// <summary>
	/// Tag 5: the 64-bit entity id, a 16-bit type, and then a RawData payload.
	/// </summary>
	public static void prepareIntroduceSharedEntity(System.UInt64 Entity__, System.UInt16 Type__, RawData Data__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(5);
		writer_.write_uint64(Entity__);
		writer_.write_uint16(Type__);
		writer_.write_RawData(Data__);
	}
	public static MessageWriter simplePrepareIntroduceSharedEntity(System.UInt64 Entity__, System.UInt16 Type__, RawData Data__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(5);
		writer_.write_uint64(Entity__);
		writer_.write_uint16(Type__);
		writer_.write_RawData(Data__);
		return writer_;
	}
	/// <summary>
	/// Tag 6 writes the entity id and then three lists, each serialized by its own writeToStream.
	/// The order is owner clients, then introduced clients, then introduced servers. A reader has
	/// to take them in the same order, because nothing in the message marks where one list ends.
	/// </summary>
	public static void prepareTakeOverEntity(System.UInt64 Entity__, ClientList OwnerClients__, ClientList IntroducedClients__, ServerList IntroducedServers__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(6);
		writer_.write_uint64(Entity__);
		OwnerClients__.writeToStream(writer_);
		IntroducedClients__.writeToStream(writer_);
		IntroducedServers__.writeToStream(writer_);
	}
	public static MessageWriter simplePrepareTakeOverEntity(System.UInt64 Entity__, ClientList OwnerClients__, ClientList IntroducedClients__, ServerList IntroducedServers__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(6);
		writer_.write_uint64(Entity__);
		OwnerClients__.writeToStream(writer_);
		IntroducedClients__.writeToStream(writer_);
		IntroducedServers__.writeToStream(writer_);
		return writer_;
	}
	/// <summary>
	/// Tag 7: the 64-bit entity id, a 16-bit field number, and then a RawData payload.
	/// </summary>
	public static void prepareSharedFieldEvent(System.UInt64 Entity__, System.UInt16 Field__, RawData Data__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(7);
		writer_.write_uint64(Entity__);
		writer_.write_uint16(Field__);
		writer_.write_RawData(Data__);
	}
	public static MessageWriter simplePrepareSharedFieldEvent(System.UInt64 Entity__, System.UInt16 Field__, RawData Data__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(7);
		writer_.write_uint64(Entity__);
		writer_.write_uint16(Field__);
		writer_.write_RawData(Data__);
		return writer_;
	}
	/// <summary>
	/// Tags 8 to 13 are three add/remove pairs: owner 8/9, member 10/11, and group 12/13. All six
	/// write the entity id and then a second 64-bit id. Because both values are uint64, swapping
	/// the two arguments still writes a valid message. For example, (7, 3) writes tag 8, then 7,
	/// then 3.
	/// </summary>
	public static void prepareSharedEntityAddOwner(System.UInt64 Entity__, System.UInt64 Client__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(8);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
	}
	public static MessageWriter simplePrepareSharedEntityAddOwner(System.UInt64 Entity__, System.UInt64 Client__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(8);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
		return writer_;
	}
	public static void prepareSharedEntityRemoveOwner(System.UInt64 Entity__, System.UInt64 Client__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(9);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
	}
	public static MessageWriter simplePrepareSharedEntityRemoveOwner(System.UInt64 Entity__, System.UInt64 Client__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(9);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
		return writer_;
	}
	public static void prepareSharedEntityMemberAdd(System.UInt64 Entity__, System.UInt64 Member__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(10);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Member__);
	}
	public static MessageWriter simplePrepareSharedEntityMemberAdd(System.UInt64 Entity__, System.UInt64 Member__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(10);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Member__);
		return writer_;
	}
	public static void prepareSharedEntityMemberRemove(System.UInt64 Entity__, System.UInt64 Member__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(11);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Member__);
	}
	public static MessageWriter simplePrepareSharedEntityMemberRemove(System.UInt64 Entity__, System.UInt64 Member__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(11);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Member__);
		return writer_;
	}
	public static void prepareSharedEntityJoinGroup(System.UInt64 Entity__, System.UInt64 Group__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(12);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Group__);
	}
	public static MessageWriter simplePrepareSharedEntityJoinGroup(System.UInt64 Entity__, System.UInt64 Group__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(12);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Group__);
		return writer_;
	}
	public static void prepareSharedEntityLeaveGroup(System.UInt64 Entity__, System.UInt64 Group__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(13);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Group__);
	}
	public static MessageWriter simplePrepareSharedEntityLeaveGroup(System.UInt64 Entity__, System.UInt64 Group__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(13);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Group__);
		return writer_;
	}
	/// <summary>
	/// Tags 14 to 19 each write the entity id first. The client variants (14, 16, 17) follow it
	/// with a 64-bit client id. The server variants (15, 18, 19) follow it with a 32-bit server id,
	/// the same width ServerInfo uses for Id.
	/// </summary>
	public static void prepareIIntroducedEntityForClient(System.UInt64 Entity__, System.UInt64 Client__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(14);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
	}
	public static MessageWriter simplePrepareIIntroducedEntityForClient(System.UInt64 Entity__, System.UInt64 Client__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(14);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
		return writer_;
	}
	/// <summary>
	/// Tag 15 writes a uint32 after the uint64 entity id. For example, (7, 3) writes tag 15, then 7
	/// as a uint64, then 3 as a uint32.
	/// </summary>
	public static void prepareIIntroducedEntityForServer(System.UInt64 Entity__, System.UInt32 Server__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(15);
		writer_.write_uint64(Entity__);
		writer_.write_uint32(Server__);
	}
	public static MessageWriter simplePrepareIIntroducedEntityForServer(System.UInt64 Entity__, System.UInt32 Server__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(15);
		writer_.write_uint64(Entity__);
		writer_.write_uint32(Server__);
		return writer_;
	}
	public static void prepareIsIntroducedEntityForClient(System.UInt64 Entity__, System.UInt64 Client__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(16);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
	}
	public static MessageWriter simplePrepareIsIntroducedEntityForClient(System.UInt64 Entity__, System.UInt64 Client__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(16);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
		return writer_;
	}
	public static void prepareNoLongerIntroducedEntityForClient(System.UInt64 Entity__, System.UInt64 Client__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(17);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
	}
	public static MessageWriter simplePrepareNoLongerIntroducedEntityForClient(System.UInt64 Entity__, System.UInt64 Client__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(17);
		writer_.write_uint64(Entity__);
		writer_.write_uint64(Client__);
		return writer_;
	}
	public static void prepareIsIntroducedEntityForServer(System.UInt64 Entity__, System.UInt32 Server__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(18);
		writer_.write_uint64(Entity__);
		writer_.write_uint32(Server__);
	}
	public static MessageWriter simplePrepareIsIntroducedEntityForServer(System.UInt64 Entity__, System.UInt32 Server__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(18);
		writer_.write_uint64(Entity__);
		writer_.write_uint32(Server__);
		return writer_;
	}
	public static void prepareNoLongerIntroducedEntityForServer(System.UInt64 Entity__, System.UInt32 Server__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(19);
		writer_.write_uint64(Entity__);
		writer_.write_uint32(Server__);
	}
	public static MessageWriter simplePrepareNoLongerIntroducedEntityForServer(System.UInt64 Entity__, System.UInt32 Server__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(19);
		writer_.write_uint64(Entity__);
		writer_.write_uint32(Server__);
		return writer_;
	}
	/// <summary>
	/// Tag 20 carries only the 64-bit entity id.
	/// </summary>
	public static void prepareILostInterestInEntity(System.UInt64 Entity__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(20);
		writer_.write_uint64(Entity__);
	}
	public static MessageWriter simplePrepareILostInterestInEntity(System.UInt64 Entity__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(20);
		writer_.write_uint64(Entity__);
		return writer_;
	}
}
}
