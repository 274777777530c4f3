/*
 * Read-only description of one playable character shared by server and client: display texts,
 * hitpoints, movement range, aether, skills, skins, faction and presentation assets.
 * ICharacterDataExtractor.ExtractCharacters returns these, and IDataExtractors exposes that
 * extractor.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ICharacterData {
        ulong Id { get; }
        string DisplayName { get; }
        string Description { get; }
        string LongDescription { get; }
        string Statement { get; }
        string Role { get; }
        string RotationWelcomeTitle { get; }
        string RotationWelcomeDescription { get; }
        string RotationDismissalTitle { get; }
        string RotationDismissalDescription { get; }
        string RotationDismissalKickButtonText { get; }
        string Icon { get; }
        int Hitpoints { get; }
        int MovementRange { get; }
        int MaxAether { get; }
        AetherValue InitialAether { get; }
        bool IsAvailable { get; }
        /// <summary>
        /// DefaultSkill, SuperSkill and UltiSkill are separate ISkillData references next to this
        /// array, and nothing here says whether they also appear in it.
        /// </summary>
        ISkillData[] Skills { get; }
        IVisualizationData VisualizationData { get; }
        /// <summary>
        /// This is a sequence of pairs, not a dictionary as in ICoreData.IconViews, so keys need
        /// not be unique and finding one means a scan.
        /// </summary>
        IEnumerable<KeyValuePair<string, Rectangle>> IconViews { get; }
        IFactionData Faction { get; }
        RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop.ThankYouPresentationData ThankYouData { get; }
        string ShopIdentifier { get; }
        ISkillData DefaultSkill { get; }
        string InternalName { get; }
        ISkillData SuperSkill { get; }
        ISkillData UltiSkill { get; }
        bool IsAvailableInTutorial { get; }
        /// <summary>
        /// The property has no setter, but whoever gets the List can still change its contents.
        /// </summary>
        List<int> ScoreIds { get; }
        ISkinData DefaultSkin { get; }
        string RoleDescription { get; }
        float HealthStrength { get; }
        float DamageStrength { get; }
        float MovementStrength { get; }
        IEnumerable<ISkinData> Skins { get; }
        string BackgroundTexture { get; }
        string SkinLockText { get; }
        string CardFrameTexture { get; }
    }
}
