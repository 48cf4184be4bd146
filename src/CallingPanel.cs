/*
 * Plays a scripted five-step text-message exchange. Each send click advances messageCounter,
 * animates the previous bubbles out and brings the next sent and received bubbles in. The last
 * step reveals the next button, which moves on to the dinner date panel. A typing sound is
 * scheduled five seconds after start and after every click.
 */
using UnityEngine;

public class CallingPanel : BasePanel 
{
    public GameObject sent1, sent2, sent3, sent4, sent5;
	public GameObject sentText, sentText2, sentText3, sentText4, sentText5;
    public GameObject recived1, recived2, recived3, recived4, recived5;
    public Collider sentButtonColl;
    public GameObject nextbutton;
    public GameObject gesture;

	/// <summary>
	/// Stage index for the next click, from 0 to 4. Once it reaches 5 no branch matches, and clicks
	/// only reschedule the typing sound.
	/// </summary>
	private int messageCounter;

	void Start () 
	{
		messageCounter = 0;

		SoundManager.Instance.PlayMenuBackgroundSound();

		GoogleAnalytics.LogScreenView("Calling Screen");
		Invoke ("OnMessageTypingSound", 5.0f);
	}
	
	void Update () 
	{
	}

    public void OnSentButtonClicked()
    {
        if (messageCounter == 0)
        {
			sent1.SetActive (true);
            // Each stage disables the send collider, which blocks further clicks until something
            // re-enables it.
            sentButtonColl.enabled = false;
			sentText.SetActive (false);
			recived2.SetActive (true);
			sent1.GetComponent<TweenPosition>().PlayForward();
			// Index 2 picks the third TweenScale on the object, so each bubble needs at least
			// three; fewer throws IndexOutOfRangeException.
			recived1.GetComponents<TweenScale>()[2].PlayForward();
			sentText2.SetActive(true);
            messageCounter++;
            gesture.SetActive (false);

			SoundManager.Instance.PlayMessageSentSound();
		}
		else if (messageCounter == 1)
		{
            sentButtonColl.enabled = false;
			// Each middle stage follows the same pattern: shrink the previous sent bubble, move
			// the current received bubble, show the next sent bubble and swap which prompt text is
			// visible.
			sent1.GetComponents<TweenScale>()[2].PlayForward();
			recived2.GetComponent<TweenPosition>().PlayForward();
			sent2.SetActive (true);
			sentText2.SetActive (false);
			recived2.GetComponents<TweenScale>()[2].PlayForward();
			sent2.GetComponent<TweenPosition>().PlayForward();
			recived3.SetActive(true);
			sentText3.SetActive(true);
            messageCounter++;
            gesture.SetActive(false);

			SoundManager.Instance.PlayMessageSentSound();
        }
		else if (messageCounter == 2)
		{
            sentButtonColl.enabled = false;
			sent2.GetComponents<TweenScale>()[2].PlayForward();
					recived3.GetComponent<TweenPosition>().PlayForward();
					sent3.SetActive (true);
					sentText3.SetActive (false);
					recived3.GetComponents<TweenScale>()[2].PlayForward();
			sent3.GetComponent<TweenPosition>().PlayForward();
			recived4.SetActive(true);	
			sentText4.SetActive(true);
            messageCounter++;
            gesture.SetActive(false);

			SoundManager.Instance.PlayMessageSentSound();

		}
		else if (messageCounter == 3)
		{
            sentButtonColl.enabled = false;
			sent3.GetComponents<TweenScale>()[2].PlayForward();
			recived4.GetComponent<TweenPosition>().PlayForward();
			sent4.SetActive (true);
			sentText4.SetActive (false);
			recived4.GetComponents<TweenScale>()[2].PlayForward();
			sent4.GetComponent<TweenPosition>().PlayForward();
			recived5.SetActive(true);
			sentText5.SetActive(true);
            messageCounter++;
            gesture.SetActive(false);

			SoundManager.Instance.PlayMessageSentSound();
		}
		else if (messageCounter == 4)
		{
            sentButtonColl.enabled = false;
			sent4.GetComponents<TweenScale>()[2].PlayForward();
					recived5.GetComponent<TweenPosition>().PlayForward();
					sent5.SetActive (true);
					sentText5.SetActive (false);
			messageCounter++;
            gesture.SetActive(false);

            // In the final stage EmitParticles shows the next button after one second; no new
            // received bubble is activated here.
            Invoke("EmitParticles", 1f);

			SoundManager.Instance.PlayMessageSentSound();
		}

		// Runs after every click, including clicks past the final stage.
		Invoke ("OnMessageTypingSound", 5.0f);
	}



    private void EmitParticles()
    {
        nextbutton.SetActive(true);
        EmitShineParticles.Instance.EmitTheParticles();
    }


    /// <summary>
    /// Forwards to OnSentButtonClicked, so both entry points advance the same counter.
    /// </summary>
    public void OnSentButtonCollider()
    {
        OnSentButtonClicked();
    }

    public void OnNextButtonClicked()
    {
        SoundManager.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.DinnerDate);
    }
	public void OnMessageReceivedSound()
	{
		SoundManager.Instance.PlayMessageReceivingSound();
	}

	public void OnMessageTypingSound()
	{
		SoundManager.Instance.PlayMessageTypingSound();
	}
}
