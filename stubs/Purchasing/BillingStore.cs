// Stands in for the app store's billing (in-app purchases): no real payment; a purchase answers unpaid unless PayNext (set only by tests) makes that one paid.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class BillingStore
    {
        public static bool PayNext;

        private static readonly List<string> paidProducts = new List<string>();

        public static void Purchase(string _productId, Action<string, bool> _onResult)
        {
            bool _paid = PayNext;
            PayNext = false;
            if (_paid)
            {
                paidProducts.Add(_productId);
            }
            _onResult(_productId, _paid);
        }

        // Answers once, paid, for every product this store account has paid for.
        public static void Restore(Action<string, bool> _onResult)
        {
            foreach (string _productId in paidProducts.ToArray())
            {
                _onResult(_productId, true);
            }
        }
    }
}
