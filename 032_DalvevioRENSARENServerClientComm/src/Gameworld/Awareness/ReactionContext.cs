/*
 * Holds what a reaction needs: an activity, a condition over ActivityParameters, the parameters
 * themselves, a name and an optional Action. The constructor sets every field once, and the fields
 * are readonly.
 */
using System;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Awareness
{
    public class ReactionContext
    {
        public readonly Activity Activity;
        public readonly ICondition<ActivityParameters> Condition;
        public readonly string Name;
        public readonly ActivityParameters Parameters;
        /// <summary>
        /// Null when the constructor's optional argument is left out, so callers must check it
        /// before invoking.
        /// </summary>
        public readonly Action BeforeReaction;

        public ReactionContext(ActivityParameters parameters, ICondition<ActivityParameters> condition, Activity activity, string name, Action beforeReaction = null)
        {
            Name = name;
            BeforeReaction = beforeReaction;
            this.Parameters = parameters;
            this.Activity = activity;
            this.Condition = condition;
        }
    }
}
