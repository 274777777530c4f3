/*
 * Holds one agent's character data as a composite of components.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using Dalvevio.Core.Compatibility;

    public class AgentData
    {
        public IComposite CharacterData { get; set; }
    }
}
