/*
 * Extension methods that turn sequences of strings, ints or ActivityRef values into saved arrays
 * built with an ISavegameValueFactory. Elements keep their enumeration order, and an empty
 * sequence gives an empty array. Each ActivityRef becomes an object that holds its ActivityId,
 * Context and StringContext.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Client.Savegames.Saving;


namespace RENSAREN.Client.Savegames.Encoders
{
    public static class SavegameValueFactoryExtensions
    {
        public static ISavedValue ToSavedValue(this IEnumerable<string> value, ISavegameValueFactory valueFactory)
        {
            var result = valueFactory.CreateArray();

            foreach (var element in value)
            {
                result.Add(valueFactory.CreateString(element));
            }

            return result;
        }

        public static ISavedValue ToSavedValue(this IEnumerable<int> value, ISavegameValueFactory valueFactory)
        {
            var result = valueFactory.CreateArray();

            foreach (var element in value)
            {
                result.Add(valueFactory.CreateInt(element));
            }

            return result;
        }

        /// <summary>
        /// SpawnGroupComponentEncoder saves DeathActivities through this overload. Example:
        /// ActivityId 7 with one float context entry ("x", 1.5) and no string context gives {
        /// ActivityId: 7, Context: [ { Id: "x", Value: 1.5 } ], StringContext: [] }.
        /// </summary>
        public static ISavedValue ToSavedValue(this IEnumerable<ActivityRef> activityRefs, ISavegameValueFactory valueFactory)
        {
            var result = valueFactory.CreateArray();

            foreach (var activityRef in activityRefs)
            {
                var activityRefSave = valueFactory.CreateObject();
                activityRefSave.Store("ActivityId", valueFactory.CreateInt(activityRef.ActivityId));

                var contextArraySave = valueFactory.CreateArray();

                // Float and string context entries go into separate arrays because their Value is
                // stored with a different factory method, CreateFloat versus CreateString.
                foreach (var contextEntry in activityRef.Context)
                {
                    SavedObject triggerActivityContextFloatEntrySave = valueFactory.CreateObject();
                    triggerActivityContextFloatEntrySave.Store("Id", valueFactory.CreateString(contextEntry.Id));
                    triggerActivityContextFloatEntrySave.Store("Value", valueFactory.CreateFloat(contextEntry.Value));
                    contextArraySave.Add(triggerActivityContextFloatEntrySave);
                }

                activityRefSave.Store("Context", contextArraySave);
                var stringContextArraySave = valueFactory.CreateArray();

                foreach (var stringContextEntry in activityRef.StringContext)
                {
                    SavedObject triggerActivityContextStringEntrySave = valueFactory.CreateObject();
                    triggerActivityContextStringEntrySave.Store("Id", valueFactory.CreateString(stringContextEntry.Id));
                    triggerActivityContextStringEntrySave.Store("Value", valueFactory.CreateString(stringContextEntry.Value));
                    stringContextArraySave.Add(triggerActivityContextStringEntrySave);
                }

                activityRefSave.Store("StringContext", stringContextArraySave);
                result.Add(activityRefSave);
            }

            return result;
        }
    }
}
