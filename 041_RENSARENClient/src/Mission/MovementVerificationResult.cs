/*
 * Outcome of a movement check: either the shared ValidResult for success, or a new failed result
 * carrying a reason.
 */
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace RENSAREN.Client.Mission
{
    public class MovementVerificationResult
    {
        public static readonly MovementVerificationResult ValidResult = new MovementVerificationResult {Value = true, Reason = null};

        public bool Value { get; private set; }

        public string Reason { get; private set; }

        public static MovementVerificationResult CreateFailedResult(string reason)
        {
            var result = new MovementVerificationResult();
            result.Value = false;
            // The key is translated here with no format arguments, so Reason holds display text
            // rather than the key.
            result.Reason = LocalizationManager.Translate(reason, new object[0]);
            return result;
        }
    }
}
