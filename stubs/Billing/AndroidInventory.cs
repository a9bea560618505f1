// Stand-in for the Android Native plugin's AndroidInventory (SDK not available here).
using System.Collections.Generic;

/// <summary>What the player owns: nothing, since no purchase succeeds.</summary>
public class AndroidInventory
{
    internal static readonly HashSet<string> Owned = new HashSet<string>();

    public bool IsProductPurchased(string sku)
    {
        return Owned.Contains(sku);
    }
}
