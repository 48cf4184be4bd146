/*
 * Persistent singleton holding the game state the tool scripts read: pause state, lock flags and
 * the item dictionaries. Awake keeps the first object tagged "GameManager" alive across scene
 * loads, destroys later copies, and loads three dictionaries from DataProvider.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;

public class GameManager : Singleton<GameManager> {

	public Player player;
	public bool onUnlockCharacterClicked = false;
	public Dictionary<string, BaseItem> handPushDictionary;
	public Dictionary<string, BaseItem> injectionDictionary;
	public Dictionary<string, BaseItem> voilinDictionary;
	public bool isPaused;
	public int characterSelectedNumebr;
	public bool candlesLight,glasses,voilen,ishandCPRLocked,isInjectionLocked;
	public bool isSoundPaused;
	
	public void PauseGame() {
		isPaused = true;
		// With timeScale at 0, the Invoke and InvokeRepeating timers that the tool scripts rely on
		// stop advancing.
		Time.timeScale = 0f;
	}
	public void UnPauseGame() {
		isPaused = false;
		Time.timeScale = 1f;
	}

	void Awake () {
		// Any extra GameManager with this tag destroys itself and leaves the live one as it is.
		if (GameObject.FindGameObjectsWithTag ("GameManager").Length > 1) {
			Destroy (gameObject);
			return;
		} else {
			DontDestroyOnLoad(this.gameObject);
		}
		// Reset only on the surviving object, because duplicates return before reaching this line.
		Singleton<GameManager>.Instance.isSoundPaused = false;
		handPushDictionary = DataProvider.GetHandPushDictionary();
		injectionDictionary = DataProvider.GetInjectionDictionary();
		voilinDictionary = DataProvider.GetVoilinDictionary();
		
	}

	public void OnDestroy(){
		if (GameObject.FindGameObjectsWithTag ("GameManager").Length < 1) {
			// applicationIsQuitting is set only when the tag search finds no GameManager left.
			applicationIsQuitting = true;
		}
	}

	public void ShowMoreApps () {
		if (Chartboost.hasMoreApps(CBLocation.Default))
			Chartboost.showMoreApps(CBLocation.Default);
	}
}
