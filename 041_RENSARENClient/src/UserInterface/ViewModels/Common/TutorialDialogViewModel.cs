/*
 * Exposes a tutorial entry's icon, title and description, read from its presentation data on each
 * access, and runs an optional callback when the dialog is closed.
 */
using System;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;


namespace RENSAREN.Client.UserInterface.ViewModels.Common
{

    public class TutorialDialogViewModel : ITutorialDialogViewModel
    {

        private readonly TutorialPresentationData mData;
        private readonly Action mCloseCallback;

        public string Icon { get { return mData.Icon; } }
        public string Title { get { return mData.Title; } }
        public string Description { get { return mData.Description; } }
        /// <summary>
        /// A null callback is allowed; Close then does nothing.
        /// </summary>
        public void Close() { if (mCloseCallback != null) mCloseCallback(); }


        public TutorialDialogViewModel(TutorialPresentationData data, Action closeCallback)
        {
            mData = data;
            mCloseCallback = closeCallback;
        }
    }

}
