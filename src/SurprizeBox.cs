/*
 * Shows a timed surprise box that offers the first still-locked of three items through the
 * watch-video popup. The PlayerPrefs key "SBOX_ITEMS" holds the index of the next item to offer
 * and moves forward past items that are already unlocked. After a click, RewardUser saves the
 * following index and hides the box. ToggleSurprizeBoxClicked clears the click flag, so a later
 * RewardUser call does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurprizeBox : MonoBehaviour {

	int itemsToUnlockCount;

	public string[] categoriesText;
	public Texture[] categoriesTextures;

	bool surprizeBoxUsed;
	bool surprizeBoxClick;
	int surprizeBoxItemIndex;

	List<BaseItem> itemsToUnlock;

	/// <summary>
	/// Finds the first locked item; with none left the box hides and returns here.
	/// </summary>
	void Start () {

		itemsToUnlock = new List<BaseItem> { GameManager.Instance.handPushDictionary["1"], GameManager.Instance.injectionDictionary["4"], GameManager.Instance.voilinDictionary["0"] };

		itemsToUnlockCount = itemsToUnlock.Count;

		//First Item to Unlock
		int index = 0;

		for(; index < itemsToUnlockCount; index++) {
			if(itemsToUnlock[index].isLocked) {
				break;
			}
		}

		// Example: hand CPR unlocked and injection locked gives index 1; all three unlocked gives
		// 3 and the box stays hidden.
		PlayerPrefs.SetInt("SBOX_ITEMS", index);
		PlayerPrefs.Save();

		gameObject.SetActive(false);

		if(index >= itemsToUnlockCount) {
			gameObject.SetActive(false);
			return;
		}

		if(surprizeBoxUsed){
			return;
		}

		// The icon appears 10 s after Start if a first session has already been played, otherwise
		// after 25 s. It stays for 20 s, then shrinks away over 1 s.
		if(AdvertisementManager.Instance.firstSessionPlayed) {
			
			Invoke("TurnOnIcon", 10f);
			
		}
		else {
			
			Invoke("TurnOnIcon", 25f);
			
		}

	}

	void TurnOnIcon()
	{
		EmitShineParticles.Instance.EmitTheParticles();
		gameObject.SetActive(true);
		Invoke("TurnOffIcon", 20f);
	}

	void TurnOffIcon()
	{
		gameObject.GetComponent<TweenScale>().PlayReverse();
		Invoke ("TurnOffSurprizeBox", 1f);
	}

	public void OnSurprizeBoxClicked()
	{

		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		surprizeBoxClick = true;

		int itemIndex = PlayerPrefs.GetInt ("SBOX_ITEMS", 0);

		// Scans forward from the stored index and never back. Example: a stored 0 with entry 0 now
		// unlocked stops at 1, and surprizeBoxItemIndex becomes 2.
		for(; itemIndex < itemsToUnlockCount; itemIndex++) {
			if(itemsToUnlock[itemIndex].isLocked) {
				break;
			}
		}

		PlayerPrefs.SetInt("SBOX_ITEMS", itemIndex);
		PlayerPrefs.Save();

		if(itemIndex >= itemsToUnlockCount) {
			return;
		}

		Singleton<InAppPurchases>.Instance.itemToUnlock = itemsToUnlock[itemIndex];
		// categoriesText and categoriesTextures have to follow the list order and hold at least
		// three entries.
		Singleton<InAppPurchases>.Instance.itemToUnlockText = categoriesText[itemIndex];
		Singleton<InAppPurchases>.Instance.itemToUnlockTexture = categoriesTextures[itemIndex];
		surprizeBoxItemIndex = itemIndex + 1;

		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
	}

	public void TurnOffSurprizeBox()
	{
		surprizeBoxUsed = true;
		gameObject.SetActive(false);
	}

	public void RewardUser()
	{
		if(surprizeBoxClick) {
			// Saves the index after the offered one, so the next click starts past it.
			PlayerPrefs.SetInt ("SBOX_ITEMS", surprizeBoxItemIndex);
			TurnOffSurprizeBox();
		}
	}

	public void ToggleSurprizeBoxClicked()
	{
		if(surprizeBoxClick) {
			surprizeBoxClick = false;
		}
	}
}
