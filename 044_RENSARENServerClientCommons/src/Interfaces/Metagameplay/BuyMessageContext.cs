/*
 * Carries a purchase request's item id and two boolean pricing flags.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
  public class BuyMessageContext
  {
    public string ItemId { get; set; }
    public bool SoftCurrency { get; set; }
    public bool DismissalDiscount { get; set; }
  }
}
