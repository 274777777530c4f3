/*
 * Declares an output window that is at once a presentation layer, a logger and extension component
 * logic. It takes text through ProcessLine and exposes a settable logic label and an integer
 * LineOffset.
 */
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.Logging;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ExtensionComponents.Logic
{
	public interface IOutputWindow : IPresentationLayer, ILogger, IExtensionComponentLogic
	{
		void ProcessLine(string input);
		ILogicLabel Label { get; set; }
		int LineOffset { get; set; }
	}
}
