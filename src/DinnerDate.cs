/*
 * Lets the player add three decorations to the dinner scene, chosen by the clicked object's name:
 * "0" for the violin, "1" for glasses and "2" for candles. Start clears the three GameManager
 * flags, and each pick sets one, which FinalScreen later reads to rebuild the scene. The violin is
 * gated by a lock. Clicking it while locked hands the item to InAppPurchases and opens the
 * watch-video popup instead.
 */
using UnityEngine;

public class DinnerDate : BasePanel 
{
	/// <summary>
	/// Holds the violin entry last clicked so it can be passed to InAppPurchases.
	/// </summary>
	BaseItem itemsToUnlock;

	public GameObject[] candlesLights;
	public GameObject[] glasses;
	public GameObject voilenBoy;

	public GameObject voilinButton;

	// Use this for initialization
	void Start () 
	{
		SoundManager.Instance.PlayMenuBackgroundSound();
		// Reset on each visit, so a replay starts with no decorations chosen.
		GameManager.Instance.candlesLight = false;
		GameManager.Instance.glasses = false;
		GameManager.Instance.voilen = false;

		GoogleAnalytics.LogScreenView("Dinner Date Screen");

		InitializeVoilinArray();
	}
	
	void Update () 
	{
	}

	public void InitializeVoilinArray()
	{
		// Any unlocked entry hides the lock overlay (child 1) on the single violin button.
		foreach (string itemKey in GameManager.Instance.voilinDictionary.Keys)
		{
			if(!GameManager.Instance.voilinDictionary[itemKey].isLocked)
			{
				voilinButton.transform.GetChild(1).gameObject.SetActive(false);
			}
		}
	}

	public void GridItemClick(GameObject itemName)
	{
		if(itemName.name == "0")
		{
			// Looks up key "0"; throws KeyNotFoundException if voilinDictionary lacks it.
			itemsToUnlock = GameManager.Instance.voilinDictionary[itemName.name];

			SoundManager.Instance.PlayButtonClickSound();
			if(!GameManager.Instance.voilinDictionary[itemName.name].isLocked)
			{
				voilenBoy.SetActive(true);
				// Disabling the collider, button, tween and child button makes each decoration
				// selectable only once per visit.
				itemName.gameObject.GetComponent<BoxCollider>().enabled = false;
				itemName.gameObject.GetComponent<UIButton>().isEnabled = false;
				itemName.gameObject.GetComponent<TweenScale>().enabled = false;
				itemName.transform.GetChild(0).gameObject.GetComponent<UIButton>().isEnabled = false;

				SoundManager.Instance.PlayEndGameSound();

				GameManager.Instance.voilen = true;
				EmitShineParticles.Instance.EmitTheParticles();
			}
			else
			{
				// The popup receives the item plus a label and the texture from the button's first
				// child, which CongratzPopup reads to display.
				InAppPurchases.Instance.itemToUnlock = itemsToUnlock;
				
				InAppPurchases.Instance.itemToUnlockText = "Voilin";
				InAppPurchases.Instance.itemToUnlockTexture = voilinButton.gameObject.transform.GetChild(0).GetComponent<UITexture>().mainTexture;
				
				GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);

			}
		}
		else if(itemName.name == "1")
		{
			SoundManager.Instance.PlayButton1ClickSound();
			EmitShineParticles.Instance.EmitTheParticles();
			// Both arrays need at least two entries; each pair is shown together.
			glasses[0].SetActive(true);
			glasses[1].SetActive(true);
			itemName.gameObject.GetComponent<BoxCollider>().enabled = false;
			itemName.gameObject.GetComponent<UIButton>().isEnabled = false;
			itemName.gameObject.GetComponent<TweenScale>().enabled = false;
			itemName.transform.GetChild(0).gameObject.GetComponent<UIButton>().isEnabled = false;

			GameManager.Instance.glasses = true;
		}
		else if(itemName.name == "2")
		{
			SoundManager.Instance.PlayButton1ClickSound();
			candlesLights[0].gameObject.SetActive(true);
			candlesLights[1].gameObject.SetActive(true);
			itemName.gameObject.GetComponent<BoxCollider>().enabled = false;
			itemName.gameObject.GetComponent<UIButton>().isEnabled = false;
			itemName.gameObject.GetComponent<TweenScale>().enabled = false;
			itemName.transform.GetChild(0).gameObject.GetComponent<UIButton>().isEnabled = false;

			GameManager.Instance.candlesLight = true;
			EmitShineParticles.Instance.EmitTheParticles();
		}
	}

	public void PlayNextButton()
	{
		SoundManager.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.FinalScreen);
	}

	private void UpdateUIChanges()
	{
		InitializeVoilinArray();
		EmitShineParticles.Instance.EmitTheParticles();
	}
}
