/*
 * Carries an error message id as a string for localization.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Localization
{
	public interface ILocalizableException
	{
		String ErrorMessageId { get; }
	}
}
