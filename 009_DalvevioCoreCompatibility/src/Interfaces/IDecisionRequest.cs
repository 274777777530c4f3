/*
 * Obsolete prompt that is given a title, a message and a set of decisions, and returns the chosen
 * Decision.
 */
namespace Dalvevio.Core.Compatibility.Interfaces {
    using System;
    using Decisions;

    [Obsolete("Used by DevBoost only")]
    public interface IDecisionRequest {
        Decision Choose(string title, string message, Decisions decisions);
    }
}
