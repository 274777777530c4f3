using System;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.UIController.BattleUI;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using static RENSAREN.Client.UserInterface.SkillsView;
using RENSAREN.Client.UserInterface.ViewModels;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Paperdolls;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.UIController
{
    /// <summary>
    /// This is the class that governs the inventory display and actions.
    /// It takes care of showing the character contexts, the belt and all the other inventory things.
    /// It should also switch input contexts when the display of the inventory is showed as such switching 
    /// when the default display of the inventory is maintained but controls are changed.
    /// </summary>
    /// @Definition{CharacterInventory/InventoryUIHandler}
    public abstract class AnInventoryUIScene : AnControllerListenerUiScene, IEventListener<InventoryOpenedEvent>, IEventListener<InventoryClosedEvent>
    {
        #region needed references
        private readonly ICampaignViewModel mCampaignViewModel;
        protected readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly IBattleAudioManager mAudioManager;
        private readonly IPaperdollManager mPaperdollManager;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly ISettingsViewModel mSettingsViewModel;
        #endregion

        #region references
        protected IGameworldInstance mGameworldInstance;
        protected GameObject mInventoryLayout;
        protected IInventoryUiManager mInventoryManager;
        protected IPrivivioUILayer mOldSquadPanelLayer;
        protected SceneBlockerView mSceneBlocker;
        protected ISelection mSelection;
        protected GameObject mSquadPanelObject;
        private bool mSwitchTeam;
        #endregion

        #region controllers
        protected IUnityUIManager mUiManager;
        protected OptionsUiController mOptionsUiController;
        protected GlyphBarUiController mGlyphBarUiController;
        #endregion

        #region Fields
        private InputMapObject mInputHandle;
		protected CharacterInventoryUI mCharacterInventoryUI;
        protected RENSAREN.Client.UIController.StateMachine.UIStateMachine mStateMachine;

		#region StateMachine
		protected RENSAREN.Client.UIController.StateMachine.AUserInterfaceState mStateInventory;
		private RENSAREN.Client.UIController.StateMachine.IUserInterfaceState mStateBeforeInventory;
		private bool mIsStateMachineSetupDone = false;
		#endregion // StateMachine

        private UIBusyController mUIBusyController;
        protected readonly IMultiplayerManager mMultiplayerManager;
        private readonly IPlatform mPlatform;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AnInventoryUIScene"/> class.
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="gameworldInstance"></param>
        /// <param name="inventoryManager"></param>
        /// <param name="campaignViewModel"></param>
        /// <param name="registry"></param>
        /// <param name="inputManager"></param>
        /// <param name="multiplayerManager"></param>
        /// <param name="platform"></param>
        /// <param name="inputController"></param>
        /// <param name="audioManager"></param>
        /// <param name="paperdollManager"></param>
        /// <param name="baseConfiguration"></param>
        /// <param name="settingsViewModel"></param>
        /// <param name="cameraController"></param>
        public AnInventoryUIScene(ISelection selection,
        IGameworldInstance gameworldInstance,
            IInventoryUiManager inventoryManager,
            ICampaignViewModel campaignViewModel,
            IVisualEntityRegistry registry,
            IInputManager inputManager,
            IMultiplayerManager multiplayerManager,
            IPlatform platform,
            IInputController inputController,
            IUnityCameraController cameraController,
            IBattleAudioManager audioManager,
            IPaperdollManager paperdollManager,
            BaseConfiguration baseConfiguration,
            ISettingsViewModel settingsViewModel):base(inventoryManager.UiManager, inputManager, inputController, cameraController)
        {
            mMultiplayerManager = multiplayerManager;
            mPlatform = platform;
            mVisualEntityRegistry = registry;
            mAudioManager = audioManager;
            mPaperdollManager = paperdollManager;
            mBaseConfiguration = baseConfiguration;
            mSettingsViewModel = settingsViewModel;
            mSelection = selection;
            mGameworldInstance = gameworldInstance;
            mInventoryManager = inventoryManager;
            mCampaignViewModel = campaignViewModel;
            mUiManager = mInventoryManager.UiManager;
            mUiManager.Init();
            // Unsubscribed in Dispose; the glyphs are refreshed on every selection change.
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            // Registers for the inventory open and close events that push and pop the inventory
            // state.
            mGameworldInstance.MetaSystemsContext.EventSystem.Register(this);
        }

        /// <summary>
        /// Gets the platform.
        /// </summary>
        /// <returns></returns>
        protected IPlatform Platform()
        {
            return mPlatform;
        }


        /// <summary>
        /// Prepares the menu, should set up and/or disable whatever is needed.
        /// </summary>
        protected virtual void InitUiController()
        {
            // CloseOptionsMenu is handed in as the close callback, so closing from inside the
            // options menu goes through the same skill activation.
            mOptionsUiController = new OptionsUiController(mCampaignViewModel.OptionsMenu,
                mUiManager,
                mInputManager,
                mPlatform,
                mBaseConfiguration.Version,
                mSettingsViewModel,
                mSelection,
                mGameworldInstance,
                CloseOptionsMenu);
            mUIBusyController = new UIBusyController(mSelection, mInputManager);
        }

		/// <summary>
		/// Initializes all ui controller, all states and sets the input map.
		/// </summary>
		protected void InitUiAndStates()
		{
            // The machine must exist before the controllers and states that register with it are
            // built.
            mStateMachine = new RENSAREN.Client.UIController.StateMachine.UIStateMachine("AnInventoryUIScene");
			
			InitUiController();
			SetupStateMachine();
			SetInputMap();
		}

        /// <summary>
        /// Setups the state inventory.
        /// </summary>
        private void SetupStateInventory()
        {
			mStateInventory = CreateInventoryState();
			mStateMachine.Register(mStateInventory);
		}

		/// <summary>
		/// Sets up the state machine.
		/// </summary>

		protected void SetupStateMachine()
		{
			// Guards against a second setup, which would register the states twice.
			if (mIsStateMachineSetupDone)
			{
				return;
			}
			mIsStateMachineSetupDone = true;

			SetupStates();
			SetupStateInventory();

			mStateMachine.Init();
			GotoFirstState();
		}

		#region IInventoryUIScene Members

		/// <summary>
		/// Toggles the options menu.
		/// </summary>
		public virtual void ToggleOptionsMenu()
		{
			if (mOptionsUiController.IsShown)
			{
				CloseOptionsMenu();
				return;
			}
			OpenOptionsMenu();
		}

        /// <summary>
        /// Opens the inventory.
        /// </summary>
        public virtual void OpenInventory(bool isResting = false)
        {
            // While a second participant is present, the inventory does not open again.
            if (mInventoryManager.HasSecondParticipant())
            {
                return;
            }

            // An inventory that is already open is closed through the manager before the new one
            // is built.
            if (mCharacterInventoryUI != null)
            {
                mInventoryManager.CloseInventory();
            }
            
            // A nonzero team type means a team switch, which is undone on close.
            mSwitchTeam = mSelection.ActiveTeam.TeamType != 0;
            if (mSwitchTeam)
            {
                SetBattleTeam();
            }

            // Load the prefab where the embeds already have ids matching to those the contexts
            // expect to know.
            mInventoryLayout = new InventoryLayoutView().gameObject;

            // This is ugly, but there is no way to get around it right now
            var entity = mSelection.ActiveEntity.VisualEntity as IInventoryVisualEntity;

            // Falls back to the first team member when the active entity has no inventory.
            if (entity == null)
            {
                entity = mSelection.FirstTeamMember as IInventoryVisualEntity;
            }

            if (entity == null)
            {
                Logger.Debug.Warning("No valid visual entity found to open inventory");
                // Returns after the layout object was created and the team was switched, and these
                // are not undone here.
                return;
            }

            var highLayer = mUiManager.GetLayer(PrivivioUILayerId.High);

            // Block scene except when we're resting (player can cancel resting with a mouse click)
            if (!isResting)
            {
                // Without a blocker, a mouse click on the scene can still cancel resting.
                mSceneBlocker = mUiManager.CreateSceneBlocker(PrivivioUILayerId.High);
            }

            mCharacterInventoryUI = new CharacterInventoryUI("Inventory", highLayer, entity, mInventoryLayout, mSelection, mGameworldInstance, mPaperdollManager, mInventoryManager, mInputManager, mAudioManager, isResting, true);

            // find the squad panel and put it above the scene blocker (if it exists)
            mSquadPanelObject = mUiManager.GetGameObject(SquadPanelUIController.NAME);
            // The old layer is stored so the squad panel can be moved back when the inventory
            // closes.
            if (mSquadPanelObject != null)
            {
                mOldSquadPanelLayer = mUiManager.GetLayerOfObject(mSquadPanelObject);
                highLayer.TransferObject(mSquadPanelObject);
            }

            // Hands closing back to this class, so all the teardown steps always run.
            mInventoryManager.SetInventoryCloseAction(() => CloseInventory());

            // The input map depends on trade or rest: resting, the world map, or a trade.
            if (mInventoryManager.HasSecondParticipant())
            {
                if (isResting)
                {
                    mInputHandle = mInputManager.PushMap(InventoryInputMaps.Resting);
                }
                else if (mGameworldInstance.LevelInformations.IsWorldMap)
                {
                    mInputHandle = mInputManager.PushMap(InventoryInputMaps.Inventory);
                }
                else
                {
                    mInputHandle = mInputManager.PushMap(InventoryInputMaps.InventoryTrade);
                }
            }
            else
            {
                mInputHandle = mInputManager.PushMap(InventoryInputMaps.Inventory);
            }
            mInputManager.SetSimulatedCursorVisible(false);
	        mCameraController.IsBorderScrollingEnabled = false;
            SelectFirstElement();

			// Publishing this event makes On push the inventory state, so the UI must be fully
			// built first.
			using (var eventPublisher = new EventPublisher(mGameworldInstance.MetaSystemsContext.EventSystem))
			{
				eventPublisher.PublishEvent(new InventoryOpenedEvent());
			}
		}

        /// <summary>
        /// Closes the inventory.
        /// Done here as it is the only place that can do it, if anywhere else, the inventory display might be
        /// left in a corrupted state, without this controller being aware of it.
        /// </summary>
        public virtual bool CloseInventory()
        {
            if (mCharacterInventoryUI == null)
            {
                return false;
            }

            /*
             * >> Destroy in correct order for no crash (layer cleanup) <<
             * - CharacterInventoryUI
			 * - SceneBlocker
             * - layoutView (prefab)
             * - resetting squad panel
             */
	        mCharacterInventoryUI.Dispose();
	        // Cleared at once so that IsInventoryOpen turns false and a second close returns
	        // false.
	        mCharacterInventoryUI = null;

	        if(mSceneBlocker != null)
	        {
				UnityEngine.Object.Destroy(mSceneBlocker.gameObject);
				mSceneBlocker = null;
	        }

            if (mInventoryLayout != null)
            {
                UnityEngine.Object.Destroy(mInventoryLayout);
                mInventoryLayout = null;
            }

            if (mSquadPanelObject != null)
            {
                mOldSquadPanelLayer.TransferObject(mSquadPanelObject);
            }

            if (mSwitchTeam)
            {
                ResetBattleTeam();
            }

            // Pops the map pushed by OpenInventory; SetInputMap then sets the map for the current
            // state again.
            mInputManager.PopMap(mInputHandle);
            mInventoryManager.Reset();
            mInputManager.SetSimulatedCursorVisible(true);
            mCameraController.IsBorderScrollingEnabled = true;
            SetInputMap();

			// Makes On pop the inventory state that was pushed when the inventory opened.
			using (var eventPublisher = new EventPublisher(mGameworldInstance.MetaSystemsContext.EventSystem))
			{
				eventPublisher.PublishEvent(new InventoryClosedEvent());
			}

			return true;
        }
        #endregion

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public override void Dispose()
        {
            if(mCampaignViewModel != null)
            {
                mCampaignViewModel.Dispose();
            }

            if(mCharacterInventoryUI != null)
            {
                mCharacterInventoryUI.Dispose();
            }

            // Unregistered before the UI manager is disposed, so no later inventory event reaches
            // torn-down state.
            mGameworldInstance.MetaSystemsContext.EventSystem.Unregister(this);

            mUiManager.Dispose();

            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;

            if (mGlyphBarUiController != null)
            {
                mGlyphBarUiController.Dispose();
            }

            base.Dispose();
        }

        /// @EndDefinition


        /// <summary>
        /// Selects the first element.
        /// This is used in case of controller usage, to ensure that valid first state.
        /// </summary>
        /// @Definition{CharacterInventory/InventoryUIHandler/SelectFirstElement}
        public void SelectFirstElement()
        {
            if (IsInventoryOpen())
            {
                mCharacterInventoryUI.SelectFirstSelectableUIElement();
            }
        }
        /// @EndDefinition

        /// <summary>
        /// Called when the active entity changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            mInputManager.Glyphs.Update();
        }

        /// <summary>
        /// Determines whether [is inventory open].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is inventory open]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsInventoryOpen()
        {
            return mCharacterInventoryUI != null;
        }

        /// <summary>
        /// Sets the battle team.
        /// </summary>
        protected virtual void SetBattleTeam()
        {
        }

        /// <summary>
        /// Resets the battle team.
        /// </summary>
        protected virtual void ResetBattleTeam()
        {
        }

        #region Ingame toggle

        /// <summary>
        /// Opens the options menu.
        /// </summary>
        /// @Definition{MissionEndResultWindow/CombatHandler/OpenOptions}
        protected void OpenOptionsMenu()
        {
            // No options menu while busy, during an AI turn, or within one second of the loot
            // window closing.
            if(mSelection.IsBusy.Value || mGameworldInstance.Simulation.CurrentGroup.IsAIControlled || Time.time - mGameworldInstance.LootWindowClosingTime < 1f)
            {
                return;
            }

			// The skill activation runs inside a visualization unit for the game world.
			using (new VisualizationUnitPublisher(mGameworldInstance))
			{
                var user = mSelection.FirstOwnedMember;
                if (user != null)
                {
                    // Opening and closing the options menu are done by activating fixed skill ids
                    // for the first owned member; with no owned member nothing happens.
                    mSelection.MissionCommands.ActivateSkill(GameLogicIDs.Activities.OpenOptionsMenu,
                        user,
                        user.GetAgentGridPosition(),
                        targetEntity: null,
                        executingEntity: null);
                }
			}
        }
        /// @EndDefinition

        /// <summary>
        /// Closes the options menu.
        /// </summary>
        protected void CloseOptionsMenu()
        {
            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                var user = mSelection.FirstOwnedMember;
                if (user != null)
                {
                    mSelection.MissionCommands.ActivateSkill(GameLogicIDs.Activities.CloseOptionsMenu,
                        user,
                        user.GetAgentGridPosition(),
                        targetEntity: null,
                        executingEntity: null);
                }
            }
        }
        #endregion
		#region State Events

        protected abstract StateMachine.AUserInterfaceState CreateInventoryState();
		protected abstract void SetupStates();
		protected abstract void GotoFirstState();
		protected abstract void SetInputMap();

        /// <summary>
        /// Called when the inventory has been opened.
        /// </summary>
        /// <param name="eventData">The <see cref="InventoryOpenedEvent" /> instance containing the event data.</param>
        public void On(InventoryOpenedEvent eventData)
        {
            // Records the state that was current before the inventory state is pushed on top of
            // it.
            mStateBeforeInventory = mStateMachine.CurrentState.Value;
            mStateMachine.PushState(mStateInventory);
        }

        /// <summary>
        /// Called when the inventory has been closed.
        /// </summary>
        /// <param name="eventData">The <see cref="InventoryClosedEvent" /> instance containing the event data.</param>
		public void On(InventoryClosedEvent eventData)
        {
			// Assumes a matching open event pushed the inventory state.
			mStateMachine.PopState();
        }
		#endregion
    }
}
