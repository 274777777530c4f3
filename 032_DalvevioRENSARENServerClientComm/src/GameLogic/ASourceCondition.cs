/*
 * Base for source conditions: subclasses decide from the activity parameters whether the condition
 * holds, and the text form is the runtime type name.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public abstract class ASourceCondition : ISourceCondition
    {
        public abstract bool IsFulfilledBy(ActivityParameters activityParameters);

        [UsedImplicitly]
        protected ASourceCondition()
        {
        }

        public override string ToString()
        {
            return this.GetType().Name;
        }
    }
}
