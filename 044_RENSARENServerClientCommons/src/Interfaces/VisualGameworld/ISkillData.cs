/*
 * Read-only definition of a skill: texts, icon, damage, critical damage, aether cost, attack
 * range, targeting flags, attack pattern and category. ISkillDataExtractor returns one per
 * activity id.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ISkillData {
        ulong Id { get; }
        string Name { get; }
        string Description { get; }
        /// <summary>
        /// ThankYouData is a ulong here, while ICharacterData and ICoreData hold a
        /// ThankYouPresentationData object.
        /// </summary>
        ulong ThankYouData { get; }
        string Icon { get; }
        int Damage { get; }
        int CriticalDamage { get; }
        int AetherCosts { get; }
        int AttackRange { get; }
        bool IsAreaEffect { get; }
        bool TargetsTile { get; }
        bool IsAetherShell { get; }
        IAttackPatternData AttackPattern { get; }
        string UiAssistText { get; }
        IAetherShellCategory Category { get; }
        float Strength { get; }
        string BackgroundTexture { get; }
        bool HideIfNotOwned { get; }
        string CardFrameTexture { get; }
    }
}
