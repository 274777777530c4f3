/*
 * Factory contract whose single parameterless Create method returns a PaymentModelConfig.
 */
namespace RENSAREN.Client.UserInterface
{
    public interface IPaymentModelConfigFactory
    {
        PaymentModelConfig Create();
    }
}
