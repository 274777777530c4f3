/*
 * Immutable bundle of four totals, damage, heal, aether gained and aether lost, that the
 * visual-activity queries return, or that can be preset to override them.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.UnityCommons.Effects
{
    public class StatusValueChanges
    {
        public readonly Int32 Damage;
        public readonly Int32 Heal;

        public readonly Int32 AetherGain;
        public readonly Int32 AetherLoss;

        public StatusValueChanges(Int32 damage, Int32 heal, Int32 aetherGain, Int32 aetherLoss)
        {
            Damage = damage;
            Heal = heal;
            AetherGain = aetherGain;
            AetherLoss = aetherLoss;
        }
    }
}
