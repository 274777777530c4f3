/*
 * Passes when the context has at least one target workspace, so an empty target set fails.
 * Instance hands out one shared, lazily created object, while the public constructor still allows
 * separate ones.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetExistsCondition : ASourceCondition
    {
        private static TargetExistsCondition sInstance;
        public static TargetExistsCondition Instance => sInstance ?? (sInstance = new TargetExistsCondition());

        [UsedImplicitly]
        public TargetExistsCondition() : base() {}

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.TargetWorkspaces.Any();
        }
    }
}
