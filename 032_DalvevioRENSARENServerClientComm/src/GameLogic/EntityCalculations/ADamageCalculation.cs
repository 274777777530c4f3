/*
 * Base for damage calculations that offers one shared helper recording who last hit a target, from
 * where, with which selected item and whether the hit was a stealth kill, so later death handling
 * can read it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	
	public abstract class ADamageCalculation : AnEntityCalculation
	{
		public ADamageCalculation()
		{

		}

		/// <summary>
		/// Does nothing when the target has no LastAttackedByComponent; otherwise every field is
		/// overwritten, so only the most recent attacker is kept.
		/// </summary>
		protected static void UpdateDeathVariablesForTarget(EntitySystem entitySystem, Entity target, Entity source,
															IntVector2D sourcePosition, bool isStealthKill)
		{
			LastAttackedByComponent lastAttackedByComponent;
			if(!entitySystem.TryGetComponent(target, out lastAttackedByComponent))
				return;

			lastAttackedByComponent.LastAttacker = source;
			lastAttackedByComponent.LastAttackersPosition = (SerializableIntVector2)sourcePosition;
			CurrentSelectedItemComponent currentSelectedItem;
			lastAttackedByComponent.IsStealthKill = isStealthKill;
			// If the source has no selected item, the weapon is cleared.
			if(!source.TryGetComponent(out currentSelectedItem))
			{
				lastAttackedByComponent.LastAttackersWeapon = default(Entity);
				return;
			}

			// Stores the item entity the source currently has selected as the weapon.
			lastAttackedByComponent.LastAttackersWeapon = currentSelectedItem.Entity;
		}
	}
}
