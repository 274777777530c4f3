/*
 * Pairs an aether shell's skill data with an int amount.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IAetherShellItem
    {
        ISkillData AetherShell { get; }
        int Amount { get; }
    }
}
