/*
 * Wallet contract: a readable and writable long balance per currency, plus Money getters.
 */
namespace Dalvevio.GameLogic.Currency
{
	public interface IWallet
	{
		long this[GameCurrency currency] { get; set; }
		Money SoftCurrency { get; }
		Money HardCurrency { get; }
	}
}
