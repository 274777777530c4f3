/*
 * Composite effect base whose subclasses act on the composite that the shared
 * TargetCoreAdapter.Instance resolves from the activity.
 */
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class ATargetCoreEffect : ACompositeEffect
    {
        protected ATargetCoreEffect(ulong id) : base(id)
        {
        }

        protected override IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter
        {
            get {
                return TargetCoreAdapter.Instance;
            }
        }
    }
}
