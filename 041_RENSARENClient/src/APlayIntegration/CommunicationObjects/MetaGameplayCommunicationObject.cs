/*
 * Receives the server's metagameplay callbacks through the overridden skeleton methods and raises
 * each one again as a .NET event of IMetaGameplayCommunicationObject. An accepted mission takes
 * the longest path. Its JSON match configuration is deserialized, and every team's player becomes
 * a client player info that carries the local player's ID. Those infos then feed both the match
 * data and the event arguments, together with a mission adapter from the containment. A made match
 * only deserializes the configuration, while a cancellation or a message response passes its
 * strings and ID on unchanged.
 */
namespace RENSAREN.Client.APlayIntegration.CommunicationObjects {
  using System;
  using System.Linq;

  using Dalvevio.Core.Compatibility.Serialization;

  using RENSAREN.Client.Interfaces.APlayLibraries;
  using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
  using RENSAREN.Client.Interfaces.Events;
  using RENSAREN.Client.Interfaces.Mission.Player;
  using RENSAREN.Client.Mission.Player;
  using RENSAREN.ServerClientCommons.Gameworld;
  using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
  using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
  using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

  /// <summary>
  /// Turns the server's metagameplay callbacks into the events the MetaGameplayCommunicationAdapter
  /// listens to. Match configurations arrive as JSON and are parsed here, so listeners get the
  /// players of a mission and its communication adapter ready to use.
  /// </summary>
  public class MetaGameplayCommunicationObject : MetaGameplayCommunicationObjectSkeleton, IMetaGameplayCommunicationObject
  {
    private readonly IAPlayContainment mAPlayContainment;
    private readonly IStaticData mStaticData;
    /// <summary>
    /// One serializer serves every callback of this object; onStartMissionAccepted and onMadeMatch
    /// both read MatchConfiguration JSON with it.
    /// </summary>
    private readonly JsonFxSerializer mSerializer = new JsonFxSerializer(false);

    /// <summary>
    /// Backing fields of the events with explicit add and remove accessors below; each stays null
    /// until a handler subscribes, which is why every callback tests it before raising.
    /// </summary>
    private EventHandler<MissionInstanceReceivedEventArgs> mOnStartMissionAcceptedDelegate;
    private EventHandler<ResponseEventArgs> mOnStartMissionCancelledDelegate;
    private EventHandler<MadeMatchEventArgs> mOnMadeMatchDelegate;
    private EventHandler<MessageResponseEventArgs> mOnRespondToMessageDelegate;

    /// <summary>
    /// Both dependencies are only stored; the containment is used when an accepted mission needs
    /// its communication adapter, the static data when its match-specific data is built.
    /// </summary>
    public MetaGameplayCommunicationObject(IAPlayContainment aPlayContainment, IStaticData staticData)
    {
      mAPlayContainment = aPlayContainment;
      mStaticData = staticData;
    }

    /// <summary>
    /// The local player is the human player whose account hash is this object's; every other
    /// player of the match counts as an opponent.
    /// </summary>
    public override void onStartMissionAccepted(MissionInfo missionInfo)
    {
      // Deserializing comes first, so malformed JSON fails here before any player info is built or
      // any listener is called.
      var configuration = mSerializer.Deserialize<MatchConfiguration>(missionInfo.MatchConfiguration);
      var playerInfos = new ClientPlayerInfos();
      // Only human players are compared, so a bot never becomes the local player; if no human's
      // AccountHash matches, ownPlayer stays null.
      var ownPlayer = configuration.Teams.Select(team => team.Player).OfType<HumanPlayer>()
        .FirstOrDefault(player => player.AccountHash == AccountHash);
      // Zero stands for no local player. Example: a bot with ID 3 and a matching human with ID 7
      // give ownPlayerId 7, which every player info of the match then receives.
      ulong ownPlayerId = ownPlayer != null ? ownPlayer.ID : 0;
      foreach (Team team in configuration.Teams)
      {
        // One info per team, in the configuration's team order, each built from that team's single
        // Player.
        playerInfos.Add(CreatePlayerInfo(team, ownPlayerId));
      }

      // The match data gets the same player infos in their gamelogic form, so both views of the
      // players come from one collection.
      var matchSpecificData = new MatchSpecificData(configuration, mStaticData, playerInfos.AsGamelogicCollection());
      var eventArgs = new MissionInstanceReceivedEventArgs(configuration.Mapname, mAPlayContainment.CreateMissionCommunicationAdapter(missionInfo),
        playerInfos, configuration.ScriptedMissionId, matchSpecificData);
      // The event arguments, mission adapter included, are built before this check, so they exist
      // even when no handler listens.
      if (mOnStartMissionAcceptedDelegate != null) mOnStartMissionAcceptedDelegate(this, eventArgs);
    }

    /// <summary>
    /// Flattens one team's player into an IClientPlayerInfo; ownPlayerId is passed on unchanged.
    /// </summary>
    private static IClientPlayerInfo CreatePlayerInfo(Team team, ulong ownPlayerId)
    {
      IPlayer player = team.Player;
      var humanPlayer = player as HumanPlayer;
      var loadout = player.MissionLoadout;
      var coreSpawnInfo = player.CoreSpawnInfo;
      // A spawn is known only when the player has spawn info and a loadout with a core; missing
      // any one of them gives a null spawnInfo rather than an exception.
      SpawnInfo spawnInfo = coreSpawnInfo == null || loadout == null || loadout.Core == null
        ? null
        : new SpawnInfo((int)loadout.Core.TemplateId, coreSpawnInfo.SpawnPoint, coreSpawnInfo.ViewDirection, loadout.Core.SkinId);

      // Bots and humans without an account hash get Guid.Empty, while a given hash is parsed by
      // the Guid constructor. Without a loadout the character and aether shell lists are empty;
      // otherwise they are copied into lists at once, with template IDs and shell IDs narrowed to
      // int. League points are 0 for every player that is not a HumanPlayer.
      return new ClientPlayerInfo(
        humanPlayer != null && !string.IsNullOrEmpty(humanPlayer.AccountHash) ? new Guid(humanPlayer.AccountHash) : Guid.Empty,
        player.ID, player.Name, team.ID, ownPlayerId, spawnInfo,
        loadout == null ? Enumerable.Empty<ICharacterInfo>() : loadout.Characters.Select(c => (ICharacterInfo)new CharacterInfo((int)c.TemplateId, c.SkinId)).ToList(),
        loadout == null ? Enumerable.Empty<int>() : loadout.AetherShellIds.Select(id => (int)id).ToList(),
        humanPlayer != null, humanPlayer != null ? humanPlayer.LeaguePoints : 0,
        player.MatchType, player.AccountMetagameplayData, player.AvatarIcon);
    }

    public override void onStartMissionCancelled(string reason)
    {
      if (mOnStartMissionCancelledDelegate != null) mOnStartMissionCancelledDelegate(this, new ResponseEventArgs(reason));
    }

    public override void onMadeMatch(string serializedMissionSpec)
    {
      // Unlike an accepted mission, the configuration is handed on as parsed: no player infos,
      // match data or adapter are built.
      var configuration = mSerializer.Deserialize<MatchConfiguration>(serializedMissionSpec);
      if (mOnMadeMatchDelegate != null) mOnMadeMatchDelegate(this, new MadeMatchEventArgs(configuration));
    }

    public override void onRespontToMessage(string responseData, ulong responseId)
    {
      // The response data stays serialized; the listener receives it together with its ID.
      if (mOnRespondToMessageDelegate != null)
        mOnRespondToMessageDelegate(this, new MessageResponseEventArgs { SerializedData = responseData, Id = responseId });
    }

    /// <summary>
    /// Subscriptions are combined into the backing delegate fields; removing a handler that was
    /// never added leaves the field unchanged.
    /// </summary>
    public event EventHandler<MissionInstanceReceivedEventArgs> OnStartMissionAccepted { add { mOnStartMissionAcceptedDelegate += value; } remove { mOnStartMissionAcceptedDelegate -= value; } }
    public event EventHandler<ResponseEventArgs> OnStartMissionCancelled { add { mOnStartMissionCancelledDelegate += value; } remove { mOnStartMissionCancelledDelegate -= value; } }
    public event EventHandler<MadeMatchEventArgs> OnMadeMatch { add { mOnMadeMatchDelegate += value; } remove { mOnMadeMatchDelegate -= value; } }
    // No server callback of this version raises these three.
    public event EventHandler<AetherShellGeneratedEventArgs> OnAetherShellGenerated;
    public event EventHandler<ResponseEventArgs> OnLoadoutResponse;
    public event EventHandler<ResponseEventArgs> OnInventoryResponse;
    public event EventHandler<MessageResponseEventArgs> OnRespondToMessage { add { mOnRespondToMessageDelegate += value; } remove { mOnRespondToMessageDelegate -= value; } }
  }
}
