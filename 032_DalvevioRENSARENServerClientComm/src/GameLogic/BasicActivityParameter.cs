/*
 * Holds the data for one activity run: who executes it, its source and target entities, the target
 * tile and area, and its context.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class BasicActivityParameter
    {
        public Activity Activity;

        public ITriggerActivityContext ActivityContext;

        /// <summary>
        /// Stays at -1 until an id is assigned.
        /// </summary>
        public int ActivityId = -1;

        public Entity ExecutingEntity;

        public Entity Source;

        public Entity Target;

        public int TargetAreaId;

        public IntVector2D TargetPosition;
    }
}
