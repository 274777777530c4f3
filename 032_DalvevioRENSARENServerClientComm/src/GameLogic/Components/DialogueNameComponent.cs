using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The name by which dialogues know an entity: the speaker and target names of conversations
    /// and the names the dialogue Lua code looks entities up by.
    /// </summary>
    public class DialogueNameComponent : IInstantiableComponent
    {
        public string Id { get; set; }

        public object Instantiate()
        {
            return new DialogueNameComponent
            {
                Id = Id
            };
        }
    }
}
