/*
 * Runs the level-up flow on entry to the main menu. Execute builds a player level lookup and a
 * reward visitor, then calls HandleLevelUp. While the lazily created level-up handler reports that
 * a level-up is possible with the delayed rewards, HandleLevelUp applies it and shows a level-up
 * scene. Closing that scene calls HandleLevelUp again, so consecutive level-ups are shown one
 * scene at a time. When no level-up remains, the rest of the delayed rewards are applied, the full
 * main menu is shown, and finished is called.
 */
using System;
using System.Linq;
using TormeTo.Logging;
using Dalvevio.AccountSystem.Interfaces;
using RENSAREN.Client.Interfaces.Transitioning;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpScene;
using RENSAREN.Client.UserInterface.MissionEndScreen;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay.Progression;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class HandleLevelUpStep : ANonLoadingTransitioningStep<EnterMainMenuTransitionContext>
    {
        /// <summary>
        /// Applies rewards to account data; it is shared by the level-up handler, the scene view
        /// model and the final apply of delayed rewards.
        /// </summary>
        private ClientMissionRewardVisitor mAccountMetaDataRewardVisitor;
        /// <summary>
        /// Created on first use by GetLevelUpHandler and then reused for every later call on this
        /// instance.
        /// </summary>
        private ILevelUpHandler mLevelUpHandler;
        private PlayerLevelDataLookup mPlayerLevelDataLookup;

        public override void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // The lookup and the reward visitor must exist before GetLevelUpHandler is first
            // called, because the handler is built from both.
            mPlayerLevelDataLookup =
                new PlayerLevelDataLookup(context.StaticData.StaticMetagameplayData.PlayerLevels);

            CreateRewardVisitor(context);

            HandleLevelUp(context, finished);
        }

        private void CreateRewardVisitor(EnterMainMenuTransitionContext context)
        {
            var metaMissionGameplayController = new MetaMissionGameplayController(context.MetaGameplayInstance.AccountMetaDataController,
                                                                                  context.MetaGameplayInstance.InventoryController,
                                                                                  context.MetaGameplayInstance.LoadoutController);
            mAccountMetaDataRewardVisitor = new ClientMissionRewardVisitor(context.MetaGameplayInstance.AccountMetagameplayData,
                                                                                    metaMissionGameplayController);
        }

        private void HandleLevelUp(EnterMainMenuTransitionContext context, Action onFinishedLevelUpCallback)
        {
            // The adapter is asked to check for a level-up before the handler decides whether one
            // can be applied.
            context.MetaGameplayCommunicationAdapter.CheckForLevelUp();

            // True starts one round of the loop: apply the level-up, show its scene, and re-enter
            // this method when the scene closes.
            if (GetLevelUpHandler(context).CanLevelUpWithDelayedRewards(context.MetaGameplayInstance.DelayedRewardRepository))
            {
                // The level-up is applied here, before the scene is built, and the view model then
                // reads the handler's LevelUpContext.
                GetLevelUpHandler(context).DoLevelUpWithDelayedRewards(context.MetaGameplayInstance.DelayedRewardRepository,
                                                                              mAccountMetaDataRewardVisitor);

                var levelUpScene = context.MetaGameplayUserInterfaceFactory.CreateLevelUpScene();
                var levelUpSceneViewModel =
                    CreateLevelUpSceneViewModel(mAccountMetaDataRewardVisitor, mPlayerLevelDataLookup,
                                                () => HandleLevelUp(context, onFinishedLevelUpCallback), context);

                // The scene is hidden, filled with its data and only then shown, so it never
                // appears without data.
                levelUpScene.Hide();
                levelUpScene.SetData(levelUpSceneViewModel, context.UpdateDispatcher,
                                     context.BuyFlowController.HardCurrencyBalanceViewModel);
                levelUpScene.Show();
            }
            else
            {
                // Delayed rewards that did not lead to a level-up are applied and removed before
                // the main menu is fully shown.
                context.MetaGameplayInstance.DelayedRewardRepository.DelayedRewards.ApplyAndDeleteAll(
                    mAccountMetaDataRewardVisitor);

                context.MetaUserInterfaceController.ShowMainMenuFull();

                // Reached only on the branch with no level-up, which ends the loop.
                onFinishedLevelUpCallback();
            }
        }

        private LevelUpSceneViewModel CreateLevelUpSceneViewModel(ClientMissionRewardVisitor accountMetaDataRewardVisitor,
                                                                  IPlayerLevelDataLookup playerLevelDataLookup,
                                                                  Action onFinishedLevelUpCallback, EnterMainMenuTransitionContext context)
        {
            var levelUpHandler = GetLevelUpHandler(context);
            // The scene presents the level being left, taken from OldLevel in the handler's
            // LevelUpContext.
            var oldPlayerLevelData = playerLevelDataLookup.GetPlayerLevelData(levelUpHandler.LevelUpContext.OldLevel);
            // Single throws if no presentation entry, or more than one, has the old level's Id.
            var levelPresentationData =
                context.StaticData.PresentationData.AllLevels.Single(p => p.Id == oldPlayerLevelData.Id);


            return new LevelUpSceneViewModel(accountMetaDataRewardVisitor,
                                             context.MetaGameplayInstance.DelayedRewardRepository,
                                             context.MetaGameplayInstance.AccountMetaDataViewModel,
                                             context.MetaGameplayViewmodelFactory.GetPlayerViewModel(),
                                             context.MasterImageViewModel, levelUpHandler.LevelUpContext,
                                             levelPresentationData,
                                             finishedAnimationCallback: () => context.MetaGameplayInstance.DelayedRewardRepository
                                                 .DelayedRewards.ApplyAndDeleteAll(accountMetaDataRewardVisitor),
                                             onCloseCallback: 
                                             (ILevelUpScene l) =>
                                             {
                                                     // The scene is disposed before the loop continues,
                                                     // so the next HandleLevelUp call builds a new scene.
                                                     l.Dispose();
                                                     onFinishedLevelUpCallback();
                                             });
        }

        private ILevelUpHandler GetLevelUpHandler(EnterMainMenuTransitionContext context)
        {
            // The handler is created once and cached, using the reward visitor and level lookup
            // that exist at that moment.
            return mLevelUpHandler ?? (mLevelUpHandler = new LevelUpHandler(
                                                     new ProgressionRewardProcessor(mAccountMetaDataRewardVisitor),
                                                     context.MetaGameplayInstance.AccountMetaDataController,
                                                     mPlayerLevelDataLookup, new StaticGameDataHelper()));
        }
    }
}
