/*
 * Gives the code one shared, swappable clock. Code reads time through Current, which starts as a
 * DefaultTimeProvider; it can be replaced with another provider, for example a fixed clock in
 * tests, and put back with ResetToDefault.
 */
using System;

namespace RENSAREN.Core.Compability.Time {
    public abstract class ATimeProvider {

        private static ATimeProvider sCurrent = new DefaultTimeProvider();

        public static ATimeProvider Current {
            get { return sCurrent; }
            set {
                // Rejecting null means Current can never return null.
                if (value == null) {
                    throw new ArgumentNullException("value");
                }

                sCurrent = value;
            }
        }

        public static void ResetToDefault() {
            sCurrent = new DefaultTimeProvider();
        }

        public abstract DateTime Now { get; }

        public abstract DateTime UtcNow { get; }
    }
}
