/*
 * Target filter that accepts every target; one shared instance serves as the default filter, and
 * deserialization returns that same instance.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AllFilter : ITargetFilter
    {
        internal static readonly AllFilter Instance = new AllFilter();

        public static AllFilter CreateForDeserialization() { return Instance; }

        public bool IsAffected(IEntitySystem entitySystem, Agent source, Agent target)
        {
            return true;
        }

    }
}
