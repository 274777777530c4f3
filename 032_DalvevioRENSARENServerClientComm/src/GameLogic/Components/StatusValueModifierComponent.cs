using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Status value modifiers that apply to the owner as long as the component is on it: the
    /// status value system attaches them when the component is added and detaches them when it
    /// is removed.
    /// </summary>
    public class StatusValueModifierComponent : IInstantiableComponent
    {
        public List<StatusValueModifier> Modifier { get; set; } = new List<StatusValueModifier>();

        [UsedImplicitly]
        public StatusValueModifierComponent()
        { }

        /// <summary>
        /// The modifiers are shared with the template; the list is new.
        /// </summary>
        public object Instantiate()
        {
            return new StatusValueModifierComponent
            {
                Modifier = Modifier != null ? Modifier.ToList() : null
            };
        }
    }
}
