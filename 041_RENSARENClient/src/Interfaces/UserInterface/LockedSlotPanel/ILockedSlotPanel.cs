/*
 * Declares a disposable panel that receives only an IUpdateDispatcher through SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.LockedSlotPanel
{
	public interface ILockedSlotPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(IUpdateDispatcher updateDispatcher);
	}
}
