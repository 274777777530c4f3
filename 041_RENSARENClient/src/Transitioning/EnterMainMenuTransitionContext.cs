/*
 * Holds every dependency that the main-menu transition steps read, and passes them around as one
 * object. The constructor fills each get-only property once. RotationInformation is the one
 * property that is set later: ChampionRotationChangeStep sets it during preload, and
 * CreateMainMenuStep passes it to CreateMainMenu. The steps reach the controllers, view models,
 * configuration and platform flags they need through this object rather than holding their own
 * references.
 */
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using Dalvevio.Shop.Shared.DataTransferObjects;
using RENSAREN.Client.Interfaces;

namespace RENSAREN.Client.Transitioning
{
    /// <summary>
    /// Shared context type for ITransitionStep and ANonLoadingTransitioningStep implementations
    /// that take part in entering the main menu.
    /// </summary>
    public class EnterMainMenuTransitionContext
    {
        /// <summary>
        /// Each argument is stored unchanged in the property of the same name, and no argument is
        /// checked for null. The afterLogin flag is what lets LoginCommentatorStep tell a fresh
        /// login apart from other entries into the main menu.
        /// </summary>
        public EnterMainMenuTransitionContext(IStaticData staticData, IMetaGameplayInstance metaGameplayInstance,
                                              IMetaGameplayViewmodelFactory metaGameplayViewmodelFactory,
                                              IMetagameplayUserinterfaceFactory metaGameplayUserInterfaceFactory,
                                              IUpdateDispatcher updateDispatcher,
                                              IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
                                              IClientMasterImageViewModel masterImageViewModel,
                                              IMetaUserinterfaceController metaUserInterfaceController,
                                              IDailyQuestOverviewViewModel dailyQuestOverviewViewModel,
                                              bool afterLogin, IBuyFlowController buyFlowController,
                                              BaseConfiguration baseConfiguration, IRuntimePlatform runtimePlatform,
                                              IReactiveTutorialSystem reactiveTutorialSystem, ILoadingScreenManager loadingScreenManager)
        {
            // Assignments run in reverse parameter order, and none of them depends on another.
            LoadingScreenManager = loadingScreenManager;
            ReactiveTutorialSystem = reactiveTutorialSystem;
            RuntimePlatform = runtimePlatform;
            BaseConfiguration = baseConfiguration;
            BuyFlowController = buyFlowController;
            // Read by LoginCommentatorStep; when false, the login commentator line is skipped.
            AfterLogin = afterLogin;
            DailyQuestOverviewViewModel = dailyQuestOverviewViewModel;
            MetaUserInterfaceController = metaUserInterfaceController;
            MasterImageViewModel = masterImageViewModel;
            MetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            UpdateDispatcher = updateDispatcher;
            MetaGameplayUserInterfaceFactory = metaGameplayUserInterfaceFactory;
            MetaGameplayViewmodelFactory = metaGameplayViewmodelFactory;
            MetaGameplayInstance = metaGameplayInstance;
            StaticData = staticData;
        }

        /// <summary>
        /// Source of the achievement feature-unlock requirements, the player level table and the
        /// level presentation data that the steps look up.
        /// </summary>
        public IStaticData StaticData { get; private set; }

        public IMetaGameplayInstance MetaGameplayInstance { get; private set; }

        public IMetaGameplayViewmodelFactory MetaGameplayViewmodelFactory { get; private set; }

        public IMetagameplayUserinterfaceFactory MetaGameplayUserInterfaceFactory { get; private set; }

        public IUpdateDispatcher UpdateDispatcher { get; private set; }

        public IMetaGameplayCommunicationAdapter MetaGameplayCommunicationAdapter { get; private set; }

        public IBuyFlowController BuyFlowController { get; private set; }

        public IClientMasterImageViewModel MasterImageViewModel { get; private set; }

        /// <summary>
        /// Used by most steps to create, show and open the main menu, its scenes and its dialogs.
        /// </summary>
        public IMetaUserinterfaceController MetaUserInterfaceController { get; private set; }

        public IDailyQuestOverviewViewModel DailyQuestOverviewViewModel { get; private set; }

        public bool AfterLogin { get; private set; }

        /// <summary>
        /// Its IsRateDialogueEnabled flag must be true, together with the platform flag, before the
        /// rate dialog can appear.
        /// </summary>
        public BaseConfiguration BaseConfiguration { get; private set; }

        public IRuntimePlatform RuntimePlatform { get; private set; }

        public IReactiveTutorialSystem ReactiveTutorialSystem { get; private set; }

        /// <summary>
        /// Disposed by CloseLoadingScreenStep, after which it should not be used.
        /// </summary>
        public ILoadingScreenManager LoadingScreenManager { get; private set; }

        /// <summary>
        /// Unlike the other properties this one has a public setter, and it stays null until the
        /// champion rotation preload resolves. A CreateMainMenuStep that runs before that preload
        /// completes would pass null to CreateMainMenu.
        /// </summary>
        public RotationInformationDto RotationInformation { get; set; }
    }
}
