/*
 * Runs the injection step in stages chained by timers. Until the tool is done, a press and a
 * release swap the on-screen syringe with its grid icon. A trigger tagged "injection" locks the
 * tool and glides it onto the target. After 1 s it moves on to secondPlacement, and after another
 * 1 s the gesture shows and the syringe back becomes pressable. Pressing the back plays the
 * plunger and fluid tweens, returns the syringe to the grid, and announces the next item.
 */
using UnityEngine;

public class ApplyInjection : MonoBehaviour {

	bool pressed;
	public GameObject guesture;
	public string nextItem;
	bool toolDone;
	public GameObject progressBar;
	bool isProgressBar;
	public GameObject injectionOnScreen;
	public GameObject injectioninGrid;
	public GameObject secondPlacement;
	public GameObject gesture2;
	public GameObject injectionBack;
	public GameObject fluid;
	void Start()
	{
		toolDone = false;
	}

	public void OnParentPressed()
	{
		if(!toolDone)
		{
			guesture.SetActive(false);
			injectionOnScreen.SetActive(true);
			injectioninGrid.SetActive(false);
		}

		
	}
	
	public void OnParentRelease()
	{
		if(!toolDone)
		{
			guesture.SetActive(true);
			injectionOnScreen.SetActive(false);
			injectioninGrid.SetActive(true);
		}

		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "injection")
		{
			toolDone = true;
			injectionOnScreen.SetActive(true);
			injectioninGrid.SetActive(false);
			guesture.SetActive(false);
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
		    transform.parent.gameObject.GetComponent<UIDragObject>().enabled = false;
			transform.parent.gameObject.GetComponent<ToolController>().enabled = false;
			// The target's collider is switched off as well, so this trigger cannot fire again.
			other.gameObject.GetComponent<BoxCollider>().enabled = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			Vector3 newPosition = new Vector3(other.transform.position.x,other.transform.position.y,0f);
			TweenPosition.Begin(transform.parent.gameObject,0.7f,newPosition,true);
			// The 1 s delay lets the 0.7 s approach tween finish before the second move starts.
			Invoke("PlaySecondAnimation",1f);
		}
	}
	void PlaySecondAnimation()
	{
		Vector3 newPosition = new Vector3(secondPlacement.transform.position.x,secondPlacement.transform.position.y,0f);
		TweenPosition.Begin(transform.parent.gameObject,0.7f,newPosition,true);
		Invoke("ActiveNextGesture",1f);
	}
	void ActiveNextGesture()
	{
		gesture2.SetActive(true);
		// This is the only place the collider is enabled, so OnPressInjectionBack can only be
		// reached after both moves.
		injectionBack.gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	public void OnPressInjectionBack()
	{
		gesture2.SetActive(false);
		// Disabled first, so repeated presses cannot restart the tweens.
		injectionBack.gameObject.GetComponent<BoxCollider>().enabled = false;
		injectionBack.gameObject.GetComponent<TweenPosition>().PlayForward();
		fluid.gameObject.GetComponent<TweenScale>().PlayForward();
		// The 1.1 s delay lets the plunger and fluid tweens play before the syringe returns to the
		// grid.
		Invoke("ResendInjection",1.1f);
	}
	void ResendInjection()
	{
		// Tool control is handed back, having been disabled since the trigger.
		transform.parent.gameObject.GetComponent<ToolController>().enabled = true;
		injectionOnScreen.SetActive(false);
		injectioninGrid.SetActive(true);
		Invoke("ResetImages",0.7f);
	}
	void ResetImages()
	{
		EmitShineParticles.Instance.EmitTheParticles();
		SendMessageUpwards("EnableNextItem",nextItem);
	}
}
