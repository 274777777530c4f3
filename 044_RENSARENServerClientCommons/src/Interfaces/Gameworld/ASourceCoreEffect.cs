/*
 * Composite effect base whose subclasses act on the composite that the shared
 * SourceCoreAdapter.Instance resolves from the activity.
 */
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class ASourceCoreEffect : ACompositeEffect
    {
        protected ASourceCoreEffect(ulong id) : base(id)
        {
        }

        protected override IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter
        {
            get {
                return SourceCoreAdapter.Instance;
            }
        }
    }
}
