/*
 * Each of the three factories fills the plain switch holder with a fixed set of payment-model UI
 * flags. UiContext picks one factory from the parsed payment model and keeps the one resulting
 * PaymentModelConfig.
 */
using RENSAREN.Client.Interfaces.Configuration;

namespace RENSAREN.Client.UserInterface
{
    public class PaymentModelConfig
    {
        public bool ShowHcShop { get; set; }
        public bool ShowChampionRotation { get; set; }

        public bool AutoRefreshDailyQuests { get; set; }

        public bool UsePayToPlayService { get; set; }
    }

    public class PayToPlayPaymentModelConfigFactory : IPaymentModelConfigFactory
    {
        public PaymentModelConfig Create()
        {
            // Pay-to-play hides the HC shop and champion rotation, auto-refreshes daily quests and
            // uses the pay-to-play service.
            return new PaymentModelConfig
            {
                ShowChampionRotation = false,
                AutoRefreshDailyQuests = true,
                ShowHcShop = false,
                UsePayToPlayService = true
            };
        }
    }

    public class FreeToPlayPaymentModelConfigFactory : IPaymentModelConfigFactory
    {
        public PaymentModelConfig Create()
        {
            // Free-to-play is the exact inverse of pay-to-play on all four flags.
            return new PaymentModelConfig
            {
                ShowChampionRotation = true,
                AutoRefreshDailyQuests = false,
                ShowHcShop = true,
                UsePayToPlayService = false
            };
        }
    }

    public class MobilePayToPlayPaymentModelConfigFactory : IPaymentModelConfigFactory
    {
        public PaymentModelConfig Create()
        {
            // Mobile pay-to-play matches desktop pay-to-play except that ShowHcShop is true.
            return new PaymentModelConfig
            {
                ShowChampionRotation = false,
                AutoRefreshDailyQuests = true,
                ShowHcShop = true,
                UsePayToPlayService = true
            };
        }
    }
}
