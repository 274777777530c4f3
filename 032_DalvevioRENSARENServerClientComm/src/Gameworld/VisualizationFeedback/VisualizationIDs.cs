/*
 * Holds integer ids for animation flags, grouped by nested static classes.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public static class VisualizationIDs
	{
		public static class AnimationFlags
		{
			/// <summary>
			/// The hit type ids run from 0 for None to 7 for Pull.
			/// </summary>
			public static class HitType
			{
				/// <summary>
				/// const values are compiled into the code that uses them, so changing one means
				/// rebuilding every dependent assembly.
				/// </summary>
				public const int None = 0;
				public const int ToDef = 1;
				public const int Hit = 2;
				public const int HitLoop = 3;
				public const int Push = 4;
				public const int PushAndSquash = 5;
				public const int PushAndFall = 6;
				public const int Pull = 7;
			}
		}
	}
}
