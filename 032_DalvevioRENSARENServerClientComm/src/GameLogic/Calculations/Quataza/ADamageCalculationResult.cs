/*
 * Shared base for damage results. The constructor captures the source, target and executing
 * entity, the RNG, and the hit area looked up by id. It also starts an empty floating text in the
 * "Damage" style. AddFloatingTextDamage writes the damage line and ApplyDamage queues the
 * follow-up results. ApplyDamage reads the accumulated text, so the text has to be written before
 * ApplyDamage runs. ApplyDamage queues nothing when the target's StatusHealth is not above zero.
 */
using System;
using System.Text;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public abstract class ADamageCalculationResult : ACalculationResult
	{
		private const int StatusHealth = 458753;
		private const int StatusOverdamage = 458812;
		private const int StatusOverdamageValue = 458815;
		private const int StatusOverdamageOnCriticalValue = 458818;

		protected readonly Entity mSource;
		protected readonly Entity mTarget;
		protected readonly Entity mExecutingEntity;
		protected readonly IRandomNumberGenerator mRng;
		protected readonly TargetHitAreaComponent mTargetHitAreaComponent;
		protected readonly int mTargetAreaId;
		/// <summary>
		/// Starts false. It is only read when ApplyDamage passes it on to
		/// KilledTargetEffectsCalculationResult.
		/// </summary>
		protected bool mIsStealthKill;

		/// <summary>
		/// Accumulates text across calls; ApplyDamage reads the whole of it as one floating text.
		/// </summary>
		protected StringBuilder mFloatingText;

		protected string mFloatingTextStyle;

		public ADamageCalculationResult(Entity source, Entity target, Entity executingEntity, IRandomNumberGenerator rng, int targetAreaId) : base(target)
		{
			mSource = source;
			mTarget = target;
			mExecutingEntity = executingEntity;
			mRng = rng;
			mTargetAreaId = targetAreaId;
			// Resolved once here from mTargetAreaId, and later handed to
			// PostDamageCalculationQueueResult.
			mTargetHitAreaComponent = Target.GetTargetHitAreaComponent(mTargetAreaId);

			mFloatingText = new StringBuilder();
			mFloatingTextStyle = "Damage";
		}

		protected void ApplyDamage(int roundedDamage, CriticalHit criticalHit, IEventSystem eventSystem,
			ref LogicStateResult result)
		{
			if (Target.GetStatusValueOrDefault(StatusHealth, 0f) > 0)
			{
				if (Target.HasComponent<CanReceiveVisualDamageComponent>())
				{
					result.AddQueued(new FloatingTextCalculationResult(Target, mFloatingText.ToString(), mFloatingTextStyle, false));
				}

				// Queued as a negative delta: 12 damage queues -12 on StatusHealth.
				result.AddQueued(new StatusValueModificationResult(Target, StatusHealth, -roundedDamage));

				// The overdamage change is queued only for positive damage on a target that
				// already has StatusOverdamage. A critical hit takes its amount from
				// StatusOverdamageOnCriticalValue instead of StatusOverdamageValue.
				if (roundedDamage > 0 && Target.HasStatusValue(StatusOverdamage))
				{
					var currentStatusOverdamage = criticalHit != null
						? Target.GetStatusValueOrDefault(StatusOverdamageOnCriticalValue, 0f)
						: Target.GetStatusValueOrDefault(StatusOverdamageValue, 0f);

					result.AddQueued(new StatusValueModificationResult(Target, StatusOverdamage,
						currentStatusOverdamage));
				}

				// Targets with an InteractiveObjectStateComponent skip the post-damage step.
				if (!Target.HasComponent<InteractiveObjectStateComponent>())
				{
					result.AddQueued(new PostDamageCalculationQueueResult(mSource, Target, mExecutingEntity, criticalHit,
						mTargetHitAreaComponent, -roundedDamage, mRng));
				}

				// Queued whenever health was above zero, whatever the size of the damage.
				result.AddQueued(new KilledTargetEffectsCalculationResult(Target, mSource, mIsStealthKill));
			}
		}

		protected void AddFloatingTextDamage(int roundedDamage)
		{
			var totalHealth = Target.GetStatusValueOrDefault(StatusHealth, 0f);
			// The shown damage is capped at the remaining health: 30 damage against 12 health
			// shows "-12". Zero or less shows the blocked text and switches the style to Default.
			var appliedDamage = Math.Min(roundedDamage, totalHealth);
			if (appliedDamage > 0)
			{
				mFloatingText.Append(String.Format("-{0}", appliedDamage));
			}
			else
			{
				mFloatingText.Append(LocalizationManager.Translate("FloatingText.BlockedByArmor"));
				mFloatingTextStyle = "Default";
			}
		}
	}
}
