/*
 * Marks whether a status value comes from the source or the target.
 */
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public enum StatusValueOrigin
    {
        Source,
        Target
    }
}
