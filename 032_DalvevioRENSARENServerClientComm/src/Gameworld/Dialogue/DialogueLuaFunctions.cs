/*
 * Exposes game-world actions to the dialogue system's Lua environment, so conversations can change
 * team relationships, hand over items, threaten, report deeds, pick speakers, read afflictions and
 * campaign values, and fire trigger scripts. The constructor registers each action under a
 * "Zef"-prefixed Lua name bound to this instance, and Dispose unregisters them. Actions that take
 * Lua tables read each table's "Name" field and resolve it with FindEntityByName, which here
 * matches NameComponent names. World-changing actions run trigger activities or a simulation
 * command inside a VisualizationUnitPublisher scope. Speaker actions write the "Speaker" and
 * "AreaName" dialogue Lua variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Language.Lua;
using PixelCrushers.DialogueSystem;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    public class DialogueLuaFunctions : IDialogueLuaFunctions, IDisposable
    {
        private readonly List<string> mRegisteredFunctions = new List<string>();

        private readonly IGameworldInstance mGameWorld;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        /// <summary>
        /// Holds the entity query from the first FindEntityByName call, and later calls reuse it.
        /// </summary>
        private IEnumerable<Entity> mAvailableEntities;
        

        public DialogueLuaFunctions(IGameworldInstance instance, IRandomNumberGenerator rng)
        {
            mGameWorld = instance;
            mRandomNumberGenerator = rng;
            RegisterMethod("GiveItem");
            RegisterMethod("SetRelationship");
            RegisterMethod("Threaten");
            RegisterMethod("ReportDeed");
            RegisterMethod("GetAffliction");
            RegisterMethod("GetNumberOfAfflictions");
            RegisterMethod("SetRandomSpeaker");
            RegisterMethod("SetRandomSpeakerFromList");
            RegisterMethod("TriggerGoalomatEvent");
            RegisterMethod("SetAnyOtherSpeaker");
            RegisterMethod("SetLuaVariable");
            RegisterMethod("GetCampaignStatusValue");          
        }

        public void Dispose()
        {
            foreach (string registeredFunction in mRegisteredFunctions)
            {
                Lua.UnregisterFunction(registeredFunction);
            }

            mRegisteredFunctions.Clear();
        }
        
        /// <summary>
        /// Reflects the public method with the given name and registers it as "Zef" plus that name,
        /// so "GiveItem" becomes "ZefGiveItem". An unknown name makes GetMethod return null, and
        /// the IsStatic access then throws. The recorded names are what Dispose unregisters.
        /// </summary>
        private void RegisterMethod(string methodName)
        {
            string registerName = "Zef" + methodName;
            var method = typeof(DialogueLuaFunctions).GetMethod(methodName);
            Lua.RegisterFunction(registerName, method.IsStatic ? null : this, method);
            mRegisteredFunctions.Add(registerName);
        }

        /// <summary>
        /// Gets the value of a global campaign status value, 0 if that value hasn't been computed yet or doesn't exist
        /// </summary>
        /// <param name="name">Name of the campaign status to query</param>
        /// <returns>value of the campaign status, 0 if not present</returns>
        public int GetCampaignStatusValue(string name)
        {
            var campaignStatus = mGameWorld.CampaignEntity;
            float retValue;
            // Only these three names are recognised; any other name gives 0.
            switch (name)
            {
                case "ReservoirContaminated":
                    retValue = campaignStatus.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.ReservoirContaminated,0);
                    break;
                case "HarborSuccess":
                    retValue = campaignStatus.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.HarborSuccess, 0);
                    break;
                case "PrisonMostCiviliansDead":
                    retValue = campaignStatus.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.PrisonMostCiviliansDead, 0);
                    break;
                default:
                    retValue = 0;
                    break;
            }
            // The cast truncates toward zero, so a status of 2.7 returns 2 and -0.5 returns 0.
            return (int)retValue;
        }

        public void TriggerGoalomatEvent(string name)
        {
            Logger.Default.Info($"{name} event triggered");
            // The publisher scope wraps the command execution and is disposed once the command has
            // run.
            using (var visPub = new VisualizationUnitPublisher(mGameWorld))
            {
                var data = new SerializableActivityContext();
                data.Add(GameLogic.TriggerActivity.ContextEntries.TriggerScriptItemId, name);
                // Builds a skill activation for the trigger-script activity, issued by the
                // environment entity at the zero position. The event name is passed as the trigger
                // script item id, and the generator's current seeds are passed along with the
                // generator.
                var cmd = new ActivateSkillCommand(GameLogicIDs.TriggerActivities.ExecuteTriggerScriptItem, data,
                                                       mGameWorld.EnvironmentEntity.Id,
                                                       IntVector2D.Zero, null, null, 0, mGameWorld, mRandomNumberGenerator,
                                                       mRandomNumberGenerator.CurrentSeeds);
                mGameWorld.Simulation.Execute(cmd);
            }
        }

        /// <summary>
        /// Ally, Enemy, Ignore or Neutral
        /// </summary>
        /// <param name="relationship"></param>
        /// <returns></returns>
        public static int GetRelationshipId(string relationship)
        {
            // Matching is exact and case-sensitive. Any other string, such as "neutral" or "Ally",
            // maps to the neutral relationship, which is why SetRelationship lowercases and trims
            // its input first.
            switch (relationship)
            {
                case "friend":
                case "ally":
                    return Relationship.AllyRelationship.Id;
                case "foe":
                case "enemy":
                    return Relationship.EnemyRelationship.Id;
                case "ignore":
                    return Relationship.IgnoreRelationship.Id;
                default:
                    return Relationship.NeutralRelationship.Id;
            }
        }

        public void SetRandomSpeaker()
        {
            // Only player agents that are not dead, despawned, unconscious or in shock are
            // eligible to speak.
            Entity[] speakers =
                mGameWorld.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>().Where(
                    entity => !entity.IsAgentDeadOrDespawnedOrUnconsciousOrInShock()).ToArray();

            // The chosen agent's dialogue id becomes the Speaker variable, and its area name
            // becomes AreaName.
            var speaker = mRandomNumberGenerator.SelectRandomItem(speakers);
            DialogueLua.SetVariable("Speaker", speaker.GetComponent<DialogueNameComponent>().Id);
            DialogueLua.SetVariable("AreaName", mGameWorld.MetaSystemsContext.DialogueSystem.GetAreaNameFor(speaker));
        }

        /// <summary>
        /// Picks a speaker randomly from the passed in list of potential speaker names.
        /// Will silently fail and set nothing if none of the units are in level
        /// Splits on | character using a string.split
        /// Call via LUA thusly:
        /// Lua: var x = (PotentialMercs as string);
        /// Lua: ZefSetRandomSpeakerFromList(x);
        /// </summary>
        /// <param name="potentialMercs"></param>
        public void SetRandomSpeakerFromList(string potentialMercs)
        {
            // Names are separated by '|', so "A|B" yields "A" and "B". They are compared exactly
            // with DialogueNameComponent ids.
            string[] potentialList = potentialMercs.Split('|');
            Entity[] speakers = mGameWorld.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>().Where(
                    entity => !entity.IsAgentDeadOrDespawnedOrUnconsciousOrInShock()).ToArray();

            var playerSpeaker = "None"; 
            Entity speaker = null;
            //weve gotta compare our names with the names of the entities, but only if theyre alive and in the level. 
            bool foundAny = false;
            // This check establishes that at least one eligible agent has a listed id, which is
            // what lets the redraw loop below finish.
            for (int i = 0; i < speakers.Length; i++)
            {
                if (potentialList.Contains(speakers[i].GetComponent<DialogueNameComponent>().Id))
                {
                    foundAny = true;
                }
            }
            if (!foundAny)
            {
                Logger.Debug.Warning("Dialog LUA called a SetRandomSpeakerFromList, but none of the characters in the list are in this level!");
                return;
            }
            // Draws eligible agents at random and discards any whose id is not listed.
            // playerSpeaker starts as "None", so a list containing "None" skips the loop entirely.
            // In that case Speaker is set to "None" and AreaName is left unchanged, which is why
            // speaker is checked for null below.
            while (!potentialList.Contains(playerSpeaker))
            {
                speaker = mRandomNumberGenerator.SelectRandomItem(speakers);
                playerSpeaker = speaker.GetComponent<DialogueNameComponent>().Id;                
            }
            

            DialogueLua.SetVariable("Speaker", playerSpeaker);
            if (speaker != null)
            {
                DialogueLua.SetVariable("AreaName", mGameWorld.MetaSystemsContext.DialogueSystem.GetAreaNameFor(speaker));
            }
        }

        //string Name of variable, string value. 
        //Sets a global lua variable - useful for transferring dialog tree  data.
        // USAGE: To properly set this, in lua do it thusly
        // var x = (YourVariableToSet as string)
        // ZefSetLuaVariable("YourVariableToSet",x);
        public void SetLuaVariable(string variableName, string value)
        {
            DialogueLua.SetVariable(variableName, value);
        }

        public void SetAnyOtherSpeaker() 
        {

            Entity[] speakers =
                mGameWorld.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>().Where(
                    entity => !entity.IsAgentDeadOrDespawnedOrUnconsciousOrInShock()).ToArray();
            // Reads the current Speaker so that a different eligible agent can be picked.
            string oldSpeaker = DialogueLua.GetVariable("Speaker").AsString;
            string playerSpeaker = oldSpeaker;
            Entity speaker = null;
            // With two or more eligible agents, draws until the id differs from the current
            // Speaker. With exactly one, that agent is used even if it is already the speaker.
            // With none, Speaker is rewritten with its old value and AreaName is not touched.
            if (speakers.Length > 1)
            {
                while (playerSpeaker == oldSpeaker)
                {

                    speaker = mRandomNumberGenerator.SelectRandomItem(speakers);
                    playerSpeaker = speaker.GetComponent<DialogueNameComponent>().Id;
                }

            }
            else if (speakers.Length == 1)
            {
                speaker = speakers[0];
                playerSpeaker = speaker.GetComponent<DialogueNameComponent>().Id;
            }
            DialogueLua.SetVariable("Speaker", playerSpeaker);
            if (speaker != null)
            {
                DialogueLua.SetVariable("AreaName", mGameWorld.MetaSystemsContext.DialogueSystem.GetAreaNameFor(speaker));
            }
        }

        public float GetNumberOfAfflictions(Language.Lua.LuaTable entity)
        {
            var luaValue = entity.GetValue("Name");
            var entityEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, luaValue.Value.ToString());
            if (entityEntity != null)
            {
                // Counts every affliction state component on the entity and returns the count as a
                // float. For example, two afflictions give 2.0.
                return entityEntity.GetComponents<AfflictionStateComponent>().Count();
            }

            Logger.Default.Error(
                $"{"GetNumberOfAfflictions"}(\"{luaValue}\"): Couldn't find entity for {luaValue}");
            // An unknown entity is logged and counts as having no afflictions.
            return 0f;
        }

        public string GetAffliction(Language.Lua.LuaTable entity, string afflictionName)
        {
            var entityValue = entity.GetValue("Name");
            var entityEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem,
                                                entityValue.Value.ToString());

            if (entityEntity != null)
            {
                int afflictionId;
                // Affliction names are resolved through the same GameLogicIDs lookup that
                // HasAffliction uses.
                if (GameLogicIDs.GetLookup(typeof(GameLogicIDs.Afflictions)).TryGetValue(afflictionName, out afflictionId))
                {
                    var aff =
                        entityEntity.GetComponents<AfflictionStateComponent>().FirstOrDefault(
                            a => a.AfflictionId == afflictionId);
                    // Returns the name of that affliction's current state. If the entity lacks the
                    // affliction, an empty string is returned without logging.
                    if (aff != null)
                        return aff.CurrentState.Name;
                }
                else
                {
                    Logger.Default.Error(
                        $"{"GetAffliction"}(\"{entityValue}\", \"{afflictionName}\"): Couldn't find affliction for {afflictionName}");
                }
            }
            else
            {
                Logger.Default.Error(
                    $"{"GetAffliction"}(\"{entityValue}\", \"{afflictionName}\"): Couldn't find entity for {entityValue}");
            }

            // The empty string also covers an unknown entity or an unknown affliction name, and
            // both of those cases are logged above.
            return string.Empty;
        }

        public void SetRelationship(string relationship, Language.Lua.LuaTable entity, Language.Lua.LuaTable target)
        {
            // Normalises the text before lookup, so " Enemy " becomes "enemy" and maps to the
            // enemy relationship id.
            relationship = relationship.ToLower().Trim();
            int relationshipId = GetRelationshipId(relationship);

            var entityValue = entity.GetValue("Name");
            var targetValue = target.GetValue("Name");

            var entityEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, entityValue.Value.ToString());
            var targetEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, targetValue.Value.ToString());

            // The relationship is set between the two entities' teams, not between the entities
            // themselves.
            int teamA = entityEntity.GetComponent<TeamComponent>().Team.ID;
            int teamB = targetEntity.GetComponent<TeamComponent>().Team.ID;

            // Team ids and the relationship id travel as floats in the trigger activity context.
            var data = new System.Collections.Generic.Dictionary<string, float>
                           {
                               {GameLogic.TriggerActivity.ContextEntries.TeamA, teamA},
                               {GameLogic.TriggerActivity.ContextEntries.TeamB, teamB},
                               {GameLogic.TriggerActivity.ContextEntries.TeamRelationship, relationshipId}
                           };
            var triggerActivityContext = new ServerClientCommons.Trigger.TriggerActivityContext(data, new Dictionary<string, string>());
            using (var visPub = new VisualizationUnitPublisher(mGameWorld))
            {
                mGameWorld.ActivitySystem.RunTriggerActivity(GameLogicIDs.DialogueActivities.SetTeamRelationship,
                                                             triggerActivityContext, entityEntity, targetEntity);
            }
        }

        public void Threaten(Language.Lua.LuaTable entity, Language.Lua.LuaTable target)
        {
            var entityValue = entity.GetValue("Name");
            var targetValue = target.GetValue("Name");

            var entityEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, entityValue.Value.ToString());
            var targetEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, targetValue.Value.ToString());

            using (var visPub = new VisualizationUnitPublisher(mGameWorld))
            {
                // Threaten carries no extra data, so the shared null context is passed in place of
                // a built one.
                mGameWorld.ActivitySystem.RunTriggerActivity(GameLogicIDs.DialogueActivities.Threaten,
                                                             ServerClientCommons.Trigger.NullTriggerActivityContext.Instance, entityEntity,
                                                             targetEntity);
            }
        }

        public void ReportDeed(string deed, Language.Lua.LuaTable entity, Language.Lua.LuaTable target)
        {
            var entityValue = entity.GetValue("Name");
            var targetValue = target.GetValue("Name");

            var entityEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem,entityValue.Value.ToString());
            var targetEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem,targetValue.Value.ToString());
           
            // The deed id travels in the string data, and the float data stays empty.
            var floatData = new System.Collections.Generic.Dictionary<string, float>();
            var stringData = new Dictionary<string, string>()
                                 {{GameLogic.TriggerActivity.ContextEntries.DeedId, deed}};

            var triggerActivityContext = new ServerClientCommons.Trigger.TriggerActivityContext(floatData, stringData);
            using (var visPub = new VisualizationUnitPublisher(mGameWorld))
            {
                mGameWorld.ActivitySystem.RunTriggerActivity(GameLogicIDs.DialogueActivities.ReportDeed,
                                                             triggerActivityContext, entityEntity, targetEntity);
            }
        }

        public void GiveItem(string itemName, float amount, Language.Lua.LuaTable entity, Language.Lua.LuaTable target)
        {
            // The item's position in the short-name list picks the id at the same position in the
            // value list, so both lists must come in the same order.
            var allItemNames = GameLogicIDs.GetShortNameListFor(typeof(GameLogicIDs.Items)).ToArray();
            var allItemIds = GameLogicIDs.GetValueList<int>(typeof(GameLogicIDs.Items)).ToArray();
            // A name that is not in the list gives -1, and then no item is given.
            int itemInt = Array.IndexOf(allItemNames, itemName);
            if (itemInt > 0)
            {
                int itemId = allItemIds[itemInt];
                var entityValue = entity.GetValue("Name");
                var targetValue = target.GetValue("Name");

                var entityEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, entityValue.Value.ToString());
                var targetEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, targetValue.Value.ToString());

                // The float amount is truncated to an int, so 2.9 gives 2.
                GiveItemInternal(itemId, (int) amount, entityEntity, targetEntity);
            }
        }

        /// <summary>
        /// Matches NameComponent names, unlike the DialogueNameComponent ids used by
        /// DialogueLuaConditions. The first matching entity wins, and no match gives null.
        /// </summary>
        public Entity FindEntityByName(EntitySystem entitySystem, string name)
        {
            if (mAvailableEntities == null)
            {
                mAvailableEntities = entitySystem.GetEntitiesWithComponent<NameComponent>();
            }

            return mAvailableEntities.FirstOrDefault(p => p.GetComponent<NameComponent>().Name.Equals(name));
        }
        
        /// <summary>
        /// Packs the amount as float data and the item id as a decimal string. It then runs the
        /// GiveItem trigger activity from entity to target inside a publisher scope.
        /// </summary>
        private void GiveItemInternal(int itemId, int amount, Entity entity, Entity target)
            {
            var floatData = new System.Collections.Generic.Dictionary<string, float>();
            floatData.Add(GameLogic.TriggerActivity.ContextEntries.ItemAmount, amount);

            var stringData = new Dictionary<string, string>();
            stringData.Add(GameLogic.TriggerActivity.ContextEntries.ItemId, itemId.ToString());

            var triggerActivityContext = new ServerClientCommons.Trigger.TriggerActivityContext(floatData, stringData);
            using (var visPub = new VisualizationUnitPublisher(mGameWorld))
            {
                mGameWorld.ActivitySystem.RunTriggerActivity(GameLogicIDs.DialogueActivities.GiveItem, triggerActivityContext, entity, target);
            }
        }

    }
}
