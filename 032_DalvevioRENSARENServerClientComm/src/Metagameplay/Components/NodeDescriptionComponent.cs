/*
 * Carries a node's Description text, which the savegame leaves out; Instantiate copies it, and the
 * class relies on the implicit parameterless constructor.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    [IgnoreForCoverage]
    public class NodeDescriptionComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public string Description { get; set; }

        public object Instantiate()
        {
            return new NodeDescriptionComponent
            {
                Description = Description
            };
        }
    }
}
