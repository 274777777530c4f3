using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Convenience base class to facilitate the derivation of standard fulfillment conditions
    /// Pattern: Template Pattern
    /// </summary>
    public abstract class ACompositeCondition : ACondition
    {
        /// <summary>
        /// <see cref="IContextToIdentifiableCompositeAdapter{TContext}"/> responsible for querying the context in a certain way to
        /// pass a relevant <see cref="IIdentifiableComposite"/> to <see cref="IsFulfilledBy(IIdentifiableComposite,IEntitySystem)"/>.
        /// </summary>
        protected abstract IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter { get; }

        /// <summary>
        /// Initializes the condition with the given <paramref name="id"/>.
        /// </summary>
        /// <param name="id"><see cref="ICondition"/></param>
        protected ACompositeCondition(ulong id) : base(id)
        {
        }

        /// <summary>
        /// Fixed order: the adapter picks the entity out of the context first, then the subclass
        /// tests it against the instance's entity system.
        /// </summary>
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return IsFulfilledBy(CompositeAdapter.ResolveComposite(context), context.GameworldInstance.EntitySystem);
        }

        /// <summary>
        /// Template method implemented in subclasses to work with the extracted <paramref name="composite"/>
        /// </summary>
        /// <param name="composite">The <see cref="IIdentifiableComposite"/> to work with.</param>
        /// <param name="entitySystem">The current instance's <see cref="IEntitySystem"/>.</param>
        protected abstract bool IsFulfilledBy(IIdentifiableComposite composite, IEntitySystem entitySystem);
    }
}
