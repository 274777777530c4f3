/*
 * Defines typed keys for values in a trigger activity context. The three key structs each wrap
 * only a string name and differ in type alone, which tags a key as float, int or string; each
 * converts implicitly to that name so it can stand wherever a plain key string is expected.
 * SkillParameters and ContextEntries hold the key instances, and FloatContextEntries and
 * StringContextEntries list the names by kind. Int keys are listed among the float ones, so those
 * lists separate numeric keys from string keys rather than following the struct types.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using FullSerializer;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity
{
	/// <summary>
	/// None of these skill keys appear in FloatContextEntries or StringContextEntries.
	/// AdditionalActionPoints is the default key that ActionCostFromContext reads.
	/// </summary>
	public static class SkillParameters
	{
		public static readonly ContextEntryInt AdditionalActionPoints =
			new ContextEntryInt("AdditionalActionPoints");

		public static readonly ContextEntryInt AdditionalBullets =
			new ContextEntryInt("AdditionalBullets");

		public static readonly ContextEntryInt MaxBullets =
			new ContextEntryInt("MaxBullets");

		/// <summary>
		/// Determining a multiplier which will be applied when checking if the character can hit enemies, based on spread
		/// values.
		/// </summary>
		public static readonly ContextEntryFloat AdditionalSpreadMultiplier =
			new ContextEntryFloat("AdditionalSpreadMultiplier");

		/// <summary>
		/// Determining if the character can hit enemies.
		/// </summary>
		public static readonly ContextEntryFloat AdditionalChanceToHit =
			new ContextEntryFloat("AdditionalChanceToHit");

		public static readonly ContextEntryInt BombTime =
			new ContextEntryInt("BombTime");

		public static readonly ContextEntryInt IsRunning =
			new ContextEntryInt("IsRunning");

		public static readonly ContextEntryInt AdditionalConeAngle =
			new ContextEntryInt("AdditionalConeAngle");

		public static readonly ContextEntryInt AimMultiplier =
			new ContextEntryInt("AimMultiplier");
	}

	/// <summary>
	/// Two keys are equal when their names match, wherever they were declared.
	/// </summary>
	public struct ContextEntryFloat : IEquatable<ContextEntryFloat>
	{
		public ContextEntryFloat(string value)
		{
			mValue = value;
		}

		/// <summary>
		/// fsProperty makes FullSerializer store this private readonly name, so a key survives
		/// serialization.
		/// </summary>
		[fsProperty] private readonly string mValue;

		/// <summary>
		/// A default-constructed key has a null name, and this conversion then yields null.
		/// </summary>
		public static implicit operator string(ContextEntryFloat entry)
		{
			return entry.mValue;
		}

		/// <summary>
		/// String == is ordinal and case-sensitive, so names must match exactly.
		/// </summary>
		public bool Equals(ContextEntryFloat other)
		{
			return mValue == other.mValue;
		}
	}

	/// <summary>
	/// Same shape as ContextEntryFloat but tagged as an integer key; ActionCostFromContext passes
	/// one of these to GetNumberAsInt.
	/// </summary>
	public struct ContextEntryInt : IEquatable<ContextEntryInt>
	{
		public ContextEntryInt(string value)
		{
			mValue = value;
		}

		[fsProperty] private readonly string mValue;

		public static implicit operator string(ContextEntryInt entry)
		{
			return entry.mValue;
		}

		public bool Equals(ContextEntryInt other)
		{
			return mValue == other.mValue;
		}
	}

	/// <summary>
	/// Same shape as the other two key structs, tagged as a string key;
	/// TriggerDespawnEntityCalculation reads CharacterId through GetString.
	/// </summary>
	public struct ContextEntryString : IEquatable<ContextEntryString>
	{
		public ContextEntryString(string value)
		{
			mValue = value;
		}

		[fsProperty] private readonly string mValue;

		public static implicit operator string(ContextEntryString entry)
		{
			return entry.mValue;
		}

		public bool Equals(ContextEntryString other)
		{
			return mValue == other.mValue;
		}
	}

	/// <summary>
	/// Most names come from nameof, so each string always matches its field name even after a
	/// rename; PrefabPath and GUID use literals instead.
	/// </summary>
	[IgnoreForCoverage]
	public static class ContextEntries
	{
		/// <summary>
		/// Declared as a float key but absent from both listing methods, so anything built on those
		/// lists will not see it.
		/// </summary>
		public static readonly ContextEntryFloat PrefabPath =
			new ContextEntryFloat("PrefabPath");

		/// <summary>
		/// An int key that FloatContextEntries still includes, as it does most int keys here.
		/// </summary>
		public static readonly ContextEntryInt StatusValueId =
			new ContextEntryInt(nameof(StatusValueId));

		public static readonly ContextEntryInt AgentStatusValueId =
			new ContextEntryInt(nameof(AgentStatusValueId));

		public static readonly ContextEntryFloat Delta =
			new ContextEntryFloat(nameof(Delta));

		public static readonly ContextEntryFloat Value =
			new ContextEntryFloat(nameof(Value));

		public static readonly ContextEntryFloat TeamA =
			new ContextEntryFloat(nameof(TeamA));

		public static readonly ContextEntryFloat TeamB =
			new ContextEntryFloat(nameof(TeamB));

		public static readonly ContextEntryFloat TeamRelationship =
			new ContextEntryFloat(nameof(TeamRelationship));

		public static readonly ContextEntryFloat StatusEffectId =
			new ContextEntryFloat(nameof(StatusEffectId));

		public static readonly ContextEntryFloat StateId =
			new ContextEntryFloat(nameof(StateId));

		public static readonly ContextEntryString TriggerId =
			new ContextEntryString(nameof(TriggerId));

		public static readonly ContextEntryString TextReference =
			new ContextEntryString(nameof(TextReference));

		public static readonly ContextEntryString SmallTextReference =
			new ContextEntryString(nameof(SmallTextReference));

		/// <summary>
		/// The key TriggerDespawnEntityCalculation requires and uses to pick which entities to
		/// despawn.
		/// </summary>
		public static readonly ContextEntryString CharacterId =
			new ContextEntryString(nameof(CharacterId));

		public static readonly ContextEntryString ItemId =
			new ContextEntryString(nameof(ItemId));

		public static readonly ContextEntryFloat BattleObjectiveStateId =
			new ContextEntryFloat(nameof(BattleObjectiveStateId));

		public static readonly ContextEntryString TriggerScriptItemId =
			new ContextEntryString(nameof(TriggerScriptItemId));

		public static readonly ContextEntryString IdentifiableComponentFunctionTarget =
			new ContextEntryString(nameof(IdentifiableComponentFunctionTarget));

		public static readonly ContextEntryString IdentifiableComponentFunctionName =
			new ContextEntryString(nameof(IdentifiableComponentFunctionName));

		public static readonly ContextEntryString IdentifiableComponentFunctionStringParameter =
			new ContextEntryString(nameof(IdentifiableComponentFunctionStringParameter));

		public static readonly ContextEntryFloat IdentifiableComponentFunctionFloatParameter =
			new ContextEntryFloat(nameof(IdentifiableComponentFunctionFloatParameter));

		public static readonly ContextEntryString UnlockId =
			new ContextEntryString(nameof(UnlockId));

		public static readonly ContextEntryFloat MinValue =
			new ContextEntryFloat(nameof(MinValue));

		public static readonly ContextEntryFloat MaxValue =
			new ContextEntryFloat(nameof(MaxValue));

		/// <summary>
		/// Absent from both listing methods, like PrefabPath.
		/// </summary>
		public static readonly ContextEntryFloat ItemAmount =
			new ContextEntryFloat(nameof(ItemAmount));

		public static readonly ContextEntryString TimelinePrefab =
			new ContextEntryString(nameof(TimelinePrefab));

		public static readonly ContextEntryFloat JanItemId =
			new ContextEntryFloat(nameof(JanItemId));

		public static readonly ContextEntryFloat SpawnableEntity =
			new ContextEntryFloat(nameof(SpawnableEntity));

		public static readonly ContextEntryFloat SkillId =
			new ContextEntryFloat(nameof(SkillId));

		public static readonly ContextEntryInt PlayerId =
			new ContextEntryInt(nameof(PlayerId));

		public static readonly ContextEntryString DeedId =
			new ContextEntryString(nameof(DeedId));

		public static readonly ContextEntryInt AfflictionId =
			new ContextEntryInt(nameof(AfflictionId));

		public static readonly ContextEntryString DialogReference =
			new ContextEntryString(nameof(DialogReference));

		public static readonly ContextEntryInt JanItemAmount =
			new ContextEntryInt(nameof(JanItemAmount));

		public static readonly ContextEntryString CommanderMessage =
			new ContextEntryString(nameof(CommanderMessage));

		public static readonly ContextEntryInt CampaignStatusValue =
			new ContextEntryInt(nameof(CampaignStatusValue));

		public static readonly ContextEntryString AnimatorValueBool =
			new ContextEntryString(nameof(AnimatorValueBool));

		public static readonly ContextEntryInt AnimatorSpecialIdle =
			new ContextEntryInt(nameof(AnimatorSpecialIdle));

		public static readonly ContextEntryString AttachSpecialBehaviourBool =
			new ContextEntryString(nameof(AttachSpecialBehaviourBool));

		public static readonly ContextEntryString AnimatorParameterBool =
			new ContextEntryString(nameof(AnimatorParameterBool));

		public static readonly ContextEntryString AnimatorParameterFloat =
			new ContextEntryString(nameof(AnimatorParameterFloat));

		public static readonly ContextEntryString AnimatorParameterInt =
			new ContextEntryString(nameof(AnimatorParameterInt));

		public static readonly ContextEntryString AnimatorTrigger =
			new ContextEntryString(nameof(AnimatorTrigger));

		public static readonly ContextEntryInt AnimatorValueInt =
			new ContextEntryInt(nameof(AnimatorValueInt));

		public static readonly ContextEntryFloat AnimatorValueFloat =
			new ContextEntryFloat(nameof(AnimatorValueFloat));

		public static readonly ContextEntryString AnimatorLayer =
			new ContextEntryString(nameof(AnimatorLayer));

		public static readonly ContextEntryFloat AnimatorValueLayerWeight =
			new ContextEntryFloat(nameof(AnimatorValueLayerWeight));

		public static readonly ContextEntryInt TargetArea =
			new ContextEntryInt(nameof(TargetArea));

		public static readonly ContextEntryInt SkillConfiguration =
			new ContextEntryInt(nameof(SkillConfiguration));

		public static readonly ContextEntryInt ExecutingEntitySelection =
			new ContextEntryInt(nameof(ExecutingEntitySelection));

		public static readonly ContextEntryInt InteractiveObjectState =
			new ContextEntryInt(nameof(InteractiveObjectState));

		public static readonly ContextEntryInt CommandSequence =
			new ContextEntryInt(nameof(CommandSequence));

		public static readonly ContextEntryInt InventorySource =
			new ContextEntryInt(nameof(InventorySource));

		public static readonly ContextEntryInt InventoryTarget =
			new ContextEntryInt(nameof(InventoryTarget));

		public static readonly ContextEntryInt InventorySourceItem =
			new ContextEntryInt(nameof(InventorySourceItem));

		public static readonly ContextEntryInt InventoryTargetItem =
			new ContextEntryInt(nameof(InventoryTargetItem));

		public static readonly ContextEntryInt InventorySourceSlotId =
			new ContextEntryInt(nameof(InventorySourceSlotId));

		public static readonly ContextEntryInt InventoryTargetSlotId =
			new ContextEntryInt(nameof(InventoryTargetSlotId));

		public static readonly ContextEntryInt InventorySourceSlotIndex =
			new ContextEntryInt(nameof(InventorySourceSlotIndex));

		public static readonly ContextEntryInt InventoryTargetSlotIndex =
			new ContextEntryInt(nameof(InventoryTargetSlotIndex));

		/// <summary>
		/// This key and the three Snapshot keys below appear in neither listing method.
		/// </summary>
		public static readonly ContextEntryInt AI_RequiredStance =
			new ContextEntryInt(nameof(AI_RequiredStance));

		public static readonly ContextEntryInt LootTableId =
			new ContextEntryInt(nameof(LootTableId));

		public static readonly ContextEntryString TargetCharacterId =
			new ContextEntryString(nameof(TargetCharacterId));

		public static readonly ContextEntryString BattleObjectiveStateName =
			new ContextEntryString(nameof(BattleObjectiveStateName));

		public static readonly ContextEntryInt SnapshotMove =
			new ContextEntryInt(nameof(SnapshotMove));

		public static readonly ContextEntryInt SnapshotZoom =
			new ContextEntryInt(nameof(SnapshotZoom));

		public static readonly ContextEntryInt SnapshotRotate =
			new ContextEntryInt(nameof(SnapshotRotate));

		public static readonly ContextEntryString TutorialIdentifier =
			new ContextEntryString(nameof(TutorialIdentifier));

		public static readonly ContextEntryString SpecialBehaviour =
			new ContextEntryString(nameof(SpecialBehaviour));

		/// <summary>
		/// Literal name, still identical to the field name.
		/// </summary>
		public static readonly ContextEntryString GUID =
			new ContextEntryString("GUID");

		/// <summary>
		/// A new array is built on each call, so a caller changing it affects no other caller.
		/// Besides the float keys it holds most int keys, but not PrefabPath, ItemAmount,
		/// AI_RequiredStance or the Snapshot keys.
		/// </summary>
		public static IEnumerable<string> FloatContextEntries()
		{
			return new string[]
			{
				StatusValueId,
				AgentStatusValueId,
				Delta,
				Value,
				TeamA,
				TeamB,
				TeamRelationship,
				StatusEffectId,
				StateId,
				IdentifiableComponentFunctionFloatParameter,
				MinValue,
				MaxValue,
				JanItemId,
				SpawnableEntity,
				SkillId,
				PlayerId,
				AfflictionId,
				JanItemAmount,
				CampaignStatusValue,
				AnimatorSpecialIdle,
				AnimatorValueInt,
				AnimatorValueFloat,
				AnimatorValueLayerWeight,
				LootTableId,
				TargetArea,
				SkillConfiguration,
				ExecutingEntitySelection,
				InteractiveObjectState,
				CommandSequence,
				InventorySource,
				InventoryTarget,
				InventorySourceItem,
				InventoryTargetItem,
				InventorySourceSlotId,
				InventoryTargetSlotId,
				InventorySourceSlotIndex,
				InventoryTargetSlotIndex,
				BattleObjectiveStateId
			};
		}

		/// <summary>
		/// Holds every string key declared above, all 26 of them, in an order different from the
		/// declarations; a new array is returned each time.
		/// </summary>
		public static IEnumerable<string> StringContextEntries()
		{
			return new string[]
			{
				TriggerId,
				TextReference,
				SmallTextReference,
				CharacterId,
				ItemId,
				GUID,
				TriggerScriptItemId,
				IdentifiableComponentFunctionName,
				IdentifiableComponentFunctionStringParameter,
				IdentifiableComponentFunctionTarget,
				UnlockId,
				TimelinePrefab,
				DeedId,
				DialogReference,
				CommanderMessage,
				AnimatorValueBool,
				AttachSpecialBehaviourBool,
				AnimatorParameterBool,
				AnimatorParameterFloat,
				AnimatorParameterInt,
				AnimatorTrigger,
				AnimatorLayer,
				BattleObjectiveStateName,
				TargetCharacterId,
				TutorialIdentifier,
				SpecialBehaviour
			};
		}
	}
}
