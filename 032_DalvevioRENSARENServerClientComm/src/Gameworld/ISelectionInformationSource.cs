/*
 * Answers whether the source entity should be used as the center of a skill.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ISelectionInformationSource
    {
        bool UseSourceEntityAsSkillCenter();
    }
}
