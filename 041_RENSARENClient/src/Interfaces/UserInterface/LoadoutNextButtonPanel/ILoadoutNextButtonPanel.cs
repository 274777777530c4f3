/*
 * Declares a disposable panel with an advance callback set through SetData and a title string set
 * independently through SetTitle.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutNextButtonPanel
{
	public interface ILoadoutNextButtonPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( Action advanceLoadout );
		void SetTitle(string loadoutButtonTitle);
	}
}
