/*
 * Reads a binary debug recording and replays its events to a callback object. The file starts with
 * a header holding the file version, file type and a tick count. It is followed by events, and
 * each event has its own header (event type, tick count, thread id) and then a payload that
 * depends on the type. DebugReader is a pull reader: GotoNextEvent reads an event header, then
 * ReadNextEvent decodes the payload and calls the matching IDebugReaderEvents method.
 * Type-definition events fill Entities instead of calling the handler. The constructor scans ahead
 * once with a do-nothing handler to learn a display name, then reopens the file at its first
 * event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TormeTo.Logging;
using TormeTo.Protocol;
using TormeTo.Utils;

namespace TormeTo.DebugRecording
{
    /// <summary>
    /// Pairs a reader with the byte offset where one of its event headers begins, as produced by
    /// DebugReader.GetEventStartPosition.
    /// </summary>
    public class EventInfo
    {
        public DebugReader Reader;
        public long Position;
    }
    
    
    /// <summary>
    /// One field of a recorded entity type, filled from a DefineEntityField event in the same order
    /// the values appear in the stream.
    /// </summary>
    public class DebugFieldDef
    {
        public int id;
        public String Name;
        /// <summary>
        /// Holds the inverse of the boolean stored in the file: a stored false becomes Rpc = true.
        /// </summary>
        public Boolean Rpc;
        public String DataType;
        public Boolean Collection;
    }

    /// <summary>
    /// One recorded entity type, keyed in DebugReader.Entities by Type, with its fields keyed by
    /// field id.
    /// </summary>
    public class DebugEntityDef
    {
        public int Type;
        public String Name;
        public Dictionary<int, DebugFieldDef> Fields = new Dictionary<int, DebugFieldDef>();
        /// <summary>
        /// Set to -1 when the type is defined and replaced only when a DefineEntityPK event for the
        /// type is read, so -1 means no primary key was recorded.
        /// </summary>
        public int PKField;
    }


    /// <summary>
    /// Values from the file header. Time is built from a 64-bit tick count using DateTime's
    /// 100-nanosecond ticks since year 1.
    /// </summary>
    public class APlayRecordDescription
    {
        public int FileVersion;
        public RecordFileType FileType;
        public DateTime Time;
    }

    /// <summary>
    /// Implements every callback as an empty method. The DebugReader constructor uses it to consume
    /// events during its name-finding scan, so the payload bytes are read and skipped without
    /// acting on them.
    /// </summary>
    class NullDebugReaderEvents : IDebugReaderEvents
    {

        public void onEntityCreationByUser(IDebugReader reader, ulong entityId, ushort typeId, MessageReader data)
        {
        }

        public void onEntityCreationByServerStream(IDebugReader reader, ulong entityId, ushort typeId, MessageReader data,
            uint serverId)
        {
        }

        public void onEntityCreationByClientStream(IDebugReader reader, ulong entityId, ushort typeId, MessageReader data,
            ulong clientId)
        {
        }

        public void onEntityDestruction(IDebugReader reader, ulong entityId)
        {
        }

        public void onEntityIdChange(IDebugReader reader, ulong entityId, ulong entityIdNew)
        {
        }

        public void onFieldEvent(IDebugReader reader, ulong entityId, ushort fieldId, MessageReader data, long eventId)
        {
        }

        public void onEntityClientInterest(IDebugReader reader, ulong entityId, ulong clientId)
        {
        }

        public void onEntityClientUnInterest(IDebugReader reader, ulong entityId, ulong clientId)
        {
        }

        public void onServerInitAsSingle(IDebugReader reader)
        {
        }

        public void onServerInitAsMaster(IDebugReader reader, string publicClientAddress, string serverToServerAddress,
            string masterListenAddress)
        {
        }

        public void onServerInitAsSlave(IDebugReader reader, string publicClientAddress, string serverToServerAddress,
            string masterAddress)
        {
        }

        public void onServerStartListenForClients(IDebugReader reader, string address)
        {
        }

        public void onServerStopListenForClients(IDebugReader reader)
        {
        }

        public void onServerShutdownStart(IDebugReader reader)
        {
        }

        public void onServerShutdownComplete(IDebugReader reader)
        {
        }

        public void onCloudReady(IDebugReader reader, uint serverId, ulong entityId, long eventId)
        {
        }

        public void onServerDiscovered(IDebugReader reader, uint serverId, ulong entityId)
        {
        }

        public void onServerLost(IDebugReader reader, uint serverId)
        {
        }

        public void onClientConnected(IDebugReader reader, ulong clientId, ulong entityId, long eventId)
        {
        }

        public void onClientDisconnected(IDebugReader reader, ulong clientId, long eventId)
        {
        }

        public void onCloudFailed(IDebugReader reader, string reason, long eventId)
        {
        }

        public void onServerConstructed(IDebugReader reader, byte roleId)
        {
        }

        public void onSetVersion(IDebugReader reader, string version, string hash)
        {
        }

        public void onHandlerStart(IDebugReader reader, long eventId)
        {
        }

        public void onHandlerEnd(IDebugReader reader, long eventId)
        {
        }

        public void onEntityRoundMove(IDebugReader reader, ulong entityId, int round, long eventId)
        {
        }

        public void onSendToClient(IDebugReader reader, long eventId, ulong clientId)
        {
        }

        public void onSendToServer(IDebugReader reader, long eventId, uint serverID)
        {
        }

        public void onReceiveFieldEvent(IDebugReader reader, ulong entityId, ushort fieldId, MessageReader data, long eventId,
            uint serverSender, ulong clientReceiver)
        {
        }

        public void onLogEntry(IDebugReader reader, LogLevel level, string msg, string ns)
        {
        }

        /// <summary>
        /// The last three callbacks take the concrete DebugReader, which is what ReadNextEvent
        /// passes as this.
        /// </summary>
        public void onClientConnectEvent(DebugReader debugReader, ulong clientId, ulong entityId, long eventId)
        {
        }

        public void onClientDisconnectEvent(DebugReader debugReader, long eventId)
        {
        }

        public void onSendEntityIntroduction(DebugReader debugReader, ulong intro_Client, uint intro_Server, ulong entityId,
            ulong target_Client, uint target_Server)
        {
        }
    }

    /// <summary>
    /// Reads one recording file forward, one event at a time. State from the current event
    /// (EventType, EventTime, ThreadId, eventStart, eventPending) is shared between GotoNextEvent
    /// and ReadNextEvent, so the two must be called alternately.
    /// </summary>
    public class DebugReader : IDebugReader
    {
        private APlayRecordDescription descr;
        private string filename;
        private string name;
        /// <summary>
        /// Stream offset of the current event's header, captured before its first byte is read.
        /// </summary>
        private long eventStart;
        /// <summary>
        /// True between GotoNextEvent reading a header and ReadNextEvent consuming its payload.
        /// </summary>
        private bool eventPending;
        /// <summary>
        /// Filled only by DefineEntityType, DefineEntityField and DefineEntityPK events as they are
        /// read. reset replaces it, so definitions seen during the constructor's scan are dropped
        /// and read again on the real pass.
        /// </summary>
        public Dictionary<int, DebugEntityDef> Entities { get; private set; }

        private FileStream file =null;
        private BinaryReader reader=null;

        /// <summary>
        /// Opens the file and reads events with a no-op handler until a ServerCloudReady or
        /// ClientConnectEvent payload sets filename, or until the file ends. It then closes the
        /// stream and reopens the file, so callers start at the first event.
        /// </summary>
        public DebugReader(String debugFilePath)
        {
            reset(debugFilePath);
            filename = null;
            IDebugReaderEvents nop = new NullDebugReaderEvents();
            //let it read some few first events
            while(this.GotoNextEvent())
            {
                this.ReadNextEvent(nop);
                // Stops at the first identifying event so that a long recording is not scanned to
                // its end. Definition events before this point still run, which is why Entities
                // must be rebuilt afterwards.
                if (filename != null) break;
            }
            file.Close();
            
            // Opens a fresh stream and rereads the header, leaving the reader just past the header
            // again. filename is not touched by reset, so the name found in the scan survives.
            reset(debugFilePath);
            
            // Fallback when no identifying event was found. For example, a recording at
            // logs/run1.rec gets the filename run1.
            if (filename == null)
                filename= Path.GetFileNameWithoutExtension(debugFilePath);
        }

        /// <summary>
        /// Starts a clean pass: new Entities, a new stream positioned at offset 0, and a header
        /// read. FileMode.Open requires the file to exist.
        /// </summary>
        private void reset(string debugFilePath)
        {
            this.Entities = new Dictionary<int, DebugEntityDef>();
            this.file = new FileStream(debugFilePath, FileMode.Open);
            this.reader = new BinaryReader(this.file);
            ReadAPlayHeader();
        }

        /// <summary>
        /// Reads the file header as three values: a 32-bit version, a 32-bit file type cast to
        /// RecordFileType, and a 64-bit tick count. This consumes the first 16 bytes, so the first
        /// event header begins at offset 16.
        /// </summary>
        private void ReadAPlayHeader()
        {
            this.descr = new APlayRecordDescription();
            this.descr.FileVersion = this.reader.ReadInt32();
            this.descr.FileType = (RecordFileType) this.reader.ReadInt32();
            this.descr.Time = new DateTime(this.reader.ReadInt64());
            
        }

        /// <summary>
        /// Prefixes filename with S for server recordings and C for client recordings. For example,
        /// a server whose ServerCloudReady event carried id 7 gets the name S7, and one with no
        /// such event recorded in run1.rec gets Srun1.
        /// </summary>
        public string Name
        {
            get
            {
                switch (descr.FileType)
                {
                    case RecordFileType.ServerFile:
                        return "S" + filename;
                    case RecordFileType.ClientFile:
                        return "C" + filename;
                    default:
                        return "Unknown File Type";
                }
            }
        }

        public APlayRecordDescription Description
        {
            get { return this.descr; }
        }

        /// <summary>
        /// Reads a length-prefixed blob: a 32-bit byte count followed by that many bytes, wrapped
        /// in a MessageReader.
        /// </summary>
        private static MessageReader ReadData(BinaryReader reader)
        {
            int datalen = reader.ReadInt32();
            byte[] data = reader.ReadBytes(datalen);
            return MessageReader.FromByteArray(data);
        }
        public RecordEventType EventType { get; private set; }

        public DateTime EventTime { get; private set; }

        public int ThreadId { get; private set; }

        

        /// <summary>
        /// Name and thread id joined with an underscore, for example S7_12. It is read-only:
        /// assigning to it throws.
        /// </summary>
        public String FullThreadId {
            get
            {
                return this.Name + "_" + this.ThreadId;
            }
            
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reads the 16-byte event header (32-bit type, 64-bit ticks, 32-bit thread id) if any
        /// bytes remain, and returns false at end of file. It does not check eventPending, so it
        /// must not be called twice without ReadNextEvent in between. Otherwise the second call
        /// would read payload bytes as a header.
        /// </summary>
        public bool GotoNextEvent()
        {
            if (this.file.Position < this.file.Length)
            {
                this.eventStart = this.file.Position;
                this.EventType = (RecordEventType) this.reader.ReadInt32();
                this.EventTime = new DateTime(this.reader.ReadInt64());
                this.ThreadId = this.reader.ReadInt32();
                this.eventPending = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decodes the payload for the EventType set by the last GotoNextEvent and calls the
        /// matching handler method. Each case must read exactly the bytes written for that type, or
        /// the following header will be misread. Returns false when there is nothing pending and
        /// the stream is at its end.
        /// </summary>
        public bool ReadNextEvent(IDebugReaderEvents handler)
        {
            if (this.eventPending || this.file.Position < this.file.Length)
            {
                // Cleared before decoding, so an exception thrown while reading the payload still
                // leaves no event pending.
                this.eventPending = false;
                switch (this.EventType)
                {
                    case RecordEventType.SetVersionInfo:
                    {
                        // BinaryReader.ReadString reads a length prefix in 7-bit-encoded form
                        // followed by UTF-8 bytes.
                        String version = this.reader.ReadString();
                        String hash = this.reader.ReadString();
                        handler.onSetVersion(this, version, hash);
                        break;
                    }
                    case RecordEventType.CreationByUser:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        ushort typeId = this.reader.ReadUInt16();
                        MessageReader data = ReadData(this.reader);
                        handler.onEntityCreationByUser(this, entityId, typeId, data);
                        break;
                    }
                    case RecordEventType.CreationByServer:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        ushort typeId = this.reader.ReadUInt16();
                        MessageReader data = ReadData(this.reader);
                        uint serverId = this.reader.ReadUInt32();
                        handler.onEntityCreationByServerStream(this, entityId, typeId, data, serverId);
                        break;
                    }
                    case RecordEventType.CreationByClient:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        ushort typeId = this.reader.ReadUInt16();
                        MessageReader data = ReadData(this.reader);
                        ulong clientId = this.reader.ReadUInt64();
                        handler.onEntityCreationByClientStream(this, entityId, typeId, data, clientId);
                        break;
                    }
                    case RecordEventType.Destruction:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        handler.onEntityDestruction(this, entityId);
                        break;
                    }
                    case RecordEventType.CallFieldEvent:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        ushort fieldId = this.reader.ReadUInt16();
                        MessageReader data = ReadData(this.reader);
                        long eventId = this.reader.ReadInt64();
                        handler.onFieldEvent(this, entityId, fieldId, data, eventId);
                        break;
                    }
                    case RecordEventType.ClientInterest:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        ulong clientId = this.reader.ReadUInt64();
                        handler.onEntityClientInterest(this, entityId, clientId);
                        break;
                    }
                    case RecordEventType.ClientUnInterest:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        ulong clientId = this.reader.ReadUInt64();
                        handler.onEntityClientUnInterest(this, entityId, clientId);
                        break;
                    }
                    case RecordEventType.EntityIdChange:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        ulong entityIdNew = this.reader.ReadUInt64();
                        handler.onEntityIdChange(this, entityId, entityIdNew);
                        break;
                    }
                    case RecordEventType.ServerInitAsSingle:
                    {
                        handler.onServerInitAsSingle(this);
                        break;
                    }
                    case RecordEventType.ServerInitAsMaster:
                    {
                        String publicClientAddress = this.reader.ReadString();
                        String serverToServerAddress = this.reader.ReadString();
                        String masterListenAddress = this.reader.ReadString();
                        handler.onServerInitAsMaster(this, publicClientAddress, serverToServerAddress,
                            masterListenAddress);
                        break;
                    }
                    case RecordEventType.ServerInitAsSlave:
                    {
                        String publicClientAddress = this.reader.ReadString();
                        String serverToServerAddress = this.reader.ReadString();
                        String masterAddress = this.reader.ReadString();
                        handler.onServerInitAsSlave(this, publicClientAddress, serverToServerAddress, masterAddress);
                        break;
                    }
                    case RecordEventType.ServerStartListenForClients:
                    {
                        String address = this.reader.ReadString();
                        handler.onServerStartListenForClients(this, address);
                        break;
                    }
                    case RecordEventType.ServerStopListenForClients:
                    {
                        handler.onServerStopListenForClients(this);
                        break;
                    }
                    case RecordEventType.ServerCloudReady:
                    {
                        uint serverId = this.reader.ReadUInt32();
                        ulong entityId = this.reader.ReadUInt64();
                        long eventId = this.reader.ReadInt64();
                        // Records the server id in decimal as the display name. This is one of the
                        // two events that end the constructor's scan.
                        this.filename = serverId.ToString();
                        handler.onCloudReady(this, serverId, entityId, eventId);
                        break;
                    }
                    case RecordEventType.ServerCloudFailed:
                    {
                        String reason = this.reader.ReadString();
                        long eventId = this.reader.ReadInt64();
                        handler.onCloudFailed(this, reason, eventId);
                        break;
                    }
                    case RecordEventType.ServerDiscovered:
                    {
                        uint serverId = this.reader.ReadUInt32();
                        ulong entityId = this.reader.ReadUInt64();
                        handler.onServerDiscovered(this, serverId, entityId);
                        break;
                    }
                    case RecordEventType.ServerLost:
                    {
                        uint serverId = this.reader.ReadUInt32();
                        handler.onServerLost(this, serverId);
                        break;
                    }
                    case RecordEventType.ServerShutdownStart:
                    {
                        handler.onServerShutdownStart(this);
                        break;
                    }
                    case RecordEventType.ServerShutdownComplete:
                    {
                        handler.onServerShutdownComplete(this);
                        break;
                    }
                    case RecordEventType.ClientConnectEvent:
                    {
                        ulong clientId = this.reader.ReadUInt64();
                        ulong entityId = this.reader.ReadUInt64();
                        long eventId = this.reader.ReadInt64();
                        handler.onClientConnectEvent(this, clientId, entityId, eventId);
                        // Set after the handler runs. This is the client-side event that ends the
                        // constructor's scan and gives client recordings their name.
                        this.filename = PrilaVikUtils.IdToString(clientId);
                        break;
                    }
                    case RecordEventType.ClientDisconnectEvent:
                    {
                        long eventId = this.reader.ReadInt64();
                        handler.onClientDisconnectEvent(this, eventId);
                        break;
                    }
                    case RecordEventType.ClientAccepted:
                    {
                        ulong clientId = this.reader.ReadUInt64();
                        ulong entityId = this.reader.ReadUInt64();
                        long eventId = this.reader.ReadInt64();
                        handler.onClientConnected(this, clientId, entityId, eventId);
                        break;
                    }
                    case RecordEventType.ClientDisconnected:
                    {
                        ulong clientId = this.reader.ReadUInt64();
                        long eventId = this.reader.ReadInt64();
                        handler.onClientDisconnected(this, clientId, eventId);
                        break;
                    }
                    case RecordEventType.ServerConstruction:
                    {
                        byte roleId = this.reader.ReadByte();
                        handler.onServerConstructed(this, roleId);
                        break;
                    }
                    case RecordEventType.CallHandlerStart:
                    {
                        long eventId = this.reader.ReadInt64();
                        handler.onHandlerStart(this, eventId);
                        break;
                    }
                    case RecordEventType.CallHandlerEnd:
                    {
                        long eventId = this.reader.ReadInt64();
                        handler.onHandlerEnd(this, eventId);
                        break;
                    }
                    case RecordEventType.ReceiveFieldEvent:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        ushort fieldId = this.reader.ReadUInt16();
                        // In this event the sender and receiver come before the data blob, while
                        // CallFieldEvent puts the data right after the field id. The order must
                        // match the writer.
                        uint serverSender = this.reader.ReadUInt32();
                        ulong clientReceiver = this.reader.ReadUInt64();
                        MessageReader data = ReadData(this.reader);
                        long eventId = this.reader.ReadInt64();
                        handler.onReceiveFieldEvent(this, entityId, fieldId, data, eventId, serverSender, clientReceiver);
                        break;
                    }
                    case RecordEventType.DefineEntityType:
                    {
                        int typeId = this.reader.ReadInt32();
                        String name = this.reader.ReadString();
                        DebugEntityDef de = new DebugEntityDef();
                        de.PKField = -1;
                        de.Type = typeId;
                        de.Name = name;
                        // Dictionary.Add throws on a repeated type id. Because reset clears
                        // Entities before the real pass, the definitions read during the
                        // constructor's scan do not collide with these.
                        this.Entities.Add(typeId, de);
                        break;
                    }
                    case RecordEventType.DefineEntityField:
                    {
                        int typeId = this.reader.ReadInt32();
                        DebugFieldDef df = new DebugFieldDef();
                        // The field id is stored as 16 bits and widened to int.
                        df.id = this.reader.ReadUInt16();
                        df.Name = this.reader.ReadString();
                        df.Rpc = !this.reader.ReadBoolean();
                        df.DataType = this.reader.ReadString();
                        df.Collection=this.reader.ReadBoolean();
                        // The type must already have been defined by an earlier DefineEntityType
                        // event. Otherwise the indexer throws KeyNotFoundException.
                        DebugEntityDef def = this.Entities[typeId];
                        // A field with an empty name has all of its bytes read but is not stored,
                        // which keeps the stream aligned. A repeated id for the same type throws
                        // from Add.
                        if (df.Name != "")
                            def.Fields.Add(df.id, df);
                        break;
                    }
                    case RecordEventType.DefineEntityPK:
                    {
                        int typeId = this.reader.ReadInt32();
                        ushort pk = this.reader.ReadUInt16();
                        // The same rule applies here: the type definition must come first. The
                        // 16-bit key field id is widened into PKField.
                        DebugEntityDef def = this.Entities[typeId];
                        def.PKField = pk;
                        break;
                    }
                    case RecordEventType.SendEntityIntroduction:
                    {
                        ulong intro_Client = this.reader.ReadUInt64();
                        uint intro_Server = this.reader.ReadUInt32();
                        ulong entityId = this.reader.ReadUInt64();
                        ulong target_Client = this.reader.ReadUInt64();
                        uint target_Server = this.reader.ReadUInt32();
                        handler.onSendEntityIntroduction(this, intro_Client, intro_Server, entityId, target_Client,
                            target_Server);
                        break;
                    }
                    case RecordEventType.EntityRoundMove:
                    {
                        ulong entityId = this.reader.ReadUInt64();
                        int round = this.reader.ReadInt32();
                        long eventId = this.reader.ReadInt64();
                        handler.onEntityRoundMove(this, entityId, round, eventId);
                        break;
                    }
                    case RecordEventType.SendToClient:
                    {
                        long eventId = this.reader.ReadInt64();
                        ulong clientId = this.reader.ReadUInt64();
                        handler.onSendToClient(this, eventId, clientId);
                        break;
                    }
                    case RecordEventType.SendToServer:
                    {
                        long eventId = this.reader.ReadInt64();
                        uint serverID = this.reader.ReadUInt32();
                        handler.onSendToServer(this, eventId, serverID);
                        break;
                    }
                    case RecordEventType.LogEntry:
                    {
                        // The stored 32-bit value is cast directly to LogLevel, and the second
                        // string is passed to the handler as ns.
                        LogLevel level = (LogLevel) this.reader.ReadInt32();
                        String message = this.reader.ReadString();
                        String caller = this.reader.ReadString();
                        handler.onLogEntry(this, level, message, caller);
                        break;
                    }
                    default:
                        // The payload length of an unknown type cannot be known, so reading cannot
                        // safely continue past it.
                        throw new NotSupportedException(EventType+ " not read correctly");
                }
                // Returned after any event that was decoded, including definition events that call
                // no handler.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Snapshot of where the current event's header began, taken from eventStart, paired with
        /// this reader. The setter throws.
        /// </summary>
        public EventInfo GetEventStartPosition
        {
            get
            {
                return new EventInfo {Position = this.eventStart, Reader = this};
            }
            set { throw new NotSupportedException(); }
        }
    }
}
