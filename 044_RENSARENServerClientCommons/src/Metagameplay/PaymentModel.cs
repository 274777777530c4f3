/*
 * Three payment models; with no explicit values they are numbered 0, 1 and 2.
 */
namespace RENSAREN.ServerClientCommons.Metagameplay {
    public enum PaymentModel {
        Pay2Play,
        Free2Play,
        MobilePay2Play
    }
}
