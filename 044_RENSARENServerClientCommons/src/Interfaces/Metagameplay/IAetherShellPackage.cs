/*
 * Declares read-only presentation and unlock data for a shell package: id, name, texts, textures,
 * icon, a ThankYouData value and an unlock requirement.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IAetherShellPackage
    {
        #region properties
        ulong Id { get; }

        string Icon { get; }

        string PackageContent { get; }

        string Description { get; }

        string Name { get; }

        ulong ThankYouData { get; }

        string RoleDescription { get; }

        string BackgroundTexture { get; }

        ulong UnlockRequirement { get; }

        string CardFrameTexture { get; }
        #endregion
    }
}
