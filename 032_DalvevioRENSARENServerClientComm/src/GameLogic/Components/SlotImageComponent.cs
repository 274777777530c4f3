using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The image of one slot an item modification fits; an item has one such component per slot.
    /// Comes from definitions and is copied as it is.
    /// </summary>
    public class SlotImageComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public string Image { get; set; }

        public object Instantiate()
        {
            return new SlotImageComponent { Image = Image };
        }
    }
}
