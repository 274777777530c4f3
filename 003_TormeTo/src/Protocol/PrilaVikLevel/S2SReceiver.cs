/*
 * Decodes server-to-server messages from a MessageReader and turns each one into a single call on
 * the IS2SReceiver given to the constructor. receive reads a ushort message type, then reads that
 * type's fields in a fixed order and passes them to the matching callback. Messages about one
 * shared entity are first checked with holdsBackEntity on the callback object. While that returns
 * true, the reader is rewound to the start of the message and parked in a per-entity list inside
 * the holdsBackEntity map. When an IntroduceSharedEntity message for that entity arrives, the
 * parked readers are drained and fed back through receive.
 */
using TormeTo.Protocol.APlayLevel;
using TormeTo.Collections;
using TormeTo.Logging;
using TormeTo.DataTypes;
using TormeTo;

/// <summary>
/// 解析サーバーから送られて来るデータの処理。
/// 
/// IS2Sを実装したクラスにサーバーから送られて来るデータを解析してコールバックを呼び出す。
/// </summary>
namespace TormeTo.Protocol.PrilaVikLevel
{
    /// <summary>
    /// One instance owns both the callback target and the table of parked messages. Held-back
    /// messages are therefore replayed only by the same instance that stored them.
    /// </summary>
    public class S2SReceiver : IProtocolReceiver
    {
        private static TormeTo.Logging.ILogger logger_ = TormeTo.Logging.LogManager.GetLogger("PrilaVik.Server.S2S");

        /// <summary>
        /// Receives every decoded message and also decides whether an entity's messages must wait.
        /// Within this class it is assigned only in the constructor.
        /// </summary>
        private IS2SReceiver S2SReceiver_;
        /// <summary>
        /// Holds parked messages, keyed by the uint64 entity id they refer to. The first held-back
        /// message for an entity creates its entry. The entry is removed only when
        /// IntroduceSharedEntity for that id is handled, so an entity that is never introduced
        /// keeps its entry and its parked readers.
        /// </summary>
        private ThreadSafeMap<ulong, HoldBackList> holdsBackEntity;
        public S2SReceiver(IS2SReceiver S2SReceiver__)
        {
            this.S2SReceiver_ = S2SReceiver__;

            // The map starts empty. Nothing is held until one of the hold-back branches in receive
            // adds the first list.
            holdsBackEntity = new ThreadSafeMap<ulong, HoldBackList>();
        }

        /// <summary>
        /// サーバーから送られて来るデータを解析
        /// </summary>
        /// <param name="reader_"></param>
        public void receive(MessageReader reader_)
        {
            // Taken before anything is read, so a held-back message can be rewound to include its
            // type field. A replay through receive needs that type again to choose its case.
            int nowPosition = reader_.getPosition();

            // Every message starts with a ushort type. A type with no case below passes through
            // the switch without any callback and leaves the reader just after the type.
            ushort type = reader_.readMessageType();
            switch (type)
            {
                // On the wire the order is a timestamp, then the uint64 id, then a one-byte role.
                // Reading them in any other order would misparse every field after the first.
                case (ushort)S2SMessageType.Introduction:
                    {
                        APDateTime now = new APDateTime();
                        ulong yourId = 0;
                        byte role = 0;

                        // readFromStream advances the same reader, so the id read next starts
                        // right after the timestamp.
                        now.readFromStream(reader_);
                        yourId = reader_.read_uint64();
                        role = reader_.read_uint8();

                        this.S2SReceiver_.onIntroductionCompleteByMaster(now, yourId, role);
                    }
                    break;
                // Carries only the entity id and role, with no timestamp, and goes to
                // onIntroductionComplete rather than the ByMaster callback.
                case (ushort)S2SMessageType.Introduction2ndRooms:
                    {
                        ulong entityId = 0UL;
                        byte role = 0;
                        
                        entityId = reader_.read_uint64();
                        role = reader_.read_uint8();

                        this.S2SReceiver_.onIntroductionComplete(entityId, role);
                    }
                    break;
                // This case and all cases before IntroduceSharedEntity are delivered at once
                // without consulting holdsBackEntity, even when they carry an entity id.
                case (ushort)S2SMessageType.RequestEntity:
                    {
                        ulong entityId = 0UL;

                        entityId = reader_.read_uint64();

                        this.S2SReceiver_.onRequestEntity(entityId);
                    }
                    break;
                // The old id is read before the new one, and both are uint64. They reach the
                // callback in that same order.
                case (ushort)S2SMessageType.ReplacedEntityId:
                    {
                        ulong oldEntityId = 0UL;
                        ulong newEntityId = 0UL;

                        oldEntityId = reader_.read_uint64();
                        newEntityId = reader_.read_uint64();

                        this.S2SReceiver_.onReplacedEntityId(oldEntityId, newEntityId);
                    }
                    break;
                // A uint32 message number is followed by a RawData block read by read_RawData. The
                // payload is passed on undecoded.
                case (ushort)S2SMessageType.ReturnMessage:
                    {
                        uint sourceMessage = 0;
                        RawData rawData = null;

                        sourceMessage = reader_.read_uint32();
                        rawData = reader_.read_RawData();
                        
                        this.S2SReceiver_.onReturnMessage(sourceMessage, rawData);
                    }
                    break;
                case (ushort)S2SMessageType.RequestS2SForString:
                    {
                        string entityName = null;
                        ushort fieldId = 0;

                        // The string key comes first, so wherever read_String stops is where the
                        // uint16 field id begins.
                        entityName = reader_.read_String();
                        fieldId = reader_.read_uint16();

                        this.S2SReceiver_.onRequestS2SByString(entityName, fieldId);
                    }
                    break;
                // The key is read as a signed int64, unlike the unsigned entity ids used
                // elsewhere, and is passed on unchanged as a long.
                case (ushort)S2SMessageType.RequestS2SForLong:
                    {
                        long entityId = 0;
                        ushort fieldId = 0;

                        entityId = reader_.read_int64();
                        fieldId = reader_.read_uint16();

                        this.S2SReceiver_.onRequestS2SByLong(entityId, fieldId);
                    }
                    break;
                // Has the same key and field id layout as the string request, followed by a uint64
                // entity id. The callback therefore receives the key together with the id.
                case (ushort)S2SMessageType.AnswerS2SForString:
                    {
                        string entityName = null;
                        ushort fieldId = 0;
                        ulong entityId = 0;

                        entityName = reader_.read_String();
                        fieldId = reader_.read_uint16();
                        entityId = reader_.read_uint64();

                        this.S2SReceiver_.onAnswerS2SForString(entityName, fieldId, entityId);
                    }
                    break;
                case (ushort)S2SMessageType.AnswerS2SForLong:
                    {
                        long orgId = 0;
                        ushort fieldId = 0;
                        ulong entityId = 0;

                        // orgId is a signed int64, while the entityId read after the field id is
                        // an unsigned uint64.
                        orgId = reader_.read_int64();
                        fieldId = reader_.read_uint16();
                        entityId = reader_.read_uint64();

                        this.S2SReceiver_.onAnswerS2SForLong(orgId, fieldId, entityId);
                    }
                    break;
                // Register messages carry the key, the field id and an entity id. The matching
                // DeRegister below carries only the key and the field id.
                case (ushort)S2SMessageType.RegisterS2SEntityForString:
                    {
                        string entityName = null;
                        ushort fieldId = 0;
                        ulong entityId = 0;

                        entityName = reader_.read_String();
                        fieldId = reader_.read_uint16();
                        entityId = reader_.read_uint64();

                        this.S2SReceiver_.onRegisterS2SEntityForString(entityName, fieldId, entityId);
                    }
                    break;
                case (ushort)S2SMessageType.DeRegisterS2SEntityForString:
                    {
                        string entityName = null;
                        ushort fieldId = 0;

                        entityName = reader_.read_String();
                        fieldId = reader_.read_uint16();

                        this.S2SReceiver_.onDeRegisterS2SEntityForString(entityName, fieldId);
                    }
                    break;
                // Two ids are read here: the signed key into entityId and the unsigned uint64 into
                // entityId_. They are passed to the callback in that order.
                case (ushort)S2SMessageType.RegisterS2SEntityForLong:
                    {
                        long entityId = 0;
                        ushort fieldId = 0;
                        ulong entityId_ = 0;

                        entityId = reader_.read_int64();
                        fieldId = reader_.read_uint16();
                        entityId_ = reader_.read_uint64();

                        this.S2SReceiver_.onRegisterS2SEntityForLong(entityId, fieldId, entityId_);
                    }
                    break;
                case (ushort)S2SMessageType.DeRegisterS2SEntityForLong:
                    {
                        long entityId = 0;
                        ushort fieldId = 0;

                        entityId = reader_.read_int64();
                        fieldId = reader_.read_uint16();

                        this.S2SReceiver_.onDeRegisterS2SEntityForLong(entityId, fieldId);
                    }
                    break;
                // ClientConnected and SetClientRole share one layout, a uint64 owner id plus a
                // one-byte role. ClientDisconnected below carries only the id.
                case (ushort)S2SMessageType.ClientConnected:
                    {
                        ulong ownerEntityId = 0;
                        byte role = 0;

                        ownerEntityId = reader_.read_uint64();
                        role = reader_.read_uint8();

                        this.S2SReceiver_.onClientConnected(ownerEntityId, role);
                    }
                    break;
                case (ushort)S2SMessageType.SetClientRole:
                    {
                        ulong ownerEntityId = 0;
                        byte role = 0;

                        ownerEntityId = reader_.read_uint64();
                        role = reader_.read_uint8();

                        this.S2SReceiver_.onSetClientRole(ownerEntityId, role);
                    }
                    break;

                case (ushort)S2SMessageType.ClientDisconnected:
                    {
                        ulong ownerEntityId = 0;
                        ownerEntityId = reader_.read_uint64();
                        this.S2SReceiver_.onClientDisconnected(ownerEntityId);
                    }
                    break;
                // This message is never held back itself, because it is the message that releases
                // whatever was parked for its entity.
                case (ushort)S2SMessageType.IntroduceSharedEntity:
                    {
                        ulong entityId = 0;
                        ushort className = 0;
                        RawData fieldList = null;

                        entityId = reader_.read_uint64();
                        // className is read as a uint16 code, not a string. The field list stays
                        // as RawData and is handed over undecoded.
                        className = reader_.read_uint16();
                        fieldList = reader_.read_RawData();

                        // The callback runs before the parked messages are replayed, so they are
                        // delivered after the introduction. Each replay asks holdsBackEntity
                        // again.
                        this.S2SReceiver_.onIntroduceSharedEntity(entityId, className, fieldList);

                        // A null result means nothing was parked for this id, and the case ends
                        // without any replay.
                        HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                        if (holdBackList != null)
                        {
                            // The entry is removed before draining. A replayed message that is
                            // still held back goes through its hold-back branch again and lands in
                            // a new list under the same id. Without the removal, it would be added
                            // to the list being drained, and takeFront could keep returning it.
                            this.holdsBackEntity.remove(entityId);

                            MessageReader holdBackReader = null;
                            // The loop ends when takeFront returns null. Example: a
                            // SharedFieldEvent and a SharedEntityAddOwner for entity 42 were
                            // parked. Introducing 42 replays both as recursive receive calls, and
                            // each reads its type again from its rewound start.
                            while ((holdBackReader = holdBackList.takeFront()) != null)
                            {
                                // Parked readers only hold the entity-scoped types handled by the
                                // cases below, and none of them is IntroduceSharedEntity. A replay
                                // therefore never starts another drain.
                                this.receive(holdBackReader);

                                // Logged once per replayed message, after that message has gone
                                // through receive.
                                Logger.LogDesigned(Logger.Severity.INFO, "Releasing holdback data", null);
                            }
                        }
                    }
                    break;
                // From here to the end, every case follows one pattern. It reads all fields, then
                // passes the message's first uint64 to holdsBackEntity. On false the message is
                // delivered now; otherwise the whole message is parked.
                case (ushort)S2SMessageType.TakeOverEntity:
                    {
                        ulong entityId = 0;
                        // The lists are built empty and filled from the stream. If the message is
                        // held back they are discarded, and they are read again from the wire
                        // bytes on replay.
                        ClientList ownerList = new ClientList();
                        ClientList memberList = new ClientList();
                        ServerList groupList = new ServerList();
                        
                        entityId = reader_.read_uint64();
                        // The three lists are read as owners, then members, then groups. Each
                        // readFromStream continues where the previous one stopped.
                        ownerList.readFromStream(reader_);
                        memberList.readFromStream(reader_);
                        groupList.readFromStream(reader_);

                        // All fields are already consumed before this check, which is why the
                        // hold-back branch has to rewind.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onTakeOverEntity(entityId, ownerList, memberList, groupList);
                        }
                        else
                        {
                            // Rewinding to nowPosition puts the type back in front of the fields.
                            // The stored reader can then go through receive later just like a
                            // newly arrived message.
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            // The first held-back message for this id creates the list, and later
                            // ones for the same id are added to it.
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            // Nothing from this message reaches the callback until
                            // IntroduceSharedEntity for entityId is handled.
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back TakeOverEntity", null);
                        }
                    }

                    break;
                case (ushort)S2SMessageType.SharedFieldEvent:
                    {
                        ulong entityId = 0;
                        ushort fieldId = 0;
                        RawData fieldData = null;
                        
                        entityId = reader_.read_uint64();
                        fieldId = reader_.read_uint16();
                        fieldData = reader_.read_RawData();

                        // Same hold-back rule as TakeOverEntity. When the message is held,
                        // fieldData has been read only to move past it, and it is then dropped by
                        // the rewind.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onSharedFieldEvent(entityId, fieldId, fieldData);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back SharedFieldEvent", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.SharedEntityAddOwner:
                    {
                        ulong entityId = 0;
                        ulong ownerEntityId = 0;

                        entityId = reader_.read_uint64();
                        ownerEntityId = reader_.read_uint64();

                        // Only entityId decides hold-back. ownerEntityId is never checked, so a
                        // message naming a held owner id is still delivered at once.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onSharedEntityAddOwner(entityId, ownerEntityId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back SharedEntityAddOwner", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.SharedEntityRemoveOwner:
                    {
                        ulong entityId = 0;
                        ulong ownerEntityId = 0;

                        entityId = reader_.read_uint64();
                        ownerEntityId = reader_.read_uint64();

                        // Uses the same layout and rule as adding an owner. An add and a later
                        // remove for a held entity both wait in the same list.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onSharedEntityRemoveOwner(entityId, ownerEntityId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back SharedEntityRemoveOwner", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.SharedEntityMemberAdd:
                    {
                        ulong entityId = 0;
                        ulong memberEntityId = 0;

                        entityId = reader_.read_uint64();
                        memberEntityId = reader_.read_uint64();

                        // memberEntityId plays no part in the hold-back decision; only the first
                        // id does.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onSharedEntityMemberAdd(entityId, memberEntityId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back SharedEntityMemberAdd", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.SharedEntityMemberRemove:
                    {
                        ulong entityId = 0;
                        ulong memberEntityId = 0;

                        entityId = reader_.read_uint64();
                        memberEntityId = reader_.read_uint64();

                        // If the entity is held, the remove waits in the same list as any member
                        // add parked before it.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onSharedEntityMemberRemove(entityId, memberEntityId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back SharedEntityMemberRemove", null);
                        }
                    }
                    break;

                case (ushort)S2SMessageType.SharedEntityJoinGroup:
                    {
                        ulong entityId = 0;
                        ulong groupEntityId = 0;

                        entityId = reader_.read_uint64();
                        groupEntityId = reader_.read_uint64();

                        // groupEntityId is read as a uint64 and, like the other second ids, is not
                        // checked for hold-back.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onSharedEntityJoinGroup(entityId, groupEntityId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back SharedEntityJoinGroup", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.SharedEntityLeaveGroup:
                    {
                        ulong entityId = 0;
                        ulong groupEntityId = 0;

                        entityId = reader_.read_uint64();
                        groupEntityId = reader_.read_uint64();

                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onSharedEntityLeaveGroup(entityId, groupEntityId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back SharedEntityLeaveGroup", null);
                        }
                    }
                    break;
                // Client variants carry a uint64 group id after the entity id. The Server variants
                // below carry a uint32 server id instead, so their messages are four bytes
                // shorter.
                case (ushort)S2SMessageType.IIntroducedEntityForClient:
                    {
                        ulong entityId = 0;
                        ulong groupId = 0;

                        entityId = reader_.read_uint64();
                        groupId = reader_.read_uint64();

                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onIIntroducedEntityForClient(entityId, groupId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back IIntroducedEntityForClient", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.IIntroducedEntityForServer:
                    {
                        ulong entityId = 0;
                        uint serverId = 0;

                        entityId = reader_.read_uint64();
                        serverId = reader_.read_uint32();

                        // serverId is read as a uint32, and only entityId is tested for hold-back.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onIIntroducedEntityForServer(entityId, serverId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back IIntroducedEntityForServer", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.IsIntroducedEntityForClient:
                    {
                        ulong entityId = 0;
                        ulong groupId = 0;

                        entityId = reader_.read_uint64();
                        groupId = reader_.read_uint64();

                        // Held back on the same entityId test as the other entity-scoped cases. An
                        // IsIntroduced and a later NoLongerIntroduced for a held entity therefore
                        // both wait in one list.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onIsIntroducedEntityForClient(entityId, groupId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back IsIntroducedEntityForClient", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.NoLongerIntroducedEntityForClient:
                    {
                        ulong entityId = 0;
                        ulong groupId = 0;

                        entityId = reader_.read_uint64();
                        groupId = reader_.read_uint64();

                        // The layout matches IsIntroducedEntityForClient exactly; only the type
                        // and the callback differ.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onNoLongerIntroducedEntityForClient(entityId, groupId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back NoLongerIntroducedEntityForClient", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.IsIntroducedEntityForServer:
                    {
                        ulong entityId = 0;
                        uint serverId = 0;

                        entityId = reader_.read_uint64();
                        serverId = reader_.read_uint32();

                        // This is the server form: entityId, then a uint32 server id, with the
                        // same rewind and park path when held.
                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onIsIntroducedEntityForServer(entityId, serverId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back IsIntroducedEntityForServer", null);
                        }
                    }
                    break;
                case (ushort)S2SMessageType.NoLongerIntroducedEntityForServer:
                    {
                        ulong entityId = 0;
                        uint serverId = 0;

                        entityId = reader_.read_uint64();
                        serverId = reader_.read_uint32();

                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onNoLongerIntroducedEntityForServer(entityId, serverId);
                        }
                        else
                        {
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back NoLongerIntroducedEntityForServer", null);
                        }
                    }
                    break;

                // The shortest entity-scoped message, carrying only the uint64 id. While the
                // entity is held back, this message also waits in the entity's list instead of
                // reaching onILostInterestInEntity.
                case (ushort)S2SMessageType.ILostInterestInEntity:
                    {
                        ulong entityId = 0;
                        entityId = reader_.read_uint64();

                        if (false == this.S2SReceiver_.holdsBackEntity(entityId))
                        {
                            this.S2SReceiver_.onILostInterestInEntity(entityId);
                        }
                        else
                        {
                            // Rewinds and parks the same way as the other cases. The log text
                            // names the type that was held.
                            reader_.setPosition(nowPosition);
                            HoldBackList holdBackList = this.holdsBackEntity.get(entityId);
                            if (holdBackList == null)
                            {
                                holdBackList = new HoldBackList();
                                this.holdsBackEntity.add(entityId, holdBackList);
                            }
                            holdBackList.add(reader_);
                            Logger.LogDesigned(Logger.Severity.INFO, "Holding Back ILostInterestInEntity", null);
                        }
                    }
                    break;
            }
        }
        
    }
}
