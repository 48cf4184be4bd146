/*
 * Plays the story intro as a chain of Invoke timers. The camera zooms in and out while clouds, a
 * help bubble, the doctor and finally the next button appear, and the next button pushes
 * RescueScreen. Start also shows a banner ad and the main-menu ad. camera1 needs at least two
 * TweenPosition and two TweenOrthoSize components, used as pair 0 and pair 1.
 */
using UnityEngine;

public class StoryBoardScreen : BasePanel {
	
	public GameObject clouds1;
	public GameObject camera1;
	public GameObject help;
	public GameObject nextButton;
	public GameObject doct;

	void Start () {

		AdvertisementManager.Instance.ShowBannerAd ();

		Singleton<SoundManager>.Instance.PlayBackgroundSound();

		// Timeline from Start: camera in at 1 s, clouds at 2.1 s, help at 4.1 s, camera back at
		// 6.1 s, second zoom at 8.2 s, doctor at 10.3 s, camera back at 12.3 s, next button at
		// 14.4 s.
		Invoke("CloseCamera", 1f);

		GoogleAnalytics.LogScreenView("Story Board Screen");

		ShowAd();
	}

	void Update () 
	{

	}

	void ShowAd(){
		AdvertisementManager.Instance.ShowAd (eAdsLoop.MAINMENU);
	}

	public void PlayNextButton()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Navigate
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.RescueScreen);

	}

	/// <summary>
	/// Starts the same chain that Start begins, from CloseCamera one second later.
	/// </summary>
	public void ActvieClouds(){
		Invoke ("CloseCamera", 1f);

	}

	void ActiveClouds1()
	{
		Invoke ("ActiveHelp", 2);
		clouds1.SetActive(true);
	}

	void ActiveHelp()
	{
		help.SetActive (true);
		Invoke ("SendCameraBack", 2f);
		Singleton<SoundManager>.Instance.PlayHelpSound();
	}

	void CloseCamera()
	{
		camera1.gameObject.GetComponents<TweenPosition>()[0].PlayForward();
		camera1.gameObject.GetComponents <TweenOrthoSize>()[0].PlayForward();
		Invoke("ActiveClouds1", 1.1f);
	}

	public void OnTapHelp()
	{
		Singleton<SoundManager>.Instance.PlayButton1ClickSound();
		help.SetActive(false);
		// A tap before the camera goes back puts ActiveHelp's SendCameraBack off to 2 s after the tap.
		if (IsInvoking("SendCameraBack")) {
			CancelInvoke("SendCameraBack");
			Invoke ("SendCameraBack", 2f);
		}
	}

	void SendCameraBack()
	{
		camera1.gameObject.GetComponents<TweenPosition>()[0].PlayReverse();
		camera1.gameObject.GetComponents <TweenOrthoSize>()[0].PlayReverse();
		Invoke("ZoomCameraAgain", 2.1f);
		// The clouds fade out while pair 0 plays in reverse.
		clouds1.gameObject.GetComponent<TweenAlpha>().PlayForward();
	}

	void ZoomCameraAgain()
	{
		camera1.gameObject.GetComponents<TweenPosition>()[1].PlayForward();
		camera1.gameObject.GetComponents <TweenOrthoSize>()[1].PlayForward();
		Invoke("ActiveDoc", 2.1f);

	}

	void ActiveDoc()
	{
		doct.SetActive(true);
		Invoke ("SendCameraBackAgain", 2f);
	}

	void SendCameraBackAgain()
	{
		camera1.gameObject.GetComponents<TweenPosition>()[1].PlayReverse();
		camera1.gameObject.GetComponents <TweenOrthoSize>()[1].PlayReverse();
		Invoke("ActiveNextButton", 2.1f);
	}

	void ActiveNextButton()
	{
		nextButton.SetActive(true);
	}

	public void NextButtonClick()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Navigate
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.RescueScreen);
	}
}
