/*
 * Fluent builder for VictoryConditionParameters. Each With method writes into one shared result
 * and returns the builder for chaining.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class VictoryConditionParametersBuilder
  {

    /// <summary>
    /// Returns the same instance every time, so calling a With method after Build still changes the
    /// object already handed out.
    /// </summary>
    public VictoryConditionParameters Build()
    {
      return mResult;
    }

    /// <summary>
    /// Created once per builder; a fresh builder is needed for each independent parameter set.
    /// </summary>
    private readonly VictoryConditionParameters mResult = new VictoryConditionParameters();

    public VictoryConditionParametersBuilder WithTeamId(int teamId)
    {
      mResult.TeamId = teamId;
      return this;
    }

    public VictoryConditionParametersBuilder WithEntitySystem(EntitySystem entitySystem)
    {
      mResult.EntitySystem = entitySystem;
      return this;
    }

    public VictoryConditionParametersBuilder WithGameworldInstance(IGameworldInstance gameworld)
    {
      mResult.GameworldInstance = gameworld;
      return this;
    }

    public VictoryConditionParametersBuilder WithActivePlayers(IEnumerable<int> activePlayers)
    {
      // Stores the given sequence as it is; later changes to it are seen by the conditions.
      mResult.ActivePlayers = activePlayers;
      return this;
    }

    /// <summary>
    /// The params form lets IDs be listed directly, for example WithActivePlayers(1, 2).
    /// </summary>
    public VictoryConditionParametersBuilder WithActivePlayers(params int[] activePlayers)
    {
      mResult.ActivePlayers = activePlayers;
      return this;
    }
  }
}
