/*
 * Runs the vitals step. A press and a release swap the on-screen tool with its grid icon until a
 * trigger tagged "vital" is hit. On the hit, the tool is locked on the target, the stethoscope
 * sound plays, and a repeater fills the progress bar. When the bar passes 0.999, the sound loop
 * stops and the bar hides. One second later, the next item is chosen from GameManager's injection
 * lock flag and sent up the hierarchy.
 */
using UnityEngine;

public class ApplyVitals : MonoBehaviour {

	bool pressed;
	public GameObject guesture;
	public string nextItem;
	bool toolDone;
	public GameObject progressBar;
	bool isProgressBar;
	public GameObject vitalOnScreen;
	public GameObject vitalinGrid;
	
	void Start()
	{
		toolDone = false;
	}

	public void OnParentPressed()
	{
		guesture.SetActive(false);
		
		if(!toolDone)
		{
			guesture.SetActive(false);
			vitalOnScreen.SetActive(true);
			vitalinGrid.SetActive(false);
		}

		
	}
	
	public void OnParentRelease()
	{
		if(!toolDone)
		{
			guesture.SetActive(true);
			vitalOnScreen.SetActive(false);
			vitalinGrid.SetActive(true);
		}

		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "vital")
		{
			toolDone = true;
			vitalOnScreen.SetActive(true);
			vitalinGrid.SetActive(false);
			guesture.SetActive(false);
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
		    transform.parent.gameObject.GetComponent<UIDragObject>().enabled = false;
			transform.parent.gameObject.GetComponent<ToolController>().enabled = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			Vector3 newPosition = new Vector3(other.transform.position.x,other.transform.position.y,0f);
			TweenPosition.Begin(transform.parent.gameObject,0.7f,newPosition,true);
			// The bar is shown and reset to 0 only the first time; later runs keep its value.
			if(!isProgressBar)
			{
				progressBar.transform.parent.gameObject.SetActive(true);
				progressBar.gameObject.GetComponent<UIProgressBar>().value = 0;
				isProgressBar = true;
			}
			Singleton<SoundManager>.Instance.PlayStethoScopeSound();
			// The repeater adds 0.005 every 0.02 s, so it takes about 200 ticks, or roughly 4 s,
			// to fill.
			InvokeRepeating("FillProgressBar",0.001f,0.02f);
		}
	}
	void FillProgressBar()
	{
		progressBar.gameObject.GetComponent<UIProgressBar>().value += 0.005f;

			
		// After 199 ticks the sum is about 0.995, and after 200 it is about 1.0, so this block
		// first runs on about the 200th tick.
		if(progressBar.gameObject.GetComponent<UIProgressBar>().value > 0.999f)
		{
			Singleton<SoundManager>.Instance.StopInGameLoop();
			// Cancelling the repeater makes this block run only once.
			CancelInvoke();
			progressBar.transform.parent.gameObject.SetActive(false);
			transform.parent.gameObject.GetComponent<ToolController>().enabled = true;
			vitalOnScreen.SetActive(false);
			vitalinGrid.SetActive(true);
			Invoke("ActiveNext",1f);
		}
	}
	void ActiveNext()
	{
		EmitShineParticles.Instance.EmitTheParticles();
		vitalOnScreen.SetActive(false);
		vitalinGrid.SetActive(true);
		// If isInjectionLocked is false, "InjectionLock" is sent; if it is true, "Injection" is
		// sent. Either way, the inspector value of nextItem is replaced.
		if(!Singleton<GameManager>.Instance.isInjectionLocked)
		{
			nextItem = "InjectionLock";
		}
		else
		{
			nextItem = "Injection";
		}
		SendMessageUpwards("EnableNextItem",nextItem);
	}
}
