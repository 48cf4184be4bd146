using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item a video or purchase is about to unlock, and the one store product that unlocks
/// everything.
/// </summary>
public class InAppPurchases : Singleton<InAppPurchases> {

	const string EVERYTHING_PRODUCT = "unlock_everything";

	public BaseItem itemToUnlock;
	public string itemToUnlockText;
	public Texture itemToUnlockTexture;

	public bool EverythingUnlocked
	{
		get { return PlayerPrefs.GetInt("EVERYTHING_UNLOCKED", 0) == 1; }
		set { PlayerPrefs.SetInt("EVERYTHING_UNLOCKED", value ? 1 : 0); }
	}

	public void purchaseEverything()
	{
		BillingStore.Purchase(EVERYTHING_PRODUCT, OnEverythingBought);
	}

	public void restorePurchases()
	{
		BillingStore.Restore(EVERYTHING_PRODUCT, OnEverythingBought);
	}

	// A failed or unpaid answer changes nothing.
	void OnEverythingBought(bool bought)
	{
		if(!bought)
			return;

		GameManager gameManager = Singleton<GameManager>.Instance;
		foreach(Dictionary<string, BaseItem> items in new[] { gameManager.handPushDictionary, gameManager.injectionDictionary, gameManager.voilinDictionary })
		{
			foreach(BaseItem item in items.Values)
			{
				item.isLocked = false;
			}
		}
		EverythingUnlocked = true;

		NGUITools.Broadcast("UpdateUIChanges");
		Singleton<SoundManager>.Instance.PlayIAPSucessSound();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.StoreCongratzPopUp);
	}
}
