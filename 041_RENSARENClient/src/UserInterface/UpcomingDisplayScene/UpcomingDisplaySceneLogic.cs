/*
 * Wires the upcoming-display panel to its view model. The constructor creates a top-right anchor,
 * attaches the panel to it and sets the panel's z coordinate to zero. SetData then stores the view
 * model and passes the update dispatcher on to the panel. It binds IsActive to showing or hiding,
 * the description through translation into the label, and the icon path to the icon texture and
 * its visibility. The Show override reads the stored view model, so SetData has to run before
 * Show. Dispose releases the bindings before the base disposal.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayPanel;
using RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System.Linq;
using UnityEngine;
using Dalvevio.Unity;
using Dalvevio.Unity.LocalizationManagment;

namespace RENSAREN.Client.UserInterface.UpcomingDisplayScene
{
    public partial class UpcomingDisplaySceneLogic : IUpcomingDisplayScene
    {
        private IUpcomingDisplayViewModel mUpcomingDisplayViewModel;

        private readonly BindingRepository mBindings = new BindingRepository();

        public UpcomingDisplaySceneLogic(Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot, IUpcomingDisplayPanel upcomingdisplaypanel) : base(logicRoot)
        {
            // Pins the anchor to the top-right side with zero offsets and zero for the last value.
            Anchor_UpcomingDisplay0 = logicRoot.CreateAnchor(
               "Anchor_UpcomingDisplay0", UIAnchor.Side.TopRight, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f), null, 0f
            );
            UpcomingDisplayPanel = upcomingdisplaypanel;
            logicRoot.AttachPanelToAnchor(this.UpcomingDisplayPanel, Anchor_UpcomingDisplay0);
            // Keeps x and y as they are and only forces z to 0.
            this.UpcomingDisplayPanel.Position = new UnityEngine.Vector3(this.UpcomingDisplayPanel.Position.x, this.UpcomingDisplayPanel.Position.y, 0);

            InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        public void SetData(IUpcomingDisplayViewModel unlockwindowViewModel, IUpdateDispatcher updateDispatcher)
        {
            mUpcomingDisplayViewModel = unlockwindowViewModel;

            // The panel sets up its tweener animations here, before the IsActive binding below can
            // call Show or Hide.
            UpcomingDisplayPanel.SetData(updateDispatcher);
            mBindings.Bind(mUpcomingDisplayViewModel.IsActive, OnIsActiveChange);
            // Each description value goes through LocalizationManager before it reaches the label,
            // so the view model supplies keys, not display text.
            mBindings.Bind(mUpcomingDisplayViewModel.UnlockDescription, Element.Text(UpcomingDisplayPanel.UpcomingText), s => LocalizationManager.Instance.TranslateText(s));
            mBindings.Bind(mUpcomingDisplayViewModel.UnlockIcon, OnUnlockIconChange);
            // Called only after all three bindings are registered, so the repository is
            // initialized with the complete set.
            mBindings.Initialize();
        }

        private void OnIsActiveChange(bool active)
        {
            if (active)
                Show();
            else
                Hide();
        }

        private void OnUnlockIconChange(string unlockIconPath)
        {
            // Any() on a string is true when it has at least one character: "" hides the icon, and
            // a null path makes Any() throw ArgumentNullException.
            if (unlockIconPath.Any())
            {
                // Image.Texture returns a setter for the icon element, which is then called with
                // the path.
                Image.Texture(UpcomingDisplayPanel.UpcomingIcon)(unlockIconPath);
                UpcomingDisplayPanel.UpcomingIcon.Visible = true;
            }
            else
            {
                UpcomingDisplayPanel.UpcomingIcon.Visible = false;
            }
        }

        public override void Show()
        {
            // Showing is gated on the view model, so a Show call while IsActive is false hides the
            // panel instead.
            if (mUpcomingDisplayViewModel.IsActive.Value)
                base.Show();
            else
                Hide();
        }

        #region IDisposable implementation

        public override void Dispose()
        {
            // Bindings are released first, so no view model change can reach the panel during the
            // base disposal.
            mBindings.Dispose();
            base.Dispose();
        }
        #endregion
    }
}
