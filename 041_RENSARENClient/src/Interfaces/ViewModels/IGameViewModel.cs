/*
 * Groups the own ship, enemy ship and turn timer models.
 */
namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface IGameViewModel {
		IShipViewModel OwnShip { get; }
		IShipViewModel EnemyShip { get; }
		ITimerViewModel Timer { get; }
	}
}
