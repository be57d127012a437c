/*
 * The main menu's purchases (its Ph). Purchase asks the store for a product and Restore asks it for
 * what was bought before. A paid removeAds saves the remove-ads pref and disables the ads; any other
 * paid product is sent to this object's scripts as StoreSuccessfullPurchaseEventListener.
 */
using UnityEngine;

public class PurchaseHandler : MonoBehaviour {

	public void Purchase(string productId)
	{
		if (Store.Purchase(productId)) {
			Purchased(productId);
		} else {
			Debug.Log("Purchase " + productId + " not paid: nothing changed");
		}
	}

	public void Restore()
	{
		string[] products = Store.Restore();
		if (products.Length == 0) {
			Debug.Log("Restore: nothing to restore");
		}
		foreach (string productId in products) {
			Purchased(productId);
		}
	}

	void Purchased(string productId)
	{
		Debug.Log("Purchased " + productId);
		if (productId == "removeAds") {
			PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
			GameConstants.DisableAds();
		} else {
			gameObject.SendMessage("StoreSuccessfullPurchaseEventListener", productId, SendMessageOptions.DontRequireReceiver);
		}
	}
}
