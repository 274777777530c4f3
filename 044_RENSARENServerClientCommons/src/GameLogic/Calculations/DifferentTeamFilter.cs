/*
 * Target filter that accepts a target only when its team id differs from the source's; like
 * AllFilter, it uses one stateless instance that deserialization also returns.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class DifferentTeamFilter : ITargetFilter
    {
        internal static readonly DifferentTeamFilter Instance = new DifferentTeamFilter();

        public static DifferentTeamFilter CreateForDeserialization() { return Instance; }

        public bool IsAffected(IEntitySystem entitySystem, Agent source, Agent target)
        {
            return entitySystem.GetComponent<TeamComponent>(source).TeamID != entitySystem.GetComponent<TeamComponent>(target).TeamID;
        }

    }
}
