/*
 * Compares a status value on the gameworld's environment entity against a fixed threshold.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class GameWorldStatusValueGreaterThanCondition : ISourceCondition
    {
        /// <summary>
        /// Selects which status value of the environment entity is read, while Value is the
        /// exclusive threshold.
        /// </summary>
        public int StatusValueID { get; set; }
        public int Value { get; set; }
        [UsedImplicitly]
        public GameWorldStatusValueGreaterThanCondition() { }

        public bool IsFulfilledBy(ActivityParameters context)
        {
            var environmentEntity = context.GameworldInstance.EnvironmentEntity;
            // The comparison is strictly greater: with Value 3, a status of 3 fails and 4 passes.
            // A missing status value falls back to the default of GetStatusValueOrDefault.
            return environmentEntity.GetStatusValueOrDefault(StatusValueID) > Value;
        }
    }
}
