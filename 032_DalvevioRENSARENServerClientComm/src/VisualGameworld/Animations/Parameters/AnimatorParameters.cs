/*
 * Defines animator parameters as name-only objects whose class gives the value kind: bool, float,
 * int, trigger or an enum type. It also holds static catalogs of the parameters and layers,
 * numeric skill ids, and lookup values for stances, throw styles and special idles. Change classes
 * take these typed parameters and copy the name, so the parameter's class decides which value type
 * may go with a name. The two mapping methods turn game logic ids into animator int values; for
 * any id they don't know, they log a warning and return a fallback.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
	/// <summary>
	/// Parameter whose value is a bool; it adds no data, and only its type sets it apart from the
	/// other kinds.
	/// </summary>
	[Serializable]
	public class AnimatorParameterBool : AAnimatorParameter {
		/// <summary>
		/// Leaves Name null; marked used implicitly so code analysis does not report it as unused.
		/// </summary>
		[UsedImplicitly]
		public AnimatorParameterBool() {
		}

		/// <summary>
		/// Sets the inherited field; nothing checks the name for null or empty.
		/// </summary>
		public AnimatorParameterBool(string name) {
			Name = name;
		}
	}
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
	/// <summary>
	/// Float-valued parameter; as with the bool kind, only the type carries meaning.
	/// </summary>
	[Serializable]
	public class AnimatorParameterFloat : AAnimatorParameter {
		[UsedImplicitly]
		public AnimatorParameterFloat() {
		}

		public AnimatorParameterFloat(string name) {
			Name = name;
		}
	}
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
	/// <summary>
	/// Int-valued parameter; catalog entries such as SkillAnimationID, HitType and BodyType use it.
	/// </summary>
	[Serializable]
	public class AnimatorParameterInt : AAnimatorParameter {
		[UsedImplicitly]
		public AnimatorParameterInt() {
		}

		public AnimatorParameterInt(string name) {
			Name = name;
		}
	}
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
	/// <summary>
	/// Trigger parameter: it has no value, so AnimatorParameterChangeTrigger stores only its name.
	/// </summary>
	[Serializable]
	public class AnimatorParameterTrigger : AAnimatorParameter {
		[UsedImplicitly]
		public AnimatorParameterTrigger() {
		}

		public AnimatorParameterTrigger(string name) {
			Name = name;
		}
	}
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
	/// <summary>
	/// Base for every parameter kind. The name is a public field that any code can reassign, and it
	/// is the only data a parameter has.
	/// </summary>
	public class AAnimatorParameter {
		[UsedImplicitly]
		public string Name;
	}
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
    /// <summary>
    /// T is not used in the body; it only records which enum goes with the parameter, such as
    /// HeightConquerType for TransitionType. Unlike the other kinds, it has no parameterless
    /// constructor and no Serializable attribute.
    /// </summary>
    public class AnimatorParameterEnum<T> : AAnimatorParameter {
        public AnimatorParameterEnum(string name) {
            this.Name = name;
        }
    }
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
    /// <summary>
    /// Wraps a skill animation number. It converts to int implicitly but not back, so new ids are
    /// made only through the constructor, and default(AnimatorSkillId) holds 0.
    /// </summary>
    public struct AnimatorSkillId {
        readonly int mId;

		public AnimatorSkillId(int id) {
            mId = id;
        }

        /// <summary>
        /// For example, int id = AnimatorSkillIds.Reload yields 24.
        /// </summary>
        public static implicit operator int(AnimatorSkillId skillId)
        {
            return skillId.mId;
        }
    }
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
    /// <summary>
    /// Each field is one shared instance, created once for the whole program. The string passed in
    /// is the name that every change built from that field carries, so editing a string here
    /// changes the name on every such change. Because Name is a public field, reassigning it on an
    /// entry also affects every user of that entry.
    /// </summary>
    public class AnimatorParameters {
        /// <summary>
        /// Health is a float parameter, so it pairs with AnimatorParameterChangeFloat, whose
        /// constructor takes AnimatorParameterFloat.
        /// </summary>
        public static readonly AnimatorParameterFloat Health = new AnimatorParameterFloat("Health");
        public static readonly AnimatorParameterFloat Awareness = new AnimatorParameterFloat("Awareness");
        public static readonly AnimatorParameterFloat Stance = new AnimatorParameterFloat("Stance");
        public static readonly AnimatorParameterFloat Crouched = new AnimatorParameterFloat("Crouched");
        public static readonly AnimatorParameterFloat Speed = new AnimatorParameterFloat("Speed");
        public static readonly AnimatorParameterFloat SpecialAnimationSpeed = new AnimatorParameterFloat("SpecialAnimationSpeed");
        public static readonly AnimatorParameterFloat Limp = new AnimatorParameterFloat("Limp");
        /// <summary>
        /// One of six trigger entries in this catalog, along with AimOn, AimOff,
        /// IdleLookAtFinished, SideStep and OnParametersLoaded; the rest are bool, float, int or
        /// enum.
        /// </summary>
        public static readonly AnimatorParameterTrigger Execute = new AnimatorParameterTrigger("Execute");
        /// <summary>
        /// Bool entries pair with AnimatorParameterChangeBool, the change kind that compares by
        /// name and value.
        /// </summary>
        public static readonly AnimatorParameterBool Unconscious = new AnimatorParameterBool("Unconscious");
        public static readonly AnimatorParameterBool Dead = new AnimatorParameterBool("Dead");
        public static readonly AnimatorParameterFloat Aiming = new AnimatorParameterFloat("Aiming");
        public static readonly AnimatorParameterTrigger AimOn = new AnimatorParameterTrigger("AimOn");
        public static readonly AnimatorParameterTrigger AimOff = new AnimatorParameterTrigger("AimOff");
        public static readonly AnimatorParameterFloat Carry = new AnimatorParameterFloat("Carry");
        public static readonly AnimatorParameterBool BeingCarried = new AnimatorParameterBool("BeingCarried");
        /// <summary>
        /// Int entries pair with AnimatorParameterChangeInt.
        /// </summary>
        public static readonly AnimatorParameterInt DropDownHeight = new AnimatorParameterInt("DropDownHeight");
        public static readonly AnimatorParameterBool DropFast = new AnimatorParameterBool("DropFast");
        public static readonly AnimatorParameterInt IntroHeight = new AnimatorParameterInt("IntroHeight");
        public static readonly AnimatorParameterInt OutroHeight = new AnimatorParameterInt("OutroHeight");
        public static readonly AnimatorParameterBool IsMoving = new AnimatorParameterBool("IsMoving");
        /// <summary>
        /// The only enum-typed entry, typed by HeightConquerType.
        /// </summary>
        public static readonly AnimatorParameterEnum<HeightConquerType> TransitionType = new AnimatorParameterEnum<HeightConquerType>("TransitionType");
        /// <summary>
        /// Skill numbers from AnimatorSkillIds convert implicitly to int, so they can be given
        /// where an int value for this parameter is expected.
        /// </summary>
        public static readonly AnimatorParameterInt SkillAnimationID = new AnimatorParameterInt("SkillAnimationID");
        public static readonly AnimatorParameterInt MeleeInteractionType = new AnimatorParameterInt("MeleeInteractionType");
        public static readonly AnimatorParameterInt TargetStance = new AnimatorParameterInt("TargetStance");
        public static readonly AnimatorParameterBool MeleeStealthKill = new AnimatorParameterBool("MeleeStealthKill");
        public static readonly AnimatorParameterInt StealthKillType = new AnimatorParameterInt("StealthKillType");
        public static readonly AnimatorParameterFloat SkillCrouched = new AnimatorParameterFloat("SkillCrouched");
        public static readonly AnimatorParameterInt HitType = new AnimatorParameterInt("HitType");
        /// <summary>
        /// The buffer entries are separate parameters with their own names; they do not alias
        /// HitType or HitDirectionID.
        /// </summary>
        public static readonly AnimatorParameterInt HitTypeBuffer = new AnimatorParameterInt("HitTypeBuffer");
        public static readonly AnimatorParameterInt HitDirectionID = new AnimatorParameterInt("HitDirectionID");
        public static readonly AnimatorParameterInt HitDirectionIDBuffer = new AnimatorParameterInt("HitDirectionIDBuffer");
        public static readonly AnimatorParameterInt PlayIdleLookAt = new AnimatorParameterInt("PlayIdleLookAt");
        public static readonly AnimatorParameterBool CanPeekLeft = new AnimatorParameterBool("CanPeekLeft");
        public static readonly AnimatorParameterBool CanPeekRight = new AnimatorParameterBool("CanPeekRight");
        public static readonly AnimatorParameterBool CanPeekBack = new AnimatorParameterBool("CanPeekBack");
        public static readonly AnimatorParameterBool PeekInFront = new AnimatorParameterBool("PeekInFront");
        public static readonly AnimatorParameterTrigger IdleLookAtFinished = new AnimatorParameterTrigger("IdleLookAtFinished");
        public static readonly AnimatorParameterTrigger SideStep = new AnimatorParameterTrigger("SideStep");
        public static readonly AnimatorParameterBool IsAtWall = new AnimatorParameterBool("IsAtWall");
        public static readonly AnimatorParameterFloat SideStepAngle = new AnimatorParameterFloat("SideStepAngle");
        public static readonly AnimatorParameterFloat SideStepDirectionX = new AnimatorParameterFloat("SideStepDirectionX");
        public static readonly AnimatorParameterFloat SideStepDirectionZ = new AnimatorParameterFloat("SideStepDirectionZ");
        public static readonly AnimatorParameterFloat SideStepDirectionXLocal = new AnimatorParameterFloat("SideStepDirectionXLocal");
        public static readonly AnimatorParameterFloat SideStepDirectionZLocal = new AnimatorParameterFloat("SideStepDirectionZLocal");
        public static readonly AnimatorParameterInt PlayThrough = new AnimatorParameterInt("PlayThrough");
        public static readonly AnimatorParameterInt FallDownID = new AnimatorParameterInt("FallDownID");
        public static readonly AnimatorParameterBool VisuallyFallen = new AnimatorParameterBool("VisuallyFallen");
        public static readonly AnimatorParameterBool WasProneBefore = new AnimatorParameterBool("WasProneBefore");
        public static readonly AnimatorParameterBool LegShotLying = new AnimatorParameterBool("LegShotLying");
        public static readonly AnimatorParameterFloat ThrowingParameter = new AnimatorParameterFloat("ThrowingParameter");
        public static readonly AnimatorParameterBool IsGrenade = new AnimatorParameterBool("IsGrenade");
        public static readonly AnimatorParameterInt SpecialIdleID = new AnimatorParameterInt("SpecialIdleID");
        public static readonly AnimatorParameterBool EnforceSpecialIdle = new AnimatorParameterBool("EnforceSpecialIdle");
        public static readonly AnimatorParameterFloat IsEnraged = new AnimatorParameterFloat("IsEnraged");
        public static readonly AnimatorParameterBool ToBeEnraged = new AnimatorParameterBool("ToBeEnraged");
        public static readonly AnimatorParameterInt ReloadID = new AnimatorParameterInt("ReloadID");
        public static readonly AnimatorParameterInt BodyType = new AnimatorParameterInt("BodyType");
        public static readonly AnimatorParameterBool IsSamePosition = new AnimatorParameterBool("IsSamePosition");
        public static readonly AnimatorParameterFloat IsDizzy = new AnimatorParameterFloat("IsDizzy");
        public static readonly AnimatorParameterBool IsHeavy = new AnimatorParameterBool("IsHeavy");
        public static readonly AnimatorParameterTrigger OnParametersLoaded = new AnimatorParameterTrigger("OnParametersLoaded");
        public static readonly AnimatorParameterInt RestingPositionId = new AnimatorParameterInt("RestingPositionId");
        public static readonly AnimatorParameterFloat Stumbling = new AnimatorParameterFloat("Stumbling");
        public static readonly AnimatorParameterBool MovmentIsGoingToDie = new AnimatorParameterBool("MovmentIsGoingToDie");
        public static readonly AnimatorParameterBool IsNextSpecialAnimation = new AnimatorParameterBool("IsNextSpecialAnimation");
        public static readonly AnimatorParameterInt EquippedWeaponId = new AnimatorParameterInt("EquippedWeaponId");        
    }
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
    /// <summary>
    /// Catalog of layer names. An AnimatorLayerWeightChange built from one of these copies the name
    /// at construction, so later edits to the layer's Name don't reach existing changes.
    /// </summary>
    public class AnimatorLayers {
        public static readonly AnimatorLayer BaseLayer = new AnimatorLayer("BaseLayer");
        public static readonly AnimatorLayer ArmOverrideLayer = new AnimatorLayer("ArmOverrideLayer");
        public static readonly AnimatorLayer Rage_BaseLayer = new AnimatorLayer("Rage_BaseLayer");
        public static readonly AnimatorLayer Rage_ArmOverrideLayer = new AnimatorLayer("Rage_ArmOverrideLayer");
    }
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations
{
    /// <summary>
    /// Declared in the Animations namespace rather than Parameters, unlike the other types here;
    /// its Name has a public setter.
    /// </summary>
    public class AnimatorLayer
    {
        public string Name { get; set; }
        public AnimatorLayer(string name)
        {
            Name = name;
        }
    }
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
    /// <summary>
    /// Numbers 1 to 50 are each used once, while RadioInEnd, ShootEnd and KneelDownAndDieEnd all
    /// hold 0. The struct has no equality of its own, so default value-type equality makes these
    /// three compare equal.
    /// </summary>
    public static class AnimatorSkillIds {
        public static readonly AnimatorSkillId MeleeUnarmed = new AnimatorSkillId(1);
        public static readonly AnimatorSkillId ThrowArced = new AnimatorSkillId(2);
        public static readonly AnimatorSkillId RadioIn = new AnimatorSkillId(3);
        public static readonly AnimatorSkillId RadioInEnd = new AnimatorSkillId(0);
        public static readonly AnimatorSkillId PickupBody = new AnimatorSkillId(4);
        public static readonly AnimatorSkillId DropdownBody = new AnimatorSkillId(5);
        public static readonly AnimatorSkillId AdministerInjection = new AnimatorSkillId(6);
        public static readonly AnimatorSkillId AdministerInjectionSelf = new AnimatorSkillId(7);
        public static readonly AnimatorSkillId Shoot = new AnimatorSkillId(8);
        public static readonly AnimatorSkillId ShootEnd = new AnimatorSkillId(0);
        public static readonly AnimatorSkillId AttackTigerClaw = new AnimatorSkillId(9);
        public static readonly AnimatorSkillId ThrowStraight = new AnimatorSkillId(10);
        public static readonly AnimatorSkillId MeleeStab = new AnimatorSkillId(11);
        public static readonly AnimatorSkillId StandToProne = new AnimatorSkillId(12);
        public static readonly AnimatorSkillId ProneToStand = new AnimatorSkillId(13);
        public static readonly AnimatorSkillId Drink = new AnimatorSkillId(14);
        public static readonly AnimatorSkillId ThrowUp = new AnimatorSkillId(15);
        public static readonly AnimatorSkillId BandageSelf = new AnimatorSkillId(16);
        public static readonly AnimatorSkillId Bandage = new AnimatorSkillId(17);
        public static readonly AnimatorSkillId Catch = new AnimatorSkillId(18);
        public static readonly AnimatorSkillId GetEnraged = new AnimatorSkillId(19);
        public static readonly AnimatorSkillId CalmDown = new AnimatorSkillId(20);
        public static readonly AnimatorSkillId KickDoor = new AnimatorSkillId(21);
        public static readonly AnimatorSkillId CutFence = new AnimatorSkillId(22);
        public static readonly AnimatorSkillId PickLock = new AnimatorSkillId(23);
        public static readonly AnimatorSkillId Reload = new AnimatorSkillId(24);
        public static readonly AnimatorSkillId ShoutAt = new AnimatorSkillId(25);
        public static readonly AnimatorSkillId Insult = new AnimatorSkillId(26);
        public static readonly AnimatorSkillId SurpriseUnaware = new AnimatorSkillId(27);
        public static readonly AnimatorSkillId KnockDoor = new AnimatorSkillId(28);
        public static readonly AnimatorSkillId WriteInNotebook = new AnimatorSkillId(29);
        public static readonly AnimatorSkillId ChiFlow = new AnimatorSkillId(30);
        public static readonly AnimatorSkillId Inspire = new AnimatorSkillId(31);
        public static readonly AnimatorSkillId BeingDisarmed = new AnimatorSkillId(32);
        public static readonly AnimatorSkillId Disarm = new AnimatorSkillId(33);
        public static readonly AnimatorSkillId KneelDown = new AnimatorSkillId(34);
        public static readonly AnimatorSkillId Command = new AnimatorSkillId(35);
        public static readonly AnimatorSkillId Unlock = new AnimatorSkillId(36);
        public static readonly AnimatorSkillId Elliot_Announcement = new AnimatorSkillId(37);
        public static readonly AnimatorSkillId Elliot_Afraid = new AnimatorSkillId(38);
        public static readonly AnimatorSkillId Elliot_BlissFailed = new AnimatorSkillId(39);
        public static readonly AnimatorSkillId Supersoldier_Suicide = new AnimatorSkillId(40);
        public static readonly AnimatorSkillId ArgueHard = new AnimatorSkillId(41);
        public static readonly AnimatorSkillId InteractGround = new AnimatorSkillId(42);
        public static readonly AnimatorSkillId KneelDownAndDieStart = new AnimatorSkillId(43);
        public static readonly AnimatorSkillId KneelDownAndDieEnd = new AnimatorSkillId(0);
        public static readonly AnimatorSkillId PutBlissInMouth = new AnimatorSkillId(44);
        public static readonly AnimatorSkillId DefensiveTalk = new AnimatorSkillId(45);
        public static readonly AnimatorSkillId FakePickup = new AnimatorSkillId(46);
        public static readonly AnimatorSkillId KnockOutWithRifleButt = new AnimatorSkillId(47);
        public static readonly AnimatorSkillId ChiHealOther = new AnimatorSkillId(48);
        public static readonly AnimatorSkillId MeleeSlash = new AnimatorSkillId(49);
        public static readonly AnimatorSkillId Whistle = new AnimatorSkillId(50);
    }
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
	public static class AnimatorStanceIds {
		public const Int32 Standing = 1;
		/// <summary>
		/// Prone is 0 and Fallen is negative, so the three stance values are 1, 0 and -1.
		/// </summary>
		public const Int32 Prone = 0;
		public const Int32 Fallen = -1;

		/// <summary>
		/// Maps the melee result's target stance state to these values; for example, StanceProne
		/// yields 0. Any state not matched by the three cases logs a warning and yields Standing.
		/// </summary>
		public static int GetAnimatorStanceValue(MeleeResult meleeResult) {
			switch (meleeResult.TargetStance) {
				case GameLogicIDs.States.StanceCombat: return Standing;
				case GameLogicIDs.States.StanceProne: return Prone;
				case GameLogicIDs.States.StanceFallen: return Fallen;

				default:
					Logger.Default.Warning(string.Format("Undefined/Unknown stance {0}", meleeResult.TargetStance));
					// The fallback keeps the returned value among 1, 0 and -1 even for an unknown
					// stance.
					return Standing;
			}
		}
	}
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
	public static class AnimatorThrowStyleIds {

		public const int Low = 0;
		public const int Medium = 1;
		public const int High = 2;

		/// <summary>
		/// Maps a trajectory's throw style id to 0, 1 or 2 through the three
		/// GameLogicIDs.ThrowStyles cases. An unmatched id logs a warning and falls back to Low, so
		/// the result always stays in the range 0 to 2.
		/// </summary>
		public static int GetAnimatorStanceValue(TrajectoryResult trajectoryResult) {
			switch (trajectoryResult.ThrowStyleID)
            {
                case GameLogicIDs.ThrowStyles.Low: return Low;
                case GameLogicIDs.ThrowStyles.Medium: return Medium;
                case GameLogicIDs.ThrowStyles.High: return High;

				default:
					Logger.Default.Warning(string.Format("Undefined/Unknown ThrowStyle {0}", trajectoryResult.ThrowStyleID));
					return Low;
			}
		}
	}
}

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters {
    /// <summary>
    /// Special idle numbers from 0 to 14, with Nothing as 0; it is a non-static class that holds
    /// only constants.
    /// </summary>
    public class AnimatorSpecialIdleIds {
        public const int Nothing = 0;
        public const int WorkOnTable = 1;
        public const int SleepAtWall = 2;
        public const int LeanAtWall = 3;
        public const int LeanAtWall_LookAtPhone = 4;
        public const int LookAtPhone = 5;
        public const int PushingStones = 6;
        public const int SmallTalk = 7;
        public const int Smoking = 8;
        public const int WorkOnFloor = 9;
        public const int TortureTable = 10;
        public const int PoisonWater = 11;
        public const int SupersoldierGetOut = 12;
        public const int LoadCrates = 13;
        public const int Afraid = 14;
    }
}
