/*
 * Handles Android in-app purchases. Awake subscribes to the purchase and consume events and loads
 * the store. A successful purchase is consumed at once, and a successful consume of the no-ads SKU
 * sets the PlayerPrefsX flag that GameManager checks before showing ads.
 */
using UnityEngine;

public class InAppPurchasesScript : MonoBehaviour 
{
	string[] coinpack = { "dorletor_dino_noads" };
	
	// Use this for initialization
	void Awake () 
	{
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
	}
	

    void OnProductConsumed (BillingResult obj) {
        if (obj.isSuccess) {
            OnProcessingConsumeProduct(obj.purchase);          
        } 
    }
	 

	void OnProductPurchased (BillingResult obj) {
		if(obj.isSuccess){
            OnProcessingPurchasedProduct(obj.purchase);
        }
	}

	
	public void purchase( string sku) {
        SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(sku);
	}
	 
	public void consume(string  sku) {
        SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(sku);
	}

    void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        // The reward is granted on consume, not on purchase.
        consume(purchase.SKU);
    }

    void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
        if(purchase.SKU=="dorletor_dino_noads")
        {
            PlayerPrefsX.SetBool("dorletor_dino_noads", true);
        }
    }
}
