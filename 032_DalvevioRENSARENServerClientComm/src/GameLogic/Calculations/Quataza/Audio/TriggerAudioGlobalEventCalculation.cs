/*
 * Collects global audio events, filled through Add or collection-initializer syntax, and wraps
 * them in a global-event result for the target entity.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Audio
{
    [fsIgnoreIEnumberable]
    public class TriggerAudioGlobalEventCalculation : ASharedEntityCalculation, IEnumerable
    {
        /// <summary>
        /// Serialized through fsProperty despite being private, and shared by reference with every
        /// result generated.
        /// </summary>
        [fsProperty] private List<AudioGlobalEvent> mEvents = new List<AudioGlobalEvent>();

        public void Add(AudioGlobalEvent @event)
        {
            mEvents.Add(@event);
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
           // Calculation parameters are not consulted; the same list goes out on every call.
           return new TriggerAudioGlobalEventCalculationResult(entity, mEvents);
        }

        public IEnumerator GetEnumerator()
        {
            return mEvents.GetEnumerator();
        }

    }
}
