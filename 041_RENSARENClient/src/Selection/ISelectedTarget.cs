/*
 * Extends ISelectedEntity with a target-result change event and an OnResultChanged method.
 */
using System;

namespace RENSAREN.Client.Selection
{
	public interface ISelectedTarget : ISelectedEntity
	{
		event EventHandler OnTargetResultChanged;

		void OnResultChanged();
	}
}
