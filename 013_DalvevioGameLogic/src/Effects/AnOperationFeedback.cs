/*
 * Base for feedback produced by operations, with its own typed empty sequence that hides the base
 * Empty.
 */
namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    public abstract class AnOperationFeedback : AFeedback
    {
        public new static readonly IEnumerable<AnOperationFeedback> Empty = new AnOperationFeedback[0];
    }
}
