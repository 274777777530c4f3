using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Paperdolls;

namespace RENSAREN.Client.UserInterface.Campaign
{
	/// <summary>
	/// Screens of a campaign mission (the online client's manager of the same name stands in
	/// RENSAREN.Client.UserInterface): the inventory UI at once, then the paperdoll scenes, then the
	/// battle or world map screen over the scene's view model.
	/// </summary>
	public class MissionUserInterfaceManager : IMissionUserInterfaceManager
	{
		private readonly IUserInterfaceElementFactory mUiFactory;
		private readonly IStaticData mStaticData;

		public MissionUserInterfaceManager(IUserInterfaceElementFactory uiFactory, IStaticData staticData)
		{
			mUiFactory = uiFactory;
			mStaticData = staticData;
		}

		public IInventoryUiManager InventoryUiManager { get; private set; }

		public IPaperdollManager PaperdollManager { get; private set; }

		public IUserInterfaceScene UserInterfaceScene { get; private set; }

		/// <summary>
		/// The inventory UI is there when this returns; the screens load on later frames, and the
		/// callback runs once the mission's screen is up.
		/// </summary>
		public void InitMissionUserInterface(IScene scene, IRuntimeLevel level, IVisualNodeManager visualNodeManager, IGameworldInstance gameWorld,
			Action onMissionUserInterfaceLoadingFinished, IBattleAudioManager audioManager)
		{
			InventoryUiManager = mUiFactory.CreateInventoryManager(gameWorld.MetaSystemsContext.InventorySystem, scene.MainCamera.InputController,
				scene.MissionViewModel, gameWorld);
			mUiFactory.CreatePaperdollManager().Then(paperdollManagerPromise =>
			{
				PaperdollManager = paperdollManagerPromise.Value;
				var userInterfaceScenePromise = level.IsWorldMap
					? mUiFactory.CreateWorldMapUserInterface((IWorldMapViewModel)scene.MissionViewModel, scene.InteractionServices, visualNodeManager,
						gameWorld, InventoryUiManager, audioManager, PaperdollManager)
					: mUiFactory.CreateBattleUserInterface((IBattleViewModel)scene.MissionViewModel, scene.MainCamera, gameWorld, scene.FloatingTextManager,
						InventoryUiManager, scene.VisualEntityRegistry, audioManager, scene.InteractionServices, PaperdollManager, mStaticData,
						mUiFactory.CampaignLayer());
				userInterfaceScenePromise.Then(loadedScenePromise =>
				{
					UserInterfaceScene = loadedScenePromise.Value;
					onMissionUserInterfaceLoadingFinished();
				});
			});
		}

		/// <summary>
		/// A mission left while its screens still load has only the parts made so far.
		/// </summary>
		public void Dispose()
		{
			UserInterfaceScene?.Dispose();
			PaperdollManager?.Dispose();
			InventoryUiManager?.Dispose();
		}
	}
}
