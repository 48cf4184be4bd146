/*
 * Runs the oxygen-mask step. A press and a release swap the on-screen mask with its grid icon
 * until a trigger tagged "oxygen" is hit. On the hit, the mask is locked on the target and a
 * repeater fills the progress bar. Once the bar is full, the sound loop stops and the mask returns
 * to the grid. After 1 s, the eyes open and the towel tool is re-enabled with its grid icon
 * showing, and 2 s after that the next item is announced.
 */
using UnityEngine;

public class OxygenMask : MonoBehaviour {

	bool pressed;
	public GameObject guesture;
	public string nextItem;
	bool toolDone;
	public GameObject progressBar;
	bool isProgressBar;
	public GameObject oxygenOnScreen;
	public GameObject oxygeninGrid;
	public GameObject eyes;
	public GameObject eyeLid;
	public GameObject towel;
	public GameObject towelOnScreen;
	public GameObject towelOnGrid;

	void Start()
	{
		toolDone = false;
	}

	public void OnParentPressed()
	{
		if(!toolDone)
		{
			guesture.SetActive(false);
			oxygenOnScreen.SetActive(true);
			oxygeninGrid.SetActive(false);
		}

		
	}
	
	public void OnParentRelease()
	{
		if(!toolDone)
		{
			guesture.SetActive(true);
			oxygenOnScreen.SetActive(false);
			oxygeninGrid.SetActive(true);
		}

		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "oxygen")
		{
			toolDone = true;
			oxygenOnScreen.SetActive(true);
			oxygeninGrid.SetActive(false);
			guesture.SetActive(false);
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
		    transform.parent.gameObject.GetComponent<UIDragObject>().enabled = false;
			transform.parent.gameObject.GetComponent<ToolController>().enabled = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			Vector3 newPosition = new Vector3(other.transform.position.x,other.transform.position.y,0f);
			TweenPosition.Begin(transform.parent.gameObject,0.7f,newPosition,true);
			// The bar is reset to 0 only the first time the step runs.
			if(!isProgressBar)
			{
				progressBar.transform.parent.gameObject.SetActive(true);
				progressBar.gameObject.GetComponent<UIProgressBar>().value = 0;
				isProgressBar = true;
			}
			InvokeRepeating("FillProgressBar",0.001f,0.02f);
		}
	}
	void FillProgressBar()
	{
		// At 0.005 per 0.02 s tick, it takes about 200 ticks, or roughly 4 s, to pass 0.999.
		progressBar.gameObject.GetComponent<UIProgressBar>().value += 0.005f;
		
			
		if(progressBar.gameObject.GetComponent<UIProgressBar>().value > 0.999f)
		{
			Singleton<SoundManager>.Instance.StopInGameLoop();
			// Cancelling here stops the repeater, so the finishing block runs only once.
			CancelInvoke();
			progressBar.transform.parent.gameObject.SetActive(false);
			transform.parent.gameObject.GetComponent<ToolController>().enabled = true;
			oxygenOnScreen.SetActive(false);
			oxygeninGrid.SetActive(true);
			Invoke("ActiveNext",1f);
		}
	}
	void ActiveNext()
	{
		EmitShineParticles.Instance.EmitTheParticles();
		eyes.SetActive(true);
		eyeLid.SetActive(false);
		// The towel's ToolController is turned back on, and its grid icon is shown in place of the
		// on-screen copy.
		towel.gameObject.GetComponent<ToolController>().enabled = true;
		towelOnScreen.SetActive(false);
		towelOnGrid.SetActive(true);
		Invoke("NextItem",2f);
	}
	
	void NextItem()
	{
		// "HandCPR" replaces nextItem only when ishandCPRLocked is true; otherwise the inspector
		// value is sent.
		if(Singleton<GameManager>.Instance.ishandCPRLocked)
		{
			nextItem = "HandCPR";
		}
		SendMessageUpwards("EnableNextItem",nextItem);
	}
}
