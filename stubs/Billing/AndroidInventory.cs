// Stand-in for the Android Native plugin's AndroidInventory (SDK not available here).
using System.Collections.Generic;

/// <summary>What the player owns: nothing, unless a test marked it.</summary>
public class AndroidInventory
{
    internal static readonly HashSet<string> Owned = new HashSet<string>();

    public bool IsProductPurchased(string sku)
    {
        return Owned.Contains(sku);
    }

    /// <summary>Tests only: makes the store report sku as owned.</summary>
    public static void MarkPurchasedForTest(string sku)
    {
        Owned.Add(sku);
    }
}
