using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The name of an entity, a localization key for most entities; Entity.ToString shows it.
    /// </summary>
    public class NameComponent : IInstantiableComponent
    {
        public string Name { get; set; }

        public object Instantiate()
        {
            return new NameComponent
            {
                Name = Name
            };
        }
    }
}
