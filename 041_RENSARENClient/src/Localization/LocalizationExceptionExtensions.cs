/*
 * Maps an exception to a localization message id. An exception implementing ILocalizableException
 * gives its ErrorMessageId; any other exception, including null, gives the supplied default id.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Localization;

namespace RENSAREN.Client.Localization
{
    public static class LocalizationExceptionExtensions
    {
        public static string LocalizableErrorOrDefault(this Exception exception, string defaultErrorId)
        {
            ILocalizableException localizableException = exception as ILocalizableException;
            return localizableException != null ? localizableException.ErrorMessageId : defaultErrorId;
        }
    }
}
