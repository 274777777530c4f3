/*
 * Template for effects that act on one composite. The sealed public ApplyTo resolves the composite
 * through the subclass's CompositeAdapter and forwards it, with the activity parameters, to the
 * protected ApplyTo.
 */
using Dalvevio.GameLogic.Framework;


namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class ACompositeEffect : AnEffect
    {
        protected abstract IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter { get; }

        /// <summary>
        /// Sealed so subclasses cannot bypass resolution. They choose the entity only by supplying
        /// CompositeAdapter.
        /// </summary>
        public sealed override void ApplyTo(ActivityParameters activityParameters)
        {
            ApplyTo(CompositeAdapter.ResolveComposite(activityParameters), activityParameters);
        }

        protected abstract void ApplyTo(IIdentifiableComposite composite, ActivityParameters context);

        protected ACompositeEffect(ulong id) : base(id)
        {
        }
    }
}
