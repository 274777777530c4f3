/*
 * Looks up the champion rotation while the transition preloads, and times that lookup with
 * instrumentation. The result goes to two places: an internal promise that Execute later hands to
 * CheckAndShowRotationScenes, and context.RotationInformation for the main menu build.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared.DataTransferObjects;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Transitioning;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class ChampionRotationChangeStep : ITransitionStep<EnterMainMenuTransitionContext>
    {
        private readonly IInstrumentation mInstrumentation;
        /// <summary>
        /// Receives the rotation lookup result in Preload, so Execute can pass the same promise
        /// even when the scenes are shown later.
        /// </summary>
        private readonly Promise<RotationInformationDto> mPreloadResults = new Promise<RotationInformationDto>();

        public ChampionRotationChangeStep(IInstrumentation instrumentation)
        {
            mInstrumentation = instrumentation;
        }

        public void Dispose()
        {
        }

        public IPromise<Nothing> Preload(EnterMainMenuTransitionContext context)
        {
            // This scope is stopped only in the success callback, so a failed lookup leaves the
            // time scope open.
            mInstrumentation.StartTimeScope("MainMenu.ChampionRotationPreload");
            // The lookup result is forwarded unchanged into mPreloadResults, then turned into a
            // Nothing promise that stores the result on the context.
            return context.MetaUserInterfaceController.LookupChampionRotation()
                     .ForwardTo(mPreloadResults, v => v)
                     .ForwardToNothing(v =>
                      {
                          mInstrumentation.StopTimeScope("MainMenu.ChampionRotationPreload");
                          context.RotationInformation = v;
                      });
        }

        public void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // The controller decides whether rotation scenes are needed and is handed finished to
            // complete the step.
            context.MetaUserInterfaceController.CheckAndShowRotationScenes(mPreloadResults, finished);
        }
    }
}
