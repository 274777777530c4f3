/*
 * Plays the shoot sound of the weapon used by a skill. It reads the WeaponDefinitionComponent from
 * the executing entity and, when its shoot event name is set, returns a game-object audio result
 * for that single event. If either the component or the event name is missing, an error is logged
 * and the result is null.
 */
using System.Collections.Generic;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Audio
{
    /// <summary>
    /// Kalkuklationsschritt zum Spielen eines Shoot sounds für die im Skill verwendete Waffe.
    /// Hinweis: der Schritt erfordert einen Schritt der vorab den Source entity identifiziert, z.B. ImplicitSpawnedEntityCalculation
    /// </summary>
    public class TriggerWeaponShootAudioEvent : ASharedEntityCalculation
    {

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {

            // Filled by TryGetComponent; valid only when that call returns true.
            WeaponDefinitionComponent weapon;


            // The weapon is looked up on ExecutingEntity, while the sound is emitted on Source,
            // not on the entity argument.
            if (calculationParameters.ExecutingEntity.TryGetComponent(out weapon))
            {
                // A null or empty event name is treated as absent.
                if (!string.IsNullOrEmpty(weapon.AudioShootEvent))
                {
                    // Source entity ist die Waffe bzw. Spawnen entity.
                    return new TriggerAudioGameobjectEventCalcualtionResult(calculationParameters.Source, new List<AudioGameobjectEvent>()
                    {
                        new AudioGameobjectEvent(weapon.AudioShootEvent)
                    });
                }
                else
                    Logger.Default.Error($"{nameof(TriggerWeaponShootAudioEvent)}.{nameof(ApplyTo)}(): Empty {nameof(WeaponDefinitionComponent.AudioShootEvent)} for {calculationParameters.ExecutingEntity}");
            }
            else
                Logger.Default.Error($"{nameof(TriggerWeaponShootAudioEvent)}.{nameof(ApplyTo)}(): No weapon definition component on {calculationParameters.ExecutingEntity}!");

            // Reached only after one of the two errors was logged.
            return null;
        }
    }
}
