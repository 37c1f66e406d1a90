/*
 * Starts a Google Play purchase of one coin pack on click. It then shows the shared popup's
 * in-progress overlay and records the store ID and amount that the popup credits once consumption
 * succeeds.
 */
using UnityEngine;

public class MainMenu_AddCashMuney : MonoBehaviour {
	public MainMenu_Button button;
	public string PurchaseInProgressText;
	
	public string storeID = "gg2_coin_pack_01";
	public int Amount = 10000;
	
	private void OnEnable()	{
		button.onClick += AddMoney;
		button.enabled = true;
	}
	
	private void OnDisable() {
		button.onClick -= AddMoney;
		button.enabled = false;
	}
	
	private void AddMoney() {
		Debug.Log("preparing to purchase product: " + storeID);
		GoogleIAB.purchaseProduct(storeID);
		
		// An empty message falls back to the popup's default text.
		if (PurchaseInProgressText.Length > 0) {
			MainMenu_AddMoneyPopup.Instance.ShowPurchaseInProgress(PurchaseInProgressText);
		} else {
			MainMenu_AddMoneyPopup.Instance.ShowPurchaseInProgress();
		}
		
		MainMenu_AddMoneyPopup.Instance.CurrentAmount = Amount;
		MainMenu_AddMoneyPopup.Instance.CurrentStoreID = storeID;
	}
}
