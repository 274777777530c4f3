/*
 * Declares the Eula panel contract, which exposes a logic button. Its SetData takes window data, a
 * triggerable element, a hideAndExecute callback that receives an Action, and the UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.Client.Interfaces.UserInterface.EulaPanel
{
	public interface IEulaPanel : IUserInterfaceBase, IValidProvider
	{
		ILogicButton Button { get; }
		void SetData(EulaWindowData data, ITriggerableElement triggerableElement, Action<Action> hideAndExecute, IUIContext uiContext);
	}
}
