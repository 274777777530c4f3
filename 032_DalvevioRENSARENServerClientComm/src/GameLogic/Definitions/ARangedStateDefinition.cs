/*
 * Abstract base for state definitions that each decide whether a given status value falls inside
 * their band.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    public abstract class ARangedStateDefinition : StateDefinition
    {
        public abstract bool IsInRange(StatusValue statusValue);
    }
}
