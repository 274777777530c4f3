/*
 * An empty implementation of ICharacterStatusEffectsModel that declares no members of its own.
 */
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface
{
    public class CharacterStatusEffectsModel : ICharacterStatusEffectsModel
    {
    }
}
