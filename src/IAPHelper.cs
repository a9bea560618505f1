using System;
using UnityEngine;

public class IAPHelper : MonoBehaviour
{
    public static bool ConnectedStore;

    public static String SKU_Coin_XS = "puzzlemayor.coins.xs";
    public static String SKU_Coin_S = "puzzlemayor.coins.s";
    public static String SKU_Coin_M = "puzzlemayor.coins.m";
    public static String SKU_Coin_L = "puzzlemayor.coins.l";
    public static String SKU_Coin_XL = "puzzlemayor.coins.xl";
    public static String WINTER_SKU = "puzzlemayor.themes.winter";
    public static String SPACE_SKU = "puzzlemayor.themes.space";
    public static String DINO_SKU = "puzzlemayor.disasters.dinosaur";

    // Use this for initialization
    void Awake()
    {
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(SKU_Coin_XS);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(SKU_Coin_S);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(SKU_Coin_M);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(SKU_Coin_L);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(SKU_Coin_XL);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(WINTER_SKU);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(SPACE_SKU);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(DINO_SKU);

        SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore("YOUR_GOOGLE_PLAY_LICENSE_KEY");
    }

    static void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.isSuccess)
        {
            ConnectedStore = true;
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
        }
    }

    static void OnRetriveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
        if (result.isSuccess)
        {
            Restore();
        }
    }

    public static void Restore()
    {
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance == null) return;
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory == null) return;

        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(WINTER_SKU))
        {
            PostInstallEvent.LogIAPSpent(3);
            NewCityStorePanelThemes.Bought(THEME.WINTER);
        }
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(SPACE_SKU))
        {
            PostInstallEvent.LogIAPSpent(3);
            NewCityStorePanelThemes.Bought(THEME.SPACE);
        }
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(DINO_SKU))
        {
            PostInstallEvent.LogIAPSpent(1);
            NewCityStorePanelDisasters.Bought(DISASTERS.DINO);
        }

        //Coins
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(SKU_Coin_XS))
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_XS);
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(SKU_Coin_S))
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_S);
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(SKU_Coin_M))
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_M);
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(SKU_Coin_L))
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_L);
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(SKU_Coin_XL))
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_XL);
    }

    public static void OnProductPurchased(BillingResult result)
    {
        if (result.purchase == null) return;
        if (result.purchase.SKU == null) return;
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance == null) return;

        if (result.isSuccess)
        {
            if (result.purchase.SKU.Equals(WINTER_SKU))
            {
                PostInstallEvent.LogIAPSpent(3);
                NewCityStorePanelThemes.Bought(THEME.WINTER);
            }
            if (result.purchase.SKU.Equals(SPACE_SKU))
            {
                PostInstallEvent.LogIAPSpent(3);
                NewCityStorePanelThemes.Bought(THEME.SPACE);
            }
            if (result.purchase.SKU.Equals(DINO_SKU))
            {
                PostInstallEvent.LogIAPSpent(1);
                NewCityStorePanelDisasters.Bought(DISASTERS.DINO);
            }

            if (result.purchase.SKU.Equals(SKU_Coin_XS))
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_XS);
            if (result.purchase.SKU.Equals(SKU_Coin_S))
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_S);
            if (result.purchase.SKU.Equals(SKU_Coin_M))
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_M);
            if (result.purchase.SKU.Equals(SKU_Coin_L))
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_L);
            if (result.purchase.SKU.Equals(SKU_Coin_XL))
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU_Coin_XL);
        }
    }

    public static void OnProductConsumed(BillingResult result)
    {
        if (result == null) return;
        if (result.purchase==null) return;
        if (result.purchase.SKU == null) return;

        int ammount = 0;
        if (result.purchase.SKU.Equals(SKU_Coin_XS))
        {
            ammount = 200;
            PostInstallEvent.LogIAPSpent(2);
        }
        if (result.purchase.SKU.Equals(SKU_Coin_S))
        {
            ammount = 530;
            PostInstallEvent.LogIAPSpent(5);
        }
        if (result.purchase.SKU.Equals(SKU_Coin_M))
        {
            ammount = 1150;
            PostInstallEvent.LogIAPSpent(10);
        }
        if (result.purchase.SKU.Equals(SKU_Coin_L))
        {
            ammount = 2450;
            PostInstallEvent.LogIAPSpent(20);
        }
        if (result.purchase.SKU.Equals(SKU_Coin_XL))
        {
            ammount = 6500;
            PostInstallEvent.LogIAPSpent(50);
        }
        if (ammount > 0) CoinShop.OnPurchaseCoin(ammount);
    }

    public static void Purchase(string SKU)
    {
        if (ConnectedStore){
            #if UNITY_EDITOR
            NativeUI.Alert("PURCHASE", "Product SKU: " + SKU);
            #endif
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(SKU);
        }
    }
}
