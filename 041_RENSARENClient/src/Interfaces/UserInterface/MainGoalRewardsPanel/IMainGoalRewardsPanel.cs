/*
 * Declares a disposable panel that receives an update dispatcher through SetData and exposes its
 * content table for callers to fill.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.MainGoalRewardsPanel
{
	public interface IMainGoalRewardsPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(IUpdateDispatcher updateDispatcher);

		ILogicTable ContentTable { get; }
	}
}
