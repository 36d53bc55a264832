/// <summary>
/// Exposes in-app purchases through a static instance: InitInApp subscribes the base class's
/// connect handler before connecting, and buy and restore forward to base methods.
/// </summary>
public class C_InApp : Percent_UltimateIAP
{
    public static C_InApp instance;

    private void Awake()
    {
        instance = this;
    }

    public void InitInApp()
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
    }

    public void PurchaseItem(string id)
    {
        BuyProduct(id);
    }

    public void RestoreItem()
    {
        Restore();
    }
}
