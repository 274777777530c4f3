/*
 * Converts loaded savegame values into the shapes encoders need and turns each failure into a
 * LoadGameException with a descriptive message. ToArray, ToObject and the typed field getters on a
 * LoadedObject wrap TryCast and TryGet. The LoadFrom overloads fill collections from arrays, and
 * LoadActivityRefs rebuilds ActivityRef arrays from nested objects that hold an id plus float and
 * string context entries. Encoders can chain these calls without checking results and let the
 * exception propagate.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.Savegames.Loading;

namespace RENSAREN.Client.Savegames.Encoders
{
    public static class LoadedValueExtensions
    {
        public static LoadedArray ToArray(this LoadedValue value)
        {
            LoadedArray array;
            if(value.TryCast(out array))
            {
                return array;
            }
            // The message uses value.GetType().Name, so it names the concrete LoadedValue class
            // that was actually found.
            throw new LoadGameException(String.Format("Couldn't convert '{0}' to '{1}'", value.GetType().Name, nameof(LoadedArray)));
        }

        public static LoadedObject ToObject(this LoadedValue value)
        {
            LoadedObject @object;
            if(value.TryCast(out @object))
            {
                return @object;
            }
            throw new LoadGameException(String.Format("Couldn't convert '{0}' to '{1}'", value.GetType().Name, nameof(LoadedObject)));
        }

        /// <summary>
        /// Only checks that the field is present; the value is returned without any type check, and
        /// conversion is left to the caller.
        /// </summary>
        public static LoadedValue GetValue(this LoadedObject @object, string fieldName)
        {
            LoadedValue value;
            if(@object.TryGet(fieldName, out value))
            {
                return value;
            }
            throw new LoadGameException(String.Format("Couldn't find field '{0}'", fieldName));
        }

        /// <summary>
        /// TryGet handles both the lookup and the conversion, so after it fails, Has tells the two
        /// causes apart. A missing field gives "Couldn't find field", and a field of another type
        /// gives a message with its actual type from TypeOf. The float, int, array and object
        /// getters below follow the same pattern.
        /// </summary>
        public static string GetString(this LoadedObject @object, string fieldName)
        {
            string value;
            if(@object.TryGet(fieldName, out value))
            {
                return value;
            }
            if(!@object.Has(fieldName))
            {
                throw new LoadGameException(String.Format("Couldn't find field '{0}'", fieldName));
            }
            // Reached only when the field exists but TryGet could not produce a string from it.
            throw new LoadGameException(String.Format("Couldn't convert '{0}' from '{1}' to 'string'", fieldName, @object.TypeOf(fieldName).Name));
        }

        public static float GetFloat(this LoadedObject @object, string fieldName)
        {
            float value;
            if(@object.TryGet(fieldName, out value))
            {
                return value;
            }
            if(!@object.Has(fieldName))
            {
                throw new LoadGameException(String.Format("Couldn't find field '{0}'", fieldName));
            }
            throw new LoadGameException(String.Format("Couldn't convert '{0}' from '{1}' to 'float'", fieldName, @object.TypeOf(fieldName).Name));
        }

        public static int GetInt(this LoadedObject @object, string fieldName)
        {
            int value;
            if(@object.TryGet(fieldName, out value))
            {
                return value;
            }
            if(!@object.Has(fieldName))
            {
                throw new LoadGameException(String.Format("Couldn't find field '{0}'", fieldName));
            }
            throw new LoadGameException(String.Format("Couldn't convert '{0}' from '{1}' to 'int'", fieldName, @object.TypeOf(fieldName).Name));
        }

        public static LoadedArray GetArray(this LoadedObject @object, string fieldName)
        {
            LoadedArray value;
            if(@object.TryGet(fieldName, out value))
            {
                return value;
            }
            if(!@object.Has(fieldName))
            {
                throw new LoadGameException(String.Format("Couldn't find field '{0}'", fieldName));
            }
            throw new LoadGameException(String.Format("Couldn't convert '{0}' from '{1}' to '{2}'", fieldName, @object.TypeOf(fieldName).Name, nameof(LoadedArray)));
        }

        public static LoadedObject GetObject(this LoadedObject @object, string fieldName)
        {
            LoadedObject value;
            if(@object.TryGet(fieldName, out value))
            {
                return value;
            }
            if(!@object.Has(fieldName))
            {
                throw new LoadGameException(String.Format("Couldn't find field '{0}'", fieldName));
            }
            throw new LoadGameException(String.Format("Couldn't convert '{0}' from '{1}' to '{2}'", fieldName, @object.TypeOf(fieldName).Name, nameof(LoadedObject)));
        }

        /// <summary>
        /// Entries are added one at a time, so an entry that is not a string throws after the
        /// earlier entries are already in target. Target is not cleared first, so the loaded
        /// strings add to whatever it already holds.
        /// </summary>
        public static void LoadFrom(this ICollection<string> target, LoadedArray array)
        {
            foreach(LoadedValue value in array)
            {
                string str;
                if(!value.TryCast(out str))
                {
                    throw new LoadGameException("Couldn't load string entry from array!");
                }
                target.Add(str);
            }
        }

        /// <summary>
        /// Works like the string overload: an entry that is not an int throws, and the ints before
        /// it have already been added.
        /// </summary>
        public static void LoadFrom(this ICollection<int> target, LoadedArray array)
        {
            foreach(LoadedValue value in array)
            {
                int i;
                if(!value.TryCast(out i))
                {
                    throw new LoadGameException("Couldn't load int entry from array!");
                }
                target.Add(i);
            }
        }

        /// <summary>
        /// Despite the bool result, a value that is not an array throws instead of returning false.
        /// </summary>
        public static bool LoadActivityRefs(this LoadedValue loadedValue, string fieldName, string callerName, out ActivityRef[] result)
        {
            LoadedArray data;
            if(!loadedValue.TryCast(out data))
            {
                throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't convert data to array!", callerName, fieldName));
            }

            return LoadActivityRefs(data, fieldName, callerName, out result);
        }

        /// <summary>
        /// Returns true or throws; no path returns false. Each array entry must be an object with
        /// an int ActivityId, a Context array of float entries and a StringContext array of string
        /// entries, and all of them are required. An empty array gives an empty result. callerName
        /// and fieldName prefix every message; for example, caller "Load" and field "Refs" give
        /// "Load(fieldName: Refs): Couldn't find 'Context'".
        /// </summary>
        public static bool LoadActivityRefs(this LoadedArray data, string fieldName, string callerName, out ActivityRef[] result)
        {
            List<ActivityRef> target = new List<ActivityRef>();
            foreach(LoadedValue value in data)
            {
                LoadedObject activityRefData;
                if(!value.TryCast(out activityRefData))
                {
                    throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't convert entry to object!", callerName, fieldName));
                }
                ActivityRef activityRef = new ActivityRef();

                int activityId;
                if(!activityRefData.TryGet("ActivityId", out activityId))
                {
                    throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't find '{2}'", callerName, fieldName, "ActivityId"));
                }
                activityRef.ActivityId = activityId;

                {
                    // Each context block is wrapped in its own braces so both can use the local
                    // name context. The Context key holds float entries, and the StringContext key
                    // holds string entries.
                    LoadedArray context;
                    if(!activityRefData.TryGet("Context", out context))
                    {
                        throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't find '{2}'", callerName, fieldName, "Context"));
                    }

                    List<TriggerActivityContextFloatEntry> floatContext = new List<TriggerActivityContextFloatEntry>();
                    foreach(LoadedValue floatEntryValue in context)
                    {
                        LoadedObject floatEntry;
                        if(!floatEntryValue.TryCast(out floatEntry))
                        {
                            throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't convert floatentry to object!", callerName, fieldName));
                        }
                        string floatEntryId;
                        if(!floatEntry.TryGet("Id", out floatEntryId))
                        {
                            throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't missing floatentry '{2}'!", callerName, fieldName, "Id"));
                        }
                        float floatValue;
                        if(!floatEntry.TryGet("Value", out floatValue))
                        {
                            throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't missing floatentry '{2}'!", callerName, fieldName, "Value"));
                        }
                        // Each float entry needs a string Id and a float Value; if either is
                        // missing or has the wrong type, the entry throws.
                        floatContext.Add(new TriggerActivityContextFloatEntry { Id = floatEntryId, Value = floatValue });
                    }
                    activityRef.Context = floatContext.ToArray();
                }
                
                {
                    LoadedArray context;
                    if(!activityRefData.TryGet("StringContext", out context))
                    {
                        throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't find '{2}'", callerName, fieldName, "StringContext"));
                    }

                    List<TriggerActivityContextStringEntry> stringContext = new List<TriggerActivityContextStringEntry>();
                    foreach(LoadedValue stringEntryValue in context)
                    {
                        LoadedObject stringEntry;
                        if(!stringEntryValue.TryCast(out stringEntry))
                        {
                            throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't convert stringentry to object!", callerName, fieldName));
                        }
                        string stringEntryId;
                        if(!stringEntry.TryGet("Id", out stringEntryId))
                        {
                            throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't missing stringentry '{2}'!", callerName, fieldName, "Id"));
                        }
                        string stringValue;
                        if(!stringEntry.TryGet("Value", out stringValue))
                        {
                            throw new LoadGameException(String.Format("{0}(fieldName: {1}): Couldn't missing stringentry '{2}'!", callerName, fieldName, "Value"));
                        }
                        // Each string entry needs both a string Id and a string Value.
                        stringContext.Add(new TriggerActivityContextStringEntry { Id = stringEntryId, Value = stringValue });
                    }
                    activityRef.StringContext = stringContext.ToArray();
                }
                target.Add(activityRef);
            }
            // result is assigned only after every entry has loaded, so the only path out of the
            // method without an exception returns a complete array.
            result = target.ToArray();
            return true;
        }
    }
}
