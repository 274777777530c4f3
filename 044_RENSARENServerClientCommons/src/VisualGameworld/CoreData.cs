/*
 * A plain record of a core, shaped like CharacterData without the skills, movement range, and
 * damage and movement strengths; only HealthStrength remains. It adds an AI captain name and
 * avatar. Every member is an auto-property, so nothing is computed or checked.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    /// <summary>
    /// A core as DefaultCoreDataExtractor puts it together from its agent template and presentation
    /// entry. Setters are internal, so outside this assembly it is read-only; what the extractor
    /// leaves unset stays at its default (ShopIdentifier is null).
    /// </summary>
    public class CoreData : ICoreData
    {
        public ulong Id { get; internal set; }
        public string DisplayName { get; internal set; }
        public string AICaptainName { get; internal set; }
        public string AICaptainAvatar { get; internal set; }
        public string Description { get; internal set; }
        public string Icon { get; internal set; }
        public int Hitpoints { get; internal set; }
        public int MaxAether { get; internal set; }
        public AetherValue InitialAether { get; internal set; }
        public bool IsAvailable { get; internal set; }
        public IVisualizationData VisualizationData { get; internal set; }
        /// <summary>
        /// A dictionary, unlike CharacterData's sequence of pairs, so each view name maps to
        /// exactly one rectangle.
        /// </summary>
        public IDictionary<string, Rectangle> IconViews { get; internal set; }
        public string Statement { get; internal set; }
        public IFactionData Faction { get; internal set; }
        public string Role { get; internal set; }
        public string LongDescription { get; internal set; }
        public string ShopIdentifier { get; internal set; }
        public RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop.ThankYouPresentationData ThankYouData { get; internal set; }
        public bool IsAvailableInTutorial { get; internal set; }
        public string InternalName { get; internal set; }
        public string RoleDescription { get; internal set; }
        public ISkinData DefaultSkin { get; internal set; }
        public float HealthStrength { get; internal set; }
        /// <summary>
        /// Skins and DefaultSkin are separate members, and nothing here ensures that the default is
        /// among the skins.
        /// </summary>
        public IEnumerable<ISkinData> Skins { get; internal set; }
        public string BackgroundTexture { get; internal set; }
        public string SkinLockText { get; internal set; }
        public string CardFrameTexture { get; internal set; }
    }
}
