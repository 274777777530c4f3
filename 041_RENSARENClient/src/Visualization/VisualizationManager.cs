/*
 * Turns gameworld presentation events into a sequence of visual items on a continuous queue, and
 * forwards each event to a second IGameworldPresentationSystem that keeps the battle state. For
 * most events it enqueues a storyboard and then a VisualizationQueue whose ThenDo forwards the
 * event, so the forwarded state update follows the animation in queue order. StartGameworld and
 * SpawnCore reach the scene and the bookkeeper at call time instead. Tutorial events stop and
 * restart time. Start begins playback, and Dispose tears down the injected collaborators.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.ServerClientCommons;
using RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;

namespace RENSAREN.Client.Visualization
{
	using IStoryboardFactory = RENSAREN.Client.Interfaces.Visualization.Storyboards.IStoryboardFactory;
	using IVisualEntityFactory = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntityFactory;
	using ISelectionVisualization = RENSAREN.Client.Interfaces.Visualization.Picker.ISelectionVisualization;
	public class VisualizationManager : Interfaces.Visualization.IVisualizationManager, IGameworldPresentationSystem
	{
		private readonly ICameraController mCameraController;
		private readonly IStoryboardFactory mStoryboardFactory;
		private readonly IVisualEntityFactory mVisualEntityFactory;
		private readonly IContinuosVisualizationItemQueue mContinuosVisualizationItemQueue;
		/// <summary>
		/// Typed only as IDisposable; this class never uses it except to dispose it.
		/// </summary>
		private readonly IDisposable mGridPicker;
		private readonly ISelectionVisualization mSelectionVisualization;
		private readonly ITimeManager mTimeManager;
		private readonly ITutorialSystem mTutorialSystem;
		private readonly IReactiveTutorialSystem mReactiveTutorialSystem;
		/// <summary>
		/// Receives every IGameworldPresentationSystem call this class handles, usually deferred
		/// through the queue, so scene visuals and state bookkeeping advance together.
		/// </summary>
		private readonly IGameworldPresentationSystem mBattleStateBookKeeper;

		public Interfaces.Visualization.IScene Scene { get; private set; }

		/// <summary>
		/// The tutorial event handlers attached here are detached in Dispose with the same method
		/// references.
		/// </summary>
		public VisualizationManager(ICameraController cameraController, IVisualEntityFactory visualEntityFactory, IStoryboardFactory storyboardFactory, Interfaces.Visualization.IScene scene, IContinuosVisualizationItemQueue continuosVisualizationItemQueue, IDisposable gridPicker, ISelectionVisualization selectionVisualization, ITimeManager timeManager, ITutorialSystem tutorialSystem, IReactiveTutorialSystem reactiveTutorialSystem, IGameworldPresentationSystem battleStateBookKeeper)
		{
			mCameraController = cameraController;
			mVisualEntityFactory = visualEntityFactory;
			mStoryboardFactory = storyboardFactory;
			mContinuosVisualizationItemQueue = continuosVisualizationItemQueue;
			mGridPicker = gridPicker;
			mSelectionVisualization = selectionVisualization;
			mTimeManager = timeManager;
			mTutorialSystem = tutorialSystem;
			mReactiveTutorialSystem = reactiveTutorialSystem;

			Scene = scene;
			mTutorialSystem.PresentTutorial += OnPresentTutorial;
			mTutorialSystem.TutorialClosed += OnTutorialClosed;
			mBattleStateBookKeeper = battleStateBookKeeper;
		}

		/// <summary>
		/// Runs at once rather than through the queue: bookkeeper first, then the scene's turn
		/// slots are set up from the same slot assignment.
		/// </summary>
		public void StartGameworld(SlotAssignmentInfo slotAssignmentInfo)
		{
			mBattleStateBookKeeper.StartGameworld(slotAssignmentInfo);
			Scene.VisualEntityManager.InitializeTurnSlots(slotAssignmentInfo);
		}

		public void SpawnTile(IntVector2D position, global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.TileEffect tileEffect)
		{
			// Update the scene after the storyboard is over
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateSpawnTileStoryboard(position, tileEffect));
			// An empty VisualizationQueue whose ThenDo step carries the state update, so the
			// update occupies its own place in the queue after the storyboard.
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.SpawnTile(position, tileEffect)));
		}

		public void InitiateSpawnAgent(InitiateSpawnVisualizationEvent initiateSpawnEvent)
		{
			// Wraps the event's predefined commands with the reactive tutorial system at call
			// time; the wrapper is captured by the lambda below.
			var predefinedCommands = new PredefinedCommands(mReactiveTutorialSystem, initiateSpawnEvent.PredefinedCommands);
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateInitiateSpawnStoryboard(initiateSpawnEvent.SpawnCandidates, predefinedCommands));
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.InitiateSpawnAgent(initiateSpawnEvent)));
		}

		public void SpawnCharacter(CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent)
		{
			// The agent is built right away, but it joins the scene only when the queued action
			// runs, ahead of the spawn storyboard that uses it.
			var visualAgent = mVisualEntityFactory.CreateCharacterAgent(agentSpawnVisualizationEvent, mReactiveTutorialSystem);
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new ActionAsVisualizationItem(() => Scene.VisualEntityManager.AddCharacter(visualAgent, agentSpawnVisualizationEvent.TurnSlot)));

			// InitialSpawn picks between two storyboard factories; both receive the same visual
			// agent and event.
			if (agentSpawnVisualizationEvent.InitialSpawn)
				mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateInitialSpawnCharacterStoryboard(visualAgent, agentSpawnVisualizationEvent));
			else
				mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateSpawnCharacterStoryboard(visualAgent, agentSpawnVisualizationEvent));

			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.SpawnCharacter(agentSpawnVisualizationEvent)));
		}

		public void SpawnCore(CoreSpawnVisualizationEvent coreSpawnVisualizationEvent)
		{
			// Unlike the other spawns, the bookkeeper and scene are updated immediately and only
			// the spawn storyboard is queued.
			mBattleStateBookKeeper.SpawnCore(coreSpawnVisualizationEvent);
			var visualAgent = mVisualEntityFactory.CreateCoreAgent(coreSpawnVisualizationEvent);
			Scene.VisualEntityManager.AddCore(visualAgent);
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateSpawnCoreStoryboard(visualAgent, coreSpawnVisualizationEvent));
		}

		public void VisualizeMovement(AgentMovementVisualizationEvent agentMovementVisualizationEvent)
		{
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateMovementStoryboard(agentMovementVisualizationEvent));
			// Update the scene after the storyboard is over
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.VisualizeMovement(agentMovementVisualizationEvent)));
		}

		public void StartAgentTurn(AgentSelectionVisualizationEvent agentSelectionVisualizationEvent)
		{
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateStartAgentTurnStoryboard(agentSelectionVisualizationEvent));
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.StartAgentTurn(agentSelectionVisualizationEvent)));
		}

		public void EndAgentTurn(AgentDeselectionVisualizationEvent agentDeselectionFeedback)
		{
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateEndAgentTurnStoryboard(agentDeselectionFeedback));
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.EndAgentTurn(agentDeselectionFeedback)));
		}

		public void VisualizeActivityFeedback(ActivateSkillVisualizationEvent activateSkillVisualizationEvent)
		{
			// When AetherCosts equals 5 and the data is not an aether shell, the order flips: the
			// state update is enqueued before the skill storyboard instead of after it. Any other
			// cost, or an aether shell at cost 5, takes the else branch.
			if (activateSkillVisualizationEvent.PresentationData.StaticData.AetherCosts == 5 && !activateSkillVisualizationEvent.PresentationData.IsAetherShell())
			{
				mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.VisualizeActivityFeedback(activateSkillVisualizationEvent)));
				mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateActiveSkillStoryboard(activateSkillVisualizationEvent));
			}
			else
			{
				mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateActiveSkillStoryboard(activateSkillVisualizationEvent));
				// Update the scene after the storyboard is over
				mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.VisualizeActivityFeedback(activateSkillVisualizationEvent)));
			}
		}

		public void VisualizeMissionEnd(EndMissionVisualizationEvent endMissionVisualizationEvent)
		{
			// The end-mission message is sent at call time, before any of the queued items below
			// have played.
			Mission.MissionInstance.Messaging.SendMessage(new Mission.EndMissionMessage());
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateEndMissionStoryboard(endMissionVisualizationEvent));
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.VisualizeMissionEnd(endMissionVisualizationEvent)));
			// Stops the queue once the end-mission storyboard and its state update have played, so
			// items enqueued after this one are not reached while it stays stopped.
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new ActionAsVisualizationItem(() => mContinuosVisualizationItemQueue.Stop()));
		}

		public void VisualizeTriggerFeedback(Timeslice timeslice)
		{
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateTimesliceStoryboard(timeslice));
			// Update the scene after the storyboard is over
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.VisualizeTriggerFeedback(timeslice)));
		}

		public void DespawnAgent(AgentDespawnVisualizationEvent agentDespawnVisualizationEvent)
		{
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateDespawnAgentStoryboard(agentDespawnVisualizationEvent));
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.DespawnAgent(agentDespawnVisualizationEvent)));
		}

		public void ContinueAgentsTurn(AgentContinueTurnVisualizationEvent agentContinueTurnVisualizationEvent)
		{
			// Enqueues only the state update; no storyboard is created for a continued turn.
			mContinuosVisualizationItemQueue.EnqueueLazy(() => new VisualizationQueue().ThenDo(() => mBattleStateBookKeeper.ContinueAgentsTurn(agentContinueTurnVisualizationEvent)));
		}

		/// <summary>
		/// Paired with OnPresentTutorial: time stops when a tutorial is shown and restarts when it
		/// closes.
		/// </summary>
		private void OnTutorialClosed()
		{
			mTimeManager.RestartTime();
		}

		/// <summary>
		/// Only stops time; the tutorial data and callback are not touched here.
		/// </summary>
		private void OnPresentTutorial(TutorialPresentationData tutorial, Action callback)
		{
			mTimeManager.StopTime();
		}

		public void Start()
		{
			// Anything enqueued before Start sits ahead of the start-mission storyboard, because
			// it is added here just before playback begins.
			mContinuosVisualizationItemQueue.EnqueueLazy(() => mStoryboardFactory.CreateStartMissionStoryboard());
			mContinuosVisualizationItemQueue.Start();
		}

		public void Dispose()
		{
			// Detaches the tutorial handlers, disposes the factory, picker, selection
			// visualization and camera controller, and stops the queue. The reactive tutorial
			// system is cleaned up rather than disposed.
			mVisualEntityFactory.Dispose();
			mTutorialSystem.PresentTutorial -= OnPresentTutorial;
			mTutorialSystem.TutorialClosed -= OnTutorialClosed;
			mGridPicker.Dispose();
			mContinuosVisualizationItemQueue.Stop();
			mSelectionVisualization.Dispose();
			mCameraController.Dispose();
			mReactiveTutorialSystem.Cleanup();
		}
	}
}
