/*
 * Disposable help text model with separate observable permanent and temporary strings; SetDisplay
 * takes a HelpTextContext.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface IHelpTextViewModel : IDisposable
	{
        IObservableValue<string> PermanentText { get; }

        IObservableValue<string> TemporaryText { get; }

        void SetDisplay(HelpTextContext text);
	}
}
