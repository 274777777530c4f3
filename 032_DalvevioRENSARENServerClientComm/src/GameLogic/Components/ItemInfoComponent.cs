using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// How an item is shown and how many inventory cells it takes: the mask marks the cells the
    /// item covers, so its size is the number of set cells.
    /// </summary>
    public class ItemInfoComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public ItemMask ItemMask { get; set; } = ItemMasks.OneSlotMask();

        [IgnoreInSavegame]
        public string GameIconPath { get; set; }

        [IgnoreInSavegame]
        public string Tooltip { get; set; }

        /// <summary>
        /// True for items that cover two cells.
        /// </summary>
        [fsIgnore]
        public bool IsTwoSlot
        {
            get { return ItemMask != null && ItemMask.Mask != null && ItemMask.Mask.Count(m => m) == 2; }
        }

        [UsedImplicitly]
        public ItemInfoComponent() {}

        /// <summary>
        /// The mask is shared with the template; items never change it.
        /// </summary>
        public object Instantiate()
        {
            return new ItemInfoComponent
            {
                ItemMask = ItemMask,
                GameIconPath = GameIconPath,
                Tooltip = Tooltip
            };
        }
    }
}
