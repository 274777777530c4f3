/*
 * Exception that carries a localization key reporting that Google in-app billing is not supported.
 */
using RENSAREN.ServerClientCommons.Interfaces.Localization;
using System;

namespace Dalvevio.Unity.ExternalServices.InAppBillingAndroid
{
	public class GoogleInAppBillingNotAvailableException : Exception, ILocalizableException
	{
		public string ErrorMessageId
		{
			get
			{
				return "Error_GoogleBillingNotSupported";
			}
		}
	}
}
