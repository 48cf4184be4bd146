/*
 * Popup offering the unlock-everything purchase or an OK button that closes it; on start it clears
 * GameManager's character-unlock click flag.
 */
using UnityEngine;

public class TryLaterVideoPopup : BasePanel {

	// Use this for initialization
	void Start () {
		if(Singleton<GameManager>.Instance.onUnlockCharacterClicked) {
			Singleton<GameManager>.Instance.onUnlockCharacterClicked = false;
		}
	}

	public void OnUnlockEverythingClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		// The purchase starts before the popup is popped.
		Singleton<InAppPurchases>.Instance.purchaseEverything();
		GameNavigationController.Instance.PopMenu();
	}

	public void OnOKButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu();
	}
}
