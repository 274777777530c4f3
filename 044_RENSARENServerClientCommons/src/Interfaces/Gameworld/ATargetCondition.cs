using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Convenience base class for write condition description types that operator on the <see cref="ActivityParameters.Target"/> object.
    /// </summary>
    public abstract class ATargetCondition : ACompositeCondition
    {
        /// <summary>
        /// Every subclass checks the activity's target; the shared TargetAdapter instance is
        /// returned each time.
        /// </summary>
        protected override IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter
        {
            get { return TargetAdapter.Instance; }
        }

        protected ATargetCondition(ulong id) : base(id)
        {
        }
    }
}
