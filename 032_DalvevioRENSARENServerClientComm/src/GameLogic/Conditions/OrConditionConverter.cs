/*
 * Serializes a ConditionOr over ActivityParameters as a list of inner conditions, each written
 * through the serializer as ICondition<ActivityParameters>. It rebuilds the condition by adding
 * each deserialized element to a fresh instance.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class OrConditionConverter : fsConverter
	{
		[UsedImplicitly]
		public OrConditionConverter()
			: base()
		{

		}

		/// <summary>
		/// Only ConditionOr&lt;ActivityParameters&gt; is handled.
		/// </summary>
		public override bool CanProcess(Type type)
		{
			return type == typeof(ConditionOr<ActivityParameters>);
		}

		/// <summary>
		/// Always creates an empty ConditionOr&lt;ActivityParameters&gt;, whatever the storage
		/// type; TryDeserialize then fills it.
		/// </summary>
		public override object CreateInstance(fsData data, Type storageType)
		{
			return new ConditionOr<ActivityParameters>();
		}

		/// <summary>
		/// Stops at the first inner condition that fails and returns a failure, with serialized
		/// holding the entries written so far.
		/// </summary>
		public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
		{
			var result = fsResult.Success;
			fsData serializedInner;
			var conditions = (ConditionOr<ActivityParameters>)instance;
			var serializedInnerDatas = new List<fsData>();

			foreach (var condition in conditions)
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
			serialized = new fsData(serializedInnerDatas);
			return fsResult.Success;
		}

		public override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
		{
			var result = fsResult.Success;
			
			if (!data.IsList)
				return fsResult.Fail("Expected string fsData type but got " + data.Type);

			var sourceList = data.AsList;
			var conditions = (ConditionOr<ActivityParameters>)instance;
			// Failing elements are skipped and their messages are added to the result; the others
			// are still added in list order.
			foreach (var sourceElement in sourceList)
			{
				object conditionInstance = null;
				var deserializationResult = Serializer.TryDeserialize(sourceElement, typeof(ICondition<ActivityParameters>), ref conditionInstance);
				if (deserializationResult.Failed)
					result.AddMessages(deserializationResult);
				else
					conditions.Add((ICondition<ActivityParameters>)conditionInstance);
			}

			return result;
		}
	}
}
