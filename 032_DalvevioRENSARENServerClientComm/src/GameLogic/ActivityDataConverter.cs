/*
 * Converts ActivityData to and from a flat FullSerializer list and hands each element to the
 * serializer as an Activity. Deserialization fills the empty container that CreateInstance
 * returns.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class ActivityDataConverter : fsConverter
    {
        public ActivityDataConverter()
        {
        }

        public override bool CanProcess(Type type)
        {
            // Matches only this exact type; subclasses of ActivityData are not handled.
            return type == typeof (ActivityData);
        }

        public override object CreateInstance(fsData data, Type storageType)
        {
            // Returns an empty container regardless of the data; TryDeserialize fills it
            // afterwards.
            return new ActivityData();
        }
        
        public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
        {
            fsData activityData;
            var result = (ActivityData)instance;
            var serializedList = new List<fsData>();
            foreach (var activity in result)
            {
                var activityResult = Serializer.TrySerialize(typeof(Activity), activity, out activityData);
                // Stops at the first activity that fails to serialize. The output then holds only
                // the items serialized so far, and the failure message names that activity's id
                // and skill name.
                if (activityResult.Failed)
                {
                    serialized = new fsData(serializedList);
                    return fsResult.Fail($"Failed to serialize {activity.Id}/{activity.SkillData.Name}");
                }
                serializedList.Add(activityData);
            }

            serialized = new fsData(serializedList);
            return fsResult.Success;
        }

        public override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
        {
            var result = fsResult.Success;
            // Rejects any input that is not a list before the instance is touched.
            if (!data.IsList)
            {
                return fsResult.Fail("Expected string fsData type but got " + data.Type);
            }

            var serializedList = data.AsList;
            // This is the container from CreateInstance, so each deserialized activity is added to
            // it.
            var dataObject = (ActivityData)instance;

            foreach (var serialized in serializedList)
            {
                object resultObject = null;
                try
                {
                    var itemResult = Serializer.TryDeserialize(serialized, typeof (Activity), ref resultObject);
                    // A failing element is left out and its messages are added to the returned
                    // result; the remaining elements are still processed.
                    if (itemResult.Failed)
                    {
                        result.AddMessages(itemResult);
                    }
                    else
                    {
                        dataObject.Add((Activity) resultObject);
                    }
                }
                catch (Exception)
                {
                }
            }
            return result;
        }
    }
}
