/*
 * Event argument types for the client's connection and session flow, from welcome, connect and
 * rejection through a received mission instance to initialized metagameplay data. Each only stores
 * what its constructor receives, with no checks; all but WelcomeEventArgs expose read-only
 * properties.
 */
using System;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.Events {
  public class WelcomeEventArgs : EventArgs {
    public WelcomeEventArgs(IAccountCommunicationAdapter accountCommunicationObject) {
      AccountCommunicationObject = accountCommunicationObject;
    }

    /// <summary>
    /// Unlike the other types here, this setter is public, so the adapter can be replaced after
    /// construction.
    /// </summary>
    public IAccountCommunicationAdapter AccountCommunicationObject { get; set; }
  }

  public class ConnectEventArgs : EventArgs {
    public ConnectEventArgs(IContainedGameClientConnection connection) {
      GameClientConnection = connection;
    }

    public IContainedGameClientConnection GameClientConnection { get; private set; }
  }

  public class ConnectionRejectedEventArgs : EventArgs {
    /// <summary>
    /// The reason text is stored as given, null included.
    /// </summary>
    public ConnectionRejectedEventArgs(string reason) {
      Reason = reason;
    }

    public string Reason { get; private set; }
  }
  

  /// <summary>
  /// MissionInstanceData.CreateFromMissionInstanceReceivedEventArgs copies everything here except
  /// ScriptedMissionId, turning MapName into the level name.
  /// </summary>
  public class MissionInstanceReceivedEventArgs : System.EventArgs {
    public MissionInstanceReceivedEventArgs(string mapName, IMissionCommunicationAdapter missionCommunicationAdapter, IClientPlayerInfoCollection playerInfos, int scriptedMissionId, IMatchSpecificData matchSpecificData) {
      MatchSpecificData = matchSpecificData;
      ScriptedMissionId = scriptedMissionId;
      MapName = mapName;
      MissionCommunicationAdapter = missionCommunicationAdapter;
      PlayerInfos = playerInfos;
    }

    public int ScriptedMissionId { get; private set; }
    public string MapName { get; private set; }
    public IMissionCommunicationAdapter MissionCommunicationAdapter { get; private set; }
    public IClientPlayerInfoCollection PlayerInfos { get; private set; }
    public IMatchSpecificData MatchSpecificData { get; private set; }
  }

  public class MetaGameplayInitializedEventArgs : System.EventArgs {
    public MetaGameplayInitializedEventArgs(MetaGameplayData metaGameplayData, IUserCredentials userCredentials) {
      MetaGameplayData = metaGameplayData;
      UserCredentials = userCredentials;
    }

    public MetaGameplayData MetaGameplayData { get; private set; }
    public IUserCredentials UserCredentials { get; private set; }
  }


}
