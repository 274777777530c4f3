/*
 * Damage categories; without explicit values they are numbered 0 to 6 in declaration order.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
	public enum DamageType
	{
		Fragment,
		Blunt,
		Piercing,
		Bullet,
		Toxic,
		Gas,
		Alcohol
	}
}
