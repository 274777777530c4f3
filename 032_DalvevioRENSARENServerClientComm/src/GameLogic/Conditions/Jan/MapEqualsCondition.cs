/*
 * Passes when the current level's name equals MapName. The instance string.Equals is ordinal and
 * case-sensitive, and a null MapName yields false.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class MapEqualsCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public string MapName { get; set; }
        [UsedImplicitly]
        public MapEqualsCondition() { }

        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            return entityCalculationParameters.GameworldInstance.LevelInformations.Name.Equals(MapName);
        }
    }
}
