/*
 * Fires one of two timeline events depending on whether the main target or the source has the
 * configured GameLogicId, then reports itself finished. GetCondition turns Type into a predicate
 * that captures env, and Execute applies that predicate to GameLogicId. FireEvent skips empty
 * event names.
 */
using System;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Utilities;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class ConditionalEventEffect : MonoBehaviour, IVisualEffect
    {
        public string EventToTriggerTrue;
        public string EventToTriggerFalse;
        public ConditionType Type;

        [GameLogicId(Allowed = typeof(ServerClientCommons.Interfaces.Gameworld.GameLogicIDs.TemplateIdentifiers))]
        public int GameLogicId;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters env = EffectHelper.ToParameters(programmingEnvironment);
            Func<int, bool> condition = GetCondition(env);
            // The int id is cast to ulong before it is compared with the entity's GameLogicId, so
            // both sides are compared as ulong.
            if (condition(GameLogicId))
                FireEvent(EventToTriggerTrue, owningTimeline);
            else
                FireEvent(EventToTriggerFalse, owningTimeline);
            owningTimeline.EffectFinished(this);
        }

        private void FireEvent(string eventToTrigger, ITimeline owningTimeline)
        {
            // A null or empty name means that branch fires no event; EffectFinished is still
            // called afterwards.
            if (!string.IsNullOrEmpty(eventToTrigger))
                owningTimeline.FireEvent(eventToTrigger);
        }

        private Func<int, bool> GetCondition(VisualActivityParameters env)
        {
            switch (Type)
            {
                case ConditionType.MainTargetIs:
                    return id => env.MainTarget.GameLogicId == (ulong)id;
                case ConditionType.SourceIs:
                    return id => env.Source.GameLogicId == (ulong)id;
                default:
                    // An unknown Type throws here, before any event is fired or EffectFinished is
                    // called.
                    throw new ArgumentOutOfRangeException("Unknown condition!");
            }
        }

        public void ResetAndDeactivate()
        {
        }

        public enum ConditionType
        {
            MainTargetIs,
            SourceIs
        }
    }
}
