/*
 * Adds no members to AIdentifiableComponent; it gives that base a concrete type of its own to
 * attach.
 */
namespace RENSAREN.UnityCommons
{
    using UniqueComponentIdentifiers;

    public class UniqueGameObjectIdentifier : AIdentifiableComponent
    {
    }
}
