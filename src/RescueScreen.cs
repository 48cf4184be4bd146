/*
 * Runs the rescue scene as a chain of steps. Each EnableNextItem call names the next step, turns
 * on that item's gesture hint, collider and drag component, and records the name in lastStep.
 * FirstAidBox opens the first grid and OnNextButtonClicked opens the second, with timed Invoke
 * calls between stages. Hand CPR and injection are lockable entries read from GameManager
 * dictionaries; clicking a locked one fills the shared InAppPurchases fields and pushes the
 * watch-video popup. UpdateUIChanges reads the lock state again and uses lastStep to reset which
 * items are live.
 */
using UnityEngine;

public class RescueScreen : BasePanel {

	/// <summary>
	/// Dictionary entry from the last hand CPR or injection click, passed to InAppPurchases as the
	/// item to unlock.
	/// </summary>
	private BaseItem itemsToUnlock;

	public GameObject grid1;
	public GameObject firstAidBox;
	/// <summary>
	/// Indexed together with screenItemsGesture by step: 0 towel, 1 hand CPR, 2 oxygen mask, 3
	/// vitals, 4 injection, 5 antiseptic, 6 bandage, so both arrays need at least seven entries.
	/// </summary>
	public GameObject[] screenItems;
	public GameObject[] screenItemsGesture;
	public GameObject nextButton;

	public GameObject grid2;
	public GameObject handCPR;
	public GameObject injection;
	public GameObject nextButton2;

	//Item Locks
	public GameObject handCPRGesture;

	//Item Locks
	public GameObject injectionGesture;

	/// <summary>
	/// Name passed to the most recent EnableNextItem call, unknown names included; UpdateUIChanges
	/// branches on it.
	/// </summary>
	private string lastStep;

	void Start () {

		lastStep = "ForHeadTowel";

		Singleton<SoundManager>.Instance.PlayMenuBackgroundSound();

		GoogleAnalytics.LogScreenView("Rescue Screen");

		// These run after lastStep is set, and each one only changes objects when some entry in
		// its dictionary is unlocked.
		InitializeHandCPRArray();
		InitializeInjectionArray();
	}

	/// <summary>
	/// Checks every hand CPR entry; if any one is unlocked, it hides handCPR's second child,
	/// disables its collider and sets the GameManager flag. When all entries are locked nothing
	/// changes, and the flag is never set back to false here.
	/// </summary>
	public void InitializeHandCPRArray()
	{
		foreach (string key in Singleton<GameManager>.Instance.handPushDictionary.Keys)
		{
			if (!Singleton<GameManager>.Instance.handPushDictionary[key].isLocked)
			{
				//Gesture
				handCPR.transform.GetChild(1).gameObject.SetActive(false);
				//Collider
				handCPR.GetComponent<BoxCollider>().enabled = false;
				
				//This bool is inverted. But this bool is emitting shine particle when true.
				Singleton<GameManager>.Instance.ishandCPRLocked = true;
			}
		}
	}
	
	public void InitializeInjectionArray()
	{
		foreach (string key in Singleton<GameManager>.Instance.injectionDictionary.Keys)
		{
			if (!Singleton<GameManager>.Instance.injectionDictionary[key].isLocked)
			{
				//Gesture
				injection.transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(false);
				//Collider
				injection.GetComponent<BoxCollider>().enabled = false;
				
				//This bool is inverted. But this bool is emitting shine particle when true.
				Singleton<GameManager>.Instance.isInjectionLocked = true;
			}
		}
	}

	public void OnNextButtonClicked()
	{
		nextButton2.SetActive(false);
		// Hands over to the Grid2 step, which fades the grids and opens Vitals two seconds later.
		EnableNextItem("Grid2");
	}

	/// <summary>
	/// Names must match exactly, including "AnitiSeptic"; an unknown name only updates lastStep and
	/// changes nothing else.
	/// </summary>
	public void EnableNextItem(string itemName)
	{
		lastStep = itemName;

		if(itemName == "ForHeadTowel") { 
			screenItemsGesture[0].SetActive(true);
			screenItems[0].gameObject.GetComponent<BoxCollider>().enabled = true;
			screenItems[0].gameObject.GetComponent<UIDragObject>().enabled = true;
		}
		else if(itemName == "HandCPR") {

			// Hand CPR becomes live only after InitializeHandCPRArray has found an unlocked entry
			// and set this flag; otherwise the step only records lastStep.
			if(Singleton<GameManager>.Instance.ishandCPRLocked) {

			screenItemsGesture[1].SetActive (true);
			screenItems[1].gameObject.GetComponent<BoxCollider>().enabled = true;
			screenItems[1].gameObject.GetComponent<UIDragObject>().enabled = true;

			}
		}
		else if(itemName == "OxygenMask") { 
			screenItemsGesture[2].SetActive (true);
			screenItems[2].gameObject.GetComponent<BoxCollider>().enabled = true;
			screenItems[2].gameObject.GetComponent<UIDragObject>().enabled = true;
		}
		else if(itemName == "NextButton2") {
			handCPRGesture.SetActive(true);
			nextButton2.SetActive(true);
		}
		else if(itemName == "Grid2") {
			nextButton2.SetActive(false);
			grid2.gameObject.SetActive(true);
			// Both grids play their alpha tween, and grid1 stays active until ActiveVitals
			// switches it off 2 s later.
			grid2.GetComponent<TweenAlpha>().PlayForward();
			grid1.GetComponent<TweenAlpha>().PlayForward();
			Invoke ("ActiveVitals", 2f);
		}
		else if(itemName == "Vitals") { 
			screenItemsGesture[3].SetActive(true);
			screenItems[3].gameObject.GetComponent<BoxCollider>().enabled = true;
			screenItems[3].gameObject.GetComponent<UIDragObject>().enabled = true;
		}
		else if(itemName == "Injection") {
			screenItemsGesture[4].SetActive (true);
			screenItems[4].gameObject.GetComponent<BoxCollider>().enabled = true;
			screenItems[4].gameObject.GetComponent<UIDragObject>().enabled = true;
		}
		else if(itemName == "InjectionLock") {

			// Only the lock hint is shown; the injection item itself is left as it was.
			injectionGesture.SetActive(true);

		}
		else if(itemName == "AnitiSeptic") { 
			screenItemsGesture[5].SetActive (true);
			screenItems[5].gameObject.GetComponent<BoxCollider>().enabled = true;
			screenItems[5].gameObject.GetComponent<UIDragObject>().enabled = true;
		}
		else if(itemName == "Bandage") { 
			screenItemsGesture[6].SetActive (true);
			screenItems[6].gameObject.GetComponent<BoxCollider>().enabled = true;
			screenItems[6].gameObject.GetComponent<UIDragObject>().enabled = true;
		}
		else if(itemName == "Next") {
			nextButton.SetActive(true);
		}
	}

	void ActiveVitals()
	{
		grid1.SetActive(false);
		EnableNextItem("Vitals");
	}

	public void FirstAidBox()
	{
		Singleton<SoundManager>.Instance.PlayButton1ClickSound();

		// grid1 appears at once, and the towel step opens 1 s later through ActiveTowel1.
		grid1.SetActive(true);
		firstAidBox.SetActive (false);
		Invoke ("ActiveTowel1", 1.0f);
	}

	void ActiveTowel1()
	{
		EnableNextItem("ForHeadTowel");
	}
	
	public void NextButtonClick()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Navigate
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.CallingScreen);
	}

	/// <summary>
	/// The clicked object's name is the dictionary key. For an unlocked entry this only plays the
	/// click sound; for a locked one it hides the lock hint and opens the watch-video popup.
	/// </summary>
	public void OnHandCPRClicked(GameObject cprObject)
	{
		itemsToUnlock = Singleton<GameManager>.Instance.handPushDictionary[cprObject.name];

		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		if(!Singleton<GameManager>.Instance.handPushDictionary[cprObject.name].isLocked) {
			return;
		}
		
		//Lock Sprite
		handCPRGesture.GetComponent<UITexture>().enabled = false;

		//Lock Sprite
		handCPRGesture.SetActive(false);

		Singleton<InAppPurchases>.Instance.itemToUnlock = itemsToUnlock;
		Singleton<InAppPurchases>.Instance.itemToUnlockText = "Hand CPR";
		// The preview image is the UITexture reached through child 0 of child 0 of the clicked
		// object.
		Singleton<InAppPurchases>.Instance.itemToUnlockTexture = cprObject.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<UITexture>().mainTexture;

		//Navigate
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
	}

	public void OnInjectionClicked(GameObject injectionObject)
	{
		itemsToUnlock = Singleton<GameManager>.Instance.injectionDictionary[injectionObject.name];
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		if(!Singleton<GameManager>.Instance.injectionDictionary[injectionObject.name].isLocked) {
			return;
		}

		//Lock Sprite
		injectionGesture.GetComponent<UITexture>().enabled = false;
		
		//Lock Sprite
		injectionGesture.SetActive(false);

		Singleton<InAppPurchases>.Instance.itemToUnlock = itemsToUnlock;
		Singleton<InAppPurchases>.Instance.itemToUnlockText = "Injection";
		Singleton<InAppPurchases>.Instance.itemToUnlockTexture = injectionObject.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<UITexture>().mainTexture;
		
		//Navigate
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);

		// This is reached only for a locked injection, and the antiseptic step is enabled in the
		// same call that pushes the popup.
		EnableNextItem("AnitiSeptic");
	}

	/// <summary>
	/// Reruns both initializers and emits shine particles, then uses lastStep to decide which items
	/// to switch on or off.
	/// </summary>
	private void UpdateUIChanges()
	{
		InitializeHandCPRArray();
		InitializeInjectionArray();
		EmitShineParticles.Instance.EmitTheParticles();

		// Hand CPR uses key "1": item 1 is switched off while the towel or oxygen mask step is
		// current and switched back on at NextButton2.
		if(!Singleton<GameManager>.Instance.handPushDictionary["1"].isLocked) {

			if(lastStep == "ForHeadTowel") {
				screenItemsGesture[1].SetActive(false);
				screenItems[1].gameObject.GetComponent<BoxCollider>().enabled = false;
				screenItems[1].gameObject.GetComponent<UIDragObject>().enabled = false;
			}

			if(lastStep == "OxygenMask") {
				screenItemsGesture[1].SetActive (false);
				screenItems[1].gameObject.GetComponent<BoxCollider>().enabled = false;
				screenItems[1].gameObject.GetComponent<UIDragObject>().enabled = false;
			}

			if(lastStep == "NextButton2") {
				screenItemsGesture[1].SetActive (true);
				screenItems[1].gameObject.GetComponent<BoxCollider>().enabled = true;
				screenItems[1].gameObject.GetComponent<UIDragObject>().enabled = true;
			}
		}

		if(!Singleton<GameManager>.Instance.injectionDictionary["4"].isLocked) {
			if(lastStep == "AnitiSeptic") {

				// EnableNextItem sets lastStep to "Injection" and already enables item 4; the
				// lines after it switch antiseptic item 5 off.
				EnableNextItem("Injection");
				screenItemsGesture[5].SetActive (false);
				screenItems[5].gameObject.GetComponent<BoxCollider>().enabled = false;
				screenItems[5].gameObject.GetComponent<UIDragObject>().enabled = false;
				screenItemsGesture[4].SetActive (true);
				screenItems[4].gameObject.GetComponent<BoxCollider>().enabled = true;
				screenItems[4].gameObject.GetComponent<UIDragObject>().enabled = true;
			}

			// After the branch above lastStep is "Injection", so this runs only when Vitals was
			// the last step, and it hides the injection lock hint.
			if(lastStep == "Vitals") {
				injectionGesture.GetComponent<UITexture>().enabled = false;
				injectionGesture.SetActive(false);
			}
		}
	}
}
