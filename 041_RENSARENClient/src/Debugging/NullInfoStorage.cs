/*
 * Satisfies IInfoStorage without storing anything: each call only logs the content object and its
 * info type.
 */
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Debugging
{
    public class NullInfoStorage : IInfoStorage
    {
        public void Store<T>(string infoType, T content) where T : class
        {
            Logger.Info("Send debug content {0} to {1}", content, infoType);
        }
    }
}
