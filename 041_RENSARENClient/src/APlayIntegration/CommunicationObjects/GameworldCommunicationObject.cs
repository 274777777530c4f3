/*
 * Receives gameplay commands from the server and passes each one on to a replaceable gameworld
 * target. Every override wraps its arguments in a lambda and hands it, with an event name, to a
 * TargetCaller. That caller starts with a DefaultGameworldCommunicationTarget, and the
 * CommunicationTarget property reads and swaps its target. Skill commands also convert the server
 * seed package to the client logic form on the way.
 */
namespace RENSAREN.Client.APlayIntegration.CommunicationObjects {
  using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
  using RENSAREN.ServerClientCommons.Gameworld.Communication;
  using RENSAREN.Client.Interfaces.APlayLibraries;
  using RENSAREN.Client.Interfaces.APlayExtensions;
  using RENSAREN.Core.Compability;
  using RENSAREN.Core.Compability.Interfaces.Math;

  using PrilaVik.Generated.Intern.Client;
  using SeedPackage = RENSAREN.Client.Interfaces.APlayLibraries.SeedPackage;

  public class GameworldCommunicationObject : GameworldCommunicationObjectSkeleton, IGameworldCommunicationObject
  {
    /// <summary>
    /// Created in the constructor with a default target, so callbacks that arrive before
    /// CommunicationTarget is set still have a target to reach.
    /// </summary>
    private readonly TargetCaller<IGameworldCommunicationTarget> mTargetCaller;

    public GameworldCommunicationObject()
    {
      mTargetCaller = new TargetCaller<IGameworldCommunicationTarget>(
        new DefaultGameworldCommunicationTarget());
    }

    public override void onStop()
    {
      mTargetCaller.CallTarget(eventName: "onStop",
        action: (target) =>
          target.Stop());
    }

    public override void onFollowPath(int agentId, int targetPositionX, int targetPositionY)
    {
      mTargetCaller.CallTarget(eventName: "onFollowPath",
        action: (target) =>
          target.FollowPath(agentId, targetPositionX, targetPositionY));
    }

    public override void onActivateAgentTargetedActiveSkill(int skillId, int agentId, int targetAgentId, SeedPackage seeds)
    {
      // The lambda captures the raw SeedPackage, so ToClientLogic runs only when CallTarget
      // invokes the action, not when the callback arrives.
      mTargetCaller.CallTarget(eventName: "onActivateAgentTargetedActiveSkill",
        action: target =>
          target.ActivateAgentTargetedActiveSkill(skillId, agentId, targetAgentId, seeds.ToClientLogic()));
    }

    public override void onActivatePositionTargetedActiveSkill(int skillId, int agentId, int targetPositionX, int targetPositionY, SeedPackage seeds)
    {
      mTargetCaller.CallTarget(eventName: "onActivatePositionTargetedActiveSkill",
        action: target =>
           target.ActivatePositionTargetedActiveSkill(skillId, agentId, targetPositionX, targetPositionY, seeds.ToClientLogic()));
    }

    public override void onActivateAreaActiveSkill(int skillId, int agentId, int targetPositionX, int targetPositionY, SeedPackage seeds)
    {
      // Unlike the position-targeted skill, the area skill packs its target coordinates into an
      // IntVector2D before calling the target.
      mTargetCaller.CallTarget(eventName: "onActivateAreaActiveSkill",
        action: target =>
          target.ActivateAreaActiveSkill(skillId, agentId, new IntVector2D(targetPositionX, targetPositionY), seeds.ToClientLogic()));
    }

    public override void onSpawnAgent(ulong playerID, int templateID, int targetPositionX, int targetPositionY, ulong skinID)
    {
      mTargetCaller.CallTarget(eventName: "onSpawnAgent",
        action: target =>
          target.SpawnAgent(playerID, templateID, targetPositionX, targetPositionY, skinID));
    }

    /// <summary>
    /// Leave, surrender and skip-tutorial each carry only the participant ID and differ only in
    /// which target method receives it.
    /// </summary>
    public override void onLeaveMission(ulong participantId)
    {
      mTargetCaller.CallTarget(eventName: "onLeaveMission",
          action: (target) =>
              target.LeaveMission(participantId));
    }

    public override void onSurrenderMission(ulong participantId)
    {
      mTargetCaller.CallTarget(eventName: "onSurrenderMission",
              action: (target) =>
                target.SurrenderMission(participantId));
    }

    public override void onSkipTutorialMission(ulong participantId)
    {
      mTargetCaller.CallTarget(eventName: "onSkipTutorialMission",
              action: (target) =>
                target.SkipTutorialMission(participantId));
    }

    public override void onEndTurn(bool forcedByTurnTimer, ulong playerId)
    {
      mTargetCaller.CallTarget(eventName: "onEndturn",
        action: target =>
          target.EndTurn(forcedByTurnTimer, playerId));
    }

    /// <summary>
    /// A reconnect attempt and a completed reconnect arrive as two separate callbacks, each with
    /// the same player ID argument.
    /// </summary>
    public override void onPlayerTryingToReconnect(ulong playerId)
    {
      mTargetCaller.CallTarget(eventName: "onPlayerTryingToReconnect",
          action: (target) =>
            target.PlayerTryingToReconnect(playerId));
    }

    public override void onPlayerReconnected(ulong playerId)
    {
      mTargetCaller.CallTarget(eventName: "onPlayerReconnected",
          action: (target) =>
                target.PlayerReconnected(playerId));
    }

    /// <summary>
    /// Forwards a player's remaining turn time to the target's SentTurnTime unchanged.
    /// </summary>
    public override void onSendTurnTime(ulong playerId, float timeLeft)
    {
      mTargetCaller.CallTarget(eventName: "onSendTurnTime",
        action: target =>
          target.SentTurnTime(playerId, timeLeft));
    }

    /// <summary>
    /// Setting this swaps the target for all later callbacks; reading it returns the target the
    /// caller currently holds, which is the default target until one is set.
    /// </summary>
    public IGameworldCommunicationTarget CommunicationTarget
    {
      get { return mTargetCaller.Target; }
      set { mTargetCaller.Target = value; }
    }
  }
}
