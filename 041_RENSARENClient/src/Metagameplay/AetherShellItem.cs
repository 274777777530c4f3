/*
 * Pairs one skill data entry with a count; both can be read by anyone but set only from inside
 * this assembly.
 */
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Metagameplay
{
    public class AetherShellItem : IAetherShellItem
    {
        public ISkillData AetherShell { get; internal set; }

        public int Amount { get; internal set; }
    }
}
