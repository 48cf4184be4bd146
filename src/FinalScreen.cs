/*
 * Rebuilds the dinner scene from the GameManager flags set on the dinner date panel, then runs a
 * timed reveal. The popup appears after 2 s, the buttons and particles 1 s later, and a bonus
 * sound 0.7 s after that. It also marks the first session as played, requests the game-over ad,
 * and offers restart, home, share and more-games actions.
 */
using UnityEngine;

public class FinalScreen : BasePanel 
{
    public GameObject[] candlesLights;
    public GameObject[] glasses;
    public GameObject voilenBoy;

    public GameObject popUp, particle1, buttonsPanel;

	void Start () 
	{
        if (GameManager.Instance.candlesLight)
        {
            candlesLights[0].gameObject.SetActive(true);
            candlesLights[1].gameObject.SetActive(true);
        }
        if (GameManager.Instance.glasses)         
        {

            glasses[0].SetActive(true);
            glasses[1].SetActive(true);
        }

        // Choosing the violin switches the background to the end-game track; otherwise the menu
        // track is kept.
        if (GameManager.Instance.voilen)
        {
            voilenBoy.SetActive(true);
            
			SoundManager.Instance.PlayEndGameSound();
        }
		else
		{
			SoundManager.Instance.PlayMenuBackgroundSound();
		}
		
        Invoke("ActivePopUp", 2f);
    

		GoogleAnalytics.LogScreenView("Fianl Screen");

		AdvertisementManager.Instance.firstSessionPlayed = true;
		
		
		ShowAd();
	}

	private void ShowAd()
	{
		AdvertisementManager.Instance.ShowAd(eAdsLoop.GAMEOVER);
	}

    void ActivePopUp()
    {

        
        popUp.SetActive(true);
        Invoke("ActiveParticles", 1f);
    }
    void ActiveParticles()
    {
        
        buttonsPanel.SetActive(true);
        particle1.SetActive(true);
        Invoke("StartSound", .7f);
     }

    void StartSound()
    {
        SoundManager.Instance.PlayDailyBonusSound();
    }

	public void OnRestartButtonClicked()
	{
		SoundManager.Instance.PlayButtonClickSound();
		// Restart unwinds the navigation stack to StoryBoard rather than pushing a new panel.
		GameNavigationController.Instance.PopMenuToState (GameNavigationController.GameState.StoryBoard);
	}

	public void OnHomeButtonClicked()
	{	
		// The banner is hidden only when going home; restart leaves it as is.
		AdvertisementManager.Instance.HideBannerAd();
		SoundManager.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenuToState (GameNavigationController.GameState.MainMenu);
	}

	public void OnShareButtonClicked()
	{
		NativeShare.Instance.ShareScreenshotWithText ("Hey, Checkout this awesome game, its just amazing.");
		SoundManager.Instance.PlayButtonClickSound();
	}

	public void OnMoreGamesButtonClicked()
	{
		GameManager.Instance.ShowMoreApps();
		SoundManager.Instance.PlayButtonClickSound();
	}
}
