/*
 * A component listing the target hit area ids an item protects. Instantiate makes a new component
 * with its own copy of the list, so changing the ids on one instance leaves the other unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Armor protects its wearer on the target hit areas listed here.
    /// </summary>
    public class ArmorComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public List<int> ProtectedTargetHitAreasIds { get; set; } = new List<int>();

        [UsedImplicitly]
        public ArmorComponent() {}

        public object Instantiate()
        {
            return new ArmorComponent
            {
                ProtectedTargetHitAreasIds = ProtectedTargetHitAreasIds.ToList()
            };
        }
    }
}
