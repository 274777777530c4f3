/*
 * Turns tutorial action data into runnable actions, one per action in a trigger. The constructor
 * fills a dictionary that maps each supported action data type to a converter lambda, and each
 * lambda builds the matching executable action from the shared window, mission and UI controllers.
 * GetTutorialActionsForTrigger looks up each action of a trigger by its runtime type and calls the
 * matching lambda. Set swaps the mission action receiver, and lambdas that read that field pick up
 * the new receiver on their next call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Tutorial.Actions;
using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

namespace RENSAREN.Client.Tutorial
{
    public class TutorialActionFactory : ITutorialActionFactory
    {
        private readonly IDynamicWindowController mDynamicWindowController;
        private readonly IScriptedMissionController mScriptedMissionController;
        private readonly IMetaTutorialUserInterfaceController mUiController;
        private IMissionTutorialActionReceiver mMissionTutorialActions;
        /// <summary>
        /// Keys are exact runtime types of action data, and values take the data plus the
        /// triggering element. The values are wrapped by ExecutableConverter so that typed lambdas
        /// fit one untyped signature.
        /// </summary>
        private readonly IDictionary<Type, Func<ITutorialAction, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement, IExecutableTutorialAction>> mExecutableConverters;

        public TutorialActionFactory(
            IDynamicWindowController dynamicWindowController,
            IScriptedMissionController scriptedMissionController,
            IMetaTutorialUserInterfaceController uiController,
            IMissionTutorialActionReceiver missionTutorialActions,
            BaseConfiguration configuration)
        {
            mExecutableConverters = new Dictionary<Type, Func<ITutorialAction, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement, IExecutableTutorialAction>>();

            mDynamicWindowController = dynamicWindowController;
            mScriptedMissionController = scriptedMissionController;
            mUiController = uiController;
            // This field is not readonly because Set may replace it after construction.
            mMissionTutorialActions = missionTutorialActions;

            AddConveter<PauseGameTutorialAction>(
                (action, triggerableElement) => new PauseGameAction(0.05f));

            AddConveter<StartScriptedMissionTutorialAction>(
                (action, triggerableElement) => new StartScriptedAction(
                    action.ScriptedMissionId,
                    mScriptedMissionController));

            // Only some converters pass the triggering element on; the others ignore it.
            AddConveter<OpenWindowTutorialAction>(
                (action, triggerableElement) => new OpenWindowAction(
                    action.WindowId, 
                    action.DataId,
                    mDynamicWindowController, 
                    triggerableElement));

            AddConveter<NameChangeDialogTutorialAction>(
                (action, element) => new OpenNameChangeWindowAction(
                    mUiController, 
                    action.TriggerCallback));

            AddConveter<CloseShopTutorialAction>(
                (action, element) => new CloseShopWindowAction(
                    mUiController));

            AddConveter<PlaySoundTutorialAction>(
                (action, element) => new PlaySoundAction(
                    action.ResourcePath));

            AddConveter<PlayCommentatorTutorialAction>(
                (action, element) => new PlayCommentatorAction(
                    action.CommentatorClipPath));

            AddConveter<ExciteAudienceTutorialAction>(
                (action, element) => new ExciteAudienceAction(
                    action.BaseExcitementLevel));

            AddConveter<AudienceTutorialAction>(
                (action, element) => new AudienceAction(
                    action.Action));

            // The lambda reads the field each time it runs, not when it is registered, so a
            // receiver given later through Set reaches every action converted after that call.
            AddConveter<SetAnimationStateIntTutorialAction>(
                (action, element) => new SetAnimationStateIntAction(
                    mMissionTutorialActions,
                    action.CharacterTemplateId,
                    action.Parameter,
                    action.Value));

            AddConveter<SetIntroStateIntTutorialAction>(
                (action, element) => new SetIntroStateIntAction(
                    mMissionTutorialActions,
                    action.Parameter,
                    action.Value));

            AddConveter<OpenCouponSceneTutorialAction>(
                (action, element) => new OpenCouponSceneAction(
                    uiController, 
                    action, 
                    element));

            AddConveter<ShowAvailableEulasTutorialAction>(
                (action, element) => new ShowAvailableEulasAction(
                    mDynamicWindowController,
                    action,
                    element,
                    configuration));
        }

        /// <summary>
        /// Select is lazy, so nothing is converted and no DataException is thrown until the result
        /// is enumerated. Each enumeration builds new action instances, so callers that walk the
        /// sequence twice get two separate sets.
        /// </summary>
        public IEnumerable<IExecutableTutorialAction> GetTutorialActionsForTrigger(TutorialTrigger trigger, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement triggerSource)
        {
            return trigger.TriggeredActions.Select(id => ConvertToExecutable(id, triggerSource));
        }

        /// <summary>
        /// Only affects converters that read mMissionTutorialActions, here the two animation-state
        /// and intro-state actions.
        /// </summary>
        public void Set(IMissionTutorialActionReceiver missionTutorialActionReceiver)
        {
            mMissionTutorialActions = missionTutorialActionReceiver;
        }

        private IExecutableTutorialAction ConvertToExecutable(ITutorialAction action, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement triggerableElement)
        {
            Func<ITutorialAction, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement, IExecutableTutorialAction> converter;
            // The lookup uses the exact runtime type, so a subclass of a registered data type
            // finds no converter and falls to the exception branch.
            if (mExecutableConverters.TryGetValue(action.GetType(), out converter))
            {
                return converter(action, triggerableElement);
            }
            else
            {
                // An unregistered action type fails the whole enumeration at that element, so
                // actions after it in the trigger are never built.
                throw new DataException(string.Format("Unsupported action {0}", action.GetType()));
            }
        }

        private void AddConveter<T>(Func<T, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement, IExecutableTutorialAction> converter) where T : ITutorialAction
        {
            // Dictionary.Add throws ArgumentException if the same type is registered twice, so
            // each action type may have only one converter.
            mExecutableConverters.Add (typeof(T), ExecutableConverter(converter));
        }

        private Func<ITutorialAction, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement, IExecutableTutorialAction> ExecutableConverter<T>(Func<T, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement, IExecutableTutorialAction> converter) where T : ITutorialAction
        {
            // The cast cannot fail for converters reached through ConvertToExecutable, because the
            // key they were stored under is typeof(T) and lookup matches the exact type.
            return (action, element) => converter((T)action, element);
        }
    }
}
