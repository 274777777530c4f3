namespace RENSAREN.ServerClientCommons.Statistics
{
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Functional;
    using Interfaces.Gameworld;
    using Interfaces.Gameworld.Feedback;
    using Interfaces.Gameworld.VisualizationFeedback;

    /// <summary>
    /// A default implementation for an effect feedback parser.
    /// </summary>
    public class EffectFeedbackParser : IEffectFeedbackParser
    {
        /// <summary>
        /// The mandatory entity system
        /// </summary>
        private readonly IEntitySystem mEntitySystem;

        /// <summary>
        /// Initializes a new instance of the <see cref="EffectFeedbackParser"/> class.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        public EffectFeedbackParser(IEntitySystem entitySystem)
            : base()
        {
            mEntitySystem = entitySystem;
        }

        /// <summary>
        /// Gets the entity IDs of the damaged agents within a tick.
        /// </summary>
        /// <param name="feedback">The feedback to analyze.</param>
        /// <returns>A collection of damaged agents with the entity IDs as key, and the summed up damage as values.</returns>
        public IEnumerable<KeyValuePair<int, int>> GetDamagedAgents(IEffectFeedback feedback)
        {
            // Sums over every agent that has damage feedback, not only cores, so agents without a
            // CoreComponent are included here.
            var result = new Dictionary<int, int>(new AotCompatibleComparer<int>());
            // Flattens all time slices into one stream of entity/time-step pairs, so an entity hit
            // in several slices gets one summed entry.
            foreach (var kvp in feedback.TimeKeysToTimeSlices.SelectMany(timeslice => timeslice.Value))
            {
                // Only DamageEffectFeedback entries count; an entity whose steps carry no such
                // feedback never gets a key, so absent means no damage rather than zero.
                ExtractValue(result, kvp, (DamageEffectFeedback f) => f.DamageDone);
            }
            return result;
        }

        /// <summary>
        /// Gets the entity IDs and the summed up damage of all cores in a feedback.
        /// </summary>
        /// <param name="feedback">The feedback to analyze.</param>
        /// <returns>A collection of damages with the entity ID as key, and a DamageStatistic object as values.</returns>
        public IEnumerable<KeyValuePair<int, DamageStatistics>> GetDamagedCores(IEffectFeedback feedback)
        {
            var result = new Dictionary<int, DamageStatistics>(new AotCompatibleComparer<int>());
            foreach (var timeslice in feedback.TimeKeysToTimeSlices)
            {
                // Unlike GetDamagedAgents, this filters to entities with a CoreComponent before
                // summing, per slice, into the shared result.
                GetCoresFor(timeslice.Value).Apply(f => ExtractDamage(result, f));
            }
            return result;
        }

        /// <summary>
        /// Gets the entity IDs and the summed up damage of all cores in a feedback for a given timestep.
        /// </summary>
        /// <param name="feedback">The feedback to analyze.</param>
        /// <returns>A collection of damages with the entity ID as key, and a DamageStatistic object as values.</returns>
        public IEnumerable<KeyValuePair<int, DamageStatistics>> GetDamagedCores(Timeslice feedback)
        {
            var result = new Dictionary<int, DamageStatistics>(new AotCompatibleComparer<int>());
            // The same entity can appear once per time step, so ExtractDamage accumulates rather
            // than overwrites.
            GetCoresFor(feedback).Apply(f => ExtractDamage(result, f));
            return result;
        }

        /// <summary>
        /// Gets the entity IDs and the summed up amount of gained aether of all cores in a feedback.
        /// </summary>
        /// <param name="feedback">The feedback to analyze.</param>
        /// <returns>A collection with the entity ID as key, and the gained aether as values.</returns>
        public IEnumerable<KeyValuePair<int, int>> GetCoreAetherGains(IEffectFeedback feedback)
        {
            var result = new Dictionary<int, int>(new AotCompatibleComparer<int>());
            foreach (var timeslice in feedback.TimeKeysToTimeSlices)
            {
                // Each matching ReceivedAetherEffectFeedback adds its AetherReceived; for example
                // gains of 3 and 5 across two slices give 8 for that core.
                GetCoresFor(timeslice.Value).Apply(f => ExtractValue(result, f, (ReceivedAetherEffectFeedback fb) => fb.AetherReceived));
            }
            return result;
        }

        /// <summary>
        /// Gets the entity IDs and the summed up amount of gained aether of all cores in a feedback for a given timestep.
        /// </summary>
        /// <param name="feedback">The feedback to analyze.</param>
        /// <returns>A collection with the entity ID as key, and the gained aether as values.</returns>
        public IEnumerable<KeyValuePair<int, int>> GetCoreAetherGains(Timeslice feedback)
        {
            var result = new Dictionary<int, int>(new AotCompatibleComparer<int>());
            GetCoresFor(feedback).Apply(
                f => ExtractValue(result, f, (ReceivedAetherEffectFeedback fb) => fb.AetherReceived));
            return result;
        }

        /// <summary>
        /// Gets the entity IDs and the summed up amount of spent aether of all cores in a feedback.
        /// </summary>
        /// <param name="feedback">The feedback to analyze.</param>
        /// <returns>A collection with the entity ID as key, and the aether spent as values.</returns>
        public IEnumerable<KeyValuePair<int, int>> GetAetherSpent(IEffectFeedback feedback)
        {
            var result = new Dictionary<int, int>(new AotCompatibleComparer<int>());
            foreach (var timeslice in feedback.TimeKeysToTimeSlices)
            {
                // Spent aether is read from ConsumedRage on ConsumeAetherEffectFeedback; the sum
                // follows the same add-or-create rule as the other totals.
                GetCoresFor(timeslice.Value)
                    .Apply(f => ExtractValue(result, f, (ConsumeAetherEffectFeedback fb) => fb.ConsumedRage));
            }
            return result;
        }

        /// <summary>
        /// Gets the entity IDs and the summed up amount of spent aether of all cores in a feedback for a given timestep.
        /// </summary>
        /// <param name="feedback">The feedback to analyze.</param>
        /// <returns>A collection with the entity ID as key, and the aether spent as values.</returns>
        public IEnumerable<KeyValuePair<int, int>> GetAetherSpent(Timeslice feedback)
        {
            var result = new Dictionary<int, int>(new AotCompatibleComparer<int>());
            GetCoresFor(feedback)
                .Apply(f => ExtractValue(result, f, (ConsumeAetherEffectFeedback fb) => fb.ConsumedRage));
            return result;
        }

        /// <summary>
        /// Extracts the dying agents.
        /// </summary>
        /// <param name="feedback">The feedback to analyze.</param>
        /// <returns>A list of dying agents.</returns>
        public IEnumerable<int> GetDyingAgents(IEffectFeedback feedback)
        {
            System.Collections.Generic.List<int> dyings = new System.Collections.Generic.List<int>();
            foreach (var kvp in feedback.TimeKeysToTimeSlices)
            {
                // An agent is listed once per time step with any feedback at zero or below health,
                // so an agent reported dead in two slices appears twice; callers that need unique
                // IDs must deduplicate.
                dyings.AddMany(
                    from step in kvp.Value
                    where
                        step.Value.OfType<DamageEffectFeedback>().Any(
                            f => f.CurrentHealth <= 0)
                    select step.Key);

            }

            // The list is built eagerly, unlike the Timeslice overload, which returns a deferred
            // query evaluated each time it is enumerated.
            return dyings;
        }

        /// <summary>
        /// Extracts the dying agents.
        /// </summary>
        /// <param name="timeslice">The timeslice to analyze.</param>
        /// <returns>A list of dying agents.</returns>
        public IEnumerable<int> GetDyingAgents(Timeslice timeslice)
        {
            // Deferred query: the timeslice is read when the result is enumerated, so later
            // changes to it show up in the result.
            return
                from step in timeslice
                where
                    step.Value.OfType<DamageEffectFeedback>().Any(
                        f => f.CurrentHealth <= 0)
                select step.Key;
        }

        /// <summary>
        /// Extracs values from givern feedback.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="kvp">The key value pair to extract from.</param>
        /// <param name="extractorFunc">The extractor function - i.e. the lambda function that defines WHAT should be extracted from it (interpreting the correct feedback must, of course, be done by the caller).</param>
        /// <typeparam name="TFeedbackType">The type of the feedback</typeparam>
        private static void ExtractValue<TFeedbackType>(
            IDictionary<int, int> result, KeyValuePair<int, TimeStep> kvp, System.Func<TFeedbackType, int> extractorFunc)
        {
            // iterate all feedbacks of the combat feedback
            foreach (var feedback in kvp.Value.OfType<TFeedbackType>())
            {
                // add an entry or sum it up
                if (!result.ContainsKey(kvp.Key))
                {
                    // The first matching feedback seeds the entry so the total does not rely on a
                    // default value; an int sum can overflow silently on very large totals.
                    result[kvp.Key] = extractorFunc(feedback);
                }
                else
                {
                    // Later feedbacks for the same entity are added to the running total; for
                    // example 10 then 4 damage gives 14.
                    result[kvp.Key] = result[kvp.Key] + extractorFunc(feedback);
                }
            }
        }

        /// <summary>
        /// Preprocesses the <see cref="DamageStatistics"/> on a given entity id.
        /// </summary>
        /// <param name="result">The result dictionary.</param>
        /// <param name="kvp">The damage effect feedbacks for a given entity id.</param>
        private static void ExtractDamage(
            IDictionary<int, DamageStatistics> result, KeyValuePair<int, TimeStep> kvp)
        {
            // iterate all feedbacks of the combat feedback
            foreach (var feedback in kvp.Value.OfType<DamageEffectFeedback>())
            {
                // add an entry or sum it up
                if (!result.ContainsKey(kvp.Key))
                {
                    // The entry is created only once a DamageEffectFeedback exists, so cores with
                    // no damage are absent from the result.
                    result[kvp.Key] = new DamageStatistics();
                }

                // Damage is split by reason: DirectDamage counts as direct damage, AgentDied as damage
                // through agent death.
                result[kvp.Key].DirectDamage += feedback.Reason == StatisticsDamageReason.DirectDamage ? feedback.DamageDone : 0;
                // Feedback with any other reason adds zero to both totals but still creates the
                // entry above.
                result[kvp.Key].DamageThroughAgentDeath += feedback.Reason == StatisticsDamageReason.AgentDied ? feedback.DamageDone : 0;
            }
        }

        /// <summary>
        /// Gets the feedbacks of the cores only.
        /// </summary>
        /// <param name="slice">The timeslice of the feedbacks in a given timestep.</param>
        /// <returns>An <see cref="IEnumerable{KeyValuePair}"/> of the cores only.</returns>
        private IEnumerable<KeyValuePair<int, TimeStep>> GetCoresFor(Timeslice slice)
        {
            // Looks up each key in the entity system; the key must be an entity known to it, since
            // the indexer result is passed straight to HasComponent.
            return slice.Where(k => mEntitySystem.HasComponent<CoreComponent>(mEntitySystem[k.Key]));
        }
    }
}
