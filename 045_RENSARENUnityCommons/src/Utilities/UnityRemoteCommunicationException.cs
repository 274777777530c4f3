/*
 * Exception that carries only a message passed to the base class.
 */
namespace RENSAREN.UnityCommons.Utilities {
    using System;

    public class UnityRemoteCommunicationException : Exception {
        public UnityRemoteCommunicationException(string message) : base(message) {
        }
    }
}
