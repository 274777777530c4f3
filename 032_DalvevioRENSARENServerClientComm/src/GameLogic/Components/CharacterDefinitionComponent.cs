using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// How a character is presented: portrait, animated head, long name and description. The
    /// paths are resource paths; an empty path means the character has none.
    /// </summary>
    public class CharacterDefinitionComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public string PortraitPath { get; set; }

        [IgnoreInSavegame]
        public string AnimatedHeadPath { get; set; }

        [IgnoreInSavegame]
        public string LongName { get; set; }

        [IgnoreInSavegame]
        public string Description { get; set; }

        public object Instantiate()
        {
            return new CharacterDefinitionComponent
            {
                PortraitPath = PortraitPath,
                AnimatedHeadPath = AnimatedHeadPath,
                LongName = LongName,
                Description = Description
            };
        }
    }
}
