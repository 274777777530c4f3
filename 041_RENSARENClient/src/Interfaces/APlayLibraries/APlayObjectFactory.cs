/*
 * A set of static creators, one for each communication object or response type. Each method calls
 * the matching class's parameterless constructor and returns the result typed as its
 * implementation interface, so callers depend only on that interface and never name the concrete
 * class. The class has no fields, so the methods share no state and can be called in any order and
 * any number of times.
 */
using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries {
    /// <summary>
    /// Creates the generated implementation object behind each skeleton, for a skeleton made while
    /// no APlay initializer is pending. Each call returns a new, unshared object.
    /// </summary>
    public static class APlayObjectFactory {
        public static __IAccountCommunicationObjectAPImpl CreateAccountCommunicationObjectImpl() {
            return new __AccountCommunicationObject();
        }
        /// <summary>
        /// The response creators follow the same pattern as the communication objects: they take no
        /// arguments and return through the interface type.
        /// </summary>
        public static __IActionResponseAPImpl CreateActionResponseImpl() {
            return new __ActionResponse();
        }
        public static __ILoadoutResponseForServerAPImpl CreateLoadoutResponseForServerImpl() {
            return new __LoadoutResponseForServer();
        }
        public static __IInventoryResponseForServerAPImpl CreateInventoryResponseForServerImpl() {
            return new __InventoryResponseForServer();
        }
        public static __IAnClientConnectionAPImpl CreateAnClientConnectionImpl() {
            return new __AnClientConnection();
        }
        /// <summary>
        /// The game connection is also an AnClientConnection, so its skeleton base stores it as one.
        /// </summary>
        public static __IGameClientConnectionAPImpl CreateGameClientConnectionImpl() {
            return new __GameClientConnection();
        }
        /// <summary>
        /// Each remaining communication object has an interface of its own, so the compiler checks
        /// that a caller receives the implementation it asked for.
        /// </summary>
        public static __IServerCommunicationObjectAPImpl CreateServerCommunicationObjectImpl() {
            return new __ServerCommunicationObject();
        }
        public static __IGameworldCommunicationObjectAPImpl CreateGameworldCommunicationObjectImpl() {
            return new __GameworldCommunicationObject();
        }
        public static __IMetaGameplayCommunicationObjectAPImpl CreateMetaGameplayCommunicationObjectImpl() {
            return new __MetaGameplayCommunicationObject();
        }
        public static __ISendServerMessageResponseAPImpl CreateSendServerMessageResponseImpl() {
            return new __SendServerMessageResponse();
        }
        public static __IMissionInstanceCommunicationObjectAPImpl CreateMissionInstanceCommunicationObjectImpl() {
            return new __MissionInstanceCommunicationObject();
        }
        public static __IMissionCommandCommunicationObjectAPImpl CreateMissionCommandCommunicationObjectImpl() {
            return new __MissionCommandCommunicationObject();
        }
    }
}
