/*
 * Builds a networked client: the constructor creates an APClient, sets its protocol hash,
 * optionally adds a Unity addon and event queueing, then describes twelve shared object types
 * under ids 2 to 13, with their fields, rights and call signatures. The game then calls Start or
 * StartBalanced, which pass this object to APClient as its event handler, and calls FireEvent when
 * queueing is on. Connection callbacks log and forward to the IDesignedClient handler given to the
 * constructor. Introduced objects are decoded in onIntroduceSharedEntity by the same ids
 * registered in the constructor. A static field keeps the newest instance for __getInstance.
 */
using System;
using System.Collections.Generic;
using JalroRix.Designed;
using TormeTo.Protocol;
using JalroRix;
using TormeTo.Designed;
using TormeTo.Logging;

namespace PrilaVik.Generated.Intern.Client

{
    /// <summary>
    /// Bridges the JalroRix to the game. The constructor registers every shared object type and
    /// its remote calls with the client. The IAPClientEventHandler methods pass connection events
    /// to the IDesignedClient handler and decode objects the server introduces.
    /// </summary>
    public class DesignedClient : IDesignedClientImpl, IAPClientEventHandler
    {
    
    
    
        /// <summary>
        /// Created once in the constructor and never replaced. Every connection, queueing and time
        /// method below delegates to this one APClient, so each DesignedClient drives only the
        /// client it built itself.
        /// </summary>
        APClient client;
        /// <summary>
        /// Receives the forwarded connection events and may be null. Every event method checks it
        /// before calling, and otherwise at most writes a debug line. A client built with a null
        /// handler can still connect, but the game hears none of the events.
        /// </summary>
        IDesignedClient handler_;
        /// <summary>
        /// Stays null until the first DesignedClient is constructed, so __getInstance returns null
        /// before then. It is written without locking, and each constructor call overwrites it.
        /// </summary>
        static DesignedClient instance;
        /// <summary>
        /// Taken from the client after the hash and addon setup. Each DesignedEntityType built in
        /// the constructor is added to it under a numeric id. No other method reads it.
        /// </summary>
        DesignedDefinitions seDef_;
        /// <summary>
        /// The constructor never assigns this, so it stays null until a caller sets Factory. This
        /// class only stores it and returns it through the property.
        /// </summary>
        IUserClassFactory factory;
        /// <summary>
        /// Virtual, so a subclass can change how the factory is stored or returned. The setter
        /// accepts null without a check.
        /// </summary>
        public virtual IUserClassFactory Factory { get { return factory; } set { factory = value; } }
    
        /// <summary>
        /// The steps run in a fixed order: build the APClient, record the handler and the static
        /// instance, set the hash, optionally add the addon and queueing, fetch the definitions,
        /// and register types 2 to 13. Nothing connects here. Events can only arrive after Start or
        /// StartBalanced hands this object to the client.
        /// </summary>
        public DesignedClient(IDesignedClient handler)
        {
            // The argument 1 is passed through unchanged to APClient.
            this.client = new APClient(1);
            // Stored as given, with no null check. Each event method checks it later instead.
            this.handler_ = handler;
            // Only one instance is kept. Each new DesignedClient replaces it, so __getInstance
            // returns the most recently constructed one.
            instance = this;
            // The protocol hash is set before any definitions are added. It is a fixed string and
            // does not change when the definitions below are edited.
            client.setProtocolHash("4B5742BDB490D0D5C9DDF0425A46659E");
            
            // The Unity addon and event queueing are only set up when networking is enabled.
            // Otherwise the client keeps its defaults and no addon is registered.
            if(JalroRix.APClient.NetworkingEnabled)
            {
                // A new BelleRo is created for each DesignedClient. Building a second client
                // registers a second addon on that client's own APClient instead of reusing the
                // first.
                client.RegisterAddon(new PrilaVik.Client.Addons.Unity.BelleRo());
                // With queueing on, FireEvent is how the game drives event dispatch.
                // EnableEventQueue can turn queueing off again later.
                client.SetQueued(true);
            }
            
            // Add Definitions

            seDef_ = client.getDef();

            // The number after APType.TCP is one more than the count of fields declared on that
            // type, in every type here. AccountCommunicationObject declares indices 0 to 14, which
            // is 15 fields, so 16. ActionResponse declares only index 0, so 2. Adding or removing
            // a field without changing this number breaks that pattern.
            DesignedEntityType et0 = new DesignedEntityType(APType.TCP, 16, "AccountCommunicationObject");
            
            // AccountID
            et0.setFieldName(0, "AccountID");
            // Fields 0, 1 and 3 share one rights set 0: Server to setFieldWAccess, None to
            // setFieldLAccess and All to setFieldRAccess. AccountID and SessionID set only rights
            // set 0.
            et0.setFieldWAccess(0, 0, (int)DesignedFieldRights.Server);
            et0.setFieldLAccess(0, 0, (int)DesignedFieldRights.None);
            et0.setFieldRAccess(0, 0, (int)DesignedFieldRights.All);
            // setFieldState is called only on Native fields. RMI fields get a data type string
            // instead.
            et0.setFieldState(0);
            // Each Native field in this type also gets setFieldState, so indices 0 to 3 are the
            // state of AccountCommunicationObject. Indices 4 to 14 are RMI calls in the same index
            // range.
            et0.setFieldType(0, (int)DesignedFieldType.Native);
            
            // SessionID
            et0.setFieldName(1, "SessionID");
            et0.setFieldWAccess(1, 0, (int)DesignedFieldRights.Server);
            et0.setFieldLAccess(1, 0, (int)DesignedFieldRights.None);
            et0.setFieldRAccess(1, 0, (int)DesignedFieldRights.All);
            et0.setFieldState(1);
            et0.setFieldType(1, (int)DesignedFieldType.Native);
            
            // AccountStatisticsData
            et0.setFieldName(2, "AccountStatisticsData");
            // AccountStatisticsData differs from its state neighbours in set 0, where
            // setFieldWAccess gets All instead of Server. Its set 1 passes None to all three
            // setters.
            et0.setFieldWAccess(2, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(2, 0, (int)DesignedFieldRights.None);
            et0.setFieldRAccess(2, 0, (int)DesignedFieldRights.All);
            // Rights are set per field for two sets, selected by the second argument (0 or 1).
            // Fields that set only set 0 leave set 1 at whatever DesignedEntityType starts with.
            et0.setFieldWAccess(2, 1, (int)DesignedFieldRights.None);
            et0.setFieldLAccess(2, 1, (int)DesignedFieldRights.None);
            et0.setFieldRAccess(2, 1, (int)DesignedFieldRights.None);
            et0.setFieldState(2);
            et0.setFieldType(2, (int)DesignedFieldType.Native);
            
            // SerializedAccountMetaData
            et0.setFieldName(3, "SerializedAccountMetaData");
            et0.setFieldWAccess(3, 0, (int)DesignedFieldRights.Server);
            et0.setFieldLAccess(3, 0, (int)DesignedFieldRights.None);
            et0.setFieldRAccess(3, 0, (int)DesignedFieldRights.All);
            et0.setFieldWAccess(3, 1, (int)DesignedFieldRights.None);
            et0.setFieldLAccess(3, 1, (int)DesignedFieldRights.None);
            // SerializedAccountMetaData is the only field of this type whose set 1 passes All to
            // setFieldRAccess. Its other two set-1 rights are None.
            et0.setFieldRAccess(3, 1, (int)DesignedFieldRights.All);
            et0.setFieldState(3);
            et0.setFieldType(3, (int)DesignedFieldType.Native);
            
            // Login
            et0.setFieldName(4, "Login");
            // Login and every call after it up to SetHeartBeatMonitorState share one shape. They
            // use set 0 only, with All for setFieldWAccess and Server for setFieldLAccess and
            // setFieldRAccess.
            et0.setFieldWAccess(4, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(4, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(4, 0, (int)DesignedFieldRights.Server);
            // Login's data type string has two arguments. The first refers to GameClientConnection
            // by name, which is registered as type 7. The second is a WString result.
            et0.setFieldType(4, (int)DesignedFieldType.RMI);
            // The data type string lists arguments as name:kind[type], separated by commas.
            // object[...] names another registered type by its name string, so renaming a type
            // must also update every string that refers to it.
            et0.setFieldDataType(4,"GameClient:object[GameClientConnection],LoginAuthenticationResultDto:native[WString]");
            
            // GetGameClient
            et0.setFieldName(5, "GetGameClient");
            // GetGameClient, GetMetaGameplayObject, GetGameMasterToolProperties and IsLoggedIn all
            // use the empty data type string and the same set-0 rights as Login.
            et0.setFieldWAccess(5, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(5, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(5, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(5, (int)DesignedFieldType.RMI);
            // An empty data type string declares a call with no arguments.
            et0.setFieldDataType(5,"");
            
            // GetMetaGameplayObject
            et0.setFieldName(6, "GetMetaGameplayObject");
            et0.setFieldWAccess(6, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(6, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(6, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(6, (int)DesignedFieldType.RMI);
            et0.setFieldDataType(6,"");
            
            // RequestLoadoutForServer
            et0.setFieldName(7, "RequestLoadoutForServer");
            et0.setFieldWAccess(7, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(7, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(7, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(7, (int)DesignedFieldType.RMI);
            // The Callback argument is a LoadoutResponseForServer object, type 4, whose only call
            // is Respond. RequestInventoryForServer below pairs with InventoryResponseForServer,
            // type 5, in the same way.
            et0.setFieldDataType(7,"Callback:object[LoadoutResponseForServer]");
            
            // RequestInventoryForServer
            et0.setFieldName(8, "RequestInventoryForServer");
            et0.setFieldWAccess(8, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(8, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(8, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(8, (int)DesignedFieldType.RMI);
            // Only the callback type name differs from RequestLoadoutForServer. The rights match
            // it exactly.
            et0.setFieldDataType(8,"Callback:object[InventoryResponseForServer]");
            
            // Kick
            et0.setFieldName(9, "Kick");
            et0.setFieldWAccess(9, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(9, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(9, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(9, (int)DesignedFieldType.RMI);
            // Kick carries a single WString named reason, like GameMasterToolSetProperty at index
            // 11 carries a single WString.
            et0.setFieldDataType(9,"reason:native[WString]");
            
            // GetGameMasterToolProperties
            et0.setFieldName(10, "GetGameMasterToolProperties");
            et0.setFieldWAccess(10, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(10, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(10, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(10, (int)DesignedFieldType.RMI);
            et0.setFieldDataType(10,"");
            
            // GameMasterToolSetProperty
            et0.setFieldName(11, "GameMasterToolSetProperty");
            et0.setFieldWAccess(11, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(11, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(11, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(11, (int)DesignedFieldType.RMI);
            et0.setFieldDataType(11,"serializedAttribute:native[WString]");
            
            // IsLoggedIn
            et0.setFieldName(12, "IsLoggedIn");
            et0.setFieldWAccess(12, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(12, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(12, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(12, (int)DesignedFieldType.RMI);
            et0.setFieldDataType(12,"");
            
            // SetHeartBeatMonitorState
            et0.setFieldName(13, "SetHeartBeatMonitorState");
            et0.setFieldWAccess(13, 0, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(13, 0, (int)DesignedFieldRights.Server);
            et0.setFieldRAccess(13, 0, (int)DesignedFieldRights.Server);
            et0.setFieldType(13, (int)DesignedFieldType.RMI);
            // SetHeartBeatMonitorState is the only call on this type with a boolean argument. It
            // still uses the shared set-0 rights of the calls above it.
            et0.setFieldDataType(13,"enabled:native[boolean]");
            
            // LogStatisticsEvent
            et0.setFieldName(14, "LogStatisticsEvent");
            // LogStatisticsEvent reverses the shape above. Set 0 passes None, None and Server, and
            // set 1 passes All, None and None. The same two-set shape returns on
            // GameClientConnection calls 3 to 5, MetaGameplayCommunicationObject calls 0 to 4 and
            // every MissionCommandCommunicationObject call.
            et0.setFieldWAccess(14, 0, (int)DesignedFieldRights.None);
            et0.setFieldLAccess(14, 0, (int)DesignedFieldRights.None);
            et0.setFieldRAccess(14, 0, (int)DesignedFieldRights.Server);
            et0.setFieldWAccess(14, 1, (int)DesignedFieldRights.All);
            et0.setFieldLAccess(14, 1, (int)DesignedFieldRights.None);
            et0.setFieldRAccess(14, 1, (int)DesignedFieldRights.None);
            et0.setFieldType(14, (int)DesignedFieldType.RMI);
            // The argument kind is WString. Nothing in this class parses or checks its contents.
            et0.setFieldDataType(14,"JsonSerializedMessage:native[WString]");
            // The id passed to addEntityType is the type number that onIntroduceSharedEntity
            // switches on. Ids 2 to 13 here must stay matched with the cases there, or introduced
            // objects are decoded with the wrong reader or dropped by the default case.
            seDef_.addEntityType(2, et0);
            // ActionResponse, LoadoutResponseForServer, InventoryResponseForServer and
            // SendServerMessageResponse, ids 3, 4, 5 and 11, each have one call, Respond, at index
            // 0. Its set-0 rights are All, Server, Server. Only Respond's arguments differ between
            // them.
            DesignedEntityType et1 = new DesignedEntityType(APType.TCP, 2, "ActionResponse");
            
            // Respond
            et1.setFieldName(0, "Respond");
            et1.setFieldWAccess(0, 0, (int)DesignedFieldRights.All);
            et1.setFieldLAccess(0, 0, (int)DesignedFieldRights.Server);
            et1.setFieldRAccess(0, 0, (int)DesignedFieldRights.Server);
            et1.setFieldType(0, (int)DesignedFieldType.RMI);
            et1.setFieldDataType(0,"success:native[boolean]");
            // Ids rise by one in the order the types are built, from 2 for
            // AccountCommunicationObject to 13 for MissionCommandCommunicationObject. No id is
            // registered twice.
            seDef_.addEntityType(3, et1);
            DesignedEntityType et2 = new DesignedEntityType(APType.TCP, 2, "LoadoutResponseForServer");
            
            // Respond
            et2.setFieldName(0, "Respond");
            et2.setFieldWAccess(0, 0, (int)DesignedFieldRights.All);
            et2.setFieldLAccess(0, 0, (int)DesignedFieldRights.Server);
            et2.setFieldRAccess(0, 0, (int)DesignedFieldRights.Server);
            et2.setFieldType(0, (int)DesignedFieldType.RMI);
            // Respond here carries a boolean Success and a WString Loadout.
            // InventoryResponseForServer uses the same shape with Inventory in place of Loadout.
            et2.setFieldDataType(0,"Success:native[boolean],Loadout:native[WString]");
            seDef_.addEntityType(4, et2);
            DesignedEntityType et3 = new DesignedEntityType(APType.TCP, 2, "InventoryResponseForServer");
            
            // Respond
            et3.setFieldName(0, "Respond");
            et3.setFieldWAccess(0, 0, (int)DesignedFieldRights.All);
            et3.setFieldLAccess(0, 0, (int)DesignedFieldRights.Server);
            et3.setFieldRAccess(0, 0, (int)DesignedFieldRights.Server);
            et3.setFieldType(0, (int)DesignedFieldType.RMI);
            et3.setFieldDataType(0,"Success:native[boolean],Inventory:native[WString]");
            seDef_.addEntityType(5, et3);
            // AnClientConnection has three native state fields, IsAdmin, RemoteAddress and
            // JalroRixId. For each one, set 0 and set 1 both pass None, None and All. It is
            // registered as id 6, one below the type it names as derived.
            DesignedEntityType et4 = new DesignedEntityType(APType.TCP, 4, "AnClientConnection");
            // Type 7 is GameClientConnection, registered further down. Its fields 0 to 2 repeat
            // the names, rights and kinds of this type's fields at the same indices. Keep the two
            // in step when either changes.
            et4.addDerivedType(7);
            
            // IsAdmin
            et4.setFieldName(0, "IsAdmin");
            // The same six rights calls repeat unchanged for indices 1 and 2. Only the index and
            // the field name change.
            et4.setFieldWAccess(0, 0, (int)DesignedFieldRights.None);
            et4.setFieldLAccess(0, 0, (int)DesignedFieldRights.None);
            et4.setFieldRAccess(0, 0, (int)DesignedFieldRights.All);
            et4.setFieldWAccess(0, 1, (int)DesignedFieldRights.None);
            et4.setFieldLAccess(0, 1, (int)DesignedFieldRights.None);
            et4.setFieldRAccess(0, 1, (int)DesignedFieldRights.All);
            et4.setFieldState(0);
            et4.setFieldType(0, (int)DesignedFieldType.Native);
            
            // RemoteAddress
            et4.setFieldName(1, "RemoteAddress");
            et4.setFieldWAccess(1, 0, (int)DesignedFieldRights.None);
            et4.setFieldLAccess(1, 0, (int)DesignedFieldRights.None);
            et4.setFieldRAccess(1, 0, (int)DesignedFieldRights.All);
            et4.setFieldWAccess(1, 1, (int)DesignedFieldRights.None);
            et4.setFieldLAccess(1, 1, (int)DesignedFieldRights.None);
            et4.setFieldRAccess(1, 1, (int)DesignedFieldRights.All);
            et4.setFieldState(1);
            et4.setFieldType(1, (int)DesignedFieldType.Native);
            
            // JalroRixId
            et4.setFieldName(2, "JalroRixId");
            et4.setFieldWAccess(2, 0, (int)DesignedFieldRights.None);
            et4.setFieldLAccess(2, 0, (int)DesignedFieldRights.None);
            et4.setFieldRAccess(2, 0, (int)DesignedFieldRights.All);
            et4.setFieldWAccess(2, 1, (int)DesignedFieldRights.None);
            et4.setFieldLAccess(2, 1, (int)DesignedFieldRights.None);
            et4.setFieldRAccess(2, 1, (int)DesignedFieldRights.All);
            et4.setFieldState(2);
            et4.setFieldType(2, (int)DesignedFieldType.Native);
            // Type 6 is added before type 7 exists in the definitions, while addDerivedType(7)
            // above already refers to id 7.
            seDef_.addEntityType(6, et4);
            // GameClientConnection has twelve fields. Fields 0 to 2 copy AnClientConnection. Field
            // 10 is state, and indices 3 to 9 and 11 are RMI calls.
            DesignedEntityType et5 = new DesignedEntityType(APType.TCP, 13, "GameClientConnection");
            
            // IsAdmin
            et5.setFieldName(0, "IsAdmin");
            et5.setFieldWAccess(0, 0, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(0, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(0, 0, (int)DesignedFieldRights.All);
            et5.setFieldWAccess(0, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(0, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(0, 1, (int)DesignedFieldRights.All);
            et5.setFieldState(0);
            et5.setFieldType(0, (int)DesignedFieldType.Native);
            
            // RemoteAddress
            et5.setFieldName(1, "RemoteAddress");
            et5.setFieldWAccess(1, 0, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(1, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(1, 0, (int)DesignedFieldRights.All);
            et5.setFieldWAccess(1, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(1, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(1, 1, (int)DesignedFieldRights.All);
            et5.setFieldState(1);
            et5.setFieldType(1, (int)DesignedFieldType.Native);
            
            // JalroRixId
            et5.setFieldName(2, "JalroRixId");
            et5.setFieldWAccess(2, 0, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(2, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(2, 0, (int)DesignedFieldRights.All);
            et5.setFieldWAccess(2, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(2, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(2, 1, (int)DesignedFieldRights.All);
            et5.setFieldState(2);
            et5.setFieldType(2, (int)DesignedFieldType.Native);
            
            // RequiredGameplayVersion
            et5.setFieldName(10, "RequiredGameplayVersion");
            // Although it is written after index 2, RequiredGameplayVersion takes index 10,
            // because each setter names that index itself. Its set 0 passes All, None, None and
            // its set 1 passes None, None, All, the reverse of most calls on this type.
            et5.setFieldWAccess(10, 0, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(10, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(10, 0, (int)DesignedFieldRights.None);
            et5.setFieldWAccess(10, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(10, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(10, 1, (int)DesignedFieldRights.All);
            et5.setFieldState(10);
            et5.setFieldType(10, (int)DesignedFieldType.Native);
            
            // RequestToLogin
            et5.setFieldName(3, "RequestToLogin");
            // Calls 3, 4 and 5 share the set-0 None, None, Server and set-1 All, None, None shape.
            // RequestToLogin's string lists three WStrings: SessionHash, DeviceModel and Language.
            et5.setFieldWAccess(3, 0, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(3, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(3, 0, (int)DesignedFieldRights.Server);
            et5.setFieldWAccess(3, 1, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(3, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(3, 1, (int)DesignedFieldRights.None);
            et5.setFieldType(3, (int)DesignedFieldType.RMI);
            et5.setFieldDataType(3,"SessionHash:native[WString],DeviceModel:native[WString],Language:native[WString]");
            
            // RequestTimeResync
            et5.setFieldName(4, "RequestTimeResync");
            // RequestTimeResync takes no arguments. The call on this type that carries a Date is
            // ResyncTime at index 9, which has the opposite rights.
            et5.setFieldWAccess(4, 0, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(4, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(4, 0, (int)DesignedFieldRights.Server);
            et5.setFieldWAccess(4, 1, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(4, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(4, 1, (int)DesignedFieldRights.None);
            et5.setFieldType(4, (int)DesignedFieldType.RMI);
            et5.setFieldDataType(4,"");
            
            // SendHeartBeatToServer
            et5.setFieldName(5, "SendHeartBeatToServer");
            // SendHeartBeatToServer has no arguments and uses the same rights as RequestToLogin.
            // SendHeartBeatToClient at index 8 is its argument-free counterpart with the opposite
            // rights.
            et5.setFieldWAccess(5, 0, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(5, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(5, 0, (int)DesignedFieldRights.Server);
            et5.setFieldWAccess(5, 1, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(5, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(5, 1, (int)DesignedFieldRights.None);
            et5.setFieldType(5, (int)DesignedFieldType.RMI);
            et5.setFieldDataType(5,"");
            
            // Welcome
            et5.setFieldName(6, "Welcome");
            // Calls 6 to 9 switch to the opposite shape: set 0 All, None, None and set 1 None,
            // None, All. Welcome refers to types 2 and 10 by name, then adds a WString and a Date.
            et5.setFieldWAccess(6, 0, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(6, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(6, 0, (int)DesignedFieldRights.None);
            et5.setFieldWAccess(6, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(6, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(6, 1, (int)DesignedFieldRights.All);
            et5.setFieldType(6, (int)DesignedFieldType.RMI);
            et5.setFieldDataType(6,"AccountCommunicationObject:object[AccountCommunicationObject],MetaGameplayCommunicationObject:object[MetaGameplayCommunicationObject],MetaGameplayData:native[WString],ServerTime:native[Date]");
            
            // RejectLogin
            et5.setFieldName(7, "RejectLogin");
            // RejectLogin has no arguments, so it cannot pass a reason. The string reason that
            // onConnectionRejected receives comes from the client, not from this call.
            et5.setFieldWAccess(7, 0, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(7, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(7, 0, (int)DesignedFieldRights.None);
            et5.setFieldWAccess(7, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(7, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(7, 1, (int)DesignedFieldRights.All);
            et5.setFieldType(7, (int)DesignedFieldType.RMI);
            et5.setFieldDataType(7,"");
            
            // SendHeartBeatToClient
            et5.setFieldName(8, "SendHeartBeatToClient");
            // Same rights as Welcome and RejectLogin, with an empty argument list.
            et5.setFieldWAccess(8, 0, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(8, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(8, 0, (int)DesignedFieldRights.None);
            et5.setFieldWAccess(8, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(8, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(8, 1, (int)DesignedFieldRights.All);
            et5.setFieldType(8, (int)DesignedFieldType.RMI);
            et5.setFieldDataType(8,"");
            
            // ResyncTime
            et5.setFieldName(9, "ResyncTime");
            // ResyncTime's single argument, serverTime, is a Date, like Welcome's ServerTime.
            et5.setFieldWAccess(9, 0, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(9, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(9, 0, (int)DesignedFieldRights.None);
            et5.setFieldWAccess(9, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(9, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(9, 1, (int)DesignedFieldRights.All);
            et5.setFieldType(9, (int)DesignedFieldType.RMI);
            et5.setFieldDataType(9,"serverTime:native[Date]");
            
            // ClientReconnectionStateChanged
            et5.setFieldName(11, "ClientReconnectionStateChanged");
            // Index 11 has its own shape. Set 0 passes All to setFieldWAccess and setFieldRAccess
            // and None to setFieldLAccess, and set 1 is None for all three. No other field of this
            // type uses it.
            et5.setFieldWAccess(11, 0, (int)DesignedFieldRights.All);
            et5.setFieldLAccess(11, 0, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(11, 0, (int)DesignedFieldRights.All);
            et5.setFieldWAccess(11, 1, (int)DesignedFieldRights.None);
            et5.setFieldLAccess(11, 1, (int)DesignedFieldRights.None);
            et5.setFieldRAccess(11, 1, (int)DesignedFieldRights.None);
            et5.setFieldType(11, (int)DesignedFieldType.RMI);
            et5.setFieldDataType(11,"isConnected:native[boolean]");
            // Registered as id 7, the id that AnClientConnection named with addDerivedType and
            // that onConnect's lookup class decodes in case 7.
            seDef_.addEntityType(7, et5);
            // ServerCommunicationObject has native state fields at 0 to 3 and RMI calls at 4 to 8.
            // Every field sets rights set 0 only.
            DesignedEntityType et6 = new DesignedEntityType(APType.TCP, 10, "ServerCommunicationObject");
            
            // Load
            et6.setFieldName(0, "Load");
            // All four state fields give All to setFieldRAccess and None to setFieldLAccess. For
            // setFieldWAccess, Load passes All, APlayServerId passes None, and IsMaster and
            // WebApiAddress pass Server.
            et6.setFieldWAccess(0, 0, (int)DesignedFieldRights.All);
            et6.setFieldLAccess(0, 0, (int)DesignedFieldRights.None);
            et6.setFieldRAccess(0, 0, (int)DesignedFieldRights.All);
            et6.setFieldState(0);
            et6.setFieldType(0, (int)DesignedFieldType.Native);
            
            // APlayServerId
            et6.setFieldName(1, "APlayServerId");
            et6.setFieldWAccess(1, 0, (int)DesignedFieldRights.None);
            et6.setFieldLAccess(1, 0, (int)DesignedFieldRights.None);
            et6.setFieldRAccess(1, 0, (int)DesignedFieldRights.All);
            et6.setFieldState(1);
            et6.setFieldType(1, (int)DesignedFieldType.Native);
            
            // IsMaster
            et6.setFieldName(2, "IsMaster");
            et6.setFieldWAccess(2, 0, (int)DesignedFieldRights.Server);
            et6.setFieldLAccess(2, 0, (int)DesignedFieldRights.None);
            et6.setFieldRAccess(2, 0, (int)DesignedFieldRights.All);
            et6.setFieldState(2);
            et6.setFieldType(2, (int)DesignedFieldType.Native);
            
            // WebApiAddress
            et6.setFieldName(3, "WebApiAddress");
            et6.setFieldWAccess(3, 0, (int)DesignedFieldRights.Server);
            et6.setFieldLAccess(3, 0, (int)DesignedFieldRights.None);
            et6.setFieldRAccess(3, 0, (int)DesignedFieldRights.All);
            et6.setFieldState(3);
            et6.setFieldType(3, (int)DesignedFieldType.Native);
            
            // GetAccountState
            et6.setFieldName(4, "GetAccountState");
            // Calls 4 to 8 of this type all use All, Server, Server in set 0, the same shape as
            // the AccountCommunicationObject calls.
            et6.setFieldWAccess(4, 0, (int)DesignedFieldRights.All);
            et6.setFieldLAccess(4, 0, (int)DesignedFieldRights.Server);
            et6.setFieldRAccess(4, 0, (int)DesignedFieldRights.Server);
            et6.setFieldType(4, (int)DesignedFieldType.RMI);
            et6.setFieldDataType(4,"Login:native[WString]");
            
            // SetAccountState
            et6.setFieldName(5, "SetAccountState");
            et6.setFieldWAccess(5, 0, (int)DesignedFieldRights.All);
            et6.setFieldLAccess(5, 0, (int)DesignedFieldRights.Server);
            et6.setFieldRAccess(5, 0, (int)DesignedFieldRights.Server);
            et6.setFieldType(5, (int)DesignedFieldType.RMI);
            // NewState uses Enum(AccountState). AccountState is not among the types registered
            // here and appears only by name inside this string. Origin is a uint32.
            et6.setFieldDataType(5,"Login:native[WString],Origin:native[uint32],NewState:native[Enum(AccountState)]");
            
            // InitCloudShutdown
            et6.setFieldName(6, "InitCloudShutdown");
            et6.setFieldWAccess(6, 0, (int)DesignedFieldRights.All);
            et6.setFieldLAccess(6, 0, (int)DesignedFieldRights.Server);
            et6.setFieldRAccess(6, 0, (int)DesignedFieldRights.Server);
            et6.setFieldType(6, (int)DesignedFieldType.RMI);
            // InitCloudShutdown has an empty argument list.
            et6.setFieldDataType(6,"");
            
            // PrepareMatch
            et6.setFieldName(7, "PrepareMatch");
            et6.setFieldWAccess(7, 0, (int)DesignedFieldRights.All);
            et6.setFieldLAccess(7, 0, (int)DesignedFieldRights.Server);
            et6.setFieldRAccess(7, 0, (int)DesignedFieldRights.Server);
            et6.setFieldType(7, (int)DesignedFieldType.RMI);
            // PrepareMatch takes one AccountCommunicationObject and a WString.
            // StartMissionInstance below takes a List of them instead.
            et6.setFieldDataType(7,"ParticipatingAccount:object[AccountCommunicationObject],Request:native[WString]");
            
            // StartMissionInstance
            et6.setFieldName(8, "StartMissionInstance");
            et6.setFieldWAccess(8, 0, (int)DesignedFieldRights.All);
            et6.setFieldLAccess(8, 0, (int)DesignedFieldRights.Server);
            et6.setFieldRAccess(8, 0, (int)DesignedFieldRights.Server);
            et6.setFieldType(8, (int)DesignedFieldType.RMI);
            // List<...> wraps the element kind. Here each participant is an
            // AccountCommunicationObject (type 2).
            et6.setFieldDataType(8,"ParticipatingAccounts:List<object[AccountCommunicationObject]>,MapConfiguration:native[WString]");
            // Registered as id 8. Its calls name type 2 by the string AccountCommunicationObject,
            // which was added earlier under id 2.
            seDef_.addEntityType(8, et6);
            // GameworldCommunicationObject has thirteen RMI calls and no state fields. Calls 0 to
            // 11 pass All to all three setters in set 0 and None, None, All in set 1.
            DesignedEntityType et7 = new DesignedEntityType(APType.TCP, 14, "GameworldCommunicationObject");
            
            // Stop
            et7.setFieldName(0, "Stop");
            et7.setFieldWAccess(0, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(0, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(0, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(0, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(0, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(0, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(0, (int)DesignedFieldType.RMI);
            // Stop takes no arguments. It is the only call on this type without one.
            et7.setFieldDataType(0,"");
            
            // FollowPath
            et7.setFieldName(1, "FollowPath");
            et7.setFieldWAccess(1, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(1, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(1, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(1, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(1, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(1, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(1, (int)DesignedFieldType.RMI);
            // FollowPath takes agentId and an X and Y position as int32. The
            // MissionCommandCommunicationObject call of the same name adds a leading
            // GameClientConnection and a trailing turnTimeUsed.
            et7.setFieldDataType(1,"agentId:native[int32],targetPositionX:native[int32],targetPositionY:native[int32]");
            
            // ActivateAgentTargetedActiveSkill
            et7.setFieldName(2, "ActivateAgentTargetedActiveSkill");
            // The three Activate calls at indices 2 to 4 share skillId, agentId and a trailing
            // SeedPackage. Index 2 targets an agent id. Indices 3 and 4 take an X and Y position
            // and have identical data type strings.
            et7.setFieldWAccess(2, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(2, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(2, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(2, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(2, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(2, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(2, (int)DesignedFieldType.RMI);
            // primitive[Name(...)] declares an inline struct and its members in order. The same
            // SeedPackage layout is repeated in the two calls below and must match in all three.
            et7.setFieldDataType(2,"skillId:native[int32],agentId:native[int32],targetAgentId:native[int32],seeds:primitive[SeedPackage(Seed0:native[uint32],Seed1:native[uint32],Seed2:native[uint32],Seed3:native[uint32])]");
            
            // ActivatePositionTargetedActiveSkill
            et7.setFieldName(3, "ActivatePositionTargetedActiveSkill");
            et7.setFieldWAccess(3, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(3, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(3, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(3, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(3, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(3, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(3, (int)DesignedFieldType.RMI);
            et7.setFieldDataType(3,"skillId:native[int32],agentId:native[int32],targetPositionX:native[int32],targetPositionY:native[int32],seeds:primitive[SeedPackage(Seed0:native[uint32],Seed1:native[uint32],Seed2:native[uint32],Seed3:native[uint32])]");
            
            // ActivateAreaActiveSkill
            et7.setFieldName(4, "ActivateAreaActiveSkill");
            et7.setFieldWAccess(4, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(4, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(4, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(4, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(4, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(4, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(4, (int)DesignedFieldType.RMI);
            et7.setFieldDataType(4,"skillId:native[int32],agentId:native[int32],targetPositionX:native[int32],targetPositionY:native[int32],seeds:primitive[SeedPackage(Seed0:native[uint32],Seed1:native[uint32],Seed2:native[uint32],Seed3:native[uint32])]");
            
            // SpawnAgent
            et7.setFieldName(5, "SpawnAgent");
            et7.setFieldWAccess(5, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(5, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(5, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(5, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(5, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(5, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(5, (int)DesignedFieldType.RMI);
            // SpawnAgent mixes widths: playerID and skinID are uint64, while templateID and the
            // position are int32.
            et7.setFieldDataType(5,"playerID:native[uint64],templateID:native[int32],targetPositionX:native[int32],targetPositionY:native[int32],skinID:native[uint64]");
            
            // LeaveMission
            et7.setFieldName(6, "LeaveMission");
            // LeaveMission, SurrenderMission, SkipTutorialMission, PlayerTryingToReconnect and
            // PlayerReconnected each take one uint64 participantId and share identical rights.
            et7.setFieldWAccess(6, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(6, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(6, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(6, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(6, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(6, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(6, (int)DesignedFieldType.RMI);
            et7.setFieldDataType(6,"participantId:native[uint64]");
            
            // SurrenderMission
            et7.setFieldName(7, "SurrenderMission");
            et7.setFieldWAccess(7, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(7, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(7, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(7, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(7, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(7, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(7, (int)DesignedFieldType.RMI);
            et7.setFieldDataType(7,"participantId:native[uint64]");
            
            // SkipTutorialMission
            et7.setFieldName(8, "SkipTutorialMission");
            et7.setFieldWAccess(8, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(8, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(8, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(8, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(8, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(8, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(8, (int)DesignedFieldType.RMI);
            et7.setFieldDataType(8,"participantId:native[uint64]");
            
            // EndTurn
            et7.setFieldName(9, "EndTurn");
            et7.setFieldWAccess(9, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(9, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(9, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(9, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(9, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(9, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(9, (int)DesignedFieldType.RMI);
            // EndTurn takes a boolean and a uint64 playerId. The MissionCommandCommunicationObject
            // EndTurn takes a GameClientConnection and an int32 turnTimeUsed instead of the id.
            et7.setFieldDataType(9,"forcedByTurnTimer:native[boolean],playerId:native[uint64]");
            
            // PlayerTryingToReconnect
            et7.setFieldName(10, "PlayerTryingToReconnect");
            et7.setFieldWAccess(10, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(10, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(10, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(10, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(10, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(10, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(10, (int)DesignedFieldType.RMI);
            et7.setFieldDataType(10,"participantId:native[uint64]");
            
            // PlayerReconnected
            et7.setFieldName(11, "PlayerReconnected");
            et7.setFieldWAccess(11, 0, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(11, 0, (int)DesignedFieldRights.All);
            et7.setFieldRAccess(11, 0, (int)DesignedFieldRights.All);
            et7.setFieldWAccess(11, 1, (int)DesignedFieldRights.None);
            et7.setFieldLAccess(11, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(11, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(11, (int)DesignedFieldType.RMI);
            et7.setFieldDataType(11,"participantId:native[uint64]");
            
            // SendTurnTime
            et7.setFieldName(12, "SendTurnTime");
            // Unlike its neighbours, SendTurnTime sets only the second rights set (the 1 argument)
            // and leaves the first set unset.
            et7.setFieldWAccess(12, 1, (int)DesignedFieldRights.All);
            et7.setFieldLAccess(12, 1, (int)DesignedFieldRights.None);
            et7.setFieldRAccess(12, 1, (int)DesignedFieldRights.All);
            et7.setFieldType(12, (int)DesignedFieldType.RMI);
            // timeLeft is the only float32 argument in all the definitions.
            et7.setFieldDataType(12,"playerId:native[uint64],timeLeft:native[float32]");
            // Registered as id 9. That is the id the MissionInfo struct in
            // MetaGameplayCommunicationObject refers to by the name GameworldCommunicationObject.
            seDef_.addEntityType(9, et7);
            // MetaGameplayCommunicationObject has one state field, AccountHash, at index 5. Calls
            // 0 to 4 use the set-0 None, None, Server shape, calls 6 to 9 the opposite shape, and
            // call 10 only set 0 with All, Server, Server.
            DesignedEntityType et8 = new DesignedEntityType(APType.TCP, 12, "MetaGameplayCommunicationObject");
            
            // AccountHash
            et8.setFieldName(5, "AccountHash");
            // AccountHash is written first, but it sits at index 5 between the calls. Its rights
            // use the set-0 All, None, None and set-1 None, None, All shape.
            et8.setFieldWAccess(5, 0, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(5, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(5, 0, (int)DesignedFieldRights.None);
            et8.setFieldWAccess(5, 1, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(5, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(5, 1, (int)DesignedFieldRights.All);
            et8.setFieldState(5);
            et8.setFieldType(5, (int)DesignedFieldType.Native);
            
            // SendMessage
            et8.setFieldName(0, "SendMessage");
            et8.setFieldWAccess(0, 0, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(0, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(0, 0, (int)DesignedFieldRights.Server);
            et8.setFieldWAccess(0, 1, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(0, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(0, 1, (int)DesignedFieldRights.None);
            et8.setFieldType(0, (int)DesignedFieldType.RMI);
            // SendMessage and RespontToMessage at index 9 both end with a uint64 responseId.
            // RespontToMessage's first argument is a WString responseData.
            et8.setFieldDataType(0,"serializedMessage:native[WString],responseId:native[uint64]");
            
            // StartPvEMission
            et8.setFieldName(1, "StartPvEMission");
            et8.setFieldWAccess(1, 0, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(1, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(1, 0, (int)DesignedFieldRights.Server);
            et8.setFieldWAccess(1, 1, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(1, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(1, 1, (int)DesignedFieldRights.None);
            et8.setFieldType(1, (int)DesignedFieldType.RMI);
            // StartPvEMission names one opponent and StartPvPMission names two. Both end with map
            // and loadout WStrings.
            et8.setFieldDataType(1,"opponent1:native[WString],map:native[WString],loadout:native[WString]");
            
            // StartPvPMission
            et8.setFieldName(2, "StartPvPMission");
            et8.setFieldWAccess(2, 0, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(2, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(2, 0, (int)DesignedFieldRights.Server);
            et8.setFieldWAccess(2, 1, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(2, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(2, 1, (int)DesignedFieldRights.None);
            et8.setFieldType(2, (int)DesignedFieldType.RMI);
            et8.setFieldDataType(2,"opponent1:native[WString],opponent2:native[WString],map:native[WString],loadout:native[WString]");
            
            // PreparePvEMatch
            et8.setFieldName(3, "PreparePvEMatch");
            et8.setFieldWAccess(3, 0, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(3, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(3, 0, (int)DesignedFieldRights.Server);
            et8.setFieldWAccess(3, 1, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(3, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(3, 1, (int)DesignedFieldRights.None);
            et8.setFieldType(3, (int)DesignedFieldType.RMI);
            // PreparePvEMatch takes only a request WString. PreparePvPMatch adds two opponent
            // WStrings in front of it.
            et8.setFieldDataType(3,"request:native[WString]");
            
            // PreparePvPMatch
            et8.setFieldName(4, "PreparePvPMatch");
            et8.setFieldWAccess(4, 0, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(4, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(4, 0, (int)DesignedFieldRights.Server);
            et8.setFieldWAccess(4, 1, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(4, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(4, 1, (int)DesignedFieldRights.None);
            et8.setFieldType(4, (int)DesignedFieldType.RMI);
            et8.setFieldDataType(4,"opponent1:native[WString],opponent2:native[WString],request:native[WString]");
            
            // StartMissionAccepted
            et8.setFieldName(6, "StartMissionAccepted");
            et8.setFieldWAccess(6, 0, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(6, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(6, 0, (int)DesignedFieldRights.None);
            et8.setFieldWAccess(6, 1, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(6, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(6, 1, (int)DesignedFieldRights.All);
            // StartMissionAccepted uses the set-0 All, None, None shape, as do
            // StartMissionCancelled, MadeMatch and RespontToMessage after it.
            et8.setFieldType(6, (int)DesignedFieldType.RMI);
            // MissionInfo carries three channel references. They point at types 9, 12 and 13,
            // which must be registered under those names for the references to resolve.
            et8.setFieldDataType(6,"missionInfo:primitive[MissionInfo(MatchConfiguration:native[WString],GameworldChannel:object[GameworldCommunicationObject],MissionInstanceChannel:object[MissionInstanceCommunicationObject],MissionCommandChannel:object[MissionCommandCommunicationObject])]");
            
            // StartMissionCancelled
            et8.setFieldName(7, "StartMissionCancelled");
            et8.setFieldWAccess(7, 0, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(7, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(7, 0, (int)DesignedFieldRights.None);
            et8.setFieldWAccess(7, 1, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(7, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(7, 1, (int)DesignedFieldRights.All);
            et8.setFieldType(7, (int)DesignedFieldType.RMI);
            // StartMissionCancelled carries one WString, Reason. MadeMatch below carries one
            // WString, serializedMissionSpec.
            et8.setFieldDataType(7,"Reason:native[WString]");
            
            // MadeMatch
            et8.setFieldName(8, "MadeMatch");
            et8.setFieldWAccess(8, 0, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(8, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(8, 0, (int)DesignedFieldRights.None);
            et8.setFieldWAccess(8, 1, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(8, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(8, 1, (int)DesignedFieldRights.All);
            et8.setFieldType(8, (int)DesignedFieldType.RMI);
            et8.setFieldDataType(8,"serializedMissionSpec:native[WString]");
            
            // RespontToMessage
            et8.setFieldName(9, "RespontToMessage");
            et8.setFieldWAccess(9, 0, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(9, 0, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(9, 0, (int)DesignedFieldRights.None);
            et8.setFieldWAccess(9, 1, (int)DesignedFieldRights.None);
            et8.setFieldLAccess(9, 1, (int)DesignedFieldRights.None);
            et8.setFieldRAccess(9, 1, (int)DesignedFieldRights.All);
            et8.setFieldType(9, (int)DesignedFieldType.RMI);
            // RespontToMessage is used here exactly as spelled. It is a different field from
            // SendMessage at index 0.
            et8.setFieldDataType(9,"responseData:native[WString],responseId:native[uint64]");
            
            // SendServerMessage
            et8.setFieldName(10, "SendServerMessage");
            et8.setFieldWAccess(10, 0, (int)DesignedFieldRights.All);
            et8.setFieldLAccess(10, 0, (int)DesignedFieldRights.Server);
            et8.setFieldRAccess(10, 0, (int)DesignedFieldRights.Server);
            et8.setFieldType(10, (int)DesignedFieldType.RMI);
            // SendServerMessage is the only call on this type that sets rights set 0 alone, with
            // All, Server, Server. Its callback refers to SendServerMessageResponse, which is
            // registered next as id 11.
            et8.setFieldDataType(10,"serializedMessage:native[WString],callback:object[SendServerMessageResponse]");
            seDef_.addEntityType(10, et8);
            DesignedEntityType et9 = new DesignedEntityType(APType.TCP, 2, "SendServerMessageResponse");
            
            // Respond
            et9.setFieldName(0, "Respond");
            et9.setFieldWAccess(0, 0, (int)DesignedFieldRights.All);
            et9.setFieldLAccess(0, 0, (int)DesignedFieldRights.Server);
            et9.setFieldRAccess(0, 0, (int)DesignedFieldRights.Server);
            et9.setFieldType(0, (int)DesignedFieldType.RMI);
            // Respond here carries only a WString. Unlike the other response types, it has no
            // boolean success flag.
            et9.setFieldDataType(0,"responseData:native[WString]");
            seDef_.addEntityType(11, et9);
            // MissionInstanceCommunicationObject has a single call, StartMissionForClients. It has
            // no arguments and the set-0 All, None, None and set-1 None, None, All rights.
            DesignedEntityType et10 = new DesignedEntityType(APType.TCP, 2, "MissionInstanceCommunicationObject");
            
            // StartMissionForClients
            et10.setFieldName(0, "StartMissionForClients");
            et10.setFieldWAccess(0, 0, (int)DesignedFieldRights.All);
            et10.setFieldLAccess(0, 0, (int)DesignedFieldRights.None);
            et10.setFieldRAccess(0, 0, (int)DesignedFieldRights.None);
            et10.setFieldWAccess(0, 1, (int)DesignedFieldRights.None);
            et10.setFieldLAccess(0, 1, (int)DesignedFieldRights.None);
            et10.setFieldRAccess(0, 1, (int)DesignedFieldRights.All);
            et10.setFieldType(0, (int)DesignedFieldType.RMI);
            et10.setFieldDataType(0,"");
            seDef_.addEntityType(12, et10);
            // Every call on this type starts with a GameClientConnection, type 7, and shares set 0
            // None, None, Server and set 1 All, None, None. Calls 4 to 9 also carry an int32
            // turnTimeUsed.
            DesignedEntityType et11 = new DesignedEntityType(APType.TCP, 11, "MissionCommandCommunicationObject");
            
            // MissionReady
            et11.setFieldName(0, "MissionReady");
            et11.setFieldWAccess(0, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(0, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(0, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(0, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(0, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(0, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(0, (int)DesignedFieldType.RMI);
            // MissionReady, LeaveMission, SurrenderMission and SkipTutorialMission take only the
            // GameClientConnection. The Gameworld versions of the last three take a uint64
            // participantId instead.
            et11.setFieldDataType(0,"gameClient:object[GameClientConnection]");
            
            // LeaveMission
            et11.setFieldName(1, "LeaveMission");
            et11.setFieldWAccess(1, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(1, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(1, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(1, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(1, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(1, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(1, (int)DesignedFieldType.RMI);
            et11.setFieldDataType(1,"gameClient:object[GameClientConnection]");
            
            // SurrenderMission
            et11.setFieldName(2, "SurrenderMission");
            et11.setFieldWAccess(2, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(2, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(2, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(2, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(2, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(2, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(2, (int)DesignedFieldType.RMI);
            et11.setFieldDataType(2,"gameClient:object[GameClientConnection]");
            
            // SkipTutorialMission
            et11.setFieldName(3, "SkipTutorialMission");
            et11.setFieldWAccess(3, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(3, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(3, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(3, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(3, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(3, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(3, (int)DesignedFieldType.RMI);
            et11.setFieldDataType(3,"gameClient:object[GameClientConnection]");
            
            // FollowPath
            et11.setFieldName(4, "FollowPath");
            et11.setFieldWAccess(4, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(4, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(4, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(4, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(4, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(4, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(4, (int)DesignedFieldType.RMI);
            et11.setFieldDataType(4,"gameClient:object[GameClientConnection],agentId:native[int32],targetPositionX:native[int32],targetPositionY:native[int32],turnTimeUsed:native[int32]");
            
            // ActivateAgentTargetedActiveSkill
            et11.setFieldName(5, "ActivateAgentTargetedActiveSkill");
            et11.setFieldWAccess(5, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(5, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(5, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(5, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(5, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(5, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(5, (int)DesignedFieldType.RMI);
            // Unlike the Gameworld call of the same name, this one has no SeedPackage.
            // turnTimeUsed is its last argument.
            et11.setFieldDataType(5,"gameClient:object[GameClientConnection],skillId:native[int32],agentId:native[int32],targetAgentId:native[int32],turnTimeUsed:native[int32]");
            
            // ActivatePositionTargetedActiveSkill
            et11.setFieldName(6, "ActivatePositionTargetedActiveSkill");
            et11.setFieldWAccess(6, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(6, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(6, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(6, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(6, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(6, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(6, (int)DesignedFieldType.RMI);
            et11.setFieldDataType(6,"gameClient:object[GameClientConnection],skillId:native[int32],agentId:native[int32],targetPositionX:native[int32],targetPositionY:native[int32],turnTimeUsed:native[int32]");
            
            // ActivateAreaActiveSkill
            et11.setFieldName(7, "ActivateAreaActiveSkill");
            et11.setFieldWAccess(7, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(7, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(7, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(7, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(7, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(7, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(7, (int)DesignedFieldType.RMI);
            et11.setFieldDataType(7,"gameClient:object[GameClientConnection],skillId:native[int32],agentId:native[int32],targetPositionX:native[int32],targetPositionY:native[int32],turnTimeUsed:native[int32]");
            
            // SpawnAgent
            et11.setFieldName(8, "SpawnAgent");
            et11.setFieldWAccess(8, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(8, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(8, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(8, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(8, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(8, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(8, (int)DesignedFieldType.RMI);
            // SpawnAgent here has no playerID. turnTimeUsed comes before skinID, so it is the
            // second-last argument rather than the last.
            et11.setFieldDataType(8,"gameClient:object[GameClientConnection],templateID:native[int32],targetPositionX:native[int32],targetPositionY:native[int32],turnTimeUsed:native[int32],skinID:native[uint64]");
            
            // EndTurn
            et11.setFieldName(9, "EndTurn");
            et11.setFieldWAccess(9, 0, (int)DesignedFieldRights.None);
            et11.setFieldLAccess(9, 0, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(9, 0, (int)DesignedFieldRights.Server);
            et11.setFieldWAccess(9, 1, (int)DesignedFieldRights.All);
            et11.setFieldLAccess(9, 1, (int)DesignedFieldRights.None);
            et11.setFieldRAccess(9, 1, (int)DesignedFieldRights.None);
            et11.setFieldType(9, (int)DesignedFieldType.RMI);
            et11.setFieldDataType(9,"gameClient:object[GameClientConnection],forcedByTurnTimer:native[boolean],turnTimeUsed:native[int32]");
            // Id 13 is the last registration, and the constructor returns after it.
            // onIntroduceSharedEntity has no case above 13.
            seDef_.addEntityType(13, et11);
        }
    
    
    
    
    
    
    
    
    
        /// <summary>
        /// Returns the library's version from APVersion. The result does not depend on this
        /// instance, its connection state or the protocol hash set in the constructor.
        /// </summary>
        public string GetVersionString()
        {
            return JalroRix.APVersion.getVersion();
        }
        /// <summary>
        /// This object is passed as the event handler, so the connection callbacks below arrive
        /// here.
        /// </summary>
        public void Start(string address)
        {
            // Nothing here checks for a connection already running. Calling Start again hands the
            // same object to client.Start again.
            client.Start(address, this);
            
        }
        /// <summary>
        /// Same as Start, but goes through StartBalanced. This object is still the event handler.
        /// </summary>
        public void StartBalanced(string address)
        {
            // Differs from Start only in the APClient method it calls. The address string is
            // passed on unchanged.
            client.StartBalanced(address, this);
        }
        
        /// <summary>
        /// StopAndSwitch runs before Start so the old connection is closed before the new address
        /// is used.
        /// </summary>
        public void SwitchCloud(string address)
        {
            client.StopAndSwitch();
            // This is the class's own Start, so after a switch this object is again the event
            // handler.
            Start(address);
        }
        
        /// <summary>
        /// Passes straight to client.Reconnect, with no address and no handler argument, unlike
        /// Start and StartBalanced.
        /// </summary>
        public void Reconnect()
        {
            client.Reconnect();
        }
        
        /// <summary>
        /// The balanced counterpart of SwitchCloud, with the same order: stop and switch first,
        /// then start.
        /// </summary>
        public void SwitchBalancedCloud(string address)
        {
            client.StopAndSwitch();
            StartBalanced(address);
        }
        
        /// <summary>
        /// Overrides the queueing chosen in the constructor. This can also turn queueing on when
        /// networking is disabled.
        /// </summary>
        public void EnableEventQueue(bool enable)
        {
            // The flag goes directly to client.SetQueued, with no check of NetworkingEnabled.
            client.SetQueued(enable);
        }
        
        /// <summary>
        /// Only client.Stop is called. handler_ and the static instance are left as they are, so
        /// __getInstance still returns this object afterwards.
        /// </summary>
        public void Stop()
        {
            client.Stop();
        }

        /// <summary>
        /// Returns parseEvent's result. Callers can loop on it to drain queued events.
        /// </summary>
        public bool FireEvent()
        {
            // Adds no logging or handler check around parseEvent, so the boolean is exactly what
            // parseEvent returns.
            return client.parseEvent();
        }
        
        /// <summary>
        /// With networking disabled this returns default(DateTime), midnight on 1 January 0001.
        /// Callers should treat that value as "no synced time" rather than as a real server time.
        /// </summary>
        public System.DateTime GetSyncedTime()
        {
            // NetworkingEnabled is read on each call rather than stored, so the branch follows the
            // flag's value at the moment of the call.
            if(JalroRix.APClient.NetworkingEnabled)
                return client.getSyncedTime();
            else
                return new System.DateTime();
        }
    
        /// <summary>
        /// The logger is set on the shared static Logger, so it affects every user of Logger, not
        /// just this client.
        /// </summary>
        public void SetExternLogger(TormeTo.Logging.IExternLogger logger)
        {
            // The logger goes to the static Logger, not to this client's fields, so no
            // DesignedClient instance keeps a reference to it.
            Logger.SetExternLogger(logger);
        }
    
        // IDesignedClientImpl
        
        
        
        
        public static DesignedClient __getInstance()
        {
            // Returns the static field as is: null before any construction, otherwise the last
            // DesignedClient constructed, even if it was stopped.
            return instance;
        }
        
        
        // IAPClientEventHandler
        public virtual void onConnect(UInt64 myId)
        {
            // Logged at level 2 before the handler check, so the entry appears whether or not a
            // handler is set.
            Logger.LogDesigned(2, "onConnect", "Client.Designed");
            // If GetByClientId returns null, the handler is still called, with a null argument.
            // Handlers must accept null here and in onConnectAfterSwitch.
            __GameClientConnection con = __GameClientConnection.GetByClientId(myId);
            // Without a handler the event is dropped. It is only logged when DebugMessagesEnabled
            // is on.
            if(handler_ != null)
                handler_.onInternConnect(con == null ? null : con.__GetExternGameClientConnection());
            else if(APClient.DebugMessagesEnabled)
                Logger.LogDesigned(2, "Handler not set APClient.onInternConnect", "Client.Designed");
        }
        
        /// <summary>
        /// Called instead of onConnect after a cloud switch. The lookup and the null rules are the
        /// same as in onConnect.
        /// </summary>
        public virtual void onConnectAfterSwitch(UInt64 myId)
        {
            // Logged with the same level and source as onConnect, so only the message text tells
            // the two apart.
            Logger.LogDesigned(2, "onConnectAfterSwitch", "Client.Designed");
            __GameClientConnection con = __GameClientConnection.GetByClientId(myId);
            if(handler_ != null)
                 handler_.onInternConnectionSwitch(con == null ? null : con.__GetExternGameClientConnection());
             else if(APClient.DebugMessagesEnabled)
                Logger.LogDesigned(2, "Handler not set APClient.onInternConnectionSwitch", "Client.Designed");
        }
        /// <summary>
        /// Reconnect carries no connection object. The handler only learns that the link came back.
        /// </summary>
        public virtual void onReconnect()
        {
            // Logs and forwards in the same order as the other events, with an empty call because
            // there is nothing to pass.
            Logger.LogDesigned(2, "onReconnect", "Client.Designed");
            if(handler_ != null)
                 handler_.onInternReconnect();
             else if(APClient.DebugMessagesEnabled)
                Logger.LogDesigned(2, "Handler not set APClient.onInternReconnect", "Client.Designed");
        }
        
        /// <summary>
        /// A failed connection attempt is forwarded as onInternConnectionFailed, with no reason.
        /// </summary>
        public void onConnectError()
        {
            // Logged at level 2, like every connection event in this class.
            Logger.LogDesigned(2, "onConnectError", "Client.Designed");
            if(handler_ != null)
                 handler_.onInternConnectionFailed();
             else if(APClient.DebugMessagesEnabled)
                Logger.LogDesigned(2, "Handler not set APClient.onInternConnectionFailed", "Client.Designed");
        }
        
        /// <summary>
        /// The reason string is passed to the handler exactly as received.
        /// </summary>
        public void onConnectionRejected(string reason)
        {
            // The reason is appended with no separator, so a reason of full logs as
            // onConnectionRejectedfull. A null reason is appended as nothing.
            Logger.LogDesigned(2, "onConnectionRejected" + reason, "Client.Designed");
            if(handler_ != null)
                 handler_.onInternConnectionRejected(reason);
             else if(APClient.DebugMessagesEnabled)
                Logger.LogDesigned(2, "Handler not set APClient.onInternConnectionRejected", "Client.Designed");
        }
        
        /// <summary>
        /// Without a handler, a disconnect is silent unless DebugMessagesEnabled is on.
        /// </summary>
        public void onDisconnect()
        {
            // Same order as the other events: log first, then call the handler or the debug
            // fallback.
            Logger.LogDesigned(2, "onDisconnect", "Client.Designed");
            if(handler_ != null)
                 handler_.onInternDisconnect();
             else if(APClient.DebugMessagesEnabled)
                Logger.LogDesigned(2, "Handler not set APClient.onInternDisconnect", "Client.Designed");
        }
    
        /// <summary>
        /// Simple entities are accepted and their data is not read.
        /// </summary>
        public void onIntroduceSimpleEntity(UInt64 id, UInt16 type, MessageReader reader)
        {
        }
    
        /// <summary>
        /// Shared sub-entities are accepted and their data is not read.
        /// </summary>
        public void onIntroduceSharedSubEntity(UInt64 id, int subId, UInt16 type, MessageReader reader)
        {
        }
    
        /// <summary>
        /// Decodes an introduced shared object by its registered type id. Each readFromStream call
        /// consumes the reader for that type. Logging here is at level 1, while connection events
        /// log at level 2.
        /// </summary>
        public void onIntroduceSharedEntity(UInt64 id, UInt16 type, MessageReader reader)
        {
    
            // The id is appended with no separator, so id 42 logs as onIntroduceSharedEntity42.
            // The type number itself is not logged here.
            Logger.LogDesigned(1, "onIntroduceSharedEntity" + id.ToString(), "Client.Designed");
            switch (type) { 
                // Type ids match the addEntityType calls in the constructor: 2 is
                // AccountCommunicationObject, and each later id continues in registration order.
                case 2:
                {
                    Logger.LogDesigned(1, "Ob AccountCommunicationObject Introduced " + id.ToString(), "Client.Designed");
                    // Each case logs before decoding, so the log line is written even if
                    // readFromStream throws on a malformed stream.
                    __AccountCommunicationObject knownOb = __AccountCommunicationObject.readFromStream(id, reader);
                    break;
                }
                
                case 3:
                {
                    Logger.LogDesigned(1, "Ob ActionResponse Introduced " + id.ToString(), "Client.Designed");
                    __ActionResponse knownOb = __ActionResponse.readFromStream(id, reader);
                    break;
                }
                
                case 4:
                {
                    Logger.LogDesigned(1, "Ob LoadoutResponseForServer Introduced " + id.ToString(), "Client.Designed");
                    __LoadoutResponseForServer knownOb = __LoadoutResponseForServer.readFromStream(id, reader);
                    break;
                }
                
                case 5:
                {
                    Logger.LogDesigned(1, "Ob InventoryResponseForServer Introduced " + id.ToString(), "Client.Designed");
                    __InventoryResponseForServer knownOb = __InventoryResponseForServer.readFromStream(id, reader);
                    break;
                }
                
                case 6:
                {
                    Logger.LogDesigned(1, "Ob AnClientConnection Introduced " + id.ToString(), "Client.Designed");
                    // Type 6 is registered as the base of type 7, but each case has its own
                    // reader. An object sent as type 7 goes through __GameClientConnection, not
                    // __AnClientConnection.
                    __AnClientConnection knownOb = __AnClientConnection.readFromStream(id, reader);
                    break;
                }
                
                // Type 7 must be decoded here before onConnect can find the connection through
                // GetByClientId. If it is not, onConnect passes null to the handler.
                case 7:
                {
                    Logger.LogDesigned(1, "Ob GameClientConnection Introduced " + id.ToString(), "Client.Designed");
                    __GameClientConnection knownOb = __GameClientConnection.readFromStream(id, reader);
                    break;
                }
                
                case 8:
                {
                    Logger.LogDesigned(1, "Ob ServerCommunicationObject Introduced " + id.ToString(), "Client.Designed");
                    __ServerCommunicationObject knownOb = __ServerCommunicationObject.readFromStream(id, reader);
                    break;
                }
                
                case 9:
                {
                    Logger.LogDesigned(1, "Ob GameworldCommunicationObject Introduced " + id.ToString(), "Client.Designed");
                    // Type 9 objects also reach the client as the GameworldChannel member of
                    // MissionInfo in StartMissionAccepted. This case handles only their
                    // introduction by type id.
                    __GameworldCommunicationObject knownOb = __GameworldCommunicationObject.readFromStream(id, reader);
                    break;
                }
                
                case 10:
                {
                    Logger.LogDesigned(1, "Ob MetaGameplayCommunicationObject Introduced " + id.ToString(), "Client.Designed");
                    // Type 10 is also named by Welcome's second argument. Here it is decoded only
                    // when introduced by id.
                    __MetaGameplayCommunicationObject knownOb = __MetaGameplayCommunicationObject.readFromStream(id, reader);
                    break;
                }
                
                case 11:
                {
                    Logger.LogDesigned(1, "Ob SendServerMessageResponse Introduced " + id.ToString(), "Client.Designed");
                    __SendServerMessageResponse knownOb = __SendServerMessageResponse.readFromStream(id, reader);
                    break;
                }
                
                case 12:
                {
                    Logger.LogDesigned(1, "Ob MissionInstanceCommunicationObject Introduced " + id.ToString(), "Client.Designed");
                    // Types 12 and 13 are the other two channel types named in MissionInfo. Each
                    // has its own case and reader class.
                    __MissionInstanceCommunicationObject knownOb = __MissionInstanceCommunicationObject.readFromStream(id, reader);
                    break;
                }
                
                case 13:
                {
                    Logger.LogDesigned(1, "Ob MissionCommandCommunicationObject Introduced " + id.ToString(), "Client.Designed");
                    __MissionCommandCommunicationObject knownOb = __MissionCommandCommunicationObject.readFromStream(id, reader);
                    break;
                }
                // An unknown type id is ignored without logging, and the reader is left unread.
                default:
                {
                    break;
                }
            }
    
        }
    }
}
