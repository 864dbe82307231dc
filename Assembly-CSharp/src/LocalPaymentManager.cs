/*
 * Bridges purchase requests from JCBridge to the in-app client. LateUpdate buys the product whose
 * 1-based index has been placed in inAppRequest, and the outcome is written back to inAppResponse
 * as the product's 1-based index, or -1 on failure.
 */
using UnityEngine;

public class LocalPaymentManager : MonoBehaviour {

    private UM_InAppClient inAppClient;
	public void Awake () {
		if(inAppClient==null)
        {
            inAppClient = UM_InAppPurchaseManager.Client;
            print("inAppClientCreated = " + inAppClient);
            //subscribing for billing events
            inAppClient.OnPurchaseFinished += OnPurchaseFinished;
            UM_InAppPurchaseManager.Client.Connect();
		}
	}
	
	void Start () {
	    
	}
	
	void LateUpdate () {
	    if(JCBridge.inAppRequest > 0)
        {
            // For example, request 2 buys InAppProducts[1]. Out-of-range requests are dropped, and
            // the reset below limits each request to one attempt.
            if(JCBridge.inAppRequest-1< UltimateMobileSettings.Instance.InAppProducts.Count)
            {
                print("...........InAppProductsCount = " + UltimateMobileSettings.Instance.InAppProducts.Count);
                UM_InAppPurchaseManager.Client.Purchase(UltimateMobileSettings.Instance.InAppProducts[JCBridge.inAppRequest-1].id);
            }
            JCBridge.inAppRequest = 0;
        }
	}
	
	void OnPurchaseFinished(UM_PurchaseResult result) {
        Debug.Log("...........OnPurchaseFinished " + result.isSuccess);
        if (result.isSuccess)
        {
            // A product missing from the list gives an IndexOf of -1, so the response becomes 0.
            JCBridge.inAppResponse = (UltimateMobileSettings.Instance.InAppProducts.IndexOf(result.product) + 1);
            Debug.Log("(JCBridge.inAppRequest-1)"+(JCBridge.inAppRequest-1));
        }
        else
        {
            JCBridge.inAppResponse = -1;
        }
	}
	
	void OnDestroy () {
		
	}
}
