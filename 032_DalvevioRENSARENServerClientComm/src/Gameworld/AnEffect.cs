/*
 * Base for effects that act on activity parameters; each subclass supplies ApplyTo and is built
 * through the protected parameterless constructor.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using Dalvevio.GameLogic.Effects;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    public abstract class AnEffect : IEffect<ActivityParameters>
    {
        [UsedImplicitly]
        protected AnEffect()
        {
        }

        public abstract void ApplyTo(ActivityParameters activityParameters);
    }
}
