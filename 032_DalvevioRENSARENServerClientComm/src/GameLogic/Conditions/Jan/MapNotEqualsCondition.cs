/*
 * Passes when the current level's name differs from MapName under ordinal, case-sensitive
 * string.Equals, so a null MapName always passes.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class MapNotEqualsCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public string MapName { get; set; }
        [UsedImplicitly]
        public MapNotEqualsCondition() { }

        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            return !entityCalculationParameters.GameworldInstance.LevelInformations.Name.Equals(MapName);
        }
    }
}
