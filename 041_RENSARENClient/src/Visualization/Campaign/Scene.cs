using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Mission.ResourceLoading;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.FloatingTexts;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Client.Visualization.Storyboards;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Scene of a campaign mission (the online client's Scene stands in RENSAREN.Client.Visualization):
	/// the mission's visual entities, the player's interaction services and the teams the local
	/// player controls. Selection, camera and detection are those of the interaction services.
	/// </summary>
	public class Scene : IScene
	{
		private readonly IRuntimeGrid mRuntimeGrid;
		private readonly FloatingTextManager mFloatingTextManager;

		public Scene(EntitySystem entitySystem, IVisualEntityRegistry visualEntityRegistry, IInteractionServices interactionServices,
			IGameworldStatusValueObserverCollection gameworldStatusValueObservers, IRuntimeGrid runtimeGrid, IVisualNodeManager visualNodeManager,
			IEnumerable<int> controlledTeams, IIdentifiableGameObjectRegistry identifiableGameObjectRegistry, IVisualizationObserver visualizationObserver,
			IMissionViewModel missionViewModel)
		{
			EntitySystem = entitySystem;
			VisualEntityRegistry = visualEntityRegistry;
			InteractionServices = interactionServices;
			GameworldStatusValueObservers = gameworldStatusValueObservers;
			mRuntimeGrid = runtimeGrid;
			VisualNodeManager = visualNodeManager;
			ControlledTeams = controlledTeams;
			IdentifiableGameObjectRegistry = identifiableGameObjectRegistry;
			VisualizationObserver = visualizationObserver;
			MissionViewModel = missionViewModel;
			mFloatingTextManager = new FloatingTextManager(visualEntityRegistry);
		}

		public IVisualEntityRegistry VisualEntityRegistry { get; private set; }

		public IVisualizationObserver VisualizationObserver { get; private set; }

		public ISelection Selection
		{
			get { return InteractionServices.Selection; }
		}

		public EntitySystem EntitySystem { get; private set; }

		public IUnityCameraController MainCamera
		{
			get { return InteractionServices.MainCameraController; }
		}

		public IGameworldStatusValueObserverCollection GameworldStatusValueObservers { get; private set; }

		public IVisualNodeManager VisualNodeManager { get; private set; }

		/// <summary>
		/// Read from the interaction services on every call, since the detection system is set
		/// there after the scene is built.
		/// </summary>
		public IVisualDetectionSystem VisualDetectionSystem
		{
			get { return InteractionServices.VisualDetetectionSystem; }
		}

		/// <summary>
		/// Every entity of a controlled team, dead ones included.
		/// </summary>
		public IEnumerable<Entity> OwnedEntites
		{
			get
			{
				return EntitySystem.GetEntitiesWithComponent<TeamComponent>()
				                   .Where(e => ControlledTeams.Contains(e.GetComponent<TeamComponent>().Team.ID));
			}
		}

		public IIdentifiableGameObjectRegistry IdentifiableGameObjectRegistry { get; private set; }

		public bool MissionHasEnded { get; private set; }

		public IEnumerable<int> ControlledTeams { get; private set; }

		public IFloatingTextManager FloatingTextManager
		{
			get { return mFloatingTextManager; }
		}

		public IInteractionServices InteractionServices { get; private set; }

		public IMissionViewModel MissionViewModel { get; private set; }

		/// <summary>
		/// The selection is busy with the activity until OnActionEnd.
		/// </summary>
		public void OnActionStart(Activity activity)
		{
			Selection.OnBusy(activity);
		}

		public void OnActionEnd()
		{
			Selection.OnReady();
		}

		/// <summary>
		/// The mission's screen takes the entity after the registry, as its despawn and removal
		/// take it from both.
		/// </summary>
		public void AddEntity(IGenericVisualEntity visualEntity)
		{
			VisualEntityRegistry.AddVisualEntity(visualEntity);
			MissionViewModel.AddEntity(visualEntity);
		}

		public Vector2D MapCellToWorldCoordinates(IntVector2D position)
		{
			return mRuntimeGrid.MapToWorldCoordinates(position);
		}

		/// <summary>
		/// Continue/end-turn steps ask MissionHasEnded, so none starts a turn after this.
		/// </summary>
		public void OnMissionEnd()
		{
			MissionHasEnded = true;
		}

		/// <summary>
		/// The player cannot select or act while an opponent moves; EnableUserControlsDuringAIMove
		/// gives the controls back.
		/// </summary>
		public void DisableUserControlsDuringAIMove()
		{
			Selection.Disable();
		}

		public void EnableUserControlsDuringAIMove()
		{
			Selection.Enable();
		}

		public void Dispose()
		{
			VisualEntityRegistry.Dispose();
		}
	}
}
