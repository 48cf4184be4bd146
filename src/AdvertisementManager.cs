using UnityEngine;
using ChartboostSDK;

public enum eAdsLoop
{
	MAINMENU,
	GAMEOVER,
	INCENTIVIZED
}

/// <summary>
/// Interstitials, the banner and rewarded videos. A video watched to the end unlocks
/// InAppPurchases' itemToUnlock and rewards the live panel and the surprise box.
/// </summary>
public class AdvertisementManager : Singleton<AdvertisementManager> {

	// Kept in PlayerPrefs, so a returning player counts as having played a session.
	public bool firstSessionPlayed
	{
		get { return PlayerPrefs.GetInt("FIRST_SESSION_PLAYED", 0) == 1; }
		set { PlayerPrefs.SetInt("FIRST_SESSION_PLAYED", value ? 1 : 0); }
	}

	void Awake()
	{
		Chartboost.didCompleteRewardedVideo += OnRewardedVideoCompleted;
	}

	void OnDestroy()
	{
		Chartboost.didCompleteRewardedVideo -= OnRewardedVideoCompleted;
	}

	public void ShowAd(eAdsLoop adType)
	{
		if(adType == eAdsLoop.MAINMENU)
		{
			Chartboost.showInterstitial(CBLocation.MainMenu);
		}
		else if(adType == eAdsLoop.GAMEOVER)
		{
			Chartboost.showInterstitial(CBLocation.GameOver);
		}
		else if(Chartboost.hasRewardedVideo(CBLocation.Default))
		{
			Chartboost.showRewardedVideo(CBLocation.Default);
		}
		else
		{
			// No video: the surprise box's claim is cleared and the player is asked to try later.
			NGUITools.Broadcast("ToggleSurprizeBoxClicked");
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.TryLaterVideoPopUp);
		}
	}

	void OnRewardedVideoCompleted(CBLocation location)
	{
		Singleton<InAppPurchases>.Instance.itemToUnlock.isLocked = false;
		NGUITools.Broadcast("UpdateUIChanges");
		NGUITools.Broadcast("RewardUser");
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.CongratzPopUp);
	}

	public void ShowBannerAd()
	{
		Chartboost.showBanner(CBLocation.Default);
	}

	public void HideBannerAd()
	{
		Chartboost.hideBanner();
	}
}
