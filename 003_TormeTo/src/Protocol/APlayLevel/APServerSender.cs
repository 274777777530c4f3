using System;
using TormeTo.Logging;

namespace TormeTo.Protocol.APlayLevel
{
    /// <summary>
    /// Builds server-to-client messages. Every type number and field order here must match the case
    /// with the same number in APServerReceiver.receive.
    /// </summary>
    public class APServerSender
    {
        /// <summary>
        /// Prepare a message for initialized (Context: APClient)
        /// </summary>
        public static void prepareInitialized(TormeTo.Protocol.APlayLevel.APDateTime SyncedTime__, UInt32 ServerId__, UInt64 YourEntityId__, MessageWriter writer_)
        {
            // The writer is reset so that a reused writer does not keep bytes from an earlier
            // message in front of this one.
            writer_.reset();
            writer_.writeMessageType(0);
            SyncedTime__.writeToStream(writer_);
            writer_.write_uint32(ServerId__);
            writer_.write_uint64(YourEntityId__);
        }
        /// <summary>
        /// Prepare a message for initialized (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareInitialized(TormeTo.Protocol.APlayLevel.APDateTime SyncedTime__, UInt32 ServerId__, UInt64 YourEntityId__)
        {
            // The simple variants build a new writer, so no reset is needed. They must write the
            // same bytes as the matching prepare method.
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(0);
            SyncedTime__.writeToStream(writer_);
            writer_.write_uint32(ServerId__);
            writer_.write_uint64(YourEntityId__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for replacedEntityId (Context: APClient)
        /// </summary>
        public static void prepareReplacedEntityId(UInt64 oldId__, UInt64 newId__, MessageWriter writer_)
        {
            writer_.reset();
            writer_.writeMessageType(1);
            writer_.write_uint64(oldId__);
            writer_.write_uint64(newId__);
        }
        /// <summary>
        /// Prepare a message for replacedEntityId (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareReplacedEntityId(UInt64 oldId__, UInt64 newId__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(1);
            writer_.write_uint64(oldId__);
            writer_.write_uint64(newId__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for unsubscribeRecursive (Context: APClient)
        /// </summary>
        public static void prepareUnsubscribeRecursive(UInt64 Entity__, MessageWriter writer_)
        {
            writer_.reset();
            writer_.writeMessageType(2);
            writer_.write_uint64(Entity__);
        }
        /// <summary>
        /// Prepare a message for unsubscribeRecursive (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareUnsubscribeRecursive(UInt64 Entity__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(2);
            writer_.write_uint64(Entity__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for introduceSharedEntity (Context: APClient)
        /// </summary>
        public static void prepareIntroduceSharedEntity(UInt64 Entity__, UInt16 Type__, TormeTo.DataTypes.RawData Data__, MessageWriter writer_)
        {
            // Order is entity, type, then data. The receiver reads them in this order in case 3.
            writer_.reset();
            writer_.writeMessageType(3);
            writer_.write_uint64(Entity__);
            writer_.write_uint16(Type__);
            writer_.write_RawData(Data__);
        }
        /// <summary>
        /// Prepare a message for introduceSharedEntity (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareIntroduceSharedEntity(UInt64 Entity__, UInt16 Type__, TormeTo.DataTypes.RawData Data__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(3);
            writer_.write_uint64(Entity__);
            writer_.write_uint16(Type__);
            writer_.write_RawData(Data__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for roundFinished (Context: APClient)
        /// </summary>
        public static void prepareRoundFinished(UInt64 Entity__, int round__, MessageWriter writer_)
        {
            // The round is written as a signed 32-bit value and read with read_int32, so negative
            // rounds survive the trip.
            writer_.reset();
            writer_.writeMessageType(4);
            writer_.write_uint64(Entity__);
            writer_.write_int32(round__);
        }
        /// <summary>
        /// Prepare a message for roundFinished (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareRoundFinished(UInt64 Entity__, int round__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(4);
            writer_.write_uint64(Entity__);
            writer_.write_int32(round__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for sharedFieldEvent (Context: APClient)
        /// </summary>
        public static void prepareSharedFieldEvent(UInt64 Entity__, UInt16 Field__, TormeTo.DataTypes.RawData Data__, MessageWriter writer_)
        {
            writer_.reset();
            writer_.writeMessageType(5);
            writer_.write_uint64(Entity__);
            writer_.write_uint16(Field__);
            writer_.write_RawData(Data__);
        }
        /// <summary>
        /// Prepare a message for sharedFieldEvent (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareSharedFieldEvent(UInt64 Entity__, UInt16 Field__, TormeTo.DataTypes.RawData Data__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(5);
            writer_.write_uint64(Entity__);
            writer_.write_uint16(Field__);
            writer_.write_RawData(Data__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for returnMessage (Context: APClient)
        /// </summary>
        public static void prepareReturnMessage(UInt32 ReturnId__, TormeTo.DataTypes.RawData Data__, MessageWriter writer_)
        {
            writer_.reset();
            writer_.writeMessageType(6);
            writer_.write_uint32(ReturnId__);
            writer_.write_RawData(Data__);
        }
        /// <summary>
        /// Prepare a message for returnMessage (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareReturnMessage(UInt32 ReturnId__, TormeTo.DataTypes.RawData Data__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(6);
            writer_.write_uint32(ReturnId__);
            writer_.write_RawData(Data__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for sharedEntitySetOwner (Context: APClient)
        /// </summary>
        public static void prepareSharedEntitySetOwner(UInt64 Entity__, UInt16 Type__, MessageWriter writer_)
        {
            writer_.reset();
            writer_.writeMessageType(7);
            writer_.write_uint64(Entity__);
            writer_.write_uint16(Type__);
        }
        /// <summary>
        /// Prepare a message for sharedEntitySetOwner (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareSharedEntitySetOwner(UInt64 Entity__, UInt16 Type__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(7);
            writer_.write_uint64(Entity__);
            writer_.write_uint16(Type__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for sharedEntityRemoveOwner (Context: APClient)
        /// </summary>
        public static void prepareSharedEntityRemoveOwner(UInt64 Entity__, MessageWriter writer_)
        {
            writer_.reset();
            writer_.writeMessageType(8);
            writer_.write_uint64(Entity__);
        }
        /// <summary>
        /// Prepare a message for sharedEntityRemoveOwner (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareSharedEntityRemoveOwner(UInt64 Entity__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(8);
            writer_.write_uint64(Entity__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for requestSearchableAnswer (Context: APClient)
        /// </summary>
        public static void prepareRequestSearchableAnswer(UInt16 Type__, string Key__, UInt64 Result__, MessageWriter writer_)
        {
            // The key string sits between the type and the result. Moving it would shift the
            // result's position when read.
            writer_.reset();
            writer_.writeMessageType(9);
            writer_.write_uint16(Type__);
            writer_.write_String(Key__);
            writer_.write_uint64(Result__);
        }
        /// <summary>
        /// Prepare a message for requestSearchableAnswer (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareRequestSearchableAnswer(UInt16 Type__, string Key__, UInt64 Result__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(9);
            writer_.write_uint16(Type__);
            writer_.write_String(Key__);
            writer_.write_uint64(Result__);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for introduceIdRange (Context: APClient)
        /// </summary>
        public static void prepareIntroduceIdRange(TormeTo.Protocol.APlayLevel.EntityIdRange Range__, MessageWriter writer_)
        {
            // The range is written as From then To, 16 bytes in total, the same layout
            // EntityIdRange.readFromStream expects.
            writer_.reset();
            writer_.writeMessageType(10);
            Range__.writeToStream(writer_);
        }
        /// <summary>
        /// Prepare a message for introduceIdRange (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareIntroduceIdRange(TormeTo.Protocol.APlayLevel.EntityIdRange Range__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(10);
            Range__.writeToStream(writer_);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for NTPAnswer (Context: APClient)
        /// </summary>
        public static void prepareNTPAnswer(TormeTo.Protocol.APlayLevel.APDateTime T1__, TormeTo.Protocol.APlayLevel.APDateTime T2__, MessageWriter writer_)
        {
            // T1 must be written before T2. The receiver passes the first one it reads as T1.
            writer_.reset();
            writer_.writeMessageType(11);
            T1__.writeToStream(writer_);
            T2__.writeToStream(writer_);
        }
        /// <summary>
        /// Prepare a message for NTPAnswer (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePrepareNTPAnswer(TormeTo.Protocol.APlayLevel.APDateTime T1__, TormeTo.Protocol.APlayLevel.APDateTime T2__)
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(11);
            T1__.writeToStream(writer_);
            T2__.writeToStream(writer_);
            return writer_;
        }

        /// <summary>
        /// Prepare a message for pong (Context: APClient)
        /// </summary>
        public static void preparePong(MessageWriter writer_)
        {
            // Only the type number is written; case 12 reads nothing more.
            writer_.reset();
            writer_.writeMessageType(12);
        }
        /// <summary>
        /// Prepare a message for pong (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePreparePong()
        {
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.writeMessageType(12);
            return writer_;
        }


        private static TormeTo.Logging.ILogger logger_ = TormeTo.Logging.LogManager.GetLogger("APlay.Server.S2C");
    }
}
