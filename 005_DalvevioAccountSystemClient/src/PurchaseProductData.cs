/*
 * Holds the outcome of a store purchase. An Ok result carries the transaction fields copied from
 * an AppleTransactionData. A Cancelled or Failed result carries only the store's message.
 * IsCancelled, IsFailed and WasSuccessful all read Result, so exactly one of them is true at a
 * time.
 */
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client
{
    public sealed class PurchaseProductData
    {
        public enum ResultType
        {
            Ok,
            Cancelled,
            Failed
        }

        /// <summary>
        /// Result keeps its default, Ok, and every other field stays null or zero.
        /// </summary>
        public PurchaseProductData()
        {
        }

        /// <summary>
        /// ErrorMessage stays null on this success path.
        /// </summary>
        public PurchaseProductData(AppleTransactionData x)
        {
            Result = ResultType.Ok;
            ProductIdentifier = x.ProductIdentifier;
            TransactionIdentifier = x.TransactionIdentifier;
            Base64EncodedTransactionReceipt = x.Base64EncodedTransactionReceipt;
            Quantity = x.Quantity;
        }

        public static PurchaseProductData Cancelled(StoreKitPurchaseArgs args)
        {
            return new PurchaseProductData(args.Message, ResultType.Cancelled);
        }

        public static PurchaseProductData Failed(StoreKitPurchaseArgs args)
        {
            return new PurchaseProductData(args.Message, ResultType.Failed);
        }

        /// <summary>
        /// Used by Cancelled and Failed; the transaction fields stay null and Quantity stays zero.
        /// </summary>
        private PurchaseProductData(string message, ResultType result)
        {
            Result = result;
            ErrorMessage = message;
        }

        public string ErrorMessage { get; set; }

        public ResultType Result { get; set; }

        public bool IsCancelled
        {
            get { return Result == ResultType.Cancelled; }
        }

        public bool IsFailed
        {
            get { return Result == ResultType.Failed; }
        }

        public bool WasSuccessful
        {
            get { return Result == ResultType.Ok; }
        }

 		public string ProductIdentifier { get; set; }		
 		public string TransactionIdentifier { get; set; }		
 		public string Base64EncodedTransactionReceipt { get; set; }		
 		public int Quantity { get; set; }		
    }
}
