/*
 * Pair of flags choosing which movement range bounds to show. The setters are private, so
 * instances come only from the three presets. Each preset getter builds a new instance on every
 * call, so compare the flag values rather than references.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class MovementRangeFlags
    {
        public bool ShowMinimumRange { get; private set; }

        public bool ShowMaximumRange { get; private set; }

        public static MovementRangeFlags All
        {
            get
            {
                return new MovementRangeFlags {ShowMinimumRange = true, ShowMaximumRange = true};
            }
        }

        public static MovementRangeFlags Maximum
        {
            get
            {
                return new MovementRangeFlags {ShowMinimumRange = false, ShowMaximumRange = true};
            }
        }

        public static MovementRangeFlags None
        {
            get
            {
                return new MovementRangeFlags {ShowMinimumRange = false, ShowMaximumRange = false};
            }
        }

        /// <summary>
        /// True when at least one bound is shown, for example for All or Maximum but not for None.
        /// </summary>
        public bool AnyRange()
        {
            return ShowMinimumRange || ShowMaximumRange;
        }
    }
}
