/*
 * Gives visualization code one place to reach the local player's selection, visual entities,
 * tiles, grid mapping and turn timer. It also answers whether an entity or player ID belongs to
 * the local player, always by comparing against the player ID given to the constructor. Selection
 * changes go through SelectAgent, which records the previous player-owned entity before switching.
 * Timer methods wrap the timeout handler's turn timer and tag pauses and resumes with one shared
 * reason string. Timeline lookups resolve agent IDs through the visual entity manager's indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.Mission.Timer;
using RENSAREN.Client.Mission.Timer;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Tiles;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization
{
public class Scene : Interfaces.Visualization.IScene, ITimelineScene
{
  /// <summary>
  /// Passed to both Pause and Resume, so every pause and resume made by this class carries the same
  /// reason.
  /// </summary>
  private const string VISUALIZATION_PAUSE_REASON = "visualization";
  private readonly Interfaces.Visualization.ISelection mSelection;
  private readonly IVisualEntityManager mVisualEntityManager;
  private readonly IVisualTileManager mTileManager;
  private readonly IGridCoordinateMapper mGridCoordinateMapper;
  private readonly ITurnTimeoutHandler mTimeoutHandler;
  private readonly ulong mPlayerID;
  private readonly IClientPlayerInfoCollection mPlayerInfos;
  private readonly ICoreAgentPowersController mCoreAgentPowersController;
  private readonly ITurnPauseHandler mTurnPauseHandler;

  public Scene(
    Interfaces.Visualization.ISelection selection,
    IVisualEntityManager visualEntityManager,
    IVisualTileManager tileManager,
    IGridCoordinateMapper gridCoordinateMapper,
    ITurnTimeoutHandler timeoutHandler,
    ulong playerID,
    IClientPlayerInfoCollection playerInfos,
    ICoreAgentPowersController coreAgentPowersController,
    ITurnPauseHandler turnPauseHandler )
  {
    mSelection = selection;
    mVisualEntityManager = visualEntityManager;
    mTileManager = tileManager;
    mGridCoordinateMapper = gridCoordinateMapper;
    mTimeoutHandler = timeoutHandler;
    mPlayerID = playerID;
    mPlayerInfos = playerInfos;
    mCoreAgentPowersController = coreAgentPowersController;
    mTurnPauseHandler = turnPauseHandler;
  }

  public ITurnTimer GetTurnTimer()
  {
    return mTimeoutHandler.TurnTimer;
  }

  /// <summary>
  /// Finds the local player's entry, then its position in enumeration order; for players with IDs
  /// 7, 3 and 9 and a player ID of 3, the result is 1. First throws InvalidOperationException if no
  /// entry has a matching ID.
  /// </summary>
  public int GetPlayerIndex => mPlayerInfos.ToList().IndexOf( mPlayerInfos.First( m => m.ID == mPlayerID ) );

  public Interfaces.Visualization.ISelection Selection => mSelection;

  public IVisualEntityManager VisualEntityManager => mVisualEntityManager;

  public IGridCoordinateMapper GridCoordinateMapper => mGridCoordinateMapper;

  public IVisualTileManager TileManager => mTileManager;

  public bool MatchesPlayer( ulong playerId )
  {
    return playerId == mPlayerID;
  }

  /// <summary>
  /// Handlers are attached directly to the turn timer current at the time of the add or remove; the
  /// scene keeps no copy of them.
  /// </summary>
  public event EventHandler<TurnTimerEventArgs> OnTurnTimerTick
  {
    add { mTimeoutHandler.TurnTimer.OnTurnTimerTick += value; }
    remove { mTimeoutHandler.TurnTimer.OnTurnTimerTick -= value; }
  }

  /// <summary>
  /// The previous selection is saved only when it exists and belongs to the player. The new entity
  /// is then activated with its ownership flag, and the skill resets to the default.
  /// </summary>
  public void SelectAgent( Interfaces.Visualization.Agents.IVisualEntity newSelectedCharacter )
  {
    if( Selection.ActiveEntity != null && IsSelectedAgentControlledByPlayer )
      LastSelectedEntityControlledByPlayer = Selection.ActiveEntity;
    mSelection.SetActiveAgent( newSelectedCharacter, IsEntityControlledByPlayer( newSelectedCharacter ) );
    mSelection.SelectDefaultSkill();
  }

  public bool IsEntityControlledByPlayer( Interfaces.Visualization.Agents.IVisualEntity character )
  {
    return character.PlayerID == mPlayerID;
  }

  /// <summary>
  /// Treats an empty selection as player-controlled, which is why SelectAgent also checks
  /// ActiveEntity for null before saving it.
  /// </summary>
  public bool IsSelectedAgentControlledByPlayer => mSelection.ActiveEntity == null || IsEntityControlledByPlayer( Selection.ActiveEntity );

  public bool IsEntityACore( Interfaces.Visualization.Agents.IVisualEntity visualEntity )
  {
    return visualEntity.IsCore;
  }

  public Interfaces.Visualization.Agents.IVisualEntity LastSelectedEntityControlledByPlayer { get; private set; }

  public bool IsOwnPlayer( ulong playerId )
  {
    return playerId == mPlayerID;
  }

  /// <summary>
  /// Leaves the active entity in place; it only resets the selection to its default skill.
  /// </summary>
  public void DeselectAgent()
  {
    mSelection.SelectDefaultSkill();
  }

  public IEnumerable<Interfaces.Visualization.Agents.IVisualEntity> GetVisualEntitiesOfPlayer()
  {
    return mVisualEntityManager.GetEntitiesControlledByPlayer( mPlayerID );
  }

  /// <summary>
  /// Records whose turn it is, restarts the timer from a reset, and then resumes it under the
  /// shared reason.
  /// </summary>
  public void StartTimer( bool matchesPlayer )
  {
    mTimeoutHandler.AgentControlledByPlayer = matchesPlayer;
    mTimeoutHandler.TurnTimer.Reset();
    mTimeoutHandler.TurnTimer.Resume( VISUALIZATION_PAUSE_REASON );
  }

  public void StopTimer()
  {
    mTimeoutHandler.TurnTimer.Stop();
  }

  public void PauseTimer()
  {
    mTimeoutHandler.TurnTimer.Pause( VISUALIZATION_PAUSE_REASON );
  }

  public void ResumeTimer()
  {
    mTimeoutHandler.TurnTimer.Resume( VISUALIZATION_PAUSE_REASON );
  }

  /// <summary>
  /// An agent of the local player maps to that player's core. Single throws if the player controls
  /// zero cores or more than one. Any other agent's core comes from the powers controller, and its
  /// Id is looked up again in the visual entity manager.
  /// </summary>
  public ITimelineEntity GetCoreForAgentId( int agentId )
  {
    if(IsEntityControlledByPlayer(mVisualEntityManager[agentId]))
    { return mVisualEntityManager.GetEntitiesControlledByPlayer(mPlayerID).Single(e => e.IsCore); }
    else
    {
      var defCore = mCoreAgentPowersController.GetCoreForAgentId(agentId);
      return mVisualEntityManager[defCore.Id];
    }
  }

  /// <summary>
  /// ToArray performs every indexer lookup during this call instead of deferring it until the
  /// result is enumerated.
  /// </summary>
  public IEnumerable<ITimelineEntity> GetAgentsForId( IEnumerable<int> agentIds )
  {
    return agentIds.Select( id => mVisualEntityManager[id] ).ToArray();
  }
}
}
