/*
 * Holds a numeric reference and a name, both marked IgnoreInSavegame; Instantiate copies both
 * values unchanged into a new component.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class TemplateReferenceComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public int Reference { get; set; }

        [IgnoreInSavegame]
        public string Name { get; set; }

        [UsedImplicitly]
        public TemplateReferenceComponent ()
        {
        }

        public object Instantiate ()
        {
            return new TemplateReferenceComponent
            {
                Reference = Reference,
                Name = Name
            };
        }
    }
}
