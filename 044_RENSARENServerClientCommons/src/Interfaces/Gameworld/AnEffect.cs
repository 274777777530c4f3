/*
 * Root of these effects: a serializable object built with an id that applies itself to
 * ActivityParameters through ApplyTo.
 */
using Dalvevio.GameLogic.Effects;


namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class AnEffect : ASerializableObject, IEffect<ActivityParameters>
    {
        public abstract void ApplyTo(ActivityParameters activityParameters);

        protected AnEffect(ulong id) : base(id)
        {
        }
    }
}
