/*
 * Decodes messages sent from the server and hands each one to the IAPServerReceiver handler given
 * at construction. receive reads a numeric message type, reads that type's payload fields in a
 * fixed order, and calls the matching handler method with them. Type numbers 0 to 12 and their
 * field orders mirror the prepare methods of APServerSender, which writes the same layouts, so a
 * change to one side must be made on the other. A type outside that range reads no payload and
 * calls nothing.
 */
using System;
using System.Linq;
using TormeTo.Logging;
using TormeTo.Protocol.PrilaVikLevel;

namespace TormeTo.Protocol.APlayLevel
{
    public class APServerReceiver : IProtocolReceiver
    {
        /// <summary>
        /// Receiver for APlayLevel Messages from Server
        /// </summary>
        public APServerReceiver(IAPServerReceiver APServerReceiver__)
        {
            // The handler is stored only here, and every case of receive calls into it.
            APServerReceiver_ = APServerReceiver__;
        }
        /// <summary>
        /// Receives an Array of bytes which represents a Message. The Receiver will call the specific method of the
        /// underlying "IAPServerReceiver" instance.
        /// </summary>
        public void receive(MessageReader reader_)
        {
            // The type is read before any payload, so the reader must sit at the start of a
            // message. Each case then consumes exactly the fields its sender wrote.
            var messageType = reader_.readMessageType();
            switch (messageType)
            {
                case 0:
                    // Type 0 carries a date-time, a 32-bit server id and a 64-bit entity id in
                    // that order. The date-time reads its own seven parts before the ids are read.
                    var SyncedTime = new TormeTo.Protocol.APlayLevel.APDateTime();
                    uint ServerId = 0;
                    ulong YourEntityId = 0;
                    SyncedTime.readFromStream(reader_);
                    ServerId = reader_.read_uint32();
                    YourEntityId = reader_.read_uint64();
                    APServerReceiver_.onInitialized(SyncedTime,ServerId,YourEntityId);
                    break;
                case 1:
                    ulong oldId = 0;
                    ulong newId = 0;
                    // oldId is read before newId. Swapping these reads would invert the
                    // replacement passed to onReplacedEntityId.
                    oldId = reader_.read_uint64();
                    newId = reader_.read_uint64();
                    APServerReceiver_.onReplacedEntityId(oldId,newId);
                    break;
                case 2:
                    ulong Entity1 = 0;
                    Entity1 = reader_.read_uint64();
                    APServerReceiver_.onUnsubscribeRecursive(Entity1);
                    break;
                case 3:
                    ulong Entity2 = 0;
                    ushort Type = 0;
                    TormeTo.DataTypes.RawData Data = null;
                    Entity2 = reader_.read_uint64();
                    Type = reader_.read_uint16();
                    // The raw payload comes last, after the entity id and the 16-bit type,
                    // matching prepareIntroduceSharedEntity.
                    Data = reader_.read_RawData();
                    APServerReceiver_.onIntroduceSharedEntity(Entity2,Type,Data);
                    break;
                case 4:
                    ulong Entity3 = 0;
                    int round = 0;
                    Entity3 = reader_.read_uint64();
                    // The round number is read as a signed 32-bit value, unlike the unsigned ids
                    // in the other cases.
                    round = reader_.read_int32();
                    APServerReceiver_.onRoundFinished(Entity3,round);
                    break;
                case 5:
                    ulong Entity4 = 0;
                    ushort Field = 0;
                    TormeTo.DataTypes.RawData Data1 = null;
                    Entity4 = reader_.read_uint64();
                    Field = reader_.read_uint16();
                    Data1 = reader_.read_RawData();
                    APServerReceiver_.onSharedFieldEvent(Entity4,Field,Data1);
                    break;
                case 6:
                    uint ReturnId = 0;
                    TormeTo.DataTypes.RawData Data2 = null;
                    // The return id is 32-bit here, not 64-bit like the entity ids, and it is
                    // followed by the raw payload.
                    ReturnId = reader_.read_uint32();
                    Data2 = reader_.read_RawData();
                    APServerReceiver_.onReturnMessage(ReturnId,Data2);
                    break;
                case 7:
                    ulong Entity5 = 0;
                    ushort Type1 = 0;
                    Entity5 = reader_.read_uint64();
                    Type1 = reader_.read_uint16();
                    APServerReceiver_.onSharedEntitySetOwner(Entity5,Type1);
                    break;
                case 8:
                    ulong Entity6 = 0;
                    Entity6 = reader_.read_uint64();
                    APServerReceiver_.onSharedEntityRemoveOwner(Entity6);
                    break;
                case 9:
                    ushort Type2 = 0;
                    string Key = null;
                    ulong Result = 0;
                    Type2 = reader_.read_uint16();
                    // The key string sits between the 16-bit type and the 64-bit result.
                    Key = reader_.read_String();
                    Result = reader_.read_uint64();
                    APServerReceiver_.onRequestSearchableAnswer(Type2,Key,Result);
                    break;
                case 10:
                    var Range = new TormeTo.Protocol.APlayLevel.EntityIdRange();
                    // The whole payload of type 10 is one id range, which EntityIdRange decodes
                    // itself as two 64-bit values.
                    Range.readFromStream(reader_);
                    APServerReceiver_.onIntroduceIdRange(Range);
                    break;
                case 11:
                    var T1 = new TormeTo.Protocol.APlayLevel.APDateTime();
                    var T2 = new TormeTo.Protocol.APlayLevel.APDateTime();
                    // T1 is read before T2, so the handler receives them in the order
                    // prepareNTPAnswer wrote them.
                    T1.readFromStream(reader_);
                    T2.readFromStream(reader_);
                    APServerReceiver_.onNTPAnswer(T1,T2);
                    break;
                case 12:
                    // Type 12 has no payload, so nothing is read before the handler is called.
                    APServerReceiver_.onPong();
                    break;
            }

        }

        #region Private Member

        private IAPServerReceiver APServerReceiver_;
        private static TormeTo.Logging.ILogger logger_ = TormeTo.Logging.LogManager.GetLogger("JalroRix.S2C");
        #endregion
    }
}
