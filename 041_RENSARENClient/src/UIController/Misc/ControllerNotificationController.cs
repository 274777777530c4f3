/*
 * Shows a blocking on-screen notice that has no buttons. It reuses a confirm-or-cancel dialog with
 * its yes and no buttons hidden, so only the translated description is visible. The dialog sits
 * above a half-transparent blocker stretched over the canvas named "ControllerNotificationCanvas".
 * The notice stays until Close or Dispose destroys both objects.
 */
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using System;
using UnityEngine;

namespace RENSAREN.Client.UIController.Misc
{
    public class ControllerNotificationController : IDisposable
    {
        private SceneBlockerView mSceneBlocker;
        private ConfirmOrCancelDialogView mView;

        public ControllerNotificationController(string descriptionLocaId)
        {
            mView = new ConfirmOrCancelDialogView();
            mView.DescriptionText.Text = LocalizationManager.Translate(descriptionLocaId);
            GameObject canvasGameObject = GameObject.Find("ControllerNotificationCanvas");
            mSceneBlocker = new SceneBlockerView();
            // Unity Color is a struct, so the copy is edited and assigned back; setting alpha to
            // 0.5 makes the blocker half transparent.
            Color color = mSceneBlocker.Image.color;
            color.a = 0.5f;
            mSceneBlocker.Image.color = color;
            mSceneBlocker.UIRectStretch.Target = canvasGameObject.GetComponent<RectTransform>();
            // On Xbox One the blocker drops its material and sprite and keeps only the tinted
            // image colour.
            if (Application.platform == RuntimePlatform.XboxOne)
            {
                mSceneBlocker.Image.material = null;
                mSceneBlocker.Image.sprite = null;
            }

            // Passing false keeps the local layout, so both views are placed relative to the
            // canvas and not to their previous world position.
            mSceneBlocker.gameObject.transform.SetParent(canvasGameObject.transform, false);
            mView.gameObject.transform.SetParent(canvasGameObject.transform, false);

            mView.YesButton.gameObject.SetActive(false);
            mView.NoButton.gameObject.SetActive(false);
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Each reference is nulled after Destroy, so a second Close or Dispose call does
            // nothing.
            if (mView != null)
            {
                UnityEngine.Object.Destroy(mView.gameObject);
                mView = null;
            }

            if (mSceneBlocker != null)
            {
                UnityEngine.Object.Destroy(mSceneBlocker.gameObject);
                mSceneBlocker = null;
            }
        }
    }
}
