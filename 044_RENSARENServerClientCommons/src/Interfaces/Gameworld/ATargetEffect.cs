/*
 * Composite effect base whose subclasses act on the composite that the shared
 * TargetAdapter.Instance resolves from the activity.
 */
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class ATargetEffect : ACompositeEffect
    {
        protected ATargetEffect(ulong id) : base(id)
        {
        }

        protected override IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter
        {
            get {
                return TargetAdapter.Instance;
            }
        }
    }
}
