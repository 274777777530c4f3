/*
 * Implements the in-app purchase service without a store. GetProductList resolves after a
 * three-second coroutine delay with six fixed products. Purchase resolves with Success at once,
 * and FinalizeAll does nothing.
 */
using Dalvevio.AccountSystem.Client;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace RENSAREN.Client.Metagameplay.HardCurrency
{
    public class EditorInAppPurchaseService : IInAppPurchaseService
    {
        public IPromise<ReadOnlyCollection<IInAppProduct>> GetProductList()
        {
            var result = new Promise<ReadOnlyCollection<IInAppProduct>>();

            // The coroutine runs on the first GameClientUnityLauncher found among loaded objects,
            // so one must exist when this is called.
            GameObject.FindObjectOfType<GameClientUnityLauncher>().StartCoroutine(SetEditorData(result));

            return result;
        }

        private IEnumerator SetEditorData(Promise<ReadOnlyCollection<IInAppProduct>> result)
        {
            // The promise stays unset for three seconds of scaled game time before the list is
            // built.
            yield return new WaitForSeconds(3);
            var list = new List<IInAppProduct>();

            // Ids run 1 to 4, then 6 and 7. In each entry the price, formatted price and chip
            // count equal the id, and the currency is EUR.
            list.Add(new FakeInAppProduct { Id = 1, Name = "One", Price = "1", CliffChips = 1, Currency = "EUR", Description = "First", FormattedPrice="1" });
            list.Add(new FakeInAppProduct { Id = 2, Name = "Two", Price = "2", CliffChips = 2, Currency = "EUR", Description = "Second", FormattedPrice="2" });
            list.Add(new FakeInAppProduct { Id = 3, Name = "Three", Price = "3", CliffChips = 3, Currency = "EUR", Description = "Third", FormattedPrice="3" });
            list.Add(new FakeInAppProduct { Id = 4, Name = "Four", Price = "4", CliffChips = 4, Currency = "EUR", Description = "Fourth", FormattedPrice="4" });
            list.Add(new FakeInAppProduct { Id = 6, Name = "Six", Price = "6", CliffChips = 6, Currency = "EUR", Description = "Sixth", FormattedPrice="6" });
            list.Add(new FakeInAppProduct { Id = 7, Name = "Seven", Price = "7", CliffChips = 7, Currency = "EUR", Description = "SEVENTH", FormattedPrice="7" });

            result.Set(new ReadOnlyCollection<IInAppProduct>(list));
        }

        public IPromise<PurchaseResult> Purchase(IInAppProduct product)
        {
            var promise = new Promise<PurchaseResult>();
            // The promise is already set when it is returned, so callers get the result without
            // waiting.
            promise.Set(new PurchaseResult() { Code = PurchaseResultCode.Success });

            return promise;
        }

        public void FinalizeAll()
        {
        }
    }
}
