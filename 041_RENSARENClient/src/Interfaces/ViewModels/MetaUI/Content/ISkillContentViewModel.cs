/*
 * Holds a skill's presentation data as settable properties: name, icon, description, category,
 * aether cost, range, damage, critical damage, strength and line of sight.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface ISkillContentViewModel {
        string Name { get; set; }
        int AetherCosts { get; set; }
        int AttackRange { get; set; }
        string Icon { get; set; }
        string Description { get; set; }
        bool LineOfSightRequired { get; set; }
        string Category { get; set; }
        int Damage { get; set; }
        int CriticalDamage { get; set; }
        /// <summary>
        /// Strength is the only float; the other numeric stats are integers.
        /// </summary>
        float Strength { get; set; }
    }
}
