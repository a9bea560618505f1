// Stand-in for the Android Native plugin's purchase record (SDK not available here).
public class GooglePurchaseTemplate
{
    public string SKU;
}
