/*
 * Read-only value wrapping the visual entity being highlighted. A default-constructed instance has
 * a null Target.
 */
namespace RENSAREN.Client.Visualization.Picker
{
    using RENSAREN.Client.Visualization.Agents;

    public struct HighlightedEntity
    {
        #region Construction

        public HighlightedEntity(IGenericVisualEntity target)
        {
            Target = target;
        }

        #endregion

        #region Fields

        public readonly IGenericVisualEntity Target;

        #endregion
    }
}
