/*
 * Decides whether the executing entity, treated as the weapon, allows stealth kills and writes the
 * answer to the activity's CanStealthKill flag. The flag is true when either the weapon's calibre
 * template or the weapon entity itself has a CanStealthKillComponent. With no executing entity the
 * flag is set to false, which clears any earlier true value.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class CanWeaponStealthKillCalculation :  ASourceCalculation
    {

        #region Public methods
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            var canStealthKill = false;
            Entity executingEntity = activityParameters.ExecutingEntity;
            IGameData gameData = activityParameters.GameworldInstance.StaticData.GameData;
            if (executingEntity != null)
            {
                // The calibre check runs first; the direct component check is evaluated only when
                // the calibre does not grant it.
                canStealthKill =
                    CanCalibreStealthKill(executingEntity, gameData)
                    || CanWeaponStealthKill(executingEntity);
            }

            activityParameters.CanStealthKill = canStealthKill;
        }

        private bool CanWeaponStealthKill(Entity executingEntity)
        {
            return executingEntity.HasComponent<CanStealthKillComponent>();
        }

        /// <summary>
        /// Any missing link counts as false: no WeaponDefinitionComponent, or no template
        /// registered for the calibre.
        /// </summary>
        private bool CanCalibreStealthKill(Entity weapon, IGameData gameData)
        {
            WeaponDefinitionComponent weaponDef;
            if (weapon.TryGetComponent(out weaponDef))
            {
                var calibre = weaponDef.Caliber;
                EntityTemplate calibreTemplate;
                if (gameData.EntityDefinitions.TryGetTemplate(calibre, out calibreTemplate))
                {
                    return calibreTemplate.HasComponent<CanStealthKillComponent>();
                }
            }

            return false;
        }
        #endregion
    }
}
