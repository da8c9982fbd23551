using UnityEngine;
using Billing;
// Singleton instantiated.
public class IAPHandler : MonoBehaviour {

	//Singleton
	static public IAPHandler instance = null;
	
	void Awake() {
		if (instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			DestroyImmediate(gameObject);
		}
	}
	
	/// <summary>
	/// Asks the store for the no-ads product. Only a paid answer records the purchase that
	/// ApplicationManager.AdsEnabled reads.
	/// </summary>
	public void BuyNoADS() {
		if(BillingStore.Buy("no_ads")) {
			PlayerPrefs.SetInt("NoAds", 1);
			PlayerPrefs.Save();
		}
	}
}
