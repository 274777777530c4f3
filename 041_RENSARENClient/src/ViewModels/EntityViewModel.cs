namespace RENSAREN.Client.ViewModels
{
    using RENSAREN.Client.Visualization.Agents;

    using Dalvevio.Unity.NGUI.DataBinding;

    /// <summary>
    /// View model to handle an entity's gui mouse events.
    /// </summary>
    public class EntityViewModel : IEntityViewModel
    {
        /// <summary>
        /// DataBinding observable member for mouse hovering.
        /// </summary>
        private readonly ObservableBool mIsHovered = new ObservableBool(false);

        /// <summary>
        /// Instance reference to the viewed entity.
        /// </summary>
        private IGenericVisualEntity mVisualEntity;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="visualEntity">IGenericVisualEntity reference.</param>
        public EntityViewModel(IGenericVisualEntity visualEntity)
        {
            // Stored but not read by this class.
            mVisualEntity = visualEntity;
        }
        
        public void SetIsHovered(bool isHovered)
        {
            // Writes to the observable so bound UI updates on hover changes.
            mIsHovered.Value = isHovered;
        }

        /// <summary>
        /// Resource cleanup when viewed entity is disposed.
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// Observable boolean value wrapping the mouse focus state for UI
        /// </summary>
        public IObservableValue<bool> IsHovered => mIsHovered;
    }
}
