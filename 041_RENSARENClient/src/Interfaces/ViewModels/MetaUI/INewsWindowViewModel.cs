/*
 * News window model with a Texture, a show flag and an asynchronous Preload.
 */
using Dalvevio.Core.Compatibility.Promises;
using UnityEngine;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface INewsWindowViewModel
	{
		Texture Texture { get; }

		bool ShouldShowNewsWindow { get; }

		IPromise<Nothing> Preload ();
	}
}
