/*
 * Removes a fixed set of faction ids from the target node's NodeLockComponent.LockedFactions, then
 * shows a world map node update for the target. ApplySingleStateChange leaves the node untouched
 * when no factions were given or the target has no lock component. It returns Continue on every
 * path.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class UnlockNodeCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Taken from the params argument. Calling the constructor with only a target gives an
        /// empty array, which skips the removal.
        /// </summary>
        private readonly int[] mUnlockedFactions;

        public UnlockNodeCalculationResult(Entity target, params int[] unlockedFactions) : base(target)
        {
            mUnlockedFactions = unlockedFactions;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            if (mUnlockedFactions.IsEmpty())
            {
                return ControlFlowResult.Continue;
            }

            NodeLockComponent nodeLockComponent;
            if (!Target.TryGetComponent(out nodeLockComponent))
            {
                return ControlFlowResult.Continue;
            }

            mUnlockedFactions.Apply(a => nodeLockComponent.LockedFactions.Remove(a));
            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateWorldMapNodeUpdateVisualizationItem(Target);
        }
    }
}
