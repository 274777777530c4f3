/*
 * Declares a loadout button panel. SetData gives it a loadout view model, the match type and a UI
 * context, and the panel exposes its button.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutActionButtonPanel
{
	public interface ILoadoutActionButtonPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// Exposes the underlying logic button so callers can reach it directly, outside SetData.
		/// </summary>
		ILogicButton Button { get; }
		void SetData( ILoadoutViewModel loadoutViewModel, MatchType matchType, IUIContext uiContext );
	}
}
