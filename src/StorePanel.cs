/*
 * Store screen for three lockable items plus an unlock-everything purchase. Awake collects the
 * three entries from GameManager. Start greys out the watch-video button of each unlocked entry,
 * and the buy button once everything is unlocked. Each category click closes the store first. For
 * a still-locked item it then fills the shared InAppPurchases fields and shows an incentivized ad.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorePanel : BasePanel {

	public Texture[] itemsTextures;
	/// <summary>
	/// Indexed like categoriesList, as itemsTextures is, which supplies the preview image for
	/// entries 0 to 2.
	/// </summary>
	public UITexture[] watchVideoButtons;

	List<BaseItem> categoriesList;

	public UIButton buyButton;
	public Texture watchButtonGreyed;
	public Texture buyButtonGreyed;

	void Awake()
	{
		// One entry per watchVideoButtons entry, in the same order: hand CPR, injection, violin.
		categoriesList = new List<BaseItem> { GameManager.Instance.handPushDictionary["1"], GameManager.Instance.injectionDictionary["4"], GameManager.Instance.voilinDictionary["0"] };
	}

	void Start () {

		GoogleAnalytics.LogScreenView("StoreScreen");

		// Unlocked entries get watchButtonGreyed and a disabled button, so only locked items stay
		// clickable.
		for(int i = 0 ; i < categoriesList.Count; i++) {
			if(!categoriesList[i].isLocked) {
				watchVideoButtons[i].mainTexture = watchButtonGreyed;
				watchVideoButtons[i].transform.GetComponent<UIButton>().isEnabled = false;
			}
		}

		if(Singleton<InAppPurchases>.Instance.EverythingUnlocked) {
			buyButton.isEnabled = false;
			buyButton.transform.GetComponent<UITexture>().mainTexture = buyButtonGreyed;
		}

	}

	public void OnCategoryOneClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Navigate
		GameNavigationController.Instance.PopMenu();

		// The store is popped before this check, so clicking an unlocked item only closes the
		// store.
		if(!categoriesList[0].isLocked) 
			return;

		Singleton<InAppPurchases>.Instance.itemToUnlockText = "Hand CPR";
		Singleton<InAppPurchases>.Instance.itemToUnlockTexture = itemsTextures[0];

		Singleton<InAppPurchases>.Instance.itemToUnlock = categoriesList[0];
		// The item travels through the InAppPurchases fields set above, and the ad call itself
		// takes only the ad type.
		AdvertisementManager.Instance.ShowAd (eAdsLoop.INCENTIVIZED);
	}

	public void OnCategoryTwoClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		//Navigate
		GameNavigationController.Instance.PopMenu();

		if(!categoriesList[1].isLocked) 
			return;

		Singleton<InAppPurchases>.Instance.itemToUnlockText = "Injection";
		Singleton<InAppPurchases>.Instance.itemToUnlockTexture = itemsTextures[1];
		

		Singleton<InAppPurchases>.Instance.itemToUnlock = categoriesList[1];
		AdvertisementManager.Instance.ShowAd (eAdsLoop.INCENTIVIZED);
	}

	public void OnCategoryThreeClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		//Navigate
		GameNavigationController.Instance.PopMenu();

		if(!categoriesList[2].isLocked) 
			return;

		Singleton<InAppPurchases>.Instance.itemToUnlockText = "Voilin";
		Singleton<InAppPurchases>.Instance.itemToUnlockTexture = itemsTextures[2];

		Singleton<InAppPurchases>.Instance.itemToUnlock = categoriesList[2];
		AdvertisementManager.Instance.ShowAd (eAdsLoop.INCENTIVIZED);
	}

	public void OnUnlockEverythingClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		//Navigate
		GameNavigationController.Instance.PopMenu();

		Singleton<InAppPurchases>.Instance.purchaseEverything();
	}

	public void OnCloseButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu();
	}

	public void OnRestoreButtonClicked()
	{	
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// Unlike the other buttons, restore leaves the store open.
		Singleton<InAppPurchases>.Instance.restorePurchases();
	}
}
