using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    /// <summary>
    /// The shape of a skill's attack pattern as SkillDataBuilder reads it from the pre-calculation.
    /// </summary>
    public class AttackPatternData : IAttackPatternData
    {
        public AttackPatternType Type { get; internal set; }
        public bool LineOfSightRequired { get; internal set; }
        public int Width { get; internal set; }
    }
}
