/*
 * When applied, this sets the source's animator parameters for a melee attack and starts the
 * stored skill visually. The target stance and attack height come from the source workspace's
 * melee result. A stealth kill type is read from the executing entity's VisualStealthKillComponent
 * only when the workspace marks a stealth kill. Three results are returned in order: stance,
 * interaction type and stealth kill type together, then the stealth kill flag, then the skill
 * start.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class MeleeAttackerAnimationCalculationResult : ACalculationResult
	{
		private readonly ICalculationParameters mParameters;
		private readonly int mSkillId;

		public MeleeAttackerAnimationCalculationResult( Entity target, ICalculationParameters parameters, int skillId )
			: base( target )
		{
			mParameters = parameters;
			mSkillId = skillId;
		}

		public override LogicStateResult ApplyLogicStateChanges( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			var result = new LogicStateResult();

			var skillId = mSkillId;
			var meleeResult = mParameters.SourceWorkspace.MeleeResult;

			// This stays 0 unless this is a stealth kill and the executing entity has the
			// component; a missing component is logged as an error and 0 is still sent.
			var stealthKillType = 0;
			if ( mParameters.SourceWorkspace.IsStealthKill )
			{
				if ( mParameters.ExecutingEntity.TryGetComponent( out VisualStealthKillComponent stealthKillComponent ) )
				{
                    stealthKillType = stealthKillComponent.StealthKillType;
				}
				else
				{
					Logger.Debug.Error($"{mParameters.ExecutingEntity} has no VisualStealthKillComponent or undefined stealthKillType");
				}
			}

			var stanceAndTypeParametersChange = new ChangeAnimatorParametersCalculationResult(mParameters.Source,
				new AnimatorParameterChangeInt(AnimatorParameters.TargetStance, AnimatorStanceIds.GetAnimatorStanceValue(meleeResult)),
				new AnimatorParameterChangeInt(AnimatorParameters.MeleeInteractionType, ( int )meleeResult.AttackHeight),
                new AnimatorParameterChangeInt(AnimatorParameters.StealthKillType, stealthKillType));

			// The bool is written on every application, so non-stealth attacks set it to false
			// explicitly.
			var stealthKillAnimationParameterChange = new ChangeAnimatorParametersCalculationResult( mParameters.Source, new AnimatorParameterChangeBool( AnimatorParameters.MeleeStealthKill, mParameters.SourceWorkspace.IsStealthKill ) );

			result.Add( stanceAndTypeParametersChange );
			result.Add( stealthKillAnimationParameterChange );

			var startSkillResult = new VisuallyStartSkillCalculationResult( mParameters.Source, skillId );
			result.Add( startSkillResult );

			return result;
		}
	}
}
