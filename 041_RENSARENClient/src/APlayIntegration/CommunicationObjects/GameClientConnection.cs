/*
 * Handles the server's connection callbacks for login, heartbeat and time sync. A welcome ends the
 * login timing scope, deserializes the JSON metagameplay data and logs an account summary. It then
 * hands both communication objects and the data to the containment, resets the global clock to
 * server time and installs a statistics logger bound to the account. A rejection is logged and
 * forwarded to the containment. Heartbeats go out through SendHeartBeat and come back through
 * onSendHeartBeatToClient, which fires the OnReceivedHeartBeat subscribers.
 */
namespace RENSAREN.Client.APlayIntegration.CommunicationObjects {
  using System;

  using Dalvevio.Core.Compatibility.Serialization;

  using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
  using RENSAREN.Client.Interfaces.APlayLibraries;
  using RENSAREN.Client.Interfaces.Instrumentations;
  using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
  using RENSAREN.Core.Compability.Interfaces.Communication;
  using RENSAREN.Core.Compability.Interfaces.Logging;
  using RENSAREN.Core.Compability.Logging;
  using RENSAREN.Core.Compability.Time;

  using PrilaVik.Generated.Intern.Client;
  using RENSAREN.Client.Sound.Statistics;
  using RENSAREN.Core.Compability.Statistics;

  public class GameClientConnection : GameClientConnectionSkeleton, IGameClientConnection, IHeartBeatCommunicator
  {
    private readonly IAPlayContainment mAPlayContainment;
    private readonly IInstrumentation mInstrumentation;
    private Action mOnReceivedHeartBeatDelegate;

    public GameClientConnection(IAPlayContainment aPlayContainment, IInstrumentation instrumentation)
    {
      mAPlayContainment = aPlayContainment;
      mInstrumentation = instrumentation;
    }

    public override void onWelcome(IAccountCommunicationObject accountCommunicationObject, IMetaGameplayCommunicationObject metaGameplayCommunicationObject, string gameplayMetaData, DateTime serverTime)
    {
      mInstrumentation.StopTimeScope("GameServer.Login");
      Logger.Info(new LogMessage(null, "GameClientConnection: Login accepted."));

      var jsonFxSerializer = new JsonFxSerializer(true);
      var metaData = jsonFxSerializer.Deserialize<MetaGameplayData>(gameplayMetaData);
      var accountMetagameplayData = metaData.AccountMetaGameplay;
      var seasonAccountData = accountMetagameplayData.SeasonAccountData;
      Logger.Info(
        "GameClientConnection: Logged in Account data:\t" +
        "\nIdentityHash: {0}\n" +
        "AccountName: {1}, \n" +
        "Elo: {2}, \n" +
        "AiElo: {3}, \n" +
        "Experience: {4}, \n" +
        "Level: {5}" + 
        "\nLeaguePoints: {6}, \n" +
        "Ranked wins: {7}" + 
        "\nSavePoint: {8}",

       metaGameplayCommunicationObject.AccountHash,
        accountMetagameplayData.AccountName,
        accountMetagameplayData.EloScore,
        accountMetagameplayData.AiEloScore,
        accountMetagameplayData.Experience,
        accountMetagameplayData.Level,
        seasonAccountData.LeaguePoints,
        seasonAccountData.Wins,
        accountMetagameplayData.LastTutorialSavePoint
        );

      // Metagameplay starts only after the data is parsed, and the time sync and statistics logger
      // come after it, so code run during InitializeMetaGameplay still sees the previous time
      // provider and statistics logger.
      mAPlayContainment.InitializeMetaGameplay(accountCommunicationObject, metaGameplayCommunicationObject, metaData);
      SyncWithServerTime(serverTime);
      StatisticsEventLogger.SetInstance(new ClientAplayStatisticsLogger(accountCommunicationObject));
    }

    public override void onRejectLogin()
    {
      Logger.Error(new LogMessage(null, "GameClientConnection: Login rejected!"));
      mAPlayContainment.RejectLogin();
    }

    public override void onSendHeartBeatToClient()
    {
      // When there are no subscribers the delegate is null, and a heartbeat from the server is
      // ignored.
      if (mOnReceivedHeartBeatDelegate != null)
        mOnReceivedHeartBeatDelegate();
    }

    public override void onResyncTime(DateTime serverTime)
    {
      SyncWithServerTime(serverTime);
    }

    private static void SyncWithServerTime(DateTime serverTime)
    {
      // Replaces the process-wide time provider; the welcome and each resync both build a fresh
      // provider from the latest server time rather than adjusting the old one.
      ATimeProvider.Current = ServerTimeProvider.Create(serverTime);
    }

    public void SendHeartBeat()
    {
      this.SendHeartBeatToServer();
    }

    /// <summary>
    /// The custom accessors store subscribers in the private delegate that onSendHeartBeatToClient
    /// invokes.
    /// </summary>
    public event Action OnReceivedHeartBeat
    {
      add { mOnReceivedHeartBeatDelegate += value; }
      remove { mOnReceivedHeartBeatDelegate -= value; }
    }
  }
}
