/*
 * Carries a list of global audio events from a calculation to the visualization layer.
 */
using System.Collections.Generic;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Audio
{
    public class TriggerAudioGlobalEventCalculationResult : ACalculationResult
    {

        /// <summary>
        /// Holds a reference to the caller's list, not a copy.
        /// </summary>
        private readonly List<AudioGlobalEvent> mEvents;

        public TriggerAudioGlobalEventCalculationResult(Entity entity, List<AudioGlobalEvent> events)
            : base(entity)
        {
            mEvents = events;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // Only the events reach the factory; unlike the game-object result, no target entity
            // is passed.
            return visualizationItemFactory.CreateTriggerAudioGlobalEventVisualizationItem(mEvents);
        }
    }
}
