/*
 * Read-only description of a core: display texts, hitpoints, aether, faction, skins and
 * presentation assets, plus an AI captain's name and avatar. Unlike ICharacterData it has no
 * skills, movement range, or damage and movement strength.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ICoreData {
        ulong Id { get; }
        string DisplayName { get; }
        string AICaptainName { get; }
        string AICaptainAvatar { get; }
        string Description { get; }
        string Icon { get; }
        int Hitpoints { get; }
        int MaxAether { get; }
        AetherValue InitialAether { get; }
        bool IsAvailable { get; }
        IVisualizationData VisualizationData { get; }
        /// <summary>
        /// Icon rectangles are looked up by name key here, where ICharacterData offers only a
        /// sequence of pairs.
        /// </summary>
        IDictionary<string, Rectangle> IconViews { get; }
        string Statement { get; }
        IFactionData Faction { get; }
        string Role { get; }
        string LongDescription { get; }
        string ShopIdentifier { get; }
        RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop.ThankYouPresentationData ThankYouData { get; }
        bool IsAvailableInTutorial { get; }
        string InternalName { get; }
        string RoleDescription { get; }
        ISkinData DefaultSkin { get; }
        float HealthStrength { get; }
        IEnumerable<ISkinData> Skins { get; }
        string BackgroundTexture { get; }
        string SkinLockText { get; }
        string CardFrameTexture { get; }
    }
}
