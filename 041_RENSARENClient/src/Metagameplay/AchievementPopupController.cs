/*
 * Shows achievement popups one at a time. Show first marks the achievement "Seen" for the account
 * through the achievement service and opens its popup once that request succeeds. If a popup is
 * already open or showing is paused, Show queues the achievement instead. AchievementShown clears
 * the busy flag when a window hides or an achievement has no view model, and passes the next
 * queued achievement back through Show. Pause holds new popups back, and Continue restarts the
 * queue.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.AchievementScene;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.Metagameplay
{
    public class AchievementPopupController : IAchievementPopupController
    {
        private readonly IMetaGameplayViewmodelFactory mViewmodelFactory;
        private readonly IMetagameplayUserinterfaceFactory mMetagameplayUserinterfaceFactory;
        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
        /// <summary>
        /// True from the moment Show sends the flag request until the window hides or the request
        /// fails; while it is set, Show only queues.
        /// </summary>
        private bool mIsWindowOpen;
        /// <summary>
        /// Set by Pause and cleared by Continue; while it is set, Show only enqueues.
        /// </summary>
        private bool mPaused;
        /// <summary>
        /// First-in, first-out list of achievements that arrived while a popup was busy or showing
        /// was paused.
        /// </summary>
        private readonly Queue<IAchievement> mAchievementsToShow = new Queue<IAchievement>();

        public AchievementPopupController(IMetaGameplayViewmodelFactory viewmodelFactory,
                                          IMetagameplayUserinterfaceFactory metagameplayUserinterfaceFactory, IAchievementServiceAdapter achievementServiceAdapter, IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter)
        {
            mViewmodelFactory = viewmodelFactory;
            mMetagameplayUserinterfaceFactory = metagameplayUserinterfaceFactory;
            mAchievementServiceAdapter = achievementServiceAdapter;
            mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
        }

        public void Show(IAchievement achievement)
        {
            if (!mIsWindowOpen && !mPaused)
            {
                const string seenFlag = "Seen";
                long achievementServiceId = achievement.ServiceId;
                mAchievementServiceAdapter
                    .SetFlag( mMetaGameplayCommunicationAdapter.AccountHash, achievementServiceId, seenFlag)
                    .Then( p =>
                    {
                        ShowInternal(achievement);
                    })
                    .OnError( p =>
                    {
                        // On failure the achievement is not shown and only the busy flag is
                        // cleared; entries already queued stay queued.
                        Logger.Warning("AchievementPopupController.Show(): An exception occured while setting flag \"{3}\" for Achievement with ID {4}: {0}:\n{1}\n----------- StackTrace -----------\n{2}", p.Error.GetType(), p.Error.Message, p.Error.StackTrace, seenFlag, achievementServiceId);
                        mIsWindowOpen = false;
                    });
                // Marks the controller busy right away, so Show calls that arrive before the flag
                // request returns are queued.
                mIsWindowOpen = true;
            }
            else
            {
                mAchievementsToShow.Enqueue(achievement);
            }
        }

        private void ShowInternal(IAchievement achievement)
        {
            var viewmodel = mViewmodelFactory.CreateAchievementPopupViewModel(achievement);
            // A null view model means this achievement gets no popup; AchievementShown moves
            // straight on to the next queued one.
            if (viewmodel == null)
            {
                Logger.Info("AchievementPopupController.ShowInternal(): Not showing notification for achievement with ID {0}", achievement.ServiceId);
                AchievementShown();
            }
            else
            {
                IAchievementScene window = mMetagameplayUserinterfaceFactory.CreateAchievementPopupScene();

                window.SetData(viewmodel);
                // The window disposes itself when hidden, and its Hidden event advances the queue.
                window.DisposeOnHide();
                window.Hidden += AchievementShown;
                window.Show();

                mIsWindowOpen = true;
            }
        }

        /// <summary>
        /// Clears the flag before calling Show, because Show checks it. Only one entry is dequeued,
        /// and Show queues it again if showing is paused.
        /// </summary>
        private void AchievementShown()
        {
            mIsWindowOpen = false;
            if (mAchievementsToShow.Count > 0) Show(mAchievementsToShow.Dequeue());
        }

        public void Pause()
        {
            mPaused = true;
        }

        /// <summary>
        /// Does nothing unless paused. If a popup is still open, its Hidden event drains the queue
        /// later; otherwise AchievementShown starts the next queued achievement now.
        /// </summary>
        public void Continue()
        {
            if (!mPaused)
                return;
            mPaused = false;
            if (mIsWindowOpen)
                return;
            AchievementShown();
        }
    }
}
