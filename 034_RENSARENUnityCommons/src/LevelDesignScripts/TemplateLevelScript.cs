/*
 * An identifiable component that adds nothing to its base class.
 */
using RENSAREN.UnityCommons.UniqueComponentIdentifiers;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class TemplateLevelScript : AIdentifiableComponent
    {
    }
}
