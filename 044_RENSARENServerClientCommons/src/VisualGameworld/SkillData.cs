/*
 * Carries one skill's descriptive, combat and presentation values as an ISkillData implementation.
 * Each property just returns its backing field, and every setter is internal, so only code in the
 * same assembly can fill in an instance while other assemblies can only read it. Nothing is
 * computed or checked here, so unassigned fields keep the language defaults: null for strings and
 * references, zero for numbers, false for flags.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    public class SkillData : ISkillData
    {
        /// <summary>
        /// The id and thankyou values are unsigned 64-bit, so they cannot hold negatives; the other
        /// numeric stats are signed ints apart from the float strength.
        /// </summary>
        private ulong id;
        private string name;
        private string description;
        private ulong thankyou;
        private string icon;
        private int damage;
        private int crit;
        private int costs;
        private int range;
        private bool aoe;
        private bool tile;
        private bool isAetherShell;
        /// <summary>
        /// The attack pattern and category are held as interface references and stay null until
        /// assigned.
        /// </summary>
        private IAttackPatternData pattern;
        private string assistText;
        private IAetherShellCategory category;
        private float strength;
        private string background;
        private bool hide;
        private string card;

        public ulong Id { get { return id; } internal set { id = value; } }
        public string Name { get { return name; } internal set { name = value; } }
        public string Description { get { return description; } internal set { description = value; } }
        public ulong ThankYouData { get { return thankyou; } internal set { thankyou = value; } }
        public string Icon{ get { return icon; } internal set { icon = value; } }
        public int Damage { get { return damage; } internal set { damage = value; } }
        public int CriticalDamage { get { return crit; } internal set { crit = value; } }
        public int AetherCosts { get { return costs; } internal set { costs = value; } }
        public int AttackRange { get { return range; } internal set { range = value; } }
        public bool IsAreaEffect { get { return aoe; } internal set { aoe = value; } }
        public bool TargetsTile { get { return tile; } internal set { tile = value; } }
        public bool IsAetherShell { get { return isAetherShell; } internal set { isAetherShell = value; } }
        public IAttackPatternData AttackPattern { get { return pattern; } internal set { pattern = value; } }
        public string UiAssistText { get { return assistText; } internal set { assistText = value; } }
        public IAetherShellCategory Category { get { return category; } internal set { category = value; } }
        public float Strength { get { return strength; } internal set { strength = value; } }
        public string BackgroundTexture { get { return background; } internal set { background = value; } }
        public bool HideIfNotOwned { get { return hide; } internal set { hide = value; } }
        public string CardFrameTexture { get { return card; } internal set { card = value; } }
    }
}
