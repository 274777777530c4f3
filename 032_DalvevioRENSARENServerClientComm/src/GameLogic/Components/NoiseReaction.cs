using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// One reaction of an entity to a noise it hears. Activity runs the first time the noise is
    /// heard, RepeatedActivity every time, also when the noise repeats.
    /// </summary>
    public class NoiseReaction
    {
        public string Name { get; set; }

        public ICondition<ActivityParameters> Condition { get; set; }

        public Activity Activity { get; set; }

        public Activity RepeatedActivity { get; set; }

        /// <summary>
        /// Instant reactions run at once; the others are queued and run together.
        /// </summary>
        public bool ReactInstant { get; set; }

        [UsedImplicitly]
        public NoiseReaction()
        { }

        public override string ToString()
        {
            return $"{nameof(NoiseReaction)}('{Name}')";
        }
    }
}
