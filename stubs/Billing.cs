// Stand-in for the app store's billing service: no store behind it. Every purchase answers
// unpaid and a restore finds nothing owned, unless a test's own call marks a product paid.
using System.Collections.Generic;

public static class Billing
{
    internal static readonly HashSet<string> paid = new HashSet<string>();

    public static void MarkPaidForTest(string productId) => paid.Add(productId);
    public static bool Purchase(string productId) => paid.Contains(productId);
    public static bool IsOwned(string productId) => paid.Contains(productId);
}
