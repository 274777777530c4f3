/*
 * Exposes game-world checks to the dialogue system's Lua environment so that conversation
 * conditions can query entities and dialogue variables. The constructor registers each check under
 * a "Zef"-prefixed Lua name bound to this instance, and Dispose unregisters every one of them so
 * Lua stops calling into the instance. Entity-based checks receive a Lua table, read its "Name"
 * field and resolve it through FindEntityByName, which matches against DialogueNameComponent ids.
 * When the name does not resolve to an entity, every entity-based check returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using PixelCrushers.DialogueSystem;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    public class DialogueLuaConditions : IDialogueLuaConditions, IDisposable
    {
        private  readonly List<string> mRegisteredFunctions = new List<string>();

        private readonly IGameworldInstance mGameWorld;

        private IRandomNumberGenerator mRandomNumberGenerator;
        /// <summary>
        /// Holds the entity query from the first FindEntityByName call. Later calls reuse it
        /// instead of querying again, whatever entity system they pass.
        /// </summary>
        private IEnumerable<Entity> mAvailableEntities;

        public DialogueLuaConditions(IGameworldInstance instance, IRandomNumberGenerator rng)
        {
            mGameWorld = instance;
            mRandomNumberGenerator = rng;

            RegisterMethod("AllHostileDead");
            RegisterMethod("IsConscious");
            RegisterMethod("HasLowHP");
            RegisterMethod("HasAffliction");
            RegisterMethod("CheckLuaVariable");
           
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
        /// Looks up the public method with the same name by reflection and registers it as "Zef"
        /// plus the name, so "HasLowHP" becomes "ZefHasLowHP". An unknown name makes GetMethod
        /// return null, and the IsStatic access then throws. Each registered name is recorded so
        /// that Dispose can remove it.
        /// </summary>
        private void RegisterMethod(string methodName)
        {
            string registerName = "Zef" + methodName;
            var method = typeof(DialogueLuaConditions).GetMethod(methodName);
            Lua.RegisterFunction(registerName, method.IsStatic ? null : this, method);
            mRegisteredFunctions.Add(registerName);
        }

        /// <summary>
        /// True only when the named entity exists and is neither unconscious nor dead or despawned.
        /// </summary>
        public bool IsConscious(Language.Lua.LuaTable entity)
        {
            var luaValue = entity.GetValue("Name");
            var eStat = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, luaValue.Value.ToString());
            if (eStat != null)
                return !eStat.IsAgentUnconscious() && !eStat.IsAgentDeadOrDespawned();
            return false;
        }

        public Entities.Entity FindEntityByName(EntitySystem entitySystem, string name)
        {
            if (mAvailableEntities == null)
            {
                mAvailableEntities = entitySystem.GetEntitiesWithComponent<DialogueNameComponent>();
            }

            return mAvailableEntities.FirstOrDefault(p => p.GetComponent<DialogueNameComponent>().Id.Equals(name));
        }

        /// <summary>
        /// A missing health value defaults to 0, which counts as low. For example, health 4.5 gives
        /// true and health 5 gives false.
        /// </summary>
        public bool HasLowHP(Language.Lua.LuaTable entity)
        {
            var luaValue = entity.GetValue("Name");
            var eStat = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem, luaValue.Value.ToString());
            if (eStat != null)
                return eStat.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.Health, 0f) < 5;
            return false;
        }

        /// <summary>
        /// Uses the first player-controller team, and ElementAt(0) throws when there is none. The
        /// result is true when no hostile team has a member that is still alive, present and not
        /// pacified. Pacified survivors therefore count as defeated, and having no hostile teams at
        /// all gives true.
        /// </summary>
        public bool AllHostileDead()
        {
            var teamInfo = mGameWorld.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            var team = teamInfo.GetAllPlayerControllerTeams().ToList().ElementAt(0);
            return !teamInfo.GetAllHostileTeamsForTeam(team).Any(t => t.Any(e => !e.IsAgentDeadOrDespawned() && !e.IsAgentPacified()));
        }

        /// <summary>
        /// Compares the variable's string form with value by exact string equality, so "Yes" and
        /// "yes" differ.
        /// </summary>
        public bool CheckLuaVariable(string variableName, string value)
        {
            return DialogueLua.GetVariable(variableName).AsString == value;
        }

        public bool HasAffliction(Language.Lua.LuaTable entity, string afflictionName)
        {
            var entityValue = entity.GetValue("Name");
            var entityEntity = FindEntityByName(mGameWorld.MetaSystemsContext.EntitySystem,
                                                entityValue.Value.ToString());

            if (entityEntity != null)
            {
                int afflictionId;
                // Resolves the affliction name to its id through the GameLogicIDs affliction
                // lookup. An unknown name is logged as an error and the method falls through to
                // false.
                if (GameLogicIDs.GetLookup(typeof(GameLogicIDs.Afflictions)).TryGetValue(afflictionName, out afflictionId))
                {
                    // Any AfflictionStateComponent on the entity with a matching id makes the
                    // check true.
                    var aff =
                        entityEntity.GetComponents<AfflictionStateComponent>().FirstOrDefault(
                            a => a.AfflictionId == afflictionId);
                    if (aff != null)
                        return true;
                }
                else
                {
                    Logger.Default.Error(
                        $"{"HasAffliction"}(\"{entityValue}\", \"{afflictionName}\"): Couldn't find affliction for {afflictionName}");
                }
            }
            else
            {
                Logger.Default.Error(
                    $"{"HasAffliction"}(\"{entityValue}\", \"{afflictionName}\"): Couldn't find entity for {entityValue}");
            }

            return false;
        }
    }
}
