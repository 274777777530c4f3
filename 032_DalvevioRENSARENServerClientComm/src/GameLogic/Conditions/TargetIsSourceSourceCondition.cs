using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// Is fullfilled if every target is the source entity itself
    /// </summary>
    public class TargetIsSourceSourceCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // All() is true on an empty set, so having no targets also fulfils this.
            return context.TargetWorkspaces.All(entry => entry.Key.Id == context.Source.Id);
        }
    }
}
