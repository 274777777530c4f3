/*
 * Collects single sign-on parameters from the hosting web page's query string and delivers them
 * through a promise. RetrieveSingleSignOnParamters must run first. It creates the promise and,
 * outside the editor, asks the page script to send its location query back into ReadUrlParams on
 * this object. In the editor, OnGUI instead feeds a built-in query with a typed session hash.
 * ReadUrlParams parses the pairs and then resolves or rejects the promise.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.AccountSystem;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.AccountSystem.SingleSignOn {

    [IgnoreForCoverage]
    public class SingleSignOnWebRequestQueryArguments : MonoBehaviour {
        private Promise<ExternalLoginParameters> mPromise;

        /// <summary>
        /// Draws nothing until a retrieval has started, and the manual login controls appear only
        /// in the editor.
        /// </summary>
        private void OnGUI() {
            if (mPromise == null)
                return;

            if (Application.isEditor) {
                mEditorSessionHashString = GUI.TextField(new Rect(0, 80, 100, 20), mEditorSessionHashString);
                if (GUI.Button(new Rect(0, 100, 100, 50), "SSO Login")) {
                    ReadUrlParams(string.Format(EditorQueryString, mEditorSessionHashString));
                }
            }
        }

        public IPromise<ExternalLoginParameters> RetrieveSingleSignOnParamters() {
            mPromise = new Promise<ExternalLoginParameters>();

            // The reply is addressed by this GameObject's name and the method name
            // 'ReadUrlParams', so both must match for the message to arrive.
            if (!Application.isEditor)
                Application.ExternalEval("UnityObject2.instances[0].getUnity().SendMessage('" + gameObject.name
                                         + "','ReadUrlParams', document.location.search);");

            Logger.Info("Retrieving SSO parameters by calling JS from unity webplayer template.");
            return mPromise;
        }

        [UsedImplicitly("By web page containing the game")]
        internal void ReadUrlParams(string urlParams) {
            Logger.Info("Retrieved SSO url parameters: '{0}'", string.IsNullOrEmpty(urlParams) ? "NULL OR EMPTY" : urlParams);

            var queryReader = new Dictionary<string, string>();
            // Trimming makes '?a=1' and 'a=1' parse alike, and an empty remainder rejects the
            // promise.
            urlParams = urlParams.TrimStart('?', ' ');

            if (string.IsNullOrEmpty(urlParams)) {
                if (mPromise != null)
                    mPromise.Set(new System.ArgumentException("Arguments provided for SSO were null or empty"));
                return;
            }

            var parameters = urlParams.Split('&');
            foreach (var urlVariable in parameters) {
                // The key is the first piece and the value the last: 'a=b' gives a→b, 'a' alone
                // gives a→a, and 'a=b=c' gives a→c. A repeated key keeps its last value.
                var pair = urlVariable.Split('=');

                var key = pair.First();
                var value = pair.LastAotCompatible();

                if (queryReader.ContainsKey(key))
                    queryReader[key] = value;
                else
                    queryReader.Add(key, value);
            }

            // With no pending promise the parsed values are dropped, and conversion errors reject
            // the promise instead of reaching the caller.
            if (mPromise != null) {
                ExternalLoginParameters loginParameters;
                try {
                    loginParameters = ConvertToExternalLoginParameters(queryReader);
                } catch (System.Exception e) {
                    mPromise.Set(e);
                    return;
                }
                mPromise.Set(loginParameters);
            }
        }

        /// <summary>
        /// Both 'sessionHash' and 'topUpUrl' must be present or the lookup throws. An empty hash
        /// becomes Guid.Empty, a malformed one throws, and the top-up URL is percent-decoded.
        /// </summary>
        private static ExternalLoginParameters ConvertToExternalLoginParameters(IDictionary<string, string> queryReader) {
            var sessionHashString = queryReader["sessionHash"];
            var sessionHash = string.IsNullOrEmpty(sessionHashString) ? System.Guid.Empty : new System.Guid(sessionHashString);
            return new ExternalLoginParameters(sessionHash, System.Uri.UnescapeDataString(queryReader["topUpUrl"]));
        }

        /// <summary>
        /// Format string for editor testing, where '{0}' receives the typed session hash.
        /// </summary>
        [UsedImplicitly]
        public string EditorQueryString = @"?errorUrl=http%3a%2f%2fwww.error.com%2f&forumUrl=http%3a%2f%2fportal.example%2fforums%2faerana.f999.html&officialUrl=https%3a%2f%2fportal.example%2fapp%2faerena&topUpUrl=https%3a%2f%2fportal.example%2fdialog%2fpurchase%2f%3flocale%3den-US%2526oauth_token%3dYOUR_OAUTH_TOKEN&sessionHash={0}";
        private string mEditorSessionHashString = string.Empty;
    }
}
