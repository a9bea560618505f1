// Stand-in for the Android Native plugin's billing result (SDK not available here).
public class BillingResult
{
    public bool isSuccess;
    public GooglePurchaseTemplate purchase;

    public BillingResult(bool success, GooglePurchaseTemplate p)
    {
        isSuccess = success;
        purchase = p;
    }
}
