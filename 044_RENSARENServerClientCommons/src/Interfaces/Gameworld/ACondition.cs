using Dalvevio.GameLogic.Framework;
using System.Diagnostics.CodeAnalysis;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld {
    /// <summary>
    /// Conditions express rules about gameworld objects and a currently observed <see cref="IActivity"/>
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    public abstract class ACondition : ASerializableObject, ICondition<ActivityParameters> {
        
        /// <summary>
        /// Determines whether the condition is fulfilled by the specified context.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <returns>
        /// 	<c>true</c> if this instance is fulfilled by the specified context; otherwise, <c>false</c>.
        /// </returns>
        public abstract bool IsFulfilledBy(ActivityParameters context);
        
        /// <summary>
        /// The id passed here identifies the concrete condition type to the serializable base.
        /// </summary>
        protected ACondition(ulong id) : base(id) {
                    }
    }
}
