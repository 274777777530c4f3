namespace RENSAREN.Client.APlayIntegration.Adapter.DefaultCommunicationObjects
{
    using System;

    using RENSAREN.Client.Interfaces.APlayLibraries;
    using RENSAREN.Core.Compability.Logging;

    /// <summary>
    /// Held by the GameClientCommunicationAdapter until APlayGameClient.onConnect hands over the
    /// server's connection object. The server does not know this object, so none of its events
    /// reach it; a heartbeat asked for before the connection exists is not sent, only logged.
    /// </summary>
    public class DefaultGameClientConnection : GameClientConnectionSkeleton, IGameClientConnection
    {
        private Action mOnReceivedHeartBeatDelegate;

        public override void onWelcome(IAccountCommunicationObject accountCommunicationObject, IMetaGameplayCommunicationObject metaGameplayCommunicationObject, string gameplayMetaData, DateTime serverTime)
        {
            Logger.Warning("DefaultGameClientConnection.onWelcome(): login answer received before the game client connected, ignored");
        }

        public override void onRejectLogin()
        {
            Logger.Warning("DefaultGameClientConnection.onRejectLogin(): login answer received before the game client connected, ignored");
        }

        public override void onSendHeartBeatToClient()
        {
            if (mOnReceivedHeartBeatDelegate != null)
                mOnReceivedHeartBeatDelegate();
        }

        public override void onResyncTime(DateTime serverTime)
        {
            Logger.Warning("DefaultGameClientConnection.onResyncTime(): server time received before the game client connected, ignored");
        }

        public void SendHeartBeat()
        {
            Logger.Warning("DefaultGameClientConnection.SendHeartBeat(): not connected to the game server yet, no heartbeat sent");
        }

        public event Action OnReceivedHeartBeat
        {
            add { mOnReceivedHeartBeatDelegate += value; }
            remove { mOnReceivedHeartBeatDelegate -= value; }
        }
    }
}
