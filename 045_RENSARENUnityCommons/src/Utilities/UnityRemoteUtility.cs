/*
 * Sends JSON POST requests through an HTTP Request object and exposes the result as a promise,
 * running the wait as a coroutine on the injected service. PostData builds the request and returns
 * the promise at once. PostRequest sends it, polls for completion and fills the promise with
 * either the request's exception or a RestResponse holding the body text and status code.
 */
namespace RENSAREN.UnityCommons.Utilities {
    using System.Collections;

    using RENSAREN.Core.Compability.Interfaces.Communication;

    using Dalvevio.Core.Compatibility.Promises;

    using HTTP;

    using RENSAREN.UnityCommons.Interfaces;
    using RENSAREN.UnityCommons.Interfaces.Utilities;

    using UnityEngine;

    using Debug = RENSAREN.Core.Compability.Logging.Logger;
    using RENSAREN.Core.Compatibility.Coverage;

    [IgnoreForCoverage]
    public class UnityRemoteUtility : IUnityRemoteUtility {
        private readonly ICoroutineService mCoroutineService;

        public UnityRemoteUtility(ICoroutineService coroutineService) {
            this.mCoroutineService = coroutineService;
        }

        public IPromise<RestResponse> PostData(string url, byte[] message) {
            var promise = new Promise<RestResponse>(false);

            var request = new Request("post", url, message);
            request.SetHeader("Content-Type", "application/json");

            this.mCoroutineService.StartCoroutine(PostRequest(request, promise));
            return promise;
        }

        private static IEnumerator PostRequest(Request request, Promise<RestResponse> promise) {
            request.Send();
            while (!request.isDone) {
                // Completion is checked every half second, so the promise can resolve up to 0.5
                // seconds after the request finishes.
                yield return new WaitForSeconds(0.5f);
            }
            if (request.exception != null) {
                // A request exception resolves the promise as failed and no response is read.
                promise.Set(request.exception);
                yield break;
            }
            Response response = request.response;
            Debug.Info("Received response:\r\n{0}", response.Text.Replace("{", "{{").Replace("}", "}}"));
            promise.Set(new RestResponse { Content = response.Text, StatusCode = (System.Net.HttpStatusCode) response.status });
        }
    }
}
