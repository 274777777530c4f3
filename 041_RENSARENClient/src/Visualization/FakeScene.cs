/*
 * Implements the scene and timeline-scene interfaces, holding its own core-agent powers controller
 * and visual entity manager, each built over new empty registries. GetCoreForAgentId asks the
 * controller for the core agent of an agent id, then looks up that core's Id in the visual entity
 * manager. The public properties are read-only from outside, and the turn-timer event keeps its
 * handlers in a private delegate field.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Mission.Timer;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Tiles;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization
{
	public class FakeScene : Interfaces.Visualization.IScene, ITimelineScene
	{
		/// <summary>
		/// The lookup goes through mVisualEntityManager, not the VisualEntityManager property,
		/// which returns the separate mSceneEntityManager field.
		/// </summary>
		public ITimelineEntity GetCoreForAgentId(int agentId)
		{
			Agent core = mCoreAgentPowersController.GetCoreForAgentId(agentId);
			return mVisualEntityManager[core.Id];
		}

		public IEnumerable<ITimelineEntity> GetAgentsForId(IEnumerable<int> agentIds)
		{
			throw new System.NotImplementedException();
		}

		public bool MatchesPlayer(ulong playerId)
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Both managers are created per instance at construction, so each instance has its own
		/// entity system and registry.
		/// </summary>
		private readonly ICoreAgentPowersController mCoreAgentPowersController = new CoreAgentPowersController(new EntitySystem());
		private readonly IVisualEntityManager mVisualEntityManager = new Agents.VisualEntityManager(new Agents.VisualEntityRegistry());

		/// <summary>
		/// The accessors combine and remove handlers on mOnTurnTimerTickDelegate; removing a
		/// handler that was never added leaves the delegate unchanged.
		/// </summary>
		public event System.EventHandler<TurnTimerEventArgs> OnTurnTimerTick
		{
			add { mOnTurnTimerTickDelegate += value; }
			remove { mOnTurnTimerTickDelegate -= value; }
		}

		private System.EventHandler<TurnTimerEventArgs> mOnTurnTimerTickDelegate;

		public void SelectAgent(Interfaces.Visualization.Agents.IVisualEntity newSelectedCharacter)
		{
			throw new System.NotImplementedException();
		}

		public void DeselectAgent()
		{
			throw new System.NotImplementedException();
		}

		public bool IsEntityControlledByPlayer(Interfaces.Visualization.Agents.IVisualEntity character)
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Each property below has a private setter over its own backing field.
		/// </summary>
		public IVisualEntityManager VisualEntityManager
		{
			get { return mSceneEntityManager; }
			private set { mSceneEntityManager = value; }
		}

		private IVisualEntityManager mSceneEntityManager;

		public Interfaces.Visualization.ISelection Selection
		{
			get { return mSelection; }
			private set { mSelection = value; }
		}

		private Interfaces.Visualization.ISelection mSelection;

		public IGridCoordinateMapper GridCoordinateMapper
		{
			get { return mGridCoordinateMapper; }
			private set { mGridCoordinateMapper = value; }
		}

		private IGridCoordinateMapper mGridCoordinateMapper;

		public IVisualTileManager TileManager
		{
			get { return mTileManager; }
			private set { mTileManager = value; }
		}

		private IVisualTileManager mTileManager;

		public bool IsSelectedAgentControlledByPlayer
		{
			get { return mIsSelectedAgentControlledByPlayer; }
			private set { mIsSelectedAgentControlledByPlayer = value; }
		}

		private bool mIsSelectedAgentControlledByPlayer;

		public void StartTimer(bool matchesPlayer)
		{
			throw new System.NotImplementedException();
		}

		public void StopTimer()
		{
			throw new System.NotImplementedException();
		}

		public void PauseTimer()
		{
			throw new System.NotImplementedException();
		}

		public void ResumeTimer()
		{
			throw new System.NotImplementedException();
		}

		public bool IsEntityACore(Interfaces.Visualization.Agents.IVisualEntity visualEntity)
		{
			throw new System.NotImplementedException();
		}

		public bool IsOwnPlayer(ulong playerId)
		{
			throw new System.NotImplementedException();
		}
	}
}
