/*
 * Enumerable collection of entity templates, with id lookup through the indexer or TryGet. It also
 * returns arrays of player agent, weapon, kitchen utensil, grenade and map templates.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface IEntityDefinitionData : IEnumerable<EntityTemplate>
    {
        EntityTemplate this[int id] { get; }

        EntityTemplate[] GetPlayerAgentTemplates();

        /// <summary>
        /// Callers that omit the argument get includeDev set to true.
        /// </summary>
        EntityTemplate[] GetWeaponTemplates(bool includeDev = true);

        EntityTemplate[] GetKitchenUtensilTemplates();

        EntityTemplate[] GetGrenadeTemplates();

        EntityTemplate[] GetMapTemplates();

        bool TryGetTemplate(int id, out EntityTemplate template);
    }
}
