/*
 * Builds achievement view models from static achievement data and keeps them current with the
 * achievement service. Create looks up the static entry by id, seeds the new view model with the
 * service's current state for that entry's ServiceId, and tracks it. The constructor subscribes to
 * the service's update and completion events. Each event is passed to every tracked view model
 * whose ServiceId matches. Release stops updates for one view model, and Dispose detaches both
 * event handlers and forgets all tracked models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression
{
    public class AchievementFactory : IAchievementFactory, IDisposable
    {
        private readonly AchievementContainer mAchievementStaticData;
        private readonly IPresentationData mPresentationData;
        private readonly IAchievementServiceAdapter mAchievementService;
        /// <summary>
        /// Only view models returned by Create and not yet released are here, so only they receive
        /// service events.
        /// </summary>
        private readonly ICollection<IAchievementViewModel> mViewModels = new List<IAchievementViewModel>();

        public AchievementFactory(AchievementContainer achievementStaticData, IPresentationData presentationData, IAchievementServiceAdapter achievementService)
        {
            mAchievementStaticData = achievementStaticData;
            mPresentationData = presentationData;
            mAchievementService = achievementService;

            mAchievementService.OnAchievementUpdated += OnAchievementChanged;
            mAchievementService.OnAchievementCompleted += OnAchievementChanged;
        }

        private void OnAchievementChanged(ServerClientCommons.Interfaces.Metagameplay.Progression.IAchievement achievement)
        {
            // All matches are updated, so two view models created for the same achievement both
            // receive the change.
            mViewModels
                .Where(v => v.ServiceId == achievement.ServiceId)
                .Apply(v => v.Update(achievement));
        }

        public IAchievementViewModel Create(ulong achievementId)
        {
            // An unknown id leaves achievement null, so Create returns null and tracks nothing.
            var achievement = mAchievementStaticData.FirstOrDefaultAotCompatible(data => data.Id == achievementId);
            IAchievementViewModel viewModel = null;
            if (achievement != null)
            {
                // Passes a do-nothing callback, and takes the initial state from the service via
                // the static entry's ServiceId.
                viewModel = AchievementViewModel.CreateAchievementViewModel(mAchievementStaticData, mPresentationData, GetAchievementForServiceId(achievement.ServiceId), () => {
                }, true);
            }
            if (viewModel != null)
                mViewModels.Add(viewModel);
            return viewModel;
        }

        private ServerClientCommons.Interfaces.Metagameplay.Progression.IAchievement GetAchievementForServiceId(long serviceId)
        {
            return mAchievementService.GetAchievement(serviceId);
        }

        public ServerClientCommons.Interfaces.Metagameplay.Progression.IAchievement GetAchievement(ulong achievementId)
        {
            // Resolves in two steps: static achievement id to ServiceId through the static data,
            // then ServiceId to the service's current achievement.
            return GetAchievementForServiceId(GetServiceId(achievementId));
        }

        private long GetServiceId(ulong achievementId)
        {
            return mAchievementStaticData.GetById(achievementId).ServiceId;
        }

        public void Release(IAchievementViewModel viewModel)
        {
            // Removing a view model that is not tracked leaves the list unchanged.
            mViewModels.Remove(viewModel);
        }

        public void Dispose()
        {
            // Both events use the same handler, so both must be detached to stop further callbacks
            // into this factory.
            mAchievementService.OnAchievementUpdated -= OnAchievementChanged;
            mAchievementService.OnAchievementCompleted -= OnAchievementChanged;
            mViewModels.Clear();
        }
    }
}
