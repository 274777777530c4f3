/*
 * Declares the campaign view: options menu, observable time of day, quit and quick save, plus the
 * status value observers from its base.
 */
#region Using Directives

using System;

using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.Mission.ResourceLoading;

#endregion

namespace RENSAREN.Client.ViewModels
{
	public interface ICampaignViewModel : IGameworldStatusValueObserverCollection, IDisposable
	{
		IOptionsMenuViewModel OptionsMenu { get; }

        void QuitCampaign();

	    IObservableValue<int> TimeOfDay { get; }

        void SaveQuick();
    }
}
