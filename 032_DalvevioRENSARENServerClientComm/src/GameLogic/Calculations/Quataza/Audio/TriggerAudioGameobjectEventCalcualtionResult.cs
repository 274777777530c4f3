/*
 * Pairs a calculation step holding a list of game-object audio events with the result it produces;
 * the result hands the target entity and the events to the visualization factory. Add plus
 * IEnumerable lets instances be filled with collection-initializer syntax, and the list field is
 * serialized through fsProperty.
 */
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using System.Collections;
using System.Collections.Generic;
using FullSerializer;
using UnityEngine;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Audio
{
    public class TriggerAudioGameobjectEventCalcualtionResult : ACalculationResult
    {
        /// <summary>
        /// This is the same list instance the calculation passed in; no copy is made.
        /// </summary>
        private readonly List<AudioGameobjectEvent> mEvents;

        public TriggerAudioGameobjectEventCalcualtionResult(Entity entity, List<AudioGameobjectEvent> events)
            : base(entity)
        {
            mEvents = events;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // Target is the entity given to the base constructor.
            return visualizationItemFactory.CreateTriggerAudioGameobjectEventVisualizationItem(Target, mEvents);
        }
    }

    [fsIgnoreIEnumberable]
    public class TriggerAudioGameobjectEventCalculation : ASharedEntityCalculation, IEnumerable
    {
        /// <summary>
        /// Handed by reference to every result, so events added later are also visible through
        /// results already created.
        /// </summary>
        [fsProperty] private List<AudioGameobjectEvent> mEvents = new List<AudioGameobjectEvent>();

        public void Add(AudioGameobjectEvent @event)
        {
            mEvents.Add(@event);
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new TriggerAudioGameobjectEventCalcualtionResult(entity, mEvents);
        }

        /// <summary>
        /// Returns the list's enumerator directly, so modifying the list during enumeration throws.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return mEvents.GetEnumerator();
        }
    }
}
