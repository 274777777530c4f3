/*
 * Builds the battle, world map, main menu and system UI scenes, each returned as an
 * IPromise<IUserInterfaceScene> that delivers the scene when it resolves. The paperdoll manager is
 * also delivered through a promise. The inventory manager and the Unity UI manager are returned
 * directly. Battle creation takes an ICampaignLayer argument, and the factory also offers
 * CampaignLayer() to obtain one and CampaignLayerCreated to receive one.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.FloatingTexts;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Paperdolls;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.UserInterface
{
	public interface IUserInterfaceElementFactory
	{
		/// <summary>
		/// Battle and world map creation share the gameworld, inventory manager, audio manager and
		/// paperdoll manager inputs. Battle creation also needs the camera controller, floating
		/// text manager, visual entity registry, static data and campaign layer.
		/// </summary>
		IPromise<IUserInterfaceScene> CreateBattleUserInterface(IBattleViewModel battleViewModel, 
			IUnityCameraController cameraController, IGameworldInstance gameworldInstance,
			IFloatingTextManager floatingTextManager, IInventoryUiManager inventoryManager,
			IVisualEntityRegistry visualEntityRegistry, IBattleAudioManager audioManager,
			IInteractionServices sceneInteractionServices, IPaperdollManager paperdollManager,
			IStaticData staticData, ICampaignLayer campaignLayer);

		IPromise<IUserInterfaceScene> CreateWorldMapUserInterface(IWorldMapViewModel worldMapViewModel,
			IInteractionServices interactionServices, IVisualNodeManager visualNodeManager, IGameworldInstance gameworldInstance,
			IInventoryUiManager inventoryManager, IBattleAudioManager audioManager, IPaperdollManager paperdollManager);

		IPromise<IUserInterfaceScene> CreateMainMenuInterface(IMainMenuViewModel mainMenuViewModel, IMainMenuManager mainMenuManager);

		ICampaignLayer CampaignLayer();

		IInventoryUiManager CreateInventoryManager(IInventorySystem inventorySystem, IInputController inputController,
			IMissionViewModel sceneMissionViewModel, IGameworldInstance gameworldInstance);

		IUnityUIManager CreateUnityUiManager();

		IPromise<IUserInterfaceScene> CreateSystemUserInterface();
		void CampaignLayerCreated(ICampaignLayer campaignLayer);

		IPromise<IPaperdollManager> CreatePaperdollManager();
	}
}
