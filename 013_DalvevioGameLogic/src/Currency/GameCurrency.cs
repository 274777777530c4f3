/*
 * Lists the two currency kinds a wallet is indexed by.
 */
namespace Dalvevio.GameLogic.Currency
{
	public enum GameCurrency
	{
		Soft,
		Hard
	}
}
