using System;

namespace RENSAREN.Core.Compability.Guid
{
    /// <summary>
    /// Provides a way for changing how GUIDs are created which can be useful for testing (where it should be possible
    /// to substitute the GUIDs with fixed ones) or to use a different GUID generator than .NET/Mono offers.
    /// </summary>
    public abstract class AGuidProvider
    {
        /// <summary>
        /// Gets the GUID provider.
        /// </summary>
        /// <value>The GUID provider.</value>
        public static AGuidProvider Current
        {
            get { return sCurrent; }
            set
            {
                // Null is rejected so Current can never return null; ResetToDefault is the way to
                // restore the default.
                if (value == null)
                    throw new ArgumentNullException("value");

                // This is a static shared by every caller, so swapping it in a test changes GUID
                // creation for the whole process until it is reset.
                sCurrent = value;
            }
        }

        /// <summary>
        /// Resets the <see cref="Current"/> to use the internal <see cref="DefaultGuidProvider"/>.
        /// </summary>
        public static void ResetToDefault()
        {
            sCurrent = new DefaultGuidProvider();
        }

        protected AGuidProvider()
        {
        }

        /// <summary>
        /// Creates a new <see cref="Guid"/> instance.
        /// </summary>
        /// <returns>A new <see cref="Guid"/> instance.</returns>
        public abstract System.Guid NewGuid();

        /// <summary>
        /// Initialized eagerly, so Current is usable without setup.
        /// </summary>
        private static AGuidProvider sCurrent = new DefaultGuidProvider();
    }
}
