/*
 * Bundles the services every UI element shares: update dispatcher, configuration, error view and
 * input history. It also derives a PaymentModelConfig once, at construction. The payment model
 * string from the configuration is parsed by PaymentModelParser and then mapped to one of three
 * factories. A later change to config.PaymentModel does not affect the stored flags.
 */
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Metagameplay;

namespace RENSAREN.Client.UserInterface
{
    public class UiContext : IUIContext
    {
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IUiConfiguration mConfig;
        private readonly IErrorView mErrorView;
        private readonly IUserInputHistory mUserInputHistory;

        private readonly PaymentModelConfig mPaymentModelConfig;

        public UiContext(IUpdateDispatcher updateDispatcher, IUiConfiguration config, IErrorView errorView, IUserInputHistory userInputHistory)
        {
            mUpdateDispatcher = updateDispatcher;
            mConfig = config;

            mErrorView = errorView;
            // Links the error view back to this context during construction, so errorView must not
            // be null.
            mErrorView.UiContext = this;

            mUserInputHistory = userInputHistory;

            // Parsing never throws, since a bad name falls back to Free2Play. The switch below can
            // still throw if the parsed value is none of the three handled cases.
            mPaymentModelConfig = GetPaymentModelConfig(PaymentModelParser.ParsePaymentModel(config.PaymentModel));
        }

        public IUiConfiguration Config { get { return mConfig; } }

        public IUpdateDispatcher UpdateDispatcher { get { return mUpdateDispatcher; } }

        public IErrorView ErrorView { get { return mErrorView; } }

        public IUserInputHistory UserInputHistory { get { return mUserInputHistory; } }

        public PaymentModelConfig PaymentModelConfig { get { return mPaymentModelConfig; } }

        /// <summary>
        /// Maps each handled enum value to a new factory's output. Enum.Parse also accepts numeric
        /// strings, so a name such as "42" that is not a defined member lands in the default branch
        /// and throws ArgumentOutOfRangeException.
        /// </summary>
        private static PaymentModelConfig GetPaymentModelConfig(PaymentModel paymentModelName)
        {
            switch (paymentModelName)
            {
                case PaymentModel.Pay2Play:
                    return new PayToPlayPaymentModelConfigFactory().Create();
                case PaymentModel.Free2Play:
                    return new FreeToPlayPaymentModelConfigFactory().Create();
                case PaymentModel.MobilePay2Play:
                    return new MobilePayToPlayPaymentModelConfigFactory().Create();
                default:
                    throw new System.ArgumentOutOfRangeException("paymentModelName");
            }
        }
    }

    public static class PaymentModelParser
    {
        /// <summary>
        /// Any exception from Enum.Parse is swallowed. The method logs an error and returns
        /// Free2Play, so callers always receive a value.
        /// </summary>
        public static PaymentModel ParsePaymentModel(string paymentModelName)
        {
            PaymentModel paymentModelType;
            // Enum.Parse is case-sensitive here, so "freetoplay" or a null name ends up in the
            // catch and falls back to Free2Play.
            try
            {
                paymentModelType = (PaymentModel)(System.Enum.Parse(typeof (PaymentModel), paymentModelName));
            }
            catch (System.Exception)
            {
                Logger.Error("Error parsing PaymentModelType from Config. paymentModelName: {0}. Set to default value of: {1}", paymentModelName, PaymentModel.Free2Play);
                paymentModelType = PaymentModel.Free2Play;
            }
            // Logged for both successful and fallback parses, with the input string and the
            // resulting model.
            Logger.Info("stringToParse {0}, result: {1}", paymentModelName, paymentModelType);
            return paymentModelType;

        }
    }
}
