/*
 * Handles buying and restoring in-app products through UM_InAppPurchaseManager, and checks
 * successful Android purchases with a receipt server before granting them. BuyProduct subscribes
 * OnPurchaseFlowFinishedAction and starts the purchase. That handler unsubscribes itself and, on
 * success, runs PostReceipt, which posts the purchase token and calls inappResult only when the
 * server replies with exactly "true". uuid is shared state: BuyProduct sets it and PostReceipt
 * sends it. Restore checks ownership of noAds locally without contacting the server.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Percent_UltimateIAP : MonoBehaviour
{
    /// <summary>
    /// Endpoint for release builds. PostReceipt switches to DevUrl when Debug.isDebugBuild is true.
    /// </summary>
    string Url = "https://api.receipts.example/v3/receipt/validation";
    string DevUrl = "https://dev.receipts.example/v3/receipt/validation";
    string gameID = "YOUR_GAME_ID";
    /// <summary>
    /// Sent with each receipt. BuyProduct resets it to "0000" and replaces it when
    /// Percent.UUIDLoader has one.
    /// </summary>
    string uuid = "0000";
    public void Restore()
    {
        MNP.ShowPreloader("SYSTEM", "LOADING");

        // Ownership comes from the purchase client's local state, and no receipt check is made on
        // restore.
        bool IsPurchased1 = UM_InAppPurchaseManager.Client.IsProductPurchased("noAds");


        
        if (IsPurchased1 )
        {
            MNP.HidePreloader();

            MNPopup popup = new MNPopup("SYSTEM", "Restore Complete");
            // NoAds is granted only when the player taps Ok. Dismissing the popup grants nothing.
            popup.AddAction("Ok", () =>
            {
                if (IsPurchased1)
                {
                    C_Data.instance.NoAds = true;
                }

                Debug.Log("Get Item");
            });


            popup.AddDismissListener(() =>
            {
                Debug.Log("dismiss listener");
            });
            popup.Show();
        }
        else
        {
            MNP.HidePreloader();

            MNPopup popup = new MNPopup("SYSTEM", "You don't have Restore Items");
            popup.AddAction("Ok", () =>
            {
                Debug.Log("Ok action callback");
            });


            popup.AddDismissListener(() =>
            {
                Debug.Log("dismiss listener");
            });
            popup.Show();
        }
    }

    public void BuyProduct(string product)
    {
        // Each call adds one subscription, and the handler removes one when a purchase flow
        // finishes.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        uuid = "0000";
        if (Percent.UUIDLoader.hasUUID()){
            uuid = Percent.UUIDLoader.tryGetUUID();
        }
        MNP.ShowPreloader("SYSTEM", "LOADING");
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            UM_InAppPurchaseManager.Client.Purchase(product);
            Debug.Log("구매 시작 : " + product);
        }
        else
        {
            Debug.Log("Not Connected");
        }
        MNP.HidePreloader();
    }


    void inappResult(string product)
    {
        // Only noAds changes saved data. Any other product id still shows the success popup.
        switch (product)
        {
            case "noAds":
                C_Data.instance.NoAds = true;
                break;
        }
        MNP.HidePreloader();
        MNPopup popup = new MNPopup("SYSTEM", "Purchase Success");
        popup.AddAction("Ok", () =>
        {
            Debug.Log("Ok action callback");
        });


        popup.AddDismissListener(() =>
        {
            Debug.Log("dismiss listener");
        });
        popup.Show();
    }
    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        Debug.Log("구매 종료");
        // Unsubscribing first stops a later purchase from invoking this handler again.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;


        if (result.isSuccess)
        {
            StartCoroutine(PostReceipt(result));
        }
        else
        {
            MNP.HidePreloader();
            Debug.Log("제품 : " + result.product.id + "구매 실패 또는 취소");
        }
    }

    IEnumerator PostReceipt(UM_PurchaseResult result)
    {
        Debug.Log("영수증 검증 시작");
        string os = "android";
        StringBuilder sb = new StringBuilder();
        // Builds a JSON object with packageName, productId and token taken from the Google Play
        // purchase info.
        sb.Append("{\"packageName\":\"");
        sb.Append(result.Google_PurchaseInfo.PackageName);
        sb.Append("\",\"productId\":\"");
        sb.Append(result.Google_PurchaseInfo.SKU);
        sb.Append("\",\"token\":\"");
        sb.Append(result.Google_PurchaseInfo.Token);
        sb.Append("\"}");
        string payload = sb.ToString();

        WWWForm data = new WWWForm();

        data.AddField("os", os);
        data.AddField("gameId", gameID);
        data.AddField("uuid", uuid);
        data.AddField("payload", payload);

        string url = Url;
        if (Debug.isDebugBuild)
        {
            url = DevUrl;
        }
        WWW www = new WWW(url, data);
        float timer = 0;
        // Polls once per frame and gives up after 10 s of accumulated frame time, disposing the
        // request and showing the unverified popup.
        while (!www.isDone)
        {
            if (timer > 10f)
            {
                MNP.HidePreloader();
                Debug.Log("시간 초과");
                www.Dispose();
                ShowUnverifiedPopup();
                yield break;
            }
            timer += Time.deltaTime;
            yield return null;
        }
        yield return www;

        // A transport error, a missing body, or any body other than the literal string true counts
        // as unverified.
        if (!string.IsNullOrEmpty(www.error) || www.text == null || !www.text.Equals("true"))
        {
            Debug.Log("영수증 비일치");
            www.Dispose();
            MNP.HidePreloader();
            ShowUnverifiedPopup();
            yield break;
        }
        Debug.Log("영수증 일치");
        // The product is granted and the success popup shown only after the server confirms.
        inappResult(result.product.id);
        www.Dispose();
    }

    private void ShowUnverifiedPopup()
    {
        MNPopup popup = new MNPopup("SYSTEM", "Unverified Order");
        popup.AddAction("Ok", () =>
        {
            Debug.Log("Ok action callback");
        });


        popup.AddDismissListener(() =>
        {
            Debug.Log("dismiss listener");
        });
        popup.Show();
    }
    protected void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // Removes itself from OnServiceConnected so it runs once per subscription, and it only
        // logs the outcome.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

        if (result.isSuccess)
        {
            Debug.Log("Connected");
        }
        else
        {
            Debug.Log("연결 안됨");
        }
    }
}
