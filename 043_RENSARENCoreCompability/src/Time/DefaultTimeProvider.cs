/*
 * Passes both properties straight through to DateTime.Now and DateTime.UtcNow.
 */
using System;

namespace RENSAREN.Core.Compability.Time {
    public class DefaultTimeProvider : ATimeProvider {
        public override DateTime Now {
            get { return DateTime.Now; }
        }
        public override DateTime UtcNow {
            get { return DateTime.UtcNow; }
        }
    }
}
