using System;
using System.IO;
using System.Threading;
using System.Linq;
using TormeTo.Logging;
using TormeTo.Protocol;
using TormeTo.DataTypes;

namespace TormeTo.DebugRecording
{
    /// <summary>
    /// Writes a binary event log to one file: a header of format version (int), file type (int) and
    /// start ticks (long), then one record per event. Every record starts with message type (int),
    /// ticks (long) and managed thread id (int), then its own payload. Handler records also end
    /// with an event id (long). A reader depends on the type codes and field order, so both must
    /// stay stable.
    /// </summary>
    public class DebugRecorder
    {
        /// <summary>
        /// Instance once a file has been opened
        /// </summary>
        static DebugRecorder Instance = null;

        /// <summary>
        /// the open file to write to
        /// </summary>
        FileStream file = null;

        /// <summary>
        /// the writer to the filestream
        /// </summary>
        BinaryWriter writer = null;

        /// <summary>
        /// the current event id
        /// </summary>
        long currentEventId = 1;
       
        /// <summary>
        /// whether recording is active at the moment or not
        /// </summary>
        static bool recording = false;

        /// <summary>
        /// The Record/Define methods shown check only Instance, not this flag.
        /// </summary>
        public static bool RecordingActive
        {
            get { return recording; }
            set { recording = value; }
        }

        /// <summary>
        /// Start to record everything into one file with the given name
        /// </summary>
        /// <param name="fileName">the file to record to</param>
        /// <param name="fileType">the record file type</param>
        public static void StartRecording(string fileName, RecordFileType fileType)
        {
            // Each call creates a new file and makes it the target for all later records.
            Instance = new DebugRecorder(fileName, fileType);
        }

        /// <summary>
        /// create instance with a file to record to
        /// </summary>        
        /// <param name="fileName">the file to create and record to</param>
        /// <param name="fileType">the record file type</param>
        public DebugRecorder(string fileName, RecordFileType fileType)
        {
            // FileMode.Create truncates an existing file with the same name.
            file = new FileStream(fileName, FileMode.Create);
            writer = new BinaryWriter(file);

            // Header order is version, file type, ticks; readers parse it before the first record.
            writer.Write(1); // format version
            writer.Write((int)fileType); // the record file type
            writer.Write(DateTime.Now.Ticks); // startup time
        }

        /// <summary>
        /// start to write a new record (access to writer)
        /// </summary>
        /// <returns>the writer stream to serialize the event to</returns>
        private BinaryWriter StartWriteEvent(int MessageType)
        {
            // Common record prefix. The payload must follow directly, with no gap, because records
            // carry no overall length.
            writer.Write(MessageType); // message type            
            writer.Write(DateTime.Now.Ticks); // time recored
            writer.Write(Thread.CurrentThread.ManagedThreadId); // thread that called            

            return writer;
        }

        /// <summary>
        /// finish a record (flush)
        /// </summary>
        private void FinishWriteEvent()
        {
            // Flushing after each record keeps the file complete up to the last finished event if
            // the process stops.
            writer.Flush();
        }

        /// <summary>
        /// finish a record which handles an event (increases event id)
        /// </summary>
        private long FinishWriteHandlerEvent()
        {
            // Appends the id after the payload and hands it to the caller, so later records
            // (handler start/end, sends) can refer back to this event. For example, the first
            // handler event gets 1 and the next gets 2.
            long id;
            writer.Write(id = currentEventId++);
            writer.Flush();
            return id;
        }

        /// <summary>
        /// write a messageWriter to the binary writer
        /// </summary>
        /// <param name="writer">the writer</param>
        /// <param name="data">the data</param>
        private static void WriteData(BinaryWriter writer, MessageWriter data)
        {
            // Size prefix lets a reader skip or read the payload. Only the used range from
            // getIndex() is copied, not the whole buffer.
            writer.Write(data.getSize()); // message size            
            writer.Write(data.getBuffer(), data.getIndex(), data.getSize()); // message data
        }

        /// <summary>
        /// write a rawdata element to the binary writer
        /// </summary>
        /// <param name="writer">the writer</param>
        /// <param name="data">the data</param>
        private static void WriteData(BinaryWriter writer, RawData data)
        {
            // RawData is copied from offset 0, unlike MessageWriter, which is copied from its
            // index.
            writer.Write(data.getSize()); // message size            
            writer.Write(data.getBytes(), 0, data.getSize()); // message data
        }        
        #region storing events

        /// <summary>
        /// stores some basic version info
        /// </summary>
        /// <param name="PrilaVikVersion">the version</param>
        /// <param name="FileHash">app hash</param>
        public static void SetVersionInfo(string PrilaVikVersion, string FileHash)
        {
            if (Instance == null) return;

            // Locking the single instance keeps the writes of one record together when several
            // threads record at once; without it, prefixes and payloads could interleave.
            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.SetVersionInfo);

                // BinaryWriter writes strings with a length prefix; a null string throws instead
                // of being written.
                writer.Write(PrilaVikVersion);
                writer.Write(FileHash);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the creation of an entity by the user
        /// </summary>
        /// <param name="entityId">the entity</param>
        /// <param name="typeId">its type</param>
        /// <param name="data">creation parameters</param>
        public static void RecordEntityCreationByUser(ulong entityId, ushort typeId, MessageWriter data) // local construction
        {
            if (Instance == null) return;

            lock(Instance)
            {
                // Types 10, 11 and 12 share the layout entity, type, data. 11 and 12 append the
                // controlling server or client id after the data.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.CreationByUser);
        
                writer.Write(entityId);
                writer.Write(typeId);
                WriteData(writer, data);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the creation of an entity which is part of the stream, emitted by a remote server 
        /// </summary>
        /// <param name="entityId">the entity</param>
        /// <param name="typeId">its type</param>
        /// <param name="data">creation parameters</param>
        /// <param name="serverId">server id</param>
        public static void RecordEntityCreationByServerStream(ulong entityId, ushort typeId, MessageWriter data, uint serverId) // local construction controlled by another server
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.CreationByServer);

                writer.Write(entityId);
                writer.Write(typeId);
                WriteData(writer, data);
                writer.Write(serverId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores a local creation of an entity controlled by a remote client
        /// </summary>
        /// <param name="entityId">the entity</param>
        /// <param name="typeId">its type</param>
        /// <param name="data">creation parameters</param>
        /// <param name="clientId">id of the client in control</param>
        public static void RecordEntityCreationByClientStream(ulong entityId, ushort typeId, MessageWriter data, ulong clientId) // local construction controlled by a client
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.CreationByClient);

                writer.Write(entityId);
                writer.Write(typeId);
                WriteData(writer, data);
                writer.Write(clientId);

                Instance.FinishWriteEvent();
            }
        }        

        /// <summary>
        /// stores the deletion of an entity
        /// </summary>
        /// <param name="entityId">the entity</param>
        public static void RecordEntityDestruction(ulong entityId) // entity destruction
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.Destruction);

                writer.Write(entityId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores an entity id change
        /// </summary>
        /// <param name="entityId">the old</param>
        /// <param name="entityIdNew">the new</param>
        public static void RecordEntityIdChange(ulong entityId, ulong entityIdNew)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                // Old id is written first, then the new one.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.EntityIdChange);

                writer.Write(entityId);
                writer.Write(entityIdNew);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the call of a method on an entity
        /// </summary>
        /// <param name="entityId">the entity</param>
        /// <param name="fieldId">the field to call</param>
        /// <param name="data">parameters</param>
        /// <returns>the event id</returns>
        public static long RecordCallFieldEvent(ulong entityId, ushort fieldId, MessageWriter data)
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.CallFieldEvent);
        
                writer.Write(entityId);               
                writer.Write(fieldId);
                WriteData(writer, data);

                // Returned from inside the lock, so the id matches the record just written.
                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// stores a client interest event
        /// </summary>
        /// <param name="entityId">the entity</param>
        /// <param name="clientId">the client</param>
        public static void RecordEntityClientInterest(ulong entityId, ulong clientId)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ClientInterest);

                writer.Write(entityId);
                writer.Write(clientId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores a client interest removal
        /// </summary>
        /// <param name="entityId">the entity</param>
        /// <param name="clientId">the client</param>
        public static void RecordEntityClientUnInterest(ulong entityId, ulong clientId)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ClientUnInterest);

                writer.Write(entityId);
                writer.Write(clientId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the startup as single server
        /// </summary>
        public static void RecordServerInitAsSingle()
        {
            if (Instance == null) return;

            lock (Instance)
            {
                // Marker record: prefix only, no payload.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerInitAsSingle);

                Instance.FinishWriteEvent();
            }
        }
        
        /// <summary>
        /// stores the startup as master
        /// </summary>
        /// <param name="publicAddress">public address of the server</param>
        /// <param name="serverToServerAddress">server to server listen address</param>
        /// <param name="masterListenAddress">address to accept slaves</param>
        public static void RecordServerInitAsMaster(string publicAddress, string serverToServerAddress, string masterListenAddress)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerInitAsMaster);

                writer.Write(publicAddress);
                writer.Write(serverToServerAddress);
                writer.Write(masterListenAddress);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the startup as slave
        /// </summary>
        /// <param name="publicAddress">public address of the server</param>
        /// <param name="serverToServerAddress">server to server listen address</param>
        /// <param name="masterAddress">address to connect to connect to master</param>
        public static void RecordServerInitAsSlave(string publicAddress, string serverToServerAddress, string masterAddress)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerInitAsSlave);

                writer.Write(publicAddress);
                writer.Write(serverToServerAddress);
                writer.Write(masterAddress);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the start of listening for clients
        /// </summary>
        public static void RecordServerStartListenForClients(string address)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerStartListenForClients);

                writer.Write(address);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the stop of listening for clients
        /// </summary>
        public static void RecordServerStopListenForClients()
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerStopListenForClients);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the shutdown start
        /// </summary>
        public static void RecordServerShutdownStart()
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerShutdownStart);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the shutdown end
        /// </summary>
        public static void RecordServerShutdownComplete()
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerShutdownComplete);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the discovery of a new server
        /// </summary>
        /// <param name="serverId">the id of the server</param>
        /// <param name="entityId">the masterserver entity id</param>
        public static void RecordServerDiscovered(uint serverId, ulong entityId)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerDiscovered);

                writer.Write(serverId);
                writer.Write(entityId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the lossof connection to a remote server
        /// </summary>
        /// <param name="serverId">the id of the server which is lost</param>
        public static void RecordServerLost(uint serverId)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerLost);

                writer.Write(serverId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// starts to connect to a server as a client
        /// </summary>
        /// <param name="clientId">id of this client</param>
        public static long RecordClientConnectEvent(ulong clientId, ulong entityId)
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                // Types 600/601 and 200/201 are handler events and end with an event id.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ClientConnectEvent);

                writer.Write(clientId);
                writer.Write(entityId);

                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// starts to disconnect from the server
        /// </summary>
        public static long RecordClientDisconnectEvent()
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ClientDisconnectEvent);

                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// stores the connection to a server as client
        /// </summary>
        /// <param name="clientId">id of this client</param>
        public static long RecordClientConnected(ulong clientId, ulong entityId)
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ClientAccepted);

                writer.Write(clientId);
                writer.Write(entityId);

                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// stores the removal of a client
        /// </summary>
        /// <param name="clientId">id of the removed client</param>
        public static long RecordClientDisconnected(ulong clientId)
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ClientDisconnected);

                writer.Write(clientId);

                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// the connection to the master was successfull, system now up and running
        /// </summary>
        /// <param name="entityId">the masterserver entity id</param>
        public static long RecordCloudReady(uint serverId, ulong entityId)
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerCloudReady);

                writer.Write(serverId);
                writer.Write(entityId);

                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// the connection to the master failed completly, system now without connection
        /// </summary>
        /// <param name="reason">description of the reason (exception)</param>
        public static long RecordCloudFailed(string reason)
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerCloudFailed);

                writer.Write(reason);

                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// stores a data reception event
        /// </summary>
        /// <param name="entityId">the entity</param>
        /// <param name="fieldId">the field that data can be applied</param>
        /// <param name="data">the raw data</param>
        /// <returns>the receive event id</returns>
        public static long RecordReceiveFieldEvent(ulong entityId, ushort fieldId, RawData data) // received field data
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                // Sender server and client ids are written before the size-prefixed data.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ReceiveFieldEvent);

                writer.Write(entityId);
                writer.Write(fieldId);
                writer.Write(data.FromServerId);
                writer.Write(data.FromClientId);
                WriteData(writer, data);

                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// stores the construction of the server
        /// </summary>
        /// <param name="roleId">the role</param>
        public static void RecordServerConstruction(byte roleId)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                // Type 1 carries only the role id byte.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.ServerConstruction); // server construction (role id)
                                
                writer.Write(roleId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// call handler start
        /// </summary>
        /// <param name="eventId">the receive event id</param>
        public static void RecordCallHandlerStart(long eventId)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                // eventId ties this record to the handler event it starts; 501 marks the matching
                // end.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.CallHandlerStart); // handler called

                writer.Write(eventId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// call handler end
        /// </summary>
        /// <param name="eventId">the receive event id</param>
        public static void RecordCallHandlerEnd(long eventId)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.CallHandlerEnd); // handler called

                writer.Write(eventId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the move event (round)
        /// </summary>
        /// <param name="entityId">the entity</param>
        /// <param name="round">the new round</param>
        /// <returns>the event id</returns>
        public static long RecordEntityRoundMove(ulong entityId, int round)
        {
            if (Instance == null) return 0;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.EntityRoundMove);

                writer.Write(entityId);
                writer.Write(round);

                return Instance.FinishWriteHandlerEvent();
            }
        }

        /// <summary>
        /// defines the type of an entitiy
        /// </summary>
        /// <param name="type">the entity type id</param>
        /// <param name="name">the entity type name</param>
        public static void DefineEntityType(int type, string name)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                // Definition records (10000-10002) describe types and fields so a reader can name
                // ids found in later records.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.DefineEntityType);

                writer.Write(type);
                writer.Write(name);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// define a field of an entity
        /// </summary>
        /// <param name="type">the entity type id</param>
        /// <param name="fieldId">the field id</param>
        /// <param name="name">the name of the field</param>
        /// <param name="rpc">whether the field is a rpc</param>
        /// <param name="dataType">the type of the field type</param>
        /// <param name="isCollection">whether this field is a collection</param>
        public static void DefineEntityField(int type, ushort fieldId, string name, bool rpc, string dataType, bool isCollection)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.DefineEntityField);

                writer.Write(type);
                writer.Write(fieldId);
                // Nulls become empty strings because BinaryWriter cannot write a null string.
                writer.Write(name == null ? "" : name);
                writer.Write(rpc);
                writer.Write(dataType == null ? "" : dataType);
                writer.Write(isCollection);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// define the primary key field for an entity
        /// </summary>
        /// <param name="type">the entity type</param>
        /// <param name="fieldId">the field id</param>
        public static void DefineEntityPK(int type, ushort fieldId)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.DefineEntityPK);

                writer.Write(type);
                writer.Write(fieldId);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores a send-to-client event
        /// </summary>
        /// <param name="eventId">the current eventId</param>
        /// <param name="client">the client to send to</param>
        public static void RecordSendToClient(long eventId, ulong client)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.SendToClient);

                writer.Write(eventId);
                writer.Write(client);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores a send-to-server event
        /// </summary>
        /// <param name="eventId">the current eventId</param>
        /// <param name="server">the server to send to</param>
        public static void RecordSendToServer(long eventId, uint server)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.SendToServer);

                writer.Write(eventId);
                writer.Write(server);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores a log entry
        /// </summary>
        /// <param name="level">the level</param>
        /// <param name="type">the type of log entry</param>
        /// <param name="ns">optional namespace log entry is from</param>
        public static void RecordLogEntry(LogLevel level, string type, string ns)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                // Only type and namespace are written, not a message text; ns null is stored as an
                // empty string.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.LogEntry);

                writer.Write((int)level);
                writer.Write(type);
                writer.Write(ns == null ? "" : ns);

                Instance.FinishWriteEvent();
            }
        }

        /// <summary>
        /// stores the decision of a server to introduce an entity to a client or server
        /// </summary>
        /// <param name="intro_Client">the client doing the introducing</param>
        /// <param name="intro_Server">the server doing the introduction</param>
        /// <param name="entityId">the entity ID</param>
        /// <param name="target_Client">the target client the starts to do something with the entity</param>
        /// <param name="target_Server">the target server which starts to do something with the entity</param>
        public static void RecordEntityIntroduction(ulong intro_Client, uint intro_Server, ulong entityId, ulong target_Client, uint target_Server)
        {
            if (Instance == null) return;

            lock (Instance)
            {
                // Both client and server ids are written for introducer and target alike; the
                // field order is fixed for the reader.
                BinaryWriter writer = Instance.StartWriteEvent((int)RecordEventType.SendEntityIntroduction);

                writer.Write(intro_Client);
                writer.Write(intro_Server);
                writer.Write(entityId);
                writer.Write(target_Client);
                writer.Write(target_Server);

                Instance.FinishWriteEvent();
            }
        }

        #endregion

    }
}
