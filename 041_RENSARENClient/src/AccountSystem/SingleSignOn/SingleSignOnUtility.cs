/*
 * Wraps the single sign-on proxy so callers get external login parameters as a promise, returning
 * the proxy's own promise with no extra logic.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.AccountSystem;

namespace RENSAREN.Client.AccountSystem.SingleSignOn {

    public class SingleSignOnUtility {
        private readonly ISingleSignOnProxy mSingleSignOnProxy;

        public SingleSignOnUtility(ISingleSignOnProxy singleSignOnProxy) {
            mSingleSignOnProxy = singleSignOnProxy;
        }

        public IPromise<ExternalLoginParameters> RetrieveSingleSignOnData() {
            return mSingleSignOnProxy.GetExternalLoginParameters();
        }
    }
}
