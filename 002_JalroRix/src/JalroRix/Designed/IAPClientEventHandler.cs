/*
 * Declares callbacks for connection changes, where both connect variants receive a ulong entity
 * id, and for introducing entities of three kinds, each given an id, a ushort type and a
 * MessageReader.
 */
using System;
using TormeTo.Protocol;

namespace JalroRix.Designed {
    public interface IAPClientEventHandler
    {
        void onConnect(ulong entityId);
        void onConnectAfterSwitch(ulong entityId);
        void onConnectError();
        void onConnectionRejected(string Reason__);
        void onDisconnect();
        /// <summary>
        /// The sub-entity variant alone adds an Int32 subId beside the entity id.
        /// </summary>
        void onIntroduceSharedSubEntity(ulong Entity__, Int32 subId, ushort Type__, MessageReader reader);
        void onIntroduceSharedEntity(ulong Entity__, ushort Type__, MessageReader reader);
        void onIntroduceSimpleEntity(ulong Entity__, ushort Type__, MessageReader reader);
        void onReconnect();
    }
}
