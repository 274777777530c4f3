/*
 * Holds a spawn point and a view direction as serializable 2D integer vectors. The constructor
 * converts them from IntVector2D, and ToString prints both.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public class CoreSpawnInfo
	{
		private SerializeableIntVector2D mSpawnPoint;
		private SerializeableIntVector2D mViewDirection;

		public SerializeableIntVector2D SpawnPoint
		{
			get { return mSpawnPoint; }
			private set { mSpawnPoint = value; }
		}

		public SerializeableIntVector2D ViewDirection
		{
			get { return mViewDirection; }
			private set { mViewDirection = value; }
		}

		/// <summary>
		/// Marked as used implicitly. It leaves both vectors at their default values.
		/// </summary>
		[UsedImplicitly]
		public CoreSpawnInfo() { }

		public CoreSpawnInfo(IntVector2D spawnPoint, IntVector2D viewDirection)
		{
			// Builds new vectors from the X and Y values, so this instance does not share the
			// passed-in objects.
			ViewDirection = new SerializeableIntVector2D(viewDirection.X, viewDirection.Y);
			SpawnPoint = new SerializeableIntVector2D(spawnPoint.X, spawnPoint.Y);
		}

		public override string ToString()
		{
			return string.Format("SpawnPoint: {0}, ViewDirection: {1}", SpawnPoint, ViewDirection);
		}
	}
}
