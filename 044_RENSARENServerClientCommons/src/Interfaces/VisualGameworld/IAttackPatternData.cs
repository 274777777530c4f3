namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
	/// <summary>
	/// Represents an attack pattern. One can only attack other agents from a position that fits the pattern.
	/// </summary>
	public interface IAttackPatternData
	{
		#region properties
		/// <summary>
		/// Pattern shape; None means no pattern.
		/// </summary>
		AttackPatternType Type { get; }

		/// <summary>
		/// Does the target need to be visible from the attack position? e.g. no wall between
		/// attacker and target.
		/// </summary>
		bool LineOfSightRequired { get; }

		/// <summary>
		/// Width of the pattern.
		/// </summary>
		int Width { get; }
		#endregion
	}
}
