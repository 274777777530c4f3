/*
 * Describes one spawn: which template to create, which skin to apply, the grid cell to place it on
 * and the direction it faces. Every value is set in the constructor, and only the spawn point can
 * be changed afterwards.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public class SpawnInfo
	{
		private int m_templateID;
		public int TemplateID
		{
			get { return m_templateID; }
			private set { m_templateID = value; }
		}

		private ulong m_SkinID;
		public ulong SkinID
		{
			get { return m_SkinID; }
			private set { m_SkinID = value; }
		}
		private IntVector2D m_spawnPoint;
		public IntVector2D SpawnPoint
		{
			get { return m_spawnPoint; }
			set { m_spawnPoint = value; }
		}

		private IntVector2D m_viewDirection;
		public IntVector2D ViewDirection
		{
			get { return m_viewDirection; }
			private set { m_viewDirection = value; }
		}
		public SpawnInfo(
			int templateID, IntVector2D spawnPoint, IntVector2D viewDirection, ulong skinId)
		{
			SkinID = skinId;

			TemplateID = templateID;
			SpawnPoint = spawnPoint;
			ViewDirection = viewDirection;
		}
		/// <summary>
		/// The text covers template id, spawn point and view direction; the skin id is left out.
		/// </summary>
		public override string ToString()
		{
			return string.Format("TemplateId: {0}, SpawnPoint: {1}, ViewDirection: {2}",
								TemplateID, SpawnPoint, ViewDirection);
		}
	}
}
