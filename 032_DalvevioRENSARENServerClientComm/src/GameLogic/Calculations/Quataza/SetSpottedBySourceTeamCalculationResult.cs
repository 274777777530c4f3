/*
 * Records on the target that the source's team has spotted it. It adds the source's team ID to the
 * target's SpottedComponent, creating and attaching that component when the target has none yet.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetSpottedBySourceTeamCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;

        public SetSpottedBySourceTeamCalculationResult(Entity source, Entity target) : base(target)
        {
            mSource = source;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            TeamComponent teamComponent;
            // A source without a TeamComponent has no team to record, so the target is left
            // unchanged.
            if (!mSource.TryGetComponent(out teamComponent))
            {
                return ControlFlowResult.Continue;
            }
            int team = teamComponent.Team.ID;

            SpottedComponent spotted;
            if (!Target.TryGetComponent(out spotted))
            {
                // The collection initializer puts the team ID into the new component before it is
                // attached.
                entitySystem.AddComponent(Target, new SpottedComponent() { team });
                return ControlFlowResult.Continue;
            }

            spotted.Add(team);
            return ControlFlowResult.Continue;
        }
    }
}
