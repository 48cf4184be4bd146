/*
 * Main menu: starts menu music, logs the screen and routes buttons to the story board, privacy
 * policy, rate panel or more-apps, plus a global sound toggle.
 */
using UnityEngine;

public class MainMenuPanel : BasePanel 
{
	public GameObject musicOn;
	public GameObject musicOff;

    public GameObject playParticle;

	void Start () 
	{
		SoundManager.Instance.PlayMenuBackgroundSound();
		GoogleAnalytics.LogScreenView("MainMenu");
	}


	public void OnClickPrivacyPolicy()
	{
		SoundManager.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.PrivacyPolicy);
	}

	public void OnClickPlay()
	{
		SoundManager.Instance.PlayButtonClickSound();
        // The push is delayed one second so playParticle is visible before the panel changes.
        Invoke("PushToNextPanel", 1f);

        playParticle.SetActive(true);
    }

    private void PushToNextPanel()
    {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.StoryBoard);
    }

	public void OnClickMoreGames()
	{
		SoundManager.Instance.PlayButtonClickSound();
		GameManager.Instance.ShowMoreApps();
	}

	public void OnClickFeedBack()
	{
		SoundManager.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.RateUsPanel);
	}

	public void SoundOnBtnCallBack()
	{
		SoundManager.Instance.PlayButtonClickSound();
	
		// Toggles the global AudioListener volume. Exactly 0 goes to 1, and any other value, such
		// as 0.5, goes to 0. The two icons are swapped to match.
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1 ;
			musicOff.SetActive(false);
			musicOn.SetActive(true);
		}
		else {
					
			AudioListener.volume = 0 ;
			musicOff.SetActive(true);
			musicOn.SetActive(false);
		}			
	}

}
