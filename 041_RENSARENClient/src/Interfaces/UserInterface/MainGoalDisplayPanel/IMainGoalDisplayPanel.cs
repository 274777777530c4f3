/*
 * Declares a goal display panel that receives only an update dispatcher through SetData. It
 * exposes its panel, checkbox, icon, progress bar and labels as properties, so callers fill them
 * directly.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayPanel
{
	public interface IMainGoalDisplayPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		ILogicPanel MainGoalDisplayPanel { get; }
		ILogicCheckbox Button { get; }

		ILogicSimpleTexture Icon { get; }

		ILogicProgressbar ProgressBar { get; }

		ILogicLabel ProgressText { get; }

		ILogicLabel Title { get; }

		void SetData(IUpdateDispatcher updateDispatcher);
	}
}
