/*
 * Base for feedback objects, with a shared empty sequence and a ToString that reports the concrete
 * type name.
 */
namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    public abstract class AFeedback
    {
        public static readonly IEnumerable<AFeedback> Empty = new AFeedback[0];

        public override string ToString()
        {
            return string.Format("AFeedback of type {0}", GetType().Name);
        }
    }
}
