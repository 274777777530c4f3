using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The items and loot tables an entity's inventory is filled from once it has slots. The
    /// inventory system empties both lists after use, so the items are granted only once.
    /// </summary>
    public class StartItemsComponent : IInstantiableComponent
    {
        public List<StartItem> StartItems { get; set; } = new List<StartItem>();

        public List<int> StartLootTables { get; set; } = new List<int>();

        [UsedImplicitly]
        public StartItemsComponent()
        { }

        /// <summary>
        /// Both lists are copied, so emptying an instance's lists leaves the template's full.
        /// </summary>
        public object Instantiate()
        {
            return new StartItemsComponent
            {
                StartItems = StartItems.Select(i => new StartItem(i.Id, i.Amount)).ToList(),
                StartLootTables = StartLootTables.ToList()
            };
        }
    }
}
