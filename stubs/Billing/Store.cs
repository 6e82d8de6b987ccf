// Stand-in for the app store's billing service: nothing is owned and a restore restores nothing.
// Only a test's own call to MarkOwnedForTest makes a product owned.
using System.Collections.Generic;

namespace Billing
{
    public static class Store
    {
        private static readonly HashSet<string> _ownedForTest = new HashSet<string>();

        public static bool IsOwned(string productId)
        {
            return _ownedForTest.Contains(productId);
        }

        /// <summary>Answers whether anything was restored: never, here.</summary>
        public static bool RestorePurchases()
        {
            return false;
        }

        /// <summary>For tests only.</summary>
        public static void MarkOwnedForTest(string productId, bool owned)
        {
            if (owned)
            {
                _ownedForTest.Add(productId);
            }
            else
            {
                _ownedForTest.Remove(productId);
            }
        }
    }
}
