/*
 * Persistent sound singleton with two sources. The required AudioSource carries the background
 * track and all one-shot effects, while inGameLoopAudioSource plays one in-game loop at a time.
 * Each Play method does nothing when its clip is unassigned, so missing clips stay silent. isSound
 * decides the main source's mute state at Start, and the mute methods keep the two in step.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : Singleton<SoundManager> {

	public AudioSource inGameLoopAudioSource;

	/// <summary>
	/// Chooses the starting background at Start: the menu track when true, the game track
	/// otherwise.
	/// </summary>
	public bool isMultipleSounds;
		
	// Sounds For CallPage
	public AudioClip buttonClickSound;

	public AudioClip button1ClickSound;

	public AudioClip msgSendingSound;

	public AudioClip msgRecievingSound;

	public AudioClip msgTypingSound;

	public AudioClip helpSound;
	// InGame Sounds

	public AudioClip handCprSound;

	public AudioClip CameraSound;
	// Success/Fail/popUp Sounds

	public AudioClip levelFailedSound;

	public AudioClip levelSuccessSound;

	public AudioClip popUpSound;

	public AudioClip iapSuccessSound;

	public AudioClip dailyBonusSound;
	// DinnerDateScene

	public AudioClip creamApplySound;

	public AudioClip handcpr2Sound;

	public AudioClip stethoScopeSound;
	// Background Sounds

	public AudioClip menuBGSound;

	public AudioClip gameBGSound;

	public AudioClip endGameBGSound;

	/// <summary>
	/// Read only in Start; after that, PlayMuteSound and PlayUnMuteSound change mute directly.
	/// </summary>
	public bool isSound = true;

	private void Awake()
	{
		// Keeps the manager and its playing track alive across scene loads.
		DontDestroyOnLoad (gameObject);
	}

	void Start () 
	{
		if(!isSound)
		{
			GetComponent<AudioSource>().mute = true;
		}
		else
		{
			GetComponent<AudioSource>().mute = false;
		}

		if(isMultipleSounds)
		{
			PlayMenuBackgroundSound();

		}
		else 
		{
			PlayBackgroundSound();
		}
		// Starts the main source if the chosen background did not, for example when its clip is
		// unassigned, so whatever clip the source already holds plays.
		if(!GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Play();
	}
	public void PlayCreamApplySound()
	{
		// Stopping first means a missing clip leaves the loop silent instead of continuing the
		// previous one.
		StopInGameLoop();
		if(creamApplySound)
		{
			inGameLoopAudioSource.clip = creamApplySound;
			inGameLoopAudioSource.Play();
		}
	}

	public void PlayHandCpr2Sound()
	{
		StopInGameLoop();
		if(handcpr2Sound)
		{
			inGameLoopAudioSource.clip = handcpr2Sound;
			inGameLoopAudioSource.Play();
		}
	}

	public void PlayStethoScopeSound()
	{
		StopInGameLoop();
		if(stethoScopeSound)
		{
			inGameLoopAudioSource.clip = stethoScopeSound;
			inGameLoopAudioSource.Play();
		}
	}

	public void StopInGameLoop()
	{
		// Called by each in-game loop method before it switches clip.
		inGameLoopAudioSource.Stop();
	}


	public void PlayBackgroundSound()
	{
		if(gameBGSound)
		{
			// Play runs only when the source is idle; if it is already playing, only the clip
			// field changes here.
			GetComponent<AudioSource>().clip = gameBGSound;

			if(!GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Play ();
		}
	}

	public void PlayEndGameSound()
	{
		if(endGameBGSound)
		{
			GetComponent<AudioSource>().clip = endGameBGSound;

			if(!GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Play ();
		}
	}

	public void PlayMenuBackgroundSound()
	{
		if(menuBGSound)
		{
			GetComponent<AudioSource>().clip = menuBGSound;
			
			if(!GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Play ();
		}
	}

	public void PlayButtonClickSound()
	{
		if(buttonClickSound)
		{
			// One-shots play on the main source, so its mute state also silences them.
			GetComponent<AudioSource>().PlayOneShot (buttonClickSound);
		}
	}
	public void PlayCameraSound()
	{
		if(CameraSound)
		{
			GetComponent<AudioSource>().PlayOneShot (CameraSound);
		}
	}
	public void PlayHandCprSound()
	{
		if(handCprSound)
		{
			GetComponent<AudioSource>().PlayOneShot (handCprSound);
		}
	}

	public void PlayHelpSound()
	{
		if(helpSound)
		{
			GetComponent<AudioSource>().PlayOneShot (helpSound);
		}
	}

	public void PlayButton1ClickSound()
	{
		if(button1ClickSound)
		{
			GetComponent<AudioSource>().PlayOneShot (button1ClickSound);
		}
	}

	public void PlayMessageTypingSound()
	{
		if(msgTypingSound)
		{
			GetComponent<AudioSource>().PlayOneShot(msgTypingSound);
		}
	}

	public void PlayMessageReceivingSound()
	{
		if(msgRecievingSound)
		{
			GetComponent<AudioSource>().PlayOneShot(msgRecievingSound);
		}
	}

	public void PlayMessageSentSound()
	{
		if(msgSendingSound)
		{
			GetComponent<AudioSource>().PlayOneShot(msgSendingSound);
		}
	}

	public void PlayLevelFailedSound()
	{
		if(levelFailedSound)
		{
			GetComponent<AudioSource>().PlayOneShot (levelFailedSound);
		}
	}
	public void PlayLevelCompleteSound()
	{
		if(levelSuccessSound)
		{
			GetComponent<AudioSource>().PlayOneShot (levelSuccessSound);
		}
	}
	
	public void PlayPopUpSound()
	{
		if(popUpSound)
		{
			GetComponent<AudioSource>().PlayOneShot(popUpSound);
		}
	}

	public void PlayIAPSucessSound()
	{
		if(iapSuccessSound)
		{
			GetComponent<AudioSource>().PlayOneShot (iapSuccessSound);
		}
	}

	public void PlayDailyBonusSound()
	{
		if(dailyBonusSound)
		{
			GetComponent<AudioSource>().PlayOneShot (dailyBonusSound);
		}
	}

	public void PlayMuteSound()
	{
		// isSound is kept in step with mute, since Start reads it only once.
		isSound = false;

		GetComponent<AudioSource>().mute = true;
	}
	public void PlayUnMuteSound()
	{
		isSound = true;
		
		GetComponent<AudioSource>().mute = false;
	}
}
