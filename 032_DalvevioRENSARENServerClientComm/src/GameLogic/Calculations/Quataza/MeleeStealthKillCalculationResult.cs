/*
 * Scripts a melee kill as an ordered list of sub-results. The source workspace's IsStealthKill
 * flag picks either the stealth or the noisy sequence. Both start by stopping the target's
 * movement and setting its animation speed to 1, then interleave waits on the source's animation
 * events with timelines, audio and animator changes. The noisy path also records a local noise of
 * range 5 at the target and a being-hit bark. The stealth path plays a neckbreaker sound and a
 * death cry, and queues animator parameters for target stance, attack height and stealth kill
 * type.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class MeleeStealthKillCalculationResult : ACalculationResult
	{
		/// <summary>
		/// Kept whole because Source, SourceWorkspace, ExecutingEntity, TargetPosition and
		/// NoiseInformation are all read at apply time, not at construction.
		/// </summary>
		readonly ICalculationParameters mParameters;
		readonly int mSkillId;

		public MeleeStealthKillCalculationResult(Entity target, ICalculationParameters parameters, int skillId) : base(target)
		{
			mParameters = parameters;
			mSkillId = skillId;
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			// Each branch appends to this same instance and returns it, so the reassignments below
			// keep the same object.
			var result = new LogicStateResult();
			var source = mParameters.Source;
			
			if (mParameters.SourceWorkspace.IsStealthKill)
			{
				result = OnStealthKill(result, source);
			}
			else
			{
				result = OnNoisyKill(result, source);
			}
	
			return result;
		}

		/// <summary>
		/// Unlike the stealth path, this waits for the source's "hit1" event before resetting the
		/// target's animation speed.
		/// </summary>
		LogicStateResult OnNoisyKill(LogicStateResult result, Entity source)
		{
			result.Add(new StopMovementCalculationResult(Target));
			result.Add(new WaitForAnimationEventCalculationResult(source, "hit1", true));
			result.Add(new TargetAnimationSpeedCalculationResult(Target, 1f));

			// With TigerClaw, every audio step is skipped; only the hit timeline and the fight
			// noise remain.
			if (mSkillId != GameLogicIDs.Skills.TigerClaw)
			{
				// Weapon type and upgrade parameters are set only when the executing entity has no
				// WeaponDefinitionComponent. With a weapon, the three audio events below still
				// fire, but no parameters are set here.
				if (!mParameters.ExecutingEntity.HasComponent<WeaponDefinitionComponent>())
				{
					var audioParameterList = new AudioParameterList();
					//For downward kicks play the no-silencer kick sound
					//For every other position we just play the no-silencer punch sound
					if (mParameters.SourceWorkspace.MeleeResult.AttackHeight == MeleeAttackHeight.Down)
					{
						audioParameterList.Add(AudioParameters.weapontype, AudioParameters.WeaponType.melee_kick);
						audioParameterList.Add(AudioParameters.weaponupgrade, AudioParameters.WeaponUpgrade.no_silencer);
					}
					else
					{
						audioParameterList.Add(AudioParameters.weapontype, AudioParameters.WeaponType.melee_punch);
						audioParameterList.Add(AudioParameters.weaponupgrade, AudioParameters.WeaponUpgrade.no_silencer);
					}
					result.Add(new SetAudioGameobjectParametersResult(mParameters.Source, audioParameterList));
				}

				// Plays handling, single shot and impact on the source, in that order; the last
				// two are built fresh from their event names.
				result.Add(new Audio.TriggerAudioGameobjectEventCalcualtionResult(mParameters.Source, new List<AudioGameobjectEvent>
						{
							AudioParameters.play_handling,
							new AudioGameobjectEvent(AudioParameters.play_single_shot.Name),
							new AudioGameobjectEvent(AudioParameters.play_impact.Name)
						}));
			}

			result.Add(TimelineCalculation.CreateTimelineCalculationResult(mParameters, Target, mParameters.TargetPosition, "Timelines/General/HitTimeline", null, null));
			result = MakeFightNoise(result);

			return result;
		}

		/// <summary>
		/// Records the noise in the parameters' NoiseInformation and also adds a
		/// NoiseCalculationResult, both with range 5 at the target's current grid position.
		/// </summary>
		LogicStateResult MakeFightNoise(LogicStateResult result)
		{
			// The Local list is created on first use so the indexer below does not throw
			// KeyNotFoundException.
			if (!mParameters.NoiseInformation.ContainsKey(NoiseType.Local))
			{
				mParameters.NoiseInformation.Add(NoiseType.Local, new List<NoiseInfo>());
			}

			mParameters.NoiseInformation[NoiseType.Local].Add(new NoiseInfo
			{
				NoiseRange = 5,
				Position = Target.GetAgentGridPosition()
			});
			// The bark fires with the chance SkillConstants.BarkChances.BeingHit, not on every
			// hit.
			result.Add(new BarkCalculationResult(Target, "[level]/MercGenerics/BeingAttacked/BeingHit", false, SkillConstants.BarkChances.BeingHit));
			result.Add(new NoiseCalculationResult(Target, Target.GetAgentGridPosition(), GameLogicIDs.Noise.Melee, NoiseType.Local, 5, mParameters, false));
			return result;
		}

		LogicStateResult MakeStealthDeathCry(Entity source, LogicStateResult result)
		{
			result.Add(new DeathCryCalculationResult(Target, mParameters));
			return result;
		}

		/// <summary>
		/// The target is moved into melee distance and, after the source's "turn" event, turned
		/// toward the source. After "pull" it is placed at the source's position. Audio, a death
		/// cry and queued animator parameters follow. Finally, after "StartStealthKill", its
		/// graphical position is synced and the MeleeStealthKill flag is set.
		/// </summary>
		LogicStateResult OnStealthKill(LogicStateResult result, Entity source)
		{
			result.Add(new StopMovementCalculationResult(Target));
			result.Add(new TargetAnimationSpeedCalculationResult(Target, 1f));
			result.Add(TimelineCalculation.CreateTimelineCalculationResult(mParameters, Target, mParameters.TargetPosition, "Timelines/Melee/MoveIntoMeleeDistanceTimeline", null, null));			
			result.Add(new WaitForAnimationEventCalculationResult(source, "turn", true));
			result.Add(TimelineCalculation.CreateTimelineCalculationResult(mParameters, Target, mParameters.TargetPosition, "Timelines/Melee/TurnTargetFacingSourceDirectionTimeline", null, null));

			var values = new List<IAnimatorChange>
			{
				//This sets the falldown state back to normal so it doesn't interfere with our stealth kill
				new AnimatorParameterChangeInt(AnimatorParameters.FallDownID, AnimatorFallenStateIds.Default)
			};
			result.Add(new ChangeAnimatorParametersCalculationResult(Target, values));
			result.Add(new WaitForAnimationEventCalculationResult(source, "pull", true));
			result.Add(new SetTargetPositionToSourcePositionLogically(Target, source));

			// Stealth kills always use the neckbreaker and no_silencer parameters, regardless of
			// weapon or skill.
			var audioParameters = new AudioParameterList();
			audioParameters.Add(AudioParameters.weapontype, AudioParameters.WeaponType.melee_neckbreaker);
			audioParameters.Add(AudioParameters.weaponupgrade, AudioParameters.WeaponUpgrade.no_silencer);
			result.Add(new SetAudioGameobjectParametersResult(mParameters.Source, audioParameters));

			result.Add(new Audio.TriggerAudioGameobjectEventCalcualtionResult(mParameters.Source, new List<AudioGameobjectEvent>
			{
				AudioParameters.play_handling,
				new AudioGameobjectEvent(AudioParameters.play_single_shot.Name),
				new AudioGameobjectEvent(AudioParameters.play_impact.Name)
			}));
			result = MakeStealthDeathCry(source, result);
			// Adds nothing through Add; the animator changes go into QueuedResults instead.
			MeleeTargetAnimationCalculations(true, ref result);

			result.Add(TimelineCalculation.CreateTimelineCalculationResult(mParameters, Target, mParameters.TargetPosition, "Timelines/Melee/StartStealthKillOnTargetTimeline", null, null));
			result.Add(new WaitForAnimationEventCalculationResult(source, "StartStealthKill", true));
			values = new List<IAnimatorChange>
			{
				new AnimatorParameterChangeBool(AnimatorParameters.MeleeStealthKill, true)
			};

			// The graphical position is synced before the MeleeStealthKill flag is set, after the
			// earlier logical move to the source's position.
			result.Add(new SyncGraphicalPositionCalculationResult(Target));
			result.Add(new ChangeAnimatorParametersCalculationResult(Target, values));

			return result;

		}

		/// <summary>
		/// Builds two animator changes and appends them to result.QueuedResults, target parameters
		/// first.
		/// </summary>
		private void MeleeTargetAnimationCalculations(bool isStealthKill, ref LogicStateResult result)
		{
			var meleeResult = mParameters.SourceWorkspace.MeleeResult;
			// Stays 0 when the executing entity has no VisualStealthKillComponent.
			int stealthKillType = 0;

			VisualStealthKillComponent visualStealthKillComponent;
			if (mParameters.ExecutingEntity.TryGetComponent(out visualStealthKillComponent))
			{
				stealthKillType = visualStealthKillComponent.StealthKillType;
			}

			// MeleeInteractionType is the integer value of the melee result's AttackHeight;
			// TargetStance is derived from the whole melee result.
			var targetAnimatorChange = new ChangeAnimatorParametersCalculationResult(Target,
				new AnimatorParameterChangeInt(AnimatorParameters.TargetStance, AnimatorStanceIds.GetAnimatorStanceValue(meleeResult)),
				new AnimatorParameterChangeInt(AnimatorParameters.MeleeInteractionType, (int)meleeResult.AttackHeight),
				new AnimatorParameterChangeInt(AnimatorParameters.StealthKillType, stealthKillType)
			);

			// The MeleeStealthKill value is isStealthKill, which the only caller passes as true.
			var executingAnimatorChange = new ChangeAnimatorParametersCalculationResult(Target,
				new AnimatorParameterChangeBool(AnimatorParameters.MeleeStealthKill, isStealthKill)
			);

			result.QueuedResults.Add(targetAnimatorChange);
			result.QueuedResults.Add(executingAnimatorChange);
		}
	}
}
