using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    ///     An effect that is applied to the source of the skill.
    /// </summary>
    public abstract class ASourceEffect: ACompositeEffect
    {
        /// <summary>
        ///     Initializes a new instance of <see cref="ASourceEffect" />.
        /// </summary>
        /// <param name="id">The ID of the effect.</param>
        protected ASourceEffect(ulong id) : base(id) { }

        /// <summary>
        ///     Gets the adapter for the composite.
        /// </summary>
        protected override IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter
        {
            get
            {
                // Source effects always resolve their composite through the shared source adapter,
                // so subclasses act on the skill's user and not on its target.
                return SourceAdapter.Instance;
            }
        }
    }
}
