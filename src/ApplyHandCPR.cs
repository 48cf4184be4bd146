/*
 * Runs hand CPR in two phases. First the hands are dropped on a trigger tagged "Hands": dragging
 * is locked, the hands glide onto the target, and 0.7 s later placed is set and the second gesture
 * appears. After that, each press counts as one push. It plays a sound, scales the hands and feeds
 * the progress bar. After the scale tween, the collider is re-armed for the next push, or after
 * the third push the step winds down and announces the next item.
 */
using UnityEngine;

public class ApplyHandCPR : MonoBehaviour {

	bool pressed;
	public GameObject guesture;
	public string nextItem;
	bool toolDone;
	public GameObject progressBar;
	bool isProgressBar;
	public GameObject handsOnScreen;
	public GameObject handsinGrid;
	bool placed;
	public GameObject gesture2;
	bool isPush1,isPush2,isPush3;
	int pushTime;
	void Start()
	{
		toolDone = false;
		placed = false;
		isPush1 = false;
		isPush2 = false;
		isPush3 = false;
		pushTime = 0;
	}

	public void OnParentPressed()
	{
		if(!toolDone)
		{
			guesture.SetActive(false);
			handsOnScreen.SetActive(true);
			handsinGrid.SetActive(false);
		}

		// placed is true only from ActiveNextGesture until the third push.
		if(placed)
		{
			gesture2.SetActive(false);
			Singleton<SoundManager>.Instance.PlayHandCprSound();
			// The collider stays off until ActiveGesture or RestHands runs, so a single push
			// cannot be counted twice.
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
			pushTime ++;
			transform.parent.gameObject.GetComponent<TweenScale>().PlayForward();
			Invoke("RescaleHands",0.5f);
			// Pushes 1 and 2 leave placed true. Push 3 makes pushTime 3, and RescaleHands reads
			// the resulting false to end the step.
			if(pushTime > 2)
			{
				placed = false;
			}
			if(!isProgressBar)
			{
				progressBar.transform.parent.gameObject.SetActive(true);
				progressBar.gameObject.GetComponent<UIProgressBar>().value = 0;
				isProgressBar = true;
			}
			// Each push starts a new repeater, and ActiveGesture or RestHands cancels it. As a
			// trace, pushes 1 and 2 each run about 1.1 s / 0.02 s = 55 ticks, and push 3 runs
			// about 50 ticks until RestHands. That gives roughly 160 × 0.00651 ≈ 1.04 in total.
			InvokeRepeating("FillProgressBar",0.001f,0.02f);
		}

		
	}
	
	public void OnParentRelease()
	{
		if(!toolDone)
		{
			guesture.SetActive(true);
			handsOnScreen.SetActive(false);
			handsinGrid.SetActive(true);
		}

	}
	void RescaleHands()
	{
		transform.parent.gameObject.GetComponent<TweenScale>().PlayReverse();
		// This is the end case after the third push. Otherwise ActiveGesture re-arms the hands 0.6
		// s after the tween reverses.
		if(!placed && pushTime > 2)
		{
			Invoke("RestHands",0.5f);
			gesture2.SetActive(false);
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			Invoke("ActiveGesture",0.6f);
		}
	}
	void ActiveGesture()
	{
		// With no arguments, CancelInvoke stops every pending Invoke on this script, including
		// FillProgressBar, so the bar holds its value between pushes.
		CancelInvoke();
		gesture2.SetActive(true);
		transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	void RestHands()
	{
		transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
	    transform.parent.gameObject.GetComponent<ToolController>().enabled = true;
		// Stops the last push's FillProgressBar repeater before the bar is hidden.
		CancelInvoke();
		progressBar.transform.parent.gameObject.SetActive(false);
		handsOnScreen.SetActive(false);
		handsinGrid.SetActive(true);
		Invoke("ActiveNext",1f);
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Hands")
		{
			toolDone = true;
			handsOnScreen.SetActive(true);
			handsinGrid.SetActive(false);
			guesture.SetActive(false);
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
		    transform.parent.gameObject.GetComponent<UIDragObject>().enabled = false;
			transform.parent.gameObject.GetComponent<ToolController>().enabled = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			Vector3 newPosition = new Vector3(other.transform.position.x,other.transform.position.y,0f);
			TweenPosition.Begin(transform.parent.gameObject,0.7f,newPosition,true);
			Invoke("ActiveNextGesture",0.7f);
		}
	}
	void ActiveNextGesture()
	{
		gesture2.SetActive(true);
		transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
		placed = true;
	}
	void FillProgressBar()
	{
		progressBar.gameObject.GetComponent<UIProgressBar>().value += (0.00651f);
	}
	void ActiveNext()
	{
		EmitShineParticles.Instance.EmitTheParticles();
		SendMessageUpwards("EnableNextItem",nextItem);
	}
}
