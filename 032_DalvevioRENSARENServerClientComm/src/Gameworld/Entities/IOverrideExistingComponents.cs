namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    /// <summary>
    /// Marks a component that replaces every component of its exact type already on the entity
    /// when it is added through the entity system, instead of being added beside them.
    /// </summary>
    public interface IOverrideExistingComponents
    {
    }
}
