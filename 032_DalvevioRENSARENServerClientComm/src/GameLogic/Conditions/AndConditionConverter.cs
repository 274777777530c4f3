/*
 * Serializes a ConditionAnd over ActivityParameters or ILootTableParameters as a plain list. Each
 * inner condition is written through the serializer as its ICondition interface type, so its
 * concrete type can be restored. Reading goes the other way: CreateInstance makes an empty
 * ConditionAnd of the requested kind, and TryDeserialize fills it through Add. Each of the three
 * methods rejects any other storage type.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class AndConditionConverter : fsConverter
	{
		[UsedImplicitly]
		public AndConditionConverter()
			: base()
		{

		}

		/// <summary>
		/// Only these two closed generic types are handled, so this converter does not pick up a
		/// ConditionAnd over any other type argument.
		/// </summary>
		public override bool CanProcess(Type type)
		{
			return type == typeof(ConditionAnd<ActivityParameters>)
				|| type == typeof(ConditionAnd<ILootTableParameters>)
				;
		}

		/// <summary>
		/// Returns an empty combination; TryDeserialize adds the inner conditions afterwards.
		/// </summary>
		public override object CreateInstance(fsData data, Type storageType)
		{
			if (storageType == typeof(ConditionAnd<ActivityParameters>))
				return new ConditionAnd<ActivityParameters>();
			if (storageType == typeof(ConditionAnd<ILootTableParameters>))
				return new ConditionAnd<ILootTableParameters>();

			throw new ArgumentException(string.Format("Unsupported storageType '{0}'", storageType), "storageType");
		}

		/// <summary>
		/// Writes one list entry per inner condition, in list order. On the first failure it stops
		/// and returns a failed result, and it sets serialized to the entries written so far,
		/// because an out parameter must be assigned on every path.
		/// </summary>
		public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
		{
			var result = fsResult.Success;
			fsData serializedInner;
			var serializedInnerDatas = new List<fsData>();
			if (storageType == typeof(ConditionAnd<ActivityParameters>))
			{
				foreach (var condition in (ConditionAnd<ActivityParameters>)instance)
				{
					result = Serializer.TrySerialize(typeof(ICondition<ActivityParameters>), condition, out serializedInner);
					if (result.Failed)
					{
						serialized = new fsData(serializedInnerDatas);
						result = fsResult.Fail("Failed to serialize " + condition);
						return result;
					}
					serializedInnerDatas.Add(serializedInner);
				}
			}
			else if (storageType == typeof(ConditionAnd<ILootTableParameters>))
			{
				foreach (var condition in (ConditionAnd<ILootTableParameters>)instance)
				{
					if (Serializer.TrySerialize(typeof(ICondition<ILootTableParameters>), condition, out serializedInner).Failed)
					{
						serialized = new fsData(serializedInnerDatas);
						result = fsResult.Fail("Failed to serialize " + condition);
						return result;
					}
					serializedInnerDatas.Add(serializedInner);
				}
			}
			else
			{
				serialized = new fsData(serializedInnerDatas);
				return fsResult.Fail(string.Format("Unsupported storageType '{0}'", storageType));
			}
			serialized = new fsData(serializedInnerDatas);
			return fsResult.Success;
		}

		/// <summary>
		/// Reads a list and adds each element that deserializes into the existing instance, keeping
		/// their order. A failing element is skipped and its messages are added to the returned
		/// result, so one bad entry does not drop the others. Input that is not a list, or an
		/// unsupported storage type, fails outright.
		/// </summary>
		public override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
		{
			var result = fsResult.Success;
			
			if (!data.IsList)
				return fsResult.Fail("Expected list fsData type but got " + data.Type);

			var sourceList = data.AsList;

			if (storageType == typeof(ConditionAnd<ActivityParameters>))
			{
				var conditions = (ConditionAnd<ActivityParameters>)instance;
				foreach (var sourceElement in sourceList)
				{
					object conditionInstance = null;
					var deserializationResult = Serializer.TryDeserialize(sourceElement, typeof(ICondition<ActivityParameters>), ref conditionInstance);
					if (deserializationResult.Failed)
						result.AddMessages(deserializationResult);
					else
						conditions.Add((ICondition<ActivityParameters>)conditionInstance);
				}
			}
			else if (storageType == typeof(ConditionAnd<ILootTableParameters>))
			{
				var conditions = (ConditionAnd<ILootTableParameters>)instance;
				foreach (var sourceElement in sourceList)
				{
					object conditionInstance = null;
					var deserializationResult = Serializer.TryDeserialize(sourceElement, typeof(ICondition<ILootTableParameters>), ref conditionInstance);
					if (deserializationResult.Failed)
						result.AddMessages(deserializationResult);
					else
						conditions.Add((ICondition<ILootTableParameters>)conditionInstance);
				}
			}
			else
			{
				result = fsResult.Fail(string.Format("Unsupported storageType '{0}'", storageType));
			}
			return result;
		}
	}
}
