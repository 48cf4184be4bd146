/*
 * Watch-video offer for one item, shown from the preview texture and name the caller left in
 * InAppPurchases. Each button pops this popup and then plays an incentivized ad, opens the store,
 * starts the unlock-everything purchase, or simply cancels.
 */
using UnityEngine;


public class WatchVideoPopup : BasePanel {

	public UITexture itemToUnlockTexture;
	public UILabel itemToUnloclText;

	void Start () {

		itemToUnlockTexture.mainTexture = Singleton<InAppPurchases>.Instance.itemToUnlockTexture;
		itemToUnloclText.text = Singleton<InAppPurchases>.Instance.itemToUnlockText;

		//Resize Image
		itemToUnlockTexture.MakePixelPerfect ();

		if(Singleton<InAppPurchases>.Instance.itemToUnlockTexture.height > Singleton<InAppPurchases>.Instance.itemToUnlockTexture.width) {

			if(Singleton<InAppPurchases>.Instance.itemToUnlockTexture.height > 90) {
				itemToUnlockTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				itemToUnlockTexture.height = 90;
			}
		}
		else {

			if(Singleton<InAppPurchases>.Instance.itemToUnlockTexture.width > 90) {
				itemToUnlockTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				itemToUnlockTexture.width = 90;
			}
		}
	}

	public void OnWatchVideoButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu();
		
		AdvertisementManager.Instance.ShowAd(eAdsLoop.INCENTIVIZED);
	}

	public void OnStoreButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu();

		// Popping first and then pushing replaces this popup with the store.
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.Store);

	}

	public void OnUnlockEverythingClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		Singleton<InAppPurchases>.Instance.purchaseEverything();
		GameNavigationController.Instance.PopMenu();
	}

	public void OnCancelButtonClicked()
	{
		if(Singleton<GameManager>.Instance.onUnlockCharacterClicked) {
			Singleton<GameManager>.Instance.onUnlockCharacterClicked = false;
		}
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// Reaches SurprizeBox's ToggleSurprizeBoxClicked, so its RewardUser does nothing after the
		// offer is cancelled.
		NGUITools.Broadcast("ToggleSurprizeBoxClicked");
		GameNavigationController.Instance.PopMenu();
	}
}
