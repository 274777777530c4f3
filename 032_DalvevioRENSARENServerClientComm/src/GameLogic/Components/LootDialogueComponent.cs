/*
 * Holds a dialogue id that is excluded from savegames; Instantiate copies it, and the constructor
 * is marked as used implicitly.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class LootDialogueComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public LootDialogueComponent()
        {
        }

        [IgnoreInSavegame]
        public string DialogueId { get; set; }

        public object Instantiate()
        {
            // A null DialogueId stays null in the clone.
            return new LootDialogueComponent()
            {
                DialogueId = DialogueId
            };
        }
    }
}
