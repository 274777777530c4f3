/*
 * Decides whether an over-GUI check result counts as blocking: NotOverGui does not, both OverGui
 * variants do, and any other value throws an ArgumentException naming the result parameter.
 */
using System;

// ReSharper disable once CheckNamespace

namespace RENSAREN.Client.UserInterface {
    public static class OverGuiCheckResultExtensions {
        public static bool IsBlocking(this OverGuiCheckResult result) {
            switch (result) {
                case OverGuiCheckResult.NotOverGui:
                    return false;
                case OverGuiCheckResult.OverGui:
                case OverGuiCheckResult.OverGuiPreventMouseEvent:
                    return true;
                default:
                    throw new ArgumentException($"Incorrect {nameof(OverGuiCheckResult)}", nameof(result));
            }
        }
    }
}
