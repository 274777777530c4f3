/*
 * Base view model that holds a single observable visibility flag, hidden unless the constructor is
 * given true, and switched by the virtual Show and Hide.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels
{
    public abstract class AVisibilityControllableViewModel : IVisibilityControllableViewModel
    {
        private readonly ObservableBool mVisibility;

        /// <summary>
        /// The parameterless constructor chains to false, so derived view models start hidden.
        /// </summary>
        protected AVisibilityControllableViewModel() : this(false)
        {

        }

        protected AVisibilityControllableViewModel(bool visibilityDefault) 
        {
            mVisibility = new ObservableBool(visibilityDefault);
        }

        public IObservableValue<bool> Visibility => mVisibility;

        public virtual void Show() {
            mVisibility.Value = true;
        }

        public virtual void Hide() {
            mVisibility.Value = false;
        }
    }
}
