using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// Diese Klasse enthält alle möglichen Werte für die im 
    /// EffectFeedback verwendeten int IDs.
    /// </summary>
    public static class VisualizationIDs
    {
        /// <summary>
        /// Diese IDs zeigen welche Aktionen in einer Animation angezeigt werden.
        /// </summary>
        public static class AnimationFlags
        {
            /// <summary>
            /// These values are stored as plain ints in effect feedback, so changing an existing
            /// number changes what stored data means.
            /// </summary>
            public static class ActionType
            {
                public const int None = 0;

                public const int Normal = 1;

                public const int Super = 2;

                public const int Ulti = 3;

                public const int Win = 4;


                /// <summary>
                /// Lists every action type value in ascending order.
                /// </summary>
                public static readonly IEnumerable<int> All = new int[] { None, Normal, Super, Ulti, Win };
            }

            public static class HitType
            {
                public const int None = 0;

                public const int ToDef = 1;

                public const int Hit = 2;

                public const int HitLoop = 3;

                public const int Push = 4;

                public const int PushAndSquash = 5;

                public const int PushAndFall = 6;

                public const int Pull = 7;


                /// <summary>
                /// This list leaves out Pull and is in a different order from the constants, so
                /// code that checks values against All will reject Pull.
                /// </summary>
                public static readonly IEnumerable<int> All = new int[] { None, Hit, HitLoop, PushAndFall, PushAndSquash, Push, ToDef };
            }
        }
    }
}
