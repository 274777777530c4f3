namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
	/// <summary>
	/// contains operations to provide feedback on shop purchases
	/// </summary>
	public interface IMetaGameplayFeedback
	{
		/// <summary>
		/// Dos something when a ship has been bought
		/// </summary>
		/// <param name="itemId">the id of the item</param>
		/// <param name="price">the price to be payed</param>
		/// <param name="discount">the discount to the price. 0.2f == -20%</param>
		/// <param name="isSoftCurrency">whether the purchase was payed in soft currency</param>
		void ShipBought(long itemId, long price, float discount, bool isSoftCurrency);

		/// <summary>
		/// Dos something when a character has been bought
		/// </summary>
		/// <param name="itemId">the id of the item</param>
		/// <param name="price">the price to be payed</param>
		/// <param name="discount">the discount to the price. 0.2f == -20%</param>
		/// <param name="isSoftCurrency">whether the purchase was payed in soft currency</param>
		void CharacterBought(long itemId, long price, float discount, bool isSoftCurrency);

		/// <summary>
		/// Dos something when a shell package has been bought
		/// </summary>
		/// <param name="itemId">the id of the item</param>
		/// <param name="price">the price to be payed</param>
		/// <param name="discount">the discount to the price. 0.2f == -20%</param>
		/// <param name="isSoftCurrency">whether the purchase was payed in soft currency</param>
		void ShellPackageBought(long itemId, long price, float discount, bool isSoftCurrency);

		/// <summary>
		/// Dos something when a master image has been bought
		/// </summary>
		/// <param name="itemId">the id of the item</param>
		/// <param name="price">the price to be payed</param>
		/// <param name="discount">the discount to the price. 0.2f == -20%</param>
		/// <param name="isSoftCurrency">whether the purchase was payed in soft currency</param>
		void MasterImageBought(long itemId, long price, float discount, bool isSoftCurrency);

		/// <summary>
		/// Dos something when a skin has been bought
		/// </summary>
		/// <param name="itemId">the id of the item</param>
		/// <param name="price">the price to be payed</param>
		/// <param name="discount">the discount to the price. 0.2f == -20%</param>
		/// <param name="isSoftCurrency">whether the purchase was payed in soft currency</param>
		void SkinBought(long itemId, long price, float discount, bool isSoftCurrency);

		/// <summary>
		/// Dos something when a daily quest slot has been refreshed
		/// </summary>
		/// <param name="slot">the slotnumber</param>
		void DailyQuestSlotRefreshBought(int slot);

		/// <summary>
		/// Dos something when a shell has been bought
		/// </summary>
		/// <param name="itemId">the id of the item</param>
		/// <param name="price">the price to be payed</param>
		/// <param name="discount">the discount to the price. 0.2f == -20%</param>
		/// <param name="isSoftCurrency">whether the purchase was payed in soft currency</param>
		void ShellBought(long itemId, long price, float discount, bool isSoftCurrency);
	}
}
