/*
 * An agent's template id and skin id.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public interface ICharacterInfo
    {
        int TemplateId { get; }
        ulong SkinId { get; }
    }
}
