/*
 * Runs the face-towel step. Until a trigger tagged "faceTowel" is hit, a press and a release swap
 * the on-screen towel with its grid icon. On the hit, the tool is locked and glides onto the
 * target, particles play, the next item is announced at once, and 1 s later the wound texture is
 * faded to half alpha.
 */
using UnityEngine;

public class ApplyForHeadTowel : MonoBehaviour {

	bool pressed;
	public GameObject guesture;
	public string nextItem;
	bool toolDone;
	public GameObject progressBar;
	bool isProgressBar;
	public GameObject towelOnScreen;
	public GameObject towelinGrid;
	public UITexture wound;

	void Start()
	{
		toolDone = false;
	}

	public void OnParentPressed()
	{
		if(!toolDone)
		{
			guesture.SetActive(false);
			towelOnScreen.SetActive(true);
			towelinGrid.SetActive(false);
		}

		
	}
	
	public void OnParentRelease()
	{
		if(!toolDone)
		{
			guesture.SetActive(true);
			towelOnScreen.SetActive(false);
			towelinGrid.SetActive(true);
		}

		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "faceTowel")
		{
			toolDone = true;
			towelOnScreen.SetActive(true);
			towelinGrid.SetActive(false);
			guesture.SetActive(false);
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
		    transform.parent.gameObject.GetComponent<UIDragObject>().enabled = false;
			transform.parent.gameObject.GetComponent<ToolController>().enabled = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			// Z is forced to 0, so the tool lands on the target's x and y whatever its own depth.
			Vector3 newPosition = new Vector3(other.transform.position.x,other.transform.position.y,0f);
			TweenPosition.Begin(transform.parent.gameObject,0.7f,newPosition,true);
			EmitShineParticles.Instance.EmitTheParticles();
			// SendMessageUpwards calls EnableNextItem on this object and on each ancestor, passing
			// the nextItem name.
			SendMessageUpwards("EnableNextItem",nextItem);
			Invoke("FadeWoundAlpha",1f);
		}
	}
	void FadeWoundAlpha()
	{
		// An alpha of 0.5 leaves the wound half visible rather than hidden.
		wound.alpha = 0.5f;
	}
	void ActiveNext()
	{
	}
}
