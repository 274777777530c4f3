/*
 * Turns server error codes from three login paths (credentials, Steam and auto-login) into
 * translated dialogue text. Each path has a static dictionary that maps known codes to messages
 * and holds a fallback message under a reserved key. Every public method passes its own dictionary
 * to LookupWithDefault, so any unknown code gets that path's generic failure text. The
 * translations are taken once, when the static fields are first initialized, so later changes to
 * LocalizationManager are not reflected.
 */
using System.Collections.Generic;
using Dalvevio.Unity.LocalizationManagment;

namespace RENSAREN.Client.UserInterface {
    public class LocalizationHelper {
        /// <summary>
        /// Reserved key for each table's default message. A server code that equals this string
        /// would also receive the fallback.
        /// </summary>
        private const string FALLBACK_ENTRY = "__FALLBACK__";

        private static readonly IDictionary<string, string> sLoginWithCredentialsErrorMessageLookup =
            new Dictionary<string, string>
            {
                {
                    "UserIsBanned",
                    LocalizationManager.Instance.TranslateText("OkDialogue_UserIsBannedMessage")
                },
                {
                    FALLBACK_ENTRY,
                    LocalizationManager.Instance.TranslateText("OkDialogue_AuthenticationFailedMessage")
                }
            };

        private static readonly IDictionary<string, string> sLoginWithSteamErrorMessageLookup =
            new Dictionary<string, string>
            {
                {
                    "SteamUnavailable",
                    LocalizationManager.Instance.TranslateText("OkDialogue_SteamUnavailable")
                },
                {
                    "IdentityIsBanned",
                    LocalizationManager.Instance.TranslateText("OkDialogue_UserIsBannedMessage")
                },
                {
                    FALLBACK_ENTRY,
                    LocalizationManager.Instance.TranslateText("OkDialogue_SteamAuthenticationFailedMessage")
                }
            };

        private static readonly IDictionary<string, string> sAutoLoginErrorMessageLookup = 
            new Dictionary<string, string>
            {
                {
                    "UserIsBanned",
                    LocalizationManager.Instance.TranslateText("OkDialogue_UserIsBannedMessage")
                },
                {
                    FALLBACK_ENTRY,
                    LocalizationManager.Instance.TranslateText("OkDialogue_MobileAuthenticationFailedMessage")
                }
            };

        public static string GetLoginWithCredentialsErrorMessage(string serverMessage) {
            return LookupWithDefault(serverMessage, sLoginWithCredentialsErrorMessageLookup);
        }

        public static string GetLoginWithSteamErrorMessage(string serverMessage) {
            return LookupWithDefault(serverMessage, sLoginWithSteamErrorMessageLookup);
        }

        /// <summary>
        /// This relies on every table containing FALLBACK_ENTRY. For example, "UserIsBanned" passed
        /// to the Steam table is not found there, because that table uses "IdentityIsBanned", so
        /// the Steam authentication-failed text is returned. A null serverMessage makes
        /// Dictionary.TryGetValue throw ArgumentNullException.
        /// </summary>
        private static string LookupWithDefault(string serverMessage, IDictionary<string, string> lookup) {
            string message;

            if (!lookup.TryGetValue(serverMessage, out message)) {
                message = lookup[FALLBACK_ENTRY];
            }

            return message;
        }

        public static string GetAutoLoginErrorMessage(string serverMessage) {
            return LookupWithDefault(serverMessage, sAutoLoginErrorMessageLookup);
        }
    }
}
