/*
 * Unity component for the console output window. It tracks whether it is selected and, while it
 * is, turns scroll input into one-line steps of its logic's LineOffset.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using RENSAREN.Client.Interfaces.UserInterface.ExtensionComponents.Logic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ExtensionComponents
{
    public class OutputWindowComponent : ABaseExtensionComponent<IOutputWindow>
    {
        private bool mSelected;

        private void OnSelect(bool selected)
        {
            mSelected = selected;
        }

        private void OnScroll(float val)
        {
            // Only the sign counts: a positive scroll of any size lowers the offset by one,
            // showing one earlier line.
            ComponentLogic.LineOffset -= mSelected ? (int)Mathf.Sign(val) : 0;
        }

        public override void Dispose()
        {
            Destroy(gameObject);
        }

        public override string ComponentName { get { return "OutputWindowComponent"; } }
    }
}
