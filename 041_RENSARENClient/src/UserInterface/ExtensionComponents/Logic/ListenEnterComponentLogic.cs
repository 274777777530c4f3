/*
 * Logic behind the console input. A Return release selects the input field. Submitted text is
 * cleared from the field, handed to the output window for execution, and the field is then
 * deselected.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Client.Interfaces.UserInterface.ExtensionComponents.Logic;

namespace RENSAREN.Client.UserInterface.ExtensionComponents.Logic
{
    public class ListenEnterComponentLogic : ABaseExtensionComponentLogic<ListenEnterComponent>
    {
        private ILogicInput mInput;

        public ILogicInput Input
        {
            get { return mInput; }
            // The submit handler moves from the old input to the new one, so only the current
            // input triggers EndEdit.
            set
            {
                if (mInput != null)
                    mInput.TextSubmitted -= EndEdit;

                mInput = value;
                mInput.TextSubmitted += EndEdit;
            }
        }

        public IOutputWindow Output { get; set; }

        private bool IgnoreNextEnter { get; set; }

        public void StartEdit()
        {
            if (!IgnoreNextEnter && !Input.Selected)
            {
                Input.Selected = true;
            }
            IgnoreNextEnter = false;
        }

        private void EndEdit(object sender, TextSubmittedEventArgs args)
        {
            EndEdit(args.SubmittedValue);
        }

        public void EndEdit(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                Input.Text = "";
                Output.ProcessLine(input);
                Input.Selected = false;
            }

            // Set even for empty input, so StartEdit ignores the next Return release after a
            // submission instead of reselecting the field.
            IgnoreNextEnter = true;
        }
    }
}
