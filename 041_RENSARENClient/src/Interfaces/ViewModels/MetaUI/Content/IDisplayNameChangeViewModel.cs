/*
 * Holds an editable display name, can fill in a suggested name, saves the name through a promise
 * of bool, and registers a handler that receives the saved name.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content
{
	public interface IDisplayNameChangeViewModel
	{
		IObservableVariable<string> DisplayName { get; }
        IPromise<bool> SaveDisplayName();    // Should return true if successful, False if not. 
        void SetSuggestedName(string suggestedName);
        /// <summary>
        /// Takes one handler of type Action&lt;string&gt;, which is given the name that was saved.
        /// </summary>
        void SetDisplayNameSavedHandler(Action<string> onDisplayNameSaved);
	}
}
